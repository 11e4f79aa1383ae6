/*
 * JSON helpers on any object through Newtonsoft.Json, plus membership tests of a value against a
 * params list.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;

namespace LorbeRia.Utility
{
    /// <summary>
    /// 对象扩展
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// 转换为JObject，为null时返回空JObject
        /// </summary>
        public static JObject ToJObject(this object obj)
        {
            // null maps to an empty JObject; a value that does not serialize to a JSON object,
            // such as a string or a list, makes FromObject throw.
            return obj == null ? new JObject() : JObject.FromObject(obj);
        }

        /// <summary>
        /// 序列化为JSON字符串
        /// </summary>
        public static string Serialize(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// 值不在列表中
        /// </summary>
        public static bool NotIn<T>(this T value, params T[] values)
        {
            // Uses the default equality of T, so calling NotIn with no values returns true.
            return !values.Contains(value);
        }

        /// <summary>
        /// 是否为其中之一
        /// </summary>
        public static bool In(this int value, params int[] values)
        {
            // Calling In with no values returns false.
            return values.Contains(value);
        }
    }
}
