/*
 * Serves the application designer. It covers listing and recycling programs, editing a program's
 * attributes and its detail lists (list fields, queries, buttons, exports, validation), and
 * running a designed program. Page actions fill ViewData with option HTML and JSON built from
 * Business classes, and saves bind posted form fields to models by property name. Several actions
 * hand the work to the API-area ProgramDesignController by sharing this ControllerContext,
 * sometimes after replacing Request.Form, and then parse its JSON. Run_Query stores a per-user,
 * per-program cache key, which Run_Export later uses to export the same query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using Current = LorbeRia.WebApi.LorbeRiaCommon.Current;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 应用程序设计页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class ProgramDesignerController : Controller
    {
        /// <summary>
        /// The shared menu address that the design actions pass to ApiValidate. Run actions use
        /// ApiValidate without it.
        /// </summary>
        private const string MenuUrl = "/system/programdesign/index";
        /// <summary>
        /// Kept only to construct ProgramDesignController instances for the delegated calls.
        /// </summary>
        private readonly IStringLocalizer<ProgramDesignController> localizer;

        public ProgramDesignerController(IStringLocalizer<ProgramDesignController> localizer)
        {
            this.localizer = localizer;
        }

        /// <summary>
        /// 地址栏参数（不含?）
        /// </summary>
        private string QueryText => Request.QueryString.Value?.TrimStart('?') ?? string.Empty;

        /// <summary>
        /// The program id taken from the "programid" query value, read again on every access.
        /// </summary>
        private Guid ProgramId => Request.Querys("programid").ToGuid();

        [ApiValidate(Url = MenuUrl)]
        public IActionResult Index()
        {
            ViewData["query"] = QueryText;
            return View();
        }

        /// <summary>
        /// 应用程序分类（应用程序库分类的下级）
        /// </summary>
        [ApiValidate(Url = MenuUrl)]
        public IActionResult Tree()
        {
            var dictionaryBll = new Business.Dictionary();
            // Children of the "system_applibrarytype" dictionary entry. A missing root gives an
            // empty list instead of null, so the view can always enumerate it.
            var root = dictionaryBll.Get("system_applibrarytype");
            ViewData["types"] = root == null ? new List<Model.Dictionary>() : dictionaryBll.GetChilds(root.Id);
            ViewData["query"] = QueryText;
            return View();
        }

        /// <summary>
        /// 设计一个应用程序：属性及各明细页
        /// </summary>
        [ApiValidate(Url = MenuUrl)]
        public IActionResult Edit()
        {
            ViewData["programId"] = ProgramId.ToString();
            // Tells the view whether the program has been saved yet.
            ViewData["isSaved"] = new Business.Program().Get(ProgramId) != null;
            ViewData["query"] = QueryText;
            return View();
        }

        [ApiValidate(Url = MenuUrl)]
        public IActionResult List()
        {
            return ListView();
        }

        [ApiValidate(Url = MenuUrl)]
        public IActionResult ListDelete()
        {
            return ListView();
        }

        /// <summary>
        /// View() has no explicit name, so MVC picks the view from the calling action, List or
        /// ListDelete. Both pages therefore get the same ViewData.
        /// </summary>
        private IActionResult ListView()
        {
            ViewData["appId"] = Request.Querys("appid");
            ViewData["tabId"] = Request.Querys("tabid");
            ViewData["typeId"] = Request.Querys("typeid");
            ViewData["query"] = QueryText;
            return View();
        }

        /// <summary>
        /// 列表数据（jqGrid）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public string Query()
        {
            // Statuses 0 and 1 form the normal list. Status 2 is the recycle bin, which is the
            // status Delete sets.
            return QueryPrograms("0,1");
        }

        /// <summary>
        /// 回收站列表数据（jqGrid）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public string QueryDelete()
        {
            return QueryPrograms("2");
        }

        private string QueryPrograms(string statusIn)
        {
            // Size reads pagesize, then jqGrid's rows, then 15. Number reads pagenumber, then
            // page, then 1. For example, rows=20 and page=3 alone give size 20 and number 3.
            var size = Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(15));
            var number = Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
            var sidx = Request.Forms("sidx");
            // Only the five listed columns may be the sort field, and anything else falls back to
            // "CreateTime DESC". For example, sidx=Name with sord=desc gives "Name DESC", while
            // sidx=Id gives "CreateTime DESC".
            var order = sidx.IsNotNullOrWhiteSpace() && new[] { "Name", "Type", "CreateTime", "CreateUserId", "Status" }.Contains(sidx)
                ? sidx + ("desc".EqualsIgnoreCase(Request.Forms("sord")) ? " DESC" : " ASC") : "CreateTime DESC";
            // When typeid is a GUID, the filter covers all dictionary descendants of that type,
            // joined into an SQL IN list. Otherwise there is no type filter.
            var typeIn = Request.Querys("typeid").IsGuid(out Guid typeId) ? new Business.Dictionary().GetAllChildsId(typeId).JoinSqlIn() : string.Empty;
            var dt = new Business.Program().GetPagerData(out int count, size, number, Request.Forms("Name"), typeIn, order, statusIn);
            var dictionaryBll = new Business.Dictionary();
            var userBll = new Business.User();
            // Each row looks up its type title and creator name individually. Status "1" shows as
            // published and any other value as in design.
            var rows = new JArray(dt.Rows.Cast<DataRow>().Select(dr => new JObject
            {
                { "id", dr["Id"].ToString() },
                { "Name", dr["Name"].ToString() },
                { "Type", dictionaryBll.GetTitle(dr["Type"].ToString().ToGuid()) },
                { "CreateTime", dr["CreateTime"].ToString().ToDateTime().ToShortDateTimeString() },
                { "CreateUserId", userBll.GetName(dr["CreateUserId"].ToString().ToGuid()) },
                { "Status", dr["Status"].ToString() == "1" ? "已发布" : "设计中" },
                { "Opation", "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"edit('" + dr["Id"].ToString() + "');return false;\">编辑</a>" }
            }));
            // count is the total that GetPagerData reports, not the number of rows on this page.
            return GridJson(rows, count, size, number);
        }

        private static string GridJson(JArray rows, int count, int size, int number)
        {
            // The reply shape is jqGrid's: userdata carries total, pagesize and pagenumber, and
            // rows carries the rows. Formatting.None keeps it on one line.
            return new JObject
            {
                { "userdata", new JObject { { "total", count }, { "pagesize", size }, { "pagenumber", number } } },
                { "rows", rows }
            }.ToString(Formatting.None);
        }

        /// <summary>
        /// 删除到回收站
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public string Delete()
        {
            // A soft delete that moves programs to status 2, the recycle bin.
            return SetStatus(2, "删除成功!");
        }

        /// <summary>
        /// 从回收站恢复
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public string Recovery()
        {
            // Restoring sets status 0, which puts the program back into the normal list.
            return SetStatus(0, "恢复成功!");
        }

        private string SetStatus(int status, string message)
        {
            var programBll = new Business.Program();
            // Non-GUID ids, and GUIDs with no matching program, are skipped without a message.
            foreach (var model in Request.Forms("ids").Split(',').Where(p => p.IsGuid()).Select(p => programBll.Get(p.ToGuid())).Where(p => p != null))
            {
                model.Status = status;
                programBll.Update(model);
            }
            return message;
        }

        /// <summary>
        /// 彻底删除（应用程序、明细及其应用程序库中的应用）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public string Delete1()
        {
            // Each program is deleted, together with the app-library entry whose Code equals that
            // program's id.
            var appBll = new Business.AppLibrary();
            foreach (var id in Request.Forms("ids").Split(',').Where(p => p.IsGuid()))
            {
                new Business.Program().Delete(id.ToGuid());
                // The GUID is parsed and formatted again so the text matches the stored Code
                // format.
                var app = appBll.GetByCode(id.ToGuid().ToString());
                if (app != null)
                {
                    appBll.Delete(app);
                }
            }
            return "删除成功!";
        }

        [ApiValidate(Url = MenuUrl)]
        public IActionResult Set_Attr()
        {
            // Uses the stored program, or else a new unsaved model. The model keeps a supplied
            // programid or generates one, and defaults IsPager and EditModel to 1.
            var model = new Business.Program().Get(ProgramId) ?? new Model.Program
            {
                Id = ProgramId.IsEmptyGuid() ? GuidExtensions.NewGuid() : ProgramId, CreateTime = DateExtensions.Now, CreateUserId = Current.GetUserId(Request), IsPager = 1, EditModel = 1
            };
            // FormId holds the app-library id of the edit form. That entry's type preselects the
            // form-type dropdown.
            var formAppId = model.FormId.ToGuid();
            ViewData["appTypeOptions"] = Options(new Business.Dictionary().GetComboxOptions("system_applibrarytype", Business.Dictionary.ValueField.GUID), model.Type.ToString());
            ViewData["dbconnOptions"] = Options(new Business.DbConnection().GetOptionJArray(), model.ConnId.ToString());
            var dictionaryBll = new Business.Dictionary();
            ViewData["formTypeOptions"] = Options(dictionaryBll.GetArrayOptionsByID(dictionaryBll.GetIdByCode("system_applibrarytype"), Business.Dictionary.ValueField.GUID, string.Empty, true, true), new Business.AppLibrary().GetTypeId(formAppId).ToString());
            ViewData["queryString"] = Request.QueryString.Value;
            //保存后转到Edit?programid={Id}&query
            ViewData["query"] = string.Join("&", QueryText.Split('&').Where(p => !p.StartsWith("programid=", StringComparison.OrdinalIgnoreCase)));
            return View(model);
        }

        /// <summary>
        /// 下拉选项HTML
        /// </summary>
        private static string Options(JArray options, string value)
        {
            // Builds one option per item from "value" and "title". The comparison ignores case, so
            // GUID values in different letter case still match; every matching option is marked
            // selected.
            return string.Concat(options.Select(p => "<option value=\"" + p["value"] + "\""
                + (p["value"].ToString().EqualsIgnoreCase(value) ? " selected=\"selected\"" : string.Empty) + ">" + p.Value<string>("title") + "</option>"));
        }

        [ApiValidate(Url = MenuUrl)]
        public IActionResult Set_ListField()
        {
            var dictionaryBll = new Business.Dictionary();
            // Codes are shown as their dictionary titles, and opation holds an edit link carrying
            // the field's id.
            return ListPage(new Business.ProgramField().GetAll(ProgramId).Select(p => new JObject
            {
                { "id", p.Id.ToString() }, { "fieldName", p.Field }, { "showName", p.ShowTitle },
                { "showType", dictionaryBll.GetTitle("programdesigner_showtype", p.ShowType.ToString()) },
                { "align", dictionaryBll.GetTitle("programdesigner_algin", p.Align) }, { "width", p.Width }, { "isSort", p.IsSort }, { "sort", p.Sort },
                { "opation", EditLink("Set_ListField_Edit", "fieldid", p.Id) }
            }));
        }

        [ApiValidate(Url = MenuUrl)]
        public IActionResult Set_Query()
        {
            var dictionaryBll = new Business.Dictionary();
            return ListPage(new Business.ProgramQuery().GetAll(ProgramId).Select(p => new JObject
            {
                { "id", p.Id.ToString() }, { "fieldName", p.Field }, { "showTitle", p.ShowTitle }, { "operator", p.Operators }, { "controlName", p.ControlName },
                { "inputType", dictionaryBll.GetTitle("programdesigner_inputtype", p.InputType.ToString()) }, { "sort", p.Sort },
                { "opation", EditLink("Set_Query_Edit", "queryid", p.Id) }
            }));
        }

        [ApiValidate(Url = MenuUrl)]
        public IActionResult Set_Button()
        {
            return ListPage(new Business.ProgramButton().GetAll(ProgramId).Select(p => new JObject
            {
                { "id", p.Id.ToString() }, { "buttonName", p.ButtonName }, { "ico", p.Ico },
                { "showType", p.ShowType == 0 ? "工具栏按钮" : p.ShowType == 1 ? "普通按钮" : "列表按钮" }, { "isValidate", p.IsValidateShow == 1 ? "是" : "否" }, { "sort", p.Sort },
                { "opation", EditLink("Set_Button_Edit", "buttonid", p.Id) }
            }));
        }

        [ApiValidate(Url = MenuUrl)]
        public IActionResult Set_Export()
        {
            var dictionaryBll = new Business.Dictionary();
            return ListPage(new Business.ProgramExport().GetAll(ProgramId).Select(p => new JObject
            {
                { "id", p.Id.ToString() }, { "fieldName", p.Field }, { "showName", p.ShowTitle },
                { "showType", dictionaryBll.GetTitle("programdesigner_showtype", p.ShowType.ToString()) },
                { "dataType", dictionaryBll.GetTitle("programdesigner_exportdatatype", p.DataType.ToString()) },
                { "align", dictionaryBll.GetTitle("programdesigner_algin", p.Align) }, { "width", p.Width }, { "sort", p.Sort },
                { "opation", EditLink("Set_Export_Edit", "exportid", p.Id) }
            }));
        }

        private IActionResult ListPage(IEnumerable<JObject> rows)
        {
            // Serializes the rows compactly into ViewData["list"]. The view name comes from the
            // calling action.
            ViewData["list"] = new JArray(rows).ToString(Formatting.None);
            ViewData["query"] = QueryText;
            return View();
        }

        private string EditLink(string action, string idName, Guid id)
        {
            // For example, ("Set_Query_Edit", "queryid", id) with query "programid=X" gives
            // "Set_Query_Edit?queryid=<id>&programid=X". The edit page therefore still knows its
            // program.
            return "<a class=\"list\" href=\"" + action + "?" + idName + "=" + id.ToString() + "&" + QueryText + "\">编辑</a>";
        }

        [ApiValidate(Url = MenuUrl)]
        public IActionResult Set_Validate()
        {
            var rows = new JArray();
            // The field list comes from the API's GetValidList. A reply without a data array
            // produces no rows.
            var list = JObject.Parse(new ProgramDesignController(localizer) { ControllerContext = ControllerContext }.GetValidList());
            foreach (var item in list["data"] as JArray ?? new JArray())
            {
                // The control names join table and field, so SaveSet_Validate can read them back
                // as status_<table>_<field> and valdate_<table>_<field>.
                var key = item.Value<string>("tableName") + "_" + item.Value<string>("fieldName");
                rows.Add(new JObject
                {
                    { "tableName", item["tableName"] }, { "fieldName", item["fieldName"] }, { "fieldNote", item["fieldNote"] },
                    { "Status", Select("status_" + key, item.Value<int>("status"), "编辑", "只读", "隐藏") },
                    { "validateType", Select("valdate_" + key, item.Value<int>("validateType"), "不检查", "允许为空,非空时检查", "不允许为空,并检查") }
                });
            }
            ViewData["list"] = rows.ToString(Formatting.None);
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        private static string Select(string name, int value, params string[] titles)
        {
            // Option values are the title indexes 0, 1, 2 and so on. The option whose index equals
            // value is selected, so an out-of-range value selects none.
            return "<select class=\"myselect\" name=\"" + name + "\">" + string.Concat(titles.Select((p, i) => "<option value=\"" + i.ToString() + "\""
                + (i == value ? " selected=\"selected\"" : string.Empty) + ">" + p + "</option>")) + "</select>";
        }

        [ApiValidate(Url = MenuUrl)]
        public IActionResult Set_ListField_Edit()
        {
            // A new list field is shown by default (IsShow 1) and gets the program's GetMaxSort
            // value.
            var model = new Business.ProgramField().Get(Request.Querys("fieldid").ToGuid()) ?? new Model.ProgramField { ProgramId = ProgramId, IsShow = 1, Sort = new Business.ProgramField().GetMaxSort(ProgramId) };
            SetFieldOptions(model.Field, model.ShowType.ToString(), model.Align);
            return View(model);
        }

        [ApiValidate(Url = MenuUrl)]
        public IActionResult Set_Export_Edit()
        {
            var model = new Business.ProgramExport().Get(Request.Querys("exportid").ToGuid()) ?? new Model.ProgramExport { ProgramId = ProgramId, Sort = new Business.ProgramExport().GetMaxSort(ProgramId) };
            SetFieldOptions(model.Field, model.ShowType.ToString(), model.Align);
            ViewData["dataTypeOptions"] = Options(new Business.Dictionary().GetComboxOptions("programdesigner_exportdatatype", Business.Dictionary.ValueField.Value), model.DataType?.ToString());
            return View(model);
        }

        private void SetFieldOptions(string field, string showType, string align)
        {
            var dictionaryBll = new Business.Dictionary();
            // The field choices are the columns of the program's own SQL.
            ViewData["fieldOptions"] = Options(GetSqlFieldOptions(), field);
            ViewData["showTypeOptions"] = Options(dictionaryBll.GetComboxOptions("programdesigner_showtype", Business.Dictionary.ValueField.Value), showType);
            ViewData["alignOptions"] = Options(dictionaryBll.GetComboxOptions("programdesigner_algin", Business.Dictionary.ValueField.Value), align);
            ViewData["queryString"] = Request.QueryString.Value;
        }

        private JArray GetSqlFieldOptions()
        {
            var program = new Business.Program().Get(ProgramId);
            // Without a saved program there is no SQL to read, so the field list is empty.
            return program == null ? new JArray() : new Business.ProgramField().GetFieldOptionsJArray(program.ConnId, program.SqlString);
        }

        [ApiValidate(Url = MenuUrl)]
        public IActionResult Set_Query_Edit()
        {
            var model = new Business.ProgramQuery().Get(Request.Querys("queryid").ToGuid()) ?? new Model.ProgramQuery { ProgramId = ProgramId, Sort = new Business.ProgramQuery().GetMaxSort(ProgramId) };
            var dictionaryBll = new Business.Dictionary();
            ViewData["fieldOptions"] = Options(GetSqlFieldOptions(), model.Field);
            ViewData["operatorOptions"] = Options(dictionaryBll.GetComboxOptions("programdesigner_operators", Business.Dictionary.ValueField.Value), model.Operators);
            ViewData["controlTypeOptions"] = Options(dictionaryBll.GetComboxOptions("programdesigner_inputtype", Business.Dictionary.ValueField.Value), model.InputType.ToString());
            ViewData["dataSourceOptions"] = Options(dictionaryBll.GetComboxOptions("programdesigner_datasource", Business.Dictionary.ValueField.Value), model.DataSource.ToString());
            ViewData["dbconnOptions"] = Options(new Business.DbConnection().GetOptionJArray(), model.ConnId);
            ViewData["queryString"] = Request.QueryString.Value;
            return View(model);
        }

        [ApiValidate(Url = MenuUrl)]
        public IActionResult Set_Button_Edit()
        {
            // A new button defaults to ShowType 1, the normal button.
            var model = new Business.ProgramButton().Get(Request.Querys("buttonid").ToGuid()) ?? new Model.ProgramButton { ProgramId = ProgramId, ShowType = 1, Sort = new Business.ProgramButton().GetMaxSort(ProgramId) };
            var buttons = new Business.SystemButton().GetOptionsJArray();
            ViewData["buttonOptions"] = Options(buttons, model.ButtonId?.ToString());
            // System buttons serialized for the page, so choosing one can fill in its name, events
            // and icon.
            ViewData["buttonJson"] = new JArray(buttons.Select(p => new JObject { { "Id", p["value"] }, { "Name", p["title"] }, { "Events", p["events"] }, { "Ico", p["ico"] } })).ToString(Formatting.None);
            ViewData["queryString"] = Request.QueryString.Value;
            return View(model);
        }

        /// <summary>
        /// 运行应用程序
        /// </summary>
        [ApiValidate]
        public IActionResult Run()
        {
            // The run model is built for the current user and the menuid. A null result means the
            // program cannot be run and gets a not-found message.
            var run = new Business.Program().VueGetRunModel(ProgramId, Current.GetUser(Request), Request.Querys("menuid").ToGuid());
            if (run == null)
            {
                return Content("未找到应用程序！");
            }
            var editApp = new Business.AppLibrary().Get(run.FormId.ToGuid());
            ViewData["pagesize"] = Request.Querys("pagesize");
            ViewData["pagenumber"] = Request.Querys("pagenumber");
            ViewData["query"] = QueryText;
            ViewData["pkfield"] = Request.Querys("pkfield");
            ViewData["values"] = Request.Querys("values");
            ViewData["eid"] = Request.Querys("eid");
            ViewData["titlefield"] = Request.Querys("titlefield");
            ViewData["tabid"] = Request.Querys("tabid");
            ViewData["backUrl"] = Request.Path + Request.QueryString;
            ViewData["GroupHeaders"] = run.GroupHeaders;
            //设计的表单（应用的Code为表单ID）在Run_Form中运行，其它为自定义表单的地址
            ViewData["edit_url"] = editApp != null && editApp.Code.IsGuid() ? "Run_Form" : editApp?.Address;
            // The edit settings (mode, width, height, title) come from the run model and the edit
            // app, so the view can open the edit form.
            ViewData["edit_model"] = run.EditModel.ToString();
            ViewData["edit_width"] = run.Width;
            ViewData["edit_height"] = run.Height;
            ViewData["edit_title"] = editApp?.Title;
            return View(run);
        }

        /// <summary>
        /// 运行数据（jqGrid）：取自LorbeRiaApi/ProgramDesign/GetData（查询字段的值、排序、分页、显示格式、列表按钮）；弹出选择时（pkfield）行的id为关键字段的值
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string Run_Query()
        {
            var size = Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(15));
            var number = Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
            // Copies the posted form and adds the size, number and order keys that the API's
            // GetData reads, then swaps Request.Form so the shared context carries them. For
            // example, sidx=Name with sord=asc gives order "Name asc", and both empty give "".
            var form = Request.Form.ToDictionary(p => p.Key, p => p.Value);
            form["size"] = size.ToString();
            form["number"] = number.ToString();
            form["order"] = (Request.Forms("sidx") + " " + Request.Forms("sord")).Trim();
            Request.Form = new FormCollection(form);
            var data = JObject.Parse(new ProgramDesignController(localizer) { ControllerContext = ControllerContext }.GetData());
            // Remembers this query's cachekey for two hours under the user's RunCacheKey, so
            // Run_Export can reproduce it.
            LorbeRia.Cache.IO.Insert(RunCacheKey, data.Value<string>("cachekey") ?? string.Empty, DateExtensions.Now.AddHours(2));
            var run = new Business.Program().VueGetRunModel(ProgramId, Current.GetUser(Request));
            // The program's list buttons, parsed from Button_List. A missing run model gives an
            // empty array.
            var buttons = (run?.Button_List ?? string.Empty).ToJArray();
            var rows = new JArray();
            foreach (JObject row in data["rows"] as JArray ?? new JArray())
            {
                // When pkfield names a column, as in popup selection, the row id is that column's
                // value. Otherwise it is the Id column.
                row["id"] = row[Request.Querys("pkfield")] ?? row["Id"];
                if (row["Opation"] is JObject opation)
                {
                    // Opation lists button ids. Each id is matched to a list button, and unknown
                    // ids are dropped. The button's script has its wildcards filled from the row,
                    // is HTML-encoded into onclick, and the links are joined.
                    row["Opation"] = string.Concat(opation["buttons"].Select(id => buttons.FirstOrDefault(b => b.Value<string>("id") == id.ToString())).Where(b => b != null)
                        .Select(b => "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"" + System.Net.WebUtility.HtmlEncode(Business.Wildcard.Filter(b.Value<string>("script"), null, row)) + "\">" + b.Value<string>("name") + "</a>"));
                }
                rows.Add(row);
            }
            // A reply without total counts as 0.
            return GridJson(rows, data.Value<int?>("total") ?? 0, size, number);
        }

        /// <summary>
        /// 人员最近一次运行查询（Run_Query）的缓存键
        /// </summary>
        private string RunCacheKey => "programdesigner_run_" + Current.GetUserId(Request).ToString() + ProgramId.ToString();

        /// <summary>
        /// 导出当前查询的Excel（LorbeRiaWeb/Export/ProgramDesignExportExcel）
        /// </summary>
        [ApiValidate]
        public void Run_Export()
        {
            // Adds the stored cachekey to the query string, or an empty value when nothing is
            // cached or it has expired. ExportController then writes the response itself.
            Request.QueryString = Request.QueryString.Add("cachekey", LorbeRia.Cache.IO.Get(RunCacheKey)?.ToString() ?? string.Empty);
            new LorbeRiaWeb.Controllers.ExportController { ControllerContext = ControllerContext }.ProgramDesignExportExcel();
        }

        /// <summary>
        /// 运行应用程序的编辑表单：instanceid为空时新增，提交到FlowRun/FormEditSave，display=1时只读
        /// </summary>
        [ApiValidate]
        public IActionResult Run_Form()
        {
            var program = new Business.Program().Get(ProgramId);
            // The program's FormId points to an app-library entry, and that entry's Code is the
            // form id.
            var app = program == null ? null : new Business.AppLibrary().Get(program.FormId.ToGuid());
            var formBll = new Business.Form();
            var form = formBll.GetRunJObject(app == null ? Guid.Empty : app.Code.ToGuid());
            var instanceId = Request.Querys("instanceid");
            // Loads the record by instanceid. An empty result, from a new record or an unmatched
            // id, is replaced by the form's default values.
            var data = formBll.GetFormData(form.Value<string>("conn"), form.Value<string>("table"), form.Value<string>("primaryKey"), instanceId, string.Empty, string.Empty, string.Empty, out _).ToJArray();
            form["data"] = data.Count == 0 ? formBll.AddDefaultValues(form, data, Current.GetUser(Request)) : data;
            //应用程序的验证（Set_Validate）：字段状态和检查
            form["fieldStatus"] = new JArray(new Business.ProgramValidate().GetAll(ProgramId).Select(p => new JObject { { "name", (p.TableName + "-" + p.FieldName).ToUpper() }, { "status", p.Status }, { "check", p.ValidateType } }));
            // The instance id, which may be empty, is passed on to the page with the form.
            form["instanceId"] = instanceId;
            ViewData["form"] = form;
            ViewData["display"] = Request.Querys("display");
            ViewData["query"] = QueryText;
            return View();
        }

        /// <summary>
        /// 保存应用程序属性（表单字段与属性同名）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public async Task<string> SaveAttr()
        {
            var programBll = new Business.Program();
            // The posted Id decides between add and update. An empty Id gets a new GUID.
            var id = Request.Forms("Id").ToGuid();
            var model = programBll.Get(id);
            var isAdd = model == null;
            model ??= new Model.Program { Id = id.IsEmptyGuid() ? GuidExtensions.NewGuid() : id, CreateTime = DateExtensions.Now, CreateUserId = Current.GetUserId(Request) };
            // Only the listed properties are bound from the form. Id, CreateTime, CreateUserId and
            // Status keep the values set above or loaded.
            await TryUpdateModelAsync(model, string.Empty, p => p.Name, p => p.Type, p => p.ConnId, p => p.SqlString, p => p.FormId, p => p.EditModel, p => p.Width, p => p.Height,
                p => p.ButtonLocation, p => p.IsPager, p => p.SelectColumn, p => p.RowNumber, p => p.ClientScript, p => p.ExportHeaderText, p => p.ExportFileName,
                p => p.ExportTemplate, p => p.TableHead, p => p.DefaultSort, p => p.EditEvents, p => p.GroupHeaders, p => p.InDataNumberFiledName);
            // Checked after binding; when it fails, nothing is saved or logged.
            if (model.Name.IsNullOrWhiteSpace() || model.Type.IsEmptyGuid() || model.ConnId.IsEmptyGuid() || model.DefaultSort.IsNullOrWhiteSpace())
            {
                return "名称、分类、数据连接和默认排序不能为空!";
            }
            if (isAdd)
            {
                programBll.Add(model);
            }
            else
            {
                programBll.Update(model);
            }
            Business.Log.Add((isAdd ? "添加" : "修改") + "了应用程序设计-" + model.Name, model.ToString(), Business.Log.Type.系统操作);
            return "保存成功!";
        }

        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public Task<string> SaveSet_ListField()
        {
            return SaveItem(new Business.ProgramField(), (Model.ProgramField p) => p.Id, (p, programId) => p.ProgramId = programId);
        }

        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public Task<string> SaveSet_Query()
        {
            return SaveItem(new Business.ProgramQuery(), (Model.ProgramQuery p) => p.Id, (p, programId) => p.ProgramId = programId);
        }

        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public Task<string> SaveSet_Button()
        {
            return SaveItem(new Business.ProgramButton(), (Model.ProgramButton p) => p.Id, (p, programId) => p.ProgramId = programId);
        }

        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public Task<string> Save_Export()
        {
            return SaveItem(new Business.ProgramExport(), (Model.ProgramExport p) => p.Id, (p, programId) => p.ProgramId = programId);
        }

        /// <summary>
        /// 保存明细：按表单中的Id修改，没有时添加（表单字段与属性同名）
        /// </summary>
        private async Task<string> SaveItem<T>(Business.ProgramItem<T> bll, Func<T, Guid> getId, Action<T, Guid> setProgramId) where T : class, new()
        {
            // Detail items must belong to a program, so a programid in the query is required.
            if (ProgramId.IsEmptyGuid())
            {
                return "应用程序ID错误!";
            }
            var model = bll.Get(Request.Forms("Id").ToGuid());
            var isAdd = model == null;
            // Binds every property whose name matches a posted form field.
            model ??= new T();
            await TryUpdateModelAsync(model);
            if (isAdd)
            {
                // A new item gets a fresh Id through reflection, overwriting any bound Id, so T
                // needs a public settable Id property.
                typeof(T).GetProperty("Id").SetValue(model, GuidExtensions.NewGuid());
            }
            // ProgramId always comes from the query string, overriding any posted value.
            setProgramId(model, ProgramId);
            if (isAdd)
            {
                bll.Add(model);
            }
            else
            {
                bll.Update(model);
            }
            // getId is used only to put the item's id into the log title.
            Business.Log.Add((isAdd ? "添加" : "修改") + "了应用程序设计" + typeof(T).Name + "-" + getId(model).ToString(), model.ToString(), Business.Log.Type.系统操作);
            return "保存成功!";
        }

        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public string DeleteSet_ListField()
        {
            return DeleteItems(new Business.ProgramField());
        }

        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public string Delete_Set_Query()
        {
            return DeleteItems(new Business.ProgramQuery());
        }

        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public string Delete_Set_Button()
        {
            return DeleteItems(new Business.ProgramButton());
        }

        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public string Delete_Export()
        {
            return DeleteItems(new Business.ProgramExport());
        }

        private string DeleteItems<T>(Business.ProgramItem<T> bll) where T : new()
        {
            // Keeps only GUID ids that resolve to existing items. An empty list is still passed to
            // Delete and logged.
            var list = Request.Forms("ids").Split(',').Where(p => p.IsGuid()).Select(p => bll.Get(p.ToGuid())).Where(p => p != null).ToList();
            bll.Delete(list.ToArray());
            Business.Log.Add("删除了应用程序设计" + typeof(T).Name, list.Serialize(), Business.Log.Type.系统操作);
            return "删除成功!";
        }

        /// <summary>
        /// 列表字段复制为导出字段
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public string Copy_Export()
        {
            // Only the API reply's msg text is returned to the page.
            return JObject.Parse(new ProgramDesignController(localizer) { ControllerContext = ControllerContext }.CopyFieldToExport()).Value<string>("msg");
        }

        /// <summary>
        /// 保存表单字段验证（status_表_字段、valdate_表_字段）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = MenuUrl)]
        public string SaveSet_Validate()
        {
            // Reads the field list again from the API, so only the fields it returns are saved.
            // Other posted names are ignored.
            var result = JObject.Parse(new ProgramDesignController(localizer) { ControllerContext = ControllerContext }.GetValidList());
            if (!result.Value<bool>("success"))
            {
                return result.Value<string>("msg");
            }
            var list = result["data"] as JArray ?? new JArray();
            // Zip pairs each status/valdate key with its field in order. Each field becomes one
            // ProgramValidate with a new Id, and a missing form value counts as 0.
            new Business.ProgramValidate().Add(list.Select(p => p.Value<string>("tableName") + "_" + p.Value<string>("fieldName")).Zip(list, (key, p) => new Model.ProgramValidate
            {
                Id = GuidExtensions.NewGuid(),
                ProgramId = ProgramId,
                TableName = p.Value<string>("tableName"),
                FieldName = p.Value<string>("fieldName"),
                FieldNote = p.Value<string>("fieldNote"),
                Status = Request.Forms("status_" + key).ToInt(0),
                ValidateType = Request.Forms("valdate_" + key).ToInt(0)
            }).ToArray());
            return "保存成功!";
        }

        /// <summary>
        /// 删除运行数据（delid，多个以逗号分隔）
        /// </summary>
        [HttpPost]
        [ApiValidate(ButtonUrl = "/ProgramDesign/RemoveData")]
        public string Run_Delete()
        {
            var form = Request.Form.ToDictionary(p => p.Key, p => p.Value);
            // The page posts delid, but the API's RemoveData reads ids, so the value is copied
            // across in a replaced form.
            form["ids"] = Request.Forms("delid");
            Request.Form = new FormCollection(form);
            var result = JObject.Parse(new ProgramDesignController(localizer) { ControllerContext = ControllerContext }.RemoveData());
            // The page expects success as 1 or 0, so the boolean is converted.
            return new JObject { { "success", result.Value<bool>("success") ? 1 : 0 }, { "msg", result["msg"] } }.ToString(Formatting.None);
        }

        /// <summary>
        /// 应用（applibaryid）所发布的应用程序的SQL列的选项，表单设计弹出选择取值、标题字段用
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string Set_ListField_Options()
        {
            var app = new Business.AppLibrary().Get(Request.Forms("applibaryid").ToGuid());
            // An application's Code holds the program id. If either lookup fails, an empty string
            // is returned.
            var program = app == null ? null : new Business.Program().Get(app.Code.ToGuid());
            return program == null ? string.Empty : Options(new Business.ProgramField().GetFieldOptionsJArray(program.ConnId, program.SqlString), string.Empty);
        }
    }
}
