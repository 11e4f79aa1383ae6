using System;

namespace LorbeRia.Model
{
    /// <summary>
    /// 流程运行时模型
    /// </summary>
    public static partial class FlowRunModel
    {
        /// <summary>
        /// 流程步骤
        /// </summary>
        public class Step
        {
            public Guid Id { get; set; }

            public StepBase StepBase { get; set; } = new StepBase();
        }
    }
}
