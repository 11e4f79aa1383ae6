using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using LorbeRia.Mapper;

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
        /// 保存实例组在当前步骤的动态流程（流程运行时模型的副本），返回该模型，流程未发布时为null
        /// </summary>
        public Model.FlowRun Add(Model.FlowRunModel.Execute executeModel, List<Model.FlowTask> historyTasks)
        {
            var flowRun = new Flow().GetFlowRunModel(executeModel.FlowId);
            if (flowRun == null)
            {
                return null;
            }
            var json = JsonConvert.SerializeObject(flowRun);
            using (var dataContext = new DataContext())
            {
                dataContext.Execute("REPLACE INTO RF_FlowDynamic(StepId,GroupId,FlowJSON) VALUES({0},{1},{2})", executeModel.StepId, executeModel.GroupId, json);
                dataContext.SaveChanges();
            }
            return JsonConvert.DeserializeObject<Model.FlowRun>(json);
        }
    }
}
