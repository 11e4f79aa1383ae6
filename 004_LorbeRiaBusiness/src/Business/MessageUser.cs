/*
 * Reads and updates the read state of message receivers in RF_MessageUser. Both update methods
 * touch only rows still marked unread (IsRead=0), so an earlier ReadTime is kept and a repeated
 * call affects 0 rows. The private Execute helper runs each statement on its own context, saves it
 * and returns the affected row count.
 */
using System;
using System.Data;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 消息接收人（阅读状态）
    /// </summary>
    public class MessageUser
    {
        /// <summary>
        /// 分页查询消息的接收人及阅读时间
        /// </summary>
        public DataTable GetReadUserList(out int count, int size, int number, string messageId, string order)
        {
            using (var dataContext = new DataContext())
            {
                // messageId is bound as a string parameter; the result lists one row per receiver
                // with IsRead and ReadTime.
                return dataContext.GetPagerTable(out count, "SELECT UserId,IsRead,ReadTime FROM RF_MessageUser WHERE MessageId={0}", size, number, order, messageId);
            }
        }

        /// <summary>
        /// 标记人员的一条消息为已读
        /// </summary>
        public int UpdateIsRead(Guid messageId, Guid userId)
        {
            // Returns 0 when the message was already read or the user is not a receiver.
            return Execute("UPDATE RF_MessageUser SET IsRead=1,ReadTime={0} WHERE MessageId={1} AND UserId={2} AND IsRead=0", DateExtensions.Now, messageId, userId);
        }

        /// <summary>
        /// 标记人员的全部消息为已读
        /// </summary>
        public int UpdateAllIsRead(Guid userId)
        {
            return Execute("UPDATE RF_MessageUser SET IsRead=1,ReadTime={0} WHERE UserId={1} AND IsRead=0", DateExtensions.Now, userId);
        }

        /// <summary>
        /// Opens, saves and disposes a context for each call, so the two update methods never share
        /// a transaction.
        /// </summary>
        private static int Execute(string sql, params object[] args)
        {
            using (var dataContext = new DataContext())
            {
                var count = dataContext.Execute(sql, args);
                dataContext.SaveChanges();
                return count;
            }
        }
    }
}
