/*
 * Holds the names of the methods run before submit, before back, after back and after back-pass;
 * each is null when not set.
 */
namespace LorbeRia.Model
{
    public static partial class FlowRunModel
    {
        /// <summary>
        /// 步骤事件
        /// </summary>
        public class StepEvent
        {
            public string SubmitBefore { get; set; }

            public string BackBefore { get; set; }

            public string BackAfter { get; set; }

            public string BackPassAfter { get; set; }
        }
    }
}
