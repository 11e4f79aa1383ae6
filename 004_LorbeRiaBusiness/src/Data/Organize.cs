using System.Collections.Generic;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Data
{
    /// <summary>
    /// 组织机构数据，全部记录缓存在系统缓存中
    /// </summary>
    public class Organize
    {
        private const string cacheKey = "LorbeRia_Data_Organize";

        /// <summary>
        /// 全部记录（先取缓存）
        /// </summary>
        public List<Model.Organize> GetAll()
        {
            if (!(LorbeRia.Cache.IO.Get(cacheKey) is List<Model.Organize> list))
            {
                using (var dataContext = new DataContext())
                {
                    list = dataContext.Query<Model.Organize>("SELECT * FROM RF_Organize ORDER BY Sort");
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
