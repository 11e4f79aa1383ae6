/*
 * Stores the flow JSON generated for a dynamic step, keyed by StepId and GroupId; the type has no
 * Id property.
 */
using System;

namespace LorbeRia.Model
{
    /// <summary>
    /// 动态步骤流程（StepId为加签关系ID）
    /// </summary>
    public class FlowDynamic
    {
        public Guid StepId { get; set; }

        public Guid GroupId { get; set; }

        public string FlowJSON { get; set; }
    }
}
