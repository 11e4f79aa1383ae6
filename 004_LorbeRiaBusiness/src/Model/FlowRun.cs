using System;
using System.Collections.Generic;

namespace LorbeRia.Model
{
    /// <summary>
    /// 流程运行时模型
    /// </summary>
    public class FlowRun
    {
        public Guid Id { get; set; }

        public List<FlowRunModel.Step> Steps { get; set; } = new List<FlowRunModel.Step>();
    }
}
