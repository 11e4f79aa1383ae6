/*
 * Business logic for organizations and for the member string used across the system. A member
 * string is a comma-separated list whose items are organization Guids or prefixed ids: u_ user, r_
 * organization-user relation, w_ work group. Tree queries walk ParentId links over the cached list
 * from Data.Organize. GetAllUsers expands member strings to users, and GetNames turns them into
 * display names. Writes clear the affected caches, and Update and Delete also call
 * MenuUser.RefreshUsers so the expanded menu grants follow the new structure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Localization;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 组织机构
    /// </summary>
    public class Organize
    {
        public Model.Organize Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.Organize>(id);
            }
        }

        /// <summary>
        /// 从根到该组织的路径（含该组织）
        /// </summary>
        public List<Model.Organize> GetParents(Guid id)
        {
            var list = new List<Model.Organize>();
            // Climbs through ParentId until Get returns null, and Insert(0) puts the root first.
            // With root R, child A and grandchild B, GetParents(B) is [R, A, B]. Each step opens
            // its own context.
            for (var organize = Get(id); organize != null; organize = Get(organize.ParentId))
            {
                list.Insert(0, organize);
            }
            return list;
        }

        /// <summary>
        /// 全部组织（按Sort排序）
        /// </summary>
        public List<Model.Organize> GetAll()
        {
            return new Data.Organize().GetAll();
        }

        /// <summary>
        /// 根组织ID（上级为空的组织）
        /// </summary>
        public Guid GetRootId()
        {
            // The first organization whose ParentId is an empty Guid; Guid.Empty when none exists.
            return GetAll().Find(p => p.ParentId.IsEmptyGuid())?.Id ?? Guid.Empty;
        }

        /// <summary>
        /// 下级组织
        /// </summary>
        public List<Model.Organize> GetChilds(Guid id)
        {
            return GetAll().FindAll(p => p.ParentId == id);
        }

        /// <summary>
        /// 所有下级组织
        /// </summary>
        /// <param name="isSelf">是否包含自己</param>
        public List<Model.Organize> GetAllChilds(Guid id, bool isSelf)
        {
            var list = new List<Model.Organize>();
            // Builds a depth-first, pre-order list: each organization is followed by its whole
            // subtree. isSelf matters only for the top call, because recursive calls always
            // include the child itself.
            var organize = isSelf ? GetAll().Find(p => p.Id == id) : null;
            if (organize != null)
            {
                list.Add(organize);
            }
            foreach (var child in GetChilds(id))
            {
                list.AddRange(GetAllChilds(child.Id, true));
            }
            return list;
        }

        public bool HasChilds(Guid id)
        {
            return GetAll().Exists(p => p.ParentId == id);
        }

        public bool HasUsers(Guid id)
        {
            return new OrganizeUser().GetAll().Exists(p => p.OrganizeId == id);
        }

        /// <summary>
        /// 直接在该组织的人员（含兼职），按人员在组织中的排序
        /// </summary>
        public List<Model.User> GetUsers(Guid id)
        {
            var users = new User().GetAll();
            // Keeps the relation order from OrganizeUser and drops relations whose user no longer
            // exists.
            return new OrganizeUser().GetListByOrganizeId(id).Select(p => users.Find(u => u.Id == p.UserId)).Where(p => p != null).ToList();
        }

        /// <summary>
        /// 成员字符串包含的所有人员：组织ID为其下所有人员，u_人员，r_兼职关系的人员，w_工作组的人员
        /// </summary>
        public List<Model.User> GetAllUsers(string members)
        {
            var users = new List<Model.User>();
            var userBll = new User();
            // Null or empty members yield no items, and each item is trimmed.
            foreach (var member in (members ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                if (member.IsGuid(out Guid organizeId))
                {
                    // Covers the organization itself and every descendant, so main and part-time
                    // members of the whole subtree are included.
                    users.AddRange(GetAllChilds(organizeId, true).SelectMany(p => GetUsers(p.Id)));
                }
                else if (member.StartsWith("u_", StringComparison.OrdinalIgnoreCase))
                {
                    // An unknown user id adds null, which is removed at the end.
                    users.Add(userBll.GetAll().Find(p => p.Id == member.RemoveUserPrefix().ToGuid()));
                }
                else if (member.StartsWith("r_", StringComparison.OrdinalIgnoreCase))
                {
                    var relation = new OrganizeUser().Get(member.RemoveUserRelationPrefix().ToGuid());
                    users.Add(relation == null ? null : userBll.GetAll().Find(p => p.Id == relation.UserId));
                }
                else if (member.StartsWith("w_", StringComparison.OrdinalIgnoreCase))
                {
                    users.AddRange(new WorkGroup().GetAllUsers(member.RemoveWorkGroupPrefix().ToGuid()));
                }
            }
            // Removes nulls and keeps the first occurrence of each user Id, so order follows the
            // member string. For example, "u_A,orgX", where orgX holds A and B, gives [A, B].
            return users.Where(p => p != null).GroupBy(p => p.Id).Select(p => p.First()).ToList();
        }

        /// <summary>
        /// 成员字符串的名称
        /// </summary>
        /// <param name="showFullName">1组织显示从根开始的全称</param>
        public string GetNames(string members, string separator = "、", int showFullName = 0, IStringLocalizer localizer = null)
        {
            var names = new List<string>();
            var userBll = new User();
            foreach (var member in (members ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                if (member.IsGuid(out Guid organizeId))
                {
                    // When showFullName is 1, the root-to-organization path is joined with " / ",
                    // for example "Root / Sales"; otherwise only the organization's own name is
                    // used.
                    names.Add(showFullName == 1 ? string.Join(" / ", GetParents(organizeId).Select(p => p.Name)) : GetAll().Find(p => p.Id == organizeId)?.Name);
                }
                else if (member.StartsWith("u_", StringComparison.OrdinalIgnoreCase))
                {
                    names.Add(userBll.GetAll().Find(p => p.Id == member.RemoveUserPrefix().ToGuid())?.Name);
                }
                else if (member.StartsWith("r_", StringComparison.OrdinalIgnoreCase))
                {
                    var relation = new OrganizeUser().Get(member.RemoveUserRelationPrefix().ToGuid());
                    var name = relation == null ? null : userBll.GetAll().Find(p => p.Id == relation.UserId)?.Name;
                    // Adds a bracketed part-time label, localized when a localizer is given; an
                    // unresolved relation adds null.
                    names.Add(name == null ? null : name + "[" + (localizer == null ? "兼职" : localizer["Parttime"].Value) + "]");
                }
                else if (member.StartsWith("w_", StringComparison.OrdinalIgnoreCase))
                {
                    names.Add(new WorkGroup().Get(member.RemoveWorkGroupPrefix().ToGuid())?.Name);
                }
            }
            // Drops null or blank names, so unresolved members leave no empty separators.
            return string.Join(separator, names.Where(p => p.IsNotNullOrWhiteSpace()));
        }

        /// <summary>
        /// 下级组织的最大排序加5
        /// </summary>
        public int GetMaxSort(Guid parentId)
        {
            var childs = GetChilds(parentId);
            // Child sorts 5 and 10 give 15; an organization with no children gives 5.
            return childs.Count == 0 ? 5 : childs.Max(p => p.Sort) + 5;
        }

        /// <summary>
        /// 添加组织，IntId为0时取最大IntId加1
        /// </summary>
        public int Add(Model.Organize organize)
        {
            if (organize.IntId == 0)
            {
                var all = GetAll();
                // If the largest existing IntId is 7, the new organization gets 8.
                organize.IntId = all.Count == 0 ? 1 : all.Max(p => p.IntId) + 1;
            }
            using (var dataContext = new DataContext())
            {
                dataContext.Add(organize);
                dataContext.SaveChanges();
            }
            // Cleared after saving so the next GetAll reloads and includes the new row.
            new Data.Organize().ClearCache();
            return 1;
        }

        public int Update(Model.Organize organize)
        {
            return Update(new[] { organize });
        }

        public int Update(Model.Organize[] organizes)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.UpdateRange(organizes);
                dataContext.SaveChanges();
            }
            new Data.Organize().ClearCache();
            // Changed parents can move users between subtrees, so the expanded menu grant users
            // are rebuilt.
            new MenuUser().RefreshUsers();
            return organizes.Length;
        }

        /// <summary>
        /// 删除组织及其所有下级组织，主职在其中的人员一并删除，兼职关系删除
        /// </summary>
        /// <returns>删除的组织数</returns>
        public int Delete(Guid id)
        {
            // Includes the organization itself.
            var organizeIds = GetAllChilds(id, true).Select(p => p.Id).ToList();
            var relations = new OrganizeUser().GetAll().FindAll(p => organizeIds.Contains(p.OrganizeId));
            // Only users whose main relation (IsMain=1) lies in the subtree are deleted; users who
            // are only part-time there keep their accounts.
            var userIds = relations.Where(p => p.IsMain == 1).Select(p => p.UserId).ToList();
            using (var dataContext = new DataContext())
            {
                foreach (var organizeId in organizeIds)
                {
                    dataContext.Execute("DELETE FROM RF_Organize WHERE Id={0}", organizeId);
                    dataContext.Execute("DELETE FROM RF_OrganizeUser WHERE OrganizeId={0}", organizeId);
                }
                foreach (var userId in userIds)
                {
                    dataContext.Execute("DELETE FROM RF_User WHERE Id={0}", userId);
                    // Also removes those users' relations in organizations outside the subtree.
                    dataContext.Execute("DELETE FROM RF_OrganizeUser WHERE UserId={0}", userId);
                }
                dataContext.SaveChanges();
            }
            new Data.Organize().ClearCache();
            new Data.OrganizeUser().ClearCache();
            new Data.User().ClearCache();
            new MenuUser().RefreshUsers();
            // Returns the number of organizations removed, not the number of affected rows.
            return organizeIds.Count;
        }

        /// <summary>
        /// 成员字符串包含的所有人员的ID，逗号分隔
        /// </summary>
        public string GetAllUsersId(string members)
        {
            // Uses the default Guid text, which is not lowercased the way MenuUser.GetUsers
            // lowercases it.
            return string.Join(",", GetAllUsers(members).Select(p => p.Id));
        }

        /// <summary>
        /// 成员字符串的名称，兼职人员(r_)加上兼职的组织
        /// </summary>
        public string GetNamesAndRelation(string members, string split = ",", bool showFullName = false)
        {
            var names = (members ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Select(member =>
            {
                var relation = member.StartsWith("r_", StringComparison.OrdinalIgnoreCase) ? new OrganizeUser().Get(member.RemoveUserRelationPrefix().ToGuid()) : null;
                // A resolved r_ item shows the user name followed by the relation's organization
                // in full-width parentheses. Any other item goes through GetNames alone, and an
                // empty result is dropped below.
                return relation == null ? GetNames(member, split, showFullName ? 1 : 0) : new User().GetName(relation.UserId) + "（" + Get(relation.OrganizeId)?.Name + "）";
            });
            return string.Join(split, names.Where(p => p.IsNotNullOrWhiteSpace()));
        }

        /// <summary>
        /// 组织机构
        /// </summary>
        public Organize()
        {
        }

        /// <summary>
        /// 第三方系统（tenant为系统标识）使用的组织机构，各系统共用本库的组织机构
        /// </summary>
        public Organize(string tenant)
        {
        }
    }
}
