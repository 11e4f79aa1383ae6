/*
 * Action filter that decides, before an API action runs, whether the caller's login may proceed.
 * It reads the user id, unique id and login type from the request. When the call is refused, it
 * sets context.Result to a JSON string carrying a redirect, login-required, permission or
 * multi-device code, and the action is skipped. A known user missing from the online-user cache is
 * added to it, and a cached user flagged as logged out is removed. The Url and ButtonUrl set on
 * the attribute are then checked against menu and button grants by CheckUrl and CheckButtonUrl.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Primitives;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Model;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using System;
using System.Linq;
using System.Web;


namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 身份验证特性
    /// </summary>
    public class ApiValidateAttribute : Attribute, IActionFilter
    {
        /// <summary>
        /// When false, OnActionExecuting returns at once and none of the checks below run, so an
        /// action can opt out of validation.
        /// </summary>
        public bool Valid { get; set; } = true;

        /// <summary>
        /// App library address the action belongs to; left empty, the menu check passes, and any
        /// query string is dropped before the lookup.
        /// </summary>
        public string Url { get; set; } = string.Empty;

        /// <summary>
        /// Button address the action needs; left empty, the button check passes.
        /// </summary>
        public string ButtonUrl { get; set; } = string.Empty;

        public void OnActionExecuted(ActionExecutedContext context) { }

        /// <summary>
        /// 在Action执行之前执行
        /// </summary>
        /// <param name="context"></param>
        public void OnActionExecuting(ActionExecutingContext context)
        {
            if (!Valid) return;
            // Passes no explicit token, unlike the open API filter, which passes the token it
            // reads from the request body.
            var (userId, logoutTime, uniqueId, loginType) = Current.GetLoginInfo(context.HttpContext.Request, "");
            LorbeRia.Model.OnlineUser onlineUserModel;
            //如果是企微浏览器，且无Cookie登记，且启用了企微登录则跳转到企微登录
            if (userId.IsEmptyGuid() && loginType != 7 && Config.EnterpriseWeChatIsUse && LorbeRia.Utility.Tools.IsMobileVue(context.HttpContext))
            {
                var appIdUrl = Business.EnterpriseWeChat.Login.GetEnterpriseWeChatAuthorizeUrl(context.HttpContext);
                // The authorize URL goes back inside the JSON body under RedirectUrl rather than
                // as an HTTP redirect, so the client has to navigate itself.
                context.Result = new ContentResult() { Content = LorbeRiaCommon.Tools.GetReturnJsonString(LorbeRiaWebApiCode.RedirectUrl, appIdUrl) };
                return;
            }
            else if (userId.IsEmptyGuid() || (loginType == 7 && Url.IsNotNullOrWhiteSpace()))//无有效登录授权信息
            {
                // Type 6 logins come from TokenController.GetIframeToken; such callers get the
                // outmsg page address instead of a login prompt.
                if (loginType == 6)
                {
                    context.Result = new ContentResult() { Content = LorbeRiaCommon.Tools.GetReturnJsonString(LorbeRiaWebApiCode.RedirectUrl, "/?loadurl=outmsg") };
                    return;
                }
                else
                {
                    // Tries to extend the login behind uniqueId; a non-empty result is returned
                    // under NoPlugInFormat, an empty one under RequireLogin.
                    var token = LorbeRia.Business.User.DelayLoginToken(uniqueId);
                    var content = token.IsNullOrWhiteSpace()
                        ? LorbeRiaCommon.Tools.GetReturnJsonString(LorbeRiaWebApiCode.RequireLogin, "") :
                        LorbeRiaCommon.Tools.GetReturnJsonString(LorbeRiaWebApiCode.NoPlugInFormat, token);
                    context.Result = new ContentResult() { Content = content };
                    return;
                }
            }
            else if ((onlineUserModel = LorbeRia.Business.OnlineUser.GetUser(userId, loginType)) == null)//如果在线用户缓存为空，添加在线用户
            {
                // The cache is queried by user id together with login type; on a miss, the entry
                // is rebuilt from the user's name and organisation display text.
                var userName = new LorbeRia.Business.User().GetName(userId);
                var organizeName = new LorbeRia.Business.User().GetOrganizeMainShowHtml(userId, false);
                onlineUserModel = new LorbeRia.Model.OnlineUser()
                {
                    BrowseAgent = LorbeRia.Utility.Tools.GetBrowseAgent(),
                    IP = LorbeRia.Utility.Tools.GetIP(context.HttpContext),
                    LoginTime = DateExtensions.Now,
                    LoginType = loginType,
                    UniqueId = uniqueId,
                    UserId = userId,
                    UserName = userName,
                    UserOrganize = organizeName
                };
                // onlineUserModel now holds this request's uniqueId, so the single-login check
                // below cannot report a conflict on the request that created the entry.
                LorbeRia.Business.OnlineUser.AddUser(onlineUserModel);
            }
            else if (onlineUserModel.IsLoginout == 1)
            {
                // Removing the entry means the next request with this login misses the cache, gets
                // a fresh entry and is no longer refused here.
                LorbeRia.Business.OnlineUser.RemoveUser(userId, loginType);
                context.Result = new ContentResult() { Content = LorbeRiaCommon.Tools.GetReturnJsonString(LorbeRiaWebApiCode.RequireLogin, "") };
                return;
            }
            // Logins of type 1 skip the menu, button and single-login checks entirely.
            if (loginType == 1) return;
            if (loginType == 6)
            {
                // The right-hand side is always true at this point, so this sets the shared Config
                // flag for every later reader, not only for this request.
                Config.IsIntegrateIframe = loginType == 6;
                // For iframe tokens the unique id is the third-party system code, handed to the
                // action as a systemcode header.
                context.HttpContext.Request.Headers.Add("systemcode", uniqueId);
                return;
            }
            //验证菜单权限
            if (!CheckUrl(Url, userId.ToString(), loginType))
                context.Result = new ContentResult() { Content = LorbeRiaCommon.Tools.GetReturnJsonString(LorbeRiaWebApiCode.NoPermission, "") };
            //验证按钮权限
            else if (!CheckButtonUrl(ButtonUrl, userId.ToString(), loginType))
                context.Result = new ContentResult() { Content = LorbeRiaCommon.Tools.GetReturnJsonString(LorbeRiaWebApiCode.NoPermission, "") };
            //验证是否开启单点登录，只对普通登录验证
            else if (Config.SingleLogin && loginType == 0 && onlineUserModel != null && !onlineUserModel.UniqueId.EqualsIgnoreCase(uniqueId))
            {
                // The body carries the IP stored on the cached entry, which belongs to the other
                // session holding this user's login.
                context.Result = new ContentResult() { Content = LorbeRiaCommon.Tools.GetReturnJsonString(LorbeRiaWebApiCode.MultiDeviceLogin, onlineUserModel.IP) };
            }
        }

        /// <summary>
        /// 检查权限
        /// </summary>
        /// <param name="url">验证的ＵＲＬ</param>
        /// <returns></returns>
        public bool CheckUrl(string url, string userId, int loginType)
        {
            // Returns true when the user holds any menu bound to the app library found at the
            // address. For example, "/flow/list?id=1" is looked up as "/flow/list"; a missing
            // library, no menus, or no menu-user row naming both a menu and the user gives false.
            if (url.IsNullOrWhiteSpace())
                return true;
            if (url.IsNotNullOrWhiteSpace() && loginType == 7)
                return false;
            var urlHandle = url.Contains('?') ? url.Split('?')[0] : url;
            var applibraryModel = new LorbeRia.Business.AppLibrary().GetByAddress(urlHandle);
            if (applibraryModel == null)
                return false;
            var menus = new LorbeRia.Business.Menu().GetByApplibraryId(applibraryModel.Id);
            if (!menus.Any())
                return false;
            // All menu-user rows are loaded once and searched in memory; Users matches by
            // case-insensitive containment of the user id string.
            var menuUsers = new LorbeRia.Business.MenuUser().GetAll();
            foreach (var menuModel in menus)
                if (menuUsers.Exists(p => p.MenuId == menuModel.Id && p.Users.ContainsIgnoreCase(userId)))
                    return true;
            return false;
        }

        /// <summary>
        /// Unlike CheckUrl, the address is trimmed but keeps any query string. Only the menu-user
        /// rows naming the user are kept, and any button id found in their Buttons field grants
        /// access. An address matching no buttons gives false.
        /// </summary>
        public bool CheckButtonUrl(string buttonUrl, string userId, int loginType)
        {
            if (buttonUrl.IsNullOrWhiteSpace()) return true;
            if (buttonUrl.IsNotNullOrWhiteSpace() && loginType == 7) return false;
            var buttonList = new LorbeRia.Business.AppLibraryButton().GetListByAddress(buttonUrl.Trim());
            var menuUserList = new LorbeRia.Business.MenuUser().GetAll().Where(p => p.Users.ContainsIgnoreCase(userId));
            foreach (var buttonModel in buttonList)
                if (menuUserList.Any(p => p.Buttons.ContainsIgnoreCase(buttonModel.Id.ToString())))
                    return true;
            return false;
        }
    }
}
