/*
 * Reads and batch-writes the buttons attached to application library entries in
 * RF_AppLibraryButton. Both queries return buttons ordered by Sort: one matches a button address
 * case-insensitively and one selects by owning application. Update applies a list of button and
 * flag pairs inside one DataContext and saves once at the end.
 */
using System;
using System.Collections.Generic;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 应用程序库按钮
    /// </summary>
    public class AppLibraryButton
    {
        /// <summary>
        /// 按按钮地址查询（不区分大小写）
        /// </summary>
        public IEnumerable<Model.AppLibraryButton> GetListByAddress(string address)
        {
            using (var dataContext = new DataContext())
            {
                // Both sides are lower-cased in SQL, but the argument is not trimmed, so
                // surrounding spaces prevent a match.
                return dataContext.Query<Model.AppLibraryButton>("SELECT * FROM RF_AppLibraryButton WHERE LOWER(Address)=LOWER({0}) ORDER BY Sort", address);
            }
        }

        /// <summary>
        /// 应用的按钮（按Sort排序）
        /// </summary>
        public List<Model.AppLibraryButton> GetListByApplibraryId(Guid appLibraryId)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.AppLibraryButton>("SELECT * FROM RF_AppLibraryButton WHERE AppLibraryId={0} ORDER BY Sort", appLibraryId);
            }
        }

        /// <summary>
        /// 批量保存，Item2：0删除 1修改 2添加
        /// </summary>
        /// <returns>影响的行数</returns>
        public int Update(List<Tuple<Model.AppLibraryButton, int>> buttons)
        {
            // count adds up the values returned by the individual Remove, Update and Add calls,
            // not the result of SaveChanges.
            var count = 0;
            using (var dataContext = new DataContext())
            {
                foreach (var (button, flag) in buttons)
                {
                    // Flag 0 removes and 1 updates; any other value, not only 2, adds. For
                    // example, flags [0, 2, 5] give one removal and two additions.
                    count += flag switch
                    {
                        0 => dataContext.Remove(button),
                        1 => dataContext.Update(button),
                        _ => dataContext.Add(button)
                    };
                }
                // All queued changes are saved together once the loop has finished.
                dataContext.SaveChanges();
            }
            return count;
        }
    }
}
