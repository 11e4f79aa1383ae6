/*
 * Represents a mail as composed by its sender, with recipient, copy and blind-copy lists kept as
 * plain strings and the body stored apart under ContentsId; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 邮件发件箱（Status 0草稿 1已发送）
    /// </summary>
    public class MailOutBox
    {
        public Guid Id { get; set; }

        public Guid UserId { get; set; }

        public string Subject { get; set; }

        public string SubjectColor { get; set; }

        /// <summary>
        /// Kept as one string, so splitting it into separate users is left to the callers.
        /// </summary>
        public string ReceiveUsers { get; set; }

        public string CarbonCopy { get; set; }

        public string SecretCopy { get; set; }

        public DateTime SendDateTime { get; set; }

        public Guid ContentsId { get; set; }

        public int Status { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
