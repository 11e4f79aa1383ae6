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
