/*
 * Serves the HTTP API for an organization tree and its users, work groups, personal settings,
 * working-day calendars and online sessions, all under the LorbeRiaApi/Organize route. Each action
 * reads its inputs from query or form fields, creates fresh business objects such as Organize,
 * User, OrganizeUser and WorkGroup per request, and wraps its result with
 * Tools.GetReturnJsonString. The tree actions emit nodes in one shape (id, parentId, title, type,
 * current, ico, and optionally open and childs). A node that can expand carries an empty childs
 * array, and GetTreeChildsJson or GetWorkGroupTreeChildsJson can supply that next level. The
 * injected localizer is the only shared state, and several write actions record before and after
 * text through Log.Add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using Microsoft.Extensions.Localization;
using LorbeRia.Mapper;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers {
    /// <summary>
    /// 组织架构管理相关接口
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class OrganizeController : ControllerBase {

        /// <summary>
        /// Source of localized response messages and labels, such as the part-time suffix on user
        /// nodes; it is the controller's only instance state, so every action otherwise works from
        /// its own request.
        /// </summary>
        private readonly IStringLocalizer<OrganizeController> localizer;

        /// <summary>
        /// Receives the localizer through ASP.NET Core dependency injection; nothing else is
        /// injected, so each action creates the business objects it needs.
        /// </summary>
        public OrganizeController(IStringLocalizer<OrganizeController> _localizer) {
            localizer = _localizer;
        }

        #region 组织架构

        /// <summary>
        /// 获取组织架构树json
        /// </summary>
        /// <param name="rootid">根节点id或路径，要获取的根节点，后面加/可以获取子节点如“108736e3_7208_41ce_a85b_e4d18e3477ab”、“108736e3_7208_41ce_a85b_e4d18e3477ab/”，gloab：表示所有组织，root表示组织根目录，自定义路径如：“gloab/108736e3_7208_41ce_a85b_e4d18e3477ab”，支持用“,”隔开实现多个选择</param>
        /// <param name="showroot">是否显示根节点表示根节点返回一个json，是否展开请用jstree的参数控制</param>
        /// <param name="showuser">是否显示用户</param>
        /// <returns>json字符串</returns>
        [HttpPost("GetTreeJson")]
        [ApiValidate]
        public string GetTreeJson() {
            // Builds the first level of a lazily expanded tree for each comma-separated entry in
            // rootid. A GUID is read as an organization, a u_ prefix as a user, w_ as a work group
            // and r_ as an organization-user relation. An entry that matches none of these, or
            // whose id does not resolve, adds nothing to the result.
            var organize = new Business.Organize();
            var userBus = new User();
            var wg = new WorkGroup();
            var orgUserBus = new OrganizeUser();

            var rootId = Request.Querys("rootid");
            // showroot and showuser default to on: a missing or blank value, or exactly "1",
            // enables them, and any other value such as "0" disables them.
            bool showRoot = Request.Querys("showroot").IsNullOrWhiteSpace() || "1".Equals(Request.Querys("showroot"));
            bool showUser = Request.Querys("showuser").IsNullOrWhiteSpace() || "1".Equals(Request.Querys("showuser"));
            // With no rootid the tree starts at the organization root id. A supplied value is
            // first passed through Filter together with the current user, and only Filter's output
            // is split on commas.
            if (rootId.IsNullOrWhiteSpace()) {
                rootId = organize.GetRootId().ToString();
            } else {
                rootId = rootId.Filter(Current.GetUser(Request));
            }
            var retJson = new JArray();

            var rootArray = rootId.Split(',');
            foreach (var r in rootArray) {
                // Per-entry state: nodeJson stays null when no branch matches, ParentId stays
                // empty for user and relation entries, and both lists stay empty unless the
                // organization or work-group branch fills them, so the child-building steps below
                // do nothing for leaf entries.
                JObject nodeJson = null;
                Guid ParentId = Guid.Empty;
                List<Model.Organize> orgList = new List<Model.Organize>();
                List<Model.User> userList = new List<Model.User>();
                if (r.IsGuid(out Guid rGuid)) {
                    var org = organize.Get(rGuid);
                    if (org is null) {
                        continue;
                    }
                    // Organization node; only a node whose ParentId is empty, the top of the tree,
                    // gets the sitemap icon.
                    nodeJson = new JObject() { { "id", org.Id }, { "parentId", org.ParentId }, { "title", org.Name }, { "type", org.Type }, { "current", false }, { "ico", org.ParentId.IsEmptyGuid() ? "icon-sitemap" : "" } };
                    ParentId = org.Id;
                    // Only direct child organizations are loaded here; deeper levels get just an
                    // empty childs placeholder on their parent.
                    orgList = organize.GetChilds(org.Id);
                    if (showUser) {
                        userList = organize.GetUsers(org.Id, true);
                    }
                } else if (r.StartsWith("u_")) {
                    // The u_ prefix is stripped before ToGuid. A user entry becomes a childless
                    // type 4 leaf, and Sex equal to 1 selects the woman icon.
                    var user = userBus.Get(r.RemoveUserPrefix().ToGuid());
                    if (user is null) {
                        continue;
                    }
                    nodeJson = new JObject() { { "id", user.Id }, { "parentId", Guid.Empty }, { "title", user.Name }, { "type", 4 }, { "current", false }, { "ico", user.Sex == 1 ? "icon-face-woman" : "icon-account-tie" } };
                } else if (r.StartsWith("w_")) {
                    // A work group becomes a type 5 node; when showUser is on, its children are
                    // all of its users from GetAllUsers.
                    var w = wg.Get(r.RemoveWorkGroupPrefix().ToGuid());
                    if (w is null) {
                        continue;
                    }
                    nodeJson = new JObject() { { "id", w.Id }, { "parentId", Guid.Empty }, { "title", w.Name }, { "type", 5 }, { "current", false }, { "ico", "" } };
                    ParentId = w.Id;
                    if (showUser) {
                        userList = wg.GetAllUsers(w.Id);
                    }
                } else if (r.StartsWith("r_")) {
                    // An r_ entry names an OrganizeUser relation: the node id is the relation id,
                    // the title is the related user's name and the type is 6. A missing relation
                    // or a missing user skips the entry.
                    var orgUser = orgUserBus.Get(r.RemoveUserRelationPrefix().ToGuid());
                    if (orgUser is null) {
                        continue;
                    }
                    var user = userBus.Get(orgUser.UserId);
                    if (user is null) {
                        continue;
                    }
                    nodeJson = new JObject() { { "id", orgUser.Id }, { "parentId", Guid.Empty }, { "title", user.Name }, { "type", 6 }, { "current", false }, { "ico", user.Sex == 1 ? "icon-face-woman" : "icon-account-tie" } };
                }
                var childs = new JArray();
                // A child organization gets open=false and an empty childs array only when it has
                // sub-organizations, or has users while showUser is on, so leaf organizations
                // render without an expander.
                foreach (var item in orgList) {
                    var obj = new JObject() { { "id", item.Id }, { "parentId", item.ParentId }, { "title", item.Name }, { "type", item.Type }, { "current", false }, { "ico", "" } };
                    if (organize.HasChilds(item.Id) || (showUser && organize.HasUsers(item.Id))) {
                        obj.Add("open", false);
                        obj.Add("childs", new JArray());
                    }
                    childs.Add(obj);
                }
                // All organization-user relations are loaded once per entry, and only when there
                // is at least one user to classify.
                if (userList.Count > 0) {
                    var orgUserList = orgUserBus.GetAll();
                    foreach (var userModel in userList) {
                        // A user is part-time here only when ParentId is set and a relation for
                        // this user and ParentId has IsMain other than 1. A user whose relation
                        // here has IsMain 0 is listed under the relation id, with type 6 and the
                        // localized part-time suffix. A user with IsMain 1 or no matching relation
                        // keeps the user id and type 4.
                        var orgUser = orgUserList.Find(p => ParentId.IsNotEmptyGuid() && p.UserId == userModel.Id && p.OrganizeId == ParentId);
                        bool isParttime = orgUser is not null && orgUser.IsMain != 1;
                        var userJson = new JObject() { { "id", isParttime ? orgUser.Id : userModel.Id }, { "parentId", ParentId } };
                        userJson.Add("title", userModel.Name + (isParttime ? " [" + localizer["Parttime"].Value + "]" : ""));
                        userJson.Add("type", isParttime ? 6 : 4);
                        userJson.Add("current", false);
                        userJson.Add("ico", userModel.Sex == 1 ? "icon-face-woman" : "icon-account-tie");
                        childs.Add(userJson);
                    }
                }
                // With showRoot the entry node is returned expanded and holds its children.
                // Otherwise its children are appended straight to the top level, so several roots
                // merge into one flat list.
                if (showRoot && nodeJson is not null) {
                    nodeJson.Add("open", true);
                    nodeJson.Add("childs", childs);
                    retJson.Add(nodeJson);
                } else {
                    foreach (var item in childs) {
                        retJson.Add(item);
                    }
                }
            }
            return Tools.GetReturnJsonString(0, "", retJson);
        }

        /// <summary>
        /// 获取下级组织
        /// </summary>
        /// <param name="parentid">父ID</param>
        /// <param name="showuser">是否显示用户</param>
        /// <returns>json字符串</returns>
        [HttpGet("GetTreeChildsJson")]
        [ApiValidate]
        public string GetTreeChildsJson() {
            // Returns the level below one organization, in the same node shape that GetTreeJson
            // uses for children. An unparsable parentid yields an empty array rather than an
            // error.
            var parentId = Request.Querys("parentid");
            // showuser follows the same default-on rule as in GetTreeJson: blank or "1" enables
            // it.
            bool showUser = Request.Querys("showuser").IsNullOrWhiteSpace() || Request.Querys("showuser").Equals("1");
            if (!parentId.IsGuid(out Guid parentGuid)) {
                return Tools.GetReturnJsonString(0, "", new JArray());
            }
            var organize = new Business.Organize();
            var childs = organize.GetChilds(parentGuid);
            var retJson = new JArray();
            foreach (var item in childs) {
                var obj = new JObject() { { "id", item.Id }, { "parentId", item.ParentId }, { "title", item.Name }, { "type", item.Type }, { "current", false }, { "ico", "" } };
                // This uses the same expander rule as GetTreeJson: an organization is expandable
                // only when it has sub-organizations, or has users while showUser is on.
                if (organize.HasChilds(item.Id) || (showUser && organize.HasUsers(item.Id))) {
                    obj.Add("open", false);
                    obj.Add("childs", new JArray());
                }
                retJson.Add(obj);
            }
            if (showUser) {
                var users = organize.GetUsers(parentGuid, true);
                if (users.Count > 0) {
                    var orgUserBus = new OrganizeUser();
                    var all = orgUserBus.GetAll();
                    foreach (var userModel in users) {
                        // Part-time detection matches a relation for this user and exactly this
                        // parentGuid whose IsMain is not 1. Such users are listed by relation id
                        // with type 6; all other users are listed by user id with type 4.
                        var orgUser = all.Find(p => p.UserId == userModel.Id && p.OrganizeId == parentGuid);
                        bool isParttime = orgUser is not null && orgUser.IsMain != 1;
                        var userJson = new JObject() { { "id", isParttime ? orgUser.Id : userModel.Id }, { "parentId", parentGuid } };
                        userJson.Add("title", userModel.Name + (isParttime ? " [" + localizer["Parttime"].Value + "]" : ""));
                        userJson.Add("type", isParttime ? 6 : 4);
                        userJson.Add("current", false);
                        userJson.Add("ico", userModel.Sex == 1 ? "icon-face-woman" : "icon-account-tie");
                        retJson.Add(userJson);
                    }
                }
            }
            return Tools.GetReturnJsonString(0, "", retJson);
        }

        /// <summary>
        /// 获取选择器中文本描述
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetText")]
        [ApiValidate]
        public string GetText() {
            // Turns a comma-separated selector value into value/title pairs, getting each title
            // from GetNames with "、" as the joiner. Blank items, such as those from doubled or
            // trailing commas, are dropped.
            var value = Request.Forms("value");
            var vArray = value.Split(',');
            var retJson = new JArray();
            var organize = new Business.Organize();
            foreach (var v in vArray) {
                if (!v.IsNullOrWhiteSpace()) {
                    retJson.Add(new JObject() { { "value", v }, { "title", organize.GetNames(v, "、") } });
                }
            }
            return Tools.GetReturnJsonString(0, "", retJson);
        }

        /// <summary>
        /// 查找组织架构（用户名、姓名）
        /// </summary>
        /// <param name="key">查询的关键字</param>
        /// <param name="showUser">是否显示用户</param>
        /// <param name="root">查询的范围，指定组织或路径；如果有多个则用”,“隔开</param>
        /// <returns></returns>
        [HttpPost("SearchOrganize")]
        [ApiValidate]
        public string SearchOrganize() {
            // Answers a name search with one synthetic root node whose children are the matches.
            // showType becomes 0 when it is missing or not numeric, and showUser is on only for
            // exactly "1".
            var key = Request.Forms("key");
            var showType = Request.Forms("showType").ToInt(0);
            var showUser = Request.Forms("showUser").Equals("1");
            var root = Request.Forms("root");
            // A blank key returns an empty array before any data is loaded.
            if (key.IsNullOrWhiteSpace()) {
                return Tools.GetReturnJsonString(0, "", new JArray());
            }
            // The result root gets a new random id on every call, type -1, and a localized title
            // wrapped around the key; every match points to it through parentId.
            Guid id = Guid.NewGuid();
            var retJson = new JObject() { { "id", id }, { "parentId", Guid.Empty }, { "title", localizer["Query"].Value + key + localizer["Result"].Value }, { "type", -1 }, { "current", false }, { "ico", "icon-magnify" } };
            var childsJson = new JArray();
            // showType 1 searches only work groups, by case-insensitive name, and returns at once.
            // That root always carries a childs array, even an empty one, and has no open flag.
            if (showType == 1) {
                //查询工作组
                var wg = new WorkGroup();
                var wgAll = wg.GetAll();
                var search = wgAll.FindAll(p => p.Name.ContainsIgnoreCase(key));
                foreach (var item in search) {
                    var obj = new JObject() { { "id", item.Id }, { "parentId", id }, { "title", item.Name }, { "type", 5 }, { "current", false }, { "ico", "icon-account-multiple" } };
                    childsJson.Add(obj);
                }
                retJson.Add("childs", childsJson);
                return Tools.GetReturnJsonString(0, "", new JArray() { retJson });
            }
            var organize = new Business.Organize();
            List<Model.Organize> all = new List<Model.Organize>();
            // Without root, every organization is searched. With root, the value goes through
            // Filter, and each GUID entry adds its subtree from GetAllChilds(itemId, true);
            // non-GUID entries, such as prefixed ids, add nothing to the organization search.
            if (root.IsNullOrWhiteSpace()) {
                all = organize.GetAll();
            } else {
                root = root.Filter(Current.GetUser(Request));
                var rootArray = root.Split(',');
                foreach (var item in rootArray) {
                    if (item.IsGuid(out Guid itemId)) {
                        all.AddRange(organize.GetAllChilds(itemId, true));
                    }
                }
            }
            var search1 = all.FindAll(p => p.Name.ContainsIgnoreCase(key));
            foreach (var item in search1) {
                var obj = new JObject() { { "id", item.Id }, { "parentId", id }, { "title", item.Name }, { "type", item.Type }, { "current", false }, { "ico", "" } };
                // A matched organization is expandable when it has children or users, whatever the
                // showUser setting.
                if (organize.HasChilds(item.Id) || organize.HasUsers(item.Id)) {
                    obj.Add("open", false);
                    obj.Add("childs", new JArray());
                }
                childsJson.Add(obj);
            }
            if (showUser) {
                var users = new User();
                // Users are searched among all users when root is blank, and otherwise among
                // organize.GetAllUsers over the filtered root string. title1 carries the
                // main-organization HTML from GetOrganizeMainShowHtml, and users not marked as
                // women get icon-face here rather than the tree's icon-account-tie.
                var search2 = root.IsNullOrWhiteSpace() ? users.GetAll().FindAll(p => p.Name.ContainsIgnoreCase(key)) : organize.GetAllUsers(root).FindAll(p => p.Name.ContainsIgnoreCase(key));
                foreach (var item in search2) {
                    var obj = new JObject() { { "id", item.Id }, { "parentId", id }, { "title", item.Name }, { "title1", users.GetOrganizeMainShowHtml(item.Id, false) }, { "type", 4 }, { "current", false }, { "ico", item.Sex == 1 ? "icon-face-woman" : "icon-face" } };
                    childsJson.Add(obj);
                }
            }
            // The root gets open and childs only when something matched; with no match the client
            // receives a lone root with no children key.
            if (childsJson.Count > 0) {
                retJson.Add("open", true);
                retJson.Add("childs", childsJson);
            }
            return Tools.GetReturnJsonString(0, "", new JArray() { retJson });
        }

        /// <summary>
        /// 获取组织架构对象
        /// </summary>
        /// <returns></returns>
        [HttpGet("Get")]
        [ApiValidate]
        public string Get() {
            // Returns one organization as JSON plus display helpers. An invalid or unknown id
            // yields an empty object rather than an error.
            var id = Request.Querys("id");
            if (!id.IsGuid(out Guid guid)) {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var organize = new Business.Organize();
            var model = organize.Get(guid);
            if (model is null) {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var u = new Business.Organize();
            var json = JObject.FromObject(model);
            var leaders = new JArray();
            // Leader and ChargeLeader are comma-separated selector values, and each non-blank item
            // is paired with its display name from GetNames. Split is called on both fields
            // directly, so they must be non-null on the loaded model.
            foreach (var item in model.Leader.Split(',')) {
                if (!item.IsNullOrWhiteSpace()) {
                    leaders.Add(new JObject() { { "value", item }, { "title", u.GetNames(item, "、") } });
                }
            }
            var chargeLeader = new JArray();
            foreach (var item in model.ChargeLeader.Split(',')) {
                if (!item.IsNullOrWhiteSpace()) {
                    chargeLeader.Add(new JObject() { { "value", item }, { "title", u.GetNames(item, "、") } });
                }
            }
            json.Add("LeaderText", leaders);
            json.Add("ChargeLeaderText", chargeLeader);

            // WorkRoleDictionary lists each child of the Organize_Work_Role dictionary entry, in
            // the order GetChilds returns them, titled in the current language. The stored
            // WorkRole JSON supplies each role's orgValue, and a role with no stored entry gets an
            // empty string and an empty orgName array.
            var dic = new Business.Dictionary();
            var workRoleDic = dic.GetChilds("Organize_Work_Role");
            var workRoleJsonArray = model.WorkRole.ToJArray();
            var workRoleJson = new JArray();
            string lang = Utility.Tools.GetCurrentLanguage();
            foreach (var item in workRoleDic) {
                var title = dic.GetLanguageTitle(item, lang);
                string orgid = string.Empty;
                if (!workRoleJsonArray.IsEmptyJArray()) {
                    foreach (JObject itemRole in workRoleJsonArray) {
                        // The comparison is case-sensitive against the lower-cased role id, so a
                        // stored id matches only if it is lower case; only the first match is
                        // used.
                        if (item.Id.ToLowerString().Equals(itemRole.Value<string>("id"))) {
                            orgid = itemRole.Value<string>("orgValue");
                            break;
                        }
                    }
                }
                var title1Array = new JArray();
                // RemoveEmptyEntries means an empty orgid adds no entries, and for "a,,b" only a
                // and b get names.
                foreach (var o in orgid.Split(',', StringSplitOptions.RemoveEmptyEntries)) {
                    title1Array.Add(new JObject() { { "value", o }, { "title", u.GetNames(o, "、") } });
                }
                workRoleJson.Add(new JObject() { { "id", item.Id.ToLowerString() }, { "title", title }, { "orgValue", orgid }, { "orgName", title1Array } });
            }
            json.Add("WorkRoleDictionary", workRoleJson);
            return Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 保存组织架构
        /// </summary>
        /// <param name="organizeModel">组织架构对象</param>
        /// <returns></returns>
        [HttpPost("Save")]
        [ApiValidate(Url = "/system/organize/index")]
        public string Save(Model.Organize organizeModel) {
            // Handles three cases from the query: type=1 creates a child under the posted
            // organization, type=0 with a GUID id updates, and anything else adds the posted model
            // as a new organization. type falls back to int.MinValue when absent or not numeric,
            // so a request with no type always takes the add path.
            var organize = new Business.Organize();
            var type = Request.Querys("type").ToInt(int.MinValue);
            var id = Request.Querys("id");
            if (type == 1) {
                // The posted Id becomes ParentId before a new Id is generated; reversing these two
                // lines would lose the parent. Sort then comes from GetMaxSort of that parent.
                organizeModel.ParentId = organizeModel.Id;
                organizeModel.Id = GuidExtensions.NewGuid();
                organizeModel.IntId = 0;
                organizeModel.Sort = organize.GetMaxSort(organizeModel.ParentId);
            }
            // The stored record is loaded before the update and is used only for the log's old
            // value; if it is missing, an empty string is logged instead.
            if (id.IsGuid(out Guid gid) && type == 0) {
                var temp = organize.Get(gid);
                organize.Update(organizeModel);
                Log.Add($"修改了组织架构-{organizeModel.Name}", "", Log.Type.组织架构, temp?.ToString() ?? "", organizeModel.ToString());
            } else {
                organize.Add(organizeModel);
                Log.Add($"添加了组织架构-{organizeModel.Name}", organizeModel.ToString(), Log.Type.组织架构);
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        /// <summary>
        /// 删除组织架构
        /// </summary>
        /// <returns></returns>
        [HttpPost("Delete")]
        [ApiValidate(Url = "/system/organize/index")]
        public string Delete() {
            // Only the id format is checked here; the record is not loaded before Delete and no
            // log entry is written.
            var id = Request.Forms("id");
            if (!id.IsGuid(out Guid guid)) {
                return Tools.GetReturnJsonString(false, localizer["OrgIdError"].Value);
            }
            Business.Organize organize = new Business.Organize();
            organize.Delete(guid);
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccess"].Value);
        }

        /// <summary>
        /// 保存移动组织架构
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveMove")]
        [ApiValidate(Url = "/system/organize/index")]
        public string SaveMove() {
            // The checks run in this order: both ids are GUIDs, they differ, the moved node is not
            // the root, it exists, it is not already under the target, and the target exists. The
            // first failing check decides the message.
            var id = Request.Forms("id");
            var toId = Request.Forms("toid");
            if (!id.IsGuid(out Guid guid) || !toId.IsGuid(out Guid toGuid)) {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            if (guid.Equals(toGuid)) {
                return Tools.GetReturnJsonString(false, localizer["CanNotMoveSelf"].Value);
            }
            var organize = new Business.Organize();
            if (guid.Equals(organize.GetRootId())) {
                return Tools.GetReturnJsonString(false, localizer["CanNotMoveRoot"].Value);
            }
            var moveModel = organize.Get(guid);
            if (moveModel is null) {
                return Tools.GetReturnJsonString(false, localizer["NotFoundMoveOrg"].Value);
            }
            if (moveModel.ParentId.Equals(toGuid)) {
                return Tools.GetReturnJsonString(false, moveModel.Name + localizer["DoNotMove"].Value);
            }
            var toOrg = organize.Get(toGuid);
            if (toOrg is null) {
                return Tools.GetReturnJsonString(false, localizer["NotFoundMoveToOrg"].Value);
            }
            // The moved organization takes its new Sort from GetMaxSort on the target and is saved
            // with a log entry naming both organizations.
            moveModel.ParentId = toGuid;
            moveModel.Sort = organize.GetMaxSort(toGuid);
            organize.Update(moveModel);
            Log.Add($"移动了组织架构-{moveModel.Name}到{toOrg.Name}", $"{moveModel.Id.ToString()} - {toOrg.Id.ToString()}", Log.Type.组织架构);
            return Tools.GetReturnJsonString(true, localizer["MoveSuccess"].Value);
        }

        /// <summary>
        /// 获取组织排序下级项
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetSortItems")]
        [ApiValidate]
        public string GetSortItems() {
            // Lists the direct children of one organization as id/title pairs; an invalid id
            // returns a failure message.
            var id = Request.Querys("id");
            if (!id.IsGuid(out Guid guid)) {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            var orgList = new Business.Organize().GetChilds(guid);
            var json = new JArray();
            foreach (var item in orgList) {
                var j = new JObject() { { "id", item.Id }, { "title", item.Name } };
                json.Add(j);
            }
            return Tools.GetReturnJsonString(0, "", json);
        }

        /// <summary>
        /// 保存组织排序
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveSort")]
        [ApiValidate(Url = "/system/organize/index")]
        public string SaveSort() {
            var organize = new Business.Organize();
            // Receives child ids in their new order and sets Sort to (position + 1) * 5, which
            // leaves gaps of 5. The position is the index in the posted list, so skipped entries
            // still use a slot: for "a,x,b" with x not a GUID, a gets 5 and b gets 15.
            var ids = Request.Forms("ids").Split(',');
            var orgList = new List<Model.Organize>();
            for (int i = 0; i < ids.Length; i++) {
                if (ids[i].IsGuid(out Guid guid)) {
                    var org = organize.Get(guid);
                    if (org is not null) {
                        org.Sort = (i + 1) * 5;
                        orgList.Add(org);
                    }
                }
            }
            // All collected records go to one Update call, even when the list is empty.
            organize.Update(orgList.ToArray());
            return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        /// <summary>
        /// 同步到企业微信
        /// </summary>
        /// <returns></returns>
        [HttpGet("SyncToEnterpriseWeChat")]
        [ApiValidate]
        public string SyncToEnterpriseWeChat() {
            // Runs only when both the enterprise WeChat feature and its organization sync are
            // enabled in Config. Departments are pushed before users, and the user step is skipped
            // if the department step fails. Each step returns "1" on success and otherwise error
            // text, which goes to the client unlocalized.
            if (!Config.EnterpriseWeChatIsUse) {
                return Tools.GetReturnJsonString(false, localizer["NoEnabledWeChat"].Value);
            }
            if (!Config.EnterpriseWeChatIsSyncOrganize) {
                return Tools.GetReturnJsonString(false, localizer["NoEnabledWeChatSync"].Value);
            }
            Business.EnterpriseWeChat.Organize organize = new Business.EnterpriseWeChat.Organize();
            string error = organize.DeptBatchUpdate();
            if (!"1".Equals(error)) {
                return Tools.GetReturnJsonString(false, error);
            }
            string error1 = organize.UserBatchUpdate();
            return Tools.GetReturnJsonString("1".Equals(error1), error1);
        }

        /// <summary>
        /// 获取用户
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetUser")]
        [ApiValidate]
        public string GetUser() {
            // An invalid or unknown id yields an empty object. The Password property is removed
            // from the serialized user, and InOrg and InWorkGroup add display text for the user's
            // organizations and work groups.
            var id = Request.Querys("id");
            if (!id.IsGuid(out Guid guid)) {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var user = new User();
            var userModel = user.Get(guid);
            if (userModel is null) {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var json = JObject.FromObject(userModel);
            json.Remove("Password");
            json.Add("InOrg", user.GetOrganizesShowHtml(userModel.Id, false));
            json.Add("InWorkGroup", user.GetWorkGroupsName(userModel.Id));
            return Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 获取当前用户
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetCurrentUser")]
        [ApiValidate]
        public string GetCurrentUser() {
            // Returns the signed-in user from Current.GetUser with Password removed; with no
            // current user an empty object is returned.
            var userModel = Current.GetUser(Request);
            if (userModel is null) {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var json = userModel.ToJObject();
            json.Remove("Password");
            return Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 用户的签名
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetUserSignImgSrc")]
        [ApiValidate]
        public string GetUserSignImgSrc() {
            // The current user is dereferenced directly, so the request must carry a resolvable
            // user. The signature source is looked up by the user's id string and name.
            var userModel = Current.GetUser(Request);
            var src = new User().GetSignSrcVue(userModel.Id.ToString(), userModel.Name);
            return Tools.GetReturnJsonString(true, src);
        }

        /// <summary>
        /// 重新生成用户签名
        /// </summary>
        /// <returns></returns>
        [HttpGet("ResetUserSignImg")]
        [ApiValidate]
        public string ResetUserSignImg() {
            var userModel = Current.GetUser(Request);
            // Regenerates the current user's signature, keyed by id string and name; it needs a
            // resolvable current user, as GetUserSignImgSrc does.
            new User().ResetSignSrcVue(userModel.Id.ToString(), userModel.Name);
            return Tools.GetReturnJsonString(true, localizer["ResetSuccess"].Value);
        }

        /// <summary>
        /// 获取人员头像
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetUserHeaderImgSrc")]
        [ApiValidate]
        public string GetUserHeaderImgSrc() {
            var userModel = Current.GetUser(Request);
            // Success is reported only when a non-blank source comes back, so an empty path reads
            // as failure on the client.
            var src = new User().GetHeadImageSrcVue(userModel, Config.ContentRootPath);
            return Tools.GetReturnJsonString(!src.IsNullOrWhiteSpace(), src);
        }

        /// <summary>
        /// 保存人员头像
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveUserHeaderImg")]
        [ApiValidate]
        public string SaveUserHeaderImg() {
            // The current user id must be non-empty, or NotFoundCurrentUser is returned before the
            // image is read.
            var userId = Current.GetUserId(Request);
            if (userId.IsEmptyGuid()) {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentUser"].Value);
            }
            string img = Request.Forms("img");
            // img is expected in data-URL form, "prefix,base64". Only the segment after the first
            // comma is decoded, so a value with no comma fails at index 1.
            var imgBase64 = img.Split(',');
            byte[] arr = Convert.FromBase64String(imgBase64[1]);
            using var ms = new System.IO.MemoryStream(arr, 0, arr.Length);
            ms.Write(arr, 0, arr.Length);
            // System.Drawing loads the decoded bytes as an image, so data that is not a readable
            // image fails here before anything is written.
            using var postedFile = System.Drawing.Image.FromStream(ms);
            // Each upload is named header- plus a yyMMddHHmmss timestamp with a .png ending,
            // inside a folder named after the lower-case user id. The folder is created if it is
            // missing, and earlier uploads in it are left in place.
            string fileName = "header-" + DateTime.Now.ToString("yyMMddHHmmss");
            var hPath = Config.ContentRootPath + "/wwwroot/lorberia-files/user-headers/" + userId.ToLowerString() + "/";
            System.IO.Directory.CreateDirectory(hPath);
            postedFile.Save(hPath + fileName + ".png");
            return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        /// <summary>
        /// 重置人员头像
        /// </summary>
        /// <returns></returns>
        [HttpGet("ResetUserHeaderImg")]
        [ApiValidate]
        public string ResetUserHeaderImg() {
            // Deletes the current user's header folder and everything in it when the folder
            // exists; a missing folder still reports success.
            var userId = Current.GetUserId(Request);
            if (userId.IsEmptyGuid()) {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentUser"].Value);
            }
            string hPath = Config.ContentRootPath + "/wwwroot/lorberia-files/user-headers/" + userId.ToLowerString() + "\\";
            if (System.IO.Directory.Exists(hPath)) {
                System.IO.Directory.Delete(hPath, true);
            }
            return Tools.GetReturnJsonString(true, localizer["OperationSuccess"].Value);
        }

        /// <summary>
        /// 获取初始人员账号
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetInitAccount")]
        [ApiValidate(Url = "/system/organize/index")]
        public string GetInitAccount() {
            // Derives an account from the posted name with ToPinYing, then appends 1, 2, 3 and so
            // on while CheckAccount reports the candidate taken. For example, if "abc" and "abc1"
            // are taken the result is "abc2". Guid.Empty is passed as CheckAccount's id argument.
            var name = Request.Forms("name");
            var init = name.ToPinYing();
            var account = init;
            int temp = 0;
            var userBus = new User();
            while (userBus.CheckAccount(account, Guid.Empty)) {
                account = init + (++temp).ToString();
            }
            return Tools.GetReturnJsonString(true, account);
        }

        /// <summary>
        /// 保存用户
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveUser")]
        [ApiValidate(Url = "/system/organize/index")]
        public string SaveUser(Model.User userModel) {
            // isadd must be exactly "1" to force the add path. An edit needs a GUID id and copies
            // the stored password onto the posted model, so an edit cannot change it. If the
            // stored user is missing, the posted Password is saved as sent.
            var user = new User();
            bool isAdd = "1".Equals(Request.Querys("isadd"));
            var id = Request.Querys("id");
            var parentId = Request.Querys("parentid");
            if (!isAdd && id.IsGuid(out Guid guid)) {
                var temp = user.Get(guid);
                if (temp is not null) {
                    userModel.Password = temp.Password;
                }
                user.Update(userModel);
                Log.Add($"修改了人员-{userModel.Name}", "", Log.Type.组织架构, temp?.ToString() ?? "", userModel.ToString());
            } else if (parentId.IsGuid(out Guid parentGuid)) {
                // A new user gets a fresh Id before GetInitPassword runs, because that call takes
                // the id. A main relation (IsMain 1) to parentid with the next sort value is then
                // built, and user.Add saves the user and relation together.
                userModel.Id = GuidExtensions.NewGuid();
                userModel.Password = user.GetInitPassword(userModel.Id);
                var orgUser = new Model.OrganizeUser();
                orgUser.Id = GuidExtensions.NewGuid();
                orgUser.IsMain = 1;
                orgUser.OrganizeId = parentGuid;
                orgUser.Sort = new Business.OrganizeUser().GetMaxSort(parentGuid);
                orgUser.UserId = userModel.Id;
                user.Add(userModel, orgUser);
                Log.Add($"添加了人员-{userModel.Name}", userModel.ToString(), Log.Type.组织架构);
            } else {
                // With neither an edit id nor a GUID parentid there is nowhere to save the user,
                // so a localized id error is returned.
                return Tools.GetReturnJsonString(false, localizer["UserSaveFailIdError"].Value);
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        /// <summary>
        /// 检测账号是否可用（未使用）
        /// </summary>
        /// <returns></returns>
        [HttpPost("ValidAccount")]
        [ApiValidate]
        public string ValidAccount() {
            // The posted account is trimmed and checked together with the query id converted by
            // ToGuid. Blank input fails early, and any other answer is a success/msg object inside
            // the data part rather than the top-level status.
            var id = Request.Querys("id");
            var value = Request.Forms("value");
            if (value.IsNullOrWhiteSpace()) {
                return Tools.GetReturnJsonString(false, localizer["AccountNotEmpty"].Value);
            }
            var json = new JObject();
            var userBus = new User();
            if (!userBus.CheckAccount(value.Trim(), id.ToGuid())) {
                json.Add("success", true);
                json.Add("msg", "");
            } else {
                json.Add("success", false);
                json.Add("msg", localizer["AccountUsed"].Value);
            }
            return Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 删除用户
        /// </summary>
        /// <returns></returns>
        [HttpPost("DeleteUser")]
        [ApiValidate(Url = "/system/organize/index")]
        public string DeleteUser() {
            // Only the id format is checked before User.Delete; no log entry is written here.
            var id = Request.Forms("id");
            if (!id.IsGuid(out Guid guid)) {
                return Tools.GetReturnJsonString(false, localizer["UserIdError"].Value);
            }
            var userBus = new User();
            userBus.Delete(guid);
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccess"].Value);
        }

        /// <summary>
        /// 用户移动至其他组织
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveMoveUser")]
        [ApiValidate(Url = "/system/organize/index")]
        public string SaveMoveUser() {
            // The part-time flag comes from the form field parttiem and is on only for "1". Both
            // the user and the target organization must exist before anything is changed.
            var id = Request.Forms("id");
            var toId = Request.Forms("toid");
            var isParttime = "1".Equals(Request.Forms("parttiem"));
            if (!id.IsGuid(out Guid guid)) {
                return Tools.GetReturnJsonString(false, localizer["UserIdError"].Value);
            }
            if (!toId.IsGuid(out Guid toGuid)) {
                return Tools.GetReturnJsonString(false, localizer["TransforToOrgIdError"].Value);
            }
            var userBus = new User();
            var user = userBus.Get(guid);
            if (user is null) {
                return Tools.GetReturnJsonString(false, localizer["NotFoundTransforUser"].Value);
            }
            var organize = new Business.Organize();
            var org = organize.Get(toGuid);
            if (org is null) {
                return Tools.GetReturnJsonString(false, localizer["NotFoundTransforOrg"].Value);
            }
            var orgUserBus = new OrganizeUser();
            // Part-time: adds a new non-main relation (IsMain 0) to the target and leaves every
            // existing membership as it is.
            if (isParttime) {
                var orgUser = new Model.OrganizeUser() {
                    Id = GuidExtensions.NewGuid(),
                    IsMain = 0,
                    OrganizeId = toGuid,
                    Sort = orgUserBus.GetMaxSort(toGuid),
                    UserId = guid
                };
                orgUserBus.Add(orgUser);
            } else {
                // Full move: every relation of the user goes to Update paired with a number. Main
                // relations are re-pointed to the target with a new sort value and tagged 2; all
                // other relations are tagged 0 and left unchanged in memory.
                var orgUserList = new List<Tuple<Model.OrganizeUser, int>>();
                var oldTo = orgUserBus.GetListByUserId(guid);
                foreach (var item in oldTo) {
                    if (item.IsMain == 1) {
                        item.OrganizeId = toGuid;
                        item.Sort = orgUserBus.GetMaxSort(toGuid);
                        orgUserList.Add(new Tuple<Model.OrganizeUser, int>(item, 2));
                    } else {
                        orgUserList.Add(new Tuple<Model.OrganizeUser, int>(item, 0));
                    }
                }
                orgUserBus.Update(orgUserList);
            }
            Log.Add("调动了人员-" + guid + "-" + user.Name + (isParttime ? "-兼任" : ""), $"调往：{org.ToString()}", Log.Type.组织架构);
            return Tools.GetReturnJsonString(true, localizer["TransforSuccess"].Value);
        }

        /// <summary>
        /// 初始化人员密码
        /// </summary>
        /// <returns></returns>
        [HttpPost("InitPassword")]
        [ApiValidate(Url = "/system/organize/index")]
        public string InitPassword() {
            // Resets the user's password through InitUserPassword and appends
            // Config.InitUserPassword to the success message.
            var id = Request.Forms("id");
            if (!id.IsGuid(out Guid guid)) {
                return Tools.GetReturnJsonString(false, localizer["UserIdError"].Value);
            }
            var userBus = new User();
            userBus.InitUserPassword(guid);
            return Tools.GetReturnJsonString(true, localizer["PasswordInitAs"].Value + Config.InitUserPassword);
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveEditPass")]
        [ApiValidate]
        public string SaveEditPass() {
            // The old password is checked by hashing it with the user's id through GetMD5Password
            // and comparing the result with the stored value. The new password is hashed the same
            // way before the update.
            string oldPass = Request.Forms("OldPass");
            string pass = Request.Forms("NewPass");
            var userModel = Current.GetUser(Request);
            if (userModel is null) {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentUser"].Value);
            }
            var userBus = new User();
            if (!userModel.Password.Equals(userBus.GetMD5Password(userModel.Id, oldPass))) {
                return Tools.GetReturnJsonString(false, localizer["OldPasswordError"].Value);
            }
            userModel.Password = userBus.GetMD5Password(userModel.Id, pass);
            userBus.Update(userModel);
            return Tools.GetReturnJsonString(true, localizer["PasswordModifySuccess"].Value);
        }

        /// <summary>
        /// 保存个人信息
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveUserInfo")]
        [ApiValidate]
        public string SaveUserInfo() {
            // Only the contact fields are copied from the form, each trimmed, onto the current
            // user; every other property keeps the value the current user object already holds.
            var userModel = Current.GetUser(Request);
            if (userModel is null) {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentUser"].Value);
            }
            userModel.Tel = Request.Forms("Tel").Trim();
            userModel.Mobile = Request.Forms("Mobile").Trim();
            userModel.Fax = Request.Forms("Fax").Trim();
            userModel.Email = Request.Forms("Email").Trim();
            userModel.QQ = Request.Forms("QQ").Trim();
            userModel.OtherTel = Request.Forms("OtherTel").Trim();
            var user = new User();
            user.Update(userModel);
            return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        /// <summary>
        /// 获取工作移交信息
        /// </summary>
        /// <param name="userid">用户的Id</param>
        /// <returns></returns>
        [HttpGet("GetWorkGivetoInfo")]
        [ApiValidate(Url = "/system/organize/index")]
        public string GetWorkGivetoInfo() {
            var userid = Request.Querys("userid");
            var user = new User();
            var model = user.Get(userid.ToGuid());
            var json = new JObject();
            if (model is null) {
                return Tools.GetReturnJsonString(false, localizer["NotFoundUser"].Value);
            }
            json.Add("UserName", model.Name);
            var jobArray = new JArray() {
                new JObject(){{"value","todo"},{"title",localizer["Todo"].Value+"（"+new FlowTask().GetWaitTaskCount(model.Id)+"）"} },
                new JObject(){{"value","completeditems"},{"title",localizer["Completed"].Value+"（"+new FlowTask().GetCompletedTaskCount(model.Id)+"）"} },
                new JObject(){{"value","docs"},{"title",localizer["Documents"].Value+"（"+new Doc().GetDocCount(model.Id)+"）"} },
                new JObject(){{"value","flowmanage"},{"title",localizer["ManagementFlows"].Value+"（"+new Flow().GetManageCount(model.Id)+"）"} },
                new JObject(){{"value","flowinstancemanage"},{"title",localizer["ManagementFlowInstances"].Value+"（"+new Flow().GetInstanceManageCount(model.Id)+"）"} },
                new JObject(){{"value","formmanage"},{"title",localizer["ManagementForms"].Value+"（"+new Form().GetManageCount(model.Id)+"）"} },
                new JObject(){{"value","flowentrusts"},{"title",localizer["NoEndFlowAgent"].Value+"（"+new FlowEntrust().GetNoEndEntrustCount(model.Id)+"）"} }
            };
            json.Add("WorkItems", jobArray);
            return Tools.GetReturnJsonString(true, "", null, json);
        }

        /// <summary>
        /// 保存用户工作移交
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveUserWorkGiveto")]
        [ApiValidate(Url = "/system/organize/index")]
        public string SaveUserWorkGiveto() {
            // The receiver may carry a user prefix, which RemoveUserPrefix strips before parsing.
            // The chosen job keys arrive in Jobs1 and must not be blank, and JobGoto's boolean
            // result picks the message.
            var userid = Request.Forms("UserId");
            var receiver = Request.Forms("Receiver");
            var jobs = Request.Forms("Jobs1");
            if (!userid.IsGuid(out Guid user)) {
                return Tools.GetReturnJsonString(false, localizer["TransforUserIdError"].Value);
            }
            if (!receiver.RemoveUserPrefix().IsGuid(out Guid reveiverGUId)) {
                return Tools.GetReturnJsonString(false, localizer["ReceiverIdError"].Value);
            }
            if (jobs.IsNullOrWhiteSpace()) {
                return Tools.GetReturnJsonString(false, localizer["TransforWorkEmpty"].Value);
            }
            bool isSuccess = new User().JobGoto(user, reveiverGUId, jobs);
            return Tools.GetReturnJsonString(isSuccess, isSuccess ? localizer["TransforSuccess1"].Value : localizer["TransforFail"].Value);
        }

        #endregion

        #region 工作组

        /// <summary>
        /// 获取工作组树json
        /// </summary>
        /// <param name="rootid">根节点id，获取的根节点，为空获取全部，支持用“,”隔开实现多个选择</param>
        /// <returns>json字符串</returns>
        [HttpPost("GetWorkGroupTreeJson")]
        [ApiValidate]
        public string GetWorkGroupTreeJson() {
            // loadusers is off unless it is exactly "1", and showroot defaults on. A rootid that
            // resolves gives a root for that group; otherwise a generic localized root is built,
            // with the parsed id if rootid was a GUID and a random id if not. Either way, the
            // children are all work groups from GetAll, each with parentId set to idGuid.
            var workGroup = new WorkGroup();
            var rootid = Request.Querys("rootid");
            bool isLoadUsers = "1".Equals(Request.Querys("loadusers"));
            bool showRoot = Request.Querys("showroot").IsNullOrWhiteSpace() || Request.Querys("showroot").Equals("1");
            JObject rootJson;
            Guid idGuid;
            Model.WorkGroup model = null;
            if (rootid.IsGuid(out idGuid))
                model = workGroup.Get(idGuid);
            else
                idGuid = Guid.NewGuid();
            if (model is null) {
                rootJson = new JObject() { { "id", idGuid }, { "parentId", Guid.Empty }, { "title", localizer["Wrokgroup"].Value }, { "type", -1 }, { "current", false }, { "ico", "icon-account-multiple" } };
            } else
                rootJson = new JObject() { { "id", model.Id }, { "parentId", Guid.Empty }, { "title", model.Name }, { "type", 5 }, { "current", false }, { "ico", "icon-account-multiple" } };

            var list = workGroup.GetAll();


            var childs = new JArray();
            foreach (var item in list) {
                var obj = new JObject() { { "id", item.Id }, { "parentId", idGuid }, { "title", item.Name }, { "type", 5 }, { "current", false }, { "ico", "" } };
                // A group is expandable only when users are being loaded and its Members string is
                // not blank.
                if (isLoadUsers && !item.Members.IsNullOrWhiteSpace()) {
                    obj.Add("open", false);
                    obj.Add("childs", new JArray());
                }
                childs.Add(obj);
            }
            var retJson = new JArray();
            if (showRoot) {
                rootJson.Add("open", true);
                rootJson.Add("childs", childs);
                retJson.Add(rootJson);
            } else {
                foreach (var item in childs) {
                    retJson.Add(item);
                }
            }
            return Tools.GetReturnJsonString(0, "", retJson);
        }

        /// <summary>
        /// 获取工作组下级用户
        /// </summary>
        /// <param name="parentid">父ID</param>
        /// <returns>json字符串</returns>
        [HttpGet("GetWorkGroupTreeChildsJson")]
        [ApiValidate]
        public string GetWorkGroupTreeChildsJson() {
            // Returns each user of one work group as a type 4 leaf; an invalid parentid gives an
            // empty array.
            var workGroup = new WorkGroup();
            var parentId = Request.Querys("parentid");
            if (!parentId.IsGuid(out Guid parentGuid)) {
                return Tools.GetReturnJsonString(0, "", new JArray());
            }
            var users = workGroup.GetAllUsers(parentGuid);
            var childs = new JArray();
            if (users.Count > 0) {
                foreach (var item in users) {
                    var obj = new JObject() { { "id", item.Id }, { "parentId", parentGuid }, { "title", item.Name }, { "type", 4 }, { "current", false }, { "ico", item.Sex == 1 ? "icon-face-woman" : "icon-account-tie" } };
                    childs.Add(obj);
                }
            }
            return Tools.GetReturnJsonString(0, "", childs);
        }

        /// <summary>
        /// 获取人员排序下级项
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetUserSortItems")]
        [ApiValidate]
        public string GetUserSortItems() {
            // Lists an organization's user relations. Each id is the OrganizeUser relation id, not
            // the user id, and the title is the user's name; SaveUserSort loads OrganizeUser
            // records by these same ids.
            var id = Request.Querys("id");
            if (!id.IsGuid(out Guid guid)) {
                return Tools.GetReturnJsonString(false, localizer["OrderOrgIdError"].Value);
            }
            var orgUserBus = new OrganizeUser();
            var userBus = new User();
            var orgUserList = orgUserBus.GetListByOrganizeId(guid);
            var json = new JArray();
            foreach (var item in orgUserList) {
                var j = new JObject() { { "id", item.Id }, { "title", userBus.GetName(item.UserId) } };
                json.Add(j);
            }
            return Tools.GetReturnJsonString(0, "", json);
        }

        /// <summary>
        /// 保存人员排序
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveUserSort")]
        [ApiValidate(Url = "/system/organize/index")]
        public string SaveUserSort() {
            // Unlike SaveSort, the counter advances only for relations that load, so for "a,x,b"
            // with x unknown the sorts are 5 and 10. The raw ids string is written to the log.
            var ids = Request.Forms("ids");
            var orgUser = new OrganizeUser();
            var orgUserList = new List<Model.OrganizeUser>();
            int i = 0;
            foreach (var item in ids.Split(',')) {
                if (item.IsGuid(out Guid guid)) {
                    var m = orgUser.Get(guid);
                    if (m is not null) {
                        m.Sort = (++i) * 5;
                        orgUserList.Add(m);
                    }
                }
            }
            orgUser.Update(orgUserList.ToArray());
            Log.Add("保存了人员排序", ids, Log.Type.组织架构);
            return Tools.GetReturnJsonString(true, localizer["SaveOrderSuccess"].Value);
        }

        /// <summary>
        /// 获取工作组
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetWorkGroup")]
        [ApiValidate]
        public string GetWorkGroup() {
            // Members is a comma-separated selector value, and each non-blank item is paired with
            // its GetNames display text under OrgTitle. An invalid or unknown id yields an empty
            // object.
            var id = Request.Querys("id");
            if (!id.IsGuid(out Guid guid)) {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var workGroup = new Business.WorkGroup();
            var model = workGroup.Get(guid);
            if (model is null) {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var json = JObject.FromObject(model);
            var array = new JArray();
            var org = new Business.Organize();
            foreach (var item in model.Members.Split(',')) {
                if (!item.IsNullOrWhiteSpace()) {
                    var j = new JObject() { { "value", item }, { "title", org.GetNames(item, "、") } };
                    array.Add(j);
                }
            }
            json.Add("OrgTitle", array);
            return Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 保存工作组
        /// </summary>
        /// <param name="workGroupModel"></param>
        /// <returns></returns>
        [HttpPost("SaveWorkGroup")]
        [ApiValidate(Url = "/system/organize/index")]
        public string SaveWorkGroup(Model.WorkGroup workGroupModel) {
            // An edit needs isadd other than "1" and a GUID id. Otherwise a new group is created
            // with a fresh Id, the next Sort from GetMaxSort, and an IntId computed from the new
            // Id with ToInt.
            var workGroup = new Business.WorkGroup();
            bool isAdd = Request.Querys("isadd").Equals("1");
            var id = Request.Querys("id");
            if (!isAdd && id.IsGuid(out Guid guid)) {
                var temp = workGroup.Get(guid);
                workGroup.Update(workGroupModel);
                Log.Add($"修改了工作组-{workGroupModel.Name}", "", Log.Type.组织架构, temp?.ToString() ?? "", workGroupModel.ToString());
            } else {
                workGroupModel.Id = GuidExtensions.NewGuid();
                workGroupModel.Sort = workGroup.GetMaxSort();
                workGroupModel.IntId = workGroupModel.Id.ToInt();
                workGroup.Add(workGroupModel);
                Log.Add($"添加了工作组-{workGroupModel.Name}", workGroupModel.ToString(), Log.Type.组织架构);
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        /// <summary>
        /// 删除工作组
        /// </summary>
        /// <returns></returns>
        [HttpPost("DeleteWorkGroup")]
        [ApiValidate(Url = "/system/organize/index")]
        public string DeleteWorkGroup() {
            // The group is loaded first, so a missing group returns NotFoundDeleteWorkgroup and
            // the log can record the deleted model; the loaded model is what gets deleted.
            var id = Request.Forms("id");
            if (!id.IsGuid(out Guid guid)) {
                return Tools.GetReturnJsonString(false, localizer["WorkgroupIdError"].Value);
            }
            Business.WorkGroup workGroup = new Business.WorkGroup();
            var model = workGroup.Get(guid);
            if (model is null) {
                return Tools.GetReturnJsonString(false, localizer["NotFoundDeleteWorkgroup"].Value);
            }
            new Business.WorkGroup().Delete(model);
            Log.Add($"删除了工作组-{model.Name}", model.ToString(), Log.Type.组织架构);
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccess"].Value);
        }

        #endregion

        #region 相关设置
        /// <summary>
        /// 获取用户菜单
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetUserMenu")]
        [ApiValidate]
        public string GetUserMenu() {
            // A GUID id selects that user and sets isSelf to true. Without one, the current user's
            // id is used and isSelf is false. An empty resulting id, as when there is no current
            // user, returns an empty array.
            var id = Request.Querys("id");
            var isSelf = true;
            if (!id.IsGuid(out Guid guid)) {
                guid = Current.GetUserId(Request);
                isSelf = false;
            }
            if (guid.IsEmptyGuid()) {
                return Tools.GetReturnJsonString(0, "", new JArray());
            }
            var array = new Menu().GetUserMenuJson(guid, "", isSelf);
            return Tools.GetReturnJsonString(0, "", array);
        }

        /// <summary>
        /// 保存用户快捷菜单
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveUserShortuct")]
        [ApiValidate]
        public string SaveUserShortuct() {
            // menus must be JSON array text of objects with an id, since JArray.Parse throws on
            // anything else. Only GUID ids become shortcuts, numbered 5, 10, 15 and so on in
            // posted order, and the whole list goes to Add together with the user id.
            var menus = Request.Forms("menus");
            var arr = JArray.Parse(menus);
            var bus = new UserShortcut();
            var shortList = new List<Model.UserShortcut>();
            var userId = Current.GetUserId(Request);
            int sort = 1;
            foreach (JObject item in arr) {
                var id = item.Value<string>("id");
                if (id.IsGuid(out Guid guid)) {
                    shortList.Add(new Model.UserShortcut() { Id = GuidExtensions.NewGuid(), MenuId = guid, UserId = userId, Sort = (sort++) * 5 });
                }
            }
            bus.Add(shortList.ToArray(), userId);
            return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        /// <summary>
        /// 获取用户快捷菜单
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetUserShortuct")]
        [ApiValidate]
        public string GetUserShortuct() {
            // Shortcuts whose menu no longer loads are skipped, and titles use the language taken
            // from the current HttpContext.
            var userId = Current.GetUserId(Request);
            var bus = new UserShortcut();
            var list = bus.GetListByUserId(userId);
            var lang = Utility.Tools.GetCurrentLanguage(HttpContext);
            var menuBus = new Menu();
            var array = new JArray();
            foreach (var item in list) {
                var model = menuBus.Get(item.MenuId);
                if (model is not null) {
                    var obj = new JObject() { { "id", item.MenuId.ToString() }, { "title", menuBus.GetLanguageTitle(model, lang) } };
                    array.Add(obj);
                }
            }
            return Tools.GetReturnJsonString(0, "", array);
        }

        /// <summary>
        /// 获取子菜单
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetChildsUserMenu")]
        [ApiValidate]
        public string GetChildsUserMenu() {
            // Both id and parentid must be GUIDs, or an empty array is returned.
            var id = Request.Querys("id");
            var parentId = Request.Querys("parentid");
            if (!id.IsGuid(out Guid guid) || !parentId.IsGuid(out Guid parentGuid)) {
                return Tools.GetReturnJsonString(0, "", new JArray());
            }
            var json = new Menu().GetUserMenuChildJson(guid, parentGuid, true);
            return Tools.GetReturnJsonString(0, "", json);
        }
        #endregion

        #region 工作日设置

        /// <summary>
        /// 获取工作日年份选项
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetWorkDateYearOptions")]
        [ApiValidate]
        public string GetWorkDateYearOptions() {
            // Offers each year from the earliest stored year through the year after the current
            // one. If GetMinYear returns the current year minus 2, four options are produced.
            var bus = new WorkDate();
            var minYear = bus.GetMinYear();
            var retJson = new JArray();
            for (int i = minYear; i < DateExtensions.Now.Year + 2; i++) {
                retJson.Add(new JObject() { { "value", i }, { "title", i } });
            }
            return Tools.GetReturnJsonString(0, "", retJson);
        }

        /// <summary>
        /// 获取年度工作日
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetWorkDateDays")]
        [ApiValidate]
        public string GetWorkDateDays() {
            // year must parse to a non-zero number, or an empty object comes back. Each month is
            // laid out as a fixed grid of 6 rows and 7 columns, with Monday as column 1 and Sunday
            // as column 7.
            var year = Request.Querys("year").ToInt(0);
            if (year == 0) {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var bus = new WorkDate();
            var dayList = bus.GetYearList(year);
            var monthArray = new JArray();

            for (int i = 1; i <= 12; i++) {
                var monthObj = new JObject();
                var daysArray = new JArray();

                var firstDay = new DateTime(year, i, 1);
                // The number of days comes from the 1st plus one month minus one day; a month
                // starting on the 1st of April ends on the 30th, which gives 30.
                var month = firstDay.AddMonths(1).AddDays(-1).Day;
                int day1 = 1;

                // Cells fill in order, and day1 is placed only when its weekday matches the
                // column. If the 1st is a Wednesday, columns 1 and 2 of row 1 stay blank and day 1
                // lands in column 3. Cells after the last day, including whole trailing rows, are
                // blank.
                for (int r = 1; r <= 6; r++) {
                    var weekArray = new JArray();
                    for (int c = 1; c <= 7; c++) {
                        if (day1 > month) {
                            weekArray.Add(new JObject() { { "day", "" } });
                        } else {
                            var temdate = new DateTime(year, i, day1);
                            // DayOfWeek formatted with "d" gives 0 for Sunday through 6 for
                            // Saturday, and Sunday is remapped to 7 so weeks run Monday to Sunday.
                            int week = temdate.DayOfWeek.ToString("d").ToInt(int.MinValue);
                            if (week == 0) {
                                week = 7;
                            }
                            if (week != c) {
                                weekArray.Add(new JObject() { { "day", "" } });
                            } else {
                                int isWork = 1;
                                // With no stored days for the year, Saturday and Sunday default to
                                // rest and weekdays to work. Once any day is stored, every date
                                // that is not stored counts as a work day.
                                if (dayList.Count == 0) {
                                    //没设置则周六周日休息
                                    if (week == 6 || week == 7) {
                                        isWork = 0;
                                    } else {
                                        isWork = 1;
                                    }
                                } else {
                                    var model = dayList.Find(p => p.WorkDay == temdate);
                                    isWork = model is not null ? model.IsWork : 1;
                                }
                                weekArray.Add(new JObject() { { "day", day1 }, { "iswork", isWork } });
                                day1++;
                            }
                        }
                    }
                    daysArray.Add(new JObject() { { "days", weekArray } });
                }
                monthObj.Add("month", i);
                monthObj.Add("days", daysArray);
                monthArray.Add(monthObj);
            }
            // workdaycount counts only stored records with IsWork 1, so a year with no stored days
            // reports 0 even though the grid shows its weekdays as work days.
            return Tools.GetReturnJsonString(0, "", null, new JObject() { { "workdaycount", dayList.Count(p => p.IsWork == 1) }, { "days", monthArray } });
        }

        /// <summary>
        /// 保存工作日
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveWorkDate")]
        [ApiValidate(Url = "/system/organize/setworkdate")]
        public string SaveWorkDate() {
            // days is a JSON array of {day, iswork}. Entries whose day does not parse as a date
            // are dropped, and a missing or non-numeric iswork counts as 1. The list is stored for
            // the year through bus.Add and logged in serialized form.
            var year = Request.Forms("year").ToInt(0);
            if (year == 0) {
                return Tools.GetReturnJsonString(false, localizer["YearError"].Value);
            }
            var data = JArray.Parse(Request.Forms("days"));
            var bus = new WorkDate();
            var list = new List<Model.WorkDate>();
            foreach (JObject item in data) {
                var day = item.Value<string>("day");
                var iswork = item.Value<string>("iswork").ToInt(1);
                if (day.IsDateTime(out DateTime d)) {
                    list.Add(new Model.WorkDate() { WorkDay = d, IsWork = iswork });
                }
            }
            bus.Add(list.ToArray(), year);
            Log.Add("设置了工作日", list.Serialize(), Log.Type.组织架构);
            return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }
        #endregion

        #region 在线人数
        /// <summary>
        /// 获取在线用户列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetOnlineUserList")]
        [ApiValidate(Url = "/system/organize/onlineuser")]
        public string GetOnlineUserList() {
            // The optional name filter matches user name or organization, case-insensitively. Each
            // row id joins UserId and LoginType with an underscore, the format ClearOnlineUser
            // splits, and LastTime comes from a separate GetUserLastTime lookup for each row.
            var name = Request.Forms("name");
            var list = OnlineUser.GetOnlineUsers();
            if (!name.IsNullOrWhiteSpace()) {
                list = list.Where(p => p.UserName.ContainsIgnoreCase(name) || p.UserOrganize.ContainsIgnoreCase(name));
            }
            var retJson = new JArray();
            foreach (var item in list) {
                var lastime = OnlineUser.GetUserLastTime(item.UserId, item.LoginType);
                retJson.Add(new JObject() { { "Id", item.UserId.ToString() + "_" + item.LoginType.ToString() }, { "Name", item.UserName }, { "Organize", item.UserOrganize },
                    {"LoginTime",item.LoginTime.ToDateTimeString() }, {"LastTime",lastime.ToDateTimeString() },{"IP",item.IP},
                    {"LoginType",OnlineUser.GetLoginTypeTitle(item.LoginType,localizer) }
                });
            }
            // total is counted from the filtered list after Distinct, and all rows are returned at
            // once with no paging.
            var json = new JObject() { { "total", list.Distinct().Count() }, { "rows", retJson } };
            return Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 清理在线用户
        /// </summary>
        /// <returns></returns>
        [HttpPost("ClearOnlineUser")]
        [ApiValidate(Url = "/system/organize/onlineuser")]
        public string ClearOnlineUser() {
            // Each id has the form "userId_loginType": "guid_2" removes login type 2, a bare GUID
            // passes -1, and a non-numeric type part passes 0 through ToInt(0). Entries without a
            // GUID before the underscore are skipped, and success is reported in every case.
            var ids = Request.Forms("ids");
            foreach (var item in ids.Split(',')) {
                var s = item.Split('_');
                var userId = s[0];
                if (userId.IsGuid(out Guid userIdGuid)) {
                    var type = s.Length > 1 ? s[1].ToInt(0) : -1;
                    OnlineUser.RemoveUser(userIdGuid, type);
                }
            }
            return Tools.GetReturnJsonString(true, localizer["OperationSuccess"].Value);
        }
        #endregion
    }
}
