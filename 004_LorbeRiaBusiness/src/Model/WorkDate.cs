using System;

namespace LorbeRia.Model
{
    /// <summary>
    /// 工作日
    /// </summary>
    public class WorkDate
    {
        public DateTime WorkDay { get; set; }

        /// <summary>
        /// 1工作日 0休息日
        /// </summary>
        public int IsWork { get; set; }
    }
}
