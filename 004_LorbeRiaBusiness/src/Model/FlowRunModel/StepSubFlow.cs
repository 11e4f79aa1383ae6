/*
 * Holds a step's subflow settings: the subflow Guid, the strategy and task-type integers, and the
 * names of the before-activation and after-completion methods.
 */
using System;

namespace LorbeRia.Model
{
    public static partial class FlowRunModel
    {
        /// <summary>
        /// 子流程设置
        /// </summary>
        public class StepSubFlow
        {
            /// <summary>
            /// A non-nullable Guid, so steps without a subflow keep Guid.Empty here.
            /// </summary>
            public Guid SubFlowId { get; set; }

            public int SubFlowStrategy { get; set; }

            public int TaskType { get; set; }

            public string SubFlowActiveBefore { get; set; }

            public string SubFlowCompletedAfter { get; set; }
        }
    }
}
