/*
 * Manages flow delegation records: the jqGrid list, the edit form, saving and deleting. IsOneSelf,
 * read from the query string, switches each action between the current user's own delegations and
 * any user's. In own mode Query lists only the current user's records, Save forces the delegating
 * user to the current user, and Delete ignores records owned by others. Otherwise the user id
 * comes from the posted "UserID"/"UserId" value after RemoveUserPrefix.
 */
using System;
using System.Data;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using Current = LorbeRia.WebApi.LorbeRiaCommon.Current;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 流程委托页面（isoneself=1为自己的委托，否则为所有委托）
    /// </summary>
    [Area("LorbeRiaCore")]
    public class FlowEntrustController : Controller
    {
        /// <summary>
        /// Read on every call from the query string, so POST actions depend on the posting URL
        /// still carrying isoneself=1.
        /// </summary>
        private bool IsOneSelf => "1".Equals(Request.Querys("isoneself"));

        [ApiValidate]
        public IActionResult Index()
        {
            ViewData["isOneSelf"] = IsOneSelf ? "1" : "0";
            ViewData["appId"] = Request.Querys("appid");
            ViewData["tabId"] = Request.Querys("tabid");
            ViewData["query"] = Request.QueryString.Value.TrimStart('?');
            return View();
        }

        /// <summary>
        /// 委托列表数据（jqGrid）
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string Query()
        {
            // Page size and number fall back through pagesize/rows and pagenumber/page to 15 and
            // 1.
            var size = Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(15));
            var number = Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
            // The newest delegations come first unless the grid sends a sort column.
            var order = Request.Forms("sidx").IsNullOrWhiteSpace() ? "WriteTime DESC" : Request.Forms("sidx") + " " + Request.Forms("sord");
            // In own mode the posted user filter is ignored and the current user's id is used
            // instead.
            var userId = IsOneSelf ? Current.GetUserId(Request).ToString() : Request.Forms("UserID").RemoveUserPrefix();
            var dt = new Business.FlowEntrust().GetPagerList(out var count, size, number, userId, Request.Forms("Date1"), Request.Forms("Date2"), order);
            var user = new Business.User();
            var flow = new Business.Flow();
            var now = DateExtensions.Now;
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                var start = dr["StartTime"].ToString().ToDateTime();
                var end = dr["EndTime"].ToString().ToDateTime();
                rows.Add(new JObject
                {
                    { "id", dr["Id"].ToString() },
                    { "UserID", user.GetName(dr["UserId"].ToString().ToGuid()) },
                    { "ToUserID", user.GetNames(dr["ToUserId"].ToString()) },
                    { "FlowID", dr["FlowId"].ToString().IsGuid(out var flowId) ? flow.GetName(flowId) : "所有流程" },
                    { "WriteTime", dr["WriteTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    { "StartTime", start.ToShortDateTimeString() },
                    { "EndTime", end.ToShortDateTimeString() },
                    { "Note", dr["Note"].ToString() },
                    { "Status", start > now ? "未开始" : end < now ? "已结束" : "委托中" },
                    { "Opation", "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"add('" + dr["Id"].ToString() + "');return false;\">编辑</a>" }
                });
            }
            return new JObject
            {
                { "userdata", new JObject { { "total", count }, { "pagesize", size }, { "pagenumber", number } } },
                { "rows", rows }
            }.ToString(Formatting.None);
        }

        [ApiValidate]
        public IActionResult Edit()
        {
            // A missing or unknown entrustid opens an add form, prefilled with the current user
            // and the current time as start and write time.
            var entrust = new Business.FlowEntrust().Get(Request.Querys("entrustid").ToGuid());
            var isAdd = entrust == null;
            entrust ??= new Model.FlowEntrust { UserId = Current.GetUserId(Request), StartTime = DateExtensions.Now, WriteTime = DateExtensions.Now };
            // Only flows with Status 1 are offered, sorted by name; the delegation's flow is
            // preselected and names are HTML-encoded.
            var options = new Business.Flow().GetAll().Where(p => p.Status == 1).OrderBy(p => p.Name)
                .Select(p => "<option value=\"" + p.Id.ToString() + "\"" + (p.Id == entrust.FlowId ? " selected=\"selected\"" : "") + ">" + System.Net.WebUtility.HtmlEncode(p.Name) + "</option>");
            ViewData["flowOptions"] = string.Concat(options);
            ViewData["isOneSelf"] = IsOneSelf ? "1" : "0";
            ViewData["isAdd"] = isAdd;
            ViewData["queryString"] = Request.QueryString.Value;
            ViewData["pageSize"] = Request.Querys("pagesize");
            ViewData["pageNumber"] = Request.Querys("pagenumber");
            return View(entrust);
        }

        /// <summary>
        /// 保存委托，需有被委托人和起止时间
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string Save()
        {
            // The delegate and both times are required; a time that does not parse as a date fails
            // the check the same way as an empty one.
            if (Request.Forms("ToUserId").IsNullOrWhiteSpace() || !Request.Forms("StartTime").IsDateTime(out var start) || !Request.Forms("EndTime").IsDateTime(out var end))
            {
                return "被委托人和起止时间不能为空!";
            }
            var flowEntrust = new Business.FlowEntrust();
            var entrust = flowEntrust.Get(Request.Forms("id").ToGuid());
            var isAdd = entrust == null;
            // An id that finds no record is treated as an add with a new GUID.
            entrust ??= new Model.FlowEntrust { Id = GuidExtensions.NewGuid() };
            entrust.UserId = IsOneSelf ? Current.GetUserId(Request) : Request.Forms("UserId").RemoveUserPrefix().ToGuid();
            entrust.ToUserId = Request.Forms("ToUserId");
            entrust.StartTime = start;
            entrust.EndTime = end;
            // An empty or invalid flowId stores null, which Query shows as all flows.
            entrust.FlowId = Request.Forms("flowId").IsGuid(out var flowId) ? flowId : (Guid?)null;
            // A blank note is stored as null rather than as whitespace.
            entrust.Note = Request.Forms("Note").IsNullOrWhiteSpace() ? null : Request.Forms("Note");
            // WriteTime is reset on every save, so edits move a record up the default WriteTime
            // DESC order.
            entrust.WriteTime = DateExtensions.Now;
            if (isAdd)
            {
                flowEntrust.Add(entrust);
            }
            else
            {
                flowEntrust.Update(entrust);
            }
            Business.Log.Add((isAdd ? "添加了" : "修改了") + "委托", entrust.ToString());
            return "保存成功!";
        }

        [HttpPost]
        [ApiValidate]
        public string Delete()
        {
            var userId = Current.GetUserId(Request);
            var flowEntrust = new Business.FlowEntrust();
            // Invalid ids and missing records are dropped; in own mode, records of other users are
            // dropped as well, and the reply counts only what remains.
            var list = Request.Forms("ids").Split(',').Where(p => p.IsGuid()).Select(p => flowEntrust.Get(p.ToGuid()))
                .Where(p => p != null && (!IsOneSelf || p.UserId == userId)).ToArray();
            flowEntrust.Delete(list);
            Business.Log.Add("删除了委托", list.Serialize());
            return "已删除" + list.Length.ToString() + "条委托!";
        }
    }
}
