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
            for (var organize = Get(id); organize != null; organize = Get(organize.ParentId))
            {
                list.Insert(0, organize);
            }
            return list;
        }

        /// <summary>
        /// 组织下（含所有下级组织）的人员
        /// </summary>
        public List<Model.User> GetAllUsers(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                var ids = new List<Guid> { id };
                for (var i = 0; i < ids.Count; i++)
                {
                    ids.AddRange(dataContext.Query<Model.Organize>("SELECT * FROM RF_Organize WHERE ParentId={0} ORDER BY Sort", ids[i]).Select(p => p.Id));
                }
                var users = new List<Model.User>();
                foreach (var organizeId in ids)
                {
                    users.AddRange(dataContext.Query<Model.User>("SELECT u.* FROM RF_User u JOIN RF_OrganizeUser o ON o.UserId=u.Id WHERE o.OrganizeId={0} ORDER BY o.Sort", organizeId));
                }
                return users;
            }
        }

        /// <summary>
        /// 成员字符串（逗号分隔：组织ID、u_人员ID、r_人员兼职ID、w_工作组ID）包含的所有人员，不重复
        /// </summary>
        public List<Model.User> GetAllUsers(string members)
        {
            var users = new List<Model.User>();
            var userBll = new User();
            foreach (var member in (members ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                if (member.StartsWith("u_", StringComparison.OrdinalIgnoreCase))
                {
                    users.Add(userBll.Get(member.Substring(2).ToGuid()));
                }
                else if (member.StartsWith("r_", StringComparison.OrdinalIgnoreCase))
                {
                    users.Add(userBll.Get(GetOrganizeUser(member.Substring(2).ToGuid())?.UserId ?? Guid.Empty));
                }
                else if (member.StartsWith("w_", StringComparison.OrdinalIgnoreCase))
                {
                    users.AddRange(new WorkGroup().GetAllUsers(member.Substring(2).ToGuid()));
                }
                else if (member.IsGuid(out Guid organizeId))
                {
                    users.AddRange(GetAllUsers(organizeId));
                }
            }
            return users.Where(p => p != null).GroupBy(p => p.Id).Select(p => p.First()).ToList();
        }

        /// <summary>
        /// 成员字符串的名称
        /// </summary>
        /// <param name="split">分隔符</param>
        /// <param name="showFullName">1时组织显示从根开始的全路径</param>
        public string GetNames(string members, string split = ",", int showFullName = 0, IStringLocalizer localizer = null)
        {
            return string.Join(split, GetMemberNames(members, showFullName == 1, false));
        }

        /// <summary>
        /// 成员字符串的名称，兼职人员(r_)加上兼职的组织
        /// </summary>
        public string GetNamesAndRelation(string members, string split = ",", bool showFullName = false)
        {
            return string.Join(split, GetMemberNames(members, showFullName, true));
        }

        private IEnumerable<string> GetMemberNames(string members, bool showFullName, bool showRelation)
        {
            var userBll = new User();
            foreach (var member in (members ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var id = (member.Length > 2 && member[1] == '_' ? member.Substring(2) : member).ToGuid();
                var prefix = member.Length > 2 && member[1] == '_' ? member.Substring(0, 2).ToLower() : string.Empty;
                var organizeUser = prefix == "r_" ? GetOrganizeUser(id) : null;
                var name = prefix switch
                {
                    "u_" => userBll.GetName(id),
                    "r_" => organizeUser == null ? string.Empty : userBll.GetName(organizeUser.UserId) + (showRelation ? "（" + Get(organizeUser.OrganizeId)?.Name + "）" : string.Empty),
                    "w_" => new WorkGroup().Get(id)?.Name,
                    _ => showFullName ? string.Join(" / ", GetParents(id).Select(p => p.Name)) : Get(id)?.Name
                };
                if (!name.IsNullOrWhiteSpace())
                {
                    yield return name;
                }
            }
        }

        private Model.OrganizeUser GetOrganizeUser(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.OrganizeUser>(id);
            }
        }
    }
}
