/*
 * Serves the task-list endpoints of the flow-run API: the opinion requests sent out from one task,
 * a password check for the signed-in user, and paged lists of waiting, completed, batch-waiting,
 * self-started and entrusted tasks. Each list endpoint reads its filters and paging values from
 * the posted form and fills in a sort order when none is sent. It then asks a new FlowTask
 * business object for a DataTable plus a total count, and reshapes each row into a JObject. The
 * rows and total are wrapped as {"total","rows"} and returned through Tools.GetReturnJsonString.
 * Labels come from the localizer, and several fields carry ready-made HTML span markup.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using System;
using System.Data;
using System.Linq;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 流程运转
    /// </summary>
    public partial class FlowRunController : ControllerBase
    {
        /// <summary>
        /// 获取征求意见列表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetSolicitOpinion")]
        [ApiValidate]
        public string GetSolicitOpinion()
        {
            // Both values come from the query string; serverUrl is used only when rendering the
            // attachment links of each returned task.
            var taskIdStr = Request.Querys("taskid");
            var serverUrl = Request.Querys("serverurl");
            // A malformed id ends the request here, before any task lookup is made.
            if (!taskIdStr.IsGuid(out var taskId))
            {
                return Tools.GetReturnJsonString(false, localizer["TaskIdError"].Value);
            }
            var flowTaskBll = new FlowTask();
            var taskModel = flowTaskBll.Get(taskId);
            if (taskModel == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value);
            }
            // Only the receiver of the task may see the opinions it asked for; the receiver id is
            // compared with the user id taken from the request.
            if (taskModel.ReceiveId != Current.GetUserId(Request))
            {
                return Tools.GetReturnJsonString(false, localizer["CannotViewSolicitOpinion"].Value);
            }
            // Picks the tasks in the same group whose PrevId is this task and whose TaskType is
            // 11. They are sorted by CompletedTime1 descending, so the latest replies come first,
            // with ReceiveTime ascending breaking ties.
            var list = flowTaskBll.GetListByGroupId(taskModel.GroupId)
                 .FindAll(p => p.PrevId == taskModel.Id && p.TaskType == 11)
                 .OrderByDescending(p => p.CompletedTime1)
                 .ThenBy(p => p.ReceiveTime);
            var array = new JArray();
            foreach (var task in list)
            {
                // isReturn is 1 only for Status 2 and 0 for any other status. returnFiles turns
                // the stored attachment value into display markup, passing serverUrl along.
                array.Add(new JObject {
                        { "id",task.Id},
                        { "name",task.ReceiveName},
                        { "sendTime",task.ReceiveTime.ToShortDateTimeString()},
                        { "isReturn",task.Status==2?1:0},
                        { "returnTime",task.CompletedTime1.ToShortDateTimeString()},
                        { "returnContent",task.Comments},
                        { "returnFiles",task.Attachment.ToVueFilesShowString(false, true, serverUrl)}
                                               });
            }
            // Code 0 with the array as the data part; an empty array is returned when nothing
            // matches.
            return Tools.GetReturnJsonString(0, "", array);

        }
        /// <summary>
        /// 验证用户密码
        /// </summary>
        /// <returns></returns>
        [HttpPost("ValidPass")]
        [ApiValidate]
        public string ValidPass()
        {
            // The password is trimmed, then hashed with the user id by GetMD5Password, and the
            // result is compared with the stored hash.
            var pass = Request.Forms("pass");
            var user = Current.GetUser(Request);
            // A missing user, a blank password and a wrong password all give the same
            // PasswordError reply.
            if (user == null || pass.IsNullOrWhiteSpace() || !new User().GetMD5Password(user.Id, pass.Trim()).Equals(user.Password))
            {
                return Tools.GetReturnJsonString(false, localizer["PasswordError"].Value);
            }
            return Tools.GetReturnJsonString(true);
        }
        /// <summary>
        /// 获取待办事宜
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetWait")]
        [ApiValidate]
        public string GetWait()
        {
            var title = Request.Forms("title");
            var flow = Request.Forms("flow");
            var date1 = Request.Forms("date1");
            var date2 = Request.Forms("date2");
            // Missing or non-numeric paging values become int.MinValue, and that sentinel is
            // passed unchanged to the business call.
            var number = Request.Forms("number").ToInt(int.MinValue);
            var size = Request.Forms("size").ToInt(int.MinValue);
            var order = Request.Forms("order");
            // Only the exact value "1" selects the mobile markup; any other value, or none, gives
            // the desktop markup.
            var isMobile = "1".Equals(Request.Querys("ismobile"));
            var userId = Current.GetUserId(Request);
            if (order.IsNullOrWhiteSpace())
            {
                // Without an order from the client, the newest received tasks come first.
                order = "ReceiveTime DESC";
            }
            var taskBll = new FlowTask();
            // totalNumber is filled by the call and returned as the "total" beside the rows.
            var table = taskBll.GetWaitTask(size, number, userId, flow, title, date1, date2, order, out int totalNumber);
            var array = new JArray();
            foreach (DataRow dr in table.Rows)
            {
                // Default status, kept when CompletedTime is empty or not a date: a Normal badge
                // on desktop, nothing on mobile.
                var comleteDate = isMobile ? "" : "<span class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["Normal"].Value + "</span>";
                if (dr["CompletedTime"].ToString().IsDateTime(out var d))
                {
                    var now = DateExtensions.Now;
                    // A deadline already passed is shown as Overdue. On desktop the badge's title
                    // tooltip shows the required time as yyyy-MM-dd HH:mm.
                    if (now > d)
                    {
                        comleteDate = isMobile ? "<span class=\"roadui_new_red\">" + localizer["Overdue"].Value + "</span>" : "<span title='" + localizer["RequiredCompletionTime"].Value + d.ToString("yyyy-MM-dd HH:mm") + "' class=\"roadui_liststatus roadui_liststatusovertime\">" + localizer["Overdue"].Value + "</span>";
                    }
                    else if ((d - now).Days < 3)
                    {
                        // Reached when less than 3 whole days remain. TimeSpan.Days truncates, so
                        // 2 days 23 hours still lands here. Ceiling rounds any part of a day up,
                        // so 5 hours left gives 1 day and 1.2 days left gives 2.
                        var day2 = Math.Ceiling((d - now).TotalDays);
                        var day3 = day2 == 0 ? (d - now).Hours + localizer["Hour"].Value : day2 + localizer["Day"].Value;
                        comleteDate = isMobile ? "<span class=\"roadui_new_warning\">" + day3 + localizer["Expire"].Value + "</span>" : "<span title='" + localizer["RequiredCompletionTime"].Value + d.ToString("yyyy-MM-dd HH:mm") + "' class=\"roadui_liststatus roadui_liststatuswarning\">" + day3 + localizer["Expire"].Value + "</span>";
                    }
                    else
                    {
                        // More than 3 days left counts as normal. Desktop still adds the deadline
                        // tooltip, while mobile shows nothing.
                        comleteDate = isMobile ? "" : "<span title='" + localizer["RequiredCompletionTime"].Value + d.ToString("yyyy-MM-dd HH:mm") + "' class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["Normal"].Value + "</span>";
                    }
                }
                // Every row can be handled and have its process viewed. Nullify is added only when
                // IsDelete allows it for this task id.
                var buttons = new JArray { localizer["Handle"].Value, localizer["Process"].Value };
                if (taskBll.IsDelete(dr["Id"].ToString().ToGuid()))
                {
                    buttons.Add(localizer["Nullify"].Value);
                }
                // A non-empty task-type title is put in front of the row title as a badge; an
                // empty title adds nothing.
                var taskTypeTitle = taskBll.GetTaskTypeTitle(dr["TaskType"].ToString().ToInt(), localizer);
                var taskTypeHtml = taskTypeTitle.IsNullOrWhiteSpace() ? string.Empty : ("<span class=\"roadui_new\">" + taskTypeTitle + "</span>");
                // ReceiveTime is parsed with ToDateTime and reformatted with
                // ToShortDateTimeString, while CompletedTime holds the status markup built above.
                var d1 = new JObject {
                        { "Id",dr["Id"].ToString()},
                        { "FlowId",dr["FlowId"].ToString()},
                        { "StepId",dr["StepId"].ToString()},
                        { "GroupId",dr["GroupId"].ToString()},
                        { "InstanceId",dr["InstanceId"].ToString()},
                        { "Title",taskTypeHtml+dr["Title"].ToString()},
                        { "FlowName",dr["FlowName"].ToString()},
                        { "StepName",dr["StepName"].ToString()},
                        { "SenderName",dr["SenderName"].ToString()},
                        { "ReceiveTime",dr["ReceiveTime"].ToString().ToDateTime().ToShortDateTimeString()},
                        { "CompletedTime",comleteDate},
                        { "Opation",new JObject{{"buttons",buttons}} }
                    };
                array.Add(d1);
            }
            // Same response shape as the other list endpoints: total count plus rows, sent as the
            // extra object argument with null data.
            var obj = new JObject { { "total", totalNumber } };
            obj.Add("rows", array);
            return Tools.GetReturnJsonString(0, "", null, obj);
        }
        /// <summary>
        /// 获取已办事宜
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetCompleted")]
        [ApiValidate]
        public string GetCompleted()
        {
            var title = Request.Forms("title");
            var flow = Request.Forms("flow");
            var date1 = Request.Forms("date1");
            var date2 = Request.Forms("date2");
            // Same paging sentinel as GetWait: int.MinValue when the value is missing or
            // non-numeric.
            var number = Request.Forms("number").ToInt(int.MinValue);
            var size = Request.Forms("size").ToInt(int.MinValue);
            var order = Request.Forms("order");
            var userId = Current.GetUserId(Request);
            if (order.IsNullOrWhiteSpace())
            {
                // Without an order from the client, the most recently finished tasks come first.
                order = "CompletedTime1 DESC";
            }
            var taskBll = new FlowTask();
            var table = taskBll.GetCompletedTask(size, number, userId, flow, title, date1, date2, order, out int totalNumber);
            var array = new JArray();
            foreach (DataRow dr in table.Rows)
            {
                var buttons = new JArray { localizer["Form"].Value, localizer["Process"].Value };
                // One call gives both flags: hasten as the return value and withdraw through the
                // out parameter. Withdraw is added first, so the button order is Form, Process,
                // Withdraw, Urging.
                var isHasten = taskBll.IsHasten(dr["Id"].ToString().ToGuid(), out bool IsWithdraw);
                if (IsWithdraw)
                {
                    buttons.Add(localizer["Withdraw"].Value);
                }
                if (isHasten)
                {
                    buttons.Add(localizer["Urging"].Value);
                }
                // CompletedTime1 becomes an empty string when it does not parse as a date, whereas
                // ReceiveTime is always converted.
                var d = new JObject
                    {
                        { "Id",dr["Id"].ToString()},
                        { "FlowId",dr["FlowId"].ToString()},
                        { "StepId",dr["StepId"].ToString()},
                        { "GroupId",dr["GroupId"].ToString()},
                        { "Title",dr["Title"].ToString()},
                        { "FlowName",dr["FlowName"].ToString()},
                        { "StepName",dr["StepName"].ToString()},
                        { "SenderName",dr["SenderName"].ToString()},
                        { "ReceiveTime",dr["ReceiveTime"].ToString().ToDateTime().ToShortDateTimeString()},
                        { "CompletedTime1",dr["CompletedTime1"].ToString().IsDateTime(out var d1)?d1.ToShortDateTimeString():string.Empty},
                        { "Opation",new JObject{{"buttons",buttons}} }
                    };
                array.Add(d);
            }
            var obj = new JObject { { "total", totalNumber } };
            obj.Add("rows", array);
            return Tools.GetReturnJsonString(0, "", null, obj);
        }
        /// <summary>
        /// 获取待办批量事宜
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetWaitBatch")]
        [ApiValidate]
        public string GetWaitBatch()
        {
            var title = Request.Forms("title");
            var flow = Request.Forms("flow");
            var date1 = Request.Forms("date1");
            var date2 = Request.Forms("date2");
            var number = Request.Forms("number").ToInt(int.MinValue);
            var size = Request.Forms("size").ToInt(int.MinValue);
            var order = Request.Forms("order");
            var userId = Current.GetUserId(Request);
            if (order.IsNullOrWhiteSpace())
            {
                order = "ReceiveTime DESC";
            }
            var taskBll = new FlowTask();

            // Same query as GetWait except for the trailing argument 1. This endpoint has no
            // mobile switch and always builds desktop markup.
            var table = taskBll.GetWaitTask(size, number, userId, flow, title, date1, date2, order, out int totalNumber, 1);
            var array = new JArray();
            foreach (DataRow dr in table.Rows)
            {
                // Default Normal badge, kept when the row has no parseable CompletedTime.
                var comleteDate = "<span class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["Normal"].Value + "</span>";
                if (dr["CompletedTime"].ToString().IsDateTime(out var d))
                {
                    var now = DateExtensions.Now;
                    if (now > d)
                    {
                        // Overdue badge, with the required time shown in the title tooltip.
                        comleteDate = "<span title='" + localizer["RequiredCompletionTime"].Value + d.ToString("yyyy-MM-dd HH:mm") + "' class=\"roadui_liststatus roadui_liststatusovertime\">" + localizer["Overdue"].Value + "</span>";
                    }
                    else if ((d - now).Days < 3)
                    {
                        // Same rounding as GetWait: less than 3 whole days left, with part days
                        // rounded up, so 30 hours left shows as 2 days.
                        var day2 = Math.Ceiling((d - now).TotalDays);
                        var day3 = day2 == 0 ? (d - now).Hours + localizer["Hour"].Value : day2 + localizer["Day"].Value;
                        comleteDate = "<span title='" + localizer["RequiredCompletionTime"].Value + d.ToString("yyyy-MM-dd HH:mm") + "' class=\"roadui_liststatus roadui_liststatuswarning\">" + day3 + localizer["Expire"].Value + "</span>";
                    }
                    else
                    {
                        // A deadline three or more days away is shown as Normal, with the deadline
                        // in the tooltip.
                        comleteDate = "<span title='" + localizer["RequiredCompletionTime"].Value + d.ToString("yyyy-MM-dd HH:mm") + "' class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["Normal"].Value + "</span>";
                    }
                }
                // Button rules match GetWait: Handle and Process always, Nullify only when
                // IsDelete allows it.
                var buttons = new JArray { localizer["Handle"].Value, localizer["Process"].Value };
                if (taskBll.IsDelete(dr["Id"].ToString().ToGuid()))
                {
                    buttons.Add(localizer["Nullify"].Value);
                }
                var taskTypeTitle = taskBll.GetTaskTypeTitle(dr["TaskType"].ToString().ToInt(), localizer);
                var taskTypeHtml = taskTypeTitle.IsNullOrWhiteSpace() ? string.Empty : ("<span class=\"roadui_new\">" + taskTypeTitle + "</span>");
                // Unlike GetWait, ReceiveTime is sent as the raw column text, without parsing or
                // reformatting.
                var d1 = new JObject {
                        { "Id",dr["Id"].ToString()},
                        { "FlowId",dr["FlowId"].ToString()},
                        { "StepId",dr["StepId"].ToString()},
                        { "GroupId",dr["GroupId"].ToString()},
                        { "InstanceId",dr["InstanceId"].ToString()},
                        { "Title",taskTypeHtml+dr["Title"].ToString()},
                        { "FlowName",dr["FlowName"].ToString()},
                        { "StepName",dr["StepName"].ToString()},
                        { "SenderName",dr["SenderName"].ToString()},
                        { "ReceiveTime",dr["ReceiveTime"].ToString()},
                        { "CompletedTime",comleteDate},
                        { "Opation",new JObject{{"buttons",buttons}} }
                    };
                array.Add(d1);
            }
            var obj = new JObject { { "total", totalNumber } };
            obj.Add("rows", array);
            return Tools.GetReturnJsonString(0, "", null, obj);
        }
        /// <summary>
        /// 获取我起草的流程
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetMyStart")]
        [ApiValidate]
        public string GetMyStart()
        {
            var title = Request.Forms("title");
            var flow = Request.Forms("flow");
            var date1 = Request.Forms("date1");
            var date2 = Request.Forms("date2");
            // The status filter is read only by this endpoint and goes straight to GetMyStartList.
            var status = Request.Forms("status");
            var number = Request.Forms("number").ToInt(int.MinValue);
            var size = Request.Forms("size").ToInt(int.MinValue);
            var order = Request.Forms("order");
            var userId = Current.GetUserId(Request);
            if (order.IsNullOrWhiteSpace())
            {
                // Without an order from the client, the default sort is ReceiveTime descending.
                order = "ReceiveTime DESC";
            }
            var taskBll = new FlowTask();
            // GetMyStartList is keyed on the current user and returns rows plus totalNumber for
            // the response.
            var table = taskBll.GetMyStartList(size, number, userId, flow, title, date1, date2, status, order, out int totalNumber);
            var array = new JArray();
            foreach (DataRow dr in table.Rows)
            {
                // An empty CurrentStepName is shown as a Completed badge; otherwise the current
                // step's name is shown. Opation is an empty string here, not the buttons object
                // the other lists use.
                var d = new JObject {
                        { "Id",dr["Id"].ToString()},
                        { "FlowId",dr["FlowId"].ToString()},
                        { "StepId",dr["StepId"].ToString()},
                        { "GroupId",dr["GroupId"].ToString()},
                        { "Title",dr["Title"].ToString()},
                        { "FlowName",dr["FlowName"].ToString()},
                        { "ReceiveTime",dr["ReceiveTime"].ToString().ToDateTime().ToShortDateTimeString()},
                        { "StepName",dr["CurrentStepName"].ToString().IsNullOrWhiteSpace()?"<span class=\"roadui_liststatus roadui_liststatus_normal\">"+localizer["Completed"].Value+"</span>":dr["CurrentStepName"].ToString()},
                        { "Opation",string.Empty }
                    };
                array.Add(d);
            }
            var obj = new JObject { { "total", totalNumber } };
            obj.Add("rows", array);
            return Tools.GetReturnJsonString(0, "", null, obj);
        }

        /// <summary>
        /// 获取我委托的流程
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetMyEntrust")]
        [ApiValidate]
        public string GetMyEntrust()
        {
            var title = Request.Forms("title");
            var flow = Request.Forms("flow");
            var date1 = Request.Forms("date1");
            var date2 = Request.Forms("date2");

            // The same int.MinValue sentinel applies to the paging values here.
            var number = Request.Forms("number").ToInt(int.MinValue);
            var size = Request.Forms("size").ToInt(int.MinValue);
            var order = Request.Forms("order");
            var userId = Current.GetUserId(Request);
            if (order.IsNullOrWhiteSpace())
            {
                order = "ReceiveTime DESC";
            }
            var taskBll = new FlowTask();
            // GetEntrustTask takes the same filter, paging and order arguments as the waiting and
            // completed queries.
            var table = taskBll.GetEntrustTask(size, number, userId, flow, title, date1, date2, order, out int totalNumber);
            var array = new JArray();
            foreach (DataRow dr in table.Rows)
            {
                // Withdraw is the only possible button and appears only when IsEntrustWithdraw
                // allows it for this task; otherwise the buttons array stays empty.
                var isWithdraw = taskBll.IsEntrustWithdraw(dr["Id"].ToString().ToGuid());
                var buttons = new JArray();
                if (isWithdraw)
                {
                    buttons.Add(localizer["Withdraw"].Value);
                }
                // Status is the execute-type title from GetExecuteTypeTitle, called with null in
                // place of the localizer. ReceiveName is included so the list shows who received
                // each entrusted task.
                var d = new JObject {
                        { "Id",dr["Id"].ToString()},
                        { "FlowId",dr["FlowId"].ToString()},
                        { "StepId",dr["StepId"].ToString()},
                        { "GroupId",dr["GroupId"].ToString()},
                        { "Title",dr["Title"].ToString()},
                        { "FlowName",dr["FlowName"].ToString()},
                        { "StepName",dr["StepName"].ToString()},
                        { "SenderName",dr["SenderName"].ToString()},
                        { "ReceiveTime",dr["ReceiveTime"].ToString().ToDateTime().ToShortDateTimeString()},
                        { "ReceiveName",dr["ReceiveName"].ToString()},
                        { "Status",taskBll.GetExecuteTypeTitle(dr["ExecuteType"].ToString().ToInt(),null)},
                        { "Opation",new JObject{{"buttons",buttons}} }
                    };
                array.Add(d);
            }
            // The response has the same total-plus-rows shape as the other lists.
            var obj = new JObject { { "total", totalNumber } };
            obj.Add("rows", array);
            return Tools.GetReturnJsonString(0, "", null, obj);
        }
    }
}
