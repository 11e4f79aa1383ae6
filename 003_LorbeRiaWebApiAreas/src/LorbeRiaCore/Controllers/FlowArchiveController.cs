/*
 * Shows archived flow records: a page with a flow dropdown, and a paged jqGrid query. Query
 * filters by flow, step name, title and date range. Each row carries a link that passes the
 * record's flow, step, task and instance ids to the page's show function.
 */
using System.Data;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 流程归档页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class FlowArchiveController : Controller
    {
        [ApiValidate(Url = "/flow/archive/index")]
        public IActionResult Index()
        {
            var flow = new Business.Flow();
            // Each flow becomes an option whose text is the HTML-encoded flow name and whose value
            // is its id.
            ViewData["flowOptions"] = string.Concat(flow.GetAll().Select(p => "<option value=\"" + p.Id + "\">" + System.Net.WebUtility.HtmlEncode(p.Name) + "</option>"));
            ViewData["appId"] = Request.Querys("appid");
            ViewData["tabId"] = Request.Querys("tabid");
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 归档列表
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/flow/archive/index")]
        public string Query()
        {
            // pagesize falls back to rows and then 15; pagenumber falls back to page and then 1.
            var size = Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(15));
            var number = Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
            var sidx = Request.Forms("sidx");
            // sidx must be a single word, and only "asc" in any case gives ASC. sidx "Title" with
            // an empty sord gives "Title DESC"; anything else gives "WriteTime DESC".
            var order = System.Text.RegularExpressions.Regex.IsMatch(sidx, @"^\w+$") ? sidx + ("asc".EqualsIgnoreCase(Request.Forms("sord")) ? " ASC" : " DESC") : "WriteTime DESC";
            var dt = new Business.FlowArchive().GetPagerData(out int total, size, number, Request.Forms("FlowID"), Request.Forms("stepName"), Request.Forms("flowTitle"), Request.Forms("Date1"), Request.Forms("Date2"), order);
            var rows = new JArray(dt.Rows.Cast<DataRow>().Select(dr => new JObject
            {
                { "id", dr["Id"].ToString() },
                { "Title", dr["Title"].ToString() },
                { "FlowName", dr["FlowName"].ToString() },
                { "StepName", dr["StepName"].ToString() },
                { "WriteTime", dr["WriteTime"].ToString().ToDateTime().ToShortDateTimeString() },
                { "UserName", dr["UserName"].ToString() },
                { "Opation", "<a href=\"javascript:void(0);\" onclick=\"show('" + dr["Id"] + "','" + dr["FlowId"] + "','" + dr["StepId"] + "','" + dr["TaskId"] + "','','" + dr["InstanceId"] + "');return false;\">查看</a>" }
            }));
            // The total from GetPagerData is passed with size and number so the grid can page.
            return LorbeRiaCommon.Tools.GetJqGridJsonString(total, size, number, rows);
        }
    }
}
