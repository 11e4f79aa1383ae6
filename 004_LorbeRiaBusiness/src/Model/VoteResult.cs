/*
 * Records one answer to one question of a vote, pointing to the chosen option and the submitting
 * user, with free text in OptionOther; OptionId and UserId are plain Guids, so empty means
 * Guid.Empty; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 投票结果
    /// </summary>
    public class VoteResult
    {
        public Guid Id { get; set; }

        public Guid VoteId { get; set; }

        public Guid ItemId { get; set; }

        /// <summary>
        /// 选项ID，没有选项时为空
        /// </summary>
        public Guid OptionId { get; set; }

        /// <summary>
        /// 提交人，匿名时为空
        /// </summary>
        public Guid UserId { get; set; }

        public string OptionOther { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
