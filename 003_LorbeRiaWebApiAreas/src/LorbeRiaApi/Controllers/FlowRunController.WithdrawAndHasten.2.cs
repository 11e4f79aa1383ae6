/*
 * Exposes flow-task endpoints on the partial FlowRunController for withdrawing a handled task or a
 * delegation, sending hasten messages, listing a group's processing history, and reading or
 * storing the handlers chosen for next steps. Each action reads its ids from the query string or
 * form and loads tasks through FlowTask, most of them by group id. Where required, it checks that
 * the caller is the task's receiver or delegating user, then answers with a JSON string from
 * Tools.GetReturnJsonString carrying a localized message. Withdraw is the only action that also
 * runs configured step events, queuing the SQL ones with the task update and invoking the method
 * ones around it. Each request creates its own business objects, so nothing is kept between calls.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    public partial class FlowRunController : ControllerBase
    {
        /// <summary>
        /// 撤回已退回或退回通过的任务
        /// </summary>
        [ApiValidate, HttpGet("Withdraw")]
        public string Withdraw()
        {
            // Both taskid and groupid must parse as Guids; if either fails, the action returns
            // ParameterError before touching any data.
            Guid taskGuid;
            var taskId = Request.Querys("taskid");
            var groupId1 = Request.Querys("groupid");

            if (!taskId.IsGuid(out taskGuid) || !groupId1.IsGuid(out Guid groupId)) 
                return Tools.GetReturnJsonString(false, localizer["ParameterError"].Value, null, null);
            var bll = new FlowTask();
            // The whole group is loaded once, and both the current task and its successors are
            // then found in this in-memory list.
            var tasks = bll.GetListByGroupId(groupId);
            var currentTask1 = tasks.Find(p => p.Id == taskGuid);
            if (currentTask1 == null)
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value, null, null);
            // Only the task's own receiver may withdraw it; any other caller gets
            // YourCannotHandleTask.
            if (currentTask1.ReceiveId != Current.GetUserId(Request))
                return Tools.GetReturnJsonString(false, localizer["YourCannotHandleTask"].Value, null, null);
            // Successors are tasks whose PrevId is the current task and whose Status is zero or
            // below. Successors with a higher status are left alone, and if no successor matches,
            // the withdraw is refused.
            var nextTaks = tasks.FindAll(p => (p.PrevId == taskGuid && p.Status <= 0));
            if (nextTaks.Count == 0)
                return Tools.GetReturnJsonString(false, localizer["CannotWithdraw"].Value, null, null);
            // Every matching successor is deleted in the same Update call that restores the
            // current task.
            var deleteTasks = new List<LorbeRia.Model.FlowTask>();
            foreach (var o in nextTaks)
            {
                deleteTasks.Add(o);
            }
            var updateTasks = new List<LorbeRia.Model.FlowTask>();
            var currentTask = tasks.Find(p => p.Id == taskGuid);
            if (currentTask == null)
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value, null, null);
            // Clears what the earlier handling recorded: status, execute type and sign flag go
            // back to 0, comments are emptied and the completion time is removed.
            currentTask.Status = 0;
            currentTask.ExecuteType = 0;
            currentTask.Comments = "";
            currentTask.IsSign = 0;
            currentTask.CompletedTime1 = null;
            updateTasks.Add(currentTask);
            //撤回配置的事件
            var flowBll = new Flow();
            // The flow definition may be null; then step is null too and none of the back events
            // below run.
            var flowRunModel = flowBll.GetFlowRunModel(currentTask.FlowId);
            var step = flowRunModel?.Steps.Find(p => p.Id == currentTask.StepId);
            // Each queued entry holds the SQL text, its parameters and an int tag: 0 for the
            // before-event and 1 for the after-events. All of them are handed to Update.
            var eventSqls = new List<(string, object[], int)>();
            var eventParam = new LorbeRia.Model.FlowRunModel.EventParam
            {
                FlowId = currentTask.FlowId,
                StepId = currentTask.StepId,
                FlowRunModel = flowRunModel,
                GroupId = currentTask.GroupId,
                InstanceId = currentTask.InstanceId,
                TaskId = currentTask.Id,
                TaskTitle = currentTask.Title
            };
            if (step != null)
            {
                if (!step.StepEvent.BackBefore.IsNullOrWhiteSpace())
                {
                    // For a value like "[sql] update ...", the text after the prefix goes through
                    // Wildcard.Filter and is queued with task id, instance id and group id, in
                    // that order.
                    if (step.StepEvent.BackBefore.Trim().StartsWith("[sql]"))
                    {
                        eventSqls.Add((
                            Wildcard.Filter(step.StepEvent.BackBefore.Trim().Substring("[sql]".Length)),
                            new object[] { eventParam.TaskId, eventParam.InstanceId, eventParam.GroupId }, 0));
                    }
                    else
                    {
                        // A non-SQL before-event is invoked at once, before any task change is
                        // written. An exception from it is only logged, and the withdraw carries
                        // on.
                        var (_, exception) = LorbeRia.Utility.Tools.ExecuteMethod(step.StepEvent.BackBefore.Trim(), new object[] { eventParam });
                        if (exception != null)
                            Log.Add("撤回任务时执行退回前事件发生了错误-" + flowRunModel.Name + "-" + step.Name + "-" + step.StepEvent.BackBefore,
                                "参数：" + eventParam + " 错误：" + exception.Message + exception.StackTrace + exception.Source);
                    }
                }
                // SQL forms of BackAfter and BackPassAfter are queued here. Their method forms are
                // invoked further down, only after Update has been called.
                if (!step.StepEvent.BackAfter.IsNullOrWhiteSpace() && step.StepEvent.BackAfter.Trim().StartsWith("[sql]"))
                {
                    eventSqls.Add((
                        Wildcard.Filter(step.StepEvent.BackAfter.Trim().Substring("[sql]".Length)),
                        new object[] { eventParam.TaskId, eventParam.InstanceId, eventParam.GroupId }, 1));
                }
                if (!step.StepEvent.BackPassAfter.IsNullOrWhiteSpace() && step.StepEvent.BackPassAfter.Trim().StartsWith("[sql]"))
                {
                    eventSqls.Add((
                        Wildcard.Filter(step.StepEvent.BackPassAfter.Trim().Substring("[sql]".Length)),
                        new object[] { eventParam.TaskId, eventParam.InstanceId, eventParam.GroupId }, 1));
                }
            }
            // One call receives the deletions, the restored current task and all queued event SQL
            // together.
            bll.Update(deleteTasks, updateTasks, null, eventSqls);
            // A method-form after-event runs after the update. Its exception is logged, and
            // success is still returned.
            if (step != null && !step.StepEvent.BackAfter.IsNullOrWhiteSpace() && !step.StepEvent.BackAfter.Trim().StartsWith("[sql]"))
            {
                var (_, exception) = LorbeRia.Utility.Tools.ExecuteMethod(step.StepEvent.BackAfter.Trim(), new object[] { eventParam });
                if (exception != null)
                    Log.Add("撤回任务时执行退回后事件发生了错误-" + flowRunModel.Name + "-" + step.Name + "-" + step.StepEvent.BackAfter,
                        "参数：" + eventParam + " 错误：" + exception.Message + exception.StackTrace + exception.Source);
            }
            if (step != null && !step.StepEvent.BackPassAfter.IsNullOrWhiteSpace() && !step.StepEvent.BackPassAfter.Trim().StartsWith("[sql]"))
            {
                var (_, exception) = LorbeRia.Utility.Tools.ExecuteMethod(step.StepEvent.BackPassAfter.Trim(), new object[] { eventParam });
                if (exception != null)
                    Log.Add("撤回任务时执行退回通过后事件发生了错误-" + flowRunModel.Name + "-" + step.Name + "-" + step.StepEvent.BackPassAfter,
                        "参数：" + eventParam + " 错误：" + exception.Message + exception.StackTrace + exception.Source);
            }

            // Reached even when event methods failed, since their errors are only written to the
            // log.
            return Tools.GetReturnJsonString(true, localizer["WithdrawSuccessfully"].Value, null, null);
        }
        /// <summary>
        /// 撤回委托的任务
        /// </summary>
        [ApiValidate,HttpGet("WithdrawEntrust")]
        public string WithdrawEntrust()
        {
            // Only taskid is needed here, because the task is loaded directly instead of through
            // its group.
            var taskId = Request.Querys("taskid");

            if (!taskId.IsGuid(out Guid taskGuid))
                return Tools.GetReturnJsonString(false, localizer["TaskIdError"].Value, null, null);
            var bll = new FlowTask();
            var task = bll.Get(taskGuid);
            if (task == null)
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value, null, null);
            // A task counts as delegated only when EntrustUserId is set, and only that delegating
            // user may take it back.
            if (task.EntrustUserId == null)
                return Tools.GetReturnJsonString(false, localizer["TaskIsNotWtTask"].Value, null, null);
            if (task.EntrustUserId.Value != Current.GetUserId(Request))
                return Tools.GetReturnJsonString(false, localizer["YourCannotHandleTask"].Value, null, null);
            // Hands the task back to the delegating user by making them the receiver with their
            // looked-up name, clearing the delegation and note, and then saving with a single
            // Update.
            task.ReceiveId = task.EntrustUserId.Value;
            task.ReceiveName = new User().GetName(task.EntrustUserId.Value);
            task.EntrustUserId = null;
            task.Note = "";
            bll.Update(task);
            return Tools.GetReturnJsonString(true, localizer["WithdrawSuccessfully1"].Value, null, null);
        }
        /// <summary>
        /// 获取催办默认信息
        /// </summary>
        [ApiValidate,HttpGet("GetHastenInfo")]
        public string GetHastenInfo()
        {
            Guid taskGuid;
            var taskId = Request.Querys("taskid");
            var groupId1 = Request.Querys("groupid");

            if (!taskId.IsGuid(out taskGuid) || !groupId1.IsGuid(out Guid groupId))
                return Tools.GetReturnJsonString(false, localizer["ParameterError"].Value, null, null);
            var bll = new FlowTask();
            var tasks = bll.GetListByGroupId(groupId);
            // Hasten recipients are the successors of the given task whose status is 0 or 1; if
            // there are none, ParameterError is returned.
            var currentNextTasks = tasks.FindAll(p => (p.PrevId == taskGuid && p.Status.In(new int[] { 0, 1 })));
            if (currentNextTasks.Count == 0)
                return Tools.GetReturnJsonString(false, localizer["ParameterError"].Value, null, null);
            var result = new JObject();
            var users = new JArray();
            foreach (var o in currentNextTasks)
            {
                // Duplicates are dropped with JToken.DeepEquals on the value and title pair. For
                // example, one receiver holding two successor tasks appears once in users.
                var user = new JObject { { "value", o.ReceiveId }, { "title", o.ReceiveName } };
                if (o.Status.In(new int[] { 0, 1 }) && !users.Any(u => JToken.DeepEquals(u, user)))
                {
                    users.Add(user);
                }
            }
            result.Add("users", users);
            // The default text is built from a localized prefix, the title of the first successor
            // and a localized suffix.
            result.Add("contents", localizer["YourHasTodoTask"].Value + currentNextTasks.FirstOrDefault().Title +
                               localizer["YourHasTodoTaskHandle"].Value);
            return Tools.GetReturnJsonString(true, "", null, result);
        }
        /// <summary>
        /// 保存催办
        /// </summary>
        [ApiValidate,HttpPost("SaveHasten")]
        public string SaveHasten()
        {
            // UserId is a comma-separated list of user Guids. The group id is read from the form
            // key "GropuId", exactly as written.
            var userid = Request.Forms("UserId");
            var type = Request.Forms("Type");
            var contents = Request.Forms("Contents");
            var groupId = Request.Forms("GropuId");
            var taskid = Request.Forms("TaskId");

            var bll = new FlowTask();
            var tasks = bll.GetListByGroupId(groupId.ToGuid());

            // Candidates are the group's tasks whose PrevId equals the posted TaskId.
            var tasksFind = tasks.FindAll(p => p.PrevId == taskid.ToGuid());
            var sendTask = new List<LorbeRia.Model.FlowTask>();
            // Example: "a,a,x", where x is not a Guid, yields one task for user a, because x is
            // skipped and the second a is already in sendTask. Only tasks with status 0 or 1
            // qualify.
            foreach (var o in userid.Split(','))
            {
                bool success = o.IsGuid(out Guid userGuid);
                if (!success)
                {
                    continue;
                }
                var task = tasksFind.Find(p => p.ReceiveId == userGuid && p.Status.In(new[] { 0, 1 }));
                if (task != null && !sendTask.Exists(p => p.ReceiveId == userGuid))
                    sendTask.Add(task);
            }

            // The message goes out with the current user as sender and with the posted type and
            // contents. An empty list still reaches SendMessage, and the response is success.
            bll.SendMessage(sendTask, Current.GetUser(Request), type, contents);

            return Tools.GetReturnJsonString(true, localizer["UrgingSuccessfully"].Value, null, null);
        }
        /// <summary>
        /// 获取流程处理记录
        /// </summary>
        [ApiValidate,HttpGet("GetProcess")]
        public string GetProcess()
        {
            var groupid = Request.Querys("groupid");
            var stepid = Request.Querys("stepid");
            var serverurl = Request.Querys("serverurl");
            // Sub-flow mode is on only when issubflow is exactly "1".
            var issubflow = Request.Querys("issubflow")=="1";

            bool success = groupid.IsGuid(out Guid groupGuid);
            if (!success)
                return Tools.GetReturnJsonString(false, localizer["ParameterError"].Value, null, null);
            var userId = Current.GetUserId(Request);
            var bll = new FlowTask();
            var userBll = new User();
            var organizeBll = new Organize();
            var fileBll = new FileManage();
            List<LorbeRia.Model.FlowTask> tasks;
            if (issubflow)
            {
                // In sub-flow mode, the parent group's tasks at the given step that carry a
                // SubFlowGroupId are sorted by Sort descending. The first one's sub-flow group is
                // then listed instead, and when none exist the list is empty.
                var taskss = bll.GetListByGroupId(groupGuid).OrderByDescending(p => p.Sort).Where(p => p.SubFlowGroupId.IsGuid() && p.StepId == stepid.ToGuid());
                tasks = taskss.Any() ? bll.GetListByGroupId(taskss.FirstOrDefault().SubFlowGroupId.ToGuid()) : new List<LorbeRia.Model.FlowTask>();
            }
            else
            {
                tasks = bll.GetListByGroupId(groupGuid);
            }

            // A result of -1 from IsOpenProcess denies viewing the history.
            if (bll.IsOpenProcess(userId, tasks) == -1)
                return Tools.GetReturnJsonString(false, localizer["CannotViewProcess"].Value, null, null);
            var list = new JArray();
            foreach (var o in tasks)
            {
                // A task with TaskType 11 and OtherType 20 together is listed only to its sender
                // or receiver. Every other task is listed to any caller who passed the check
                // above.
                if (o.TaskType != 11 || o.OtherType != 20 ||
                    o.SenderId == userId || o.ReceiveId == userId)
                {
                    // "Status" holds a localized title derived from ExecuteType, while the raw
                    // Status value is sent as "Status1".
                    var task = new JObject{
                        {"Id",o.Id.ToString()},
                        {"FlowId",o.FlowId.ToString()},
                        {"StepId",o.StepId.ToString()},
                        {"StepName",o.StepName},
                        { "SenderName",o.SenderName},
                        { "ReceiveTime",o.ReceiveTime.ToShortDateTimeString()},
                        { "ReceiveName",o.ReceiveName},
                        { "TaskType",o.TaskType},
                        { "OtherType",o.OtherType},
                        { "ReceiveOrg","" },
                        { "CompletedTime1",o.CompletedTime1.HasValue?o.CompletedTime1.Value.ToShortDateTimeString():string.Empty },
                        { "Status",bll.GetExecuteTypeTitle(o.ExecuteType,localizer)},
                        { "Status1",o.Status},
                        { "ExecuteType",o.ExecuteType},
                        { "Comments",o.Comments},
                        { "Attachment",fileBll.GetFileShowArray(o.Attachment, FileManage.RootPath, serverurl)},
                        { "IsSign",o.IsSign},
                        { "Note",o.Note}
                    };
                    // Signed entries get a signature source for the receiver, or an empty string
                    // when that user cannot be loaded.
                    if(o.IsSign==1){
                        var receiveUser = userBll.Get(o.ReceiveId);
                        task.Add("SignSrc", receiveUser==null?"":userBll.GetSignSrcVue(receiveUser.Id.ToString(), receiveUser.Name));
                    }
                    list.Add(task);
                }
            }
            // The message slot carries "BeforeStepId|GroupId" of the first task with a non-empty
            // BeforeStepId, or "" if there is none. The task rows go in the data slot.
            var backTask = tasks.Find(p => p.BeforeStepId.HasValue && p.BeforeStepId.Value.IsNotEmptyGuid());
            return Tools.GetReturnJsonString(true, backTask == null ? "" : backTask.BeforeStepId.Value.ToString() + "|" + backTask.GroupId.ToString(), list, null);
        }
        /// <summary>
        /// 获取下一步可选的步骤及办理人
        /// </summary>
        [ApiValidate,HttpGet("GetNextSteps")]
        public string GetNextSteps()
        {
            var stepId = Request.Querys("stepid");
            var flowId = Request.Querys("flowid");
            var taskId = Request.Querys("taskid");
            var groupId = Request.Querys("groupid");
            if (!flowId.IsGuid(out Guid flowGuid))
                return Tools.GetReturnJsonString(false, localizer["FlowIdError"].Value, null, null);
            // The task id is only checked for Guid form and is never loaded; a non-Guid value
            // returns FirstSaveTask.
            if (!taskId.IsGuid())
                return Tools.GetReturnJsonString(false, localizer["FirstSaveTask"].Value, null, null);
            var bll = new Flow();
            var taskBll = new FlowTask();
            var flow = bll.GetFlowRunModel(flowGuid);
            if (flow == null)
                return Tools.GetReturnJsonString(false, localizer["NotFoundFlowRunModel"].Value, null, null);
            // When stepid is missing or is not a Guid, the flow's first step is used as the
            // current step.
            if (!stepId.IsGuid(out Guid currentStepId))
                currentStepId = flow.FirstStepId;
            var nextSteps = bll.GetAllNextSteps(flow, currentStepId);
            // These are handlers already saved on the group's tasks, keyed by step id and looked
            // up for each next step below.
            var findNextMember = taskBll.GetNextStepsHandle(taskBll.GetListByGroupId(groupId.ToGuid()));
            var array = new JArray();
            foreach (var o in nextSteps)
            {
                // Each next step becomes {id, name, member}, with member left as an empty string
                // when no handler was saved for that step.
                array.Add(new JObject { { "id", o.Id }, { "name", o.Name }, { "member", findNextMember.ContainsKey(o.Id) ? findNextMember[o.Id] : string.Empty } });
            }
            return Tools.GetReturnJsonString(true, "", array, null);
        }
        /// <summary>
        /// 保存步骤处理者
        /// </summary>
        [ApiValidate,HttpPost("SaveStepsProcessor")]
        public string SaveStepsProcessor()
        {
            // length tells how many indexed form entries to read; a length of zero or less stores
            // an empty array.
            var length = Request.Querys("length").ToInt(0);
            var taskId = Request.Querys("taskid");

            if (!taskId.IsGuid(out Guid taskGuid))
                return Tools.GetReturnJsonString(false, localizer["TaskIdError"].Value, null, null);
            var bll = new FlowTask();
            var task = bll.Get(taskGuid);
            if (task == null)
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value, null, null);
            // Only the task's receiver may set the handlers for its next steps.
            if (task.ReceiveId != Current.GetUserId(Request))
                return Tools.GetReturnJsonString(false, localizer["YourCannotHandleTask"].Value, null, null);
            var result = new JArray();
            // Example: with length=2, the loop reads form fields "0[id]", "0[member]", "1[id]" and
            // "1[member]" into two {stepId, handle} objects.
            for (int i = 0; i < length; i++)
            {
                var id = Request.Forms(i + "[id]");
                var member = Request.Forms(i + "[member]");
                var jobj = new JObject { { "stepId", id }, { "handle", member } };
                result.Add(jobj);
            }
            // Stored as compact JSON, replacing any earlier value, and saved with one Update of
            // the task.
            task.NextStepsHandle = result.ToString(Newtonsoft.Json.Formatting.None);
            bll.Update(task);
            return Tools.GetReturnJsonString(true, localizer["SetSuccessfully"].Value, null, null);
        }
    }
}
