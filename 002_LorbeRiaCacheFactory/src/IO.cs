/*
 * Gives the whole process one shared cache through static get, insert and remove calls. The
 * instance comes from Factory.Cache.CreateInstance once, when the class is first used, and each
 * call forwards to it.
 */
using System;

namespace LorbeRia.Cache
{
    /// <summary>
    /// 系统缓存，整个程序共用一个缓存实例
    /// </summary>
    public static class IO
    {
        private static readonly Interface.ICache cache = Factory.Cache.CreateInstance();

        public static object Get(string key)
        {
            return cache.Get(key);
        }

        public static void Insert(string key, object value, DateTime absoluteExpire)
        {
            cache.Insert(key, value, absoluteExpire);
        }

        public static void Remove(string key)
        {
            cache.Remove(key);
        }
    }
}
