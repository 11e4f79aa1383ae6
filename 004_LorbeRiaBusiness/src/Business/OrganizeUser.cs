using System;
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
                return dataContext.Query<Model.OrganizeUser>("SELECT * FROM RF_OrganizeUser WHERE UserId={0} AND IsMain=1", userId).FirstOrDefault();
            }
        }
    }
}
