/*
 * Three POST endpoints read form or query values, validate the identifiers, call business-layer
 * objects and shape their results into JSON strings through Tools.GetReturnJsonString.
 * GetSubtableData returns sub-table rows for one instance. GetSendSteps loads a flow run model and
 * the current task, asks for the next steps, and describes each one with its handler picker types,
 * selection range and any dynamic sub-steps. GetBackSteps asks for the steps a task can be
 * returned to and adds display names for their default members.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.WebApi.LorbeRiaCommon;
using LorbeRia.Utility;
using Newtonsoft.Json;
using LorbeRia.Model;
using LorbeRia.Business;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Localization;
using LorbeRia.Cache;
using System;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 流程控制器
    /// </summary>
    public partial class FlowRunController : ControllerBase
    {
        #region 表单相关
        /// <summary>
        /// 获取子表数据
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetSubtableData")]
        [ApiValidate]
        public string GetSubtableData()
        {
            var subtableJson = Request.Forms("subtablejson");
            var instanceId = Request.Forms("instanceid");
            var connId = Request.Forms("connid");
            var subtables = subtableJson.ToJObject();
            // Bad input is not reported as an error: it returns the same code as the success path
            // with an empty array, so callers always receive an array.
            if (subtables.IsEmptyJObject() || instanceId.IsNullOrWhiteSpace() || !connId.IsGuid(out Guid conn))
            {
                return Tools.GetReturnJsonString(0, "", new JArray());
            }
            var jsons = new Business.Form().GetSubTableJarray(subtables, conn, instanceId);
            return Tools.GetReturnJsonString(0, "", jsons);
        }
        #endregion

        #region 流程相关
        /// <summary>
        /// 获取发送步骤信息
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetSendSteps")]
        [ApiValidate]
        public string GetSendSteps()
        {
            Guid stepGuid;
            var flowId = Request.Querys("flowid");
            var stepId = Request.Querys("stepid");
            var taskId = Request.Querys("taskid");
            var groupId = Request.Querys("groupid");
            //自由发送
            var freeSend = "1".Equals(Request.Querys("freesend"));
            if (!flowId.IsGuid(out Guid flowGuid))
            {
                return Tools.GetReturnJsonString(false, localizer["FlowIdError"].Value);
            }
            // The group's dynamic-task lookup supplies the task that picks which run model is
            // loaded, and currentTask, which later zeroes setTime.
            var (normalTask, currentTask, otherTask) = new Business.FlowTask().GetDynamicTask(groupId.ToGuid());
            var run = new Business.Flow().GetFlowRunModel(flowGuid, true, normalTask);
            if (run == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundFlowRunModel"].Value);
            }
            // A missing or malformed stepid falls back to the flow's first step.
            if (!stepId.IsGuid(out stepGuid))
            {
                stepGuid = run.FirstStepId;
            }
            var step = run.Steps.Find(p => p.Id == stepGuid);
            if (step == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundFlowStep"].Value);
            }
            var taskApp = new Business.FlowTask();
            var userId = Current.GetUserId(Request);
            // The query's group id holds only until taskid names an existing task, whose group and
            // instance then win; otherwise instanceId stays empty and taskGuid keeps whatever the
            // parse produced.
            var sendGroupId = groupId.ToGuid();
            var instanceId = string.Empty;
            Model.FlowTask taskModel = null;
            if (taskId.IsGuid(out Guid taskGuid))
            {
                taskModel = taskApp.Get(taskGuid);
                if (taskModel != null)
                {
                    sendGroupId = taskModel.GroupId;
                    instanceId = taskModel.InstanceId;
                }
            }
            // nextSteps is a JSON string whose "runselect_<step id>" keys override each step's
            // configured RunSelect below.
            var (nextSteps, nextStepNames, _nextStepList) = taskApp.GetNextSteps(run, stepGuid, sendGroupId, taskGuid, instanceId, userId, freeSend);
            var nextStepJson = nextSteps.ToJObject();
            var result = new JObject { { "flowType", step.StepBase.FlowType }, { "autoConfirm", step.StepBase.AutoConfirm } };
            var stepJarray = new JArray();
            // Placeholder with -1 flags and no steps; it is replaced only by a next step whose
            // Dynamic is 2, and if several are, the last one processed wins.
            var dynamStep = new JObject { { "flowtype", -1 }, { "runedit", -1 }, { "steps", new JArray() } };
            foreach (var next in _nextStepList)
            {
                var selectType = new JArray();
                // HandlerType 1 to 4 limits the picker to one organisation type; any other value,
                // including one that does not parse, offers all five.
                if (next.StepBase.HandlerType.ToInt() == 1)
                {
                    selectType.Add("dept");
                }
                else if (next.StepBase.HandlerType.ToInt() == 2)
                {
                    selectType.Add("station");
                }
                else if (next.StepBase.HandlerType.ToInt() == 3)
                {
                    selectType.Add("workgroup");
                }
                else if (next.StepBase.HandlerType.ToInt() == 4)
                {
                    selectType.Add("user");
                }
                else
                {
                    selectType.Add("unit");
                    selectType.Add("dept");
                    selectType.Add("station");
                    selectType.Add("workgroup");
                    selectType.Add("user");
                }
                // With SelectRangeForDefaultHandler at 0 or above, the default members widen the
                // selection root, e.g. range "A" and members "B" give "A,B".
                var rootId = next.StepBase.SelectRange;
                if (next.StepBase.SelectRangeForDefaultHandler >= 0)
                {
                    rootId += "," + next.RunDefaultMembers;
                    if (next.StepBase.SelectRangeForDefaultHandler == 1)
                    {
                        // At value 1 the defaults only widen the range and are cleared, so no
                        // member is preselected for this step.
                        next.RunDefaultMembers = "";
                    }
                }
                var runSelect = next.StepBase.RunSelect;
                if (nextStepJson.ContainsKey("runselect_" + next.Id.ToLowerString()))
                {
                    // ToInt(1) falls back to 1 when the stored value is not an integer.
                    runSelect = nextStepJson.Value<string>("runselect_" + next.Id.ToLowerString()).ToInt(1);
                }
                // setTime is forced to 0 when the current task's TaskType is 6; otherwise the
                // step's own SendSetWorkTime is used.
                var stepJobj = new JObject { { "id", next.Id.ToString() }, { "name", next.Name }, { "members", next.RunDefaultMembers }, { "setTime", currentTask != null && currentTask.TaskType == 6 ? 0 : next.SendSetWorkTime }, { "time", "" }, { "runSelect", runSelect }, { "rootId", rootId }, { "dynamic", next.Dynamic }, { "parallelorserial", "0" } };
                if (selectType.Count > 0)
                {
                    stepJobj.Add("selectType", selectType);
                }
                stepJarray.Add(stepJobj);
                if (next.Dynamic == 2)
                {
                    dynamStep = taskApp.GetDynamicStepFromFieldValue(run, next, instanceId);
                    // Each dynamic sub-step inherits the parent step's runSelect, rootId and
                    // picker types so the client can treat it like an ordinary step.
                    foreach (JObject dStep in dynamStep.Value<JArray>("steps"))
                    {
                        dStep.Add("runSelect", runSelect);
                        dStep.Add("rootId", rootId);
                        if (selectType.Count > 0)
                        {
                            dStep.Add("selectType", selectType);
                        }
                    }
                }
            }
            result.Add("steps", stepJarray);
            result.Add("dynamicSteps", dynamStep);
            return Tools.GetReturnJsonString(true, "", null, result);
        }

        /// <summary>
        /// 获取回退步骤
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetBackSteps")]
        [ApiValidate]
        public string GetBackSteps()
        {
            var flowId = Request.Querys("flowid");
            var taskId = Request.Querys("taskid");
            var stepId = Request.Querys("stepid");
            var groupId = Request.Querys("groupid");
            if (!flowId.IsGuid(out Guid flowGuid))
            {
                return Tools.GetReturnJsonString(false, localizer["FlowIdError"].Value);
            }
            // An invalid step id reports the same FlowIdError message as an invalid flow id.
            if (!stepId.IsGuid(out Guid stepGuid))
            {
                return Tools.GetReturnJsonString(false, localizer["FlowIdError"].Value);
            }
            var taskBll = new Business.FlowTask();
            // The group and task ids are converted without validation and the instance id is
            // passed empty; a non-empty msgStr means the lookup failed and is returned as the
            // error.
            var (jsonStr, msgStr, backSteps) = taskBll.GetBackSteps(flowGuid, stepGuid, groupId.ToGuid(), taskId.ToGuid(), string.Empty, Current.GetUserId(Request));
            if (!msgStr.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, msgStr);
            }
            var orgAppcation = new Business.Organize();
            var json = new JObject();
            var backStepArray = new JArray();
            foreach (var item in backSteps)
            {
                // Member names are joined with "、"; selectmembers is jsonStr read as an integer
                // and is the same for every step.
                backStepArray.Add(new JObject { { "id", item.Id.ToString() }, { "name", item.Name }, { "members", item.RunDefaultMembers }, { "membernames", orgAppcation.GetNames(item.RunDefaultMembers, "、") }, { "selectmembers", jsonStr.ToInt() } });
            }
            json.Add("steps", backStepArray);
            return Tools.GetReturnJsonString(true, "", null, json);
        }
        #endregion
    }
}
