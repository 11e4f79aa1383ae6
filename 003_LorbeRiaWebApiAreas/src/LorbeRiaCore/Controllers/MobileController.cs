/*
 * Serves the mobile task pages. Three actions render plain views, and POST endpoints under
 * LorbeRiaCore/Api/Mobile return JSON for the current user's waiting tasks, completed tasks and
 * startable flows. Task lists are paged at a fixed 10 rows and serialized column by column in
 * Page.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using Current = LorbeRia.WebApi.LorbeRiaCommon.Current;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 手机页面：待办、已办、发起流程，及其数据（../Api/Mobile/...）
    /// </summary>
    [Area("LorbeRiaCore")]
    public class MobileController : Controller
    {
        /// <summary>
        /// Both task lists use this fixed page size, so clients only choose the page number.
        /// </summary>
        private const int PageSize = 10;

        [ApiValidate]
        public IActionResult WaitTask()
        {
            return View();
        }

        [ApiValidate]
        public IActionResult CompletedTask()
        {
            return View();
        }

        [ApiValidate]
        public IActionResult StartFlow()
        {
            return View();
        }

        /// <summary>
        /// The attribute route gives this action a fixed API path.
        /// </summary>
        [HttpPost("LorbeRiaCore/Api/Mobile/QueryWaitTask")]
        [ApiValidate]
        public string QueryWaitTask()
        {
            // The title is the only filter taken from the form; the other filters are passed as
            // empty strings.
            var number = Request.Forms("pagenumber").ToInt(1);
            return Page(new Business.FlowTask().GetWaitTask(PageSize, number, Current.GetUserId(Request), string.Empty, Request.Forms("title"), string.Empty, string.Empty, "ReceiveTime DESC", out int total), total, number);
        }

        [HttpPost("LorbeRiaCore/Api/Mobile/QueryCompletedTask")]
        [ApiValidate]
        public string QueryCompletedTask()
        {
            var number = Request.Forms("pagenumber").ToInt(1);
            return Page(new Business.FlowTask().GetCompletedTask(PageSize, number, Current.GetUserId(Request), string.Empty, Request.Forms("title"), string.Empty, string.Empty, "CompletedTime1 DESC", out int total), total, number);
        }

        /// <summary>
        /// 可发起的流程，按分类：[{type, flows:[{id, name, ico, bgcolor}]}]
        /// </summary>
        [HttpPost("LorbeRiaCore/Api/Mobile/QueryStatrFlow")]
        [ApiValidate]
        public string QueryStatrFlow()
        {
            var dictionary = new Business.Dictionary();
            var flows = new Business.Flow().GetStartFlows(Current.GetUserId(Request));
            // Flows are grouped by Type, and each group is titled through the dictionary in the
            // current language. Within a group, flows are sorted by name and get a default icon
            // when none is set.
            return new JArray(flows.GroupBy(p => p.Type).Select(g => new JObject
            {
                { "type", dictionary.GetTitle(g.Key, LorbeRia.Utility.Tools.GetCurrentLanguage()) },
                { "flows", new JArray(g.OrderBy(p => p.Name).Select(p => new JObject { { "id", p.Id }, { "name", p.Name }, { "ico", p.Ico.IsNullOrWhiteSpace() ? "fa-pencil-square-o" : p.Ico }, { "bgcolor", p.Color } })) }
            })).ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// 一页任务：{total, hasnext, data:[任务行]}
        /// </summary>
        private static string Page(DataTable dt, int total, int number)
        {
            // Every column of the table becomes a JSON property; DateTime values get the short
            // date-time format and all other values their string form.
            var data = new JArray(dt.Rows.Cast<DataRow>().Select(dr => new JObject(dt.Columns.Cast<DataColumn>().Select(c => new JProperty(c.ColumnName, dr[c] is DateTime time ? time.ToShortDateTimeString() : dr[c].ToString())))));
            // hasnext is 1 while pages remain. For 25 tasks, page 2 gives 20 < 25, so 1, and page
            // 3 gives 30 < 25, which is false, so 0.
            return new JObject { { "total", total }, { "hasnext", number * PageSize < total ? 1 : 0 }, { "data", data } }.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
