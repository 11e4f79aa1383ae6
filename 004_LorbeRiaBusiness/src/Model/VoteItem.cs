/*
 * Holds one question of a vote, linked by VoteId, with its title, selection mode and order;
 * ToString gives JSON text and ToJObject a JObject.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorbeRia.Model
{
    /// <summary>
    /// 投票选题
    /// </summary>
    public class VoteItem
    {
        public Guid Id { get; set; }

        public Guid VoteId { get; set; }

        public string ItemTitle { get; set; }

        /// <summary>
        /// 选择方式 0不选 1单选 2多选
        /// </summary>
        public int SelectModel { get; set; }

        public int Sort { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// JObject.FromObject builds a new token tree on each call.
        /// </summary>
        public JObject ToJObject()
        {
            return JObject.FromObject(this);
        }
    }
}
