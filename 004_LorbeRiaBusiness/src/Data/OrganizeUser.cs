using System.Collections.Generic;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Data
{
    /// <summary>
    /// 人员所在组织数据，全部记录缓存在系统缓存中
    /// </summary>
    public class OrganizeUser
    {
        private const string cacheKey = "LorbeRia_Data_OrganizeUser";

        /// <summary>
        /// 全部记录（先取缓存）
        /// </summary>
        public List<Model.OrganizeUser> GetAll()
        {
            if (!(LorbeRia.Cache.IO.Get(cacheKey) is List<Model.OrganizeUser> list))
            {
                using (var dataContext = new DataContext())
                {
                    list = dataContext.Query<Model.OrganizeUser>("SELECT * FROM RF_OrganizeUser ORDER BY Sort");
                }
                LorbeRia.Cache.IO.Insert(cacheKey, list, DateExtensions.Now.AddHours(1));
            }
            return list;
        }

        /// <summary>
        /// 清除缓存，数据库被修改后调用
        /// </summary>
        public void ClearCache()
        {
            LorbeRia.Cache.IO.Remove(cacheKey);
        }
    }
}
