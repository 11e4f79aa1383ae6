/*
 * Manages internal mail across four tables. Sent mail and drafts are in RF_MailOutBox, each
 * recipient gets one row in RF_MailInBox, moved-aside recipient rows go to RF_MailDeletedBox, and
 * the body is in RF_MailContent, referenced from the other three by ContentsId. Send saves an
 * outbox row with its content and, for status 1, fans it out through AddInBox; Withdraw undoes
 * that while nobody has read it. The outbox, inbox and deleted-box removals that take a row out
 * for good call DeleteContentIfUnused, so a body is removed only when no box row still points at
 * it.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 内部邮件
    /// </summary>
    public class Mail
    {
        private static T Find<T>(Guid id) where T : new()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<T>(id);
            }
        }

        public Model.MailOutBox GetMailOutBox(Guid id)
        {
            return Find<Model.MailOutBox>(id);
        }

        public Model.MailInBox GetMailInBox(Guid id)
        {
            return Find<Model.MailInBox>(id);
        }

        public Model.MailDeletedBox GetMailDeletedBox(Guid id)
        {
            return Find<Model.MailDeletedBox>(id);
        }

        public Model.MailContent GetMailContent(Guid id)
        {
            return Find<Model.MailContent>(id);
        }

        /// <summary>
        /// 保存邮件，状态为1时发送到收件人、抄送人和密送人的收件箱
        /// </summary>
        /// <param name="isAdd">是否为新邮件</param>
        public void Send(Model.MailOutBox mailOutBox, Model.MailContent mailContent, bool isAdd)
        {
            using (var dataContext = new DataContext())
            {
                if (isAdd)
                {
                    dataContext.Add(mailOutBox);
                    dataContext.Add(mailContent);
                }
                else
                {
                    dataContext.Update(mailOutBox);
                    // When editing, the stored content row is deleted by id and the supplied
                    // content is added fresh instead of being updated in place.
                    dataContext.Execute("DELETE FROM RF_MailContent WHERE Id={0}", mailContent.Id);
                    dataContext.Add(mailContent);
                }
                // Status 1 means sent, and a draft (status 0) creates no inbox rows. Inbox rows
                // are added to the same context, so one SaveChanges writes them with the outbox
                // and content.
                if (mailOutBox.Status == 1)
                {
                    AddInBox(dataContext, mailOutBox);
                }
                dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 每个收件人一封，同一人在多处时按收件人、抄送、密送的顺序取第一处
        /// </summary>
        private static void AddInBox(DataContext dataContext, Model.MailOutBox mailOutBox)
        {
            var organize = new Organize();
            // Each member string is expanded to users and tagged with its position plus one: 1 for
            // ReceiveUsers, 2 for CarbonCopy, 3 for SecretCopy. GroupBy keeps source order, so
            // First picks the earliest list; a user named in both CarbonCopy and SecretCopy gets
            // one row with MailType 2.
            var receivers = new[] { mailOutBox.ReceiveUsers, mailOutBox.CarbonCopy, mailOutBox.SecretCopy }
                .SelectMany((members, index) => organize.GetAllUsers(members).Select(user => (user.Id, MailType: index + 1)))
                .GroupBy(p => p.Id).Select(p => p.First());
            foreach (var (userId, mailType) in receivers)
            {
                dataContext.Add(new Model.MailInBox
                {
                    Id = GuidExtensions.NewGuid(),
                    UserId = userId,
                    IsRead = 0,
                    OutBoxId = mailOutBox.Id,
                    ContentsId = mailOutBox.ContentsId,
                    SendUserId = mailOutBox.UserId,
                    Subject = mailOutBox.Subject,
                    SubjectColor = mailOutBox.SubjectColor,
                    SendDateTime = mailOutBox.SendDateTime,
                    MailType = mailType
                });
            }
        }

        /// <summary>
        /// 更新是否已读
        /// </summary>
        /// <param name="updateReadTime">是否同时记录阅读时间</param>
        public int UpdateIsRead(Guid id, int isRead, bool updateReadTime)
        {
            using (var dataContext = new DataContext())
            {
                // The placeholders are {0} id, {1} isRead and {2} current time. The time is passed
                // in both cases but is referenced only when updateReadTime is true.
                dataContext.Execute(updateReadTime ? "UPDATE RF_MailInBox SET IsRead={1},ReadDateTime={2} WHERE Id={0}" : "UPDATE RF_MailInBox SET IsRead={1} WHERE Id={0}", id, isRead, DateExtensions.Now);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 收件箱分页
        /// </summary>
        /// <param name="sendUser">发件人（成员字符串）</param>
        public DataTable GetMailInBoxPagerList(out int count, int size, int number, Guid userId, string subject, string sendUser, string date1, string date2, string order)
        {
            return GetBoxPagerList(out count, "SELECT Id,Subject,SubjectColor,IsRead,MailType,SendUserId,SendDateTime FROM RF_MailInBox WHERE UserId={0}", size, number, userId, subject, sendUser, date1, date2, order);
        }

        /// <summary>
        /// 已删除邮件分页
        /// </summary>
        public DataTable GetMailDeletedBoxPagerList(out int count, int size, int number, Guid userId, string subject, string sendUser, string date1, string date2, string order)
        {
            return GetBoxPagerList(out count, "SELECT Id,Subject,SubjectColor,IsRead,MailType,SendUserId,SendDateTime FROM RF_MailDeletedBox WHERE UserId={0}", size, number, userId, subject, sendUser, date1, date2, order);
        }

        /// <summary>
        /// 发件箱（状态1）或草稿箱（状态0）分页
        /// </summary>
        public DataTable GetMailOutBoxPagerList(out int count, int size, int number, Guid userId, string subject, string date1, string date2, string order, int status)
        {
            // Status is appended as a number because GetBoxPagerList fixes indices {0} to {3}.
            // sendUser is passed empty, so no sender filter applies.
            var sql = "SELECT Id,Subject,SubjectColor,ReceiveUsers,SendDateTime FROM RF_MailOutBox WHERE UserId={0} AND Status=" + status.ToString();
            return GetBoxPagerList(out count, sql, size, number, userId, subject, string.Empty, date1, date2, order);
        }

        /// <summary>
        /// The caller's SELECT holds UserId={0}. The appended filters use a fixed argument order:
        /// {0} userId, {1} trimmed subject, {2} start, {3} day after the end date, then {4} onward
        /// for each resolved sender.
        /// </summary>
        private static DataTable GetBoxPagerList(out int count, string select, int size, int number, Guid userId, string subject, string sendUser, string date1, string date2, string order)
        {
            var sql = new StringBuilder(select);
            if (subject.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({1},Subject)>0");
            }
            var sendUsers = new Organize().GetAllUsers(sendUser).Select(p => p.Id).ToArray();
            if (sendUser.IsNotNullOrWhiteSpace())
            {
                // Guid.Empty is written as the first IN item so the list is never empty. Each
                // resolved sender adds a numbered placeholder, so two senders give
                // IN(Guid.Empty,{4},{5}).
                sql.Append(" AND SendUserId IN('" + Guid.Empty.ToString() + "'" + string.Concat(sendUsers.Select((p, i) => ",{" + (i + 4).ToString() + "}")) + ")");
            }
            if (date1.IsDateTime(out DateTime d1))
            {
                sql.Append(" AND SendDateTime>={2}");
            }
            if (date2.IsDateTime(out DateTime d2))
            {
                sql.Append(" AND SendDateTime<{3}");
            }
            // The end date becomes inclusive through d2.Date.AddDays(1): an end of day D keeps all
            // mail sent before the midnight that ends D.
            var args = new object[] { userId, subject?.Trim(), d1, d2.Date.AddDays(1) }.Concat(sendUsers.Cast<object>()).ToArray();
            using (var dataContext = new DataContext())
            {
                return dataContext.GetPagerTable(out count, sql.ToString(), size, number, order, args);
            }
        }

        /// <summary>
        /// 是否可以撤回：已发送且没有人阅读
        /// </summary>
        public bool IsWithdraw(Model.MailOutBox mailOutBox)
        {
            using (var dataContext = new DataContext())
            {
                // Withdrawal is allowed only for a sent mail (status 1) with no inbox row marked
                // IsRead=1. A sent mail with no inbox rows also qualifies.
                return mailOutBox.Status == 1 && Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_MailInBox WHERE OutBoxId={0} AND IsRead=1", mailOutBox.Id)) == 0;
            }
        }

        /// <summary>
        /// 撤回邮件：删除收件箱中的邮件，邮件回到草稿箱
        /// </summary>
        public bool Withdraw(Guid id)
        {
            var mailOutBox = GetMailOutBox(id);
            if (mailOutBox == null || !IsWithdraw(mailOutBox))
            {
                return false;
            }
            using (var dataContext = new DataContext())
            {
                dataContext.Execute("DELETE FROM RF_MailInBox WHERE OutBoxId={0}", id);
                // Removing every inbox copy and setting the status back to 0 turns the mail into a
                // draft again, and its content row is kept.
                dataContext.Execute("UPDATE RF_MailOutBox SET Status=0 WHERE Id={0}", id);
                dataContext.SaveChanges();
                return true;
            }
        }

        /// <summary>
        /// 删除发件箱或草稿箱中的邮件
        /// </summary>
        public int DeleteMailOutBox(Guid id)
        {
            var mailOutBox = GetMailOutBox(id);
            if (mailOutBox == null)
            {
                return 0;
            }
            using (var dataContext = new DataContext())
            {
                dataContext.Remove(mailOutBox);
                // The content delete is issued in the same context after Remove. It removes the
                // body only when no box table still references ContentsId.
                DeleteContentIfUnused(dataContext, mailOutBox.ContentsId);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 删除收件箱中的邮件
        /// </summary>
        /// <param name="status">0移到已删除 1彻底删除</param>
        public int DeleteMailInBox(Guid id, int status)
        {
            var mailInBox = GetMailInBox(id);
            if (mailInBox == null)
            {
                return 0;
            }
            using (var dataContext = new DataContext())
            {
                dataContext.Remove(mailInBox);
                // Status 0 moves the row to the deleted box with the same values and keeps the
                // content. Any other value deletes the row for good and drops the content if it is
                // unreferenced.
                if (status == 0)
                {
                    dataContext.Add(ToDeletedBox(mailInBox));
                }
                else
                {
                    DeleteContentIfUnused(dataContext, mailInBox.ContentsId);
                }
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 已删除的邮件恢复到收件箱
        /// </summary>
        public int RecoveryMailDeletedBox(Guid id)
        {
            var mailDeletedBox = GetMailDeletedBox(id);
            if (mailDeletedBox == null)
            {
                return 0;
            }
            using (var dataContext = new DataContext())
            {
                dataContext.Remove(mailDeletedBox);
                // The same object is added back as a MailInBox, with its Id and fields, so the
                // recipient sees the mail as before.
                dataContext.Add<Model.MailInBox>(mailDeletedBox);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 彻底删除已删除的邮件
        /// </summary>
        public int DeleteMailDeletedBox(Model.MailDeletedBox mailDeletedBox)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Remove(mailDeletedBox);
                DeleteContentIfUnused(dataContext, mailDeletedBox.ContentsId);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 没有发件箱、收件箱和已删除邮件再使用时删除邮件内容
        /// </summary>
        private static void DeleteContentIfUnused(DataContext dataContext, Guid contentsId)
        {
            // {0} appears four times with the single contentsId argument. The body is deleted only
            // when no outbox, inbox or deleted-box row has that ContentsId, so a shared body
            // survives until its last reference goes.
            dataContext.Execute("DELETE FROM RF_MailContent WHERE Id={0} AND NOT EXISTS(SELECT 1 FROM RF_MailOutBox WHERE ContentsId={0})"
                + " AND NOT EXISTS(SELECT 1 FROM RF_MailInBox WHERE ContentsId={0}) AND NOT EXISTS(SELECT 1 FROM RF_MailDeletedBox WHERE ContentsId={0})", contentsId);
        }

        /// <summary>
        /// 收件箱的邮件转为已删除的邮件（列相同）
        /// </summary>
        private static Model.MailDeletedBox ToDeletedBox(Model.MailInBox mailInBox)
        {
            var deleted = new Model.MailDeletedBox();
            // Every public property of MailInBox is copied by reflection. PropertyInfo.SetValue
            // throws unless the target is an instance of the declaring type, so this relies on
            // MailDeletedBox being a MailInBox, as the Add<Model.MailInBox> call in
            // RecoveryMailDeletedBox also does.
            foreach (var property in typeof(Model.MailInBox).GetProperties())
            {
                property.SetValue(deleted, property.GetValue(mailInBox));
            }
            return deleted;
        }
    }
}
