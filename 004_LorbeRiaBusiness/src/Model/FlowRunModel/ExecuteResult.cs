/*
 * Reports the outcome of handling a flow action: a success flag, message text, the current task,
 * the next tasks, and the tasks to submit automatically.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    public static partial class FlowRunModel
    {
        /// <summary>
        /// 流程处理结果
        /// </summary>
        public class ExecuteResult
        {
            public bool IsSuccess { get; set; }

            /// <summary>
            /// Starts as empty rather than null, so text can be appended without a null check.
            /// </summary>
            public string Messages { get; set; } = string.Empty;

            public FlowTask CurrentTask { get; set; }

            /// <summary>
            /// Both lists are created up front, so a result with no next or auto-submit tasks has
            /// empty lists, not null ones.
            /// </summary>
            public List<FlowTask> NextTasks { get; set; } = new List<FlowTask>();

            /// <summary>
            /// 需要自动提交的任务
            /// </summary>
            public List<FlowTask> AutoSubmitTasks { get; set; } = new List<FlowTask>();

            /// <summary>
            /// Renders the flag, messages and all tasks as JSON.
            /// </summary>
            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }
        }
    }
}
