using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 邮件已删除（收件箱删除的邮件）
    /// </summary>
    public class MailDeletedBox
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

        public DateTime? ReadDateTime { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
