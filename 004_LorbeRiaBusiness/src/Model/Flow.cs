using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 流程（RunJSON为发布后的运行时模型FlowRun）
    /// </summary>
    public class Flow
    {
        public Guid Id { get; set; }

        public string RunJSON { get; set; }

        public string DesignerJSON { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
