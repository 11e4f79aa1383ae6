/*
 * Handles workflow task actions for the signed-in user: withdrawing a task already sent on, taking
 * back a delegated task, reminding pending receivers, listing a group's processing history, and
 * reading or saving chosen handlers for next steps. Each action reads ids from the query string or
 * form, loads tasks through Business.FlowTask and answers with the JSON string built by
 * Tools.GetReturnJsonString. Withdraw, WithdrawEntrust and SaveStepsProcessor compare the task's
 * receiver or delegator with Current.GetUserId(Request) before changing anything. Withdraw queues
 * the step's "[sql]" back events into the same update that resets the task, and runs the other
 * back events as methods before or after it. GetHastenInfo and SaveHasten select the same
 * successor tasks, so the users offered for reminding match those who can receive one.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using LorbeRia.Business;
using LorbeRia.Model;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;

using static LorbeRia.Model.FlowRunModel;

using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
/*
流转任务接口控制器
 * */
    //
    // 摘要:
    //     流转任务接口控制器类
    public partial class FlowRunController : ControllerBase
    {
        //
        // 摘要:
        //     撤回当前任务
        //
        // 参数:
        //   taskId0:
        //     任务ID
        //
        //   groupId0:
        //     分组ID
        //
        // 返回结果:
        //     Json字符串
        [HttpGet("Withdraw")]
        [ApiValidate]
        public string Withdraw()
        {
            var taskId0 = Request.Querys("taskid");
            var groupId0 = Request.Querys("groupid");
            // Both ids must parse as Guids; otherwise a parameter error is returned before any
            // lookup.
            if (!taskId0.IsGuid(out Guid taskGuid) || !groupId0.IsGuid(out Guid groupid))
            {
                return Tools.GetReturnJsonString(false, localizer["ParameterError"].Value);
            }

            var taskBll = new Business.FlowTask();
            // The whole group is loaded once, and the current task and its successors are all
            // found in this one list.
            var tasks = taskBll.GetListByGroupId(groupid);
            var task = tasks.Find(p => p.Id == taskGuid);
            if (task == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value);
            }
            // Only the receiver of the task may withdraw it.
            if (task.ReceiveId != Current.GetUserId(Request))
            {
                return Tools.GetReturnJsonString(false, localizer["YourCannotHandleTask"].Value);
            }



            // Successors are tasks whose PrevId is this task and whose Status is 0 or below. Those
            // with a higher Status are left out, and if no successor qualifies the withdraw is
            // refused.
            var deleteTasks = tasks.FindAll(p => p.PrevId == taskGuid && p.Status <= 0);
            if (deleteTasks.Count == 0)
            {
                return Tools.GetReturnJsonString(false, localizer["CannotWithdraw"].Value);
            }

            // Despite its name this list holds task models; it is passed as the first list to
            // taskBll.Update.
            var taskGuids = new List<Model.FlowTask>();
            foreach (var item in deleteTasks)
            {
                taskGuids.Add(item);
            }
            var taskList = new List<Model.FlowTask>();

            // This finds the same list entry as task, so the changes below apply to that object.
            var currentTask = tasks.Find(p => p.Id == taskGuid);
            if (currentTask == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value);
            }
            // The task returns to Status 0 with no execute type, empty comments, unsigned and no
            // completion time.
            currentTask.Status = 0;
            currentTask.ExecuteType = 0;
            currentTask.Comments = "";
            currentTask.IsSign = 0;
            currentTask.CompletedTime1 = null;
            taskList.Add(currentTask);


            // If the flow run model is null, step is null through the ?. operator and every back
            // event is skipped.
            var flowRun = new Business.Flow().GetFlowRunModel(currentTask.FlowId);
            var step = flowRun?.Steps.Find(p => p.Id == currentTask.StepId);
            // Each tuple holds SQL text, its parameters (task id, instance id, group id) and a
            // flag that is 0 for the before event and 1 for the two after events.
            var filterCommands = new List<(string, object[], int)>();
            var parameter = new EventParam
            {
                FlowId = currentTask.FlowId,
                StepId = currentTask.StepId,
                FlowRunModel = flowRun,
                GroupId = currentTask.GroupId,
                InstanceId = currentTask.InstanceId,
                TaskId = currentTask.Id,
                TaskTitle = currentTask.Title
            };
            //驳回发送前
            if (step != null)
            {
                // A BackBefore starting with "[sql]" is queued as a command; any other text is run
                // at once as a method, before the update.
                if (!string.IsNullOrWhiteSpace(step.StepEvent.BackBefore))
                {
                    if (step.StepEvent.BackBefore.Trim().StartsWith("[sql]"))
                    {
                        // The text is trimmed and passed through Filter, then the first five
                        // characters are cut off, so "[sql]UPDATE t" becomes "UPDATE t".
                        var cmd9 = step.StepEvent.BackBefore.Trim().Filter();
                        filterCommands.Add((cmd9.Substring("[sql]".Length), new[] { parameter.TaskId as object, parameter.InstanceId, parameter.GroupId }, 0));
                    }
                    else
                    {
                        var method = Utility.Tools.ExecuteMethod(step.StepEvent.BackBefore.Trim(), new object[] { parameter });
                        var result = method.result;
                        var ex = method.ex;
                        // A failing event is only logged, with flow name, step name, event text
                        // and parameters; the withdraw still goes ahead.
                        if (ex != null)
                        {
                            Business.Log.Add("撤回任务时执行退回前事件发生了错误-" + flowRun.Name + "-" + step.Name + "-" + step.StepEvent.BackBefore, "参数：" + parameter.ToString() + " 错误：" + ex.Message + ex.StackTrace + ex.Source);
                        }
                    }
                }
                //驳回发送后
                if (!string.IsNullOrWhiteSpace(step.StepEvent.BackAfter) && step.StepEvent.BackAfter.Trim().StartsWith("[sql]"))
                {
                    // Only SQL BackAfter events are queued here; method ones run after the update.
                    var cmd9 = step.StepEvent.BackAfter.Trim().Filter();
                    filterCommands.Add((cmd9.Substring("[sql]".Length), new[] { parameter.TaskId as object, parameter.InstanceId, parameter.GroupId }, 1));
                }
                //驳回通过后
                if (!string.IsNullOrWhiteSpace(step.StepEvent.BackPassAfter) && step.StepEvent.BackPassAfter.Trim().StartsWith("[sql]"))
                {
                    // BackPassAfter follows the same rule as BackAfter, with flag 1.
                    var cmd10 = step.StepEvent.BackPassAfter.Trim().Filter();
                    filterCommands.Add((cmd10.Substring("[sql]".Length), new[] { parameter.TaskId as object, parameter.InstanceId, parameter.GroupId }, 1));
                }
            }

            // The successor list, the reset current task and the queued SQL commands are handed to
            // one Update call.
            taskBll.Update(taskGuids, taskList, null, filterCommands);

            //驳回发送后
            if (step != null && !string.IsNullOrWhiteSpace(step.StepEvent.BackAfter) && !step.StepEvent.BackAfter.Trim().StartsWith("[sql]"))
            {
                // Method-based after events run only after the update has been called, each with a
                // fresh EventParam holding the same values.
                var parameter1 = new EventParam
                {
                    FlowId = currentTask.FlowId,
                    StepId = currentTask.StepId,
                    FlowRunModel = flowRun,
                    GroupId = currentTask.GroupId,
                    InstanceId = currentTask.InstanceId,
                    TaskId = currentTask.Id,
                    TaskTitle = currentTask.Title
                };
                var method = Utility.Tools.ExecuteMethod(step.StepEvent.BackAfter.Trim(), new object[] { parameter1 });
                var result = method.result;
                var ex = method.ex;
                if (ex != null)
                {
                    Business.Log.Add("撤回任务时执行退回后事件发生了错误-" + flowRun.Name + "-" + step.Name + "-" + step.StepEvent.BackAfter, "参数：" + parameter1.ToString() + " 错误：" + ex.Message + ex.StackTrace + ex.Source);
                }
            }
            //驳回通过后
            if (step != null && !string.IsNullOrWhiteSpace(step.StepEvent.BackPassAfter) && !step.StepEvent.BackPassAfter.Trim().StartsWith("[sql]"))
            {
                // Same pattern for BackPassAfter; a failure is logged and does not stop the
                // response.
                var parameter1 = new EventParam
                {
                    FlowId = currentTask.FlowId,
                    StepId = currentTask.StepId,
                    FlowRunModel = flowRun,
                    GroupId = currentTask.GroupId,
                    InstanceId = currentTask.InstanceId,
                    TaskId = currentTask.Id,
                    TaskTitle = currentTask.Title
                };
                var method = Utility.Tools.ExecuteMethod(step.StepEvent.BackPassAfter.Trim(), new object[] { parameter1 });
                var result = method.result;
                var ex = method.ex;
                if (ex != null)
                {
                    Business.Log.Add("撤回任务时执行退回通过后事件发生了错误-" + flowRun.Name + "-" + step.Name + "-" + step.StepEvent.BackPassAfter, "参数：" + parameter1.ToString() + " 错误：" + ex.Message + ex.StackTrace + ex.Source);
                }
            }

            // Success is returned even when an event method logged an error.
            return Tools.GetReturnJsonString(true, localizer["WithdrawSuccessfully"].Value);
        }


        //
        // 摘要:
        //     撤回当前委托任务
        //
        // 参数:
        //   taskId:
        //     任务ID
        //
        // 返回结果:
        //     Json字符串
        [HttpGet("WithdrawEntrust")]
        [ApiValidate]
        public string WithdrawEntrust()
        {
            var taskId = Request.Querys("taskid");
            // Only the task id is needed, since the task itself records who delegated it.
            if (!taskId.IsGuid(out Guid taskGuid))
            {
                return Tools.GetReturnJsonString(false, localizer["TaskIdError"].Value);
            }

            var taskbll = new Business.FlowTask();
            var task = taskbll.Get(taskGuid);
            if (task == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value);
            }
            // A task with no EntrustUserId was never delegated, so there is nothing to take back.
            if (task.EntrustUserId == null)
            {
                return Tools.GetReturnJsonString(false, localizer["TaskIsNotWtTask"].Value);
            }
            // Only the user who delegated the task may take it back.
            if (task.EntrustUserId.Value != Current.GetUserId(Request))
            {
                return Tools.GetReturnJsonString(false, localizer["YourCannotHandleTask"].Value);
            }
            // The receiver reverts to the delegator and the name is looked up before EntrustUserId
            // is cleared, because the lookup reads it. The note is emptied and the task saved.
            task.ReceiveId = task.EntrustUserId.Value;
            task.ReceiveName = new Business.User().GetName(task.EntrustUserId.Value);
            task.EntrustUserId = null;
            task.Note = "";
            taskbll.Update(task);
            return Tools.GetReturnJsonString(true, localizer["WithdrawSuccessfully1"].Value);
        }


        //
        // 摘要:
        //     获取催办信息
        //
        // 参数:
        //   taskId:
        //     任务ID
        //
        // 返回结果:
        //     Json字符串
        [HttpGet("GetHastenInfo")]
        [ApiValidate]
        public string GetHastenInfo()
        {
            var taskId0 = Request.Querys("taskid");
            var groupId0 = Request.Querys("groupid");
            // Same parameter check as Withdraw.
            if (!taskId0.IsGuid(out Guid taskGuid) || !groupId0.IsGuid(out Guid groupid))
            {
                return Tools.GetReturnJsonString(false, localizer["ParameterError"].Value);
            }

            var taskBll = new Business.FlowTask();
            var tasks = taskBll.GetListByGroupId(groupid);
            // Pending successors are those whose PrevId is this task and whose Status is 0 or 1;
            // with none, a parameter error is returned.
            var myTasks = tasks.FindAll(p => p.PrevId == taskGuid && p.Status.In(0, 1));
            if (myTasks.Count == 0)
            {
                return Tools.GetReturnJsonString(false, localizer["ParameterError"].Value);
            }

            var obj = new JObject();
            var arr = new JArray();
            foreach (var item in myTasks)
            {
                var obj1 = new JObject
                {
                    ["value"] = item.ReceiveId,
                    ["title"] = item.ReceiveName
                };
                // Entries are compared by value and title, so two pending tasks for the same user
                // yield one entry.
                if (item.Status.In(0, 1) && !arr.Any(u => JToken.DeepEquals(u, obj1)))
                {
                    arr.Add(obj1);
                }
            }
            obj.Add("users", arr);
            // The text uses the first successor's title between two localized fragments; the list
            // is known to be non-empty here.
            obj.Add("contents", localizer["YourHasTodoTask"].Value + myTasks.FirstOrDefault().Title + localizer["YourHasTodoTaskHandle"].Value);
            // The users and the reminder text travel in the data object, with an empty message.
            return Tools.GetReturnJsonString(true, "", null, obj);
        }




        //
        // 摘要:
        //     保存催办
        //
        // 参数:
        //   taskId:
        //     任务ID
        //
        // 返回结果:
        //     Json字符串
        [HttpPost("SaveHasten")]
        [ApiValidate]
        public string SaveHasten()
        {
            var sendtoUid = Request.Forms("UserId");
            var type = Request.Forms("Type");
            var contents = Request.Forms("Contents");
            // The form key is read exactly as "GropuId".
            var group = Request.Forms("GropuId");
            var taskId = Request.Forms("TaskId");
            var taskbll = new Business.FlowTask();
            var tasks = taskbll.GetListByGroupId(group.ToGuid());
            // Same successor selection as GetHastenInfo, so only users offered there can be
            // reached.
            var myTasks = tasks.FindAll(p => p.PrevId == taskId.ToGuid() && p.Status.In(0, 1));
            var sendTasks = new List<Model.FlowTask>();
            // UserId is a comma-separated list. Non-Guid entries and users without a pending
            // successor are skipped, and a repeated user is kept once: "a,b,a,x" gives the tasks
            // of a and b.
            foreach (var item0 in sendtoUid.Split(','))
            {
                if (item0.IsGuid(out Guid userGuid))
                {
                    var task = myTasks.Find(p => p.ReceiveId == userGuid);
                    if (task != null)
                    {
                        if (!sendTasks.Exists(p => p.ReceiveId == userGuid))
                        {
                            sendTasks.Add(task);
                        }
                    }
                }
            }

            // The current user is the sender; type and contents pass through unchanged.
            taskbll.SendMessage(sendTasks, Current.GetUser(Request), type, contents);
            return Tools.GetReturnJsonString(true, localizer["UrgingSuccessfully"].Value);
        }


        //
        // 摘要:
        //     获取处理过程
        //
        // 参数:
        //   groupId:
        //     分组ID
        //
        //   serverUrl:
        //     服务器地址
        //
        //   isSubFlow:
        //     是否子流程
        //
        //   stepId:
        //     步骤ID
        //
        // 返回结果:
        //     自定义JSON
        [HttpGet("GetProcess")]
        [ApiValidate]
        public string GetProcess()
        {
            var groupId = Request.Querys("groupid");
            var stepId = Request.Querys("stepid");
            var serverUrl = Request.Querys("serverurl");
            // Sub-flow mode is on only when issubflow is exactly "1".
            var isSubFlow = "1".Equals(Request.Querys("issubflow"));
            if (!groupId.IsGuid(out Guid groupGuid))
            {
                return Tools.GetReturnJsonString(false, localizer["ParameterError"].Value);
            }
            var logonUserId = Current.GetUserId(Request);
            var bll0 = new Business.FlowTask();
            var user = new Business.User();
            var organize = new Business.Organize();
            var file = new Business.FileManage();

            var tasks = new List<Model.FlowTask>();
            if (isSubFlow)
            {
                // In sub-flow mode the parent group's task at the given step with the highest Sort
                // and a Guid SubFlowGroupId is chosen, and that sub-flow group's tasks are listed
                // instead.
                var subTask = bll0.GetListByGroupId(groupGuid).OrderByDescending(p => p.Sort)
                    .Where(p => p.SubFlowGroupId.IsGuid() && p.StepId == stepId.ToGuid()).FirstOrDefault();
                // If no such task exists, the list is empty.
                tasks = subTask == null ? new List<Model.FlowTask>() : bll0.GetListByGroupId(subTask.SubFlowGroupId.ToGuid());
            }
            else
            {
                tasks = bll0.GetListByGroupId(groupGuid);
            }
            // A result of -1 denies viewing; any other value lets the listing proceed.
            if (bll0.IsOpenProcess(logonUserId, tasks) == -1)
            {
                return Tools.GetReturnJsonString(false, localizer["CannotViewProcess"].Value);
            }

            var arr = new JArray();
            foreach (var item in tasks)
            {
                // Tasks with TaskType 11 and OtherType 20 are shown only to their sender or
                // receiver.
                if (item.TaskType == 11 && item.OtherType == 20 && item.SenderId != logonUserId && item.ReceiveId != logonUserId)
                {
                    continue;
                }

                // Status holds the localized execute-type title while Status1 holds the raw
                // status; ReceiveOrg is always empty.
                var obj = new JObject
                {
                    ["Id"] = item.Id.ToString(),
                    ["FlowId"] = item.FlowId.ToString(),
                    ["StepId"] = item.StepId.ToString(),
                    ["StepName"] = item.StepName,
                    ["SenderName"] = item.SenderName,
                    ["ReceiveTime"] = item.ReceiveTime.ToShortDateTimeString(),
                    ["ReceiveName"] = item.ReceiveName,
                    ["TaskType"] = item.TaskType,
                    ["OtherType"] = item.OtherType,
                    ["ReceiveOrg"] = "",
                    ["CompletedTime1"] = item.CompletedTime1.HasValue ? item.CompletedTime1.Value.ToShortDateTimeString() : string.Empty,
                    ["Status"] = bll0.GetExecuteTypeTitle(item.ExecuteType, localizer),
                    ["Status1"] = item.Status,
                    ["ExecuteType"] = item.ExecuteType,
                    ["Comments"] = item.Comments,
                    ["Attachment"] = file.GetFileShowArray(item.Attachment, Business.FileManage.RootPath, serverUrl),
                    ["IsSign"] = item.IsSign,
                    ["Note"] = item.Note
                };
                // A signature source is added only for signed tasks, and is empty when the
                // receiver's user record is missing.
                if (item.IsSign == 1)
                {
                    var u = user.Get(item.ReceiveId);
                    obj.Add("SignSrc", u == null ? "" : user.GetSignSrcVue(u.Id.ToString(), u.Name));
                }
                arr.Add(obj);
            }
            // The message carries "BeforeStepId|GroupId" from the first task with a non-empty
            // BeforeStepId, or is empty when none has one.
            var beforeTask = tasks.Find(p => p.BeforeStepId.HasValue && p.BeforeStepId.Value.IsNotEmptyGuid());
            return Tools.GetReturnJsonString(true, beforeTask == null ? "" : beforeTask.BeforeStepId.Value.ToString() + "|" + beforeTask.GroupId.ToString(), arr, null);
        }



        //
        // 摘要:
        //     获取流转中的自动流转的待办设置
        //
        // 参数:
        //   stepId:
        //     步骤ID
        //
        // 返回结果:
        //     Json字符串
        [HttpGet("GetNextSteps")]
        [ApiValidate]
        public string GetNextSteps()
        {
            var stepId1 = Request.Querys("stepid");
            var flowId = Request.Querys("flowid");
            var taskId = Request.Querys("taskid");
            var groupid = Request.Querys("groupid");
            // The flow id must be valid; an invalid task id gets a message asking to save the task
            // first.
            if (!flowId.IsGuid(out Guid flowGuid))
            {
                return Tools.GetReturnJsonString(false, localizer["FlowIdError"].Value);
            }
            if (!taskId.IsGuid(out Guid taskGuid))
            {
                return Tools.GetReturnJsonString(false, localizer["FirstSaveTask"].Value);
            }
            var bll = new Business.Flow();
            var bll1 = new Business.FlowTask();
            var model = bll.GetFlowRunModel(flowGuid);
            if (model == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundFlowRunModel"].Value);
            }
            // A missing or invalid step id falls back to the flow's first step.
            if (!stepId1.IsGuid(out Guid stepGuid))
            {
                stepGuid = model.FirstStepId;
            }

            var nextSteps = bll.GetAllNextSteps(model, stepGuid);
            var arr = new JArray();
            // Saved handlers from the group's tasks are keyed by step id; steps with no entry get
            // an empty member.
            var dict = bll1.GetNextStepsHandle(bll1.GetListByGroupId(groupid.ToGuid()));
            foreach (var step in nextSteps)
            {
                arr.Add(new JObject() { ["id"] = step.Id, ["name"] = step.Name, ["member"] = dict.ContainsKey(step.Id) ? dict[step.Id] : string.Empty });
            }
            return Tools.GetReturnJsonString(true, "", arr);
        }



        //
        // 摘要:
        //     保存步骤指定处理人
        //
        // 返回结果:
        //     Json字符串
        [HttpPost("SaveStepsProcessor")]
        [ApiValidate]
        public string SaveStepsProcessor()
        {
            // length says how many indexed form pairs to read: 2 reads "0[id]", "0[member]",
            // "1[id]" and "1[member]".
            var length = Request.Querys("length").ToInt();
            var taskId0 = Request.Querys("taskid");
            if (!taskId0.IsGuid(out Guid taskId))
            {
                return Tools.GetReturnJsonString(false, localizer["TaskIdError"].Value);
            }

            var taskBll = new Business.FlowTask();
            var task = taskBll.Get(taskId);
            if (task == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value);
            }
            // Only the task's receiver may set handlers for the following steps.
            if (task.ReceiveId != Current.GetUserId(Request))
            {
                return Tools.GetReturnJsonString(false, localizer["YourCannotHandleTask"].Value);
            }
            var arr = new JArray();
            for (int i = 0; i < length; i++)
            {
                var stepId = Request.Forms(i + "[id]");
                var member = Request.Forms(i + "[member]");
                var obj = new JObject()
                {
                    ["stepId"] = stepId,
                    ["handle"] = member
                };
                arr.Add(obj);
            }
            // The pairs are stored as compact JSON such as [{"stepId":"…","handle":"…"}],
            // replacing any earlier value; with length 0 this is "[]".
            task.NextStepsHandle = arr.ToString(Formatting.None);
            taskBll.Update(task);
            return Tools.GetReturnJsonString(true, localizer["SetSuccessfully"].Value);
        }
    }
}
