/*
 * Stores documents in RF_Doc and their readers in RF_DocUser, which links each document to the
 * users who may read it along with a per-user IsRead flag. Add and Update write the document and
 * its reader rows through DocUser.Add on the same DataContext, so a single SaveChanges covers
 * both. GetPagerList joins the two tables, so a user only sees documents that have a reader row
 * for them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 文档
    /// </summary>
    public class Doc
    {
        public Model.Doc Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.Doc>(id);
            }
        }

        /// <summary>
        /// 添加文档及其阅读人员
        /// </summary>
        public int Add(Model.Doc doc, List<Model.User> users)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(doc);
                // The reader rows share this context, so the document and its readers are saved
                // together.
                new DocUser().Add(dataContext, doc.Id, users);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 修改文档，阅读人员改为users（保留仍在其中的人员的阅读状态）
        /// </summary>
        public int Update(Model.Doc doc, List<Model.User> users)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(doc);
                var userIds = users.Select(p => p.Id).ToList();
                // Current reader ids are read straight from RF_DocUser.
                var olds = dataContext.GetDataTable("SELECT UserId FROM RF_DocUser WHERE DocId={0}", doc.Id).Rows.Cast<DataRow>().Select(p => p["UserId"].ToString().ToGuid()).ToList();
                // Users who are no longer listed lose their row; users still listed keep theirs,
                // so their IsRead state stays.
                foreach (var userId in olds.Except(userIds))
                {
                    dataContext.Execute("DELETE FROM RF_DocUser WHERE DocId={0} AND UserId={1}", doc.Id, userId);
                }
                // Only users without a row are added. For example, old {A,B} and new {B,C} delete
                // A, keep B and add C.
                new DocUser().Add(dataContext, doc.Id, users.Where(p => !olds.Contains(p.Id)));
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 删除文档及其阅读记录
        /// </summary>
        public int Delete(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Execute("DELETE FROM RF_DocUser WHERE DocId={0}", id);
                dataContext.Execute("DELETE FROM RF_Doc WHERE Id={0}", id);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 阅读次数加1
        /// </summary>
        public int UpdateReadCount(Model.Doc doc)
        {
            using (var dataContext = new DataContext())
            {
                // The increment is done in SQL, so it doesn't depend on the ReadCount held in doc;
                // only doc.Id is used.
                dataContext.Execute("UPDATE RF_Doc SET ReadCount=ReadCount+1 WHERE Id={0}", doc.Id);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 人员可阅读的文档分页，IsRead为该人员是否已读
        /// </summary>
        /// <param name="dirIds">栏目ID列表（'id1','id2'），为空时不限栏目</param>
        /// <param name="isNoRead">是否只查未读的</param>
        public DataTable GetPagerList(out int count, int size, int number, Guid userId, string title, string dirIds, string date1, string date2, string order, int isRead = -1)
        {
            // isRead 0 or 1 filters by read state; any other value, such as the default -1, lists
            // both.
            var sql = new StringBuilder("SELECT d.Id,d.DirId,d.DirName,d.Title,d.WriteTime,d.WriteUserName,d.EditTime,d.EditUserName,d.ReadCount,d.DocRank,u.IsRead"
                + " FROM RF_Doc d JOIN RF_DocUser u ON u.DocId=d.Id WHERE u.UserId={0}" + (isRead == 0 || isRead == 1 ? " AND u.IsRead=" + isRead.ToString() : string.Empty));
            if (title.IsNotNullOrWhiteSpace())
            {
                // Placeholder numbers are fixed: {0} user, {1} title, {2} start, {3} end, and {4}
                // onward for directories. Unused clauses just leave their arguments unused. LOCATE
                // matches the title text anywhere in d.Title.
                sql.Append(" AND LOCATE({1},d.Title)>0");
            }
            if (date1.IsDateTime(out DateTime d1))
            {
                sql.Append(" AND d.WriteTime>={2}");
            }
            if (date2.IsDateTime(out DateTime d2))
            {
                // The bound is the day after date2, so documents written at any time on date2 are
                // included.
                sql.Append(" AND d.WriteTime<{3}");
            }
            // Spaces and single quotes are stripped, so "'a','b'" and "a,b" give the same ids.
            var dirs = (dirIds ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim().Trim('\'').ToGuid()).ToArray();
            if (dirs.Length > 0)
            {
                // Each directory gets its own numbered placeholder starting at {4}, so three ids
                // give IN({4},{5},{6}).
                sql.Append(" AND d.DirId IN(" + string.Join(",", dirs.Select((p, i) => "{" + (i + 4).ToString() + "}")) + ")");
            }
            // The argument order must match the placeholder numbers above; the title is trimmed
            // before matching.
            var args = new object[] { userId, title?.Trim(), d1, d2.Date.AddDays(1) }.Concat(dirs.Cast<object>()).ToArray();
            using (var dataContext = new DataContext())
            {
                return dataContext.GetPagerTable(out count, sql.ToString(), size, number, order, args);
            }
        }

        /// <summary>
        /// 人员发布的文档数
        /// </summary>
        public int GetDocCount(Guid userId)
        {
            using (var dataContext = new DataContext())
            {
                // Counts documents by writer, regardless of directory.
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_Doc WHERE WriteUserID={0}", userId));
            }
        }
    }
}
