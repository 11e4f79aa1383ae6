using System;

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
    }
}
