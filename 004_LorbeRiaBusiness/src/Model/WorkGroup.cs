/*
 * Holds one named work group with its members as a member string, a sort order and an int id;
 * Members starts as an empty string, not null; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 工作组（Members为成员字符串）
    /// </summary>
    public class WorkGroup
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Members { get; set; } = string.Empty;

        public int Sort { get; set; }

        public int IntId { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
