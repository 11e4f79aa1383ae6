/*
 * Shows the system log. Index builds the filter page, Query returns one page of entries as jqGrid
 * JSON, and Detail displays one entry. All three share the ApiValidate URL of the log page.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 系统日志页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class LogController : Controller
    {
        [ApiValidate(Url = "/system/log/index")]
        public IActionResult Index()
        {
            // The filter gets one option per name of Business.Log.Type, with the name as both
            // value and text.
            ViewData["typeOptions"] = string.Concat(Enum.GetNames(typeof(Business.Log.Type)).Select(p => "<option value=\"" + p + "\">" + p + "</option>"));
            ViewData["appId"] = Request.Querys("appid");
            ViewData["tabId"] = Request.Querys("tabid");
            return View();
        }

        /// <summary>
        /// 列表数据（jqGrid）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/system/log/index")]
        public string Query()
        {
            var size = Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(15));
            var number = Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
            // Without a sort column the newest entries come first; otherwise the posted column and
            // direction are joined, for example "Title asc".
            var order = Request.Forms("sidx").IsNullOrWhiteSpace() ? "WriteTime DESC" : Request.Forms("sidx") + " " + Request.Forms("sord");
            var dt = new Business.Log().GetPagerList(out int count, size, number, Request.Forms("Title"), Request.Forms("Type"),
                Request.Forms("UserID").RemoveUserPrefix(), Request.Forms("Date1"), Request.Forms("Date2"), order);
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                rows.Add(new JObject
                {
                    { "id", dr["Id"].ToString() },
                    { "Title", dr["Title"].ToString() },
                    { "Type", dr["Type"].ToString() },
                    { "WriteTime", dr["WriteTime"].ToString().ToDateTime().ToDateTimeString() },
                    { "UserName", dr["UserName"].ToString() },
                    { "IPAddress", dr["IPAddress"].ToString() },
                    { "Opation", "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"detail('" + dr["Id"].ToString() + "');return false;\">查看</a>" }
                });
            }
            return new JObject
            {
                { "userdata", new JObject { { "total", count }, { "pagesize", size }, { "pagenumber", number } } },
                { "rows", rows }
            }.ToString(Newtonsoft.Json.Formatting.None);
        }

        [ApiValidate(Url = "/system/log/index")]
        public IActionResult Detail()
        {
            // The logid is converted with ToGuid, and an entry that cannot be found gets a plain
            // text reply instead of the view.
            var log = new Business.Log().Get(Request.Querys("logid").ToGuid());
            return log == null ? Content("未找到该条日志数据!") : View(log);
        }
    }
}
