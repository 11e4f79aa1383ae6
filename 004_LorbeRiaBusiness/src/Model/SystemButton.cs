using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 系统按钮
    /// </summary>
    public class SystemButton
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Events { get; set; }

        public string Ico { get; set; }

        public string Note { get; set; }

        public int Sort { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
