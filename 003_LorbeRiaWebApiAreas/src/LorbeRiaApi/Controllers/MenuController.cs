/*
 * Serves the admin menu tree and the per-user or per-workgroup menu grants as JSON strings built
 * with Newtonsoft JObject/JArray, with each action creating its own Menu business object. The tree
 * is loaded lazily: GetTreeJson returns the root and its direct children, and any child that has
 * children of its own gets an empty "childs" array, so the client then asks GetTreeChildsJson for
 * that branch. GetTreeTable and SaveSet both turn an id and a type into one organize key, "u_"
 * plus the id for users and "w_" plus the id for workgroups. Save, Delete and SaveSort change menu
 * rows, and Save and Delete also write an admin log entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// **菜单
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class MenuController : ControllerBase
    {
        /// <summary>
        /// Used through the non-generic IStringLocalizer indexer to look up result messages such as
        /// "SaveSuccess" and "IdError".
        /// </summary>
        private readonly IStringLocalizer<MenuController> localizer;

        public MenuController(IStringLocalizer<MenuController> _localizer)
        {
            localizer = _localizer;
        }

        /// <summary>
        /// 获取菜单树json格式
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetTreeJson")]
        [ApiValidate]
        public string GetTreeJson()
        {
            var menu = new Menu();
            // When the query value isele is exactly "1", only the root node is returned and its
            // children are never queried.
            var onlyRoot = "1".Equals(Request.Querys("isele"));
            var root = menu.GetRoot();
            var treeJsonAll = new JArray();
            if (root == null)
            {
                // With no root menu, the call still reports code 0 but returns an empty array
                // instead of an error.
                return Tools.GetReturnJsonString(0, "", treeJsonAll);
            }
            var lang = LorbeRia.Utility.Tools.GetCurrentLanguage(HttpContext);
            var rootJson = new JObject
            {
                {"id", root.Id},
                {"parentId", root.ParentId},
                {"title",  menu.GetLanguageTitle(root, lang)},
                {"open", true},
                {"current", false},
                {"ico", root.Ico.IsNullOrWhiteSpace() ?  "icon-view-list" : root.Ico },
                {"icoColor", root.IcoColor },
                { "slots", new JObject() { { "icon", "custom" } } }
                };
            treeJsonAll.Add(rootJson);
            if (!onlyRoot)
            {
                var childreJsonArray = new JArray();
                var childs = menu.GetChilds(root.Id);
                foreach (var child in childs)
                {
                    var childJson = new JObject { 
                        {"id", child.Id},
                        {"parentId", child.ParentId},
                        {"title",  menu.GetLanguageTitle(child, lang)},
                        {"current", false},
                        {"ico", child.Ico},
                        {"icoColor", child.IcoColor },
                        { "slots", new JObject() { { "icon", "custom" } } }
                };
                    // Runs one extra GetChilds query for each child only to decide whether it is a
                    // leaf. A child with descendants gets open=false and an empty "childs" array
                    // so the client can expand it later.
                    if (menu.GetChilds(child.Id).Count > 0)
                    {
                        childJson.Add("open", false);
                        childJson.Add("childs", new JArray());
                        childJson.Add("isLeaf", false);
                    }
                    else
                    {
                        childJson.Add("isLeaf", true);
                    }
                    childreJsonArray.Add(childJson);
                }
                // "childs" and "isLeaf" are added to the root only in this branch. The root-only
                // response therefore carries neither key.
                rootJson.Add("childs", childreJsonArray);
                rootJson.Add("isLeaf", childreJsonArray.Count == 0);
            }
            return Tools.GetReturnJsonString(0, "", treeJsonAll);
        }

        /// <summary>
        /// 获取菜单树
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetTreeChildsJson")]
        [ApiValidate]
        public string GetTreeChildsJson()
        {
            var menu = new Menu();
            var parentid = Request.Querys("parentid");
            // A missing or non-Guid parentid gives an empty list with code 0, not an error.
            if (!parentid.IsGuid(out Guid parentGuid))
            {
                return Tools.GetReturnJsonString(0, "", new JArray());
            }
            var lang = LorbeRia.Utility.Tools.GetCurrentLanguage(HttpContext);
            var childs = menu.GetChilds(parentGuid);
            var childreJsonArray = new JArray();
            foreach (var child in childs)
            {
                var childJson = new JObject { {"id", child.Id},
                    {"parentId", child.ParentId },
                    {"title",  menu.GetLanguageTitle(child, lang)},
                    {"current", false },
                    {"ico", child.Ico },
                    {"icoColor", child.IcoColor },
                    { "slots", new JObject() { { "icon", "custom" } } }
                };
                // Follows the same leaf rule as GetTreeJson, so nodes from both actions have the
                // same shape and expanding one triggers another call here.
                if (menu.GetChilds(child.Id).Count > 0)
                {
                    childJson.Add("open", false);
                    childJson.Add("childs", new JArray());
                    childJson.Add("isLeaf", false);
                }
                else
                {
                    childJson.Add("isLeaf", true);
                }
                childreJsonArray.Add(childJson);
            }
            return Tools.GetReturnJsonString(0, "", childreJsonArray);
        }

        /// <summary>
        /// 获得树形表格
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetTreeTable")]
        [ApiValidate]
        public string GetTreeTable()
        {
            var id = Request.Querys("id");
            var type = Request.Querys("type");
            var lang = Request.Querys("lang");
            // Any type other than "user" or "workgroup" leaves id unchanged. For example,
            // type=user&id=abc becomes "u_abc" and type=x&id=abc stays "abc".
            switch (type)
            {
                case "user":
                    id = "u_" + id;
                    break;
                case "workgroup":
                    id = "w_" + id;
                    break;
            }
            var menu = new Menu();

            // GetTreeTableJson returns the table rows and fills selectjson through its out
            // parameter. Both go back together under "rows" and "selects".
            var body = menu.GetTreeTableJson(out JArray selectjson, id, null, lang);

            var json = new JObject()
            {
                { "rows", body },
                { "selects", selectjson}
            };
            return Tools.GetReturnJsonString(0, "", null, json);
        }

        [HttpPost("SaveSet")]
        [ApiValidate(Url = "/system/organize/index")]
        public string SaveSet()
        {
            var id = Request.Querys("id");
            var type = Request.Querys("type");
            var data = Request.Forms("data");
            // Starts as the raw id so that an unrecognized type stores grants under the bare id,
            // the same rule GetTreeTable applies.
            var organizes = id;
            switch (type)
            {
                case "user":
                    organizes = "u_" + id;
                    break;
                case "workgroup":
                    organizes = "w_" + id;
                    break;
            }
            // data must be a JSON array of objects with "id", "params" and "buttons". Entries
            // whose id is not a Guid are skipped, not rejected.
            var jarray = JArray.Parse(data);
            MenuUser menuUserBll = new MenuUser();
            var menuUsers = new List<LorbeRia.Model.MenuUser>();
            foreach (JObject json in jarray)
            {
                var menuid = json.Value<string>("id");
                if (!menuid.IsGuid(out Guid menuGuid))
                {
                    continue;
                }
                var parms = json.Value<string>("params");
                // Strips every "null," substring from the buttons string. A string that ends up
                // blank is stored as null, and blank params are stored as null the same way.
                var buttons = json.Value<string>("buttons")?.Replace("null,", "");
                menuUsers.Add(new Model.MenuUser
                {
                    Id = GuidExtensions.NewGuid(),
                    Buttons = buttons.IsNullOrWhiteSpace() ? null : buttons,
                    MenuId = menuGuid,
                    Organizes = organizes,
                    Params = parms.IsNullOrWhiteSpace() ? null : parms
                });
            }
            // Passes the whole rebuilt set of MenuUser rows together with the organize key in one
            // call. Each row gets a fresh Id on every save.
            menuUserBll.Update(menuUsers.ToArray(), organizes);
            Log.Add("保存了菜单授权-" + organizes, data, Log.Type.管理日志);
            return Tools.GetReturnJsonString(true, ((IStringLocalizer)localizer)["SaveSuccess"].Value);
        }

        /// <summary>
        /// 获取一个菜单
        /// </summary>
        /// <returns></returns>
        [HttpGet("Get")]
        [ApiValidate]
        public string Get()
        {
            var id = Request.Querys("id");
            if (!id.IsGuid(out Guid idGuid))
            {
                // Returns code 0 with an empty object for both a malformed id and an unknown menu,
                // so the client cannot tell these cases apart.
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var model = new Menu().Get(idGuid);
            if (model == null)
            {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var json = JObject.FromObject(model);
            // Only when the menu links to an application library that still exists are the library
            // type id and a one-item value/title list added to the serialized model.
            if (model.AppLibraryId.HasValue)
            {
                var appLibraryModel = new AppLibrary().Get(model.AppLibraryId.Value);
                if (appLibraryModel != null)
                {
                    json.Add("AppLibraryTypeId", appLibraryModel.Type);
                    json.Add("AppLibraryTypeName", new JArray() { new JObject() { { "value", appLibraryModel.Type }, { "title", new Dictionary().GetTitle(appLibraryModel.Type, "") } } });
                }
            }
            return Tools.GetReturnJsonString(0, "", null, json);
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
            var menu = new Menu();
            // A missing or non-numeric type becomes int.MinValue, which matches neither 0 nor 1
            // and therefore leads to the add branch.
            var type = Request.Querys("type").ToInt(int.MinValue);
            //编辑
            var id = Request.Querys("id");
            //添加下级菜单
            if (type == 1)
            {
                // type=1 means "add a child under the posted menu": the posted Id becomes the
                // parent, a new Id is generated, and Sort comes from GetMaxSort for that parent.
                // The later check needs type 0, so this always ends in Add.
                menuModel.ParentId = menuModel.Id;
                menuModel.Id = GuidExtensions.NewGuid();
                menuModel.Sort = menu.GetMaxSort(menuModel.ParentId);
            }
            // The update branch runs only when type is 0 and the query id is a Guid. The query id
            // is used only to load the old row for the log, and menuModel itself is what gets
            // updated.
            if (id.IsGuid(out Guid idGuid) && type == 0)
            {
                var oldmodel = menu.Get(idGuid);
                menu.Update(menuModel);

                Log.Add("修改了菜单-" + menuModel.Title, "", Log.Type.管理日志, oldmodel?.ToString() ?? "", menuModel.ToString());
            }
            else
            {
                menu.Add(menuModel);
                Log.Add("添加了菜单-" + menuModel.Title, menuModel.ToString(), Log.Type.管理日志);
            }
            return Tools.GetReturnJsonString(true, ((IStringLocalizer)localizer)["SaveSuccess"].Value);
        }

        /// <summary>
        /// 删除菜单
        /// </summary>
        /// <returns></returns>
        [HttpPost("Delete")]
        [ApiValidate(Url = "/system/menu/index")]
        public string Delete()
        {
            var id = Request.Forms("id");
            if (!id.IsGuid(out Guid idGuid))
            {
                return Tools.GetReturnJsonString(false, ((IStringLocalizer)localizer)["IdError"].Value);
            }
            var menu = new Menu();
            // The root menu can never be deleted, whatever its subtree holds.
            if (idGuid == menu.GetRootId())
            {
                return Tools.GetReturnJsonString(false, ((IStringLocalizer)localizer)["CannotDeleteRootMenu"].Value);
            }
            var model = menu.Get(idGuid);
            if (model == null)
            {
                return Tools.GetReturnJsonString(false, ((IStringLocalizer)localizer)["NotFoundDeleteMenu"].Value);
            }
            // The id with the true flag is passed to GetAllChilds, and the resulting list is
            // deleted in one call. Its Count is used both in the log text and in the success
            // message.
            var childs = menu.GetAllChilds(idGuid, true);
            menu.Delete(childs.ToArray());
            Log.Add($"删除了菜单-共{childs.Count}项", childs.Serialize(), Log.Type.管理日志);
            return Tools.GetReturnJsonString(true, ((IStringLocalizer)localizer)["DeleteSuccess"].Value + childs.Count + ((IStringLocalizer)localizer)["MenuItems"].Value);
        }

        /// <summary>
        /// 获取菜单排序项
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetSortItems")]
        [ApiValidate]
        public string GetSortItems()
        {
            var id = Request.Querys("id");
            if (!id.IsGuid(out Guid idGuid))
            {
                // A bad id returns an empty list with code 0, so the sort dialog simply shows
                // nothing.
                return Tools.GetReturnJsonString(0, "", new JArray());
            }
            var menu = new Menu();
            var childs = menu.GetChilds(idGuid);

            var lang = LorbeRia.Utility.Tools.GetCurrentLanguage(HttpContext);
            var json = new JArray();
            foreach (var child in childs)
            {
                var j = new JObject {
                    {"id", child.Id},
                    {"title", menu.GetLanguageTitle(child, lang)} };
                json.Add(j);
            }
            return Tools.GetReturnJsonString(0, "", json);
        }

        /// <summary>
        /// 保存排序
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveSort")]
        [ApiValidate(Url = "/system/menu/index")]
        public string SaveSort()
        {
            var menu = new Menu();
            // ids is split on commas in display order. A missing form value is not guarded before
            // Split.
            var ids = Request.Forms("ids").Split(',');
            var menus = new List<Model.Menu>();
            for (var i = 0; i < ids.Length; i++)
            {
                if (!ids[i].IsGuid(out Guid idGuid))
                {
                    continue;
                }
                var model = menu.Get(idGuid);
                if (model == null)
                {
                    continue;
                }
                // Sort values step by 5 from the position in the posted list. A skipped entry
                // still takes up its index: for "a,bad,c", a gets 5 and c gets 15.
                model.Sort = (i + 1) * 5;
                menus.Add(model);
            }
            // Rows are written in one batch update, so unknown or malformed ids simply drop out.
            menu.Update(menus.ToArray());
            return Tools.GetReturnJsonString(true, ((IStringLocalizer)localizer)["SaveSuccess"].Value);
        }
    }
}
