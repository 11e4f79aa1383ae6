/*
 * Data access for file shares, where each row links one file, the person who shared it and one
 * recipient, so a file shared with several people has several rows. Every method opens its own
 * DataContext and either adds rows and saves them or runs SQL whose numbered placeholders take the
 * trailing arguments in order. The two pager queries read the sharer's side and the recipient's
 * side of the same table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 文件分享
    /// </summary>
    public class UserFileShare
    {
        public int Add(List<Model.UserFileShare> models)
        {
            using (var dataContext = new DataContext())
            {
                // All rows go into one context and are saved by a single SaveChanges call, whose
                // result is returned.
                models.ForEach(p => dataContext.Add(p));
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 分享人已将文件分享给的人员（列UserId）
        /// </summary>
        public DataTable GetMyShareUsers(string fileId, Guid shareUserId)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.GetDataTable("SELECT UserId FROM RF_UserFileShare WHERE FileId={0} AND ShareUserId={1}", fileId, shareUserId);
            }
        }

        /// <summary>
        /// 我分享的文件分页（每个文件一行）
        /// </summary>
        public DataTable GetMySharePagerList(out int count, int size, int number, Guid userId, string name, string order)
        {
            // Grouping by FileId and ShareUserId folds the per-recipient rows into one line per
            // file, and MAX picks a single name and date set from each group. The name filter is
            // appended only when name is not blank, but the trimmed name is still passed as
            // argument {1}.
            var sql = "SELECT FileId,MAX(FileName) FileName,MAX(ShareDate) ShareDate,MAX(ExpireDate) ExpireDate,ShareUserId FROM RF_UserFileShare WHERE ShareUserId={0}"
                + (name.IsNullOrWhiteSpace() ? string.Empty : " AND LOCATE({1},FileName)>0") + " GROUP BY FileId,ShareUserId";
            using (var dataContext = new DataContext())
            {
                return dataContext.GetPagerTable(out count, sql, size, number, order, userId, name?.Trim());
            }
        }

        /// <summary>
        /// 分享给我的文件分页（未过期的）
        /// </summary>
        public DataTable GetShareMyPagerList(out int count, int size, int number, Guid userId, string name, string order)
        {
            // ExpireDate>={2} hides shares that have already expired; {2} keeps its number whether
            // or not the name condition using {1} is added.
            var sql = "SELECT FileId,FileName,ShareDate,ExpireDate,ShareUserId,IsView FROM RF_UserFileShare WHERE UserId={0} AND ExpireDate>={2}"
                + (name.IsNullOrWhiteSpace() ? string.Empty : " AND LOCATE({1},FileName)>0");
            using (var dataContext = new DataContext())
            {
                return dataContext.GetPagerTable(out count, sql, size, number, order, userId, name?.Trim(), DateExtensions.Now);
            }
        }

        /// <summary>
        /// 删除文件的所有分享
        /// </summary>
        public int DeleteByFileId(string fileId)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Execute("DELETE FROM RF_UserFileShare WHERE FileId={0}", fileId);
                return dataContext.SaveChanges();
            }
        }
    }
}
