using System;
using System.Linq;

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
    }
}
