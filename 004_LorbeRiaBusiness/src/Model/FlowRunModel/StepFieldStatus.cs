/*
 * Sets the status and check integers for one form field of a step.
 */
namespace LorbeRia.Model
{
    public static partial class FlowRunModel
    {
        /// <summary>
        /// 步骤字段状态（Field为 连接ID.表.字段）
        /// </summary>
        public class StepFieldStatus
        {
            public string Field { get; set; }

            public int Status { get; set; }

            public int Check { get; set; }
        }
    }
}
