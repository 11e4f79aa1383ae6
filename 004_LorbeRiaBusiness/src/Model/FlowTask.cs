using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 流程任务
    /// </summary>
    public class FlowTask
    {
        public Guid Id { get; set; }

        public Guid FlowId { get; set; }

        public Guid GroupId { get; set; }

        public Guid? BeforeStepId { get; set; }

        /// <summary>
        /// 上一任务ID（第一步为空Guid）
        /// </summary>
        public Guid PrevId { get; set; }

        public Guid PrevStepId { get; set; }

        public string FlowName { get; set; }

        public Guid StepId { get; set; }

        public string StepName { get; set; }

        public string InstanceId { get; set; }

        /// <summary>
        /// 任务类型 0一般 5抄送 6加签 11征求意见
        /// </summary>
        public int TaskType { get; set; }

        public string Title { get; set; }

        public Guid SenderId { get; set; }

        public string SenderName { get; set; }

        public Guid ReceiveId { get; set; }

        public string ReceiveName { get; set; }

        public Guid? ReceiveOrganizeId { get; set; }

        public DateTime ReceiveTime { get; set; }

        public DateTime? OpenTime { get; set; }

        /// <summary>
        /// 要求完成时间
        /// </summary>
        public DateTime? CompletedTime { get; set; }

        /// <summary>
        /// 实际完成时间
        /// </summary>
        public DateTime? CompletedTime1 { get; set; }

        public string Comments { get; set; }

        public int IsSign { get; set; }

        /// <summary>
        /// 状态 0未处理 1处理中 2已完成
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// 处理类型 0未处理 1处理中 2完成 3退回 4他人已处理 5他人已退回 6已转交 7已委托 8已阅知 9已指派 10已跳转 11已终止 12他人已终止 13已加签 14自动提交
        /// </summary>
        public int ExecuteType { get; set; }

        public int OtherType { get; set; }

        public Guid? EntrustUserId { get; set; }

        public string SubFlowGroupId { get; set; }

        public string NextStepsHandle { get; set; }

        public string Attachment { get; set; }

        public string Note { get; set; }

        public int Sort { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
