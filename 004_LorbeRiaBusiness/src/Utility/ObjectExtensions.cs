using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorbeRia.Utility
{
    /// <summary>
    /// 对象扩展
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// 实体转换为JObject，为null时返回空JObject
        /// </summary>
        public static JObject ToJObject(this object obj)
        {
            return obj == null ? new JObject() : JObject.FromObject(obj);
        }

        /// <summary>
        /// 列表序列化为JSON
        /// </summary>
        public static string Serialize<T>(this List<T> list)
        {
            return JsonConvert.SerializeObject(list);
        }

        /// <summary>
        /// 值不在列表中
        /// </summary>
        public static bool NotIn<T>(this T value, params T[] values)
        {
            return !values.Contains(value);
        }
    }
}
