/*
 * Serves menu administration: a menu tree loaded one level at a time, a single menu for editing,
 * saving, deleting and reordering menus, and reading and saving the menus assigned to a user,
 * workgroup or other organize key. Each action creates its own Business.Menu or Business.MenuUser,
 * so nothing is shared between requests except the injected localizer. Tree responses include only
 * direct children. A node that has children of its own gets "open": false and an empty "childs"
 * array, so the client can call GetTreeChildsJson with that node's id as parentid when it expands.
 * Every response is a JSON string built by LorbeRiaCommon.Tools.GetReturnJsonString.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.AspNetCore.Http;
using LorbeRia.Model;
using LorbeRia.Business;
using LorbeRia.Mapper;
using LorbeRia.Utility;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.Extensions.Localization;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 菜单控制器
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class MenuController : ControllerBase
    {
        /// <summary>
        /// 语言编码
        /// </summary>
        private readonly IStringLocalizer<MenuController> localizer;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_localizer"></param>
        /// <returns></returns>
        public MenuController(IStringLocalizer<MenuController> _localizer)
        {
            // Keeps the localizer that supplies the SaveSuccess, IdError, delete and
            // root-protection messages returned by the write actions.
            localizer = _localizer;
        }
        /// <summary>
        /// 获取菜单树的json
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetTreeJson")]
        [ApiValidate]
        public string GetTreeJson()
        {
            var menu = new Business.Menu();
            // The tree always starts from the single root that GetRoot returns.
            var rootModel = menu.GetRoot();
            JArray array = new JArray();
            // With no root, the caller gets success code 0 and an empty array, not an error.
            if (rootModel == null)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", array);
            }
            // The language code decides which localized title GetLanguageTitle returns for each
            // node.
            string langCode = LorbeRia.Utility.Tools.GetCurrentLanguage(HttpContext);
            // The root is always sent expanded ("open": true) and falls back to the icon-view-list
            // icon when its Ico is blank. Children below keep their own Ico even when it is empty.
            var rootObj = new JObject
           {
               { "id", rootModel.Id },
               { "parentId", rootModel.ParentId },
               { "title", menu.GetLanguageTitle(rootModel,langCode) },
               { "open", true },
               { "current", false },
               { "ico", rootModel.Ico.IsNullOrWhiteSpace()?"icon-view-list":rootModel.Ico },
               { "icoColor", rootModel.IcoColor },
           };
            array.Add(rootObj);
            JArray childArray = new JArray();
            // Only the root's direct children are loaded here. Deeper levels come later through
            // GetTreeChildsJson.
            List<Model.Menu> childs = menu.GetChilds(rootModel.Id);
            foreach (Model.Menu child in childs)
            {
                var childObj = new JObject
               {
                   { "id", child.Id },
                   { "parentId", child.ParentId },
                   { "title", menu.GetLanguageTitle(child,langCode) },
                   { "current", false },
                   { "ico", child.Ico },
                   { "icoColor", child.IcoColor },
               };
                // Calls GetChilds again for each child only to test whether it has descendants. A
                // child with any gets the "open": false flag and an empty "childs" placeholder,
                // while a leaf gets neither key. For a root with 10 children, this makes 11
                // GetChilds calls in total.
                if (menu.GetChilds(child.Id).Count > 0)
                {
                    childObj.Add("open", false);
                    childObj.Add("childs", new JArray());
                }
                childArray.Add(childObj);
            }
            // The children are attached only after the loop. The response is a one-element array
            // holding the root with its first level.
            rootObj.Add("childs", childArray);
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", array);
        }

        /// <summary>
        /// 获取子菜单
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetTreeChildsJson")]
        [ApiValidate]
        public string GetTreeChildsJson()
        {
            var menu = new Business.Menu();
            // Invalid or missing parentid values return code 0 with an empty array, so an expand
            // request never fails.
            string id = Request.Querys("parentid");
            if (!id.IsGuid(out Guid parentId))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", new JArray());
            }
            string langCode = LorbeRia.Utility.Tools.GetCurrentLanguage(HttpContext);
            List<Model.Menu> childs = menu.GetChilds(parentId);
            JArray jArray = new JArray();
            foreach (Model.Menu child in childs)
            {
                var childObj = new JObject
               {
                   { "id", child.Id },
                   { "parentId", child.ParentId },
                   { "title",menu.GetLanguageTitle(child,langCode) },
                   { "current", false },
                   { "ico", child.Ico },
                   { "icoColor", child.IcoColor },
               };
                // Uses the same placeholder rule as GetTreeJson, so nodes loaded here can be
                // expanded in turn.
                if (menu.GetChilds(child.Id).Count > 0)
                {
                    childObj.Add("open", false);
                    childObj.Add("childs", new JArray());
                }
                jArray.Add(childObj);
            }
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", jArray);
        }

        /// <summary>
        /// 获取菜单权限内容
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetTreeTable")]
        [ApiValidate]
        public string GetTreeTable()
        {
            string id = Request.Querys("id");
            string type = Request.Querys("type");
            // Builds the organize key from the type. "user" prefixes the id with u_, "workgroup"
            // prefixes it with w_, and any other or missing type leaves the raw id. For example,
            // type=user&id=abc becomes u_abc.
            switch (type)
            {
                case "user":
                    id = "u_" + id;
                    break;
                case "workgroup":
                    id = "w_" + id;
                    break;
            }
            var menu = new Business.Menu();
            // GetTreeTableJson returns the table rows and fills selects through its out parameter.
            // Both go back together in one object.
            var rows = menu.GetTreeTableJson(out JArray selects, id);
            var result = new JObject
            {
                 { "rows",rows },
                 { "selects",selects }
            };
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, result);
        }

        /// <summary>
        /// 保存菜单分配
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveSet")]
        [ApiValidate(Url = "/system/organize/index")]
        public string SaveSet()
        {
            string id = Request.Querys("id");
            string type = Request.Querys("type");
            string data = Request.Forms("data");
            // Uses the same prefixing rule as GetTreeTable, written as a nested conditional, so
            // assignments saved here are stored under the key that GetTreeTable reads.
            string organizeIds = type == "user" ? "u_" + id : type == "workgroup" ? "w_" + id : id;
            JArray jArray = JArray.Parse(data);
            var menuUser = new Business.MenuUser();
            var submitModels = new List<Model.MenuUser>();
            // Each element of data is read as an object with id, params and buttons. Entries whose
            // id is not a GUID are skipped without any message.
            foreach (JObject jObject in jArray)
            {
                string menuId = jObject.Value<string>("id");
                if (menuId.IsGuid(out Guid menuGuid))
                {
                    string param = jObject.Value<string>("params");
                    // Removes every "null," substring from the buttons list, so "null,a,null,b"
                    // becomes "a,b". A trailing "null" with no comma after it stays. Blank buttons
                    // or params are stored as null.
                    string buttons = jObject.Value<string>("buttons")?.Replace("null,", "");
                    var submitModel = new Model.MenuUser
                    {
                        Id = LorbeRia.Utility.GuidExtensions.NewGuid(),
                        Buttons = buttons.IsNullOrWhiteSpace() ? null : buttons,
                        MenuId = menuGuid,
                        Organizes = organizeIds,
                        Params = param.IsNullOrWhiteSpace() ? null : param
                    };
                    submitModels.Add(submitModel);
                }
            }
            // Update receives the complete submitted set together with the organize key. An empty
            // submission still reaches it with that key.
            menuUser.Update(submitModels.ToArray(),organizeIds);
            Business.Log.Add("保存了菜单授权-" + organizeIds, data);
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, localizer["SaveSuccess"]);
        }

        /// <summary>
        /// 获最菜单数据
        /// </summary>
        /// <returns></returns>
        [HttpGet("Get")]
        [ApiValidate]
        public string Get()
        {
            // An id that is not a GUID and an id with no matching menu both return code 0 with an
            // empty object.
            string id = Request.Querys("id");
            if (!id.IsGuid(out Guid guid))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var menu = new Business.Menu();
            var appLibrary = new Business.AppLibrary();
            var model = menu.Get(guid);
            if (model == null)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            // Serializes the whole menu model first. App-library type fields are added only when
            // AppLibraryId is set and that library still exists.
            var json = JObject.FromObject(model);
            if (model.AppLibraryId != null)
            {
                var app = appLibrary.Get(model.AppLibraryId.Value);
                if (app != null)
                {
                    // AppLibraryTypeName is a one-item array of {value, title}, with the title
                    // looked up from the dictionary by the library's type.
                    json.Add("AppLibraryTypeId", app.Type);
                    json.Add("AppLibraryTypeName", new JArray { new JObject {
                        {"value",app.Type },
                        {"title", new Business.Dictionary().GetTitle(app.Type,"") }
                    } });
                }
            }
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 保存菜单
        /// </summary>
        /// <param name="menuModel"></param>
        /// <returns></returns>
        [HttpPost("Save")]
        [ApiValidate(Url = "/system/menu/index")]
        public string Save(Model.Menu menuModel)
        {
            var menu = new Business.Menu();
            // The type query is 1 for adding a child and 0 for editing. A missing or non-numeric
            // value becomes int.MinValue, which matches neither.
            int type = Request.Querys("type").ToInt(int.MinValue);
            string id = Request.Querys("id");
            //添加
            if (type == 1)
            {
                // When adding, the posted Id is the selected parent's id. It moves to ParentId, a
                // new Id is generated, and Sort is taken from GetMaxSort for that parent.
                menuModel.ParentId = menuModel.Id;
                menuModel.Id = LorbeRia.Utility.GuidExtensions.NewGuid();
                menuModel.Sort = menu.GetMaxSort(menuModel.ParentId);
            }
            //编辑
            if (id.IsGuid(out Guid guid) && type == 0)
            {
                // The edit path runs only when type is 0 and the id query is a GUID. The old
                // record is read before Update so the log can hold both the before and after
                // strings, with an empty string if the old record is missing.
                var oldMenuModel = menu.Get(guid);
                menu.Update(menuModel);

                Business.Log.Add("修改了菜单-" + menuModel.Title, "", Business.Log.Type.系统, oldMenuModel?.ToString() ?? "", menuModel.ToString());
            }
            else
            {
                // Reached for type 1 and for every request that is not a valid edit, so menuModel
                // is added with whatever Id it carries at this point.
                menu.Add(menuModel);
                Business.Log.Add("添加了菜单-" + menuModel.Title, menuModel.ToString());
            }
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, localizer["SaveSuccess"]);
        }

        /// <summary>
        /// 菜单删除
        /// </summary>
        [HttpPost("Delete")]
        [ApiValidate(Url = "/system/menu/index")]
        public string Delete()
        {
            // The id comes from the posted form, not the query string.
            string id = Request.Forms("id");
            if (!id.IsGuid(out Guid guid))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["IdError"]);
            }
            var menu = new Business.Menu();
            // The root menu is refused before any lookup, so the whole tree can never be removed
            // in one call.
            if (guid == menu.GetRootId())
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["CannotDeleteRootMenu"]);
            }
            //要删除的菜单
            var model = menu.Get(guid);
            if (model == null)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["NotFoundDeleteMenu"]);
            }
            // Collects the menus returned by GetAllChilds with the flag set to true and deletes
            // them in one call. The count in the log and in the reply is the size of this list.
            var menus = menu.GetAllChilds(guid, true);
            menu.Delete(menus.ToArray());
            Business.Log.Add("删除了菜单-共" + menus.Count.ToString() + "项", LorbeRia.Utility.StringExtensions.Serialize(menus));
            // The reply message is DeleteSuccess, then the count, then MenuItems, joined without
            // separators.
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, localizer["DeleteSuccess"] + menus.Count.ToString() + localizer["MenuItems"]);
        }

        /// <summary>
        /// 获取排序项
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetSortItems")]
        [ApiValidate]
        public string GetSortItems()
        {
            string id = Request.Querys("id");
            if (!id.IsGuid(out Guid guid))
            {
                // An invalid id returns code 0 with an empty list.
                return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", new JArray());
            }
            var menu = new Business.Menu();
            var childs = menu.GetChilds(guid);
            string langCode = LorbeRia.Utility.Tools.GetCurrentLanguage(HttpContext);
            JArray array = new JArray();
            // Each item carries only the id and the localized title, in the order GetChilds
            // returns them.
            foreach (Model.Menu child in childs)
            {
                var obj = new JObject
                {
                    {"id",child.Id },
                    {"title", menu.GetLanguageTitle(child,langCode) }
                };

                array.Add(obj);
            }
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", array);
        }

        /// <summary>
        /// 保存排序值
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveSort")]
        [ApiValidate(Url = "/system/menu/index")]
        public string SaveSort()
        {
            var menu = new Business.Menu();
            // The comma-separated ids arrive in their new display order. A missing ids field would
            // make Split fail on null.
            string[] ids = Request.Forms("ids").Split(',');
            List<Model.Menu> menus = new List<Model.Menu>();
            for (int i = 0; i < ids.Length; i++)
            {
                if (ids[i].IsGuid(out Guid id))
                {
                    var _menu = menu.Get(id);
                    if (_menu != null)
                    {
                        // Sort values are spaced by 5 from each id's position, so "a,b,c" gives 5,
                        // 10 and 15. An invalid or unknown id still uses up its position, so in
                        // "a,x,c" with x invalid, a gets 5 and c gets 15.
                        _menu.Sort = (i + 1) * 5;
                        menus.Add(_menu);
                    }
                }
            }
            // All changed menus are written in one Update call. Skipped ids leave their menus
            // untouched.
            menu.Update(menus.ToArray());
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, localizer["SaveSuccess"]);
        }

    }
}
