/*
 * Builds the JSON strings that API actions return. The main builder writes code, success (true
 * only for code 0), msg and data, then merges the other object into them. The boolean overload
 * maps true to 0 and false to 1. GetReturnJsonString1 leaves out code, and the jqGrid builder
 * wraps rows with a userdata paging block.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorbeRia.WebApi.LorbeRiaCommon
{
    /// <summary>
    /// 接口公共方法
    /// </summary>
    public static class Tools
    {
        /// <summary>
        /// 接口返回的JSON：{code, success, msg, data}，other的各项并入其中
        /// </summary>
        /// <param name="code">状态码，0为成功</param>
        public static string GetReturnJsonString(int code, string Message = "", JToken data = null, JObject other = null)
        {
            // For example, code 403 with message "no access" and no data gives
            // {"code":403,"success":false,"msg":"no access","data":null}.
            var json = new JObject
            {
                { "code", code },
                { "success", code == 0 },
                { "msg", Message ?? string.Empty },
                { "data", data }
            };
            // Merging uses JSON.NET's default rules, so a same-named property in other can
            // override code, success, msg or data.
            if (other != null)
            {
                json.Merge(other);
            }
            return json.ToString(Formatting.None);
        }

        /// <summary>
        /// 接口返回的JSON，成功时code为0，失败时为1
        /// </summary>
        public static string GetReturnJsonString(bool Success, string Message = "", JToken data = null, JObject other = null)
        {
            return GetReturnJsonString(Success ? 0 : 1, Message, data, other);
        }

        /// <summary>
        /// 开放接口返回的JSON：{success, msg, data}，other的各项并入其中
        /// </summary>
        public static string GetReturnJsonString1(bool success, string msg, JToken data, JObject other)
        {
            var json = new JObject
            {
                { "success", success },
                { "msg", msg ?? string.Empty },
                { "data", data }
            };
            if (other != null)
            {
                json.Merge(other);
            }
            return json.ToString(Formatting.None);
        }

        /// <summary>
        /// jqGrid列表数据：rows和userdata（总数、每页条数、页码）
        /// </summary>
        public static string GetJqGridJsonString(int total, int size, int number, JArray rows)
        {
            return new JObject
            {
                { "userdata", new JObject { { "total", total }, { "pagesize", size }, { "pagenumber", number } } },
                { "rows", rows }
            }.ToString(Formatting.None);
        }
    }
}
