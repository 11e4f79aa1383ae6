namespace LorbeRia.Model
{
    /// <summary>
    /// 征求意见（被征求人看到的：征求说明，回复的意见和附件），取自征求意见任务（TaskType 11）
    /// </summary>
    public class FlowSolicitOpinion
    {
        /// <summary>
        /// 是否已回复 0否 1是
        /// </summary>
        public int IsReturn { get; set; }

        /// <summary>
        /// 征求说明
        /// </summary>
        public string SendContents { get; set; }

        /// <summary>
        /// 回复的意见
        /// </summary>
        public string ReturnContents { get; set; }

        /// <summary>
        /// 回复的附件
        /// </summary>
        public string ReturnFiles { get; set; }
    }
}
