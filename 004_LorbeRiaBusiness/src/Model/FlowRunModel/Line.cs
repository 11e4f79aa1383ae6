/*
 * Describes a flow line from one step Guid to another, with a label and its conditions: SQL text,
 * a custom method name, a JudagType string and an Organize array.
 */
using System;
using Newtonsoft.Json.Linq;

namespace LorbeRia.Model
{
    public static partial class FlowRunModel
    {
        /// <summary>
        /// 流程连线及其条件（JudagType 0或 1且，Organize为组织架构条件）
        /// </summary>
        public class Line
        {
            public Guid Id { get; set; }

            public Guid From { get; set; }

            public Guid To { get; set; }

            public string Text { get; set; }

            public string Sql { get; set; }

            public string CustomMethod { get; set; }

            /// <summary>
            /// A string, not a number, so comparisons against it must use the string forms.
            /// </summary>
            public string JudagType { get; set; }

            /// <summary>
            /// Kept as a raw JArray, so its entries are read as JSON tokens rather than as typed
            /// objects.
            /// </summary>
            public JArray Organize { get; set; }
        }
    }
}
