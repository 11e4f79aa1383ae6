using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text;
using Microsoft.Extensions.Localization;
using LorbeRia.Mapper;
using LorbeRia.Utility;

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

        /// <summary>
        /// 待办任务（状态0未处理、1处理中），条件为空时不过滤
        /// </summary>
        public DataTable GetWaitTask(int size, int number, Guid userId, string flowId, string title, string date1, string date2, string order, out int total, int type = 0)
        {
            var sql = new StringBuilder("SELECT Id,FlowId,StepId,InstanceId,GroupId,Title,TaskType,FlowName,StepName,SenderName,ReceiveTime,CompletedTime FROM RF_FlowTask WHERE ReceiveId={0} AND Status IN(0,1)");
            if (flowId.IsGuid())
            {
                sql.Append(" AND FlowId={1}");
            }
            if (title.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({2},Title)>0");
            }
            if (date1.IsDateTime(out DateTime d1))
            {
                sql.Append(" AND ReceiveTime>={3}");
            }
            if (date2.IsDateTime(out DateTime d2))
            {
                sql.Append(" AND ReceiveTime<{4}");
            }
            using (var dataContext = new DataContext())
            {
                return dataContext.GetPagerTable(out total, sql.ToString(), size, number, order, userId, flowId, title, d1, d2.AddDays(1));
            }
        }

        /// <summary>
        /// 任务类型的标题，语言包中没有该类型（如普通任务）时为空
        /// </summary>
        public string GetTaskTypeTitle(int taskType, IStringLocalizer localizer)
        {
            var title = localizer["TaskType" + taskType];
            return title.ResourceNotFound ? string.Empty : title.Value;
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
