/*
 * Records one participant of a vote, with the name and organization text stored beside the user
 * Id; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 投票参与人
    /// </summary>
    public class VotePartakeUser
    {
        public Guid Id { get; set; }

        public Guid VoteId { get; set; }

        public Guid UserId { get; set; }

        public string UserName { get; set; }

        public string UserOrganize { get; set; }

        /// <summary>
        /// Nullable, so the submit time can be left unset.
        /// </summary>
        public DateTime? SubmitTime { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
