/*
 * Serves the web API for a designer of list-style applications. Each program record holds a name,
 * type, database connection, SQL query, linked form and display settings, and owns child rows for
 * list columns (fields), query conditions, buttons, export columns and field validations. Design
 * actions load and save these rows through the Business classes, and the attribute, field, query,
 * button and export saves log before-and-after snapshots. Run-time actions (GetRunModel, GetData,
 * RemoveData, GetSelectdivTitle) work from an assembled run model to return grid layout or
 * formatted rows, or to delete data of the linked form. Program Status 0 shows as designing, 2
 * marks the recycle bin, and any other value shows as published. Every action returns the string
 * built by Tools.GetReturnJsonString, and the injected localizer is the only state the controller
 * keeps.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LorbeRia.Data;
using LorbeRia.Model;
using LorbeRia.Utility;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    using LorbeRia.WebApi.LorbeRiaCommon;

    /// <summary>
    /// 应用程序设计控制器
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class ProgramDesignController : ControllerBase
    {
        /// <summary>
        /// 本地化对象
        /// </summary>
        private readonly IStringLocalizer<ProgramDesignController> localizer;

        /// <summary>
        /// 控制器
        /// </summary>
        public ProgramDesignController(IStringLocalizer<ProgramDesignController> _localizer)
        {
            // The localizer supplies every user-facing message and status label these actions
            // return, so each key used below needs an entry in the controller's resources.
            localizer = _localizer;
        }

        /// <summary>
        /// 获取应用程序列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetList")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string GetList()
        {
            var name = Request.Forms("name");
            var typeId = Request.Forms("typeid");
            // Only the recycle-bin switch comes from the query string. The other list parameters
            // are read from the posted form, and only the exact string "1" turns the recycle-bin
            // view on.
            bool isdelete = "1".Equals(Request.Querys("isdelete"));
            // int.MinValue is the fallback given to ToInt for page number and size, and it goes to
            // GetPagerData unchanged when the form omits these values.
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            var order = Request.Forms("order");
            // Without an explicit order the newest programs come first.
            if (order.IsNullOrWhiteSpace()) order = "CreateTime desc";

            var dictBll = new Business.Dictionary();

            string typeIds = string.Empty;

            // The type filter applies only outside the recycle bin. It covers the chosen
            // dictionary node and every child id GetAllChildsId returns, and JoinSqlIn turns that
            // list into the string GetPagerData takes. An absent or malformed typeid leaves
            // typeIds empty.
            if (!isdelete && typeId.IsGuid(out Guid typeid))
            {
                var lists = dictBll.GetAllChildsId(typeid);
                typeIds = lists.JoinSqlIn();
            }

            // The last argument selects statuses: "2" for the recycle bin, otherwise "0,1" for
            // designing and published rows. Deleted programs therefore never appear in the normal
            // list.
            var dt = new Business.Program().GetPagerData(out int total, size, number, name, typeIds, order, isdelete ? "2" : "0,1");
            var userBll = new Business.User();
            JArray jarray = new JArray();
            foreach (DataRow row in dt.Rows)
            {

                // The raw row is turned into display values: the type id becomes its dictionary
                // title, CreateUserId becomes the user's name, and the date is shortened.
                JObject item = new JObject
                {
                    {"Id", row["Id"].ToString() },
                    {"Name", row["Name"].ToString() },
                    {"Type", dictBll.GetTitle(row["Type"].ToString().ToGuid(), "") },
                    {"CreateTime",row["CreateTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    {"CreateUserId",userBll.GetName(row["CreateUserId"].ToString().ToGuid()) },
                    {"Status",row["Status"].ToString().ToInt(int.MinValue)==0 ? $"<span class=\"roadui_liststatus roadui_liststatusdisabled\">{localizer["Designing"].Value}</span>" : $"<span class=\"roadui_liststatus roadui_liststatus_normal\">{localizer["Published"].Value}</span>" },
                };
                // The Status cell is HTML. Only a value that parses to 0 gets the Designing label.
                // A non-numeric status falls back to int.MinValue and therefore shows as
                // Published.
                jarray.Add(item);
            }

            JObject json = new JObject
            {
                {"total",total}
            };
            json.Add("rows", jarray);
            // The client receives {"total": n, "rows": [...]} as the data part of the standard
            // response, with code 0 and an empty message.
            return Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        [HttpPost("Delete")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string Delete()
        {
            // ids is a comma-separated list of program ids. Entries that are not GUIDs, and ids
            // with no stored program, are skipped without error.
            var ids = Request.Forms("ids");

            var probll = new Business.Program();
            foreach (var id in ids.Split(','))
            {
                if (id.IsGuid(out Guid gid))
                {
                    var model = probll.Get(gid);
                    if (model != null)
                    {
                        // Status 2 moves the program to the recycle bin. GetList shows it only
                        // when called with isdelete=1, and Recovery can bring it back.
                        model.Status = 2;
                        probll.Update(model);
                    }
                }
            }
            // The success message is returned even if none of the ids matched a program.
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        /// <summary>
        /// 彻底删除
        /// </summary>
        [HttpPost("ThoroughDelete")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string ThoroughDelete()
        {
            var ids = Request.Forms("ids");

            var probll = new Business.Program();
            var appbll = new Business.AppLibrary();
            foreach (var id in ids.Split(','))
            {
                if (id.IsGuid(out Guid gid))
                {
                    var model = probll.Get(gid);
                    if (model != null)
                    {
                        // The program row is removed for good, not just flagged. Recovery cannot
                        // restore it afterwards.
                        probll.Delete(model.Id);
                        // The AppLibrary entry tied to a program stores the program id, as a
                        // string, in its Code. Looking it up this way removes the library entry
                        // that points at the deleted program.
                        var app = appbll.GetByCode(model.Id.ToString());
                        if (app != null)
                        {
                            appbll.Delete(app);
                        }
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["ThoroughDeleteSuccessfully"].Value);
        }

        /// <summary>
        /// 恢复
        /// </summary>
        [HttpPost("Recovery")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string Recovery()
        {
            var ids = Request.Forms("ids");
            var probll = new Business.Program();
            foreach (var id in ids.Split(','))
            {
                if (id.IsGuid(out Guid gid))
                {
                    var model = probll.Get(gid);
                    if (model != null)
                    {
                        // Status 0 returns the program to the designing state, so it reappears in
                        // the normal list with the Designing label.
                        model.Status = 0;
                        probll.Update(model);
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["RecoverySuccessful"].Value);
        }

        /// <summary>
        /// 获取应用程序设计属性及连接列表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetAttr")]
        [ApiValidate]
        public string GetAttr()
        {
            var id = Request.Querys("programid");
            var pro = new Business.Program();
            var conbll = new Business.DbConnection();
            // The program id comes from the query string. When no program is found, the response
            // still carries the connection options so a blank design form can be filled.
            var app = pro.Get(id.ToGuid());

            // app.ToJObject() copies the stored program properties. For a new program the object
            // starts empty and only the option lists below are added.
            JObject json = app == null ? new JObject() : app.ToJObject();

            json.Add("DbConnOptions", conbll.GetOptionJArray());
            // FormType is the type id of the AppLibrary entry named by FormId. It is an empty
            // string when there is no program or FormId is not a GUID.
            json.Add("FormType", app == null ? string.Empty : (app.FormId.IsGuid(out Guid appid)) ? new Business.AppLibrary().GetTypeId(appid).ToString() : string.Empty);

            return Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 保存应用程序属性
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveAttr")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string SaveAttr()
        {
            var pid = Request.Querys("programid");
            var name = Request.Forms("Name");
            var type = Request.Forms("Type");
            var btnLocation = Request.Forms("ButtonLocation");
            var selectcolumn = Request.Forms("SelectColumn");
            var ispager = Request.Forms("IsPager");
            var rownumber = Request.Forms("RowNumber");
            var connid = Request.Forms("ConnId");
            var formid = Request.Forms("FormId");
            var editmodel = Request.Forms("EditModel");
            var editevents = Request.Forms("EditEvents");
            var defaultsort = Request.Forms("DefaultSort");
            var sqlstring = Request.Forms("SqlString");
            var tableHead = Request.Forms("TableHead");
            var clientScript = Request.Forms("ClientScript");
            var excelheadertext = Request.Forms("ExportHeaderText");
            var excelfilename = Request.Forms("ExportFileName");
            var width = Request.Forms("Width");
            var height = Request.Forms("Height");


            // Checks run in a fixed order, and the first failure returns its message without
            // saving: name and type first, then the connection, then the default sort.
            if (name.IsNullOrWhiteSpace() || !type.IsGuid(out Guid typeId))
            {
                return Tools.GetReturnJsonString(false, localizer["NameOrTypeError"].Value);
            }

            if (!connid.IsGuid(out Guid connId))
            {
                return Tools.GetReturnJsonString(false, localizer["DBConnEmpty"].Value);
            }

            if (defaultsort.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["DefaultOrderEmpty"].Value);
            }

            bool add = false;

            string oldstr = string.Empty;

            var bll = new Business.Program();

            Model.Program model = null;

            // If programid is missing, malformed or unknown, model stays null and a new program is
            // created below with a freshly generated Id, not the id the client sent.
            if (pid.IsGuid(out Guid programid))
            {
                model = bll.Get(programid);
            }

            if (model == null)
            {
                add = true;
                // New programs start in Status 0 (designing) and record the creating user from the
                // request.
                model = new Model.Program
                {
                    Id = GuidExtensions.NewGuid(),
                    CreateTime = DateExtensions.Now,
                    CreateUserId = Current.GetUserId(Request),
                    Status = 0,
                };
            }
            else
            {
                // The snapshot is taken before any property is overwritten, so the update log can
                // show the old values next to the new ones.
                oldstr = $"{model}";
            }

            model.Name = name.Trim();
            model.Type = typeId;
            model.SqlString = sqlstring;
            // IsAdd is set to 0 on every save, whatever was stored before.
            model.IsAdd = 0;
            model.ConnId = connId;
            model.FormId = formid;
            // EditModel keeps a posted integer and otherwise defaults to 1. For example "2" stores
            // 2, while "" or "abc" stores 1.
            model.EditModel = editmodel.IsInt(out int iedm) ? iedm : 1;
            // Blank width and height are stored as null rather than as empty strings.
            model.Width = width.IsNullOrWhiteSpace() ? null : width;
            model.Height = height.IsNullOrWhiteSpace() ? null : height;
            // The numeric flags all fall back to 0 when the form value does not parse.
            model.ButtonLocation = btnLocation.ToInt(0);
            model.IsPager = ispager.ToInt(0);
            model.SelectColumn = selectcolumn.ToInt(0);
            model.RowNumber = rownumber.ToInt(0);
            model.ClientScript = clientScript;
            model.ExportHeaderText = excelheadertext;
            model.ExportFileName = excelfilename;
            model.TableHead = tableHead;
            model.DefaultSort = defaultsort;
            model.EditEvents = editevents;


            if (!add)
            {
                bll.Update(model);
                // An update log gets an empty content field plus the old and new snapshots. An add
                // log below puts the new snapshot in the content field instead.
                Business.Log.Add($"修改了应用程序设计-{model.Name}", "", Business.Log.Type.应用, oldstr,$"{model}");
            }
            else
            {
                bll.Add(model);
                Business.Log.Add($"添加了应用程序设计-{model.Name}", $"{model}", Business.Log.Type.应用);
            }
            // The saved id is returned so a client that created a new program can keep editing
            // that same record on later calls.
            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value, null, new JObject{ { "id", model.Id.ToString() } });
        }

        /// <summary>
        /// 发布应用程序
        /// </summary>
        [HttpGet("Publish")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string Publish()
        {
            var id = Request.Querys("programid");
            // Publishing needs a valid program GUID in the query string; anything else returns
            // IdError at once.
            if (!id.IsGuid(out Guid gid))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            // VuePublish returns the string "1" on success and otherwise a message describing the
            // failure. That message is passed through to the client unchanged.
            string str = new Business.Program().VuePublish(gid,localizer);

            // The publish attempt is logged with its result string whether or not it succeeded.
            Business.Log.Add($"发布了程序设计-{id}", str, Business.Log.Type.应用);

            bool suc = "1".Equals(str);
            return Tools.GetReturnJsonString(suc, suc ? localizer["PublishSuccessfully"].Value : str);
        }
        /// <summary>
        /// 获取应用字段列表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetFieldList")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string GetFieldList()
        {
            var id = Request.Querys("programid");

            var dictBll = new Business.Dictionary();
            var fieldBll = new Business.ProgramField();

            var list = fieldBll.GetAll(id.ToGuid());

            JArray jarray = new JArray();
            foreach (var m in list)
            {
                jarray.Add(new JObject
                {
                    {"Id",m.Id.ToString() },
                    {"Field",m.Field },
                    {"ShowTitle",m.ShowTitle },
                    {"ShowType",dictBll.GetTitle("programdesigner_showtype",m.ShowType.ToString(),"") },
                    {"Align",dictBll.GetTitle("programdesigner_algin",m.Align,"" )},
                    {"Width",m.Width },
                    {"Sort",m.Sort }
                });
            }

            return Tools.GetReturnJsonString(0, "", jarray);
        }

        /// <summary>
        /// 获取字段属性
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetField")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string GetField()
        {
            var id = Request.Querys("id");
            var programId = Request.Querys("programid");
            var fieldBll = new Business.ProgramField();
            var dictBll = new Business.Dictionary();
            var progbll = new Business.Program();


            // When id matches no field, model is null and the JSON holds only the option lists
            // plus a starting Sort value.
            var model = fieldBll.Get(id.ToGuid());
            JObject json = model.ToJObject();
            json.Add("ShowTypeOptions", dictBll.GetComboxOptions("programdesigner_showtype"));
            json.Add("AlignOptions", dictBll.GetComboxOptions("programdesigner_algin"));
            // Column choices are offered only when the program has both a non-empty connection id
            // and SQL text. GetFieldOptionsJArray derives them from that connection and query.
            if (programId.IsGuid(out Guid proId))
            {
                var app = progbll.Get(proId);
                if (app != null && app.ConnId.IsNotEmptyGuid() && !app.SqlString.IsNullOrWhiteSpace())
                {
                    json.Add("FieldOptions", fieldBll.GetFieldOptionsJArray(app.ConnId, app.SqlString));
                }
            }

            if (model == null)
            {
                // A new field is given a Sort value from GetMaxSort for the program.
                json.Add("Sort", fieldBll.GetMaxSort(proId));
            }

            return Tools.GetReturnJsonString(0, "", null, json);
        }


        /// <summary>
        /// 获取表单中应用字段选项
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetFieldOptions")]
        [ApiValidate]
        public string GetFieldOptions()
        {
            var formId = Request.Querys("formid");

            // formid names an AppLibrary entry. Its Code must in turn hold a program id before the
            // program's query columns can be listed.
            if (formId.IsGuid(out Guid appid))
            {
                var app = new Business.AppLibrary().Get(appid);
                if (app != null && app.Code.IsGuid(out Guid programId))
                {
                    var init = new Business.Program().Get(programId);
                    // The same condition as in GetField applies: a connection id and SQL text are
                    // both required to derive the column list.
                    if (init != null && init.ConnId.IsNotEmptyGuid() && !init.SqlString.IsNullOrWhiteSpace())
                    {
                        return Tools.GetReturnJsonString(0, "", new Business.ProgramField().GetFieldOptionsJArray(init.ConnId, init.SqlString));
                    }
                }
            }

            // Each failed link in the chain (bad id, missing library entry, non-GUID Code, program
            // without connection or SQL) yields an empty array with code 0 rather than an error.
            return Tools.GetReturnJsonString(0, "", new JArray());
        }

        /// <summary>
        /// 保存应用程序字段
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveField")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string SaveField()
        {
            var id = Request.Querys("id");
            var programId = Request.Querys("programid");
            var showtitle = Request.Forms("ShowTitle");
            var field = Request.Forms("Field");
            var showtype = Request.Forms("ShowType");
            var showformat = Request.Forms("ShowFormat");
            var customString = Request.Forms("CustomString");
            var algin = Request.Forms("Align");
            var width = Request.Forms("Width");
            var issort = Request.Forms("IsSort");
            var sort = Request.Forms("Sort");
            var isshow = Request.Forms("IsShow");

            // A field must belong to a program, so a malformed programid rejects the save before
            // anything is loaded.
            if (!programId.IsGuid(out Guid programid))
            {
                return Tools.GetReturnJsonString(false, localizer["AppIdError"].Value);
            }

            var bll = new Business.ProgramField();

            Model.ProgramField model = null;
            bool add = false;

            string oldstr = string.Empty;

            if (id.IsGuid(out Guid iid))
            {
                model = bll.Get(iid);
            }

            // A new field gets a fresh Id and is bound to the program from the query string. An
            // existing field keeps its original ProgramId.
            if (model == null)
            {
                add = true;
                model = new Model.ProgramField
                {
                    Id = GuidExtensions.NewGuid(),
                    ProgramId = programid
                };
            }
            else
            {
                oldstr = $"{model}";
            }

            model.Field = field;
            // Blank titles are stored as null, and others are trimmed.
            model.ShowTitle = showtitle.IsNullOrWhiteSpace() ? null : showtitle.Trim();
            model.Align = algin;
            model.Width = width.IsNullOrWhiteSpace() ? null : width;
            model.ShowType = showtype.ToInt(0);
            model.ShowFormat = showformat.IsNullOrWhiteSpace() ? null : showformat;
            model.CustomString = customString.IsNullOrWhiteSpace() ? null : customString;
            // IsSort is kept as the posted string, or null when blank.
            model.IsSort = issort.IsNullOrWhiteSpace() ? null : issort;
            // IsDefaultSort is cleared on every save.
            model.IsDefaultSort = 0;
            // Sort defaults to 5 and IsShow to 1 when their form values do not parse.
            model.Sort = sort.ToInt(5);
            model.IsShow = isshow.ToInt(1);

            if (!add)
            {
                bll.Update(model);
                Business.Log.Add($"修改了应用程序设计字段-{model.Field}", "", Business.Log.Type.应用, oldstr,$"{model }");
            }
            else
            {
                bll.Add(model);
                Business.Log.Add($"添加了应用程序设计字段-{model.Field}", $"{model}", Business.Log.Type.应用);
            }

            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value);
        }

        /// <summary>
        /// 删除应用字段
        /// </summary>
        /// <returns></returns>
        [HttpPost("DeleteField")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string DeleteField()
        {
            // Each comma-separated id is looked up through ToGuid. Ids for which Get returns null
            // are left out of the delete.
            var ids = Request.Forms("ids").Split(',');
            var models = new List<ProgramField>();
            var fieldBll = new Business.ProgramField();
            foreach (var id in ids)
            {
                var model = fieldBll.Get(id.ToGuid());
                if (model != null) models.Add(model);
            }
            // Delete is called with all found models in one call, even when the list is empty.
            fieldBll.Delete(models.ToArray());
            // The log stores the serialized deleted rows, so their content can still be read after
            // removal.
            Business.Log.Add("删除了应用程序设计字段", models.Serialize(),Business.Log.Type.应用);
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        /// <summary>
        /// 获取应用查询列表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetQueryList")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string GetQueryList()
        {
            var id = Request.Querys("programid");

            var dictBll = new Business.Dictionary();
            var queryBll = new Business.ProgramQuery();

            var list = queryBll.GetAll(id.ToGuid());

            JArray jarray = new JArray();
            foreach (var m in list)
            {
                jarray.Add(new JObject
                {
                    {"Id",m.Id.ToString() },
                    {"Field",m.Field },
                    {"ShowTitle",m.ShowTitle },
                    {"Operators",m.Operators },
                    {"ControlName",m.ControlName },
                    {"InputType",dictBll.GetTitle("programdesigner_inputtype",m.InputType.ToString(),"") },
                    {"Sort",m.Sort }
                });
            }

            return Tools.GetReturnJsonString(0, "", jarray);
        }

        /// <summary>
        /// 获取查询
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetQuery")]
        [ApiValidate]
        public string GetQuery()
        {
            var id = Request.Querys("id");
            var programId = Request.Querys("programid");

            var queryBll = new Business.ProgramQuery();
            var dictBll = new Business.Dictionary();
            var progbll = new Business.Program();

            // As in GetField, a missing query yields only option lists, a Sort value and, when the
            // program has a connection and SQL, the FieldOptions list.
            var model = queryBll.Get(id.ToGuid());
            JObject json = model.ToJObject();
            json.Add("OperatorsOptions", dictBll.GetComboxOptions("programdesigner_operators"));
            json.Add("InputTypeOptions", dictBll.GetComboxOptions("programdesigner_inputtype"));
            json.Add("DataSourceItems", dictBll.GetComboxOptions("programdesigner_datasource"));
            json.Add("ConnIdOptions", new Business.DbConnection().GetOptionJArray());
            if (programId.IsGuid(out Guid proId))
            {
                var app = progbll.Get(proId);
                if (app != null && app.ConnId.IsNotEmptyGuid() && !app.SqlString.IsNullOrWhiteSpace())
                {
                    json.Add("FieldOptions", new Business.ProgramField().GetFieldOptionsJArray(app.ConnId, app.SqlString));
                }
            }

            if (model == null)
            {
                json.Add("Sort", queryBll.GetMaxSort(proId));
            }
            else
            {
                // OrgAttribute holds the JSON that SaveQuery writes for InputType 6, with keys
                // multiple, selectrange and selecttype. Its parts are unpacked into separate form
                // values.
                var orgattr = model.OrgAttribute.ToJObject();
                if (!orgattr.IsEmptyJObject())
                {
                    // multiple is read as a string and converted, so a missing or non-numeric
                    // value becomes 0.
                    json.Add("OrgSelectMore", orgattr.ContainsKey("multiple") ? orgattr.Value<string>("multiple").ToInt(0) : 0);
                    json.Add("OrgSelectRange", orgattr.ContainsKey("selectrange") ? orgattr.Value<string>("selectrange") : string.Empty);
                    if (orgattr.ContainsKey("selecttype"))
                    {
                        var jarray = new JArray();
                        // Blank entries are dropped. For example, a stored selecttype of
                        // ["unit","","role"] reaches the client as ["unit","role"].
                        foreach (JValue j in orgattr.Value<JArray>("selecttype"))
                        {
                            if (!j.ToString().IsNullOrWhiteSpace())
                                jarray.Add(j);
                        }
                        json.Add("OrgSelectType", jarray);
                    }
                }
            }

            return Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 保存应用程序查询
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveQuery")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string SaveQuery()
        {
            var id = Request.Querys("id");
            var programId = Request.Querys("programid");
            var field = Request.Forms("Field");
            var showtitle = Request.Forms("ShowTitle");
            var controlname = Request.Forms("ControlName");
            var operators = Request.Forms("Operators");
            var inputtype = Request.Forms("InputType");
            var datasource = Request.Forms("DataSource");
            var connid = Request.Forms("ConnId");
            var datasourcestring = Request.Forms("DataSourceString");
            var dictvalue = Request.Forms("DictValue");
            var orgselectrange = Request.Forms("OrgSelectRange");
            var orgselecttype = Request.Forms("OrgSelectType");
            var orgselectmore = Request.Forms("OrgSelectMore");
            var isquerysers = Request.Forms("IsQueryUsers");
            var showstyle = Request.Forms("ShowStyle");
            var sort = Request.Forms("Sort");

            // Field is checked before programid, so a request missing both reports FieldEmpty.
            if (field.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["FieldEmpty"].Value);
            }

            if (!programId.IsGuid(out Guid programid))
            {
                return Tools.GetReturnJsonString(false, localizer["AppIdError"].Value);
            }

            var bll = new Business.ProgramQuery();

            Model.ProgramQuery model = null;
            bool add = false;

            string oldstr = string.Empty;

            if (id.IsGuid(out Guid iid))
            {
                model = bll.Get(iid);
            }

            if (model == null)
            {
                add = true;
                model = new Model.ProgramQuery
                {
                    Id = GuidExtensions.NewGuid(),
                    ProgramId = programid
                };
            }
            else
            {
                // Snapshot of the existing query before overwriting, used as the old value in the
                // update log.
                oldstr = $"{model }";
            }

            model.Field = field;
            // Unlike SaveField, the title is stored exactly as posted, without trimming or mapping
            // blank to null.
            model.ShowTitle = showtitle;
            model.Operators = operators;
            model.ControlName = controlname.IsNullOrWhiteSpace() ? null : controlname;
            model.InputType = inputtype.ToInt(0);
            model.ShowStyle = showstyle.IsNullOrWhiteSpace() ? null : showstyle;
            model.Sort = sort.ToInt(5);

            // Data-source settings are written only for InputType 5. For other input types they
            // stay null on a new query and keep their previous values on an existing one.
            if (model.InputType == 5)
            {
                model.DataSource = datasource.ToInt(0);
                model.DataSourceString = datasourcestring;
                model.DictValue = dictvalue.IsNullOrWhiteSpace() ? null : dictvalue;
                model.ConnId = connid.IsNullOrWhiteSpace() ? null : connid;
            }
            // For InputType 6 the organization selection options are packed into one compact JSON
            // string, which GetQuery unpacks.
            if (model.InputType == 6)
            {
                model.IsQueryUsers = isquerysers.ToInt(0);
                JObject json = new JObject
                {
                    {"multiple",orgselectmore.ToInt(0) },
                    {"selectrange",orgselectrange }
                };
                JArray jArray = new JArray();
                // Each comma-separated select type becomes an array entry. An empty posted string
                // gives one empty entry, which GetQuery skips when reading it back.
                foreach (var o in orgselecttype.Split(','))
                {
                    jArray.Add(o);
                }
                json.Add("selecttype", jArray);
                model.OrgAttribute = json.ToString(Newtonsoft.Json.Formatting.None);
            }
            if (!add)
            {
                bll.Update(model);
                Business.Log.Add($"修改了应用程序设计查询-{model.Field}", "", Business.Log.Type.应用, oldstr,$"{model }");

            }
            else
            {
                bll.Add(model);
                Business.Log.Add($"添加了应用程序设计查询-{model.Field}", $"{model}",Business.Log.Type.应用);
            }

            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value);
        }

        /// <summary>
        /// 删除应用查询
        /// </summary>
        /// <returns></returns>
        [HttpPost("DeleteQuery")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string DeleteQuery()
        {
            // Ids go through ToGuid. Only queries that Get finds are deleted and logged.
            var ids = Request.Forms("ids").Split(',');
            var models = new List<ProgramQuery>();
            var bll = new Business.ProgramQuery();
            foreach (var id in ids)
            {
                var model = bll.Get(id.ToGuid());
                if (model != null) models.Add(model);
            }
            // All found queries are removed in one Delete call, and their serialized form is kept
            // in the log.
            bll.Delete(models.ToArray());
            Business.Log.Add("删除了应用程序设计查询", models.Serialize(), Business.Log.Type.应用);
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        /// <summary>
        /// 获取应用按钮列表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetButtonList")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string GetButtonList()
        {
            var id = Request.Querys("programid");

            var buttonBll = new Business.ProgramButton();
            var list = buttonBll.GetAll(id.ToGuid());

            JArray jarray = new JArray();
            foreach (var m in list)
            {
                jarray.Add(new JObject
                {
                    {"Id",m.Id.ToString() },
                    {"ButtonName",m.ButtonName },
                    {"Ico",m.Ico },
                    {"ShowType",m.ShowType == 0 ? localizer["ToolbarButton"].Value : m.ShowType == 1 ? localizer["NormalButton"].Value : localizer["ListButton"].Value },
                    {"IsValidateShow",m.IsValidateShow==0 ? "<span class=\"roadui_liststatus roadui_liststatusdisabled\">" + localizer["OutOfControl"].Value + "</span>" : "<span class=\"roadui_liststatus roadui_liststatus_normal\">"+ localizer["Control"].Value + "</span>" },
                    {"Note",m.Note },
                    {"Sort",m.Sort }
                });
            }

            return Tools.GetReturnJsonString(0, "", jarray);
        }

        /// <summary>
        /// 获取应用按钮属性
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetButton")]
        [ApiValidate]
        public string GetButton()
        {
            var id = Request.Querys("id");
            var programId = Request.Querys("programid");
            var buttonbll = new Business.ProgramButton();
            var dictBll = new Business.Dictionary();

            var model = buttonbll.Get(id.ToGuid());
            JObject json = model.ToJObject();

            // The system button options are always included so the editor can link this button to
            // a predefined one.
            json.Add("ButtonIdOptions", new Business.SystemButton().GetOptionsJArray());
            if (model == null)
            {
                // Only for a new button is a Sort value added, taken from GetMaxSort for the
                // program id in the query string.
                json.Add("Sort", new Business.ProgramButton().GetMaxSort(programId.ToGuid()));
            }
            return Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 保存应用按钮
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveButton")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string SaveButton()
        {
            var id = Request.Querys("id");
            var programId = Request.Querys("programid");
            var buttonid = Request.Forms("ButtonId");
            var buttonname = Request.Forms("ButtonName");
            var clientscript = Request.Forms("ClientScript");
            var ico = Request.Forms("Ico");
            var showtype = Request.Forms("ShowType");
            var isvalidateshow = Request.Forms("IsValidateShow");
            var sort = Request.Forms("Sort");
            var note = Request.Forms("Note");

            // A button must carry client script, and that check runs before the program id is
            // validated.
            if (clientscript.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["ButtonScriptEmpty"].Value);
            }

            if (!programId.IsGuid(out Guid programid))
            {
                return Tools.GetReturnJsonString(false, localizer["AppIdError"].Value);
            }

            var bll = new Business.ProgramButton();

            Model.ProgramButton model = null;
            bool add = false;
            if (id.IsGuid(out Guid iid))
            {
                model = bll.Get(iid);
            }

            string oldstr = string.Empty;

            if (model == null)
            {
                add = true;
                model = new Model.ProgramButton
                {
                    Id = GuidExtensions.NewGuid(),
                    ProgramId = programid
                };
            }
            else
            {
                oldstr = $"{model}";
            }
            // A non-GUID ButtonId clears the link to a system button and stores null.
            model.ButtonId = buttonid.IsGuid(out Guid gid) ? gid : (Guid?)null;
            // Trim is called directly on the posted name.
            model.ButtonName = buttonname.Trim();
            model.ClientScript = clientscript;
            model.Ico = ico.IsNullOrWhiteSpace() ? null : ico;
            // ShowType defaults to 1, which GetButtonList labels as a normal button.
            // IsValidateShow defaults to 0, the "out of control" state.
            model.ShowType = showtype.ToInt(1);
            model.IsValidateShow = isvalidateshow.ToInt(0);
            model.Sort = sort.ToInt(5);
            model.Note = note.IsNullOrWhiteSpace() ? null : note;

            if (!add)
            {
                bll.Update(model);
                Business.Log.Add($"修改了应用程序设计按钮-{model.ButtonName}", "", Business.Log.Type.应用, oldstr, $"{model }");
            }
            else
            {
                bll.Add(model);
                Business.Log.Add($"添加了应用程序设计按钮-{model.ButtonName}", $"{model}", Business.Log.Type.应用);
            }

            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value);
        }

        /// <summary>
        /// 删除应用按钮
        /// </summary>
        /// <returns></returns>
        [HttpPost("DeleteButton")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string DeleteButton()
        {
            // Same pattern as the other delete actions: look up each id, collect those found,
            // delete them together and log them.
            var ids = Request.Forms("ids").Split(',');
            var models = new List<ProgramButton>();
            var bll = new Business.ProgramButton();
            foreach (var id in ids)
            {
                var model = bll.Get(id.ToGuid());
                if (model != null) models.Add(model);
            }
            bll.Delete(models.ToArray());
            Business.Log.Add("删除了应用程序设计按钮", models.Serialize(), Business.Log.Type.应用);
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        /// <summary>
        /// 获取验证数据
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetValidList")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string GetValidList()
        {
            var programId = Request.Querys("programid");

            var progBll = new Business.Program();
            var program = progBll.Get(programId.ToGuid());
            // Validation rows are built by following a chain: program, then FormId (an AppLibrary
            // id), then that entry's Code (a form id), then the form's attribute JSON. Each broken
            // link returns its own message.
            if (program == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundModel"].Value);
            }

            if (!program.FormId.IsGuid(out Guid appid))
            {
                return Tools.GetReturnJsonString(false, localizer["AppNotSetForm"].Value);
            }

            var appBll = new Business.AppLibrary();
            var formBll = new Business.Form();
            var conBll = new Business.DbConnection();

            var appModel = appBll.Get(appid);
            if (appModel == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundForm"].Value);
            }

            if (!appModel.Code.IsGuid(out Guid formid))
            {
                return Tools.GetReturnJsonString(false, localizer["NotDesignForm"].Value);
            }
            var formModel = formBll.Get(formid);
            if (formModel == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundSetForm"].Value);
            }
            JObject jsonAttr = null;
            try
            {
                // A form whose attribute is not valid JSON cannot supply table names, so the
                // action stops with FormAttrNotJson.
                jsonAttr = JObject.Parse(formModel.attribute);
            }
            catch
            {
                return Tools.GetReturnJsonString(false, localizer["FormAttrNotJson"].Value);
            }
            // dbConn is the connection id and dbTable the main table. The main table's fields are
            // listed first.
            var connstr = jsonAttr.Value<string>("dbConn");
            var tableName = jsonAttr.Value<string>("dbTable");

            // The dictionary key is the table name, so table names must be distinct.
            // Dictionary.Add throws ArgumentException on a repeated key.
            Dictionary<string, List<TableField>> tables = new Dictionary<string, List<TableField>>();
            var fields = conBll.GetTableFields(connstr.ToGuid(), tableName);
            tables.Add(tableName, fields);


            // Existing validation settings are loaded once and matched per field below.
            var proVals = new Business.ProgramValidate().GetAll(program.Id);

            JArray subtables = null;
            try
            {
                // A subtable value that cannot be read as an array makes the cast throw. The catch
                // leaves subtables null, so only the main table is listed.
                subtables = jsonAttr.Value<JArray>("subtable");
            }
            catch
            {

            }
            if (subtables != null)
            {
                foreach (JObject item in subtables)
                {
                   // Subtable entries without a subTable name are skipped.
                   var subtableName= item.Value<string>("subTable");
                    if (!subtableName.IsNullOrWhiteSpace())
                    {
                        tables.Add(subtableName, conBll.GetTableFields(connstr.ToGuid(), subtableName));
                    }
                }
            }


            JArray arry = new JArray();
            foreach (var dict in tables)
            {
                foreach (var field in dict.Value)
                {
                    // Table and field names are matched case-insensitively. A field with no stored
                    // validation reports status 0 and validateType 0.
                    var valid = proVals.Find(p => p.TableName.EqualsIgnoreCase(dict.Key) && p.FieldName.EqualsIgnoreCase(field.FieldName));
                    var validtype = valid == null ? 0 : valid.ValidateType;
                    var validstatus = valid == null ? 0 : valid.Status;
                    // Each output row names the table, field and column comment together with the
                    // current status and validation type. SaveValid reads the same property names
                    // back.
                    JObject json = new JObject
                    {
                        {"tableName",dict.Key },
                        {"fieldName",field.FieldName },
                        {"fieldNote",field.Comment },
                        {"status",validstatus},
                        {"validateType",validtype }
                    };
                    arry.Add(json);
                }
            }
            return Tools.GetReturnJsonString(true, "", arry);
        }

        /// <summary>
        /// 保存字段验证
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveValid")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string SaveValid()
        {
            var programId = Request.Querys("programid");

            if (!programId.IsGuid(out Guid pid))
            {
                return Tools.GetReturnJsonString(false, localizer["AppIdError"].Value);
            }
            // rowslength from the query string says how many rows were posted. A missing or
            // non-numeric value becomes 0, so no rows are read.
            int rowsLength = Request.Querys("rowslength").ToInt(0);
            var hm = new List<Model.ProgramValidate>();
            for (int i = 0; i < rowsLength; i++)
            {
                // Form keys are the row index followed by the bracketed property name. For
                // example, row 2's table is read from "2[tableName]".
                var tablename = Request.Forms(i + "[tableName]");
                var filename = Request.Forms(i + "[fieldName]");
                var fieldnote = Request.Forms(i + "[fieldNote]");
                var status = Request.Forms(i + "[status]");
                var validtype = Request.Forms(i + "[validateType]");
                // Every posted row becomes a new validation record with a fresh Id, tied to the
                // program id from the query string.
                Model.ProgramValidate p = new Model.ProgramValidate()
                {
                    FieldName = filename,
                    FieldNote = fieldnote,
                    Id = GuidExtensions.NewGuid(),
                    ProgramId = pid,
                    TableName = tablename,
                    ValidateType = validtype.ToInt(0),
                    Status = status.ToInt(0)
                };
                hm.Add(p);
            }
            // All rows go to a single Add call, which receives an empty array when rowslength is
            // 0.
            new Business.ProgramValidate().Add(hm.ToArray());
            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value);
        }

        /// <summary>
        /// 获取导出字段列表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetExportList")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string GetExportList()
        {
            var id = Request.Querys("programid");

            var dictBll = new Business.Dictionary();
            var exportbll = new Business.ProgramExport();

            var list = exportbll.GetAll(id.ToGuid());

            JArray jarray = new JArray();
            foreach (var m in list)
            {
                jarray.Add(new JObject
                {
                    {"Id",m.Id.ToString() },
                    {"Field",m.Field },
                    {"ShowTitle",m.ShowTitle },
                    {"ShowType",dictBll.GetTitle("programdesigner_showtype",m.ShowType.ToString(),"") },
                    {"DataType",dictBll.GetTitle("programdesigner_exportdatatype",m.DataType.ToString(),"") },
                    {"Align",dictBll.GetTitle("programdesigner_algin",m.Align,"" )},
                    {"Width",m.Width },
                    {"Sort",m.Sort }
                });
            }

            return Tools.GetReturnJsonString(0, "", jarray);
        }

        /// <summary>
        /// 获取导出字段属性
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetExport")]
        [ApiValidate]
        public string GetExport()
        {
            var id = Request.Querys("id");
            var programId = Request.Querys("programid");
            var exportbll = new Business.ProgramExport();
            var dictBll = new Business.Dictionary();
            var progbll = new Business.Program();


            var model = exportbll.Get(id.ToGuid());
            JObject json = model.ToJObject();
            // The export editor gets the data-type, show-type and alignment options, plus the
            // query's columns when the program has a connection and SQL.
            json.Add("DataTypeOptions", dictBll.GetComboxOptions("programdesigner_exportdatatype"));
            json.Add("ShowTypeOptions", dictBll.GetComboxOptions("programdesigner_showtype"));
            json.Add("AlignOptions", dictBll.GetComboxOptions("programdesigner_algin"));
            if (programId.IsGuid(out Guid proId))
            {
                var app = progbll.Get(proId);
                if (app != null && app.ConnId.IsNotEmptyGuid() && !app.SqlString.IsNullOrWhiteSpace())
                {
                    json.Add("FieldOptions", new Business.ProgramField().GetFieldOptionsJArray(app.ConnId, app.SqlString));
                }
            }


            if (model == null)
            {
                // Only a new export row receives a Sort value from GetMaxSort.
                json.Add("Sort", new Business.ProgramExport().GetMaxSort(proId));
            }

            return Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 保存导出字段
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveExport")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string SaveExport()
        {
            var id = Request.Querys("id");
            var programId = Request.Querys("programid");
            var showtitle = Request.Forms("ShowTitle");
            var field = Request.Forms("Field");
            var showtype = Request.Forms("ShowType");
            var datatype = Request.Forms("DataType");
            var showformat = Request.Forms("ShowFormat");
            var customString = Request.Forms("CustomString");
            var algin = Request.Forms("Align");
            var width = Request.Forms("Width");
            var sort = Request.Forms("Sort");

            if (!programId.IsGuid(out Guid programid))
            {
                return Tools.GetReturnJsonString(false, localizer["AppIdError"].Value);
            }

            var bll = new Business.ProgramExport();

            Model.ProgramExport model = null;
            bool add = false;
            string oldstr = string.Empty;

            if (id.IsGuid(out Guid iid))
            {
                model = bll.Get(iid);
            }

            if (model == null)
            {
                add = true;
                model = new Model.ProgramExport
                {
                    Id = GuidExtensions.NewGuid(),
                    ProgramId = programid
                };
            }
            else
            {
                oldstr = $"{model}";
            }

            model.Field = field;
            model.ShowTitle = showtitle.IsNullOrWhiteSpace() ? null : showtitle.Trim();
            model.Align = algin;
            // Unlike list fields, export width is stored as an integer. A non-integer value stores
            // null, and so does DataType below.
            model.Width = width.IsInt(out int iw) ? iw : (int?)null;
            model.DataType = datatype.IsInt(out int idt) ? idt : (int?)null;
            model.ShowType = showtype.ToInt(0);
            model.ShowFormat = showformat.IsNullOrWhiteSpace() ? null : showformat;
            model.CustomString = customString.IsNullOrWhiteSpace() ? null : customString;
            // Sort defaults to 5 when the posted value does not parse.
            model.Sort = sort.ToInt(5);

            if (!add)
            {
                bll.Update(model);
                Business.Log.Add($"修改了应用程序设计导出-{model.Field}", "", Business.Log.Type.应用, oldstr,$"{model }");
            }
            else
            {
                bll.Add(model);
                Business.Log.Add($"添加了应用程序设计导出-{model.Field}",$"{model}", Business.Log.Type.应用);
            }

            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value);
        }

        /// <summary>
        /// 删除导出字段
        /// </summary>
        /// <returns></returns>
        [HttpPost("DeleteExport")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string DeleteExport()
        {
            // Ids are looked up through ToGuid, and only the export rows found are deleted and
            // logged.
            var ids = Request.Forms("ids").Split(',');
            var models = new List<ProgramExport>();
            var bll = new Business.ProgramExport();
            foreach (var id in ids)
            {
                var model = bll.Get(id.ToGuid());
                if (model != null) models.Add(model);
            }
            bll.Delete(models.ToArray());
            Business.Log.Add("删除了应用程序设计导出", models.Serialize(), Business.Log.Type.应用);
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        /// <summary>
        /// 字段复制到导出
        /// </summary>
        /// <returns></returns>
        [HttpGet("CopyFieldToExport")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string CopyFieldToExport()
        {
            var programId = Request.Querys("programid");

            var models = new Business.ProgramField().GetAll(programId.ToGuid());

            // A program with no list fields returns NoCopyField without touching the existing
            // export rows.
            if (models.Count == 0)
            {
                return Tools.GetReturnJsonString(false, localizer["NoCopyField"].Value);
            }
            var ems = new List<ProgramExport>();
            var bll = new Business.ProgramExport();
            foreach (var fie in models)
            {
                // Fields with a blank column name, such as serial-number or operation columns,
                // have no data to export and are skipped.
                if (fie.Field.IsNullOrWhiteSpace()) continue;
                // Each export row copies the display settings of its list field and gets a new Id.
                // DataType is set to 0, and width is not copied.
                ProgramExport pe = new ProgramExport
                {
                    Align = fie.Align,
                    CustomString = fie.CustomString,
                    DataType = 0,
                    Field = fie.Field,
                    Id = GuidExtensions.NewGuid(),
                    ProgramId = fie.ProgramId,
                    ShowFormat = fie.ShowFormat,
                    ShowTitle = fie.ShowTitle,
                    ShowType = fie.ShowType,
                    Sort = fie.Sort
                };
                ems.Add(pe);
            }
            // DeleteAndAdd receives the whole set in one call. If every field was skipped, the
            // array is empty.
            bll.DeleteAndAdd(ems.ToArray());
            return Tools.GetReturnJsonString(true, localizer["CopySuccessfully"].Value);
        }

        /// <summary>
        /// 获取应用程序运行模式
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetRunModel")]
        [ApiValidate]
        public string GetRunModel()
        {
            var programId = Request.Querys("programid");

            var menuid = Request.Querys("menuid").ToGuid();
            var bll = new Business.Program();
            // The run model is built with the current user and the menu id from the query string,
            // and holds the query HTML, columns and settings the grid page needs.
            var model = bll.VueGetRunModel(programId.ToGuid(), Current.GetUser(Request), menuid);

            if (model == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundAppRunModel"].Value);
            }

            // The response gives the client everything needed to draw the grid: the query form
            // HTML, column definitions, default order, dialog size, linked form, paging flag,
            // table header and client script.
            var json = new JObject
            {
                {"html", model.QueryHtml },
                {"cols",model.Cols },
                {"order",model.DefaultSort },
                {"layerwidth",model.Width },
                {"layerheight",model.Height },
                {"applibraryid",model.FormId },
                {"ispager",model.IsPager },
                {"mythead",model.TableHead },
                {"script",model.ClientScript }
            };
            return Tools.GetReturnJsonString(true, "", null, json);
        }


        /// <summary>
        /// 获取表格数据
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetData")]
        [ApiValidate]
        public string GetData()
        {
            var id = Request.Querys("programid");
            // The web server base URL comes from the posted form and is used only to build file
            // and image links for show types 8 to 10.
            var webUrl = Request.Forms("VUE_APP_SERVER_WEBURL");
            var bll = new Business.Program();
            // Unlike GetRunModel, the run model here is loaded with no user and an empty menu id.
            // The row query itself is given the full Request below.
            var model = bll.VueGetRunModel(id.ToGuid(), null, Guid.Empty);

            if (model == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundAppRunModel"].Value);
            }

            // Paging defaults to page 1 with 12 rows per page.
            int number = Request.Forms("number").ToInt(1);
            int size = Request.Forms("size").ToInt(12);

            var curUser = Current.GetUser(Request);

            // VueGetData runs the program's query for the requested page and returns the rows,
            // plus the total count and a cache key that the client gets back.
            var dt = bll.VueGetData(model, Request, size, number, out int total, out string cachekey);

            JArray arry = new JArray();
            // index counts rows within the current page and is needed for the serial-number
            // column.
            int index = 0;
            foreach (DataRow row in dt.Rows)
            {
                JObject json = new JObject();
                json.Add("Id", row["Id"].ToString());
                foreach (var field in model.ProgramFields)
                {
                    string v = string.Empty;
                    // Columns with no field name are virtual. ShowType 100 adds an empty Opation
                    // cell for the operation buttons, ShowType 1 adds a serial number, and any
                    // other show type adds nothing.
                    if (field.Field.IsNullOrWhiteSpace())
                    {
                        if (100 == field.ShowType)
                            json.Add("Opation", "");
                        else if (1 == field.ShowType)
                        {
                            // Serial numbers continue across pages. On page 3 with size 12, the
                            // first row gets (3-1)*12+1+0 = 25.
                            v = ((number - 1) * size + 1 + index).ToString();
                            json.Add("RowSerialNumber", v);
                        }
                    }
                    else
                    {
                        // A configured field missing from the query result is sent as an empty
                        // string rather than failing.
                        v = dt.Columns.Contains(field.Field) ? row[field.Field].ToString() : "";
                        // Raw values are kept for ShowType 0, 1 and 100. Empty values are never
                        // formatted.
                        if (field.ShowType.NotIn(new int[] { 0, 1, 100 }) && !v.IsNullOrWhiteSpace())
                        {

                            switch (field.ShowType)
                            {
                                case 2:
                                    // Dates use ShowFormat when set, otherwise "yyyy-MM-dd
                                    // HH:mm:ss". Values that do not parse as dates stay unchanged.
                                    if (v.IsDateTime(out DateTime dtt))
                                    {
                                        v = dtt.ToString(field.ShowFormat.IsNullOrWhiteSpace() ? "yyyy-MM-dd HH:mm:ss" : field.ShowFormat);
                                    }
                                    break;
                                case 3:
                                    if (!field.ShowFormat.IsNullOrWhiteSpace())
                                    {
                                        // Numbers are formatted only when ShowFormat is set. For
                                        // example, "12.5" with format "0.00" becomes "12.50", and
                                        // a value that will not parse becomes -1 formatted the
                                        // same way.
                                        v = v.ToDecimal(-1).ToString(field.ShowFormat);
                                    }
                                    break;
                                case 4:
                                    // Show types 4, 5 and 7 turn stored ids into readable names:
                                    // dictionary titles, organization names joined with "、", and
                                    // user names.
                                    v = new Business.Dictionary().GetTitles(v);
                                    break;
                                case 5:
                                    v = new Business.Organize().GetNames(v, "、");
                                    break;
                                case 6:
                                    // ShowType 6 ignores the column value and fills in the field's
                                    // CustomString template using the current user and the whole
                                    // row.
                                    v = Business.Wildcard.Filter(field.CustomString, curUser, row);
                                    break;
                                case 7:
                                    v = new Business.User().GetNames(v);
                                    break;
                                case 8:
                                    // Show types 8 to 10 turn stored file references into display
                                    // HTML with the posted web URL. Type 8 gives images using
                                    // ShowFormat, and types 9 and 10 differ only in the first flag
                                    // passed to ToVueFilesShowString.
                                    v = v.ToVueFilesImgString(webUrl, field.ShowFormat, true);
                                    break;
                                case 9:
                                    v = v.ToVueFilesShowString(true, true, webUrl);
                                    break;
                                case 10:
                                    v = v.ToVueFilesShowString(false, true, webUrl);
                                    break;
                            }
                        }
                        // Each formatted value is stored under its field name, next to the row's
                        // Id.
                        json.Add(field.Field, v);
                    }
                }
                index++;
                arry.Add(json);
            }
            JObject rjson = new JObject
            {
                {"total",total },
                {"cachekey",cachekey }
            };
            // The response holds {"total", "cachekey", "rows"} as its data part, with the success
            // flag set.
            rjson.Add("rows", arry);
            return Tools.GetReturnJsonString(true, "", null, rjson);
        }


        /// <summary>
        /// 删除表单数据
        /// </summary>
        /// <returns></returns>
        [HttpPost("RemoveData")]
        [ApiValidate]
        public string RemoveData()
        {
            var programId = Request.Querys("programid");

            if (!programId.IsGuid(out Guid gid))
            {
                return Tools.GetReturnJsonString(false, localizer["AppIdError"].Value);
            }

            var bll = new Business.Program();
            // Deletion uses GetRunModel rather than the Vue run model. It needs the linked form
            // and the EditEvents setting from it.
            var model = bll.GetRunModel(gid);

            if (model == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundAppRunModel"].Value);
            }

            // The delete target is found through the same chain as validation: FormId names an
            // AppLibrary entry, and that entry's Code holds the form id.
            if (!model.FormId.IsGuid(out Guid appid))
            {
                return Tools.GetReturnJsonString(false, localizer["AppNotSetForm"].Value);
            }

            var app = new Business.AppLibrary().Get(appid);
            if (app == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundApplibrary"].Value);
            }

            if (!app.Code.IsGuid(out Guid formId))
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundFormId"].Value);
            }

            var ids = Request.Forms("ids");
            // An empty id list returns NotDeleteData before any deletion is attempted.
            if (ids.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["NotDeleteData"].Value);
            }

            var ms = new List<string>();
            foreach (var id in ids.Split(','))
            {
                // Each id is deleted separately. DeleteFormData returns "1" for success or a
                // message, and every result is collected.
                ms.Add(new Business.Form().DeleteFormData(formId, id, model, localizer, false));
            }

            // After all deletions, the program's EditEvents method, if one is set, runs once with
            // the program id, the whole comma-separated id string and EditModel 2.
            if (!model.EditEvents.IsNullOrWhiteSpace())
            {
                Dictionary<string, object> dict = new Dictionary<string, object> { 
                    { "ProgramId",gid},
                    { "InstanceId",ids},
                    {"EditModel",2 }
                };
                var res = Utility.Tools.ExecuteMethod(model.EditEvents.Trim(), new object[] { dict });

                // ExecuteMethod returns a pair. A non-null Item2 is logged as an error, and the
                // delete result is still reported from the per-id outcomes.
                if (res.Item2 != null)
                {
                    Business.Log.Add(res.Item2, $"执行应用程序设计数据删除后事件发生错误-{gid}-{model.Name}-{model.EditEvents}");
                }
            }

            // The log records the program name and id, the serialized per-id results and the
            // requested ids.
            Business.Log.Add($"删除了表单数据 应用名称：{model.Name} 应用ID：{model.Id.ToString()}", Newtonsoft.Json.JsonConvert.SerializeObject(ms), Business.Log.Type.表单, "", "", $"ID：{ids}");

            // Success requires at least one result and all results equal to "1". For example,
            // results ["1","NoRight"] report "NoRight", and a non-"1" result always becomes the
            // message, so DeleteFailed is only a final fallback.
            if (ms.Count > 0 && ms.All(m => "1".Equals(m)))
            {
                return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
            }
            else
            {
                return Tools.GetReturnJsonString(false, ms.FirstOrDefault(m => !"1".Equals(m)) ?? localizer["DeleteFailed"].Value);
            }
        }

        /// <summary>
        /// 获取弹出选择div选的值
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetSelectdivTitle")]
        [ApiValidate]
        public string GetSelectdivTitle()
        {
            // appid names an AppLibrary entry whose Code must be a program GUID. Otherwise the
            // action returns false with an empty message.
            var appid = Request.Querys("appid");

            if (!appid.IsGuid(out Guid gAppId))
            {
                return Tools.GetReturnJsonString(false, string.Empty);
            }

            var model = new Business.AppLibrary().Get(gAppId);

            if (model == null || model.Code.IsNullOrWhiteSpace() || !model.Code.IsGuid(out Guid programId))
            {
                return Tools.GetReturnJsonString(false, string.Empty);
            }
            var titlefield = Request.Forms("titlefield");
            var valuefield = Request.Forms("valuefield");
            var values = Request.Forms("values");

            // GetTitles maps the posted values, matched on valuefield, to their titlefield text
            // using that program's definition.
            var str = new Business.Program().GetTitles(values, valuefield, titlefield, programId);
            // The resulting titles are carried in the message slot of the response, with the flag
            // argument set to false.
            return Tools.GetReturnJsonString(false, str);
        }

    }
}
