using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 通配符：{&lt;UserId&gt;}、{&lt;UserName&gt;}、{&lt;UserAccount&gt;}、{&lt;Date&gt;}、{&lt;DateTime&gt;}，
    /// 以及数据行（DataRow）或JSON对象（JObject）中的字段{&lt;字段名&gt;}
    /// </summary>
    public static class Wildcard
    {
        /// <summary>
        /// 替换通配符，不认识的通配符保持原样
        /// </summary>
        /// <param name="user">当前人员，为null时不替换人员通配符</param>
        /// <param name="obj">数据行或JSON对象</param>
        public static string Filter(string str, Model.User user = null, object obj = null)
        {
            if (str.IsNullOrEmpty())
            {
                return str;
            }
            return Regex.Replace(str, @"\{<([^{}<>]+)>\}", m => GetValue(m.Groups[1].Value, user, obj) ?? m.Value);
        }

        private static string GetValue(string name, Model.User user, object obj)
        {
            switch (name)
            {
                case "UserId" when user != null:
                    return user.Id.ToString();
                case "UserName" when user != null:
                    return user.Name;
                case "UserAccount" when user != null:
                    return user.Account;
                case "Date":
                    return DateExtensions.Now.ToString("yyyy-MM-dd");
                case "DateTime":
                    return DateExtensions.Now.ToDateTimeString();
            }
            if (obj is DataRow row && row.Table.Columns.Contains(name))
            {
                return row[name].ToString();
            }
            if (obj is JObject jObject && jObject.ContainsKey(name))
            {
                return jObject[name].ToString();
            }
            return null;
        }
    }
}
