/*
 * Serves the pages and form posts for managing application library entries. Most actions check
 * ApiValidate against one menu address. Index, Tree and List pass query values to views. Query
 * returns a jqGrid page filtered by title, address and a category subtree. Edit and Save load,
 * create or update one entry, and Delete removes the posted IDs. Button and SaveButton manage an
 * entry's buttons, while Export and ImportSave move entries as JSON. GetOptionsByAppType returns
 * option tags for a category subtree and carries ApiValidate without an address. Every write is
 * logged through Business.Log.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Net;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using ApiApplibraryController = LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers.ApplibraryController;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 应用程序库页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class ApplibraryController : Controller
    {
        /// <summary>
        /// Menu address passed to ApiValidate on the page actions.
        /// </summary>
        private const string Url = "/system/applibrary/index";
        private readonly IStringLocalizer<ApiApplibraryController> localizer;

        public ApplibraryController(IStringLocalizer<ApiApplibraryController> _localizer)
        {
            localizer = _localizer;
        }

        /// <summary>
        /// 地址栏参数（不含?）
        /// </summary>
        private string QueryText => Request.QueryString.Value.TrimStart('?');

        /// <summary>
        /// Builds one HTML option tag; the title is HTML-encoded and a null title gives empty text.
        /// For example, Option(1, "List", true) gives &lt;option value="1"
        /// selected="selected"&gt;List&lt;/option&gt;.
        /// </summary>
        private static string Option(object value, string title, bool selected)
        {
            return "<option value=\"" + value + "\"" + (selected ? " selected=\"selected\"" : string.Empty) + ">" + WebUtility.HtmlEncode(title ?? string.Empty) + "</option>";
        }

        [ApiValidate(Url = Url)]
        public IActionResult Index()
        {
            ViewData["query"] = QueryText;
            ViewData["iframeid"] = Request.Querys("tabid");
            return View();
        }

        /// <summary>
        /// 分类树，根为数据字典中的应用程序分类
        /// </summary>
        [ApiValidate(Url = Url)]
        public IActionResult Tree()
        {
            // rootId is empty when no dictionary item has this code.
            ViewData["rootId"] = new Business.Dictionary().Get("system_applibrarytype")?.Id.ToString() ?? string.Empty;
            ViewData["query"] = QueryText;
            return View();
        }

        [ApiValidate(Url = Url)]
        public IActionResult List()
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
        [ApiValidate(Url = Url)]
        public string Query()
        {
            // Accepts either the pagesize/pagenumber names or jqGrid's rows/page names, falling
            // back to 15 and 1.
            var size = Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(15));
            var number = Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
            // Without a sort column it orders by Title ascending. Otherwise the column and the
            // sord direction are joined, so sidx Address with sord desc gives "Address desc".
            var order = Request.Forms("sidx").IsNullOrWhiteSpace() ? "Title ASC" : Request.Forms("sidx") + " " + Request.Forms("sord");
            var dictionary = new Business.Dictionary();
            // A GUID typeid becomes the IDs from GetAllChildsId joined by JoinSqlIn. A missing or
            // non-GUID typeid means no category filter.
            var typeId = Request.Forms("typeid").IsGuid(out Guid type) ? dictionary.GetAllChildsId(type, true).JoinSqlIn() : string.Empty;
            var language = Tools.GetCurrentLanguage(HttpContext);
            var appBll = new Business.AppLibrary();
            // count is reported to the grid as its total.
            var dt = appBll.GetPagerList(out int count, size, number, Request.Forms("Title"), Request.Forms("Address"), typeId, order);
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                // Uses the current language's title column and falls back to the Title column when
                // that is empty.
                var title = dr[appBll.GetLanguageTitleField(language)].ToString();
                rows.Add(new JObject
                {
                    { "id", dr["Id"].ToString() },
                    { "Title", title.IsNullOrWhiteSpace() ? dr["Title"].ToString() : title },
                    { "Address", dr["Address"].ToString() },
                    { "TypeTitle", dictionary.GetTitle(dr["Type"].ToString().ToGuid(), language) },
                    { "Opation", "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"edit('" + dr["Id"] + "');return false;\">编辑</a>"
                        + "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"editButton('" + dr["Id"] + "');return false;\">按钮</a>" }
                });
            }
            // Same JSON shape as Tools.GetJqGridJsonString builds.
            return new JObject
            {
                { "userdata", new JObject { { "total", count }, { "pagesize", size }, { "pagenumber", number } } },
                { "rows", rows }
            }.ToString(Newtonsoft.Json.Formatting.None);
        }

        [ApiValidate(Url = Url)]
        public IActionResult Edit()
        {
            // An unknown or missing id gives a new model whose Type is preset from the typeid
            // query value.
            var model = new Business.AppLibrary().Get(Request.Querys("id").ToGuid()) ?? new Model.AppLibrary { Type = Request.Querys("typeid").ToGuid() };
            var dictionary = new Business.Dictionary();
            var language = Tools.GetCurrentLanguage(HttpContext);
            var root = dictionary.Get("system_applibrarytype");
            // Category options come from GetAllChildsId under the root; the list is empty when the
            // root item is absent.
            var types = root == null ? new List<Model.Dictionary>() : dictionary.GetAllChildsId(root.Id, false).Select(dictionary.Get).ToList();
            ViewData["typeOptions"] = string.Concat(types.Select(p => Option(p.Id, dictionary.GetLanguageTitle(p, language), p.Id == model.Type)));
            // Dictionary values are compared as strings with the integer OpenMode, so OpenMode 1
            // selects the item whose Value is "1".
            ViewData["openModelOptions"] = string.Concat(dictionary.GetChilds("system_appopenmodel").Select(p => Option(p.Value, dictionary.GetLanguageTitle(p, language), p.Value == model.OpenMode.ToString())));
            ViewData["queryString"] = Request.QueryString.Value;
            ViewData["pageSize"] = Request.Querys("pagesize");
            ViewData["pageNumber"] = Request.Querys("pagenumber");
            return View(model);
        }

        /// <summary>
        /// 保存应用（表单没有的字段如Title_en、Title_zh保持不变）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = Url)]
        public string Save()
        {
            var appBll = new Business.AppLibrary();
            // The id comes from the query and the fields from the form. An unknown id turns the
            // save into an add with a new GUID.
            var model = appBll.Get(Request.Querys("id").ToGuid());
            var isAdd = model == null;
            model ??= new Model.AppLibrary { Id = GuidExtensions.NewGuid() };
            // This check runs before any field is copied, so a rejected post changes nothing.
            if (Request.Forms("Title").IsNullOrWhiteSpace() || Request.Forms("Address").IsNullOrWhiteSpace() || !Request.Forms("Type").IsGuid(out Guid type))
            {
                return "标题、地址和分类不能为空!";
            }
            // Snapshot of the entry before its changes, logged as the old value on update.
            var old = model.ToString();
            model.Title = Request.Forms("Title").Trim();
            model.Address = Request.Forms("Address").Trim();
            model.Type = type;
            model.Code = Request.Forms("Code");
            model.OpenMode = Request.Forms("OpenMode").ToInt(0);
            // A blank width or height stores null, and a non-numeric one stores 0.
            model.Width = Request.Forms("Width").IsNullOrWhiteSpace() ? null : Request.Forms("Width").ToInt(0);
            model.Height = Request.Forms("Height").IsNullOrWhiteSpace() ? null : Request.Forms("Height").ToInt(0);
            model.Note = Request.Forms("Note");
            if (isAdd)
            {
                appBll.Add(model);
                Business.Log.Add("添加了应用程序库-" + model.Title, model.ToString(), Business.Log.Type.系统管理);
            }
            else
            {
                appBll.Update(model);
                Business.Log.Add("修改了应用程序库-" + model.Title, "", Business.Log.Type.系统管理, old, model.ToString());
            }
            return "保存成功!";
        }

        [HttpPost]
        [ApiValidate(Url = Url)]
        public string Delete()
        {
            // Delete returns the removed entries, and their count and serialized form go into the
            // log and the reply.
            var models = new Business.AppLibrary().Delete(Request.Forms("ids"));
            Business.Log.Add("删除了应用程序库-共" + models.Count.ToString() + "项", models.Serialize(), Business.Log.Type.系统管理);
            return "共删除了" + models.Count.ToString() + "项!";
        }

        /// <summary>
        /// 按钮设置页
        /// </summary>
        [ApiValidate(Url = Url)]
        public IActionResult Button()
        {
            var buttons = new Business.SystemButton().GetAll();
            ViewData["buttonOptions"] = string.Concat(buttons.Select(p => Option(p.Id, p.Name, false))).Replace("'", "&#39;");
            // Show type 0 means a toolbar button and 1 a list button, matching the ShowType value
            // that SaveButton stores.
            ViewData["buttonTypeOptions"] = Option(0, "工具栏按钮", false) + Option(1, "列表按钮", false);
            ViewData["buttonJSON"] = new JArray(buttons.Select(p => new JObject { { "Id", p.Id }, { "Name", p.Name }, { "Events", p.Events }, { "Ico", p.Ico }, { "Sort", p.Sort } })).ToString(Newtonsoft.Json.Formatting.None);
            ViewData["queryString"] = QueryText;
            // The view model is the entry's stored buttons.
            return View(new Business.AppLibraryButton().GetListByApplibraryId(Request.Querys("id").ToGuid()));
        }

        /// <summary>
        /// 保存按钮：buttonindex为已有按钮ID时修改，为序号时添加，已有但未提交的删除
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = Url)]
        public string SaveButton()
        {
            var appId = Request.Querys("id").ToGuid();
            var bll = new Business.AppLibraryButton();
            var buttons = bll.GetListByApplibraryId(appId);
            // buttonindex lists one key per row, and each row's fields are posted with that key as
            // a suffix, for example buttonname_3 for a new row keyed 3 or buttonname_{id} for a
            // stored button.
            var indexes = Request.Forms("buttonindex").Split(',', StringSplitOptions.RemoveEmptyEntries);
            // Flag 0 goes to stored buttons missing from the keys, 1 to posted stored ones and 2
            // to new ones. bll.Update receives the whole list.
            var list = buttons.Where(p => !indexes.Contains(p.Id.ToString(), StringComparer.OrdinalIgnoreCase)).Select(p => Tuple.Create(p, 0)).ToList();
            foreach (var index in indexes)
            {
                var button = buttons.Find(p => p.Id.ToString().EqualsIgnoreCase(index));
                var flag = button == null ? 2 : 1;
                // A new row gets a fresh ID, this entry's ID and IsValidateShow 1.
                button ??= new Model.AppLibraryButton { Id = GuidExtensions.NewGuid(), AppLibraryId = appId, IsValidateShow = 1 };
                button.ButtonId = Request.Forms("button_" + index).IsGuid(out Guid buttonId) ? buttonId : null;
                button.Name = Request.Forms("buttonname_" + index).Trim();
                button.Events = Request.Forms("buttonevents_" + index);
                button.Ico = Request.Forms("buttonico_" + index);
                button.ShowType = Request.Forms("showtype_" + index).ToInt(0);
                button.Sort = Request.Forms("buttonsort_" + index).ToInt(0);
                // A row with a blank name is left out. For a stored button, that means it is
                // neither updated nor flagged 0.
                if (button.Name.IsNotNullOrWhiteSpace())
                {
                    list.Add(Tuple.Create(button, flag));
                }
            }
            // count is whatever Update returns and is logged as the affected rows.
            var count = bll.Update(list);
            Business.Log.Add("保存了应用程序库按钮-影响行数-" + count.ToString(), list.Serialize(), Business.Log.Type.系统管理);
            return "保存成功!";
        }

        /// <summary>
        /// 导出所选应用为JSON文件
        /// </summary>
        [ApiValidate(Url = Url)]
        public IActionResult Export()
        {
            // The IDs in the query are exported as UTF-8 bytes and sent as a download named
            // applibrary.json.
            return File(Encoding.UTF8.GetBytes(new Business.AppLibrary().Export(Request.Querys("ids"))), "application/json", "applibrary.json");
        }

        [ApiValidate(Url = Url)]
        public IActionResult Import()
        {
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 导入上传的JSON文件（FileUpload1）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = Url)]
        public IActionResult ImportSave()
        {
            var file = Request.Form.Files["FileUpload1"];
            // Starts as the no-file message, so that message stays when nothing was uploaded.
            var errmsg = localizer["NoSelectImportFile"].Value;
            if (file != null)
            {
                using (var reader = new StreamReader(file.OpenReadStream(), Encoding.UTF8))
                {
                    var result = new Business.AppLibrary().Import(reader.ReadToEnd(), localizer);
                    // Import returns "1" on success, which clears the message; any other text is
                    // shown as the error.
                    errmsg = "1".Equals(result) ? string.Empty : result;
                }
            }
            ViewData["errmsg"] = errmsg;
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 分类（type）及其下级分类中应用的选项，value为选中的应用
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string GetOptionsByAppType()
        {
            var appBll = new Business.AppLibrary();
            var language = Tools.GetCurrentLanguage(HttpContext);
            var value = Request.Forms("value");
            var type = Request.Forms("type").ToGuid();
            // A type that ToGuid turns into the empty GUID yields no categories and so an empty
            // string.
            var types = type.IsEmptyGuid() ? new List<Guid>() : new Business.Dictionary().GetAllChildsId(type);
            // Lists the apps of every category in the subtree and selects the one whose ID matches
            // value, ignoring case.
            return string.Concat(types.SelectMany(appBll.GetListByType).Select(p => Option(p.Id, appBll.GetLanguageTitle(p, language), p.Id.ToString().EqualsIgnoreCase(value))));
        }
    }
}
