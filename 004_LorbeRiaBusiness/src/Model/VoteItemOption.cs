/*
 * Holds one option of a vote question, linked by both VoteId and ItemId, with its title, input
 * mode, input style and order; ToString gives JSON and ToJObject a JObject.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorbeRia.Model
{
    /// <summary>
    /// 投票选项
    /// </summary>
    public class VoteItemOption
    {
        public Guid Id { get; set; }

        public Guid VoteId { get; set; }

        public Guid ItemId { get; set; }

        public string OptionTitle { get; set; }

        /// <summary>
        /// 是否输入 0否 1文本框 2文本域
        /// </summary>
        public int IsInput { get; set; }

        public string InputStyle { get; set; }

        public int Sort { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Edits to the returned JObject do not change this object.
        /// </summary>
        public JObject ToJObject()
        {
            return JObject.FromObject(this);
        }
    }
}
