namespace LorbeRia.Model
{
    public static partial class FlowRunModel
    {
        /// <summary>
        /// 步骤基本设置
        /// </summary>
        public class StepBase
        {
            /// <summary>
            /// 默认处理人（成员字符串）
            /// </summary>
            public string DefaultHandler { get; set; }
        }
    }
}
