using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 工作日（IsWork 1工作日 0休息日）
    /// </summary>
    public class WorkDate
    {
        public DateTime WorkDay { get; set; }

        public int IsWork { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
