/*
 * Handles three POST actions that move a workflow task forward: run a step action, copy a task to
 * other users, and ask other users for an opinion. Execute reads the posted form, checks the user,
 * parameters and flow id, and builds an Execute model holding the action type and the chosen next
 * steps with their resolved receivers. Depending on the step and action, it saves form data and
 * builds the task title, then passes everything to FlowTask.Execute. Afterwards it auto-submits
 * any returned tasks, archives when the step asks for it, and logs the run. CopyFor and
 * SolicitOpinion resolve receivers through Organize.GetAllUsers, delegate to FlowTask, and treat a
 * returned "1" as success and any other string as the error text. Every return goes through
 * Tools.GetReturnJsonString.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Data;
using LorbeRia.Utility;
using System;
using System.Collections.Generic;
using LorbeRia.Model;
using static LorbeRia.Model.FlowRunModel;
using LorbeRia.WebApi.LorbeRiaCommon;
using Microsoft.Extensions.Localization;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    public partial class FlowRunController: ControllerBase
    {
        /// <summary>
        /// 执行流程
        /// </summary>
        /// <returns></returns>
        [HttpPost("Execute")]
        [ApiValidate()]
        public string Execute()
        {
            // Every input is read from the posted form, and the guards below reject a missing
            // user, blank params or a non-Guid flow id before any business object is created.
            var paramsJSON = Request.Forms("params");
            var issign = Request.Forms("issign");
            var comment = Request.Forms("comment");
            var attachment = Request.Forms("attachment");
            var flowId = Request.Forms("flowid");
            var instanceId = Request.Forms("form_instanceid");
            var taskId = Request.Forms("taskid");
            var stepId = Request.Forms("stepid");
            var groupId = Request.Forms("groupid");
            var isMoblie = Request.Forms("ismobile");
            var signPassword = Request.Forms("signpassword");
            // Only the exact string "1" marks a custom form; any other value, including a missing
            // field, sends the title logic below to the table-based branch.
            var IsCustomeForm = "1".Equals(Request.Forms("form_iscustomeform"));
            var currentUser = Current.GetUser(Request);
            if (currentUser == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundUserLoginInfo"].Value);
            }
            if (paramsJSON.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["ExecPramEmpty"].Value);
            }
            // flowId1 is the parsed Guid, reused for the model lookup, executeModel.FlowId and
            // each FlowReceive row.
            if (!flowId.IsGuid(out Guid flowId1))
            {
                return Tools.GetReturnJsonString(false, localizer["FlowIdError"].Value);
            }

            var flowBll = new LorbeRia.Business.Flow();
            var taskBll = new LorbeRia.Business.FlowTask();
            // The task resolved from the group and task ids is passed into GetFlowRunModel, and
            // histortyTasks is kept for FlowDynamic.Add further down.
            var (currentTask, tempCurrentTask, histortyTasks) = taskBll.GetDynamicTask(groupId.ToGuid(), taskId.ToGuid());
            var flowRunModelT = flowBll.GetFlowRunModel(flowId1, true, currentTask);
            if (flowRunModelT == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundFlowRunModel"].Value);
            }
            JObject executeJson = JObject.Parse(paramsJSON);
            // The "type" property of the params JSON selects the action; a blank value is rejected
            // here, before any data is saved.
            string type = executeJson.Value<string>("type");
            if (type.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundExecType"].Value);
            }
            //代理情况，传groupid、taskid都为空
            if (!taskId.IsGuid() && !groupId.IsGuid())
            {
                // Only in this case is the part-time id from the request put on the user, so the
                // sender passed to the task layer carries it.
                currentUser.PartTimeId = Current.GetPartTimeId(Request);
            }
            var executeModel = new LorbeRia.Model.FlowRunModel.Execute();
            // A type that matches no case leaves ExecuteType at the value a new Execute starts
            // with; the request is not rejected.
            switch (type)
            {
                case "freesubmit":
                    executeModel.ExecuteType = LorbeRia.Model.FlowRunModel.Execute.Type.FreeSubmit;
                    break;
                case "submit":
                    executeModel.ExecuteType = LorbeRia.Model.FlowRunModel.Execute.Type.Submit;
                    break;
                case "save":
                    executeModel.ExecuteType = LorbeRia.Model.FlowRunModel.Execute.Type.Save;
                    break;
                case "back":
                    executeModel.ExecuteType = LorbeRia.Model.FlowRunModel.Execute.Type.Back;
                    break;
                case "completed":
                    executeModel.ExecuteType = LorbeRia.Model.FlowRunModel.Execute.Type.Completed;
                    break;
                case "redirect":
                    executeModel.ExecuteType = LorbeRia.Model.FlowRunModel.Execute.Type.Redirect;
                    break;
                case "addwrite":
                    executeModel.ExecuteType = LorbeRia.Model.FlowRunModel.Execute.Type.AddWrite;
                    break;
                case "copyforcompleted":
                    executeModel.ExecuteType = LorbeRia.Model.FlowRunModel.Execute.Type.CopyForCompleted;
                    break;
                case "taskend":
                    executeModel.ExecuteType = LorbeRia.Model.FlowRunModel.Execute.Type.TaskEnd;
                    break;
            }
            executeModel.IsAutoSubmit = false;
            executeModel.Comment = comment.Trim();
            executeModel.FlowId = flowId1;
            executeModel.GroupId = groupId.ToGuid();
            executeModel.InstanceId = instanceId;
            // issign is parsed with 0 as the fallback; only the value 1 later adds a signature
            // image to the archive comment.
            executeModel.IsSign = LorbeRia.Utility.StringExtensions.ToInt(issign, 0);
            executeModel.Note = string.Empty;
            executeModel.OtherType = 0;
            executeModel.Sender = currentUser;
            // When no valid stepid is posted, for example when a new instance is first sent, the
            // flow's FirstStepId is used as the current step.
            executeModel.StepId = stepId.IsGuid(out Guid stepId1) ? stepId1 : flowRunModelT.FirstStepId;
            executeModel.TaskId = taskId.ToGuid();
            executeModel.ParamsJSON = paramsJSON;
            executeModel.Attachment = attachment;
            // Each tuple is one next step: target step id, name, optional previous step, optional
            // parallel/serial flag, resolved receivers and optional completion time.
            var setps = new List<(Guid nextStepId, string name, Guid? beforeStepId, int? parallelOrSerial, List<LorbeRia.Model.User> receiveUsers, DateTime? CompletedTime)>();

            // The current step must exist in the model; its FlowType, Archives flag and id drive
            // the data-save test, archiving and the log below.
            var currentStep = flowRunModelT.Steps.Find(p => p.Id == executeModel.StepId);
            if (currentStep == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundFlowStep"].Value);
            }
            // "steps" is optional; when absent, executeModel.Steps ends up as an empty list and no
            // FlowReceive rows are written.
            var stepsT = executeJson.Value<JArray>("steps");
            //后续步骤
            if (stepsT != null)
            {
                var organizeBll = new LorbeRia.Business.Organize();
                var entrustBll = new LorbeRia.Business.FlowEntrust();
                var userBll = new LorbeRia.Business.User();
                List<LorbeRia.Model.FlowReceive> flowReceives = new List<LorbeRia.Model.FlowReceive>();
                foreach (JObject item in stepsT)
                {
                    var id = item.Value<string>("id");
                    var name = item.Value<string>("name");
                    var beforeStepId = item.Value<string>("beforestepid");
                    var parallelorserial = item.Value<string>("parallelorserial");
                    var member = item.Value<string>("member");
                    var completedTime = item.Value<string>("completedtime");
                    // Entries whose id is not a Guid are skipped without error. A step id missing
                    // from the model leaves step null, so the grouped receiver handling and the
                    // last-handler record are both skipped.
                    if (id.IsGuid(out Guid nextStepId))
                    {
                        var step = flowRunModelT.Steps.Find(x => x.Id == nextStepId);
                        DateTime? cTime = null;
                        // completedtime is kept only when it parses as a date; otherwise the tuple
                        // carries null.
                        if (completedTime.IsDateTime(out DateTime cTime1))
                        {
                            cTime = cTime1;
                        }
                        // Only Submit, Back, Redirect and FreeSubmit collect next steps; for Save,
                        // Completed and the other actions any posted steps add no tuples.
                        if (executeModel.ExecuteType == LorbeRia.Model.FlowRunModel.Execute.Type.Submit || executeModel.ExecuteType == LorbeRia.Model.FlowRunModel.Execute.Type.Back || executeModel.ExecuteType == LorbeRia.Model.FlowRunModel.Execute.Type.Redirect || executeModel.ExecuteType == LorbeRia.Model.FlowRunModel.Execute.Type.FreeSubmit)
                        {
                            //发送选人时用于随机决定是否有n个后续接收者，包括自动跳过的情况
                            List<LorbeRia.Model.User> _users;
                            // With HanlderModelGroup 2, each comma-separated member entry is
                            // expanded on its own. For member "a,b", every user from "a" gets QQ
                            // "3"+r1 and every user from "b" gets "3"+r2, so the users from one
                            // entry share a tag.
                            if (step != null && step.StepBase.HanlderModelGroup == 2)
                            {
                                _users = new List<LorbeRia.Model.User>();
                                foreach (var x in (member ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries))
                                {
                                    var random = LorbeRia.Utility.Tools.GetRandomInt(1, 100000);
                                    var tUsers = organizeBll.GetAllUsers(x);
                                    foreach (var u in tUsers)
                                    {
                                        // The tag is set on a clone, so the user objects returned
                                        // by GetAllUsers are not the ones that get the QQ value.
                                        var _user = u.Clone();
                                        _user.QQ = "3" + random.ToString();
                                        _users.Add(_user);
                                    }
                                }
                            }
                            else
                            {
                                // Outside that mode, the whole member string is resolved in a
                                // single call, with no per-entry tag.
                                _users = organizeBll.GetAllUsers(member);
                            }
                            // A non-empty member that resolves to nobody fails the whole request,
                            // with the step name in front of the message. Because this return
                            // comes before AddRange, FlowReceive rows gathered for earlier steps
                            // are not stored.
                            if (!member.IsNullOrEmpty() && _users.Count == 0)
                            {
                                return Tools.GetReturnJsonString(false, name + localizer["NoReceiver"].Value, null, new JObject() { { "debugMessage", name + localizer["NoReceiver"].Value } });
                            }
                            setps.Add((
                                                nextStepId,
                                                name,
                                                beforeStepId.IsGuid(out Guid beforeStepId1) ? (Guid?)beforeStepId1 : null,
                                                parallelorserial.IsInt(out int parallelorserial1) ? (int?)parallelorserial1 : null,
                                                _users,
                                                cTime
                                            )
                                );
                        }
                        //是结束步骤并且是最后步骤
                        if (step != null && step.StepBase.LastHadler == 1 && !string.IsNullOrWhiteSpace(member))
                        {
                            // Only Submit and FreeSubmit record a FlowReceive row, holding the raw
                            // member string, the sender and the send time for that last-handler
                            // step.
                            if (executeModel.ExecuteType == LorbeRia.Model.FlowRunModel.Execute.Type.Submit || executeModel.ExecuteType == LorbeRia.Model.FlowRunModel.Execute.Type.FreeSubmit)
                            {
                                flowReceives.Add(new LorbeRia.Model.FlowReceive
                                {
                                    Id = GuidExtensions.NewGuid(),
                                    FlowId = flowId1,
                                    StepId = nextStepId,
                                    SenderId = currentUser.Id,
                                    SendTime = DateExtensions.Now,
                                    Members = member,
                                });
                            }
                        }
                    }
                }
                // Rows are written in one AddRange after the loop, and only when a steps array was
                // posted.
                new LorbeRia.Data.FlowReceive().AddRange(flowReceives);
            } 
            executeModel.Steps = setps;
            // Form data is saved for Save, or when the action is neither CopyForCompleted nor
            // TaskEnd and the step's FlowType is neither 0 nor 5. For example, Submit at FlowType
            // 0 saves nothing, while Save at FlowType 0 still saves.
            if (((executeModel.ExecuteType != LorbeRia.Model.FlowRunModel.Execute.Type.CopyForCompleted && executeModel.ExecuteType != LorbeRia.Model.FlowRunModel.Execute.Type.TaskEnd) && (currentStep.StepBase.FlowType != 0 && currentStep.StepBase.FlowType != 5)) || executeModel.ExecuteType == LorbeRia.Model.FlowRunModel.Execute.Type.Save)
            {
                try
                {
                    // SaveDataVue reads the request itself and returns the saved instance id
                    // together with an error text, which is non-empty on failure.
                    var dataSaveRet = new LorbeRia.Business.Form().SaveDataVue(Request, localizer);
                    var _instanceId = dataSaveRet.instanceId;
                    if (!dataSaveRet.errorMeg.IsNullOrEmpty())
                    {
                        LorbeRia.Business.Log.Add("处理流程（" + flowRunModelT.Name + "）保存数据时发生了错误", dataSaveRet.errorMeg, LorbeRia.Business.Log.Type.系统异常);
                        return Tools.GetReturnJsonString(false, localizer["SaveDataError"].Value, null, new JObject() { { "debugMessage", dataSaveRet.errorMeg } });
                    }
                    // A posted instance id is kept; only a blank one is replaced by the saved id,
                    // so the title expression and the archive point at the new record.
                    if (executeModel.InstanceId.IsNullOrWhiteSpace())
                    {
                        executeModel.InstanceId = _instanceId;
                    }
                }
                catch (Exception ex)
                {
                    LorbeRia.Business.Log.Add(ex, "处理流程（" + flowRunModelT.Name + "）保存数据时发生了错误");
                    // The exception message and stack trace reach the client only when the flow's
                    // Debug value is above 0; the full exception is always logged.
                    return Tools.GetReturnJsonString(false, localizer["SaveDataError"].Value, null, new JObject() { { "debugMessage", flowRunModelT.Debug > 0 ? ex.Message + ex.StackTrace : string.Empty } });
                }
            }
            string title;
            if (IsCustomeForm)
            {
                title = Request.Forms("form_tasktitle");
            }
            else
            {
                var titleExpression = Request.Forms("form_dbtabletitleexpression");
                if (titleExpression.IsNullOrWhiteSpace())
                {
                    // The title is read from a form field named table-dash-field. For example,
                    // form_dbtable "orders" with form_titlefield "name" reads the field
                    // "orders-name".
                    title = Request.Forms(Request.Forms("form_dbtable") + "-" + Request.Forms("form_titlefield"));
                }
                else
                {
                    var titleExpressionTableName = Request.Forms("form_dbtable");
                    // The expression is resolved against executeModel.InstanceId, which is why the
                    // title is built after the data save may have filled that id.
                    title = new LorbeRia.Business.Form().ReplaceTitleExpression(titleExpression, titleExpressionTableName, executeModel.InstanceId, Request);
                }
            }
            executeModel.Title = title;

            if (Config.EnableDynamicStep)
            {
                // A dynamic step is added only when a posted step is named DYNAMICTASK and both
                // the task and group ids are non-empty Guids. A non-null flow returned by Add
                // replaces the model, and the placeholder steps are removed so FlowTask.Execute
                // never routes to them.
                if (executeModel.Steps.Exists(p => p.name == LorbeRia.Business.FlowDynamic.DYNAMICTASK) && executeModel.TaskId.IsNotEmptyGuid() && executeModel.GroupId.IsNotEmptyGuid())
                {
                    var _flow = new LorbeRia.Business.FlowDynamic().Add(executeModel, histortyTasks);
                    if (_flow != null) flowRunModelT = _flow;
                    executeModel.Steps.RemoveAll(p => p.name == LorbeRia.Business.FlowDynamic.DYNAMICTASK);
                }
            }
            //执行所有保存动作
            var resultT = taskBll.Execute(executeModel, flowRunModelT, localizer);
            if (resultT != null && resultT.AutoSubmitTasks.Count > 0)
            {
                // Each returned auto-submit task is submitted with the "submit" action, and the
                // outcome is logged with success or failure, flow, step and title.
                foreach (var ele in resultT.AutoSubmitTasks)
                {
                    var retTask = taskBll.AutoSubmit(ele.Id, "submit", "");
                    LorbeRia.Business.Log.Add("流程完成后自动提交了任务 - " + (retTask.IsSuccess ? "成功" : "失败") + " - " + ele.FlowName + " - " + ele.StepName +" - "+ele.Title, ele.ToString(), LorbeRia.Business.Log.Type.执行流程,"","","执行结果："+ retTask.ToString());
                }
            }
            // Archiving happens only when the current step has Archives set to 1 and the action is
            // Submit, FreeSubmit or Completed.
            if (currentStep.Archives == 1)
            {
                if (executeModel.ExecuteType == LorbeRia.Model.FlowRunModel.Execute.Type.Submit || executeModel.ExecuteType == LorbeRia.Model.FlowRunModel.Execute.Type.FreeSubmit ||
                    executeModel.ExecuteType == LorbeRia.Model.FlowRunModel.Execute.Type.Completed)
                {
                    var archiveHtml = Request.Forms("archive_formHtml");
                    var archiveComent = Request.Forms("archive_comments");
                    var archiveDataJson = Request.Forms("archive_formDataJSON");
                    var archiveUserId = string.Empty;
                    var archiveUserName = string.Empty;
                    if (resultT.CurrentTask != null)
                    {
                        // The archive user id is prefixed "r_" plus the organization id when the
                        // task was received through an organization, otherwise "u_" plus the
                        // receiver's user id.
                        archiveUserId = (resultT.CurrentTask.ReceiveOrganizeId.HasValue==false ? ("u_" + resultT.CurrentTask.ReceiveId.ToString()) : ("r_" + resultT.CurrentTask.ReceiveOrganizeId.Value.ToString()));
                        archiveUserName = resultT.CurrentTask.ReceiveName;
                    }
                    else
                    {
                        // With no current task in the result, the sender is recorded as the
                        // archive user.
                        archiveUserId = "u_" + executeModel.Sender.Id.ToString();
                        archiveUserName = executeModel.Sender.Name;
                    }
                    if (resultT.CurrentTask != null)
                    {
                        var serverUrl = Request.Forms("archive_serverurl");
                        // Appends a table to the posted archive comments with step, handler,
                        // receive and completed times, and handling type. The comment is
                        // HTML-encoded, a signature image is added when IsSign is 1 (its path
                        // built from serverUrl with "/LorbeRiaWeb" removed), and an attachments
                        // row is added when attachments were posted.
                        archiveComent += "<div class=\"roadui_flowcommentdiv\"><table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" width=\"100%\" class=\"roadui_flowcommenttable\"><tr><td style=\"width:15%;\">"+ localizer["Step"].Value + "：" + resultT.CurrentTask.StepName+ "</td><td style=\"width:15%;\">" + localizer["Handler"].Value + "：" + resultT.CurrentTask.ReceiveName+"</td><td style=\"width:22%;\">" + localizer["ReceiveTime"].Value + "：" + resultT.CurrentTask.ReceiveTime.ToDateTimeString() + "</td><td style=\"width:23%;\">" + localizer["CompletedTime"].Value + "：" + resultT.CurrentTask.CompletedTime1.ToDateTimeString() + "</td><td style=\"width:15%;\">" + localizer["HandleType"].Value + "：" + taskBll.GetExecuteTypeTitle(resultT.CurrentTask.ExecuteType) + "</td></tr>" + (executeModel.Comment.IsNullOrEmpty() ? "" : "<tr><td colspan=\"5\"><span>" + localizer["HandleOpinion"].Value + "：" + System.Net.WebUtility.HtmlEncode(executeModel.Comment) + "</span>") +   (executeModel.IsSign == 1 ? ("<span><img src=\"" + System.Net.WebUtility.HtmlEncode(serverUrl.Replace("/LorbeRiaWeb", "")) + "/lorberia-files/user-signs/" + resultT.CurrentTask.ReceiveId.ToLowerString() + "/default.png\" border=\"0\" class=\"roadui_flowcommentsignimg\"/></span>") : "") + (executeModel.Comment.IsNullOrEmpty() ? "" : "</td></tr>") +   (attachment.IsNullOrWhiteSpace() ? "" : "<tr><td colspan=\"5\">" + localizer["Accessories"].Value + "：<span><span style=\"margin-right:10px;\">" + executeModel.Attachment.ToVueFilesShowString(false, true, serverUrl) + "</span></span></td></tr>") + "</table></div>";
                    }
                    // TaskId and Title prefer the task returned by Execute and fall back to the
                    // request's own values.
                    var archive = new LorbeRia.Model.FlowArchive
                    {
                        Comments = archiveComent.Trim(),
                        DataJson = archiveDataJson,
                        FlowId = flowRunModelT.Id,
                        FlowName = flowRunModelT.Name,
                        Id = GuidExtensions.NewGuid(),
                        InstanceId = executeModel.InstanceId,
                        StepId = currentStep.Id,
                        StepName = currentStep.Name,
                        TaskId = (resultT.CurrentTask == null ? executeModel.TaskId : resultT.CurrentTask.Id),
                        Title = (resultT.CurrentTask == null ? executeModel.Title : resultT.CurrentTask.Title),
                        UserId = archiveUserId,
                        UserName = archiveUserName,
                        WriteTime = DateExtensions.Now,
                        FormHtml= archiveHtml
                    };
                    new LorbeRia.Business.FlowArchive().Add(archive);
                }
            }
            // The log entry keeps the raw params, the Execute model text and the result text, so a
            // failed run can be traced from its inputs.
            LorbeRia.Business.Log.Add("处理了流程 " + flowRunModelT.Name + "] - 步骤 " + taskBll.GetStepName(flowRunModelT, executeModel.StepId) + " - 标题 " + executeModel.Title, paramsJSON, LorbeRia.Business.Log.Type.执行流程, "执行参数：" + executeModel.ToString(),"", "返回：" + resultT.ToString());
            // When one of the new tasks goes back to the same user, the client gets its ids with
            // "opation" set to "refresh" so it can open that task; otherwise it gets "close".
            var nextTask = resultT.NextTasks?.Find(p => p.ReceiveId == currentUser.Id);
            JObject returnRet;
            if (nextTask != null)
            {
                returnRet = new JObject();
                returnRet.Add("instanceid", nextTask.InstanceId);
                returnRet.Add("taskid", nextTask.Id.ToString());
                returnRet.Add("flowid", nextTask.FlowId.ToString());
                returnRet.Add("stepid", nextTask.StepId.ToString());
                returnRet.Add("groupid", nextTask.GroupId.ToString());
                returnRet.Add("title", nextTask.Title);
                // The full result text is sent only when the flow's Debug value is above 0.
                returnRet.Add("debugMessage", flowRunModelT.Debug > 0 ? resultT.ToString() : string.Empty);
                returnRet.Add("opation", "refresh");
            }
            else
            {
                returnRet = new JObject();
                returnRet.Add("opation", "close");
            }
            // The success flag and messages come straight from the task result, whatever JSON the
            // branch above built.
            return Tools.GetReturnJsonString(resultT.IsSuccess, resultT.Messages, null, returnRet);
        }

        /// <summary>
        /// 复杂步骤抄送
        /// </summary>
        /// <returns></returns>
        [HttpPost("CopyFor")]
        [ApiValidate()]
        public string CopyFor()
        {
            // The form keys here use camel case ("taskId", "receiveUserId"), unlike the lower-case
            // keys read in Execute.
            var taskId = Request.Forms("taskId");
            var receiveUserId = Request.Forms("receiveUserId");
            var receiveUsers = new LorbeRia.Business.Organize().GetAllUsers(receiveUserId);
            // When the receiver field resolves to no users, the request stops before the task is
            // loaded.
            if (receiveUsers.Count == 0)   //没找到用户
            {
                return Tools.GetReturnJsonString(false, localizer["NoReceiver"].Value);
            }
            var taskBll = new LorbeRia.Business.FlowTask();
            var currentTask = taskBll.Get(taskId.ToGuid());
            // CopyFor returns "1" on success; any other string is passed back to the client as the
            // error message.
            var retRet = new LorbeRia.Business.FlowTask().CopyFor(currentTask, receiveUsers,localizer);
            return Tools.GetReturnJsonString(("1".Equals(retRet)), "1".Equals(retRet) ? localizer["CopyforSuccessfully"].Value : retRet);
        }

        /// <summary>
        /// 征询意见
        /// </summary>
        /// <returns></returns>
        [HttpPost("SolicitOpinion")]
        [ApiValidate()]
        public string SolicitOpinion()
        {
            // Unlike the other inputs, the task id comes from the query string, not the form.
            var taskId = Request.Querys("taskid");
            var receiver = Request.Forms("receiver");
            var visibility = Request.Forms("visibility");
            var note = Request.Forms("note");
            if (!taskId.IsGuid(out Guid taskId1))
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value);
            }
            var taskBll = new LorbeRia.Business.FlowTask();
            // Visibility falls back to 20 when it is not an integer; receivers are resolved from
            // the posted receiver field and passed to SolicitOpinion with the loaded task and the
            // note.
            var ret = taskBll.SolicitOpinion(taskBll.Get(taskId1),(new LorbeRia.Business.Organize().GetAllUsers(receiver)), visibility.ToInt(20), note,localizer);
            // As with CopyFor, only the string "1" counts as success; anything else is returned as
            // the error message.
            return Tools.GetReturnJsonString(("1".Equals(ret)), "1".Equals(ret) ? localizer["SolicitOpinionSuccessfully"].Value : ret);
        }
    }
}
