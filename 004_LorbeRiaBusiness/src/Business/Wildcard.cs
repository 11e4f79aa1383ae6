/*
 * Replaces placeholder tokens in text with values from the current person, the current time, the
 * request query string or a supplied data object. Filter finds every token with one regex and asks
 * GetValue for each; a null answer leaves the token as written, so unknown tokens survive
 * unchanged.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 通配符替换：{&lt;UserId&gt;} {&lt;UserName&gt;} {&lt;UserAccount&gt;} 当前人员，{Date&lt;格式&gt;} 当前时间，
    /// {Query&lt;名称&gt;} 地址栏参数，{Data&lt;名称&gt;} 数据（JObject、DataRow或对象属性）的值，{&lt;字段名&gt;} 数据（JObject、DataRow）中该字段的值
    /// </summary>
    public static class Wildcard
    {
        /// <summary>
        /// Group 1 is the kind before the angle brackets, possibly empty, and group 2 is the name
        /// inside them. {Date&lt;yyyy-MM-dd&gt;} gives kind Date and name yyyy-MM-dd;
        /// {&lt;UserName&gt;} gives an empty kind and name UserName.
        /// </summary>
        private static readonly Regex wildcardRegex = new Regex(@"\{(\w*)<([^<>{}]+)>\}");

        /// <summary>
        /// 替换文本中的通配符，user为空时取当前登录人员
        /// </summary>
        public static string Filter(this string text, Model.User user = null, object data = null)
        {
            // Text without '{' cannot hold a token, so the regex is skipped.
            if (text.IsNullOrWhiteSpace() || !text.Contains('{'))
            {
                return text;
            }
            return wildcardRegex.Replace(text, match => GetValue(match.Groups[1].Value, match.Groups[2].Value, user, data) ?? match.Value);
        }

        /// <summary>
        /// 通配符的值，不认识的通配符为null（保留原文）
        /// </summary>
        private static string GetValue(string kind, string name, Model.User user, object data)
        {
            var context = Utility.Tools.HttpContext;
            switch (kind)
            {
                case "":
                    // When no user was passed, the signed-in person is looked up for each such
                    // token, because user is a parameter of this call. With no HTTP context the
                    // user stays null and the user fields become empty.
                    user ??= context == null ? null : new User().Get(WebApi.LorbeRiaCommon.Current.GetUserId(context.Request));
                    // Any other name is read from the data only if a JObject or DataRow has that
                    // field; otherwise null keeps the token.
                    return name switch
                    {
                        "UserId" => user?.Id.ToString() ?? string.Empty,
                        "UserName" => user?.Name ?? string.Empty,
                        "UserAccount" => user?.Account ?? string.Empty,
                        _ => HasDataValue(data, name) ? GetDataValue(data, name) : null
                    };
                case "Date":
                    return DateExtensions.Now.ToString(name);
                case "Query":
                    return context?.Request.Querys(name) ?? string.Empty;
                case "Data":
                    // Unlike the empty kind, this always replaces the token, using an empty string
                    // for a missing value, and it also reads public properties of plain objects.
                    return GetDataValue(data, name);
                default:
                    return null;
            }
        }

        /// <summary>
        /// 数据（JObject或DataRow）中是否有该字段，{&lt;字段名&gt;}取其值
        /// </summary>
        private static bool HasDataValue(object data, string name)
        {
            return data is JObject jObject ? jObject.ContainsKey(name) : data is DataRow row && row.Table.Columns.Contains(name);
        }

        private static string GetDataValue(object data, string name)
        {
            return data switch
            {
                null => string.Empty,
                JObject jObject => jObject.Value<string>(name) ?? string.Empty,
                DataRow row => row.Table.Columns.Contains(name) ? row[name].ToString() : string.Empty,
                _ => data.GetType().GetProperty(name)?.GetValue(data)?.ToString() ?? string.Empty
            };
        }
    }
}
