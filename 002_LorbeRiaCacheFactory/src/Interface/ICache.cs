/*
 * Defines the cache contract: read by key, insert with an absolute expiry time, and remove by key.
 */
using System;

namespace LorbeRia.Cache.Interface
{
    /// <summary>
    /// 缓存接口
    /// </summary>
    public interface ICache
    {
        object Get(string key);

        void Insert(string key, object value, DateTime absoluteExpire);

        void Remove(string key);
    }
}
