/*
 * Serves the form designer's HTTP endpoints: paged lists of active and recycle-bin forms, loading
 * designer data, save and publish, mark-delete, thorough delete and recovery, save-as copies,
 * dropdown options drawn from SQL or from a URL, and importing forms from uploaded files. Each
 * action reads its input from the request form or query string and creates its own Business.Form
 * to do the storage work. The only state the actions share is the injected localizer, which turns
 * message keys into response text. Every action returns the string that Tools.GetReturnJsonString
 * builds, so clients always receive one envelope shape.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Data;
using LorbeRia.Mapper;
using LorbeRia.Model;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 表单设计器
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class FormController : ControllerBase
    {
        /// <summary>
        /// 文化本地化
        /// </summary>
        private readonly IStringLocalizer<FormController> localizer;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_localizer">文化本地化</param>
        public FormController(IStringLocalizer<FormController> _localizer)
        {
            // Kept for the life of the controller; every error and success message below is looked
            // up through it by key rather than written inline.
            this.localizer = _localizer;
        }


        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetList")]
        public string GetList()
        {
            // Non-numeric or missing paging values become int.MinValue and are passed unchanged to
            // GetPagerList, so that method decides how such a value is handled.
            string name = Request.Forms("name");
            string type = Request.Forms("type");
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            // A blank sort order falls back to newest-created first.
            if (order.IsNullOrWhiteSpace()) order = "CreateDate DESC";
            Business.Dictionary dictionaryBusiness = new Business.Dictionary();
            // A Guid type is replaced by the id list that GetAllChildsId returns for it, joined by
            // JoinSqlIn into the filter string; any type that is not a Guid clears the filter
            // instead of being passed through raw.
            if (type.IsGuid(out Guid typeId))
            {
                List<Guid> ids = dictionaryBusiness.GetAllChildsId(typeId);                
                type = ids.JoinSqlIn();
            }
            else
            {
                type = string.Empty;
            }
            // The current user's id goes into the paged query; the final -1 is where this list
            // differs from GetRemoveList, which passes 2 and an empty type.
            Guid userId = Current.GetUserId(Request);
            Business.Form form = new Business.Form();
            DataTable dataTable = form.GetPagerList(out int recordCount, size, number, userId, name, type, order, -1);
            JArray jArray = new JArray();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // CreateDate is reformatted through ToDateTimeString only when the cell text
                // parses as a date, otherwise it becomes an empty string; GetRemoveList sends the
                // raw cell text instead.
                JObject item = new JObject
                {
                    { "Id", dataRow["Id"].ToString() },
                    { "Name", dataRow["Name"].ToString() },
                    { "CreateDate", dataRow["CreateDate"].ToString().IsDateTime(out DateTime dt) ? dt.ToDateTimeString() : string.Empty },
                    { "CreateUserName", dataRow["CreateUserName"].ToString() }
                };
                jArray.Add(item);
            }
            // total comes from the recordCount output of GetPagerList, not from the number of rows
            // in this page, so the client can page through the full set.
            JObject dataJSON = new JObject
            {
                { "total", recordCount },
                { "rows", jArray }
            };
            return Tools.GetReturnJsonString(0, "", null, dataJSON);
        }

        /// <summary>
        /// 获取回收站表单列表
        /// </summary>
        /// <returns></returns>
        [LorbeRia.WebApi.ApiValidate(Url = "/form/index")]
        [HttpPost("GetRemoveList")]
        public string GetRemoveList()
        {
            // Follows the same flow as GetList, but with no type filter and with 2 as the final
            // GetPagerList argument.
            string name = Request.Forms("name");
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace()) order = "CreateDate DESC";
            Guid userId = Current.GetUserId(Request);
            Business.Form form = new Business.Form();
            DataTable dataTable = form.GetPagerList(out int recordCount, size, number, userId, name, string.Empty, order, 2);
            JArray jArray = new JArray();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // CreateDate is sent here exactly as the cell's ToString gives it, with no date
                // parsing.
                JObject item = new JObject
                {
                    { "Id", dataRow["Id"].ToString() },
                    { "Name", dataRow["Name"].ToString() },
                    { "CreateDate", dataRow["CreateDate"].ToString() },
                    { "CreateUserName", dataRow["CreateUserName"].ToString() }
                };
                jArray.Add(item);
            }
            JObject dataJSON = new JObject
            {
                { "total", recordCount },
                { "rows", jArray }
            };
            return Tools.GetReturnJsonString(0, "", null, dataJSON);
        }

        /// <summary>
        /// 获取设计器html
        /// </summary>
        /// <returns></returns>
        [LorbeRia.WebApi.ApiValidate(Url = "/form/index")]
        [HttpGet("GetDesignHtml")]
        public string GetDesignHtml()
        {
            // The form id arrives in the query string as formid; anything that is not a Guid is
            // rejected before any lookup.
            string id = Request.Querys("formid");
            if (!id.IsGuid(out Guid formId))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            Model.Form form = new Business.Form().Get(formId);
            if (form == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundForm"].Value);
            }
            // The stored attribute text is parsed into an object and the event and subtable texts
            // into arrays, so the designer receives structured JSON; html is sent as stored, and
            // success is also set inside the data object.
            JObject jo = new JObject
            {
                { "success", true },
                { "attr", form.attribute.ToJObject() },
                { "html", form.Html },
                { "event", form.EventJSON.ToJArray() },
                { "subtable", form.SubtableJSON.ToJArray() }
            };

            return Tools.GetReturnJsonString(0, "", null, jo);
        }
        /// <summary>
        /// 保存表单
        /// </summary>
        /// <returns></returns>
        [LorbeRia.WebApi.ApiValidate(Url = "/form/index")]
        [HttpPost("Save")]
        public string Save()
        {
            // isnew is true only when the field is exactly "1"; any other value, including a
            // missing one, means update.
            string attJSON = Request.Forms("attJSON");
            string eventJSON = Request.Forms("eventJSON");
            string subtableJSON = Request.Forms("subtableJSON");
            string html = Request.Forms("html");
            bool isnew = "1".Equals(Request.Forms("isnew"));
            JObject jo = attJSON.ToJObject();
            // The attribute JSON must parse into a non-empty object; every failure below returns
            // msg plus an empty id so the client always sees the same shape.
            if (jo.IsEmptyJObject())
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormAttError"].Value }, { "id", "" } });
            }
            string id = jo.Value<string>("id");
            string name = jo.Value<string>("name");
            string formType = jo.Value<string>("formType");
            string manageUser = jo.Value<string>("manageUser");
            Guid userId = Current.GetUserId(Request);
            // A valid id is required only for updates; when isnew is set, the id in the attributes
            // is ignored.
            if (!id.IsGuid(out Guid formId) && !isnew)
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormIdCannotEmpty"].Value }, { "id", "" } });
            }
            if (name.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormNameEmpty"].Value }, { "id", "" } });
            }
            if (!formType.IsGuid(out Guid formTypeId))
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormTypeEmpty"].Value }, { "id", "" } });
            }
            // An empty manager falls back to "u_" followed by the current user's Guid, and it is
            // lowercased with any other value below.
            if (manageUser.IsNullOrWhiteSpace())
            {
                manageUser = "u_" + userId.ToString();
            }
            Business.Form form = new Business.Form();
            // An insert happens either when isnew is set or when the id is not found. For example,
            // with isnew "0" and a well-formed but unknown Guid, Get returns null, isnew flips to
            // true and a fresh Id is generated.
            Model.Form model = isnew ? null : form.Get(formId);
            if (model == null)
            {
                isnew = true;
                model = new Model.Form
                {
                    Id = GuidExtensions.NewGuid(),
                    Status = 0,
                    CreateDate = DateExtensions.Now,
                    CreateUserId = userId,
                    CreateUserName = Current.GetUserName(Request)
                };
                // The generated Id is written into the attribute object, replacing or adding id,
                // so the stored attributes point at the new row rather than at the client's id.
                if (jo.ContainsKey("id"))
                {
                    jo["id"] = model.Id;
                }
                else
                {
                    jo.Add("id", model.Id);
                }
            }
            model.Name = name.Trim();
            model.FormType = formTypeId;
            model.EventJSON = eventJSON;
            model.SubtableJSON = subtableJSON;
            // New forms store the re-serialized compact object that carries the new id; updates
            // store attJSON exactly as received.
            model.attribute = isnew ? jo.ToString(Formatting.None) : attJSON;
            model.Html = html;
            model.EditDate = DateExtensions.Now;
            model.ManageUser = manageUser.ToLower();
            if (!isnew)
            {
                form.Update(model);
            }
            else
            {
                form.Add(model);
            }
            // The log title starts with the add or modify word depending on which path ran, and
            // the details hold model.ToString().
            Business.Log.Add((isnew ? "新增" : "修改") + "了表单-" + name, model.ToString(), Business.Log.Type.文档操作);
            return Tools.GetReturnJsonString(true, "", null, new JObject { { "msg", localizer["SaveSuccessfully"].Value }, { "id", model.Id } });
        }
        /// <summary>
        /// 删除（作删除标记）
        /// </summary>
        /// <returns></returns>
        [LorbeRia.WebApi.ApiValidate(Url = "/form/index")]
        [HttpPost("Delete")]
        public string Delete()
        {
            // ids is a comma-separated list; entries that are not Guids or match no form are
            // skipped silently, and success is reported even if nothing was deleted.
            string ids = Request.Forms("ids");
            Business.Form form = new Business.Form();
            foreach (string id in ids.Split(','))
            {
                if (id.IsGuid(out Guid formId))
                {
                    Model.Form model = form.Get(formId);
                    if (model != null)
                    {
                        // This call passes 0, while ThoroughDelete passes 1 to the same method;
                        // that argument is the only difference between the two paths.
                        form.DeleteAndApplibrary(model, 0);
                        Business.Log.Add("删除了表单(作删除标记)-" + model.Name, formId.ToString(), Business.Log.Type.文档操作);
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }
        /// <summary>
        /// 彻底删除（回收站界面）
        /// </summary>
        /// <returns></returns>
        [LorbeRia.WebApi.ApiValidate(Url = "/form/index")]
        [HttpPost("ThoroughDelete")]
        public string ThoroughDelete()
        {
            // Uses the same loop as Delete, but passes 1 to DeleteAndApplibrary and logs
            // model.ToString() instead of only the id.
            string ids = Request.Forms("ids");
            Business.Form form = new Business.Form();
            foreach (string id in ids.Split(','))
            {
                if (id.IsGuid(out Guid formId))
                {
                    Model.Form model = form.Get(formId);
                    if (model != null)
                    {
                        form.DeleteAndApplibrary(model, 1);
                        Business.Log.Add("彻底删除了表单-" + model.Name, model.ToString(), Business.Log.Type.文档操作);
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }
        /// <summary>
        /// 恢复（回收站界面）
        /// </summary>
        /// <returns></returns>
        [LorbeRia.WebApi.ApiValidate(Url = "/form/index")]
        [HttpGet("Recovery")]
        public string Recovery()
        {
            // Recovery resets Status to 0, the same status Save and Publish give to new forms, and
            // then saves through Update.
            string id = Request.Querys("id");
            Business.Form form = new Business.Form();
            if (!id.IsGuid(out Guid formId))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            Model.Form model = form.Get(formId);
            if (model == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundRecovery"].Value);
            }
            model.Status = 0;
            form.Update(model);
            Business.Log.Add("恢复了表单-" + model.Name, formId.ToString(), Business.Log.Type.文档操作);
            return Tools.GetReturnJsonString(true, localizer["RecoverySuccessfully"].Value);
        }
        /// <summary>
        /// 发布
        /// </summary>
        /// <returns></returns>
        [LorbeRia.WebApi.ApiValidate(Url = "/form/index")]
        [HttpPost("Publish")]
        public string Publish()
        {
            // Publish repeats Save's validation and insert-or-update steps exactly, with one
            // addition: it also stores runHtml.
            string attJSON = Request.Forms("attJSON");
            string eventJSON = Request.Forms("eventJSON");
            string subtableJSON = Request.Forms("subtableJSON");
            string html = Request.Forms("html");
            string runHtml = Request.Forms("runHtml");
            bool isnew = "1".Equals(Request.Forms("isnew"));
            JObject jo = attJSON.ToJObject();
            if (jo.IsEmptyJObject())
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormAttError"].Value }, { "id", "" } });
            }
            string id = jo.Value<string>("id");
            string name = jo.Value<string>("name");
            string formType = jo.Value<string>("formType");
            string manageUser = jo.Value<string>("manageUser");
            Guid userId = Current.GetUserId(Request);

            if (!id.IsGuid(out Guid formId) && !isnew)
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormIdCannotEmpty"].Value }, { "id", "" } });
            }
            if (name.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormNameEmpty"].Value }, { "id", "" } });
            }
            if (!formType.IsGuid(out Guid formTypeId))
            {
                return Tools.GetReturnJsonString(false, "", null, new JObject { { "msg", localizer["FormTypeEmpty"].Value }, { "id", "" } });
            }
            if (manageUser.IsNullOrWhiteSpace())
            {
                manageUser = "u_" + userId.ToString();
            }

            Business.Form form = new Business.Form();
            // The same fallback as in Save applies: an unknown id turns into an insert with a new
            // Id.
            Model.Form model = isnew ? null : form.Get(formId);
            if (model == null)
            {
                isnew = true;
                model = new Model.Form
                {
                    Id = GuidExtensions.NewGuid(),
                    Status = 0,
                    CreateDate = DateExtensions.Now,
                    CreateUserId = userId,
                    CreateUserName = Current.GetUserName(Request)
                };
                if (jo.ContainsKey("id"))
                {
                    jo["id"] = model.Id;
                }
                else
                {
                    jo.Add("id", model.Id);
                }
            }
            model.Name = name.Trim();
            model.FormType = formTypeId;
            model.EventJSON = eventJSON;
            model.SubtableJSON = subtableJSON;
            model.attribute = isnew ? jo.ToString(Formatting.None) : attJSON;
            model.Html = html;
            model.RunHtml = runHtml;
            model.EditDate = DateExtensions.Now;
            model.ManageUser = manageUser.ToLower();
            if (!isnew)
            {
                form.Update(model);
            }
            else
            {
                form.Add(model);
            }
            Business.AppLibrary appLibrary = new Business.AppLibrary();
            // The app-library entry is keyed by the form id's string form as its Code; when none
            // exists, one is created with its own new Id and that Code.
            Model.AppLibrary appLibraryModel = appLibrary.GetByCode(model.Id.ToString());
            bool appLibraryNew = false;
            if (appLibraryModel == null)
            {
                appLibraryNew = true;
                appLibraryModel = new Model.AppLibrary
                {
                    Id = GuidExtensions.NewGuid(),
                    Code = model.Id.ToString()
                };
            }
            appLibraryModel.Title = model.Name;
            // Title always follows the current form name, but the English and Chinese titles are
            // filled only while they are empty, so edited translations survive a republish.
            appLibraryModel.Title_en = appLibraryModel.Title_en.IsNullOrEmpty() ? model.Name : appLibraryModel.Title_en;
            appLibraryModel.Title_zh = appLibraryModel.Title_zh.IsNullOrEmpty() ? model.Name : appLibraryModel.Title_zh;
            appLibraryModel.Type = model.FormType;
            // Address is set equal to Code, which is the form id string.
            appLibraryModel.Address = appLibraryModel.Code;
            if (!appLibraryNew)
            {
                appLibrary.Update(appLibraryModel);
            }
            else
            {
                appLibrary.Add(appLibraryModel);
            }
            // This is called only after both the form record and the app-library record have been
            // written.
            form.ClearRunJObjectCache(model.Id);
            // The log keeps both the form and the app-library entry as text, in the details and in
            // the final argument.
            Business.Log.Add("发布了表单-" + name, model.ToString(), Business.Log.Type.文档操作, "", "", appLibraryModel.ToString());
            return Tools.GetReturnJsonString(true, "", null, new JObject { { "msg", localizer["PublishSuccessfully"].Value }, { "id", model.Id } });
        }
        /// <summary>
        /// 表单另存为
        /// </summary>
        /// <returns></returns>
        [LorbeRia.WebApi.ApiValidate(Url = "/form/index")]
        [HttpPost("SaveAs")]
        public string SaveAs()
        {
            // SaveAs copies an existing form under a new id and the supplied name; the creator
            // fields come from the user returned by Current.GetUser.
            string id = Request.Forms("id");
            string name = Request.Forms("name");
            if (!id.IsGuid(out Guid formId))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            if (name.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["NameEmpty"].Value);
            }
            Business.Form form = new Business.Form();
            Model.Form model = form.Get(formId);
            if (model == null)
            {
                return Tools.GetReturnJsonString(false, localizer["SaveAsNotFound"].Value);
            }
            Model.User user = Current.GetUser(Request);
            // The loaded model is changed in place and then passed only to Add, so the source row
            // is never updated.
            model.Id = GuidExtensions.NewGuid();
            model.Name = name.Trim();
            model.CreateDate = DateExtensions.Now;
            model.EditDate = model.CreateDate;
            model.CreateUserId = user.Id;
            model.CreateUserName = user.Name;
            model.Status = 0;
            try
            {
                // The id and name inside the stored attribute JSON are rewritten to match the
                // copy; if that JSON does not parse, the exception message is returned and nothing
                // is added.
                JObject json = JObject.Parse(model.attribute);
                json["id"] = model.Id;
                json["name"] = model.Name;
                model.attribute = json.ToString(Formatting.None);
            }
            catch (Exception ex)
            {
                return Tools.GetReturnJsonString(false, ex.Message);
            }
            // Success requires Add to return exactly 1; any other count is reported as a failure.
            if (form.Add(model) == 1) return Tools.GetReturnJsonString(true, localizer["SaveAsSuccessfully"].Value);
            return Tools.GetReturnJsonString(false, localizer["SaveAsFailed"].Value);
        }
        /// <summary>
        /// 根据sql语句生成下拉选项
        /// </summary>
        /// <returns></returns>
        [LorbeRia.WebApi.ApiValidate]
        [HttpPost("GetOpitonsBySql")]
        public string GetOpitonsBySql()
        {
            string connId = Request.Forms("connid");
            string sql = Request.Forms("sql");
            string value = Request.Forms("value");
            Business.Form form = new Business.Form();
            // Only the user id and login type are used, and both are passed to CheckUrl.
            var (userId, _, _, loginType) = Current.GetLoginInfo(Request, "");
            //表单设计者可试任意SQL，其他人只能取表单子表设置的SQL
            if (!form.IsSubtableOptionsSQL(Request.Forms("form_id").ToGuid(), connId, sql) && !new LorbeRia.WebApi.ApiValidate().CheckUrl("/form/index", userId.ToString(), loginType))
                return Tools.GetReturnJsonString(LorbeRiaWebApiCode.NoPermission, "");
            // value is passed through with connId and sql, and the options array goes in the list
            // argument of the response, not in the data object.
            JArray ja = form.GetJArrayOptionsBySQL(connId, sql, value);
            return Tools.GetReturnJsonString(0, "", ja, null);
        }
        /// <summary>
        /// 通过Url动态获取下拉选项
        /// </summary>
        /// <returns></returns>
        [LorbeRia.WebApi.ApiValidate(Url = "/form/index")]
        [HttpPost("GetOpitonsByUrl")]
        public string GetOpitonsByUrl()
        {
            string url = Request.Forms("url");
            string value = Request.Forms("value");
            string parentvalue = Request.Forms("parentvalue");
            // Both values are URL-encoded before they are appended. For example, value "a b" with
            // an empty parentvalue becomes "value=a+b&parentvalue=".
            string p = "value=" + System.Net.WebUtility.UrlEncode(value) + "&parentvalue=" + System.Net.WebUtility.UrlEncode(parentvalue);

            // The separator depends on whether a query string already exists: "/opts" becomes
            // "/opts?value=..." and "/opts?k=1" becomes "/opts?k=1&value=...".
            url = url.Contains('?') ? url + "&" + p : url + "?" + p;
            Business.Form form = new Business.Form();
            string result = form.GetOptionsByUrl(url);
            // The fetched body is parsed into an array with ToJArray and returned in the list
            // argument.
            return Tools.GetReturnJsonString(0, "", result.ToJArray(), null);
        }
        /// <summary>
        /// 导入表单
        /// </summary>
        /// <returns></returns>
        [LorbeRia.WebApi.ApiValidate(Url = "/form/index")]
        [HttpPost("ImportForm")]
        public string ImportForm()
        {
            // files holds comma-separated encrypted names; each is decrypted with DESDecrypt and
            // appended to Config.FilePath, and names that resolve to no existing file are skipped
            // without any message.
            string files = Request.Forms("files");
            if (files.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["NoImportFile"].Value);
            }
            Business.Form form = new Business.Form();
            StringBuilder messages = new StringBuilder();
            foreach (string file in files.Split(','))
            {
                string filePath = Config.FilePath + file.DESDecrypt();
                if (System.IO.File.Exists(filePath))
                {
                    using FileStream fs = System.IO.File.OpenRead(filePath);
                    // The buffer is sized to the file's length, and the bytes read are decoded as
                    // UTF-8 before import.
                    int length = (int)fs.Length;
                    byte[] buffer = new byte[length];
                    _ = fs.Read(buffer, 0, length);
                    string json = Encoding.UTF8.GetString(buffer);
                    // The second argument is false for every file, and any result other than "1"
                    // is collected as a message.
                    string msg = form.ImportForm(json, false);
                    fs.Close();
                    fs.DisposeAsync();
                    try
                    {
                        // The file is deleted after import whatever the outcome; a delete
                        // IOException is only logged, so the remaining files are still processed.
                        System.IO.File.Delete(filePath);
                    }
                    catch (IOException ex)
                    {
                        Business.Log.Add(ex, "");
                    }
                    if (!"1".Equals(msg))
                    {
                        _ = messages.Append(msg + "，");
                    }
                }
            }
            string message = messages.ToString();
            // Success is reported only when no messages were collected; otherwise the joined
            // messages, each followed by a full-width comma, are returned as the failure text.
            return Tools.GetReturnJsonString(message.IsNullOrWhiteSpace(), message.IsNullOrWhiteSpace() ? localizer["ImportSuccessfully"].Value : message);
        }
    }
}
