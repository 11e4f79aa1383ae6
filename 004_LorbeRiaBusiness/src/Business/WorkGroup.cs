/*
 * Business layer for work groups. Reads go through Data.WorkGroup, and every change goes through
 * Save, which commits and then clears that cache and refreshes the people expanded from menu
 * permissions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 工作组
    /// </summary>
    public class WorkGroup
    {
        /// <summary>
        /// 全部工作组（按Sort排序）
        /// </summary>
        public List<Model.WorkGroup> GetAll()
        {
            return new Data.WorkGroup().GetAll();
        }

        public Model.WorkGroup Get(Guid id)
        {
            // Searches the full list in memory; an unknown id gives null.
            return GetAll().Find(p => p.Id == id);
        }

        /// <summary>
        /// 工作组成员展开后的所有人员（成员中的工作组不再展开）
        /// </summary>
        public List<Model.User> GetAllUsers(Guid id)
        {
            var members = Get(id)?.Members ?? string.Empty;
            // Members is a comma list. Entries starting with w_ (after trimming, in any case) are
            // removed so nested work groups are not expanded, and the rest is expanded through
            // Organize. An unknown id gives an empty member string.
            return new Organize().GetAllUsers(string.Join(",", members.Split(',').Where(p => !p.Trim().StartsWith("w_", StringComparison.OrdinalIgnoreCase))));
        }

        /// <summary>
        /// 最大排序加5
        /// </summary>
        public int GetMaxSort()
        {
            var all = GetAll();
            // Steps of 5 leave room between groups: an empty list gives 5, and a highest Sort of
            // 20 gives 25.
            return all.Count == 0 ? 5 : all.Max(p => p.Sort) + 5;
        }

        public int Add(Model.WorkGroup workGroup)
        {
            return Save(dataContext => dataContext.Add(workGroup));
        }

        public int Update(Model.WorkGroup workGroup)
        {
            return Save(dataContext => dataContext.Update(workGroup));
        }

        public int Update(Model.WorkGroup[] workGroups)
        {
            return Save(dataContext => dataContext.UpdateRange(workGroups));
        }

        public int Delete(Model.WorkGroup workGroup)
        {
            return Save(dataContext => dataContext.Remove(workGroup));
        }

        /// <summary>
        /// 执行修改并清除缓存，重新展开菜单权限人员
        /// </summary>
        private static int Save(Func<DataContext, int> action)
        {
            int count;
            using (var dataContext = new DataContext())
            {
                count = action(dataContext);
                dataContext.SaveChanges();
            }
            // Cache clearing and the menu refresh follow the save, so they act on the committed
            // change.
            new Data.WorkGroup().ClearCache();
            new MenuUser().RefreshUsers();
            return count;
        }
    }
}
