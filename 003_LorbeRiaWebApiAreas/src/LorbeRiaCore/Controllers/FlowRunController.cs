/*
 * Renders the flow-processing pages by delegating the real work to the Web API FlowRunController,
 * created per call with this request's ControllerContext, and reading its JSON replies (success,
 * msg and related fields). Index combines the API's run data with the task and step models to fill
 * the handling page, and SetForm builds the step form for both Index and MySolicitOpinionsReturn.
 * Execute rewrites Request.Form before calling the API, so the API sees the merged values. Other
 * actions cover returning a task to earlier steps, direct form saves, archive printing and
 * replying to solicit-opinion tasks (TaskType 11).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Primitives;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using Current = LorbeRia.WebApi.LorbeRiaCommon.Current;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 流程处理页面：发起流程、处理任务、处理结果、退回
    /// </summary>
    [Area("LorbeRiaCore")]
    public class FlowRunController : Controller
    {
        /// <summary>
        /// Typed for the API controller so the same localizer can be handed to it in Api().
        /// </summary>
        private readonly IStringLocalizer<LorbeRiaApi.Controllers.FlowRunController> localizer;

        public FlowRunController(IStringLocalizer<LorbeRiaApi.Controllers.FlowRunController> localizer)
        {
            this.localizer = localizer;
        }

        /// <summary>
        /// 处理这个请求的Web API流程处理控制器
        /// </summary>
        private LorbeRiaApi.Controllers.FlowRunController Api()
        {
            // Sharing ControllerContext gives the API controller this request, user and form; each
            // call creates a new instance.
            return new LorbeRiaApi.Controllers.FlowRunController(localizer) { ControllerContext = ControllerContext };
        }

        [ApiValidate]
        public IActionResult Starts()
        {
            return View(new Business.Flow().GetStartFlows(Current.GetUserId(Request)));
        }

        /// <summary>
        /// 处理任务（或发起流程）：按钮（Web API打开任务时给的，抄送、征求意见和查看时为固定按钮）、意见、签章、表单
        /// </summary>
        [ApiValidate]
        public IActionResult Index()
        {
            // A failed run reply is returned as plain text using its msg.
            var run = JObject.Parse(Api().GetRun());
            if (!run.Value<bool>("success"))
            {
                return Content(run.Value<string>("msg"));
            }
            var userId = Current.GetUserId(Request);
            // taskid is absent when a flow is being started, leaving task null.
            var task = Request.Querys("taskid").IsGuid(out var taskId) ? new Business.FlowTask().Get(taskId) : null;
            // Without a task the group id is Guid.Empty.
            var flowRun = new Business.Flow().GetFlowRunModel(Request.Querys("flowid").ToGuid(), task?.GroupId ?? Guid.Empty);
            // The step is chosen from the stepid query value, then the task's step, then the
            // flow's first step; e.g. a start with only flowid uses FirstStepId.
            var stepId = Request.Querys("stepid").IsGuid(out var sid) ? sid : task?.StepId ?? flowRun.FirstStepId;
            var step = flowRun.Steps.Find(p => p.Id == stepId);
            // The buttons come from the API's flow.buttons array, with its "scripts" field mapped
            // to Script.
            ViewData["flowButtons"] = run["flow"]["buttons"].Select(p => new Model.FlowButton { Id = p.Value<string>("id").ToGuid(), Title = p.Value<string>("title"), Ico = p.Value<string>("ico"), Script = p.Value<string>("scripts"), Note = p.Value<string>("note") }).ToList();
            ViewData["ismobile"] = "0";
            ViewData["display"] = run["flow"].Value<string>("isDisplay");
            ViewData["signType"] = step.SignatureType.ToString();
            // TaskType 11 is the type the solicit-opinion actions below require.
            ViewData["IsSolicit"] = task?.TaskType == 11 ? "1" : "0";
            ViewData["commentOptions"] = string.Concat(new Business.FlowComment().GetListByUserId(userId).Select(p => "<option value=\"" + System.Net.WebUtility.HtmlEncode(p.Comments) + "\">" + System.Net.WebUtility.HtmlEncode(p.Comments) + "</option>"));
            ViewData["comments"] = task?.Comments ?? string.Empty;
            ViewData["attachment"] = step.Attachment.ToString();
            ViewData["uploadAttachment"] = task?.Attachment ?? string.Empty;
            // The user's signature image source is loaded only when the step's SignatureType is 2.
            ViewData["signSrc"] = step.SignatureType == 2 ? new Business.User().GetSignSrc(userId.ToString()) : string.Empty;
            // Debug is on only when the flow's Debug is positive and the current user id appears
            // in DebugUserIds (case-insensitive); both keys get the same value.
            ViewData["showDebug"] = ViewData["isDebug"] = flowRun.Debug > 0 && (flowRun.DebugUserIds ?? string.Empty).ContainsIgnoreCase(userId.ToString()) ? "1" : "0";
            ViewData["showComment"] = "1";
            ViewData["tabId"] = Request.Querys("tabid");
            ViewData["appId"] = Request.Querys("appid");
            ViewData["query"] = Request.QueryString.Value;
            ViewData["flowType"] = step.StepBase.FlowType.ToString();
            // The instance id comes from the task, or from the query string when a flow is being
            // started.
            ViewData["instanceId"] = task?.InstanceId ?? Request.Querys("instanceid");
            ViewData["isArchives"] = step.Archives.ToString();
            SetForm(step, task);
            return View();
        }

        /// <summary>
        /// 步骤表单：设计的表单以运行HTML显示（Form部分视图），其它应用程序库项为自定义表单的地址
        /// </summary>
        private void SetForm(Model.FlowRunModel.Step step, Model.FlowTask task)
        {
            // An empty form id on the step means the step has no form application.
            var app = step.StepForm.Id.IsEmptyGuid() ? null : new Business.AppLibrary().Get(step.StepForm.Id);
            // An application whose Code is not a GUID is a custom form opened from its Address;
            // otherwise Code is the id of a designed form rendered by Form.cshtml.
            var isCustome = app != null && !app.Code.IsGuid();
            ViewData["isCustomeForm"] = isCustome ? "1" : "0";
            ViewData["formUrl"] = isCustome ? app.Address : "Form.cshtml";
            var formBll = new Business.Form();
            // Custom forms and steps without a form get the run object for Guid.Empty.
            var form = formBll.GetRunJObject(app == null || isCustome ? Guid.Empty : app.Code.ToGuid());
            var instanceId = task?.InstanceId ?? Request.Querys("instanceid");
            // Existing data is read from the form's connection, table and primary key for this
            // instance and step; validate receives the per-field status for the step.
            var data = formBll.GetFormData(form.Value<string>("conn"), form.Value<string>("table"), form.Value<string>("primaryKey"), instanceId, step.Id.ToString(), step == null ? string.Empty : Request.Querys("flowid"), string.Empty, out var validate);
            // Default values are filled in for the current user before the data reaches the view.
            form["data"] = formBll.AddDefaultValues(form, data.ToJArray(), Current.GetUser(Request));
            form["fieldStatus"] = validate.ToJArray();
            form["instanceId"] = instanceId;
            ViewData["form"] = form;
        }

        /// <summary>
        /// 处理（表单提交到submiter框架）：按Web API的处理执行，显示处理结果
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public IActionResult Execute()
        {
            // Posted fields are copied first, then flowid, stepid, taskid and groupid are
            // overwritten from the query string, so URL values win over posted ones.
            var form = Request.Form.ToDictionary(p => p.Key, p => p.Value);
            foreach (var key in new[] { "flowid", "stepid", "taskid", "groupid" })
            {
                form[key] = Request.Querys(key);
            }
            // form_instanceid is only filled from "instanceid" when the form did not post one.
            if (!form.ContainsKey("form_instanceid"))
            {
                form["form_instanceid"] = Request.Forms("instanceid");
            }
            form["archive_formHtml"] = Request.Forms("form_body_div_textarea");
            form["archive_comments"] = Request.Forms("form_commentlist_div_textarea");
            form["archive_serverurl"] = Request.Scheme + "://" + Request.Host.Value + "/LorbeRiaWeb";
            // This must happen before Api().Execute, because the API controller reads Request.Form
            // through the shared ControllerContext.
            Request.Form = new FormCollection(form);
            var result = JObject.Parse(Api().Execute());
            var success = result.Value<bool>("success");
            ViewData["success"] = success ? "1" : "0";
            // Double quotes are escaped so the message can sit inside a JavaScript string in the
            // view.
            ViewData["alertMsg"] = (result.Value<string>("msg") ?? string.Empty).Replace("\"", "\\\"");
            ViewData["debutMsg"] = result.Value<string>("debugMessage");
            // A redirect URL is built only when the API succeeds and asks for "refresh"; it
            // reopens Index with the flow, step, task, group and instance the API returned.
            ViewData["url"] = success && "refresh".Equals(result.Value<string>("opation"))
                ? "Index?flowid=" + result.Value<string>("flowid") + "&stepid=" + result.Value<string>("stepid") + "&taskid=" + result.Value<string>("taskid") + "&groupid=" + result.Value<string>("groupid") + "&instanceid=" + result.Value<string>("instanceid")
                : string.Empty;
            ViewData["rf_appopenmodel"] = Request.Querys("rf_appopenmodel");
            ViewData["ismobile"] = Request.Querys("ismobile");
            return View();
        }

        /// <summary>
        /// 退回：可退回的步骤及其处理人
        /// </summary>
        [ApiValidate]
        public IActionResult FlowBack()
        {
            // The first tuple element is discarded; the message is still shown, together with
            // whatever steps were returned.
            var (_, message, steps) = new Business.FlowTask().GetBackSteps(Request.Querys("flowid").ToGuid(), Request.Querys("stepid").ToGuid(), Request.Querys("groupid").ToGuid(),
                Request.Querys("taskid").ToGuid(), Request.Querys("instanceid"), Current.GetUserId(Request));
            var organize = new Business.Organize();
            // Each step gets a checked checkbox; the hidden user_ input keeps RunDefaultMembers
            // unchanged, while the visible text shows the member names joined with "、".
            ViewData["backSteps"] = string.Concat(steps.Select(p => "<tr><td style=\"width:40%;\"><input type=\"checkbox\" name=\"stepid\" id=\"step_" + p.Id + "\" value=\"" + p.Id + "\" checked=\"checked\" /><label for=\"step_" + p.Id + "\">"
                + System.Net.WebUtility.HtmlEncode(p.Name) + "</label></td><td><input type=\"hidden\" id=\"user_" + p.Id + "\" value=\"" + p.RunDefaultMembers + "\" />" + System.Net.WebUtility.HtmlEncode(organize.GetNames(p.RunDefaultMembers, "、")) + "</td></tr>"));
            ViewData["message"] = message;
            ViewData["openerId"] = Request.Querys("openerid");
            ViewData["tabId"] = Request.Querys("tabid");
            ViewData["iframeId"] = Request.Querys("iframeid");
            return View();
        }

        /// <summary>
        /// 保存表单数据（不在流程中，表单提交到submiter框架）：按Web API的直接保存执行，显示保存结果
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public IActionResult FormEditSave()
        {
            // The API's direct save runs outside any flow step, and its instanceid reply feeds
            // GetSavedUrl.
            var result = JObject.Parse(Api().SaveEditData());
            ViewData["issuccess"] = result.Value<bool>("success") ? "1" : "0";
            ViewData["msg"] = result.Value<string>("msg");
            ViewData["url"] = GetSavedUrl(result.Value<string>("instanceid"));
            ViewData["isrefresparent"] = Request.Querys("isrefresparent");
            ViewData["rf_appopenmodel"] = Request.Querys("rf_appopenmodel");
            ViewData["isrefreshflow"] = Request.Querys("isrefreshflow");
            return View();
        }

        /// <summary>
        /// 保存后转到的地址：returnurl，没有时为表单页面（保存的实例ID）
        /// </summary>
        private string GetSavedUrl(string instanceId)
        {
            // A non-blank returnurl wins; with no Referer the returnurl is returned as is, even
            // when empty.
            var returnUrl = Request.Querys("returnurl");
            var referer = Request.Headers.Referer.ToString();
            if (returnUrl.IsNotNullOrWhiteSpace() || referer.IsNullOrWhiteSpace())
            {
                return returnUrl;
            }
            var index = referer.IndexOf('?');
            // The Referer's query is parsed and instanceid is set or replaced, e.g.
            // "/a/Edit?appid=1" with instance "x" becomes "/a/Edit?appid=1&instanceid=x".
            var query = QueryHelpers.ParseQuery(index < 0 ? string.Empty : referer.Substring(index));
            query["instanceid"] = instanceId;
            return (index < 0 ? referer : referer.Substring(0, index)) + QueryString.Create(query);
        }

        /// <summary>
        /// 查看、打印归档内容（Web API的归档）
        /// </summary>
        [ApiValidate(Url = "/flow/archive/index")]
        public IActionResult Print()
        {
            // A failed archive reply is returned as plain text; on success the whole JSON object
            // goes to the view.
            var archive = JObject.Parse(Api().GetArchive());
            if (!archive.Value<bool>("success"))
            {
                return Content(archive.Value<string>("msg"));
            }
            ViewData["archive"] = archive;
            return View();
        }

        /// <summary>
        /// 加签：加签类型、审批方式和接收人，交给打开它的处理页面提交
        /// </summary>
        [ApiValidate]
        public IActionResult AddWrite()
        {
            // The page only carries the opener id and open mode; the add-write choices are
            // submitted by the handling page that opened it.
            ViewData["openerId"] = Request.Querys("openerid");
            ViewData["rf_appopenmodel"] = Request.Querys("rf_appopenmodel");
            return View();
        }

        [ApiValidate]
        public IActionResult MySolicitOpinions()
        {
            ViewData["queryString"] = Request.QueryString.Value;
            ViewData["dirId"] = Request.Querys("dirid");
            ViewData["isNoRead"] = Request.Querys("isnoread");
            return View();
        }

        /// <summary>
        /// 征求我意见的任务列表
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string QueryMySolicitOpinions()
        {
            // Unlike the other grids, only jqGrid's rows and page are read, with defaults 15 and
            // 1.
            var size = Request.Forms("rows").ToInt(15);
            var number = Request.Forms("page").ToInt(1);
            // Results are ordered by Status then ReceiveTime; total receives the count across all
            // pages.
            var dt = new Business.FlowTask().GetSolicitOpinionTask(size, number, Current.GetUserId(Request), string.Empty, Request.Forms("FlowTitle"), Request.Forms("Date1"), Request.Forms("Date2"), Request.Forms("IsReturn"), "Status,ReceiveTime", out int total);
            var rows = new JArray(dt.Rows.Cast<System.Data.DataRow>().Select(dr => new JObject
            {
                { "id", dr["Id"].ToString() },
                { "FlowTitle", dr["Title"].ToString() },
                { "FlowName", dr["FlowName"].ToString() },
                { "StepName", dr["StepName"].ToString() },
                { "SenderName", dr["SenderName"].ToString() },
                { "SendTime", dr["ReceiveTime"].ToString().ToDateTime().ToShortDateTimeString() },
                { "SendContents", dr["Note"].ToString() },
                { "IsReturn", "2".Equals(dr["Status"].ToString()) ? "已回复" : "<span style=\"color:red;\">未回复</span>" },
                { "Opation", "<a href=\"javascript:void(0);\" onclick=\"edit('/LorbeRiaCore/FlowRun/MySolicitOpinionsReturn?id=" + dr["Id"] + "&flowid=" + dr["FlowId"] + "&stepid=" + dr["StepId"] + "&groupid=" + dr["GroupId"] + "&instanceid=" + dr["InstanceId"]
                    + "','" + System.Net.WebUtility.HtmlEncode(dr["Title"].ToString().Replace("'", "")) + "','" + dr["Id"] + "');return false;\">" + ("2".Equals(dr["Status"].ToString()) ? "查看" : "回复") + "</a>" }
            }));
            return LorbeRiaCommon.Tools.GetJqGridJsonString(total, size, number, rows);
        }

        /// <summary>
        /// 回复征求意见：征求说明、步骤表单和意见
        /// </summary>
        [ApiValidate]
        public IActionResult MySolicitOpinionsReturn()
        {
            var userId = Current.GetUserId(Request);
            var task = new Business.FlowTask().Get(Request.Querys("id").ToGuid());
            // The task must exist, be a solicit-opinion task (type 11) and be addressed to the
            // current user.
            if (task == null || task.TaskType != 11 || task.ReceiveId != userId)
            {
                return Content(localizer["NotFoundCurrentTask"].Value);
            }
            // The step is looked up in the run model of the task's flow and group; a missing step
            // ends with a message.
            var step = new Business.Flow().GetFlowRunModel(task.FlowId, task.GroupId)?.Steps.Find(p => p.Id == task.StepId);
            if (step == null)
            {
                return Content(localizer["NotFoundFlowStep"].Value);
            }
            // A task with Status 2 has already been answered, so the view opens as read-only
            // reply.
            var isReturn = task.Status == 2 ? 1 : 0;
            ViewData["isreturn"] = isReturn.ToString();
            ViewData["solicitId"] = task.Id.ToString();
            ViewData["prevtabid"] = Request.Querys("prevtabid");
            ViewData["rf_appopenmodel"] = Request.Querys("rf_appopenmodel");
            ViewData["commentOptions"] = string.Concat(new Business.FlowComment().GetListByUserId(userId).Select(p => "<option value=\"" + System.Net.WebUtility.HtmlEncode(p.Comments) + "\">" + System.Net.WebUtility.HtmlEncode(p.Comments) + "</option>"));
            ViewData["tabId"] = Request.Querys("tabid");
            ViewData["appId"] = Request.Querys("appid");
            ViewData["query"] = Request.QueryString.Value;
            ViewData["instanceId"] = task.InstanceId;
            SetForm(step, task);
            // The task's Note holds the request text, while Comments and Attachment hold the
            // reply.
            return View(new Model.FlowSolicitOpinion { IsReturn = isReturn, SendContents = task.Note, ReturnContents = task.Comments, ReturnFiles = task.Attachment });
        }

        /// <summary>
        /// 保存回复：征求意见任务以回复的意见和附件完成
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string MySolicitOpinionsReturnSave()
        {
            var taskBll = new Business.FlowTask();
            var task = taskBll.Get(Request.Forms("id").ToGuid());
            // Saving requires an existing type 11 task.
            if (task == null || task.TaskType != 11)
            {
                return new JObject { { "success", 0 }, { "msg", localizer["NotFoundCurrentTask"].Value } }.ToString();
            }
            // The reply completes the task as CopyForCompleted with an empty Steps list, so no
            // next steps or receivers are passed to Execute.
            var execute = new Model.FlowRunModel.Execute
            {
                ExecuteType = Model.FlowRunModel.Execute.Type.CopyForCompleted,
                FlowId = task.FlowId,
                StepId = task.StepId,
                TaskId = task.Id,
                GroupId = task.GroupId,
                InstanceId = task.InstanceId,
                Comment = Request.Forms("comment").Trim(),
                Attachment = Request.Forms("attachment"),
                Sender = Current.GetUser(Request),
                Steps = new List<(Guid nextStepId, string name, Guid? beforeStepId, int? parallelOrSerial, List<Model.User> receiveUsers, DateTime? CompletedTime)>()
            };
            var result = taskBll.Execute(execute, new Business.Flow().GetFlowRunModel(task.FlowId, task.GroupId), localizer);
            // success is returned as 1 or 0 rather than a boolean; a failure returns the
            // execution's Messages.
            return new JObject { { "success", result.IsSuccess ? 1 : 0 }, { "msg", result.IsSuccess ? localizer["HandleSuccess"].Value : result.Messages } }.ToString();
        }
    }
}
