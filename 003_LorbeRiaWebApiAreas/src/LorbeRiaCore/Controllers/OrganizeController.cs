/*
 * Serves the organization-structure pages and the posted actions that save, delete, move and
 * re-sort organizations and users. Many actions accept an id that may be either a user id or an
 * organize-user relation id. GetUser and the repeated `OrganizeUser().Get(id)?.UserId ?? id`
 * pattern resolve either kind to the user. Posted actions return plain message strings and, after
 * a change, add a Business.Log entry. Tree1 and TreeRefresh serve picker trees by running the
 * API-area OrganizeController under this request's context and returning only the "data" member of
 * its JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using ApiOrganizeController = LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers.OrganizeController;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 组织架构页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class OrganizeController : Controller
    {
        /// <summary>
        /// Injected only so Tree1 and TreeRefresh can construct the API-area controller, which
        /// needs this localizer type.
        /// </summary>
        private readonly IStringLocalizer<ApiOrganizeController> localizer;

        public OrganizeController(IStringLocalizer<ApiOrganizeController> _localizer)
        {
            localizer = _localizer;
        }

        /// <summary>
        /// 组织架构：左边树（Tree），右边编辑页（Body、Users）
        /// </summary>
        [ApiValidate(Url = "/system/organize/index")]
        public IActionResult Index()
        {
            // The query string without its leading '?', so the view can append it to other URLs.
            ViewData["query"] = Request.QueryString.Value.TrimStart('?');
            ViewData["rootId"] = new Business.Organize().GetRootId();
            return View();
        }

        /// <summary>
        /// 组织架构树，编辑页保存后调用它的reLoad刷新节点的下级
        /// </summary>
        [ApiValidate(Url = "/system/organize/index")]
        public IActionResult Tree()
        {
            ViewData["query"] = Request.QueryString.Value.TrimStart('?');
            return View();
        }

        /// <summary>
        /// 组织排序：与该组织同级的组织（接口GetSortItems、SaveSort）
        /// </summary>
        [ApiValidate(Url = "/system/organize/index")]
        public IActionResult Sort()
        {
            // Sort lists the siblings of the given organization, so the items URL below is built
            // from its ParentId and not from its own id.
            var model = new Business.Organize().Get(Request.Querys("id").ToGuid());
            if (model == null)
            {
                return Content("未找到该组织!");
            }
            return SortView("GetSortItems", "SaveSort", model.ParentId, "Body");
        }

        /// <summary>
        /// 人员排序：人员所在组织的人员（接口GetUserSortItems、SaveUserSort）
        /// </summary>
        [ApiValidate(Url = "/system/organize/index")]
        public IActionResult UserSort()
        {
            // The id may be a user or a relation. parentId is the relation's organization or, for
            // a plain user id, the user's main organization.
            var (user, parentId) = GetUser(Request.Querys("id").ToGuid());
            if (user == null)
            {
                return Content("未找到该人员!");
            }
            return SortView("GetUserSortItems", "SaveUserSort", parentId, "Users");
        }

        private IActionResult SortView(string itemsAction, string saveAction, Guid parentId, string backAction)
        {
            // With itemsAction "GetSortItems", this gives
            // "/LorbeRiaApi/Organize/GetSortItems?id=<parentId>". backUrl keeps the current query
            // string, including its '?', so going back reopens the same Body or Users record.
            ViewData["itemsUrl"] = "/LorbeRiaApi/Organize/" + itemsAction + "?id=" + parentId;
            ViewData["saveUrl"] = "/LorbeRiaApi/Organize/" + saveAction;
            ViewData["refreshId"] = parentId;
            ViewData["backUrl"] = backAction + Request.QueryString;
            return View("Sort");
        }

        /// <summary>
        /// 设置菜单：id为组织时设置组织的菜单，为人员或兼职关系时设置人员的菜单（接口Menu/GetTreeTable、Menu/SaveSet）
        /// </summary>
        [ApiValidate(Url = "/system/organize/index")]
        public IActionResult SetMenu()
        {
            var id = Request.Querys("id").ToGuid();
            var organize = new Business.Organize().Get(id);
            // An organization match takes precedence. The id is tried as a user or relation only
            // when no organization has it.
            var user = organize == null ? GetUser(id).user : null;
            if (organize == null && user == null)
            {
                return Content("未找到该组织或人员!");
            }
            // The view passes this to the menu API, and the type=user marker tells the two cases
            // apart.
            ViewData["query"] = organize == null ? "type=user&id=" + user.Id : "id=" + organize.Id;
            // organize?.Name is null only when organize is null, and in that case the check above
            // guarantees user is non-null.
            ViewData["title"] = organize?.Name ?? user.Name;
            ViewData["backUrl"] = GetBackUrl(organize == null ? "Users" : "Body");
            return View();
        }

        /// <summary>
        /// 查看人员已分配的菜单（接口GetUserMenu、GetChildsUserMenu）
        /// </summary>
        [ApiValidate(Url = "/system/organize/index")]
        public IActionResult ShowUserMenu()
        {
            var user = GetUser(Request.Querys("id").ToGuid()).user;
            if (user == null)
            {
                return Content("未找到该人员!");
            }
            ViewData["userId"] = user.Id;
            ViewData["userName"] = user.Name;
            ViewData["backUrl"] = GetBackUrl("Users");
            return View();
        }

        /// <summary>
        /// 返回的地址：prevurl，没有时为编辑页
        /// </summary>
        private string GetBackUrl(string action)
        {
            var prevUrl = Request.Querys("prevurl");
            // Without prevurl, action "Users" with id=abc gives the relative URL "Users?id=abc"
            // within this controller.
            return prevUrl.IsNullOrWhiteSpace() ? action + "?id=" + Request.Querys("id") : prevUrl;
        }

        /// <summary>
        /// 人员（id为人员或兼职关系）及其所在组织（兼职关系的组织，否则为主职组织）
        /// </summary>
        private (Model.User user, Guid parentId) GetUser(Guid id)
        {
            // If id is a relation id, its UserId names the user. Otherwise id itself is tried as a
            // user id.
            var relation = new Business.OrganizeUser().Get(id);
            var user = new Business.User().Get(relation?.UserId ?? id);
            // The organization is chosen in this order: the relation's organization, then the
            // user's main organization, then Guid.Empty. A missing user also gives Guid.Empty.
            var parentId = user == null ? Guid.Empty : relation?.OrganizeId ?? new Business.OrganizeUser().GetMainByUserId(user.Id)?.OrganizeId ?? Guid.Empty;
            return (user, parentId);
        }

        /// <summary>
        /// 组织编辑页（isadddept=1时为添加下级）
        /// </summary>
        [ApiValidate(Url = "/system/organize/index")]
        public IActionResult Body()
        {
            var organize = new Business.Organize();
            var id = Request.Querys("id").ToGuid();
            var isAdd = "1".Equals(Request.Querys("isadddept"));
            // When adding, id is the parent, and the blank model gets Type 2 and the parent's
            // GetMaxSort value. The Id generated here is for the view only, because Save generates
            // its own.
            var model = isAdd ? new Model.Organize { Id = GuidExtensions.NewGuid(), ParentId = id, Type = 2, Sort = organize.GetMaxSort(id) } : organize.Get(id);
            if (model == null)
            {
                return Content("未找到该组织!");
            }
            ViewData["queryString"] = Request.QueryString.Value;
            // The current path and query, so the view can reload this same page after saving.
            ViewData["returnUrl"] = Request.Path + Request.QueryString;
            ViewData["refreshId"] = model.ParentId;
            // A breadcrumb of the parent's ancestor names, joined with " / ".
            ViewData["parentsName"] = string.Join(" / ", organize.GetParents(model.ParentId).Select(p => p.Name));
            ViewData["rootId"] = organize.GetRootId();
            ViewData["isAddDept"] = isAdd ? "1" : "0";
            return View(model);
        }

        /// <summary>
        /// 保存组织（表单没有的字段如WorkRole保持不变）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/system/organize/index")]
        public string Save()
        {
            var organize = new Business.Organize();
            var isAdd = "1".Equals(Request.Querys("isadddept"));
            // When adding, the id query value is the parent and a fresh Id is created here. It is
            // independent of the Id that Body showed.
            var model = isAdd ? new Model.Organize { Id = GuidExtensions.NewGuid(), ParentId = Request.Querys("id").ToGuid() } : organize.Get(Request.Querys("id").ToGuid());
            if (model == null || Request.Forms("name").IsNullOrWhiteSpace())
            {
                return "名称不能为空或组织不存在!";
            }
            // A snapshot taken before any field changes, so the update log can record both old and
            // new values.
            var old = model.ToString();
            model.Name = Request.Forms("name").Trim();
            // Type falls back to 2 and Status to 0 when the form value is missing or not numeric.
            // Properties not assigned here keep their loaded values.
            model.Type = Request.Forms("Type").ToInt(2);
            model.Status = Request.Forms("Status").ToInt(0);
            model.Leader = Request.Forms("Leader");
            model.ChargeLeader = Request.Forms("ChargeLeader");
            model.Note = Request.Forms("note");
            if (isAdd)
            {
                // The new organization's Sort is set to GetMaxSort of its parent.
                model.Sort = organize.GetMaxSort(model.ParentId);
                organize.Add(model);
                Business.Log.Add("添加了组织架构-" + model.Name, model.ToString());
            }
            else
            {
                organize.Update(model);
                Business.Log.Add("修改了组织架构-" + model.Name, "", Business.Log.Type.系统日志, old, model.ToString());
            }
            return "保存成功!";
        }

        /// <summary>
        /// 删除组织及其下级组织和人员
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/system/organize/index")]
        public string Delete()
        {
            var id = Request.Querys("id").ToGuid();
            // Delete returns how many organizations it removed, and that count is both logged and
            // reported.
            var count = new Business.Organize().Delete(id);
            Business.Log.Add("删除了组织架构-" + id.ToString(), count.ToString());
            return "共删除了" + count.ToString() + "个组织，删除成功!";
        }

        /// <summary>
        /// 移动组织到toOrgId下
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/system/organize/index")]
        public string DeptMove()
        {
            var organize = new Business.Organize();
            var model = organize.Get(Request.Querys("id").ToGuid());
            var to = organize.Get(Request.Forms("toOrgId").ToGuid());
            // Refuses when either organization is missing, when the root is being moved, or when
            // the target is the organization itself.
            if (model == null || to == null || model.Id == organize.GetRootId() || model.Id == to.Id)
            {
                return "要移动的组织或移动到的组织错误!";
            }
            model.ParentId = to.Id;
            // Sort is recomputed under the new parent, so the moved organization takes that
            // parent's GetMaxSort value.
            model.Sort = organize.GetMaxSort(to.Id);
            organize.Update(model);
            Business.Log.Add("移动了组织架构-" + model.Name + "到" + to.Name, model.Id.ToString() + " - " + to.Id.ToString());
            return "移动成功!";
        }

        /// <summary>
        /// 人员编辑页（id为人员或兼职关系；isadduser=1时id为组织，添加人员）
        /// </summary>
        [ApiValidate(Url = "/system/organize/index")]
        public IActionResult Users()
        {
            var userBll = new Business.User();
            var id = Request.Querys("id").ToGuid();
            var isAdd = "1".Equals(Request.Querys("isadduser"));
            // When adding, id is the target organization and becomes parentId. Otherwise GetUser
            // resolves both the user and the organization.
            var (model, parentId) = isAdd ? (new Model.User { Id = GuidExtensions.NewGuid() }, id) : GetUser(id);
            if (model == null)
            {
                return Content("未找到该人员!");
            }
            ViewData["isAddUser"] = isAdd ? "1" : "0";
            // The organization and work-group displays are loaded only for an existing user,
            // because a new one has neither yet.
            ViewData["organizes"] = isAdd ? string.Empty : userBll.GetOrganizesShowHtml(model.Id, true, true);
            ViewData["workgroups"] = isAdd ? string.Empty : userBll.GetWorkGroupsName(model.Id);
            ViewData["parentId"] = parentId;
            ViewData["queryString"] = Request.QueryString.Value;
            ViewData["returnUrl"] = Request.Path + Request.QueryString;
            ViewData["refreshId"] = parentId;
            ViewData["prevUrl"] = Request.Querys("prevurl");
            return View(model);
        }

        /// <summary>
        /// 检查帐号是否可用：可用返回1，否则为提示
        /// </summary>
        [ApiValidate]
        public string CheckAccount()
        {
            // The value is read from the form first and then from the query string. The id query
            // value is passed as the user to exclude, so a user's own current account counts as
            // free.
            var account = Request.Forms("value").IsNullOrWhiteSpace() ? Request.Querys("value") : Request.Forms("value");
            // Empty values are rejected first. A true result from CheckAccount means the account
            // is taken, so "1" is returned only when it is free.
            return account.IsNullOrWhiteSpace() ? "帐号不能为空!" : new Business.User().CheckAccount(account, Request.Querys("id").ToGuid()) ? "帐号已被使用!" : "1";
        }

        /// <summary>
        /// 由姓名得到未被使用的拼音帐号
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/system/organize/index")]
        public string GetAccountByName()
        {
            // The name is converted with ToPinYing. While the candidate is taken, a counter is
            // appended: if base A is used, A1 is tried, then A2, and so on until CheckAccount
            // returns false.
            var initAccount = Request.Forms("name").ToPinYing();
            var account = initAccount;
            var userBll = new Business.User();
            for (var n = 1; userBll.CheckAccount(account); n++)
            {
                account = initAccount + n.ToString();
            }
            return account;
        }

        /// <summary>
        /// 保存人员（isadduser=1时添加到id组织）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/system/organize/index")]
        public string SaveUser()
        {
            var userBll = new Business.User();
            var isAdd = "1".Equals(Request.Querys("isadduser"));
            var id = Request.Querys("id").ToGuid();
            var relation = new Business.OrganizeUser().Get(id);
            // When adding, id is the target organization. When editing, id may be a relation id or
            // a user id.
            var model = isAdd ? new Model.User { Id = GuidExtensions.NewGuid() } : userBll.Get(relation?.UserId ?? id);
            var account = Request.Forms("Account").Trim();
            if (model == null || Request.Forms("Name").IsNullOrWhiteSpace() || account.IsNullOrWhiteSpace())
            {
                return "姓名和帐号不能为空!";
            }
            // The check excludes this user's own id, so saving a user again with an unchanged
            // account passes.
            if (userBll.CheckAccount(account, model.Id))
            {
                return "帐号已被使用!";
            }
            // A snapshot taken before the edits, used as the old value in the update log.
            var old = model.ToString();
            model.Name = Request.Forms("Name").Trim();
            model.Account = account;
            model.Sex = Request.Forms("Sex").ToInt(0);
            model.Status = Request.Forms("Status").ToInt(0);
            model.HeadImg = Request.Forms("headImg");
            model.Mobile = Request.Forms("Mobile");
            model.Tel = Request.Forms("Tel");
            model.WeiXin = Request.Forms("WeiXin");
            model.Email = Request.Forms("Email");
            model.Fax = Request.Forms("Fax");
            model.QQ = Request.Forms("QQ");
            model.OtherTel = Request.Forms("OtherTel");
            model.Note = Request.Forms("Note");
            if (isAdd)
            {
                // A new user gets the password from GetInitPassword. The user is added together
                // with a main relation (IsMain 1) to the id organization, at that organization's
                // GetMaxSort value.
                model.Password = userBll.GetInitPassword(model.Id);
                userBll.Add(model, new Model.OrganizeUser { Id = GuidExtensions.NewGuid(), IsMain = 1, OrganizeId = id, UserId = model.Id, Sort = new Business.OrganizeUser().GetMaxSort(id) });
                Business.Log.Add("添加了人员-" + model.Name, model.ToString());
            }
            else
            {
                userBll.Update(model);
                Business.Log.Add("修改了人员-" + model.Name, "", Business.Log.Type.系统日志, old, model.ToString());
            }
            return "保存成功!";
        }

        [HttpPost]
        [ApiValidate(Url = "/system/organize/index")]
        public string DeleteUser()
        {
            var userBll = new Business.User();
            var id = Request.Querys("id").ToGuid();
            // Accepts a relation id or a user id. Either way, the user record itself is deleted by
            // its own Id.
            var model = userBll.Get(new Business.OrganizeUser().Get(id)?.UserId ?? id);
            if (model == null)
            {
                return "未找到该人员!";
            }
            userBll.Delete(model.Id);
            Business.Log.Add("删除了人员-" + model.Name, model.ToString());
            return "删除成功!";
        }

        [HttpPost]
        [ApiValidate(Url = "/system/organize/index")]
        public string InitUserPassword()
        {
            var id = Request.Querys("id").ToGuid();
            // Accepts a relation id or a user id. The reply repeats Config.InitUserPassword so the
            // operator can see the new password.
            new Business.User().InitUserPassword(new Business.OrganizeUser().Get(id)?.UserId ?? id);
            return "密码已初始化为：" + Config.InitUserPassword;
        }

        /// <summary>
        /// 调动人员到toOrgId（isjz=1为兼任）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/system/organize/index")]
        public string MoveUser()
        {
            var id = Request.Querys("id").ToGuid();
            var ouBll = new Business.OrganizeUser();
            var user = new Business.User().Get(ouBll.Get(id)?.UserId ?? id);
            var to = new Business.Organize().Get(Request.Forms("toOrgId").ToGuid());
            if (user == null || to == null)
            {
                return "要调动的人员或调往的组织错误!";
            }
            // With isjz=1, a secondary relation (IsMain 0) is added and existing relations stay.
            // Otherwise the user's main relation is moved.
            if ("1".Equals(Request.Forms("isjz")))
            {
                ouBll.Add(new Model.OrganizeUser { Id = GuidExtensions.NewGuid(), IsMain = 0, OrganizeId = to.Id, UserId = user.Id, Sort = ouBll.GetMaxSort(to.Id) });
            }
            else
            {
                // The existing main relation is reused; only its OrganizeId and Sort change before
                // it is updated.
                var main = ouBll.GetMainByUserId(user.Id);
                main.OrganizeId = to.Id;
                main.Sort = ouBll.GetMaxSort(to.Id);
                ouBll.Update(new[] { main });
            }
            Business.Log.Add("调动了人员-" + user.Name + ("1".Equals(Request.Forms("isjz")) ? "-兼任" : ""), "调往：" + to.ToString());
            return "调动成功!";
        }

        public IActionResult Empty()
        {
            return View();
        }

        /// <summary>
        /// 选择器的树：showtype 0组织（同接口GetTreeJson），1工作组（同接口GetWorkGroupTreeJson），返回节点数组；
        /// 有searchword时为查询结果（同接口SearchOrganize）
        /// </summary>
        [ApiValidate]
        public ContentResult Tree1()
        {
            // The API controller shares this request's ControllerContext, so its Request reads the
            // same query string and, on the search path, the form built below.
            var api = new ApiOrganizeController(localizer) { ControllerContext = ControllerContext };
            if (Request.Querys("searchword").IsNotNullOrWhiteSpace())
            {
                // SearchOrganize reads form fields, so the query values are copied into a
                // replacement form (key, showType, root, and showUser fixed to "1") before the
                // call.
                Request.ContentType = "application/x-www-form-urlencoded";
                Request.Form = new FormCollection(new Dictionary<string, StringValues> { { "key", Request.Querys("searchword") }, { "showType", Request.Querys("showtype") }, { "showUser", "1" }, { "root", Request.Querys("rootid") } });
                // Only the "data" member of the API's JSON reply is returned, with an
                // application/json content type.
                return Content(JObject.Parse(api.SearchOrganize())["data"].ToString(), "application/json");
            }
            // A showtype of 1 selects the work-group tree. Any other value, including none,
            // selects the organization tree.
            return Content(JObject.Parse("1".Equals(Request.Querys("showtype")) ? api.GetWorkGroupTreeJson() : api.GetTreeJson())["data"].ToString(), "application/json");
        }

        /// <summary>
        /// 选择器的树的下级节点（parentid）
        /// </summary>
        [ApiValidate]
        public ContentResult TreeRefresh()
        {
            var api = new ApiOrganizeController(localizer) { ControllerContext = ControllerContext };
            // Uses the same showtype switch, here for the child nodes of the parentid the API
            // reads from the query.
            return Content(JObject.Parse("1".Equals(Request.Querys("showtype")) ? api.GetWorkGroupTreeChildsJson() : api.GetTreeChildsJson())["data"].ToString(), "application/json");
        }
    }
}
