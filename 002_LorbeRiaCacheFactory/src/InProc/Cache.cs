/*
 * Implements the cache interface over an in-memory MemoryCache that each instance owns, with
 * entries expiring at an absolute time.
 */
using System;
using Microsoft.Extensions.Caching.Memory;

namespace LorbeRia.Cache.InProc
{
    /// <summary>
    /// 进程内缓存
    /// </summary>
    public class Cache : Interface.ICache
    {
        private readonly MemoryCache memoryCache = new MemoryCache(new MemoryCacheOptions());

        public object Get(string key)
        {
            return memoryCache.Get(key);
        }

        public void Insert(string key, object value, DateTime absoluteExpire)
        {
            // The DateTimeOffset constructor reads a Local or Unspecified DateTime as local time,
            // while a Utc one keeps offset zero.
            memoryCache.Set(key, value, new DateTimeOffset(absoluteExpire));
        }

        public void Remove(string key)
        {
            memoryCache.Remove(key);
        }
    }
}
