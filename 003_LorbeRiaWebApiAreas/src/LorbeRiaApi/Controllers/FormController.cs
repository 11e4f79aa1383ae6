/*
 * Serves HTTP endpoints for managing form definitions: paged lists of forms and removed forms,
 * loading a design, saving, publishing, copying, two kinds of deletion, restoring, fetching
 * dropdown options by SQL or URL, and importing forms from uploaded files. Each action reads raw
 * values from the request form or query string, checks them, and hands the work to business-layer
 * classes such as Form, Dictionary, Organize, AppLibrary and Log. Each action returns the JSON
 * string built by Tools.GetReturnJsonString. The only instance state is the injected localizer,
 * which supplies user-facing messages by key. Publish repeats Save's field handling, sets Status
 * to 1 and stores RunHtml, then creates or updates an AppLibrary entry whose Code is the form id.
 */
using Microsoft.AspNetCore.Http;
using System;
using System.Data;
using System.Text;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.Business;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;



namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{


    /// <summary>
    /// The [controller] token resolves to "Form", so each action is reached at LorbeRiaApi/Form/
    /// followed by its HttpPost or HttpGet template.
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class FormController : ControllerBase
    {

        /// <summary>
        /// Resolves message keys such as "IdError" or "SaveSuccessfully" into text. It is set once
        /// in the constructor and only read afterwards.
        /// </summary>
        private readonly IStringLocalizer<FormController> localizer;
        public FormController(IStringLocalizer<FormController> _localizer)
        {
            localizer = _localizer;
        }


        /// <summary>
        /// 获取表单列表（原系统功能）
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetList")]
        public string GetList()
        {
            string formname = Request.Forms("name");
            string formtype = Request.Forms("type");
            // A missing or non-numeric page or size falls back to int.MinValue. That value is
            // passed unchanged to GetPagerList.
            int page = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            // A blank sort order defaults to CreateDate descending. The order string is passed
            // through as given otherwise.
            if (order.IsNullOrWhiteSpace())
            { order = "CreateDate DESC"; }
            LorbeRia.Business.Dictionary dictbll = new Dictionary();
            // A valid type GUID is replaced by the ids that GetAllChildsId returns, joined by
            // JoinSqlIn into IN-list text. Any value that is not a GUID clears the type filter to
            // an empty string.
            if (formtype.IsGuid(out Guid guid))
            {
                var lists = dictbll.GetAllChildsId(guid);
                formtype = lists.JoinSqlIn();
            }
            else
            {
                formtype = string.Empty;
            }
            Guid userid = Current.GetUserId(Request);
            Form formbll = new Form();
            // The out parameter counts receives the total that is reported next to the current
            // page of rows.
            DataTable dt = formbll.GetPagerList(out int counts, size, page, userid, formname, formtype, order);
            JArray array = new JArray();
            foreach (DataRow row in dt.Rows)
            {
                // CreateDate is reformatted with ToDateTimeString only when it parses as a date;
                // otherwise an empty string is sent. GetRemoveList sends the raw value instead.
                JObject json = new JObject
                {
                    { "Id", row["Id"].ToString() },
                    { "Name", row["Name"].ToString() },
                    { "CreateDate", row["CreateDate"].ToString().IsDateTime(out DateTime ctime) ? ctime.ToDateTimeString() : string.Empty },
                    { "CreateUserName", row["CreateUserName"].ToString() }
                };
                array.Add(json);
            }
            JObject p = new JObject
            {
                { "total", counts },
                { "rows", array }
            };
            // Code 0 with an empty message means success. The {total, rows} object goes in the
            // last argument.
            return Tools.GetReturnJsonString(0, "",null, p);
        }

        /// <summary>
        /// 获取表单列表（废表-原系统功能）
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetRemoveList")]
        [ApiValidate(Url ="/form/index")]
        public string GetRemoveList()
        {
            string formname = Request.Forms("name");
            int page = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            { order = "CreateDate DESC"; }
            Guid userid = Current.GetUserId(Request);
            Form formbll = new Form();
            // Differs from GetList in two ways: there is no type filter, and the trailing argument
            // 2 selects which records GetPagerList returns.
            DataTable dt = formbll.GetPagerList(out int counts, size, page, userid, formname, string.Empty, order, 2);
            JArray array = new JArray();
            foreach (DataRow row in dt.Rows)
            {
                JObject json = new JObject
                {
                    { "Id", row["Id"].ToString() },
                    { "Name", row["Name"].ToString() },
                    { "CreateDate", row["CreateDate"].ToString() },
                    { "CreateUserName", row["CreateUserName"].ToString() }
                };
                array.Add(json);
            }
            JObject result = new JObject
            {
                { "total", counts },
                { "rows", array }
            };
            return Tools.GetReturnJsonString(0, "", null, result);
        }

        /// <summary>
        /// 获取表单设计HTML
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetDesignHtml")]
        [ApiValidate(Url ="/form/index")]
        public string GetDesignHtml()
        {
            // The form id comes from the query string because this action is an HTTP GET.
            string formid = Request.Querys("formid");
            if (!formid.IsGuid(out Guid id))
            {
                return LorbeRia.WebApi.LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["IdError"].Value, null, null);
            }
            Form bll = new Form();
            LorbeRia.Model.Form model = bll.Get(id);
            if (model == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundForm"].Value, null, null);
            }
            // The stored attribute, event and subtable strings are parsed with ToJObject and
            // ToJArray, so the client receives structured JSON rather than embedded strings.
            JObject json = new JObject
            {
                { "success", true },
                { "attr", model.attribute.ToJObject() },
                { "html", model.Html },
                { "event" ,model.EventJSON.ToJArray()},
                { "subtable",model.SubtableJSON.ToJArray() }
            };
            return Tools.GetReturnJsonString(0, "", null, json);
        }


        /// <summary>
        /// 保存表单
        /// </summary>
        /// <returns>返回json</returns>
        [HttpPost("Save")]
        [ApiValidate(Url ="/form/index")]
        public string Save()
        {
            string jsonstr = Request.Forms("attJSON");
            string eventjson = Request.Forms("eventJSON");
            string subtablejson = Request.Forms("subtableJSON");
            string html = Request.Forms("html");
            // Only the exact string "1" marks a new form. Any other value, including a missing
            // one, means an existing form.
            bool isnew = "1".Equals(Request.Forms("isnew"));
            JObject json = jsonstr.ToJObject();


            // Missing or unparsable attJSON yields an empty object. The failure payload carries
            // msg and an empty id, the same shape as every other Save failure.
            if (json.IsEmptyJObject())
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormAttError"].Value }, { "id", "" } });
            }
            string formid = json.Value<string>("id");
            string formname = json.Value<string>("name");
            string formtype = json.Value<string>("formType");
            string manageusers = json.Value<string>("manageUser");
            Guid userId = Current.GetUserId(Request);


            // An id is required only when isnew is false. A new form may omit the id or send
            // anything in it.
            if (!formid.IsGuid(out Guid id) && !isnew)
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormIdCannotEmpty"].Value }, { "id", "" } });
            }
            if (formname.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormNameEmpty"].Value }, { "id", "" } });
            }
            if (!formtype.IsGuid(out Guid typeid))
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormTypeEmpty"].Value }, { "id", "" } });
            }
            // Without managers, the current user becomes the sole manager. The id is written as
            // "u_" plus the GUID, the same string form that GetAllUsersId receives for manageUser.
            if (manageusers.IsNullOrWhiteSpace())
            {
                manageusers = "u_" + userId.ToString();
            }
            Form bll = new Form();
            // An existing form whose id Get cannot find also falls into the creation branch. In
            // that case it gets a fresh id, and isnew is forced to true so that Add is used
            // instead of Update.
            LorbeRia.Model.Form model = isnew ? null :bll.Get(id);
            if (model == null)
            {
                model = new LorbeRia.Model.Form
                {
                    Id = GuidExtensions.NewGuid(),
                    Status = 0,
                    CreateDate = DateExtensions.Now,
                    CreateUserId = userId,
                    CreateUserName = Current.GetUserName(Request)
                };
                isnew = true;
                // The generated id is written back into the attribute JSON so that the stored
                // attribute and the record id agree.
                if (json.ContainsKey("id"))
                {
                    json["id"] = model.Id;
                }
                else
                {
                    json.Add("id", model.Id);
                }
            }
            model.Name = formname.Trim();
            model.FormType = typeid;
            model.EventJSON = eventjson;
            model.SubtableJSON = subtablejson;
            // New records store the re-serialised JSON, which carries the new id. Existing records
            // store the client's attJSON text exactly as received.
            model.attribute = isnew ? json.ToString(Newtonsoft.Json.Formatting.None): jsonstr;
            model.Html = html;
            model.EditDate = DateExtensions.Now;
            Organize organizebll = new Organize();
            // GetAllUsersId expands the manager selection into user ids, and the result is
            // lowercased before storage.
            model.ManageUser = organizebll.GetAllUsersId(manageusers).ToLower();
            // isnew here reflects both the request flag and the fallback above, so an unknown id
            // is inserted, not updated.
            if (!isnew)
            { bll.Update(model); }
            else
            {bll.Add(model); }
            LorbeRia.Business.Log.Add((isnew ? "新增" : "修改") + "了表单-" + formname, model.ToString(), Log.Type.设置);
            // The returned id is the generated one for a new form and the existing one otherwise.
            return Tools.GetReturnJsonString(true, "", null, new JObject { { "msg", localizer["SaveSuccessfully"].Value }, { "id", model.Id } });
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        [HttpPost("Delete")]
        [ApiValidate(Url ="/form/index")]
        public string Delete()
        {
            string ids = Request.Forms("ids");
            Form bll = new Form();
            // The ids come as a comma-separated list. Entries that are not GUIDs, or that match no
            // form, are skipped silently, and the response reports success either way.
            foreach (string reid in ids.Split(','))
            {
                if (reid.IsGuid(out Guid did))
                {
                    LorbeRia.Model.Form dmodel = bll.Get(did);
                    if (dmodel != null)
                    {
                        // Called here without a second argument, while ThoroughDelete passes 1.
                        // Whatever the two calls do differently is decided in the business layer.
                        bll.DeleteAndApplibrary(dmodel);
                        LorbeRia.Business.Log.Add("删除了表单(作删除标记)-" + dmodel.Name, did.ToString(), Log.Type.设置);
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value, null, null);
        }

        /// <summary>
        /// 物理删除表单
        /// </summary>
        /// <returns></returns>
        [HttpPost("ThoroughDelete")]
        [ApiValidate(Url ="/form/index")]
        public string ThoroughDelete()
        {
            string ids = Request.Forms("ids");
            Form bll = new Business.Form();
            foreach (string reid in ids.Split(','))
            {
                if (reid.IsGuid(out Guid did))
                {
                    LorbeRia.Model.Form dmodel = bll.Get(did);
                    if (dmodel != null)
                    {
                        // Passing 1 distinguishes this call from Delete, which uses the default.
                        // The log stores the full serialised model rather than just the id.
                        bll.DeleteAndApplibrary(dmodel, 1);
                        LorbeRia.Business.Log.Add("彻底删除了表单-" + dmodel.Name, dmodel.ToString(), Log.Type.设置);
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value, null, null);
        }

        /// <summary>
        /// 恢复
        /// </summary>
        /// <returns></returns>
        [HttpGet("Recovery")]
        [ApiValidate(Url ="/form/index")]
        public string Recovery()
        {
            string id = Request.Querys("id");
            Form bll = new Form();
            // The id is read from the query string because Recovery is an HTTP GET.
            if (!id.IsGuid(out Guid gid))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value, null, null);
            }
            LorbeRia.Model.Form model = bll.Get(gid);
            if (model == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundRecovery"].Value, null, null);
            }
            // Restoring sets Status to 0, the same value new and copied forms get; Publish sets 1.
            model.Status = 0;
            bll.Update(model);
            LorbeRia.Business.Log.Add("恢复了表单-" + model.Name, gid.ToString(), Log.Type.设置);
            return Tools.GetReturnJsonString(true, localizer["RecoverySuccessfully"].Value, null, null);
        }

        /// <summary>
        /// 发布
        /// </summary>
        /// <returns>返回json</returns>
        [HttpPost("Publish")]
        [ApiValidate(Url ="/form/index")]
        public string Publish()
        {
            string jsonstr = Request.Forms("attJSON");
            string eventjson = Request.Forms("eventJSON");
            string subtablejson = Request.Forms("subtableJSON");
            string html = Request.Forms("html");
            string runhtml = Request.Forms("runHtml");
            bool isnew = "1".Equals(Request.Forms("isnew"));
            // From here to the Add/Update branch the steps match Save, including the fallback that
            // turns an unknown id into a new record. The extra steps are storing runHtml and
            // setting Status to 1.
            JObject json = jsonstr.ToJObject();
            if (json.IsEmptyJObject())
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormAttError"].Value }, { "id", "" } });
            }
            string formid = json.Value<string>("id");
            string formname = json.Value<string>("name");
            string formtype = json.Value<string>("formType");
            string manageusers = json.Value<string>("manageUser");
            Guid userId = Current.GetUserId(Request);


            if (!formid.IsGuid(out Guid id) && !isnew)
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormIdCannotEmpty"].Value }, { "id", "" } });
            }
            if (formname.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormNameEmpty"].Value }, { "id", "" } });
            }
            if (!formtype.IsGuid(out Guid typeid))
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormTypeEmpty"].Value }, { "id", "" } });
            }
            if (manageusers.IsNullOrWhiteSpace())
            {
                manageusers = "u_" + userId.ToString();
            }
            Form bll = new Form();
            LorbeRia.Model.Form model = isnew? null :   bll.Get(id);
            if (model == null)
            {
                model = new LorbeRia.Model.Form
                {
                    Id = LorbeRia.Utility.GuidExtensions.NewGuid(),
                    Status = 0,
                    CreateDate = LorbeRia.Utility.DateExtensions.Now,
                    CreateUserId = userId,
                    CreateUserName = Current.GetUserName(Request)
                };
                isnew = true;
                if (json.ContainsKey("id"))
                { json["id"] = model.Id; }
                else
                { json.Add("id", model.Id); }
            }
            model.Name = formname.Trim();
            model.FormType = typeid;
            model.EventJSON = eventjson;
            model.SubtableJSON = subtablejson;
            model.attribute = isnew ? json.ToString(Newtonsoft.Json.Formatting.None) : jsonstr;
            model.Html = html;
            model.RunHtml = runhtml;
            // Publishing always sets Status to 1, whatever value the form had before.
            model.Status = 1;
            model.EditDate = LorbeRia.Utility.DateExtensions.Now;
            LorbeRia.Business.Organize organizebll = new LorbeRia.Business.Organize();
            model.ManageUser = organizebll.GetAllUsersId(manageusers).ToLower();
            if (!isnew)
            { bll.Update(model); }
            else
            { bll.Add(model); }

            LorbeRia.Business.AppLibrary applibbll = new LorbeRia.Business.AppLibrary();
            // The library entry is found by Code, which is the form id as a string. If none
            // exists, a new entry is built with its own id and that Code.
            LorbeRia.Model.AppLibrary applib = applibbll.GetByCode(model.Id.ToString());
            bool isnewapplib = false;
            if (applib == null)
            {
                isnewapplib = true;
                applib = new  LorbeRia.Model.AppLibrary
                {
                    Id = GuidExtensions.NewGuid(),
                    Code = model.Id.ToString()
                };
            }
            applib.Title = model.Name;
            // Title always follows the form name. Title_en and Title_zh take the name only when
            // they are empty, so values already set are kept.
            applib.Title_en = applib.Title_en.IsNullOrEmpty() ? model.Name : applib.Title_en;
            applib.Title_zh = applib.Title_zh.IsNullOrEmpty() ? model.Name : applib.Title_zh;
            applib.Type = model.FormType;
            // Address is set to the same form-id string as Code.
            applib.Address = applib.Code;
            if (!isnewapplib)
            { applibbll.Update(applib); }
            else
            { applibbll.Add(applib); }
            // Runs after both the form and the library entry are written.
            bll.ClearRunJObjectCache(model.Id);
            // The log records both the serialised form and the serialised library entry.
            LorbeRia.Business.Log.Add("发布了表单-" + formname, model.ToString(), Log.Type.设置, "", "", applib.ToString());
            return Tools.GetReturnJsonString(true, "", null, new JObject { { "msg", localizer["PublishSuccessfully"].Value }, { "id", model.Id } });
        }

        /// <summary>
        /// 另存
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveAs")]
        [ApiValidate(Url ="/form/index")]
        public string SaveAs()
        {
            string id = Request.Forms("id");
            string name = Request.Forms("name");
            if (!id.IsGuid(out Guid gid))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value, null, null);
            }
            if (name.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["NameEmpty"].Value, null, null);
            }
            Form bll = new Form();
            // The loaded model object is reused as the copy. Giving it a new Id below makes
            // bll.Add insert a new row while the source form is left untouched.
            LorbeRia.Model.Form model = bll.Get(gid);
            if (model == null)
            {
                return Tools.GetReturnJsonString(false, localizer["SaveAsNotFound"].Value, null, null);
            }
            // The copy's creator fields come from the current user and not from the source form.
            LorbeRia.Model.User user = Current.GetUser(Request);
            model.Id = GuidExtensions.NewGuid();
            model.Name = name.Trim();
            model.CreateDate = DateExtensions.Now;
            model.EditDate = model.CreateDate;
            model.CreateUserId = user.Id;
            model.CreateUserName = user.Name;
            // The copy starts with Status 0, as after Save, even when the source was published.
            model.Status = 0;
            try
            {
                // The id and name inside the stored attribute JSON are rewritten to match the
                // copy. If the attribute does not parse, the exception message is returned and
                // nothing is added.
                JObject json = JObject.Parse(model.attribute);
                json["id"] = model.Id;
                json["name"] = model.Name;
                model.attribute = json.ToString(Newtonsoft.Json.Formatting.None);
            }
            catch (Exception ex)
            {
                return Tools.GetReturnJsonString(false, ex.Message, null, null);
            }
            // Success is reported only when Add returns exactly 1.
            if (bll.Add(model) == 1)
            {
                return Tools.GetReturnJsonString(true, localizer["SaveAsSuccessfully"].Value,null, null);
            }
            return Tools.GetReturnJsonString(false, localizer["SaveAsFailed"].Value, null, null);
        }


        /// <summary>
        /// 通过SQL语句获取options
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetOpitonsBySql")]
        [ApiValidate]
        public string GetOpitonsBySql()
        {
            string connid = Request.Forms("connid");
            string sql = Request.Forms("sql");
            string val = Request.Forms("value");
            LorbeRia.Business.Form bll = new LorbeRia.Business.Form();
            // Only userId and loginType are used. The request continues when IsSubtableOptionsSQL
            // accepts this connid and sql for the form_id form, or when CheckUrl grants the caller
            // "/form/index"; otherwise the NoPermission code is returned.
            var (userId, _, _, loginType) = Current.GetLoginInfo(Request, "");
            //表单设计者可试任意SQL，其他人只能取表单子表设置的SQL
            if (!bll.IsSubtableOptionsSQL(Request.Forms("form_id").ToGuid(), connid, sql) && !new ApiValidateAttribute().CheckUrl("/form/index", userId.ToString(), loginType))
                return Tools.GetReturnJsonString(LorbeRiaWebApiCode.NoPermission, "");
            // The options array goes in the data slot, the third argument, unlike the list
            // actions, which use the last.
            var array = bll.GetJArrayOptionsBySQL(connid, sql, val);
            return LorbeRia.WebApi.LorbeRiaCommon.Tools.GetReturnJsonString(0, "", array, null);
        }

        /// <summary>
        /// 通过Url获取
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetOpitonsByUrl")]
        [ApiValidate(Url ="/form/index")]
        public string GetOpitonsByUrl()
        {
            string url = Request.Forms("url");
            string val = Request.Forms("value");
            string parentVal = Request.Forms("parentvalue");
            // value and parentvalue are URL-encoded and appended with "&" or "?", depending on
            // whether the URL already has a query. For example, "/opt?a=1" with value "x y"
            // becomes "/opt?a=1&value=x+y&parentvalue=".
            string totalval = "value=" + System.Net.WebUtility.UrlEncode(val) + "&parentvalue=" + System.Net.WebUtility.UrlEncode(parentVal);
            url += url.Contains('?') ? "&" + totalval : "?" + totalval;

            LorbeRia.Business.Form bll = new LorbeRia.Business.Form();
            string options = bll.GetOptionsByUrl(url);
            // The text that GetOptionsByUrl returns is parsed with ToJArray before being sent
            // back.
            return LorbeRia.WebApi.LorbeRiaCommon.Tools.GetReturnJsonString(0,"", options.ToJArray(), null);
        }



        /// <summary>
        /// 导入表单
        /// </summary>
        /// <returns></returns>
        [HttpPost("ImportForm")]
        [ApiValidate(Url ="/form/index")]
        public string ImportForm()
        {
            // files is a comma-separated list of encrypted names. Each name is decrypted with
            // DESDecrypt and prefixed with Config.FilePath to form a full path.
            string files = Request.Forms("files");
            if (files.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["NoImportFile"].Value, null, null);
            }
            LorbeRia.Business.Form bll = new LorbeRia.Business.Form();
            StringBuilder errorLog = new StringBuilder();
            foreach (string file in files.Split(','))
            {
                string filename = LorbeRia.Utility.Config.FilePath + file.DESDecrypt();
                // Names whose file does not exist are skipped and add nothing to the error text.
                if (System.IO.File.Exists(filename))
                {
                    using System.IO.FileStream fs = System.IO.File.OpenRead(filename);
                    // The length is cast to int, and the file is read into a single buffer and
                    // decoded as UTF-8 before import.
                    int filelenth = (int)fs.Length;
                    byte[] buff = new byte[filelenth];
                    fs.Read(buff, 0, filelenth);
                    string json = System.Text.Encoding.UTF8.GetString(buff);
                    // bll.ImportForm returns "1" on success. Any other string is treated as error
                    // text.
                    string r = bll.ImportForm(json);
                    fs.Close();
                    fs.DisposeAsync();
                    try
                    {
                        // The file is deleted after the import whatever the result. An IOException
                        // during deletion is logged and does not change the response.
                        System.IO.File.Delete(filename);
                    }
                    catch (System.IO.IOException ex)
                    {
                        LorbeRia.Business.Log.Add(ex, "");
                    }
                    if (!"1".Equals(r))
                    {
                        // Each error message is followed by a full-width comma, so two failures
                        // "A" and "B" give "A，B，".
                        errorLog.Append(r + "，");
                    }
                }
            }
            string errstr=errorLog.ToString();
            // Success is true only when no import returned an error. The message is then
            // ImportSuccessfully; otherwise it is the collected error text.
            return Tools.GetReturnJsonString(errstr.IsNullOrWhiteSpace(), errstr.IsNullOrWhiteSpace() ? localizer["ImportSuccessfully"].Value : errstr, null, null);
        }

    }
}
