using System;
using System.Collections.Generic;
using System.Linq;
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
        /// 成员字符串（逗号分隔：u_人员ID、r_人员兼职关系ID、w_工作组ID、组织ID）包含的全部人员，不重复
        /// </summary>
        public List<Model.User> GetAllUsers(string members)
        {
            var users = new List<Model.User>();
            foreach (var member in (members ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                users.AddRange(GetMemberUsers(member));
            }
            return users.GroupBy(p => p.Id).Select(p => p.First()).ToList();
        }

        private static List<Model.User> GetMemberUsers(string member)
        {
            if (member.StartsWith("u_") || member.StartsWith("r_"))
            {
                var user = new User().Get(member.StartsWith("u_") ? member.RemoveUserPrefix().ToGuid() : GetRelationUserId(member));
                return user == null ? new List<Model.User>() : new List<Model.User> { user };
            }
            if (member.StartsWith("w_"))
            {
                return new WorkGroup().GetAllUsers(member.RemoveWorkGroupPrefix().ToGuid());
            }
            return new Organize().GetAllUsers(member.ToGuid());
        }

        private static Guid GetRelationUserId(string member)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.OrganizeUser>(member.RemoveUserRelationPrefix())?.UserId ?? Guid.Empty;
            }
        }

        /// <summary>
        /// 组织及其所有下级组织中的人员
        /// </summary>
        public List<Model.User> GetAllUsers(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.User>("WITH RECURSIVE O AS (SELECT Id FROM RF_Organize WHERE Id={0} UNION ALL SELECT C.Id FROM RF_Organize C JOIN O ON C.ParentId=O.Id) "
                    + "SELECT DISTINCT U.* FROM RF_User U JOIN RF_OrganizeUser OU ON OU.UserId=U.Id JOIN O ON OU.OrganizeId=O.Id", id);
            }
        }

        /// <summary>
        /// 成员字符串中各成员（人员、工作组、组织）的名称
        /// </summary>
        public string GetNames(string members, string separator)
        {
            var names = new List<string>();
            foreach (var member in (members ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                var name = member.StartsWith("u_") ? new User().GetName(member.RemoveUserPrefix().ToGuid())
                    : member.StartsWith("r_") ? new User().GetName(GetRelationUserId(member))
                    : member.StartsWith("w_") ? new WorkGroup().Get(member.RemoveWorkGroupPrefix().ToGuid())?.Name
                    : Get(member.ToGuid())?.Name;
                if (name.IsNotNullOrWhiteSpace())
                {
                    names.Add(name);
                }
            }
            return string.Join(separator, names);
        }

        /// <summary>
        /// 成员字符串（组织ID含下级组织、u_人员ID、r_组织人员关系ID，逗号分隔）包含的人员ID，逗号分隔
        /// </summary>
        public string GetAllUsersId(string members)
        {
            var userIds = new List<Guid>();
            using (var dataContext = new DataContext())
            {
                foreach (var member in (members ?? string.Empty).Split(','))
                {
                    if (member.StartsWith("u_") && member.Substring(2).IsGuid(out Guid userId))
                    {
                        userIds.Add(userId);
                    }
                    else if (member.StartsWith("r_") && member.Substring(2).IsGuid(out Guid relationId))
                    {
                        userIds.AddRange(dataContext.Query<Model.OrganizeUser>("SELECT * FROM RF_OrganizeUser WHERE Id={0}", relationId).Select(p => p.UserId));
                    }
                    else if (member.IsGuid(out Guid organizeId))
                    {
                        userIds.AddRange(GetOrganizeUserIds(dataContext, organizeId));
                    }
                }
            }
            return string.Join(",", userIds.Distinct());
        }

        /// <summary>
        /// 组织及所有下级组织的人员ID
        /// </summary>
        private static List<Guid> GetOrganizeUserIds(DataContext dataContext, Guid organizeId)
        {
            var userIds = dataContext.Query<Model.OrganizeUser>("SELECT * FROM RF_OrganizeUser WHERE OrganizeId={0}", organizeId).Select(p => p.UserId).ToList();
            foreach (var child in dataContext.Query<Model.Organize>("SELECT * FROM RF_Organize WHERE ParentId={0}", organizeId))
            {
                userIds.AddRange(GetOrganizeUserIds(dataContext, child.Id));
            }
            return userIds;
        }
    }
}
