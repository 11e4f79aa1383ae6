/*
 * Keeps menu grants in RF_MenuUser, keyed by the member string stored in Organizes, next to a
 * Users column that holds the expanded, lowercased user ids of that member string. Update replaces
 * every row for one member string and stamps the same expanded list on each new row. RefreshUsers
 * rebuilds that list for every distinct member string, which is why organization and relation
 * writes call it after they save.
 */
using System.Collections.Generic;
using System.Linq;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 菜单权限
    /// </summary>
    public class MenuUser
    {
        public List<Model.MenuUser> GetAll()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.MenuUser>("SELECT * FROM RF_MenuUser");
            }
        }

        /// <summary>
        /// 成员字符串展开后的人员ID（小写，逗号分隔）
        /// </summary>
        public string GetUsers(string organizes)
        {
            // Expands the member string through Organize.GetAllUsers and lowercases the default
            // Guid text. Two resolved users give "id1,id2", and no users give an empty string.
            return string.Join(",", new Organize().GetAllUsers(organizes).Select(p => p.Id.ToString().ToLower()));
        }

        /// <summary>
        /// 替换该成员字符串的全部菜单权限，Users由成员展开
        /// </summary>
        public int Update(Model.MenuUser[] menuUsers, string organizes)
        {
            // Expanded once and shared by every inserted row.
            var users = GetUsers(organizes);
            using (var dataContext = new DataContext())
            {
                // Matches on the exact Organizes text, so the same members listed in a different
                // order count as a separate set.
                dataContext.Execute("DELETE FROM RF_MenuUser WHERE Organizes={0}", organizes);
                foreach (var menuUser in menuUsers)
                {
                    menuUser.Users = users;
                    dataContext.Add(menuUser);
                }
                dataContext.SaveChanges();
            }
            // Returns the number of rows passed in, not a database count; an empty array still
            // deletes the old rows and returns 0.
            return menuUsers.Length;
        }

        /// <summary>
        /// 组织、人员或工作组变动后重新展开全部权限的Users
        /// </summary>
        public void RefreshUsers()
        {
            using (var dataContext = new DataContext())
            {
                // Distinct expands each member string only once, and one UPDATE then covers all
                // rows that share it.
                foreach (var organizes in GetAll().Select(p => p.Organizes).Distinct())
                {
                    dataContext.Execute("UPDATE RF_MenuUser SET Users={0} WHERE Organizes={1}", GetUsers(organizes), organizes);
                }
                dataContext.SaveChanges();
            }
        }
    }
}
