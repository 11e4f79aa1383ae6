/*
 * Records the members last chosen for a step of a flow, with the sender and send time.
 */
using System;

namespace LorbeRia.Model
{
    /// <summary>
    /// 流程最后处理人记录（步骤上次选择的接收人）
    /// </summary>
    public class FlowReceive
    {
        public Guid Id { get; set; }

        public Guid FlowId { get; set; }

        public Guid StepId { get; set; }

        public Guid SenderId { get; set; }

        public DateTime SendTime { get; set; }

        /// <summary>
        /// Members is a single string instead of a list of ids.
        /// </summary>
        public string Members { get; set; }
    }
}
