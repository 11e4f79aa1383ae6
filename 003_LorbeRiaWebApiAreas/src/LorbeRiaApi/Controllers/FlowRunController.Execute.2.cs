/*
 * Handles three workflow actions posted by a client: processing a task step, copying a task to
 * more users, and asking users for an opinion on a task. Execute reads form fields and a JSON
 * params string, then checks the user, flow and current step. It turns each requested next step
 * into a receiver list, saves form data when the action and step call for it, and builds the task
 * title before handing everything to the FlowTask business object. It then auto-submits any tasks
 * the result lists, may store an archive snapshot with an HTML approval record, logs the action,
 * and tells the client to refresh into a next task or to close. Every action answers with a JSON
 * string from Tools.GetReturnJsonString, with user-facing messages taken from the localizer.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using Microsoft.Extensions.Localization;
using LorbeRia.WebApi;
using LorbeRia.Utility;
using LorbeRia.Business;
using LorbeRia.Model;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 处理流程
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class FlowRunController : ControllerBase
    {
        /// <summary>
        /// Source of every user-facing message in this controller; each failure path returns one of
        /// its entries by key.
        /// </summary>
        readonly IStringLocalizer<FlowRunController> localizer;

        /// <summary>
        /// 处理
        /// </summary>
        /// <returns></returns>
        [HttpPost("Execute")]
        [ApiValidate]
        public string Execute()
        {
            #region 获取参数

            // Everything Execute needs arrives as form fields; the JSON in params carries the
            // action type and the requested next steps.
            var excuteParams = Request.Forms("params");//执行参数json
            var isSign = Request.Forms("issign");//是否签名
            var comment = Request.Forms("comment");//处理意见
            var attachment = Request.Forms("attachment");//附件
            var flowId = Request.Forms("flowid");//流程id  
            var instanceId = Request.Forms("form_instanceid");//实例id
            var taskId = Request.Forms("taskid");//任务id
            var stepId = Request.Forms("stepid");//步骤id
            var groupId = Request.Forms("groupid");//组id
            var isMobile = Request.Forms("ismobile");//是否是手机端
            var signpassword = Request.Forms("signpassword");//签名密码
            // Only the exact string "1" marks a custom form; any other value, including a missing
            // field, takes the table-based title path further down.
            var isCustomeForm = "1".Equals(Request.Forms("form_iscustomeform"));

            #endregion

            #region 判断参数


            // The checks run in order: logged-in user, non-blank params, then a GUID flow id. The
            // first failure returns its localized message and nothing after it runs.
            var execUser = Current.GetUser(Request);
            if (execUser == null)
            {
                return Tools.GetReturnJsonString(false, this.localizer["NotFoundUserLoginInfo"].Value, null, null);
            }
            if (excuteParams.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, this.localizer["ExecPramEmpty"].Value, null, null);
            }
            if (!flowId.IsGuid(out Guid fId))
            {
                return Tools.GetReturnJsonString(false, this.localizer["FlowIdError"].Value, null, null);
            }

            var flowBll = new LorbeRia.Business.Flow();
            var flowTaskBll = new LorbeRia.Business.FlowTask();
            (LorbeRia.Model.FlowTask task, LorbeRia.Model.FlowTask previousTask, List<LorbeRia.Model.FlowTask> prevTasks) = flowTaskBll.GetDynamicTask(groupId.ToGuid(), taskId.ToGuid());
            // The task found from the group and task ids is passed into GetFlowRunModel. The
            // prevTasks list from the same call is kept for the dynamic-step branch further down.
            var flow = flowBll.GetFlowRunModel(fId, true, task);
            if (flow == null)
            {
                return Tools.GetReturnJsonString(false, this.localizer["NotFoundFlowRunModel"].Value, null, null);
            }
            var pJObj = JObject.Parse(excuteParams);
            //执行类型
            var pType = pJObj.Value<string>("type");
            // The "type" value in params chooses the action. A missing or blank type is rejected
            // here, before any data is saved.
            if (pType.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, this.localizer["NotFoundExecType"].Value, null, null);
            }

            // The part-time id is read from the request only when neither taskid nor groupid is a
            // GUID, that is when no existing task or group is addressed.
            if (!taskId.IsGuid() && !groupId.IsGuid())
            {
                execUser.PartTimeId = Current.GetPartTimeId(Request);
            }
            #endregion
            // Type strings not listed in the switch map to the enum's default value. StepId falls
            // back to the flow's first step when stepid is not a GUID, so a request without a step
            // acts on the first step.
            var excuteModel = new FlowRunModel.Execute
            {
                ExecuteType = pType switch
                {
                    "freesubmit" => FlowRunModel.Execute.Type.FreeSubmit,
                    "submit" => FlowRunModel.Execute.Type.Submit,
                    "save" => FlowRunModel.Execute.Type.Save,
                    "back" => FlowRunModel.Execute.Type.Reject,
                    "completed" => FlowRunModel.Execute.Type.Completed,
                    "redirect" => FlowRunModel.Execute.Type.Redirect,
                    "addwrite" => FlowRunModel.Execute.Type.AddWrite,
                    "copyforcompleted" => FlowRunModel.Execute.Type.CopyForCompleted,
                    "taskend" => FlowRunModel.Execute.Type.TaskEnd,
                    _ => default,
                },
                IsAutoSubmit = false,
                Comment = comment.Trim(),
                FlowId = fId,
                GroupId = groupId.ToGuid(),
                InstanceId = instanceId,
                IsSign = isSign.ToInt(0),
                Note = string.Empty,
                OtherType = 0,
                Sender = execUser,
                StepId = stepId.IsGuid(out Guid sId) ? sId : flow.FirstStepId,
                TaskId = taskId.ToGuid(),
                ParamsJSON = excuteParams,
                Attachment = attachment
            };
            // Each entry holds the next step id, its name, an optional previous-step id, an
            // optional parallel/serial number, the resolved receivers and an optional completion
            // time. The list becomes excuteModel.Steps and is read by FlowTask.Execute.
            List<(Guid, string, Guid?, int?, List<LorbeRia.Model.User>, DateTime?)> executeSteps = new List<(Guid, string, Guid?, int?, List<LorbeRia.Model.User>, DateTime?)>();
            // The step, including a fallback to the first step, must exist in the flow model;
            // otherwise the request ends before any receivers are stored.
            var currentStep = flow.Steps.Find(fs => fs.Id == excuteModel.StepId);
            if (currentStep == null)
            {
                return Tools.GetReturnJsonString(false, this.localizer["NotFoundFlowStep"].Value, null, null);
            }
            // The "steps" array is optional. When it is absent, Steps stays empty and no receive
            // records are written.
            var pSteps = pJObj.Value<JArray>("steps");
            if (pSteps != null)
            {
                var orgBll = new LorbeRia.Business.Organize();
                var entrustBll = new LorbeRia.Business.FlowEntrust();
                var userBll = new LorbeRia.Business.User();
                var frs = new List<LorbeRia.Model.FlowReceive>();
                foreach (JObject step in pSteps)
                {
                    var nextStepId = step.Value<string>("id");
                    var nextSetpName = step.Value<string>("name");
                    var beforeStepId = step.Value<string>("beforestepid");//上几步骤
                    var pbType = step.Value<string>("parallelorserial");//串行或者并行
                    var pmember = step.Value<string>("member");//下一步骤或者当前步骤的会签用户
                    var pcompletedTime = step.Value<string>("completedtime");//办结时间 步骤设定参数调整办结时间

                    // Entries whose id is not a GUID, or is not a step of this flow, are skipped
                    // without an error.
                    if (nextStepId.IsGuid(out Guid nStepId))
                    {
                        var nextStep = flow.Steps.Find(fs => fs.Id == nStepId);
                        if (nextStep != null)
                        {
                            DateTime? completedTime = null;
                            if (pcompletedTime.IsDateTime(out DateTime dt))
                            {
                                completedTime = dt;
                            }
                            // Receivers are resolved only for submit, reject, redirect and free
                            // submit. Save, completed and the other actions add nothing to
                            // executeSteps.
                            if (excuteModel.ExecuteType == FlowRunModel.Execute.Type.Submit //提交
                                || excuteModel.ExecuteType == FlowRunModel.Execute.Type.Reject //退回
                                || excuteModel.ExecuteType == FlowRunModel.Execute.Type.Redirect //重定向
                                || excuteModel.ExecuteType == FlowRunModel.Execute.Type.FreeSubmit)//跳转提交
                            {
                                List<LorbeRia.Model.User> users;
                                // When HanlderModelGroup is 2, each comma-separated member entry
                                // gets one random number. Every user resolved from that entry is
                                // cloned, and the clone gets QQ set to "3" followed by that
                                // number, so users from one entry share a tag. For example,
                                // members "a,b" with draws 17 and 905 tag a's users "317" and b's
                                // users "3905".
                                if (nextStep.StepBase.HanlderModelGroup == 2)
                                {
                                    users = new List<LorbeRia.Model.User>();
                                    var pmembers = (pmember ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries);
                                    foreach (var item in pmembers)
                                    {
                                        var rd = LorbeRia.Utility.Tools.GetRandomInt(1, 100000);
                                        var uss = orgBll.GetAllUsers(item);
                                        foreach (var u in uss)
                                        {
                                            var u1 = u.Clone();
                                            u1.QQ = "3" + rd;
                                            users.Add(u1);
                                        }
                                    }
                                }
                                else
                                {
                                    users = orgBll.GetAllUsers(pmember);
                                }
                                // A blank member list that resolves to nobody is allowed. A
                                // non-empty list that resolves to nobody aborts the whole request
                                // with the step name. Because this returns before the AddRange
                                // below, none of the receive records collected so far are stored.
                                if (!pmember.IsNullOrEmpty() && users.Count == 0)
                                {
                                    return Tools.GetReturnJsonString(false, $"{nextSetpName}{this.localizer["NoReceiver"].Value}", null, new JObject { { "debugMessage", $"{nextSetpName}{this.localizer["NoReceiver"].Value}" } });
                                }
                                executeSteps.Add((nextStepId.ToGuid(), nextSetpName, beforeStepId.IsGuid(out Guid bsId) ? bsId : (Guid?)null, pbType.IsInt(out int tpbType) ? tpbType : (int?)null, users, completedTime));
                            }
                            // For submit or free submit into a step whose LastHadler is 1, the raw
                            // member string is recorded as a FlowReceive, together with the flow,
                            // the step, the sender and the current time.
                            if (nextStep.StepBase.LastHadler == 1 && !pmember.IsNullOrWhiteSpace())
                            {
                                if (excuteModel.ExecuteType == FlowRunModel.Execute.Type.Submit || excuteModel.ExecuteType == FlowRunModel.Execute.Type.FreeSubmit)
                                {
                                    frs.Add(new LorbeRia.Model.FlowReceive()
                                    {
                                        Id = GuidExtensions.NewGuid(),
                                        FlowId = fId,
                                        StepId = nextStepId.ToGuid(),
                                        SenderId = execUser.Id,
                                        SendTime = DateExtensions.Now,
                                        Members = pmember
                                    });
                                }
                            }
                        }
                    }
                }
                // All receive records collected in the loop are written in one call, only after
                // every step entry has passed its checks.
                new LorbeRia.Data.FlowReceive().AddRange(frs);
            }
            excuteModel.Steps = executeSteps;
            // By precedence this reads as (type is neither CopyForCompleted nor TaskEnd, and
            // FlowType is neither 0 nor 5) or type is Save. For example, Submit on a step with
            // FlowType 5 skips the save, while Save on a step with FlowType 0 still saves.
            if ((excuteModel.ExecuteType != FlowRunModel.Execute.Type.CopyForCompleted && excuteModel.ExecuteType != FlowRunModel.Execute.Type.TaskEnd) && (currentStep.StepBase.FlowType != 0 && currentStep.StepBase.FlowType != 5) || excuteModel.ExecuteType == FlowRunModel.Execute.Type.Save)
            {
                try
                {
                    // SaveDataVue reads the form data from the request itself. A non-empty error
                    // string is logged and ends the request. The returned instance id is adopted
                    // only when the request carried none, so a newly saved record links to this
                    // run.
                    var (instanceId1, errors) = new LorbeRia.Business.Form().SaveDataVue(this.Request, this.localizer);
                    if (!errors.IsNullOrEmpty())
                    {
                        LorbeRia.Business.Log.Add($"处理流程（{flow.Name}）保存数据时发生了错误", errors, LorbeRia.Business.Log.Type.流程错误);
                        return Tools.GetReturnJsonString(false, this.localizer["SaveDataError"].Value, null, new JObject { { "debugMessage", errors } });
                    }
                    else if (excuteModel.InstanceId.IsNullOrWhiteSpace())
                    {
                        excuteModel.InstanceId = instanceId1;
                    }
                }
                catch (Exception ex)
                {
                    LorbeRia.Business.Log.Add(ex, $"处理流程（{flow.Name}）保存数据时发生了错误");
                    // The exception text and stack trace go back to the client only when the
                    // flow's Debug value is above 0; otherwise the debug message is empty.
                    return Tools.GetReturnJsonString(false, this.localizer["SaveDataError"].Value, null, new JObject { { "debugMessage", flow.Debug > 0 ? (ex.Message + ex.StackTrace) : string.Empty } });
                }
            }
            string title;
            // A custom form sends its title directly. Otherwise, without a title expression, the
            // title is read from the form field named "<table>-<titlefield>": table "orders" and
            // field "name" read the field "orders-name". With an expression,
            // ReplaceTitleExpression fills it using the table and the possibly just-created
            // instance id.
            if (isCustomeForm)
            {
                title = Request.Forms("form_tasktitle");
            }
            else
            {
                var titleExp = Request.Forms("form_dbtabletitleexpression");
                if (titleExp.IsNullOrWhiteSpace())
                {
                    title = Request.Forms(Request.Forms("form_dbtable") + "-" + Request.Forms("form_titlefield"));
                }
                else
                {
                    var ftable = Request.Forms("form_dbtable");
                    title = new LorbeRia.Business.Form().ReplaceTitleExpression(titleExp, ftable, excuteModel.InstanceId, Request);
                }
            }
            excuteModel.Title = title;
            //是否启用了动态步骤
            if (Config.EnableDynamicStep)
            {
                // The dynamic-step path runs only when a step carries the placeholder
                // DynamicStepId and both the task and group ids are non-empty GUIDs.
                // FlowDynamic.Add then may return a replacement flow model that the rest of this
                // method uses.
                if (excuteModel.Steps.Exists(s =>
                                             s.nextStepId == FlowRunModel.Step.DynamicStepId //存在动态步骤
                                             && excuteModel.TaskId.IsNotEmptyGuid() //存在任务
                                             && excuteModel.GroupId.IsNotEmptyGuid() //存在组
                    ))
                {
                    var tempFlow = new LorbeRia.Business.FlowDynamic().Add(excuteModel, prevTasks);
                    if (tempFlow != null)
                    {
                        flow = tempFlow;
                    }
                    // Placeholder entries are removed whether or not Add returned a flow, so
                    // FlowTask.Execute only sees steps of the real flow.
                    excuteModel.Steps.RemoveAll(s => s.nextStepId == FlowRunModel.Step.DynamicStepId);
                }
            }
            // The execute model and the possibly replaced flow go to FlowTask.Execute. Its result
            // drives auto-submits, the archive, the log and the response below.
            var result = flowTaskBll.Execute(excuteModel, flow, this.localizer);
            //自动提交任务
            if (result != null && result.AutoSubmitTasks.Count > 0)
            {
                // Each listed task is submitted with type "submit" and an empty comment. The
                // outcome is only logged; a failed auto-submit does not change this response.
                foreach (var item in result.AutoSubmitTasks)
                {
                    var tempr = flowTaskBll.AutoSubmit(item.Id, "submit", "");
                    LorbeRia.Business.Log.Add("流程完成后自动提交了任务 - " + (tempr.IsSuccess ? "成功" : "失败") + " - " + item.FlowName + " - " + item.StepName + " - " + item.Title, item.ToString(), LorbeRia.Business.Log.Type.正常, "", "", "执行结果：" + tempr.ToString());
                }
            }
            // An archive is written only when the current step has Archives set to 1 and the
            // action is submit, free submit or completed.
            if (currentStep.Archives == 1)
            {
                if (excuteModel.ExecuteType == FlowRunModel.Execute.Type.Submit || excuteModel.ExecuteType == FlowRunModel.Execute.Type.FreeSubmit || excuteModel.ExecuteType == FlowRunModel.Execute.Type.Completed)
                {
                    var formHtml = this.Request.Forms("archive_formHtml");
                    var comments = this.Request.Forms("archive_comments");
                    var formJson = this.Request.Forms("archive_formDataJSON");
                    string userId = string.Empty;
                    string userName = string.Empty;
                    if (result.CurrentTask != null)
                    {
                        // The archive user is "r_" plus the receiving organize id when the current
                        // task has one, otherwise "u_" plus the receiver id. With no current task,
                        // it is the sender as "u_" plus the sender's id.
                        userId = result.CurrentTask.ReceiveOrganizeId.HasValue ? "r_" + result.CurrentTask.ReceiveOrganizeId.Value.ToString() : ("u_" + result.CurrentTask.ReceiveId.ToString());
                        userName = result.CurrentTask.ReceiveName;
                    }
                    else
                    {
                        userId = "u_" + excuteModel.Sender.Id.ToString();
                        userName = excuteModel.Sender.Name;
                    }
                    // One HTML table row is appended to the posted comments, holding the step,
                    // handler, receive time, completion time and handling type. Rows for the
                    // opinion and attachments are added only when those values are non-empty, and
                    // the comment text is HTML-encoded. When IsSign is 1, the signature image path
                    // is the server URL with "/LorbeRiaWeb" removed, then
                    // "/lorberia-files/user-signs/", the lowercase receiver id and "/default.png".
                    if (result.CurrentTask != null)
                    {
                        var serverURL = Request.Forms("archive_serverurl");
                        //审批历史
                        comments += "<div class=\"roadui_flowcommentdiv\">" +
                            "<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" width=\"100%\" class=\"roadui_flowcommenttable\">" +
                            "<tr>" +
                            "<td style=\"width:15%;\">" + this.localizer["Step"].Value + "：" + result.CurrentTask.StepName + "</td>" +
                            "<td style=\"width:15%;\">" + this.localizer["Handler"].Value + "：" + result.CurrentTask.ReceiveName + "</td>" +
                            "<td style=\"width:22%;\">" + this.localizer["ReceiveTime"].Value + "：" + result.CurrentTask.ReceiveTime.ToDateTimeString() + "</td>" +
                            "<td style=\"width:23%;\">" + this.localizer["CompletedTime"].Value + "：" + result.CurrentTask.CompletedTime1.ToDateTimeString() + "</td>" +
                            "<td style=\"width:15%;\">" + this.localizer["HandleType"].Value + "：" + flowTaskBll.GetExecuteTypeTitle(result.CurrentTask.ExecuteType, null) + "</td>" +
                            "</tr>" +
                            (excuteModel.Comment.IsNullOrEmpty() ? "" : "<tr><td colspan=\"5\"><span>" + this.localizer["HandleOpinion"].Value + "：" + System.Net.WebUtility.HtmlEncode(excuteModel.Comment) + "</span>") +
                            (excuteModel.IsSign == 1 ? "<span><img src=\"" + System.Net.WebUtility.HtmlEncode(serverURL.Replace("/LorbeRiaWeb", "")) + "/lorberia-files/user-signs/" + result.CurrentTask.ReceiveId.ToLowerString() + "/default.png\" border=\"0\" class=\"roadui_flowcommentsignimg\"/></span>" : "") +
                            (excuteModel.Comment.IsNullOrEmpty() ? "" : "</td></tr>") +
                            (excuteModel.Attachment.IsNullOrWhiteSpace() ? "" :
                            "<tr><td colspan=\"5\">" + this.localizer["Accessories"].Value + "：<span><span style=\"margin-right:10px;\">" + excuteModel.Attachment.ToVueFilesShowString(false, true, serverURL) + "</span></span></td></tr>") +
                            "</table>" +
                            "</div>";
                    }

                    // The task id and title come from the current task when there is one,
                    // otherwise from the request values in the execute model.
                    var flowArchive = new LorbeRia.Model.FlowArchive
                    {
                        Comments = comments.Trim(),
                        DataJson = formJson,
                        FlowId = flow.Id,
                        FlowName = flow.Name,
                        Id = GuidExtensions.NewGuid(),
                        InstanceId = excuteModel.InstanceId,
                        StepId = currentStep.Id,
                        StepName = currentStep.Name,
                        TaskId = result.CurrentTask == null ? excuteModel.TaskId : result.CurrentTask.Id,
                        Title = result.CurrentTask == null ? excuteModel.Title : result.CurrentTask.Title,
                        UserId = userId,
                        UserName = userName,
                        WriteTime = DateExtensions.Now,
                        FormHtml = formHtml
                    };
                    new LorbeRia.Business.FlowArchive().Add(flowArchive);
                }
            }

            // The log keeps the raw params, the execute model's text and the result's text, so a
            // run can be traced from this single entry.
            LorbeRia.Business.Log.Add("处理了流程 " + flow.Name + "] - 步骤 " + flowTaskBll.GetStepName(flow, excuteModel.StepId) + " - 标题 " + excuteModel.Title, excuteParams, LorbeRia.Business.Log.Type.正常, "执行参数：" + excuteModel.ToString(), "", "返回：" + result.ToString());
            // The first next task received by the current user lets the client "refresh" into it,
            // with its instance, task, flow, step and group ids and its title. When there is none,
            // the client only gets "close".
            var firstTask = result.NextTasks?.Find(t => t.ReceiveId == Current.GetUser(Request).Id);
            var redirectPram = firstTask != null ? new JObject
            {
                { "instanceid", firstTask.InstanceId},
                { "taskid", firstTask.Id.ToString() },
                { "flowid", firstTask.FlowId.ToString() },
                { "stepid", firstTask.StepId.ToString() },
                { "groupid", firstTask.GroupId.ToString() },
                { "title", firstTask.Title },
                { "debugMessage", flow.Debug > 0 ? result.ToString() : string.Empty },
                {"opation","refresh" }
            } : new JObject
            {
                 {"opation","close" }
            };
            // Success and messages come straight from the Execute result, whatever the archive and
            // auto-submit steps did.
            return Tools.GetReturnJsonString(result.IsSuccess, result.Messages, null, redirectPram);
        }

        /// <summary>
        /// 抄送
        /// </summary>
        /// <returns></returns>
        [HttpPost("CopyFor")]
        [ApiValidate]
        public string CopyFor()
        {
            var taskId = Request.Forms("taskId");
            var receiveUserIds = Request.Forms("receiveUserId");
            // Receivers are resolved from the posted ids; when none resolve to users, the copy is
            // not attempted.
            var users = new LorbeRia.Business.Organize().GetAllUsers(receiveUserIds);
            if (users.Count == 0)
            {
                return Tools.GetReturnJsonString(false, this.localizer["NoReceiver"].Value, null, null);
            }
            var taskBll = new LorbeRia.Business.FlowTask();
            var task = taskBll.Get(taskId.ToGuid());
            var result = new LorbeRia.Business.FlowTask().CopyFor(task, users, this.localizer);
            // CopyFor returns "1" on success. Any other string is passed back to the client as the
            // failure message.
            return Tools.GetReturnJsonString("1".Equals(result), "1".Equals(result) ? this.localizer["CopyforSuccessfully"].Value : result, null, null);
        }

        /// <summary>
        /// 征询意见
        /// </summary>
        /// <returns></returns>
        [HttpPost("SolicitOpinion")]
        [ApiValidate]
        public string SolicitOpinion()
        {
            // The task id comes from the query string, while the receivers, visibility and note
            // come from the form fields.
            var taskId = Request.Querys("taskid");
            var receiver = Request.Forms("receiver");
            var pVisibility = Request.Forms("visibility");
            var note = Request.Forms("note");
            if (!taskId.IsGuid(out Guid tId))
            {
                return Tools.GetReturnJsonString(false, this.localizer["NotFoundCurrentTask"].Value, null, null);
            }
            var receiverUsers = new LorbeRia.Business.Organize().GetAllUsers(receiver);
            var taskBll = new LorbeRia.Business.FlowTask();
            var task = taskBll.Get(tId);
            // Visibility is passed through ToInt with 20 as its fallback value. As with CopyFor, a
            // result of "1" means success, and any other string is returned as the error.
            var result = taskBll.SolicitOpinion(task, receiverUsers, pVisibility.ToInt(20), note, this.localizer);
            return Tools.GetReturnJsonString("1".Equals(result), "1".Equals(result) ? this.localizer["SolicitOpinionSuccessfully"].Value : result, null, null);
        }
    }
}
