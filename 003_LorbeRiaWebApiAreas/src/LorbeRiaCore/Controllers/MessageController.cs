/*
 * Lists and shows the messages sent by the current user. SendList renders the page, and
 * QuerySendList returns the user's sent messages as jqGrid JSON. SendShow displays one message,
 * and QuerySendRead lists each recipient with their read state. The read list takes its messageid
 * from the query string, so the grid must post to a URL that carries it. Tools.GetJqGridJsonString
 * builds the grid output from the row array, the count and the paging values.
 */
using System;
using System.Data;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 已发送消息页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class MessageController : Controller
    {
        [ApiValidate]
        public IActionResult SendList()
        {
            // A missing query string becomes "?", so the view can append parameters after it
            // either way.
            ViewData["queryString"] = Request.QueryString.HasValue ? Request.QueryString.Value : "?";
            ViewData["tabId"] = Request.Querys("tabid");
            return View();
        }

        /// <summary>
        /// 我发送的消息（jqGrid）
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ApiValidate]
        public string QuerySendList()
        {
            var size = Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(15));
            var number = Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
            // The default order is newest first; a posted sort column is used together with sord.
            var order = Request.Forms("sidx").IsNullOrWhiteSpace() ? "SendTime DESC" : Request.Forms("sidx") + " " + Request.Forms("sord");
            var messageBll = new Business.Message();
            var dt = messageBll.GetSendList(out int count, size, number, Current.GetUserId(Request).ToString(), Request.Forms("Contents"),
                Request.Forms("Date1"), Request.Forms("Date2"), "0", order);
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                rows.Add(new JObject
                {
                    { "id", dr["Id"].ToString() },
                    { "Contents", dr["Contents"].ToString().RemoveHTML() },
                    { "SenderName", dr["SenderName"].ToString() },
                    { "SendTime", dr["SendTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    { "SendType", messageBll.GetSendTypeString(dr["SendType"].ToString()) },
                    { "Files", dr["Files"].ToString() },
                    { "Opation", "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"show('" + dr["Id"].ToString() + "');return false;\">查看</a>" }
                });
            }
            return Tools.GetJqGridJsonString(count, size, number, rows);
        }

        [ApiValidate]
        public IActionResult SendShow()
        {
            var message = new Business.Message().Get(Request.Querys("messageid").ToGuid());
            if (message == null)
            {
                // An unknown or unparsable messageid gets a plain text reply.
                return Content("未找到该消息!");
            }
            ViewData["showreadlist"] = Request.Querys("showreadlist");
            ViewData["queryString"] = Request.QueryString.Value;
            return View(message);
        }

        /// <summary>
        /// 消息的接收人阅读情况（jqGrid）
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string QuerySendRead()
        {
            // This grid pages 10 rows by default, unlike the other lists, which use 15.
            var size = Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(10));
            var number = Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
            // The default order is by IsRead, then ReadTime.
            var order = Request.Forms("sidx").IsNullOrWhiteSpace() ? "IsRead, ReadTime" : Request.Forms("sidx") + " " + Request.Forms("sord");
            var dt = new Business.MessageUser().GetReadUserList(out int count, size, number, Request.Querys("messageid"), order);
            var userBll = new Business.User();
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                // The user id is parsed once and used for the row id, the name and the
                // organization HTML.
                var userId = dr["UserId"].ToString().ToGuid();
                rows.Add(new JObject
                {
                    { "id", userId.ToString() },
                    { "UserId", userBll.GetName(userId) },
                    { "Organize", userBll.GetOrganizeMainShowHtml(userId, true) },
                    { "IsRead", "1".Equals(dr["IsRead"].ToString()) ? "已读" : "<span style=\"color:red;\">未读</span>" },
                    { "ReadTime", dr["ReadTime"].ToString().IsDateTime(out DateTime readTime) ? readTime.ToShortDateTimeString() : string.Empty }
                });
            }
            return Tools.GetJqGridJsonString(count, size, number, rows);
        }
    }
}
