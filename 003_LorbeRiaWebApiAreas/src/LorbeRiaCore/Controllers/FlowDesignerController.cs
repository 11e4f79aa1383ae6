/*
 * Serves the flow-management pages. Tree, List and ListDelete copy query-string values into
 * ViewData for their views. Query and QueryDelete share GetGridJson to return jqGrid JSON of flows
 * filtered by status. UnInstall either marks flows deleted or removes them with their app-library
 * entry and tasks, and Reply sets a flow's status back to 0. Export and ImportSave move flows as
 * JSON files. Every action carries ApiValidate with the same Url.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using Current = LorbeRia.WebApi.LorbeRiaCommon.Current;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 流程管理页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class FlowDesignerController : Controller
    {
        /// <summary>
        /// Passed into Business.Flow to localize status titles and uninstall messages, and used for
        /// the messages this controller returns.
        /// </summary>
        private readonly IStringLocalizer<FlowDesignController> localizer;

        public FlowDesignerController(IStringLocalizer<FlowDesignController> _localizer)
        {
            localizer = _localizer;
        }

        /// <summary>
        /// 不含?的查询字符串
        /// </summary>
        private string BareQuery => Request.QueryString.Value.TrimStart('?');

        [ApiValidate(Url = "/flow/design/index")]
        public IActionResult Index()
        {
            ViewData["query"] = BareQuery;
            return View();
        }

        [ApiValidate(Url = "/flow/design/index")]
        public IActionResult Tree()
        {
            ViewData["appId"] = Request.Querys("appid");
            ViewData["tabId"] = Request.Querys("tabid");
            ViewData["openerid"] = Request.Querys("openerid");
            // The flow-type tree is rooted at the dictionary entry whose code is
            // "system_applibrarytype_flow".
            ViewData["rootId"] = new Business.Dictionary().GetIdByCode("system_applibrarytype_flow");
            return View();
        }

        [ApiValidate(Url = "/flow/design/index")]
        public IActionResult List()
        {
            // List and ListDelete fill the same ViewData and differ only in the view they render.
            SetListViewData();
            return View();
        }

        [ApiValidate(Url = "/flow/design/index")]
        public IActionResult ListDelete()
        {
            SetListViewData();
            return View();
        }

        /// <summary>
        /// Shared by List and ListDelete so both views receive the same app, tab, type and query
        /// values.
        /// </summary>
        private void SetListViewData()
        {
            ViewData["appId"] = Request.Querys("appid");
            ViewData["tabId"] = Request.Querys("tabid");
            ViewData["typeId"] = Request.Querys("typeid");
            ViewData["query"] = BareQuery;
        }

        /// <summary>
        /// 流程列表数据（jqGrid）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/flow/design/index")]
        public string Query()
        {
            // Status -1 selects flows that are not deleted; {0} and {1} receive the flow id and
            // name for the openflow script call.
            return GetGridJson(-1, "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"openflow('{0}','{1}');return false;\">设计</a>");
        }

        /// <summary>
        /// 已删除流程列表数据（jqGrid）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/flow/design/index")]
        public string QueryDelete()
        {
            // Status 3 lists deleted flows, which matches the status UnInstall uses by default.
            return GetGridJson(3, "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"reply('{0}','{1}');return false;\">还原</a>");
        }

        /// <param name="status">-1为未删除的</param>
        /// <param name="opation">操作列HTML，{0}流程ID，{1}流程名称</param>
        private string GetGridJson(int status, string opation)
        {
            // Page size uses "pagesize", then jqGrid's "rows", then 15; e.g. no pagesize and
            // rows=20 gives 20. The page number falls back through "pagenumber", "page" and 1 the
            // same way.
            var size = Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(15));
            var number = Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
            // The sort is the grid's column plus direction, e.g. sidx "CreateDate" and sord "desc"
            // give "CreateDate desc"; with no column it is "Name ASC".
            var order = Request.Forms("sidx").IsNullOrWhiteSpace() ? "Name ASC" : Request.Forms("sidx") + " " + Request.Forms("sord");
            // A valid typeid widens the filter to its child type ids (GetAllChildsId with true),
            // joined by JoinSqlIn; otherwise an empty string, so no type filter is applied.
            var typeIn = Request.Forms("typeid").IsGuid(out var typeId) ? new Business.Dictionary().GetAllChildsId(typeId, true).JoinSqlIn() : string.Empty;
            var flow = new Business.Flow();
            var user = new Business.User();
            // Rows are limited to the flows the current user manages, and count receives the total
            // across all pages for the grid's userdata.
            var dt = flow.GetPagerList(out var count, size, number, flow.GetManageFlowIds(Current.GetUserId(Request)), Request.Forms("flow_name"), typeIn, order, status);
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                rows.Add(new JObject
                {
                    { "id", dr["Id"].ToString() },
                    { "Name", dr["Name"].ToString() },
                    { "CreateDate", dr["CreateDate"].ToString().ToDateTime().ToDateTimeString() },
                    { "CreateUser", user.GetName(dr["CreateUser"].ToString().ToGuid()) },
                    { "Status", flow.GetStatusTitle(dr["Status"].ToString().ToInt(), localizer) },
                    { "Note", dr["Note"].ToString() },
                    { "Opation", string.Format(opation, dr["Id"].ToString(), dr["Name"].ToString().Replace("'", "\\'")) }
                });
            }
            // jqGrid reads paging from userdata (total, pagesize, pagenumber) and the rows from
            // "rows".
            return new JObject
            {
                { "userdata", new JObject { { "total", count }, { "pagesize", size }, { "pagenumber", number } } },
                { "rows", rows }
            }.ToString(Formatting.None);
        }

        /// <summary>
        /// 删除流程（作删除标记），thoroughdelete为1时彻底删除
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/flow/design/index")]
        public string UnInstall()
        {
            var flow = new Business.Flow();
            // Thorough deletion happens only when the form value is exactly "1".
            var isThorough = "1".Equals(Request.Forms("thoroughdelete"));
            // flowid is a comma-separated list; pieces that are not GUIDs are skipped, and ids
            // with no flow are skipped below.
            foreach (var id in Request.Forms("flowid").Split(',').Where(p => p.IsGuid()))
            {
                var model = flow.Get(id.ToGuid());
                if (model == null)
                {
                    continue;
                }
                if (isThorough)
                {
                    // Thorough deletion also removes the app-library item whose Code equals the
                    // flow id and all tasks of the flow, then writes a log entry.
                    flow.Delete(model);
                    var app = new Business.AppLibrary().GetByCode(model.Id.ToString());
                    if (app != null)
                    {
                        new Business.AppLibrary().Delete(app.Id);
                    }
                    new Business.FlowTask().DeleteByFlowId(model.Id);
                    Business.Log.Add("彻底删除了流程-" + model.Name, model.ToString());
                }
                else
                {
                    // A soft delete passes the id as JSON to UnInstall with the posted status, or
                    // 3 if none is given, which is the status QueryDelete lists.
                    flow.UnInstall(new JObject { { "id", model.Id } }.ToString(), Request.Forms("status").ToInt(3), localizer);
                }
            }
            // Both branches report success even when no id matched a flow.
            return isThorough ? localizer["DeleteSuccessfully"].Value : "1";
        }

        /// <summary>
        /// 还原已删除的流程
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/flow/design/index")]
        public string Reply()
        {
            var flow = new Business.Flow();
            var model = flow.Get(Request.Forms("flowid").ToGuid());
            if (model == null)
            {
                return localizer["NotFoundOpenFlow"].Value;
            }
            // Status 0 restores the flow; the log stores the flow id.
            model.Status = 0;
            flow.Update(model);
            Business.Log.Add("恢复了删除流程-" + model.Name, model.Id.ToString());
            return "1";
        }

        /// <summary>
        /// 导出流程（JSON文件，可导入）
        /// </summary>
        [ApiValidate(Url = "/flow/design/index")]
        public IActionResult Export()
        {
            // Invalid ids are dropped; the download name carries the current time, e.g.
            // flow_yyyyMMddHHmmss.json.
            var ids = Request.Querys("flowid").Split(',').Where(p => p.IsGuid()).Select(p => p.ToGuid());
            var json = new Business.Flow().GetExportFlowString(ids);
            return File(Encoding.UTF8.GetBytes(json), "application/json", "flow_" + DateExtensions.Now.ToString("yyyyMMddHHmmss") + ".json");
        }

        [ApiValidate(Url = "/flow/design/index")]
        public IActionResult Import()
        {
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 导入上传的流程文件
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/flow/design/index")]
        public IActionResult ImportSave()
        {
            // The upload field must be named "FileUpload1"; without a file the view shows the
            // localized "no import file" message.
            var file = Request.Form.Files["FileUpload1"];
            var errmsg = localizer["NoSelectImportFile"].Value;
            if (file != null)
            {
                using (var stream = file.OpenReadStream())
                {
                    // ImportFlow returns "1" on success, which becomes an empty errmsg; any other
                    // string is shown to the user as the error.
                    var result = new Business.Flow().ImportFlow(stream.GetString(), false);
                    errmsg = "1".Equals(result) ? string.Empty : result;
                }
            }
            ViewData["errmsg"] = errmsg;
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 流程设计：流程属性、步骤和连线（连线条件在Set_Line中设置），由LorbeRiaApi/FlowDesign保存和发布
        /// </summary>
        [ApiValidate(Url = "/flow/design/index")]
        public IActionResult Index1()
        {
            var dictionary = new Business.Dictionary();
            // The designer needs the roots of both the flow-type and form-type trees.
            ViewData["flowTypeRoot"] = dictionary.GetIdByCode("system_applibrarytype_flow");
            ViewData["formTypeRoot"] = dictionary.GetIdByCode("system_applibrarytype_form");
            return View();
        }

        /// <summary>
        /// 连线条件设置
        /// </summary>
        [ApiValidate(Url = "/flow/design/index")]
        public IActionResult Set_Line()
        {
            // The view gets the opener, the line and the ids of the two steps the line connects.
            ViewData["openerid"] = Request.Querys("openerid");
            ViewData["lineId"] = Request.Querys("lineid");
            ViewData["fromId"] = Request.Querys("fromid");
            ViewData["toId"] = Request.Querys("toid");
            return View();
        }
    }
}
