/*
 * Carries the context passed to flow events and custom methods: flow, step, task, group and
 * instance ids, the task title, an untyped Other value, and the runtime flow model.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 流程运行时模型
    /// </summary>
    public static partial class FlowRunModel
    {
        /// <summary>
        /// 流程事件和自定义方法的参数
        /// </summary>
        public class EventParam
        {
            public Guid FlowId { get; set; }

            public Guid StepId { get; set; }

            public Guid TaskId { get; set; }

            public Guid GroupId { get; set; }

            public string InstanceId { get; set; }

            public string TaskTitle { get; set; }

            /// <summary>
            /// 其它参数，步骤事件中为当前步骤(Step)
            /// </summary>
            public object Other { get; set; }

            /// <summary>
            /// 流程运行时模型
            /// </summary>
            [JsonIgnore]
            public FlowRun FlowRunModel { get; set; }

            /// <summary>
            /// Because of JsonIgnore the runtime model stays out of the output, while Other is
            /// serialized with whatever object it holds.
            /// </summary>
            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }
        }
    }
}
