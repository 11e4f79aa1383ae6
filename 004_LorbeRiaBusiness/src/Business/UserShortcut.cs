/*
 * Reads a person's shortcut menu rows in Sort order and replaces them as a whole set.
 */
using System;
using System.Collections.Generic;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 人员快捷菜单
    /// </summary>
    public class UserShortcut
    {
        /// <summary>
        /// 人员的快捷菜单（按Sort排序）
        /// </summary>
        public List<Model.UserShortcut> GetListByUserId(Guid userId)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.UserShortcut>("SELECT * FROM RF_UserShortcut WHERE UserId={0} ORDER BY Sort", userId);
            }
        }

        /// <summary>
        /// 替换人员的全部快捷菜单
        /// </summary>
        public int Add(Model.UserShortcut[] shortcuts, Guid userId)
        {
            using (var dataContext = new DataContext())
            {
                // Every existing row for the person is deleted before the new ones are added, so
                // the array becomes the full set and an empty array leaves none. The shortcuts'
                // own UserId is not compared with userId.
                dataContext.Execute("DELETE FROM RF_UserShortcut WHERE UserId={0}", userId);
                foreach (var shortcut in shortcuts)
                {
                    dataContext.Add(shortcut);
                }
                dataContext.SaveChanges();
            }
            // Returns the number of shortcuts passed in, not the value from SaveChanges.
            return shortcuts.Length;
        }
    }
}
