/*
 * Serves HTTP endpoints under LorbeRiaApi/Applibrary that read and write application library
 * entries, the buttons attached to each entry, and the system button library. Each action reads
 * raw query or form values and creates a new business object for that call. It builds a Newtonsoft
 * JObject or JArray payload and returns it as a JSON string from
 * LorbeRiaCommon.Tools.GetReturnJsonString. The write actions record a Business.Log entry after
 * the business call. The injected localizer is the only instance state, and display titles are
 * resolved per request from the current language.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 应用程序库
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class ApplibraryController : ControllerBase
    {
        /// <summary>
        /// Supplies the localized result messages, such as SaveSuccess, DeleteSuccess, Items and
        /// ImportSuccess; apart from this, actions share no state between requests.
        /// </summary>
        private readonly IStringLocalizer<ApplibraryController> localizer;
        public ApplibraryController(IStringLocalizer<ApplibraryController> _localizer)
        {
            localizer = _localizer;
        }

        /// <summary>
        /// 获取指定分类下的子分类集合
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetTreeChildsJson")]
        public string GetTreeChildsJson()
        {
            var appBll = new Business.AppLibrary();
            var parentId = Request.Querys("parentid");
            // A missing or malformed parentid returns code 0 with an empty array rather than an
            // error, so the caller simply sees no children.
            if (!parentId.IsGuid(out Guid pid))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", new JArray());
            }

            var childs = appBll.GetListByType(pid);

            var currentLanguage = Tools.GetCurrentLanguage(HttpContext);
            var jarr = new JArray();
            foreach (var dr in childs)
            {
                // Each child becomes a value/title pair: value is the child's Id and title comes
                // from GetLanguageTitle for the request's language.
                var jobj = new JObject()
                    {
                        {"value",dr.Id},
                        {"title",appBll.GetLanguageTitle(dr,currentLanguage)}
                    };
                jarr.Add(jobj);
            }

            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", jarr);
        }

        /// <summary>
        /// 按数据表格格式获取应用程序库列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetList")]
        [ApiValidate(Url = "/system/applibrary/index")]
        public string GetList()
        {
            var title = Request.Forms("title");
            var typeId = Request.Forms("type");
            var address = Request.Forms("address");
            // Missing or non-numeric paging values become int.MinValue; GetPagerList decides what
            // that sentinel means.
            var number = Request.Forms("number").ToInt(int.MinValue);
            var size = Request.Forms("size").ToInt(int.MinValue);
            var order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            {
                order = "Title asc";
            }
            var dicBll = new Business.Dictionary();
            // A valid type Guid is expanded to itself plus all its descendant dictionary ids
            // (GetAllChildsId with true) and joined into an SQL IN list, so filtering by a
            // category also matches its subcategories; any other value clears the type filter.
            if (typeId.IsGuid(out Guid typeIdGuid))
            {
                var ids = dicBll.GetAllChildsId(typeIdGuid, true);
                typeId = ids.JoinSqlIn();
            }
            else
            {
                typeId = string.Empty;
            }
            var applibrary = new Business.AppLibrary();
            var currentLanguage = Tools.GetCurrentLanguage(HttpContext);
            // Resolves the name of the title column for the current language, which is then read
            // from each row.
            var languageTitleField = applibrary.GetLanguageTitleField(currentLanguage);
            var dt = applibrary.GetPagerList(out int totalCount, size, number, title, address, typeId, order);
            var jarr = new JArray();
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                var t = dr[languageTitleField].ToString();
                var jobj = new JObject()
                {
                    {"Id",dr["Id"].ToString()},
                    {"Title",t.IsNullOrEmpty()?dr["Title"].ToString():t},
                    {"Address",dr["Address"].ToString()},
                    {"Type",dicBll.GetTitle(dr["Type"].ToString().ToGuid(),currentLanguage)}
                };
                jarr.Add(jobj);
            }
            // total is the full match count from GetPagerList's out parameter, while rows holds
            // only the requested page.
            var json = new JObject { { "total", totalCount } };
            json.Add("rows", jarr);
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 获取一条应用程序库
        /// </summary>
        /// <returns></returns>
        [HttpGet("Get")]
        [ApiValidate(Url = "/system/applibrary/index")]
        public string Get()
        {
            var dicBll = new Business.Dictionary();
            var id = Request.Querys("id");
            var typeId = Request.Querys("typeid");
            var jobj = new JObject();
            // Without a valid id the response is a template for a new record: Type is pre-filled
            // from the typeid query value and OpenMode is set to 0, each with a value/title array
            // for its selector.
            if (!id.IsGuid(out Guid aid))
            {
                jobj.Add("Type", typeId);
                jobj.Add("TypeName", new JArray { new JObject { { "value", typeId.ToGuid() }, { "title", dicBll.GetTitle(typeId.ToGuid(), "") } } });
                jobj.Add("OpenMode", 0);
                // The open-mode title is looked up by the dictionary code "system_appopenmodel"
                // and the value "0".
                jobj.Add("OpenModeTitle", new JArray { new JObject { { "value", 0 }, { "title", dicBll.GetTitle("system_appopenmodel", "0", "") } } });
                return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, jobj);
            }
            var appModel = new Business.AppLibrary().Get(aid);
            // An id that matches no record returns code 0 with an empty object rather than an
            // error.
            if (appModel == null)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, jobj);
            }
            // Serializes every model property, then adds TypeName and OpenModeTitle arrays in the
            // same value/title shape as the new-record template.
            jobj = JObject.FromObject(appModel);
            jobj.Add("TypeName", new JArray { new JObject { { "value", appModel.Type }, { "title", dicBll.GetTitle(appModel.Type, "") } } });
            jobj.Add("OpenModeTitle", new JArray { new JObject { { "value", appModel.OpenMode }, { "title", dicBll.GetTitle("system_appopenmodel", appModel.OpenMode.ToString(), "") } } });
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, jobj);
        }

        /// <summary>
        /// 根据应用库ID获取Url
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetUrl")]
        [ApiValidate]
        public string GetUrl()
        {
            var appId = Request.Querys("appid");
            // An invalid id and an unknown id both return an empty url, so a caller only has to
            // test for an empty string.
            if (!appId.IsGuid(out Guid aid))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, new JObject { { "url", string.Empty } });
            }
            var app = new Business.AppLibrary().Get(aid);
            if (app == null)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, new JObject { { "url", string.Empty } });
            }
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, new JObject { { "url", app.Address } });
        }

        /// <summary>
        /// 保存应用程序库
        /// </summary>
        /// <param name="appModel"></param>
        /// <returns></returns>
        [HttpPost("Save")]
        [ApiValidate(Url = "/system/applibrary/index")]
        public string Save(Model.AppLibrary appModel)
        {
            var applibrary = new Business.AppLibrary();
            // The id query value, not appModel.Id, decides the branch: a Guid means update, and
            // anything else means insert.
            var id = Request.Querys("id");
            if (id.IsGuid(out Guid appid))
            {
                // The stored record is read before Update so the log can hold the before and after
                // text; if it is not found, the before text is logged as empty.
                var oldModel = applibrary.Get(appid);
                applibrary.Update(appModel);
                Business.Log.Add($"修改了应用程序库-{appModel.Title}", "", Business.Log.Type.系统管理, oldModel == null ? string.Empty : oldModel.ToString(), appModel.ToString());
            }
            else
            {
                // New records always get a server-generated Guid, overwriting any Id the client
                // posted.
                appModel.Id = GuidExtensions.NewGuid();
                applibrary.Add(appModel);
                Business.Log.Add($"添加了应用程序库-{appModel.Title}", appModel.ToString(), Business.Log.Type.系统管理);
            }
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        /// <summary>
        /// 删除应用程序库
        /// </summary>
        /// <returns></returns>
        [HttpPost("Delete")]
        [ApiValidate(Url = "/system/applibrary/index")]
        public string Delete()
        {
            var ids = Request.Forms("ids");
            var applibrary = new Business.AppLibrary();
            // Delete takes the raw ids string and returns the removed models. Their count feeds
            // both the log and the message; for example, 3 removed gives DeleteSuccess + "3" +
            // Items.
            var models = applibrary.Delete(ids);
            Business.Log.Add("删除了应用程序库-共" + models.Count.ToString() + "项", models.Serialize(), Business.Log.Type.系统管理);
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, localizer["DeleteSuccess"].Value + models.Count.ToString() + localizer["Items"].Value);
        }

        /// <summary>
        /// 获取应用程序库按钮
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetButtons")]
        [ApiValidate(Url = "/system/applibrary/index")]
        public string GetButtons()
        {
            var appid = Request.Querys("appid");
            var buttonBll = new Business.AppLibraryButton();
            // Loads every button attached to the application given by the appid query value.
            var models = buttonBll.GetListByApplibraryId(appid.ToGuid());
            var jarr = new JArray();
            foreach (var model in models)
            {
                var jobj = new JObject()
                {
                    {"Id",model.Id.ToString()},
                    {"ButtonId",model.ButtonId.ToString()},
                    {"Name",model.Name},
                    {"Events",model.Events},
                    {"Ico",model.Ico},
                    {"ShowType",model.ShowType},
                    {"Address",model.Address},
                    {"Sort",model.Sort },
                };
                jarr.Add(jobj);
            }
            var systembuttonBll = new Business.SystemButton();
            var bjson = new JObject
            {
                {"rows",jarr},
                {"buttonOptions",systembuttonBll.GetOptionsJArray()},
                {"maxSort",models.Count>0?models.Max(p=>p.Sort)+5:5 }
            };
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, bjson);
        }

        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveButtons")]
        [ApiValidate(Url = "/system/applibrary/index")]
        public string SaveButtons()
        {
            // rowslength tells how many indexed form rows (0[Id], 0[Name], 1[Id], ...) to read. A
            // missing value gives 0, so no rows are read and every existing button is tagged 0.
            var rowsLenght = Request.Querys("rowslength").ToInt(0);
            var id = Request.Querys("id");
            var aBll = new Business.AppLibraryButton();
            var buttons = aBll.GetListByApplibraryId(id.ToGuid());
            // Each tuple pairs a button with a code passed to aBll.Update: 0 for stored buttons
            // whose Id was not submitted, 1 for stored buttons edited from a row, and 2 for newly
            // created ones.
            var buttonList = new List<Tuple<Model.AppLibraryButton, int>>();
            var sids = new StringBuilder();
            // Builds a list of every submitted row Id, each followed by a comma.
            for (var i = 0; i < rowsLenght; i++)
            {
                sids.Append(Request.Forms(i + "[Id]") + ",");
            }
            var ids = sids.ToString();
            foreach (var item in buttons)
            {
                // The trailing comma is included in the case-insensitive match, so a stored button
                // is tagged 0 only when its full Id followed by a comma is absent from the
                // submitted list.
                if (!ids.ContainsIgnoreCase(item.Id.ToString() + ","))
                {
                    buttonList.Add(new Tuple<Model.AppLibraryButton, int>(item, 0));
                }
            }
            for (var i = 0; i < rowsLenght; i++)
            {
                var indexId = Guid.Empty;
                var sIndexId = Request.Forms(i + "[Id]");
                var sButtonId = Request.Forms(i + "[ButtonId]");
                var name = Request.Forms(i + "[Name]");
                var events = Request.Forms(i + "[Events]");
                var ico = Request.Forms(i + "[Ico]");
                var showType = Request.Forms(i + "[ShowType]");
                var sort = Request.Forms(i + "[Sort]");
                var address = Request.Forms(i + "[Address]");
                // Rows with both name and icon blank are skipped. If such a row carries a stored
                // button's Id, that Id was still collected above, so the button gets no tuple at
                // all.
                if (!name.IsNullOrWhiteSpace() || !ico.IsNullOrWhiteSpace())
                {
                    // A row Id that parses and matches one of this application's stored buttons
                    // updates that model in place with code 1 and moves to the next row.
                    if (sIndexId.IsGuid(out indexId))
                    {
                        var buttonModel = buttons.Find(p => p.Id == indexId);
                        if (buttonModel != null)
                        {
                            buttonModel.ButtonId = sButtonId.ToGuid();
                            buttonModel.AppLibraryId = id.ToGuid();
                            buttonModel.Events = events;
                            buttonModel.Ico = ico;
                            buttonModel.Name = name;
                            buttonModel.ShowType = showType.ToInt(0);
                            buttonModel.Sort = sort.ToInt(0);
                            buttonModel.Address = address;
                            buttonList.Add(new Tuple<Model.AppLibraryButton, int>(buttonModel, 1));
                            continue;
                        }
                    }
                    // Rows with no Id, a malformed Id, or an Id that is not among this
                    // application's buttons fall through to here. They become new buttons with a
                    // fresh Guid, IsValidateShow set to 1, and code 2.
                    var button = new Model.AppLibraryButton()
                    {
                        Id = GuidExtensions.NewGuid(),
                        ButtonId = sButtonId.ToGuid(),
                        AppLibraryId = id.ToGuid(),
                        Events = events,
                        Ico = ico,
                        IsValidateShow = 1,
                        Name = name,
                        ShowType = showType.ToInt(0),
                        Sort = sort.ToInt(0),
                        Address = address
                    };
                    buttonList.Add(new Tuple<Model.AppLibraryButton, int>(button, 2));
                }
            }
            // Update receives the whole tagged list in one call; the count it returns is logged
            // together with the serialized tuples.
            var effect = aBll.Update(buttonList);
            Business.Log.Add("保存了应用程序库按钮-影响行数-" + effect.ToString(), Newtonsoft.Json.JsonConvert.SerializeObject(buttonList), Business.Log.Type.系统管理);
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        /// <summary>
        /// 导入分类和应用库文件
        /// </summary>
        /// <returns></returns>
        [HttpPost("Import")]
        [ApiValidate(Url = "/system/applibrary/index")]
        public string Import()
        {
            // files is a comma-separated list of encrypted names. Each name is decrypted with
            // DESDecrypt and appended to Config.FilePath to give the path on disk.
            var files = Request.Forms("files");
            if (files.IsNullOrWhiteSpace())
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["NoSelectImportFile"].Value);
            }
            var appBll = new Business.AppLibrary();
            var sb = new StringBuilder();
            var fileArr = files.Split(',');
            foreach (var f in fileArr)
            {
                var _file = Utility.Config.FilePath + f.DESDecrypt();
                // Paths that do not exist are skipped without adding any message, so they do not
                // count against success.
                if (!System.IO.File.Exists(_file))
                {
                    continue;
                }
                var file = System.IO.File.OpenRead(_file);
                // Reads the whole file, decodes it as UTF-8 text, and passes it to appBll.Import
                // together with the localizer for its messages.
                var len = (int)file.Length;
                var data = new byte[len];
                file.Read(data, 0, len);
                var json = System.Text.Encoding.UTF8.GetString(data);
                var importResult = appBll.Import(json, localizer);
                file.Close();
                file.DisposeAsync();
                // The file is deleted after import whether or not the import succeeded. An
                // IOException during the delete is logged and the loop continues with the next
                // file.
                try
                {
                    System.IO.File.Delete(_file);
                }
                catch (System.IO.IOException ex)
                {
                    Business.Log.Add(ex);
                }
                // Import returns "1" on success. Any other string is kept as an error message, and
                // messages are joined with a full-width comma.
                if (!"1".Equals(importResult))
                {
                    sb.Append(importResult + "，");
                }
            }
            var msg = sb.ToString().TrimEnd('，');
            // The result succeeds only when no message was collected. For example, if two files
            // fail, the response is false and carries both messages.
            return LorbeRiaCommon.Tools.GetReturnJsonString(msg.IsNullOrWhiteSpace(), msg.IsNullOrWhiteSpace() ? localizer["ImportSuccess"].Value : msg);
        }

        #region 系统按钮

        /// <summary>
        /// 获取系统按钮集合
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetSystemButtonList")]
        [ApiValidate]
        public string GetSystemButtonList()
        {
            var name = Request.Forms("name");
            var bll = new Business.SystemButton();
            // The name filter is a trimmed, case-insensitive substring match on Name, applied in
            // memory to the full GetAll result.
            var list = name.IsNullOrWhiteSpace() ? bll.GetAll() : bll.GetAll().FindAll(p => Utility.StringExtensions.ContainsIgnoreCase(p.Name, name.Trim()));

            var jarr = new JArray();
            var currentLanguage = Tools.GetCurrentLanguage(HttpContext);
            foreach (var button in list)
            {
                var jobj = new JObject
                {
                    {"Id",button.Id },
                    {"Title",bll.GetLanguageTitle(button,currentLanguage)},
                    {"Ico",button.Ico},
                    {"Note",button.Note },
                    {"Sort",button.Sort }
                };
                jarr.Add(jobj);
            }
            // Like GetTreeChildsJson, this passes the list as the third argument, whereas
            // single-object payloads in this controller go in the fourth.
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", jarr);
        }

        /// <summary>
        /// 批量删除系统按钮库
        /// </summary>
        /// <returns></returns>
        [HttpPost("DeleteSystemButton")]
        [ApiValidate(Url = "/system/button/index")]
        public string DeleteSystemButton()
        {
            var ids = Request.Forms("ids");
            var buttonBll = new Business.SystemButton();
            // Logs the serialized deleted models; unlike Delete, the success message does not
            // include a count.
            var models = buttonBll.Delete(ids);
            Business.Log.Add("删除了系统按钮库", models.Serialize(), Business.Log.Type.系统管理);
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, localizer["DeleteSuccess1"].Value);
        }

        /// <summary>
        /// 获取一条按钮库数据
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetSystemButton")]
        [ApiValidate]
        public string GetSystemButton()
        {
            var id = Request.Querys("id");
            // The id query value is converted with ToGuid and the record is returned as a JObject.
            var model = new Business.SystemButton().Get(id.ToGuid());
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, model.ToJObject());
        }

        /// <summary>
        /// 保存按钮
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveSystemButton")]
        [ApiValidate(Url = "/system/button/index")]
        public string SaveSystemButton()
        {
            var id = Request.Querys("id");
            var name = Request.Forms("Name");
            var name_en = Request.Forms("Name_en");
            var name_zh = Request.Forms("Name_zh");
            var events = Request.Forms("Events");
            var ico = Request.Forms("Ico");
            var note = Request.Forms("Note");
            var sort = Request.Forms("Sort");
            // Name and Events are both required; empty or whitespace-only values are rejected
            // before any record is loaded.
            if (name.IsNullOrWhiteSpace() || events.IsNullOrWhiteSpace())
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["NameOrScriptEmpty"].Value);
            }
            var buttonBll = new Business.SystemButton();
            Model.SystemButton button = null;
            // A Guid id that matches no stored button is treated as new and gets a freshly
            // generated Id, not the submitted one.
            if (id.IsGuid(out Guid bid))
            {
                button = buttonBll.Get(bid);
            }
            var isNew = false;
            var oldjson = string.Empty;
            if (button == null)
            {
                isNew = true;
                button = new Model.SystemButton
                {
                    Id = GuidExtensions.NewGuid()
                };
            }
            else
            {
                // Takes the before-snapshot for the log before the fields below overwrite the
                // loaded model.
                oldjson = button.ToString();
            }
            // Only Name is trimmed; the other fields are stored as posted, and a missing or
            // non-numeric Sort becomes 5.
            button.Name = name.Trim();
            button.Name_en = name_en;
            button.Name_zh = name_zh;
            button.Events = events;
            button.Ico = ico;
            button.Note = note;
            button.Sort = sort.ToInt(5);
            if (!isNew)
            {
                buttonBll.Update(button);
                Business.Log.Add("修改了系统按钮库-" + button.Name, "", Business.Log.Type.系统管理, oldjson, button.ToString());
            }
            else
            {
                buttonBll.Add(button);
                Business.Log.Add("添加了系统按钮库-" + button.Name, button.ToString(), Business.Log.Type.系统管理);
            }
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        #endregion
    }
}
