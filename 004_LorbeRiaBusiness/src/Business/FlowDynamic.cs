/*
 * Expands a placeholder dynamic step of a running flow into concrete steps chosen at send time,
 * and stores the rewritten flow per (step, instance group). Add deep-copies the current flow run
 * model and finds the step that the send targets. It replaces that step with one copy per
 * submitted step whose beforeStepId points at it, and rewires the removed step's incoming and
 * outgoing lines for parallel or serial order. In serial mode it also trims executeModel.Steps. It
 * then writes the camel-case JSON of the new model into RF_FlowDynamic and returns the model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 动态步骤流程
    /// </summary>
    public class FlowDynamic
    {
        /// <summary>
        /// 发送参数中表示动态步骤的步骤名称
        /// </summary>
        public const string DYNAMICTASK = "dynamictask";

        /// <summary>
        /// 按加签关系ID和实例组ID查询
        /// </summary>
        public Model.FlowDynamic Get(Guid stepId, Guid groupId)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.FlowDynamic>("SELECT * FROM RF_FlowDynamic WHERE StepId={0} AND GroupId={1}", stepId, groupId).FirstOrDefault();
            }
        }

        /// <summary>
        /// 展开动态步骤：发送步骤中名称为DYNAMICTASK的步骤换成beforeStepId为它的步骤，parallelOrSerial为1时并行（都发送），
        /// 否则串行（只发送第一个，其余的处理人在默认处理人中）。在实例组当前的流程上修改，按（该步骤ID，组ID）保存并返回；
        /// 没有要展开的步骤时为null
        /// </summary>
        public Model.FlowRun Add(Model.FlowRunModel.Execute executeModel, List<Model.FlowTask> historyTasks)
        {
            var current = new Flow().GetFlowRunModel(executeModel.FlowId, true, historyTasks?.LastOrDefault(p => p.BeforeStepId.HasValue));
            // Copy round-trips through JSON, so the edits below never change the object that
            // GetFlowRunModel returned.
            var flowRun = current == null ? null : Copy(current);
            // The step to expand is the one that a submitted entry named DYNAMICTASK points to
            // through nextStepId. When no entry does, addSteps below is empty and null is
            // returned.
            var dynamicStep = flowRun?.Steps.Find(p => executeModel.Steps.Exists(s => s.name == DYNAMICTASK && s.nextStepId == p.Id));
            var addSteps = executeModel.Steps.FindAll(p => dynamicStep != null && p.name != DYNAMICTASK && p.beforeStepId == dynamicStep.Id);
            if (addSteps.Count == 0)
            {
                return null;
            }
            // Only the first added step's parallelOrSerial sets the mode for all of them. A value
            // of 1 means parallel; any other value, null included, means serial.
            var parallel = addSteps[0].parallelOrSerial == 1;
            var incoming = flowRun.Lines.FindAll(p => p.To == dynamicStep.Id);
            var outgoing = flowRun.Lines.FindAll(p => p.From == dynamicStep.Id);
            flowRun.Lines.RemoveAll(p => p.To == dynamicStep.Id || p.From == dynamicStep.Id);
            flowRun.Steps.Remove(dynamicStep);
            Guid? prevId = null;
            foreach (var (nextStepId, name, _, _, receiveUsers, _) in addSteps)
            {
                var step = Copy(dynamicStep);
                step.Id = nextStepId;
                step.Name = name;
                step.Dynamic = 0;
                step.StepBase.DefaultHandler = string.Join(",", receiveUsers.Select(p => "u_" + p.Id));
                flowRun.Steps.Add(step);
                // Serial example with steps A, B, C: A gets copies of the incoming lines, B gets a
                // new line A→B, and C gets B→C. After the loop, the outgoing lines are copied from
                // C. In parallel mode, A, B and C each get copies of both the incoming and the
                // outgoing lines.
                if (parallel || prevId == null)
                {
                    flowRun.Lines.AddRange(incoming.Select(p => Copy(p, p.From, step.Id)));
                }
                else
                {
                    flowRun.Lines.Add(new Model.FlowRunModel.Line { Id = GuidExtensions.NewGuid(), From = prevId.Value, To = step.Id, JudagType = "0" });
                }
                if (parallel)
                {
                    flowRun.Lines.AddRange(outgoing.Select(p => Copy(p, step.Id, p.To)));
                }
                prevId = step.Id;
            }
            if (!parallel)
            {
                flowRun.Lines.AddRange(outgoing.Select(p => Copy(p, prevId.Value, p.To)));
                // In serial mode the send goes only to the first added step. The others stay in
                // the rewritten flow and are reached later through the chained lines.
                executeModel.Steps.RemoveAll(p => p.name != DYNAMICTASK && p.beforeStepId == dynamicStep.Id && p.nextStepId != addSteps[0].nextStepId);
            }
            var json = JsonConvert.SerializeObject(flowRun, new JsonSerializerSettings { ContractResolver = new CamelCasePropertyNamesContractResolver() });
            using (var dataContext = new DataContext())
            {
                // REPLACE INTO overwrites any row that has the same key instead of failing on a
                // duplicate. Expanding again for the same step and group therefore keeps only the
                // newest JSON.
                dataContext.Execute("REPLACE INTO RF_FlowDynamic(StepId,GroupId,FlowJSON) VALUES({0},{1},{2})", dynamicStep.Id, executeModel.GroupId, json);
                dataContext.SaveChanges();
            }
            return flowRun;
        }

        private static T Copy<T>(T model)
        {
            return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(model));
        }

        /// <summary>
        /// Each line copy gets a fresh Id, so one original line can be copied for several new steps
        /// without Id clashes.
        /// </summary>
        private static Model.FlowRunModel.Line Copy(Model.FlowRunModel.Line line, Guid from, Guid to)
        {
            var copy = Copy(line);
            copy.Id = GuidExtensions.NewGuid();
            copy.From = from;
            copy.To = to;
            return copy;
        }
    }
}
