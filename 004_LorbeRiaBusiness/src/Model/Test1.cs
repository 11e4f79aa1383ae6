/*
 * Test record with an int Id instead of a Guid, a title and four free text fields; ToString gives
 * JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 测试表（自增ID）
    /// </summary>
    public class Test1
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public string F1 { get; set; }

        public string F2 { get; set; }

        public string F3 { get; set; }

        public string F4 { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
