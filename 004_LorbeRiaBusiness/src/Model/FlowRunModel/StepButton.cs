/*
 * Describes one button shown on a step: the button Guid, a display title, a note and a Sort order.
 */
using System;

namespace LorbeRia.Model
{
    public static partial class FlowRunModel
    {
        /// <summary>
        /// 步骤按钮
        /// </summary>
        public class StepButton
        {
            public Guid Id { get; set; }

            public string ShowTitle { get; set; }

            public string Note { get; set; }

            public int Sort { get; set; }
        }
    }
}
