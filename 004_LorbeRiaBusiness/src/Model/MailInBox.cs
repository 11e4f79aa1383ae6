/*
 * Represents one user's received copy of a mail, holding Guid links to the sender, the sent record
 * and the body rather than the body text itself; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 邮件收件箱（MailType 1收件人 2抄送 3密送）
    /// </summary>
    public class MailInBox
    {
        public Guid Id { get; set; }

        public Guid UserId { get; set; }

        public int IsRead { get; set; }

        public Guid OutBoxId { get; set; }

        public Guid ContentsId { get; set; }

        public Guid SendUserId { get; set; }

        public string Subject { get; set; }

        public string SubjectColor { get; set; }

        public DateTime SendDateTime { get; set; }

        public int MailType { get; set; }

        /// <summary>
        /// Nullable, so a row can carry no read time.
        /// </summary>
        public DateTime? ReadDateTime { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
