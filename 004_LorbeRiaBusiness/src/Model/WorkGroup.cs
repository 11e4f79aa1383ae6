using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 工作组
    /// </summary>
    public class WorkGroup
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 成员（成员字符串）
        /// </summary>
        public string Members { get; set; }

        public int Sort { get; set; }

        public int IntId { get; set; }

        public string Note { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
