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
        /// 多个组织ID（逗号分隔，人员带前缀u_）的名称，以逗号连接
        /// </summary>
        public string GetNames(string ids)
        {
            var userBll = new User();
            return string.Join(",", (ids ?? string.Empty).Split(',').Where(p => p.RemoveUserPrefix().IsGuid())
                .Select(p => p.StartsWith("u_", StringComparison.OrdinalIgnoreCase) ? userBll.GetName(p.RemoveUserPrefix().ToGuid()) : Get(p.ToGuid())?.Name ?? string.Empty));
        }
    }
}
