/*
 * Manages user-to-organization relations, where IsMain=1 marks a user's main post and other rows
 * are part-time posts. Reads use the cached list from Data.OrganizeUser, except GetMainByUserId,
 * which queries the table directly. Every write clears that cache and then calls
 * MenuUser.RefreshUsers, because organization members expand to different users once relations
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 人员所在组织
    /// </summary>
    public class OrganizeUser
    {
        /// <summary>
        /// 人员的主职
        /// </summary>
        public Model.OrganizeUser GetMainByUserId(Guid userId)
        {
            using (var dataContext = new DataContext())
            {
                // Reads the table directly rather than the cache. It returns null when the user
                // has no main post, and the first row found when there are several.
                return dataContext.Query<Model.OrganizeUser>("SELECT * FROM RF_OrganizeUser WHERE UserId={0} AND IsMain=1", userId).FirstOrDefault();
            }
        }

        /// <summary>
        /// 全部人员组织关系（按Sort排序）
        /// </summary>
        public List<Model.OrganizeUser> GetAll()
        {
            return new Data.OrganizeUser().GetAll();
        }

        public Model.OrganizeUser Get(Guid id)
        {
            // r_ items in member strings resolve through this lookup by relation Id.
            return GetAll().Find(p => p.Id == id);
        }

        public List<Model.OrganizeUser> GetListByUserId(Guid userId)
        {
            return GetAll().FindAll(p => p.UserId == userId);
        }

        public List<Model.OrganizeUser> GetListByOrganizeId(Guid organizeId)
        {
            return GetAll().FindAll(p => p.OrganizeId == organizeId);
        }

        /// <summary>
        /// 组织中人员的最大排序加5
        /// </summary>
        public int GetMaxSort(Guid organizeId)
        {
            var list = GetListByOrganizeId(organizeId);
            // Sorts 5 and 15 give 20; an empty organization gives 5.
            return list.Count == 0 ? 5 : list.Max(p => p.Sort) + 5;
        }

        public int Add(Model.OrganizeUser organizeUser)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(organizeUser);
                dataContext.SaveChanges();
            }
            new Data.OrganizeUser().ClearCache();
            new MenuUser().RefreshUsers();
            return 1;
        }

        public int Update(Model.OrganizeUser[] organizeUsers)
        {
            // Flag 1 for every item means all of them are updated.
            return Update(organizeUsers.Select(p => Tuple.Create(p, 1)).ToList());
        }

        /// <summary>
        /// 批量保存，Item2：0删除 1修改 2修改（调动后的主职）
        /// </summary>
        public int Update(List<Tuple<Model.OrganizeUser, int>> organizeUsers)
        {
            using (var dataContext = new DataContext())
            {
                foreach (var (organizeUser, flag) in organizeUsers)
                {
                    // Flag 0 removes the relation; any other flag, including 2, updates it. The
                    // discard lets the conditional expression stand as a statement.
                    _ = flag == 0 ? dataContext.Remove(organizeUser) : dataContext.Update(organizeUser);
                }
                dataContext.SaveChanges();
            }
            new Data.OrganizeUser().ClearCache();
            new MenuUser().RefreshUsers();
            // Returns the number of items passed in.
            return organizeUsers.Count;
        }
    }
}
