/*
 * Builds the online-user page and lets an operator force selected sessions offline. Index turns
 * the list from Business.OnlineUser into a JSON array for the view. Clear parses the posted ids
 * back into a user id and a login type, so it relies on the "UserId_LoginType" id format that
 * Index produces.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 在线人员页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class OnlineUserController : Controller
    {
        [ApiValidate(Url = "/system/organize/onlineuser")]
        public IActionResult Index()
        {
            // Drops entries whose IsLoginout is 1 and puts the most recent activity first. The id
            // joins user and login type, so one user logged in by two login types gets two rows
            // with different ids.
            var rows = new JArray(Business.OnlineUser.GetOnlineUsers().Where(p => p.IsLoginout != 1).OrderByDescending(p => p.LastTime).Select(p => new JObject
            {
                { "id", p.UserId.ToString() + "_" + p.LoginType.ToString() },
                { "Name", p.UserName },
                { "Organize", p.UserOrganize },
                { "LoginTime", p.LoginTime.ToDateTimeString() },
                { "LastTime", p.LastTime.ToDateTimeString() },
                { "LastUrl", p.LastUrl },
                { "IP", p.IP },
                { "Agent", p.BrowseAgent }
            }));
            ViewData["json"] = rows.ToString();
            ViewData["appId"] = Request.Querys("appid");
            ViewData["tabId"] = Request.Querys("tabid");
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 将所选人员强制离线，ids为"人员ID_登录类型"列表
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ApiValidate(Url = "/system/organize/onlineuser")]
        public string Clear()
        {
            // Empty pieces, such as one left by a trailing comma, are dropped. An id without "_"
            // is marked with login type 0: "abc_2" gives type 2, and "abc" gives type 0.
            foreach (var id in Request.Forms("ids").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                var splits = id.Split('_');
                Business.OnlineUser.MarkUserLogout(splits[0].ToGuid(), splits.Length > 1 ? splits[1].ToInt(0) : 0);
            }
            // One log entry holds the whole raw id list, written after every id is processed.
            Business.Log.Add("强制人员离线", Request.Forms("ids"));
            return "已将所选用户强制离线!";
        }
    }
}
