using System;
using System.Collections.Generic;
using System.Linq;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 流程任务
    /// </summary>
    public class FlowTask
    {
        /// <summary>
        /// 步骤的默认处理人（成员字符串），流程或步骤不存在时为空
        /// </summary>
        public string GetStepDefaultMembers(Guid flowId, Guid stepId, Guid taskId, string instanceId)
        {
            var step = new Flow().GetFlowRunModel(flowId)?.Steps.FirstOrDefault(p => p.Id == stepId);
            return step?.StepBase?.DefaultHandler ?? string.Empty;
        }

        /// <summary>
        /// 一个流程实例组的所有任务
        /// </summary>
        public List<Model.FlowTask> GetListByGroupId(Guid groupId)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.FlowTask>("SELECT * FROM RF_FlowTask WHERE GroupId={0} ORDER BY Sort", groupId);
            }
        }

        /// <summary>
        /// 删除一个流程的所有任务
        /// </summary>
        public int DeleteByFlowId(Guid flowId)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Execute("DELETE FROM RF_FlowTask WHERE FlowId={0}", flowId);
                return dataContext.SaveChanges();
            }
        }
    }
}