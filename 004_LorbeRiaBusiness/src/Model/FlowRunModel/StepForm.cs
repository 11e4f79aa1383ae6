/*
 * Holds the form ids and names used by a step, one pair for the main form and one for the mobile
 * form.
 */
using System;

namespace LorbeRia.Model
{
    public static partial class FlowRunModel
    {
        /// <summary>
        /// 步骤表单（应用程序库ID）
        /// </summary>
        public class StepForm
        {
            public Guid Id { get; set; }

            public string Name { get; set; }

            public Guid MobileId { get; set; }

            public string MobileName { get; set; }
        }
    }
}
