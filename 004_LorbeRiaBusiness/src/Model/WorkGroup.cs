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

        public string Members { get; set; }

        public int Sort { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
