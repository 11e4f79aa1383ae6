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

        /// <summary>
        /// 人员的待办数（Status 0未打开 1已打开）
        /// </summary>
        public int GetWaitTaskCount(Guid userId)
        {
            using (var dataContext = new Mapper.DataContext())
            {
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_FlowTask WHERE ReceiveId={0} AND Status IN(0,1)", userId));
            }
        }

        /// <summary>
        /// 人员的已办数（Status 2）
        /// </summary>
        public int GetCompletedTaskCount(Guid userId)
        {
            using (var dataContext = new Mapper.DataContext())
            {
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_FlowTask WHERE ReceiveId={0} AND Status=2", userId));
            }
        }
    }
}
