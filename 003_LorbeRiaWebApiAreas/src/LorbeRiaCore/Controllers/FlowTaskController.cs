/*
 * Serves the workflow task pages: to-do, completed, started-by-me and entrusted lists, plus the
 * admin instance manager and its actions on single tasks. Each list has a page action that renders
 * its view through ListView and a POST query action. The query action calls a Business.FlowTask
 * pager method with PageSize, PageNumber and Order, then turns the DataTable into jqGrid JSON
 * through Grid, whose callback adds status text and HTML action links. Withdraw, hasten,
 * designate, go-to and process detail are handed to the Web API FlowRunController, built on this
 * same ControllerContext after this request's query string and form have been rewritten to the
 * names that API reads. Voiding, deleting, backing and status edits write to Business.Log after
 * changing data.
 */
using System;
using System.Collections.Generic;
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
    /// 待办、已办、我发起的流程、流程实例管理页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class FlowTaskController : Controller
    {
        /// <summary>
        /// To-do page shell; its rows come from QueryWait.
        /// </summary>
        [ApiValidate]
        public IActionResult Wait()
        {
            return ListView();
        }

        [HttpPost]
        [ApiValidate]
        public string QueryWait()
        {
            // One FlowTask instance is kept so the row callback can reuse it for IsDelete on every
            // row.
            var taskBll = new Business.FlowTask();
            // Filters come from the form fields flowid, title, date1 and date2. The default order
            // is newest received first, and total, filled through the out parameter, drives jqGrid
            // paging.
            var dt = taskBll.GetWaitTask(PageSize(), PageNumber(), Current.GetUserId(Request), Request.Forms("flowid"), Request.Forms("title"), Request.Forms("date1"), Request.Forms("date2"), Order("ReceiveTime DESC"), out int total);
            return Grid(total, dt, (dr, row) =>
            {
                // On a pending task CompletedTime holds the deadline. A row is marked overdue only
                // when the value parses as a date earlier than now, so an empty or unparsable
                // value shows as normal.
                var deadline = dr["CompletedTime"].ToString();
                row["StatusTitle"] = deadline.IsDateTime(out var time) && time < DateExtensions.Now ? "<span style=\"color:red;\">已超期</span>" : "正常";
                // The void link is added only when IsDelete allows it for this task; DeleteTask
                // checks the same condition again on the server.
                row["Opation"] = OpenLink(dr, "处理") + DetailLink(dr) + (taskBll.IsDelete(dr["Id"].ToString().ToGuid())
                    ? "<a class=\"delete\" href=\"javascript:void(0);\" onclick=\"delTask('" + dr["FlowId"] + "','" + dr["GroupId"] + "','" + dr["Id"] + "');return false;\" style=\"margin-left:8px;\">作废</a>" : string.Empty);
            });
        }

        /// <summary>
        /// 作废（第一步的任务删除整个实例）
        /// </summary>
        [HttpPost]
        [ApiValidate]
        [ValidateAntiForgeryToken]
        public string DeleteTask()
        {
            // Voids a task on behalf of its receiver; the page sends the id as deltaskid.
            var taskBll = new Business.FlowTask();
            var task = taskBll.Get(Request.Querys("deltaskid").ToGuid());
            // Refuses unless the task exists, IsDelete permits it and the current user is its
            // receiver, so nobody else can void it.
            if (task == null || !taskBll.IsDelete(task.Id) || task.ReceiveId != Current.GetUserId(Request))
            {
                return "不能作废该任务";
            }
            // Removes every task sharing the task's GroupId, the whole instance, not only this
            // task.
            taskBll.DeleteByGroupId(task.GroupId);
            Business.Log.Add("作废了流程实例-" + task.Title, task.ToString(), Business.Log.Type.执行流程);
            return "作废成功";
        }

        [ApiValidate]
        public IActionResult Completed()
        {
            // tabid is handed to the view unchanged.
            ViewData["tabId"] = Request.Querys("tabid");
            return ListView();
        }

        [HttpPost]
        [ApiValidate]
        public string QueryCompleted()
        {
            var taskBll = new Business.FlowTask();
            // Sorted by actual completion time, newest first, unless jqGrid asks for another
            // column.
            var dt = taskBll.GetCompletedTask(PageSize(), PageNumber(), Current.GetUserId(Request), Request.Forms("flowid"), Request.Forms("title"), Request.Forms("date1"), Request.Forms("date2"), Order("CompletedTime1 DESC"), out int total);
            return Grid(total, dt, (dr, row) =>
            {
                // Overwrites the CompletedTime column with CompletedTime1, so the grid shows when
                // the task was really done rather than its deadline.
                row["CompletedTime"] = dr["CompletedTime1"].ToString().ToDateTime().ToShortDateTimeString();
                // IsHasten returns whether hastening is allowed and reports through its out
                // parameter whether withdrawing is; each adds its own link.
                var isHasten = taskBll.IsHasten(dr["Id"].ToString().ToGuid(), out var isWithdraw);
                row["Opation"] = OpenLink(dr, "表单") + DetailLink(dr)
                    + (isWithdraw ? "<a href=\"javascript:void(0);\" onclick=\"withdraw('" + dr["Id"] + "','" + dr["GroupId"] + "');return false;\" style=\"margin-left:8px;\">收回</a>" : string.Empty)
                    + (isHasten ? "<a href=\"javascript:void(0);\" onclick=\"hasten('" + dr["Id"] + "','" + dr["GroupId"] + "');return false;\" style=\"margin-left:8px;\">催办</a>" : string.Empty);
            });
        }

        /// <summary>
        /// 收回（Web API的收回）
        /// </summary>
        [HttpPost]
        [ApiValidate]
        [ValidateAntiForgeryToken]
        public string Withdraw([FromServices] Microsoft.Extensions.Localization.IStringLocalizer<LorbeRiaApi.Controllers.FlowRunController> localizer)
        {
            // Maps the page's withdrawtaskid and withdrawgroupid to the taskid and groupid names
            // the API action reads, by replacing this request's query string before the API
            // controller runs.
            Request.QueryString = new Microsoft.AspNetCore.Http.QueryString("?taskid=" + Request.Querys("withdrawtaskid") + "&groupid=" + Request.Querys("withdrawgroupid"));
            // Sharing ControllerContext makes the API controller read the same Request, including
            // the rewritten query string.
            var api = new LorbeRiaApi.Controllers.FlowRunController(localizer) { ControllerContext = ControllerContext };
            // Only msg from the API's JSON reply goes back to the page.
            return JObject.Parse(api.Withdraw()).Value<string>("msg");
        }

        [ApiValidate]
        public IActionResult MyStarts()
        {
            return ListView();
        }

        [HttpPost]
        [ApiValidate]
        public string QueryMyStarts()
        {
            // Besides the usual filters, the status form field filters instances by state.
            var dt = new Business.FlowTask().GetMyStartList(PageSize(), PageNumber(), Current.GetUserId(Request), Request.Forms("flowid"), Request.Forms("title"), Request.Forms("date1"), Request.Forms("date2"), Request.Forms("status"), Order("ReceiveTime DESC"), out int total);
            return Grid(total, dt, (dr, row) =>
            {
                // An empty CurrentStepName means no step is still open, so the instance is shown
                // as finished in green.
                row["CurrentStepName"] = dr["CurrentStepName"].ToString().IsNullOrEmpty() ? "<span style=\"color:green;\">已完成</span>" : dr["CurrentStepName"].ToString();
                row["Opation"] = DetailLink(dr);
            });
        }

        /// <summary>
        /// All admin actions from here on are checked against the instance-management URL instead
        /// of their own.
        /// </summary>
        [ApiValidate(Url = "/flow/instance/index")]
        public IActionResult Instance()
        {
            ViewData["appid"] = Request.Querys("appid");
            // The flow dropdown lists only the flows whose instances the current user may manage.
            ViewData["flowOptions"] = FlowOptions(new Business.Flow().GetManageInstanceFlowIds(Current.GetUserId(Request)));
            ViewData["query"] = Request.QueryString.Value.TrimStart('?');
            return View();
        }

        [HttpPost]
        [ApiValidate(Url = "/flow/instance/index")]
        public string QueryInstance()
        {
            var taskBll = new Business.FlowTask();
            var flowIds = new Business.Flow().GetManageInstanceFlowIds(Current.GetUserId(Request));
            var flowId = Request.Forms("FlowID");
            // A GUID in FlowID narrows the list only when it is one of the manageable flows; an
            // unmanaged GUID leaves an empty set instead of widening the query.
            var flowIdsIn = (flowId.IsGuid(out var flowGuid) ? flowIds.FindAll(p => p == flowGuid) : flowIds).JoinSqlIn(true);
            // ReceiveID has its user prefix removed before filtering. The sort is fixed here and
            // Order is not consulted.
            var dt = taskBll.GetInstanceList(PageSize(), PageNumber(), flowIdsIn, Request.Forms("Title"), Request.Forms("ReceiveID").RemoveUserPrefix(), Request.Forms("Date1"), Request.Forms("Date2"), "ReceiveTime DESC", out int total);
            return Grid(total, dt, (dr, row) =>
            {
                // ExecuteType is parsed with 0 as the fallback and shown as its title.
                row["StatusTitle"] = taskBll.GetExecuteTypeTitle(dr["ExecuteType"].ToString().ToInt(0));
                row["Opation"] = "<a href=\"javascript:void(0);\" onclick=\"manage('" + dr["FlowId"] + "','" + dr["GroupId"] + "');return false;\">管理</a>"
                    + "<a href=\"javascript:void(0);\" onclick=\"delete1('" + dr["FlowId"] + "','" + dr["GroupId"] + "');return false;\">删除</a>";
            });
        }

        [ApiValidate(Url = "/flow/instance/index")]
        public string DeleteInstance()
        {
            var taskBll = new Business.FlowTask();
            // groupid identifies the instance; all its tasks are loaded.
            var tasks = taskBll.GetListByGroupId(Request.Querys("groupid").ToGuid());
            // An unknown or empty group returns a message and nothing is deleted or logged.
            if (tasks.Count == 0)
            {
                return "未找到流程实例";
            }
            // The loaded tasks are passed as an array so exactly those rows are removed.
            taskBll.DeleteByGroupId(tasks.ToArray());
            // The whole task list is serialized as the log detail, and the title comes from the
            // first task.
            Business.Log.Add("管理员删除了流程实例-" + tasks.First().Title, Newtonsoft.Json.JsonConvert.SerializeObject(tasks), Business.Log.Type.CenterOperate);
            return "删除成功";
        }

        [ApiValidate(Url = "/flow/instance/index")]
        public IActionResult InstanceManage()
        {
            var taskBll = new Business.FlowTask();
            var appId = Request.Querys("appid");
            // One JSON row per task of the group. State and delete links are always present; back,
            // designate and go-to appear only when ExecuteType is 0 or 1 and TaskType is neither 5
            // nor 11.
            var rows = new JArray(taskBll.GetListByGroupId(Request.Querys("groupid").ToGuid()).Select(task => new JObject
            {
                { "StepID", task.StepName },
                { "SenderName", task.SenderName },
                { "ReceiveName", task.ReceiveName },
                { "ReceiveTime", task.ReceiveTime.ToDateTimeString() },
                { "CompletedTime1", task.CompletedTime1.ToDateTimeString() },
                { "Status", taskBll.GetExecuteTypeTitle(task.ExecuteType) },
                { "Comment", task.Comments },
                { "Note", task.Note },
                { "Opation", "<a href=\"javascript:void(0);\" onclick=\"cngStatus('" + task.Id + "');return false;\">状态</a>"
                    + (task.ExecuteType.In(0, 1) && !task.TaskType.In(5, 11) ? "<a href=\"javascript:void(0);\" onclick=\"back('" + task.Id + "');return false;\" style=\"margin-left:8px;\">退回</a>"
                    + "<a href=\"javascript:void(0);\" onclick=\"designate('" + task.Id + "');return false;\" style=\"margin-left:8px;\">指派</a>"
                    + "<a href=\"javascript:void(0);\" onclick=\"goTo('" + task.Id + "');return false;\" style=\"margin-left:8px;\">跳转</a>" : string.Empty)
                    + "<a href=\"javascript:void(0);\" onclick=\"del('" + task.Id + "');return false;\" style=\"margin-left:8px;\">删除</a>" }
            }));
            // Serialized without indentation so the view can embed it as one line.
            ViewData["json"] = rows.ToString(Newtonsoft.Json.Formatting.None);
            ViewData["appid"] = appId;
            ViewData["iframeid"] = Request.Querys("iframeid");
            return View();
        }

        /// <summary>
        /// 退回一个任务（代处理人退回到上一步的处理人），返回退回的结果
        /// </summary>
        [ApiValidate(Url = "/flow/instance/index")]
        public string Back()
        {
            // AutoSubmit with "back" sends the task back a step. Its result is logged through
            // ToString, and Messages is returned to the page.
            var result = new Business.FlowTask().AutoSubmit(Request.Querys("taskid").ToGuid(), "back");
            Business.Log.Add("管理员退回了任务-" + Request.Querys("taskid"), result.ToString(), Business.Log.Type.CenterOperate);
            return result.Messages;
        }

        /// <summary>
        /// 删除一个任务
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/flow/instance/index")]
        public string Delete()
        {
            var taskBll = new Business.FlowTask();
            // taskid is read from the posted form here, while the other admin actions read it from
            // the query string.
            var task = taskBll.Get(Request.Forms("taskid").ToGuid());
            if (task == null)
            {
                return "未找到任务";
            }
            // Removes only this task, unlike DeleteInstance, which removes the whole group.
            taskBll.Delete(task.Id);
            Business.Log.Add("管理员删除了任务-" + task.Title, task.ToString(), Business.Log.Type.CenterOperate);
            return "删除成功";
        }

        [ApiValidate(Url = "/flow/instance/index")]
        public IActionResult ChangeStatus()
        {
            var taskBll = new Business.FlowTask();
            var task = taskBll.Get(Request.Querys("taskid").ToGuid());
            // Builds options for ExecuteType 0 to 14 with their titles and preselects the task's
            // current value; when the task is not found, none is selected.
            ViewData["statusOptions"] = string.Concat(Enumerable.Range(0, 15).Select(p => "<option value=\"" + p + "\"" + (task?.ExecuteType == p ? " selected=\"selected\"" : string.Empty) + ">" + taskBll.GetExecuteTypeTitle(p) + "</option>"));
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 保存任务的处理类型（2及以上为已完成）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/flow/instance/index")]
        public string SaveStatus()
        {
            var taskBll = new Business.FlowTask();
            var task = taskBll.Get(Request.Querys("taskid").ToGuid());
            // Rejects a missing task or a status that is not an integer.
            if (task == null || !Request.Forms("status").IsInt(out var status))
            {
                return "参数错误";
            }
            task.ExecuteType = status;
            // Status keeps 0 and 1 and turns every higher ExecuteType into 2, completed. For
            // example, ExecuteType 5 gives Status 2 and ExecuteType 1 gives Status 1.
            task.Status = status < 2 ? status : 2;
            taskBll.Update(task);
            Business.Log.Add("管理员修改了任务状态-" + task.Title, task.ToString(), Business.Log.Type.CenterOperate);
            return "保存成功";
        }

        /// <summary>
        /// 列表页：流程选项和地址栏参数
        /// </summary>
        private IActionResult ListView()
        {
            // The flow dropdown on the user list pages offers only flows whose Status is 1.
            ViewData["flowOptions"] = FlowOptions(new Business.Flow().GetAll().Where(p => p.Status == 1).Select(p => p.Id));
            // The query string without its leading ? lets the view rebuild its grid request.
            ViewData["query"] = Request.QueryString.Value.TrimStart('?');
            return View();
        }

        private static string FlowOptions(IEnumerable<Guid> flowIds)
        {
            var flow = new Business.Flow();
            // Option values are raw GUIDs, and flow names are HTML-encoded.
            return string.Concat(flowIds.Select(p => "<option value=\"" + p + "\">" + System.Net.WebUtility.HtmlEncode(flow.GetName(p)) + "</option>"));
        }

        private int PageSize()
        {
            // Takes pagesize first, then jqGrid's rows, then 15. For example, rows=30 with no
            // pagesize gives 30.
            return Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(15));
        }

        private int PageNumber()
        {
            // Takes pagenumber first, then jqGrid's page, then 1.
            return Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
        }

        /// <summary>
        /// 排序：jqGrid的排序列（只能是列名）和方向，没有时为默认
        /// </summary>
        private string Order(string defaultOrder)
        {
            var sidx = Request.Forms("sidx");
            // sidx is accepted only as one word of letters, digits or underscores, so it can name
            // a single column; any other value falls back to defaultOrder. sord "desc" in any case
            // gives DESC, anything else ASC. For example, sidx=Title with sord=DESC gives "Title
            // DESC", and sidx="Title;x" gives the default.
            return System.Text.RegularExpressions.Regex.IsMatch(sidx, @"^\w+$") ? sidx + ("desc".EqualsIgnoreCase(Request.Forms("sord")) ? " DESC" : " ASC") : defaultOrder;
        }

        /// <summary>
        /// jqGrid数据：每行的列为同名字段，fill补充其它列
        /// </summary>
        private string Grid(int total, DataTable dt, Action<DataRow, JObject> fill)
        {
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                // Every DataTable column is copied under its own name as a string, with DateTime
                // values shortened.
                var row = new JObject(dt.Columns.Cast<DataColumn>().Select(p => new JProperty(p.ColumnName, dr[p] is DateTime time ? time.ToShortDateTimeString() : dr[p].ToString())));
                // jqGrid identifies each row by the Id column.
                row["id"] = dr["Id"].ToString();
                // fill runs after the defaults, so it can overwrite same-named columns, as
                // QueryCompleted does with CompletedTime.
                fill(dr, row);
                rows.Add(row);
            }
            // Paging values are read from the form again so they match the values used for the
            // query.
            return LorbeRiaCommon.Tools.GetJqGridJsonString(total, PageSize(), PageNumber(), rows);
        }

        private static string OpenLink(DataRow dr, string text)
        {
            // The FlowRun Index URL carries the flow, step, task, group and instance ids from the
            // row.
            var url = "/LorbeRiaCore/FlowRun/Index?flowid=" + dr["FlowId"] + "&stepid=" + dr["StepId"] + "&taskid=" + dr["Id"] + "&groupid=" + dr["GroupId"] + "&instanceid=" + dr["InstanceId"];
            // The title has its single quotes removed because it sits inside a quoted JavaScript
            // argument, and it is then HTML-encoded. The trailing 0,0,0 go to openTask as they
            // stand.
            return "<a href=\"javascript:void(0);\" onclick=\"openTask('" + url + "','" + System.Net.WebUtility.HtmlEncode(dr["Title"].ToString().Replace("'", "")) + "','" + dr["Id"] + "',0,0,0);return false;\">" + text + "</a>";
        }

        private static string DetailLink(DataRow dr)
        {
            return "<a href=\"javascript:void(0);\" onclick=\"detail('" + dr["FlowId"] + "','" + dr["GroupId"] + "','" + dr["Id"] + "');return false;\" style=\"margin-left:8px;\">过程</a>";
        }

        [ApiValidate]
        public IActionResult MyEntrust()
        {
            return ListView();
        }

        [HttpPost]
        [ApiValidate]
        public string QueryMyEntrust()
        {
            var taskBll = new Business.FlowTask();
            var dt = taskBll.GetEntrustTask(PageSize(), PageNumber(), Current.GetUserId(Request), Request.Forms("flowid"), Request.Forms("title"), Request.Forms("date1"), Request.Forms("date2"), Order("ReceiveTime DESC"), out int total);
            return Grid(total, dt, (dr, row) =>
            {
                row["Status"] = taskBll.GetExecuteTypeTitle(dr["ExecuteType"].ToString().ToInt(0));
                // The withdraw link appears only when IsEntrustWithdraw allows it for the row.
                row["Opation"] = DetailLink(dr) + (taskBll.IsEntrustWithdraw(dr["Id"].ToString().ToGuid())
                    ? "<a href=\"javascript:void(0);\" onclick=\"withdraw('" + dr["Id"] + "');return false;\" style=\"margin-left:8px;\">收回</a>" : string.Empty);
            });
        }

        /// <summary>
        /// 收回委托（Web API的收回委托），成功时为页面认的"收回成功"
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string EntrustWithdrawTask()
        {
            // taskid is passed straight through as the API's query string.
            var result = CallApiJson(api => api.WithdrawEntrust(), "?taskid=" + Request.Querys("taskid"));
            // On success the page gets the fixed text it checks for; on failure it gets the API's
            // msg.
            return result.Value<bool>("success") ? "收回成功" : result.Value<string>("msg");
        }

        /// <summary>
        /// 催办：被催办人员（后续未完成任务的接收人）和默认内容
        /// </summary>
        [ApiValidate]
        public IActionResult Hasten()
        {
            ViewData["queryString"] = Request.QueryString.Value;
            // Maps hastentaskid and hastengroupid to the names the API reads.
            var info = CallApiJson(api => api.GetHastenInfo(), "?taskid=" + Request.Querys("hastentaskid") + "&groupid=" + Request.Querys("hastengroupid"));
            // A reply without users becomes an empty array, so the checkbox list is empty.
            var users = info["users"] as JArray ?? new JArray();
            // One pre-checked checkbox per user, keyed by its value, with the title HTML-encoded.
            ViewData["Users"] = string.Concat(users.Select(p => "<input type=\"checkbox\" checked=\"checked\" name=\"UserId\" id=\"UserId_" + p.Value<string>("value") + "\" value=\"" + p.Value<string>("value")
                + "\" style=\"vertical-align:middle;\" /><label for=\"UserId_" + p.Value<string>("value") + "\" style=\"vertical-align:middle;\">" + System.Net.WebUtility.HtmlEncode(p.Value<string>("title")) + "</label>"));
            ViewData["Contents"] = info.Value<string>("contents");
            // With no users to hasten, the page alerts the API's msg and closes its window.
            ViewBag.script = users.Count == 0 ? "alert('" + info.Value<string>("msg") + "');new RoadUI.Window().close();" : string.Empty;
            return View();
        }

        /// <summary>
        /// 发送催办（Web API的催办），Model为催办方式
        /// </summary>
        [HttpPost]
        [ApiValidate]
        [ValidateAntiForgeryToken]
        public string HastenSave()
        {
            // The query string is cleared and the form is replaced by these API field names; the
            // page's Model field becomes Type.
            return CallApi(api => api.SaveHasten(), string.Empty, new Dictionary<string, string>
            {
                { "UserId", Request.Forms("UserId") }, { "Type", Request.Forms("Model") }, { "Contents", Request.Forms("Contents") },
                { "GropuId", Request.Querys("hastengroupid") }, { "TaskId", Request.Querys("hastentaskid") }
            });
        }

        [ApiValidate(Url = "/flow/instance/index")]
        public IActionResult Designate()
        {
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 指派（Web API的指派）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/flow/instance/index")]
        public string SaveDesignate()
        {
            // The task comes from the query string and the chosen user from the form.
            return CallApi(api => api.DesignateTask(), string.Empty, new Dictionary<string, string> { { "taskId", Request.Querys("taskid") }, { "UserId", Request.Forms("user") } });
        }

        [ApiValidate(Url = "/flow/instance/index")]
        public IActionResult GoTo()
        {
            var task = new Business.FlowTask().Get(Request.Querys("taskid").ToGuid());
            // Lists the steps of the task's flow run model for its group; a missing task or model
            // gives an empty list.
            ViewData["steps"] = task == null ? new List<Model.FlowRunModel.Step>() : new Business.Flow().GetFlowRunModel(task.FlowId, task.GroupId)?.Steps ?? new List<Model.FlowRunModel.Step>();
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 跳转（Web API的跳转）：所选步骤和各步骤的人员
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/flow/instance/index")]
        [ValidateAntiForgeryToken]
        public string SaveGoTo()
        {
            // step holds comma-separated step ids, and for each one the users come from the field
            // member_ plus that id. For example, step="s1,s2" gives
            // [{id:s1,users:member_s1},{id:s2,users:member_s2}]; empty entries are skipped.
            var steps = new JArray(Request.Forms("step").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(p => new JObject { { "id", p }, { "users", Request.Forms("member_" + p) } }));
            return CallApi(api => api.GotoTask(), string.Empty, new Dictionary<string, string> { { "taskId", Request.Querys("taskid") }, { "steps", steps.ToString() } });
        }

        /// <summary>
        /// 子流程的处理过程：taskid为启动子流程的任务
        /// </summary>
        [ApiValidate]
        public IActionResult DetailSubFlow()
        {
            var taskBll = new Business.FlowTask();
            var task = taskBll.Get(Request.Querys("taskid").ToGuid());
            // SubFlowGroupId holds comma-separated group ids; a missing task gives an empty
            // sequence.
            var groupIds = (task?.SubFlowGroupId ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(p => p.ToGuid());
            // The tasks of all sub-flow groups are flattened into one list.
            var rows = new JArray(groupIds.SelectMany(taskBll.GetListByGroupId).Select(p => new JObject
            {
                { "FlowName", p.FlowName },
                { "StepName", p.StepName },
                { "SenderName", p.SenderName },
                { "SenderTime", p.ReceiveTime.ToDateTimeString() },
                { "ReceiveName", p.ReceiveName },
                { "CompletedTime1", p.CompletedTime1.ToDateTimeString() },
                { "StatusTitle", taskBll.GetExecuteTypeTitle(p.ExecuteType) },
                { "Show", "<a href=\"javascript:void(0);\" onclick=\"detail('" + p.FlowId + "','" + p.GroupId + "');return false;\">查看</a>" }
            }));
            ViewData["json"] = rows.ToString(Newtonsoft.Json.Formatting.None);
            ViewData["ismobile"] = Request.Querys("ismobile");
            return View();
        }

        /// <summary>
        /// 实例组的处理过程（Web API的处理过程）
        /// </summary>
        [ApiValidate]
        public IActionResult Detail()
        {
            // A failed reply is shown as plain text with its msg instead of the view.
            var process = CallApiJson(api => api.GetProcess(), "?groupid=" + Request.Querys("groupid"));
            if (!process.Value<bool>("success"))
            {
                return Content(process.Value<string>("msg"));
            }
            // The process data is embedded as compact JSON.
            ViewData["json"] = process["data"].ToString(Newtonsoft.Json.Formatting.None);
            return View();
        }

        private LorbeRiaApi.Controllers.FlowRunController Api()
        {
            // The localizer is taken from request services because these actions have no injected
            // parameter for it.
            var localizer = (Microsoft.Extensions.Localization.IStringLocalizer<LorbeRiaApi.Controllers.FlowRunController>)HttpContext.RequestServices.GetService(typeof(Microsoft.Extensions.Localization.IStringLocalizer<LorbeRiaApi.Controllers.FlowRunController>));
            // The shared ControllerContext lets the API controller read the Request that
            // CallApiJson has just rewritten.
            return new LorbeRiaApi.Controllers.FlowRunController(localizer) { ControllerContext = ControllerContext };
        }

        /// <summary>
        /// 调用Web API的动作（地址栏参数、表单换成给定的），返回它的消息
        /// </summary>
        private string CallApi(Func<LorbeRiaApi.Controllers.FlowRunController, string> action, string query, Dictionary<string, string> form = null)
        {
            return CallApiJson(action, query, form).Value<string>("msg");
        }

        private JObject CallApiJson(Func<LorbeRiaApi.Controllers.FlowRunController, string> action, string query, Dictionary<string, string> form = null)
        {
            // Replaces this request's query string before the API runs; an empty string clears it.
            Request.QueryString = new Microsoft.AspNetCore.Http.QueryString(query);
            // The form is replaced only when one is given; otherwise the original posted form
            // stays.
            if (form != null)
            {
                Request.Form = new Microsoft.AspNetCore.Http.FormCollection(form.ToDictionary(p => p.Key, p => new Microsoft.Extensions.Primitives.StringValues(p.Value)));
            }
            // Api() is built after the rewrite, and the API action's string reply is parsed as a
            // JSON object.
            return JObject.Parse(action(Api()));
        }
    }
}
