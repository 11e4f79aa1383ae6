/*
 * Records which users a document is shown to and whether each has read it, in table RF_DocUser.
 * Add queues unread rows on the caller's DataContext, so they are committed by the caller's own
 * SaveChanges. UpdateIsRead and GetDocReadPagerList each open and dispose their own context.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 文档阅读人员
    /// </summary>
    public class DocUser
    {
        /// <summary>
        /// 添加文档的阅读人员（未读）
        /// </summary>
        public void Add(DataContext dataContext, Guid docId, IEnumerable<Model.User> users)
        {
            foreach (var user in users)
            {
                // One row per user with IsRead 0. Nothing is saved here; the inserts are committed
                // only when the caller calls SaveChanges on the same dataContext.
                dataContext.Execute("INSERT INTO RF_DocUser(DocId,UserId,IsRead) VALUES({0},{1},0)", docId, user.Id);
            }
        }

        /// <summary>
        /// 更新人员是否已读，已读时记录阅读时间
        /// </summary>
        public int UpdateIsRead(Guid docId, Guid userId, int isRead)
        {
            using (var dataContext = new DataContext())
            {
                // The IsRead<>{2} condition leaves rows already in the target state untouched, so
                // marking a document read twice keeps the first ReadTime. Passing isRead 0 clears
                // ReadTime to null.
                dataContext.Execute("UPDATE RF_DocUser SET IsRead={2},ReadTime={3} WHERE DocId={0} AND UserId={1} AND IsRead<>{2}", docId, userId, isRead, isRead == 1 ? DateExtensions.Now : (DateTime?)null);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 文档的阅读情况分页
        /// </summary>
        public DataTable GetDocReadPagerList(out int count, int size, int number, string docId, string order)
        {
            using (var dataContext = new DataContext())
            {
                // docId is converted with ToGuid and bound as {0}. order is handed to
                // GetPagerTable as given.
                return dataContext.GetPagerTable(out count, "SELECT UserId,IsRead,ReadTime FROM RF_DocUser WHERE DocId={0}", size, number, order, docId.ToGuid());
            }
        }
    }
}
