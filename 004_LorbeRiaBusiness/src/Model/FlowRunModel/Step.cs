/*
 * Defines one runtime flow step: its id, name, note, type string and default members, with several
 * integer settings. Dynamic and DynamicField together control generated steps. The nested
 * StepBase, StepForm, StepEvent, StepSubFlow and the button and field-status lists hold the step's
 * detailed configuration.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace LorbeRia.Model
{
    /// <summary>
    /// 流程运行时模型
    /// </summary>
    public static partial class FlowRunModel
    {
        /// <summary>
        /// 流程步骤
        /// </summary>
        public class Step
        {
            public Guid Id { get; set; }

            /// <summary>
            /// Nested settings objects and lists are created on construction. When deserialized
            /// JSON omits a section, that section remains a non-null default instance; an explicit
            /// null in the JSON still sets it to null.
            /// </summary>
            public StepBase StepBase { get; set; } = new StepBase();

            public string Name { get; set; }

            public string Note { get; set; }

            /// <summary>
            /// 步骤类型 normal一般步骤 subflow子流程步骤
            /// </summary>
            public string Type { get; set; }

            /// <summary>
            /// 运行时选择的默认处理人
            /// </summary>
            public string RunDefaultMembers { get; set; }

            /// <summary>
            /// Plain int settings that default to 0 when a value is absent.
            /// </summary>
            public int SignatureType { get; set; }

            public int Attachment { get; set; }

            public int Archives { get; set; }

            /// <summary>
            /// 动态步骤 2按字段值生成步骤
            /// </summary>
            public int Dynamic { get; set; }

            /// <summary>
            /// Dynamic为2时取值的主表字段，字段值为成员字符串，每个成员生成一个步骤
            /// </summary>
            public string DynamicField { get; set; }

            public int SendSetWorkTime { get; set; }

            /// <summary>
            /// Kept as a raw JToken, so it may hold any JSON shape.
            /// </summary>
            public JToken CommentDisplay { get; set; }

            public StepForm StepForm { get; set; } = new StepForm();

            public StepEvent StepEvent { get; set; } = new StepEvent();

            public List<StepButton> StepButtons { get; set; } = new List<StepButton>();

            /// <summary>
            /// Each entry names a field as connection, table and field joined by dots.
            /// </summary>
            public List<StepFieldStatus> StepFieldStatuses { get; set; } = new List<StepFieldStatus>();

            /// <summary>
            /// Present even on steps whose Type is not subflow, because it is always constructed.
            /// </summary>
            public StepSubFlow StepSubFlow { get; set; } = new StepSubFlow();
        }
    }
}
