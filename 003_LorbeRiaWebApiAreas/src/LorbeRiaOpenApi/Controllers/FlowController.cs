/*
 * Provides POST endpoints that let an external system read its own workflow definitions and the
 * step data it needs to send or return a task. Each action parses the request body into a JSON
 * object and reads a "systemid" header that must parse as a non-empty Guid. A flow is only used
 * when its SystemId equals that header value. Definitions come from Flow, and send or back steps
 * come from FlowTask. Member names are resolved through an Organize built from the first
 * "systemcode" header value. Each return builds its string through Tools.GetReturnJsonString1 from
 * a success flag, a message, and either an array or an object payload.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.Business;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaOpenApi.Controllers
{
    /// <summary>
    /// 流程控制器
    /// </summary>
    [Route("LorbeRiaOpenApi/[controller]")]
    [ApiController]
    [OpenApiValidate]
    public class FlowController : ControllerBase
    {

        /// <summary>
        /// 获取系统流程列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetFlows")]
        public string GetFlows()
        {
            var json = Request.Body.GetString().ToJObject();
            // This action rejects an empty object as well as a missing one, while the other
            // actions only reject null; the body's contents are not otherwise read here.
            if (json.IsEmptyJObject())
            {
                return Tools.GetReturnJsonString1(false, "参数为空", null, null);
            }
            // The header must be present, parse as a Guid and not be Guid.Empty, otherwise the
            // caller's system cannot be identified.
            if (!Request.Headers.TryGetValue("systemid", out var sid) || !sid.ToString().IsGuid(out var systemId) || systemId.IsEmptyGuid())
            {
                return Tools.GetReturnJsonString1(false, "未找到流程所属系统id", null, null);
            }

            // Only flows bound to the caller's system with Status 1 are listed; flows with no
            // SystemId are excluded. The query runs lazily when the loop enumerates it.
            var flows = new Flow().GetAll().Where(p => p.SystemId.HasValue && p.SystemId.Value == systemId && p.Status == 1);
            JArray jArray = new JArray();
            foreach (var flow in flows)
            {
                // Only id (as a string), name and note are exposed, not the stored designer or run
                // JSON.
                jArray.Add(new JObject
                {
                    ["id"] = flow.Id.ToString(),
                    ["name"] = flow.Name,
                    ["note"] = flow.Note
                });
            }
            // The list goes in the array slot and the object slot stays null; a system with no
            // matching flows still gets success with an empty array.
            return Tools.GetReturnJsonString1(true, "", jArray, null);
        }

        /// <summary>
        /// 获取流程的json
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetFlowJson")]
        public string GetFlowJson()
        {
            var json = Request.Body.GetString().ToJObject();
            // Only a null body is rejected here, so an object without "flowid" passes and depends
            // on the lookup below finding nothing.
            if (json == null)
            {
                return Tools.GetReturnJsonString1(false, "参数为空", null, null);
            }
            string flowId = json.Value<string>("flowid");
            if (!Request.Headers.TryGetValue("systemid", out var sid) || !sid.ToString().IsGuid(out var systemId) || systemId.IsEmptyGuid())
            {
                return Tools.GetReturnJsonString1(false, "未找到流程所属系统id", null, null);
            }
            // Both the system and the flow id must match, but unlike GetFlows the status is not
            // checked, so any flow of this system can be fetched by id.
            var flow = new Flow().GetAll().Find(p => p.SystemId.HasValue && p.SystemId.Value == systemId && p.Id == flowId.ToGuid());
            if (flow == null)
            {
                return Tools.GetReturnJsonString1(false, "未找到流程", null, null);
            }
            JObject jsonObject;
            // RunJSON takes priority, then DesignerJSON; if both are blank an empty object is
            // returned, still with success.
            if (!flow.RunJSON.IsNullOrWhiteSpace())
            {
                jsonObject = flow.RunJSON.ToJObject();
            }
            else if (!flow.DesignerJSON.IsNullOrWhiteSpace())
            {
                jsonObject = flow.DesignerJSON.ToJObject();
            }
            else
            {
                jsonObject = new JObject();
            }
            // Here the result is passed in the object slot, with the array slot null.
            return Tools.GetReturnJsonString1(true, "", null, jsonObject);
        }

        /// <summary>
        /// 得到步骤表单地址
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetStepFormAddress")]
        public string GetStepFormAddress()
        {
            var json = Request.Body.GetString().ToJObject();
            if (json == null)
            {
                return Tools.GetReturnJsonString1(false, "参数为空", null, null);
            }
            string flowId = json.Value<string>("flowid");
            string stepId = json.Value<string>("stepid");
            if (!Request.Headers.TryGetValue("systemid", out var sid) || !sid.ToString().IsGuid(out var systemId) || systemId.IsEmptyGuid())
            {
                return Tools.GetReturnJsonString1(false, "未找到流程所属系统id", null, null);
            }
            // The runtime model is loaded by id first, then rejected if it belongs to no system or
            // to another system.
            var run = new Flow().GetFlowRunModel(flowId.ToGuid());
            if (run == null || !run.SystemId.HasValue || run.SystemId.Value != systemId)
            {
                return Tools.GetReturnJsonString1(false, "未找到流程运行时", null, null);
            }
            // The step id from the body is matched against the runtime model's steps, not against
            // the stored designer data.
            var step = run.Steps.Find(p => p.Id == stepId.ToGuid());
            if (step == null)
            {
                return Tools.GetReturnJsonString1(false, "未找到步骤", null, null);
            }
            JObject address = new JObject();
            AppLibrary app = new AppLibrary();
            // The desktop and mobile forms are looked up independently. A key is omitted when its
            // form id is empty or the app entry is missing, so success can come with an empty
            // object.
            if (step.StepForm.Id.IsNotEmptyGuid())
            {
                var appModel = app.Get(step.StepForm.Id);
                if (appModel != null)
                {
                    address.Add("address", appModel.Address);
                }
            }
            if (step.StepForm.MobileId.IsNotEmptyGuid())
            {
                var appModel = app.Get(step.StepForm.MobileId);
                if (appModel != null)
                {
                    address.Add("addressMobile", appModel.Address);
                }
            }
            return Tools.GetReturnJsonString1(true, "", null, address);
        }

        /// <summary>
        /// 获取转交步骤
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetSendSteps")]
        public string GetSendSteps()
        {
            var json = Request.Body.GetString().ToJObject();
            if (json == null)
            {
                return Tools.GetReturnJsonString1(false, "参数为空", null, null);
            }
            // The systemcode header is required here because it selects the organisation data used
            // to turn member ids into names.
            if (!Request.Headers.TryGetValue("systemcode", out var systemCode) || StringExtensions.IsNullOrEmpty(systemCode))
            {
                return Tools.GetReturnJsonString1(false, "未找到流程所属系统标识", null, null);
            }
            // When the header carries several values only the first is used.
            string tenant = systemCode.FirstOrDefault();
            if (!Request.Headers.TryGetValue("systemid", out var sid) || !sid.ToString().IsGuid(out var systemId) || systemId.IsEmptyGuid())
            {
                return Tools.GetReturnJsonString1(false, "未找到流程所属系统id", null, null);
            }
            string flowId = json.Value<string>("flowid");
            string stepId = json.Value<string>("stepid");
            string taskId = json.Value<string>("taskid");
            string userId = json.Value<string>("userid");
            // Free send is on only when "freesend" equals "true" ignoring case; a missing value or
            // any other value leaves it off.
            bool freeSend = "true".EqualsIgnoreCase(json.Value<string>("freesend"));
            var run = new Flow().GetFlowRunModel(flowId.ToGuid());
            if (run == null || !run.SystemId.HasValue || run.SystemId.Value != systemId)
            {
                return Tools.GetReturnJsonString1(false, "未找到流程运行时", null, null);
            }
            // A missing or invalid stepid falls back to the flow's first step, so the caller gets
            // the steps that follow the start step.
            if (!stepId.IsGuid(out var sId))
            {
                sId = run.FirstStepId;
            }
            //步骤任务Business
            FlowTask task = new FlowTask();
            //任务组id
            Guid groupId = Guid.Empty;
            //实例id
            string instanceId = string.Empty;
            //是否加签
            bool isAssign = false;
            // When taskid is not a valid Guid or names no task, groupId and instanceId stay empty
            // and the next steps are computed without task context.
            if (taskId.IsGuid(out var tid))
            {
                var taskModel = task.Get(tid);
                if (taskModel != null)
                {
                    groupId = taskModel.GroupId;
                    instanceId = taskModel.InstanceId;
                }
            }
            Organize organize = new Organize(tenant);
            // Only Item3 of the returned tuple is used as the step list. isAssign is always false
            // in this action.
            var steps = task.GetNextSteps(run, sId, groupId, tid, instanceId, userId.ToGuid(), freeSend, isAssign).Item3;
            JArray array = new JArray();
            foreach (var s in steps)
            {
                // "users" carries the raw RunDefaultMembers value, and "usernames" holds the names
                // Organize resolves from it, joined by "、".
                JObject stepJson = new JObject()
                {
                    ["id"] = s.Id,
                    ["name"] = s.Name,
                    ["users"] = s.RunDefaultMembers,
                    ["usernames"] = organize.GetNames(s.RunDefaultMembers, "、"),
                    ["note"] = s.Note
                };
                array.Add(stepJson);
            }
            return Tools.GetReturnJsonString1(true, "", array, null);
        }

        /// <summary>
        /// 获取退回步骤
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetBackSteps")]
        public string GetBackSteps()
        {
            var json = Request.Body.GetString().ToJObject();
            if (json == null)
            {
                return Tools.GetReturnJsonString1(false, "参数为空", null, null);
            }
            if (!Request.Headers.TryGetValue("systemcode", out var systemCode) || StringExtensions.IsNullOrEmpty(systemCode))
            {
                return Tools.GetReturnJsonString1(false, "未找到流程所属系统标识", null, null);
            }
            string tenant = systemCode.FirstOrDefault();
            if (!Request.Headers.TryGetValue("systemid", out var sid) || !sid.ToString().IsGuid(out var systemId) || systemId.IsEmptyGuid())
            {
                return Tools.GetReturnJsonString1(false, "未找到流程所属系统id", null, null);
            }
            string taskId = json.Value<string>("taskid");
            string userId = json.Value<string>("userid");
            // Unlike GetSendSteps, a valid taskid is mandatory here, because the back steps are
            // derived entirely from the stored task.
            if (!taskId.IsGuid(out var tid))
            {
                return Tools.GetReturnJsonString1(false, "参数taskid不是有效的Guid类型字符串", null, null);
            }
            FlowTask flowTask = new FlowTask();
            var task = flowTask.Get(tid);
            if (task == null)
            {
                return Tools.GetReturnJsonString1(false, "未找到taskid对应的任务", null, null);
            }
            // The flow comes from the stored task rather than from the request, yet it must still
            // belong to the caller's system.
            var run = new Flow().GetFlowRunModel(task.FlowId);
            if (run == null || !run.SystemId.HasValue || run.SystemId.Value != systemId)
            {
                return Tools.GetReturnJsonString1(false, "未找到流程运行时", null, null);
            }
            // A missing or invalid userid defaults to the task's receiver.
            if (!userId.IsGuid(out var uId))
            {
                uId = task.ReceiveId;
            }
            Organize organize = new Organize(tenant);
            // The task's own flow, step, group, instance and id are passed, and only Item3 of the
            // result is used as the list of steps the task can be returned to.
            var steps = flowTask.GetBackSteps(task.FlowId, task.StepId, task.GroupId, task.Id, task.InstanceId, uId).Item3;
            JArray array = new JArray();
            foreach (var s in steps)
            {
                JObject stepJson = new JObject()
                {
                    ["id"] = s.Id,
                    ["name"] = s.Name,
                    ["users"] = s.RunDefaultMembers,
                    ["usernames"] = organize.GetNames(s.RunDefaultMembers, "、"),
                    ["note"] = s.Note
                };
                array.Add(stepJson);
            }
            // The array holds the same fields as in GetSendSteps, so callers can render send and
            // back choices the same way.
            return Tools.GetReturnJsonString1(true, "", array, null);
        }

    }

}
