using System;
using System.Data;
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
        /// <summary>
        /// 人员可读的文档：dirIdsIn为栏目ID的SQL IN列表，isRead为0未读、1已读、-1全部
        /// </summary>
        public DataTable GetPagerList(out int total, int size, int number, Guid userId, string title, string dirIdsIn, string date1, string date2, string order, int isRead = -1)
        {
            var sql = new StringBuilder("SELECT d.Id,d.DirId,d.DirName,d.Title,d.WriteUserName,d.WriteTime,d.DocRank,d.ReadCount,u.IsRead FROM RF_Doc d JOIN RF_DocUser u ON u.DocId=d.Id WHERE u.UserId={0}");
            if (title.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({1},d.Title)>0");
            }
            if (dirIdsIn.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND d.DirId IN(" + dirIdsIn + ")");
            }
            if (date1.IsDateTime(out DateTime d1))
            {
                sql.Append(" AND d.WriteTime>={2}");
            }
            if (date2.IsDateTime(out DateTime d2))
            {
                sql.Append(" AND d.WriteTime<{3}");
            }
            if (isRead == 0 || isRead == 1)
            {
                sql.Append(" AND u.IsRead={4}");
            }
            using (var dataContext = new DataContext())
            {
                return dataContext.GetPagerTable(out total, sql.ToString(), size, number, order, userId, title, d1, d2.AddDays(1), isRead);
            }
        }

        /// <summary>
        /// 人员发布的文档数
        /// </summary>
        public int GetDocCount(Guid userId)
        {
            using (var dataContext = new DataContext())
            {
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_Doc WHERE WriteUserID={0}", userId));
            }
        }
    }
}
