/*
 * Answers the approval screens' form posts and query strings by loading flow definitions and tasks
 * through the LorbeRia business classes, and wraps every reply in Tools.GetReturnJsonString.
 * GetSendSteps does the most work. It builds the flow run model from the group's first task and
 * settles on the current step. It then asks FlowTask for the candidate next steps and shapes each
 * one into JSON with handler-type filters, selection ranges and any dynamic expansion.
 * GetBackSteps does the same for return targets and resolves member names through Organize, while
 * GetSubtableData and GetAddWriteRange pass their inputs straight through. No state is kept
 * between requests, because each call creates its own business objects.
 */
using System;
using Microsoft.AspNetCore.Mvc;
using LorbeRia.Utility;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using Microsoft.Extensions.Localization;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 流程运行
    /// </summary>
    public partial class FlowRunController : ControllerBase
    {
        /// <summary>
        /// 获取子表数据，一般用于开始环节
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetSubtableData")]
        [ApiValidate]
        public string GetSubtableData()
        {
            var subtablejson = Request.Forms("subtablejson");
            var instanceid = Request.Forms("instanceid");
            var connid = Request.Forms("connid");
            var json = subtablejson.ToJObject();
            // Any missing or malformed input gets the normal reply shape with an empty array, so
            // the caller sees no rows rather than an error.
            if (json.IsEmptyJObject() || instanceid.IsNullOrWhiteSpace() || !connid.IsGuid(out Guid _))
            {
                return Tools.GetReturnJsonString(0, "", new JArray(), null);
            }
            // connid has already been checked as a Guid above, so ToGuid here yields exactly that
            // value.
            var data = new Form().GetSubTableJarray(json, connid.ToGuid(), instanceid);
            return Tools.GetReturnJsonString(0, "", data, null);
        }

        /// <summary>
        /// 获取下一步[流程发送使用]
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetSendSteps")]
        [ApiValidate]
        public string GetSendSteps()
        {
            var flowId = Request.Querys("flowid");
            var stepId = Request.Querys("stepid");
            var taskId = Request.Querys("taskid");
            var groupId = Request.Querys("groupid");
            // Free sending is switched on only by the exact string "1", so values like "true"
            // leave it off.
            var freesend = "1".Equals(Request.Querys("freesend"));
            if (!flowId.IsGuid(out Guid fid))
            {
                return Tools.GetReturnJsonString(false, localizer["FlowIdError"].Value,null);
            }
            var (firsttask, currenttask, prevtasks) = new FlowTask().GetDynamicTask(groupId.ToGuid());
            // The first task returned for the group is passed into GetFlowRunModel, so the run
            // model is built with that task in view.
            var flowrun= new Flow().GetFlowRunModel(fid, true, firsttask);
            if (flowrun == null)
                return Tools.GetReturnJsonString(false, localizer["NotFoundFlowRunModel"].Value, null);

            // A missing or malformed stepid falls back to the flow's first step, which is the case
            // when a new instance is being sent.
            if (!stepId.IsGuid(out Guid stepGuid))
            {
                stepGuid = flowrun.FirstStepId;
            }
            var step = flowrun.Steps.Find(p => p.Id == stepGuid);
            if (step == null)
                return Tools.GetReturnJsonString(false, localizer["NotFoundFlowStep"].Value, null);

            
            var business = new FlowTask();
            //当前用户id
            var userId = Current.GetUserId(Request);
            var groupIdGuid = groupId.ToGuid();
            var instanceId = string.Empty;
            LorbeRia.Model.FlowTask task = null;
            // When taskid names an existing task, that task's group and instance replace the
            // groupid query value; otherwise the query group and an empty instance id are used,
            // and tid stays the default Guid.
            if (taskId.IsGuid(out Guid tid))
            {
                task = business.Get(tid);
                if (task != null)
                {
                    groupIdGuid = task.GroupId;
                    instanceId = task.InstanceId;
                }
            }
            var (selectSteps, message, nextsteps) = business.GetNextSteps(flowrun, stepGuid, groupIdGuid, tid, instanceId,
                userId, freesend);
            // Keys of the form "runselect_" plus a step id in lower case carry per-step overrides
            // that are applied further down.
            var options = selectSteps.ToJObject();
            //可选步骤定义
            var jsonsertpsdata = new JObject
            {
                {"flowType",step.StepBase.FlowType},
                {"autoConfirm",step.StepBase.AutoConfirm }
            };
            var steparray = new JArray();
            var dynamicstepjson = new JObject
            {
                {"flowtype",-1},
                {"runedit",-1},
                { "steps",new JArray()}
            };
            foreach (var item in nextsteps)
            {
                var typejarray = new JArray();
                // Handler types 1 to 4 restrict the member picker to a single organization kind,
                // and any other value opens all five kinds.
                if (item.StepBase.HandlerType.ToInt() == 1)
                {
                    typejarray.Add("dept");
                }
                else if (item.StepBase.HandlerType.ToInt() == 2)
                {
                    typejarray.Add("station");
                }
                else if (item.StepBase.HandlerType.ToInt() == 3)
                {
                    typejarray.Add("workgroup");
                }
                else if (item.StepBase.HandlerType.ToInt() == 4)
                {
                    typejarray.Add("user");
                }
                else
                {
                    typejarray.Add("unit");
                    typejarray.Add("dept");
                    typejarray.Add("station");
                    typejarray.Add("workgroup");
                    typejarray.Add("user");
                }

                var selectrange = item.StepBase.SelectRange;
                //有默认，合并
                if (item.StepBase.SelectRangeForDefaultHandler >= 0)
                {
                    selectrange = selectrange + "," + item.RunDefaultMembers;
                    //有默认并且只预设的情况下，清空默认内容
                    if (item.StepBase.SelectRangeForDefaultHandler == 1)
                    {
                        item.RunDefaultMembers = "";
                    }
                }

                var runselect = item.StepBase.RunSelect;

                // A matching option replaces the step's own RunSelect, and ToInt(1) supplies 1
                // when the option text does not convert.
                if (options.ContainsKey($"runselect_{item.Id.ToLowerString()}"))
                {
                    runselect = options.Value<string>($"runselect_{item.Id.ToLowerString()}").ToInt(1);
                }
                // setTime is forced to 0 when the current task's TaskType is 6, and
                // parallelorserial is always sent as "0".
                var stepjobj = new JObject
                {
                    {"id", item.Id.ToString()},
                    {"name", item.Name},
                    {"members", item.RunDefaultMembers},
                    {"setTime", task?.TaskType == 6 ? 0 : item.SendSetWorkTime},
                    {"time", ""},
                    {"runSelect",runselect},
                    {"rootId",selectrange},
                    {"dynamic",item.Dynamic},
                    {"parallelorserial", "0" },
                    {"selectQuantity",item.StepBase.SelectQuantity }
                };
                if (typejarray.Count > 0)
                {
                    stepjobj.Add("selectType", typejarray);
                }
                steparray.Add(stepjobj);

                // Only steps whose Dynamic value is 2 expand into generated steps; every other
                // step is complete at this point.
                if (item.Dynamic != 2)
                { 
                    continue;
                }
                // The variable is reassigned for each dynamic step, so only the last such step's
                // result reaches the reply. When there are none, the placeholder with flowtype and
                // runedit set to -1 and an empty steps array is sent.
                dynamicstepjson = business.GetDynamicStepFromFieldValue(flowrun, item,instanceId);
                foreach (var jtoken in dynamicstepjson.Value<JArray>("steps"))
                {
                    // Each generated step inherits its parent's runSelect, rootId and selectType,
                    // so the picker behaves the same as it does for the parent step.
                    var ds = (JObject)jtoken;
                    ds.Add("runSelect", runselect);
                    ds.Add("rootId", selectrange);
                    if (typejarray.Count > 0)
                    {
                        ds.Add("selectType", typejarray);
                    }
                }
            }

            jsonsertpsdata.Add("steps", steparray);
            jsonsertpsdata.Add("dynamicSteps", dynamicstepjson);
            return Tools.GetReturnJsonString(true, "", null, jsonsertpsdata);
        }

        /// <summary>
        /// 获取回退步骤[流程发送使用]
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
            if (!flowId.IsGuid(out Guid fid))
            {
                return Tools.GetReturnJsonString(false, localizer["FlowIdError"].Value, null);
            }
            // A malformed stepid is reported with the same FlowIdError text as a malformed flowid.
            if (!stepId.IsGuid(out Guid sid))
            {
                return Tools.GetReturnJsonString(false, localizer["FlowIdError"].Value, null);
            }
            var business = new FlowTask();

            // groupid and taskid are converted without any check, and an empty instance id is
            // always passed.
            var (selectmembers, message, backstepmodels) = business.GetBackSteps(fid, sid, groupId.ToGuid(), taskId.ToGuid(), string.Empty, Current.GetUserId(Request));
            // Any non-empty message from GetBackSteps turns the whole reply into a failure that
            // carries that message.
            if (!message.IsNullOrWhiteSpace())
                return Tools.GetReturnJsonString(false, message, null);

            var organize = new Organize();
            var jsonsertpsdata = new JObject();
            var steparray = new JArray();
            foreach (var item in backstepmodels)
            {
                steparray.Add(new JObject
                {
                    {"id", item.Id.ToString()},
                    {"name", item.Name},
                    { "members",item.RunDefaultMembers},
                    {"membernames",organize.GetNames(item.RunDefaultMembers, "、")},
                    {"selectmembers",selectmembers.ToInt() }
                });
            }

            jsonsertpsdata.Add("steps", steparray);
            return Tools.GetReturnJsonString(true, "", null, jsonsertpsdata);
        }

        /// <summary>
        /// 获取加签步骤可选择范围
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetAddWriteRange")]
        [ApiValidate]
        public string GetAddWriteRange()
        {
            // None of the ids are checked, so GetStepAddWriteMembersRange receives whatever ToGuid
            // yields, and its result is returned under "range".
            var taskId = Request.Querys("taskid").ToGuid();
            var flowId = Request.Querys("flowid").ToGuid();
            var stepId = Request.Querys("stepid").ToGuid();
            var instanceId = Request.Querys("instanceid");
            var business = new FlowTask();
            var range = business.GetStepAddWriteMembersRange(flowId, stepId, taskId, instanceId);
            return Tools.GetReturnJsonString(true, "", null, new JObject { { "range", range } });
        }
    }
}
