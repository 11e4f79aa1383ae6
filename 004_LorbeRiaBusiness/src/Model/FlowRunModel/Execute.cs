/*
 * Describes one flow handling request: the action type, whether it is an automatic submit, the
 * comment, the ids of the flow, group, instance, step and task, the sign flag, a note, the sender,
 * extra params JSON, an attachment, a title, and the next steps with their receivers.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    public static partial class FlowRunModel
    {
        /// <summary>
        /// 流程处理参数
        /// </summary>
        public class Execute
        {
            /// <summary>
            /// 处理类型
            /// </summary>
            public enum Type
            {
                /// <summary>
                /// Values are numbered by position, from FreeSubmit = 0 up to TaskEnd = 8. Json.NET
                /// writes enums as numbers by default, so inserting or reordering members changes
                /// the values that are written.
                /// </summary>
                FreeSubmit,
                Submit,
                Save,
                Back,
                Completed,
                Redirect,
                AddWrite,
                CopyForCompleted,
                TaskEnd
            }

            public Type ExecuteType { get; set; }

            public bool IsAutoSubmit { get; set; }

            public string Comment { get; set; }

            public Guid FlowId { get; set; }

            public Guid GroupId { get; set; }

            public string InstanceId { get; set; }

            public int IsSign { get; set; }

            public string Note { get; set; }

            public int OtherType { get; set; }

            /// <summary>
            /// Excluded from ToString output, so the serialized request names no sender user.
            /// </summary>
            [JsonIgnore]
            public User Sender { get; set; }

            public Guid StepId { get; set; }

            public Guid TaskId { get; set; }

            /// <summary>
            /// Kept as a raw JSON string; this class does not parse it.
            /// </summary>
            public string ParamsJSON { get; set; }

            public string Attachment { get; set; }

            public string Title { get; set; }

            /// <summary>
            /// 后续步骤及其接收人
            /// </summary>
            public List<(Guid nextStepId, string name, Guid? beforeStepId, int? parallelOrSerial, List<User> receiveUsers, DateTime? CompletedTime)> Steps { get; set; }
                = new List<(Guid nextStepId, string name, Guid? beforeStepId, int? parallelOrSerial, List<User> receiveUsers, DateTime? CompletedTime)>();

            /// <summary>
            /// Json.NET does not keep tuple element names, so each entry of Steps is written with
            /// keys Item1 to Item6. Sender is left out of the output.
            /// </summary>
            public override string ToString()
            {
                return JsonConvert.SerializeObject(this);
            }
        }
    }
}
