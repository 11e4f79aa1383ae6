/*
 * Base for tables read whole and kept in the shared cache for an hour after loading. The table
 * name is RF_ plus the entity class name, and derived classes supply only the ORDER BY text.
 * ClearCache must be called after the table changes, or readers keep the old list until it
 * expires.
 */
using System.Collections.Generic;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Data
{
    /// <summary>
    /// 全部记录缓存在系统缓存中的表（表名"RF_"+实体类名）
    /// </summary>
    public abstract class CachedTable<T> where T : new()
    {
        /// <summary>
        /// One key per entity type name, shared by every instance of the derived class.
        /// </summary>
        private readonly string cacheKey = "LorbeRia_Data_" + typeof(T).Name;
        private readonly string order;

        /// <param name="order">排序语句，如"ORDER BY Sort"</param>
        protected CachedTable(string order)
        {
            this.order = order;
        }

        /// <summary>
        /// 全部记录（先取缓存）
        /// </summary>
        public List<T> GetAll()
        {
            if (!(LorbeRia.Cache.IO.Get(cacheKey) is List<T> list))
            {
                using (var dataContext = new DataContext())
                {
                    list = dataContext.Query<T>("SELECT * FROM RF_" + typeof(T).Name + " " + order);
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
