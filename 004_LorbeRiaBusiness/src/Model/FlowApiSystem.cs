/*
 * Holds one flow interface system with its name, code, SystemIP string, note and sort order, and
 * renders it as JSON through ToString.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 流程接口系统（SystemIP为调用密钥）
    /// </summary>
    public class FlowApiSystem
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string SystemCode { get; set; }

        public string SystemIP { get; set; }

        public string Note { get; set; }

        public int Sort { get; set; }

        /// <summary>
        /// The JSON output includes the SystemIP value.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
