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
        /// 所选成员包含的全部人员ID，逗号分开：u_前缀为人员，其余为组织（含全部下级组织的人员）
        /// </summary>
        public string GetAllUsersId(string members)
        {
            var userIds = new List<Guid>();
            foreach (var member in (members ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                if (member.StartsWith("u_", StringComparison.OrdinalIgnoreCase))
                {
                    userIds.Add(member.RemoveUserPrefix().ToGuid());
                }
                else if (member.IsGuid(out Guid organizeId))
                {
                    userIds.AddRange(GetAllUsersId(organizeId));
                }
            }
            return string.Join(",", userIds.Where(p => p != Guid.Empty).Distinct());
        }

        /// <summary>
        /// 组织及其全部下级组织的人员ID
        /// </summary>
        private List<Guid> GetAllUsersId(Guid organizeId)
        {
            using (var dataContext = new DataContext())
            {
                var userIds = dataContext.Query<Model.OrganizeUser>("SELECT * FROM RF_OrganizeUser WHERE OrganizeId={0}", organizeId).Select(p => p.UserId).ToList();
                foreach (var child in dataContext.Query<Model.Organize>("SELECT * FROM RF_Organize WHERE ParentId={0}", organizeId))
                {
                    userIds.AddRange(GetAllUsersId(child.Id));
                }
                return userIds;
            }
        }
    }
}
