/*
 * Holds one archived snapshot of a flow step, identified by flow, step, task and instance, along
 * with the user, comments, data JSON, form HTML and write time.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 流程归档
    /// </summary>
    public class FlowArchive
    {
        public Guid Id { get; set; }

        public Guid FlowId { get; set; }

        public string FlowName { get; set; }

        public Guid StepId { get; set; }

        public string StepName { get; set; }

        public Guid TaskId { get; set; }

        public string InstanceId { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// A string rather than a Guid, as InstanceId is, so ToModel converts the column with
        /// Convert.ChangeType to string.
        /// </summary>
        public string UserId { get; set; }

        public string UserName { get; set; }

        public string Comments { get; set; }

        public string DataJson { get; set; }

        public string FormHtml { get; set; }

        public DateTime WriteTime { get; set; }

        /// <summary>
        /// Renders every public property as JSON, including FormHtml.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
