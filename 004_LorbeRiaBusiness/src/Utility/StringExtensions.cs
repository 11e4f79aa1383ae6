/*
 * Extension helpers for the business layer: reading form and query values, lenient parsing of
 * strings into Guid, int, decimal, DateTime and JSON with fallback values, and text cleanup. A DES
 * pair turns text into a URL-friendly cipher string and back; WebApiToken builds its tokens on
 * that pair, and the attachment helpers decrypt each pipe-separated encrypted path to show its
 * file name. Pinyin conversion reads a character table embedded in the assembly once, on first
 * use. The attachment helpers build img and a tags that point at a /Files/Show address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;

namespace LorbeRia.Utility
{
    /// <summary>
    /// 字符串扩展
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// 取表单值，没有时返回空字符串
        /// </summary>
        public static string Forms(this HttpRequest request, string key)
        {
            // Form is read only after HasFormContentType, because reading Form on a request
            // without form content throws; several values for one key come back joined with commas
            // by StringValues.
            return request.HasFormContentType && request.Form.TryGetValue(key, out var value) ? value.ToString() : string.Empty;
        }

        /// <summary>
        /// 取地址栏参数值，没有时返回空字符串
        /// </summary>
        public static string Querys(this HttpRequest request, string key)
        {
            // A repeated query key with values 1 and 2 yields "1,2".
            return request.Query.TryGetValue(key, out var value) ? value.ToString() : string.Empty;
        }

        public static bool IsNullOrWhiteSpace(this string str)
        {
            return string.IsNullOrWhiteSpace(str);
        }

        public static bool IsNotNullOrWhiteSpace(this string str)
        {
            return !string.IsNullOrWhiteSpace(str);
        }

        public static bool IsNullOrEmpty(this string str)
        {
            return string.IsNullOrEmpty(str);
        }

        public static bool IsGuid(this string str)
        {
            return Guid.TryParse(str, out _);
        }

        public static bool IsGuid(this string str, out Guid guid)
        {
            return Guid.TryParse(str, out guid);
        }

        /// <summary>
        /// 转换为Guid，不能转换时返回Guid.Empty
        /// </summary>
        public static Guid ToGuid(this string str)
        {
            // Null or malformed input gives Guid.Empty, so callers compare with Guid.Empty instead
            // of catching.
            return Guid.TryParse(str, out Guid guid) ? guid : Guid.Empty;
        }

        public static int ToInt(this string str)
        {
            return str.ToInt(0);
        }

        public static int ToInt(this string str, int defaultValue)
        {
            // Parses with the current culture; text such as "12a", null, or a number beyond the
            // int range gives defaultValue.
            return int.TryParse(str, out int i) ? i : defaultValue;
        }

        public static bool IsDateTime(this string str, out DateTime dateTime)
        {
            return DateTime.TryParse(str, out dateTime);
        }

        /// <summary>
        /// 转换为日期时间，不能转换时返回DateTime.MinValue
        /// </summary>
        public static DateTime ToDateTime(this string str)
        {
            // Parses with the current culture; failure yields DateTime.MinValue, which callers can
            // test for.
            return DateTime.TryParse(str, out DateTime dateTime) ? dateTime : DateTime.MinValue;
        }

        public static bool ContainsIgnoreCase(this string str, string value)
        {
            // Null on either side gives false; an empty value gives true because IndexOf of an
            // empty string is 0.
            return str != null && value != null && str.IndexOf(value, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        public static bool EqualsIgnoreCase(this string str, string value)
        {
            return string.Equals(str, value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 转换为JObject，不是有效的JSON时返回空JObject
        /// </summary>
        public static JObject ToJObject(this string json)
        {
            try
            {
                // Whitespace returns an empty object without parsing; valid JSON that is not an
                // object, such as an array, makes Parse throw and lands in the catch as well.
                return json.IsNullOrWhiteSpace() ? new JObject() : JObject.Parse(json);
            }
            catch
            {
                return new JObject();
            }
        }

        /// <summary>
        /// 转换为JArray，不是有效的JSON数组时返回空JArray
        /// </summary>
        public static JArray ToJArray(this string json)
        {
            try
            {
                // Whitespace returns an empty array without parsing; a JSON object or malformed
                // text lands in the catch.
                return json.IsNullOrWhiteSpace() ? new JArray() : JArray.Parse(json);
            }
            catch
            {
                return new JArray();
            }
        }

        public static bool IsEmptyJObject(this JObject jObject)
        {
            // Null, or an object with no properties, counts as empty.
            return jObject == null || !jObject.HasValues;
        }

        /// <summary>
        /// 去掉人员前缀u_
        /// </summary>
        public static string RemoveUserPrefix(this string str)
        {
            // Removes every occurrence anywhere in the string, ignoring case, not only a leading
            // one: "u_abc" becomes "abc" and "x_u_y" becomes "x_y".
            return str.IsNullOrWhiteSpace() ? string.Empty : str.Replace("u_", string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 读取流为字符串
        /// </summary>
        public static string GetString(this Stream stream)
        {
            // Disposing the reader also closes the stream passed in; the read blocks on the async
            // call.
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                return reader.ReadToEndAsync().Result;
            }
        }

        /// <summary>
        /// 连接为SQL IN语句的值列表
        /// </summary>
        public static string JoinSqlIn<T>(this IEnumerable<T> list, bool isSingleQuotes = true)
        {
            var quote = isSingleQuotes ? "'" : string.Empty;
            // Single quotes inside each item are doubled, so O'Neil becomes 'O''Neil'; with
            // isSingleQuotes false items are joined bare, as 1,2,3. An empty list gives an empty
            // string, and a null item throws on ToString.
            return string.Join(",", list.Select(p => quote + p.ToString().Replace("'", "''") + quote));
        }

        /// <summary>
        /// DES加密，结果可用于地址栏（不含|和,）
        /// </summary>
        public static string DESEncrypt(this string str)
        {
            // Null or empty input returns an empty string without encrypting.
            if (str.IsNullOrEmpty())
            {
                return string.Empty;
            }
            using (var des = CreateDES())
            {
                var bytes = Encoding.UTF8.GetBytes(str);
                var encrypted = des.CreateEncryptor().TransformFinalBlock(bytes, 0, bytes.Length);
                // Standard Base64 is made URL-safe: padding dropped, + to -, / to _. A 16-byte
                // cipher gives 24 Base64 characters ending in ==, trimmed to 22.
                return Convert.ToBase64String(encrypted).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }

        /// <summary>
        /// DES解密，不能解密时返回空字符串
        /// </summary>
        public static string DESDecrypt(this string str)
        {
            try
            {
                // Reverses the URL-safe mapping; a null str throws here and is caught below.
                var base64 = str.Replace('-', '+').Replace('_', '/');
                // Restores padding to a multiple of four: 22 characters get (4 - 2) % 4 = 2 '='
                // signs, 24 characters get (4 - 0) % 4 = 0.
                base64 = base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '=');
                var bytes = Convert.FromBase64String(base64);
                using (var des = CreateDES())
                {
                    return Encoding.UTF8.GetString(des.CreateDecryptor().TransformFinalBlock(bytes, 0, bytes.Length));
                }
            }
            catch
            {
                // Bad Base64 and any decryption step that throws all return an empty string, so
                // callers treat empty as failure.
                return string.Empty;
            }
        }

        private static DES CreateDES()
        {
            var des = DES.Create();
            // The 16-byte MD5 of the configured key supplies both values: bytes 0 to 7 become the
            // key and bytes 8 to 15 the IV, so text decrypts only while Config.DESKey stays the
            // same as at encryption.
            var key = MD5.HashData(Encoding.UTF8.GetBytes(Config.DESKey));
            des.Key = key.Take(8).ToArray();
            des.IV = key.Skip(8).ToArray();
            return des;
        }

        /// <summary>
        /// 去掉工作组前缀w_
        /// </summary>
        public static string RemoveWorkGroupPrefix(this string str)
        {
            // Same whole-string, case-insensitive removal as RemoveUserPrefix, applied to w_.
            return str.IsNullOrWhiteSpace() ? string.Empty : str.Replace("w_", string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 去掉人员兼职关系前缀r_
        /// </summary>
        public static string RemoveUserRelationPrefix(this string str)
        {
            // Same whole-string, case-insensitive removal as RemoveUserPrefix, applied to r_.
            return str.IsNullOrWhiteSpace() ? string.Empty : str.Replace("r_", string.Empty, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 去掉HTML标记
        /// </summary>
        public static string RemoveHTML(this string str)
        {
            // Deletes everything from each < to the next >, then turns &nbsp; into a space; other
            // entities stay encoded.
            return str.IsNullOrEmpty() ? string.Empty : System.Text.RegularExpressions.Regex.Replace(str, "<[^>]*>", string.Empty).Replace("&nbsp;", " ");
        }

        /// <summary>
        /// 去掉两端空白，null时返回空字符串
        /// </summary>
        public static string Trim1(this string str)
        {
            return str == null ? string.Empty : str.Trim();
        }

        /// <summary>
        /// URL编码
        /// </summary>
        public static string UrlEncode(this string str)
        {
            return System.Net.WebUtility.UrlEncode(str);
        }

        /// <summary>
        /// 序列化为JSON
        /// </summary>
        public static string Serialize<T>(this IEnumerable<T> list)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(list);
        }

        public static bool IsInt(this string str)
        {
            return int.TryParse(str, out _);
        }

        public static bool IsEmptyJArray(this JArray jArray)
        {
            return jArray == null || jArray.Count == 0;
        }

        /// <summary>
        /// 是否字体图标（fa开头）
        /// </summary>
        public static bool IsFontIco(this string str)
        {
            // Leading whitespace is ignored, so " fa-home" counts, and so does any other value
            // starting with fa in any case.
            return str.IsNotNullOrWhiteSpace() && str.Trim().StartsWith("fa", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Built on first access and then reused; Lazy's default mode is thread-safe. Each usable
        /// line holds a pinyin and a run of characters separated by one space, and every character
        /// of the run maps to that pinyin; a character listed again later overwrites the earlier
        /// mapping. Lines starting with # or not splitting into exactly two parts are skipped.
        /// </summary>
        private static readonly Lazy<Dictionary<char, string>> pinYins = new Lazy<Dictionary<char, string>>(() =>
        {
            var dictionary = new Dictionary<char, string>();
            // The resource name must match the embedded file's name; if it is absent the stream is
            // null and the StreamReader constructor throws, and Lazy caches that exception for
            // every later call.
            using (var reader = new StreamReader(typeof(StringExtensions).Assembly.GetManifestResourceStream("LorbeRia.Utility.PinYin.txt"), Encoding.UTF8))
            {
                for (var line = reader.ReadLine(); line != null; line = reader.ReadLine())
                {
                    var parts = line.Split(' ');
                    if (!line.StartsWith('#') && parts.Length == 2)
                    {
                        foreach (var c in parts[1])
                        {
                            dictionary[c] = parts[0];
                        }
                    }
                }
            }
            return dictionary;
        });

        /// <summary>
        /// 汉字转为拼音（小写，不带声调），字母和数字保留，其他字符去掉
        /// </summary>
        public static string ToPinYing(this string str)
        {
            var builder = new StringBuilder();
            // Null input gives an empty string. Characters found in the table append their pinyin
            // with no separator, other ASCII letters and digits are lowercased, and everything
            // else, including spaces and punctuation, is dropped.
            foreach (var c in str ?? string.Empty)
            {
                if (pinYins.Value.TryGetValue(c, out string pinYin))
                {
                    builder.Append(pinYin);
                }
                else if (char.IsAsciiLetterOrDigit(c))
                {
                    builder.Append(char.ToLower(c));
                }
            }
            return builder.ToString();
        }


        public static bool IsInt(this string str, out int i)
        {
            return int.TryParse(str, out i);
        }

        public static decimal ToDecimal(this string str)
        {
            return str.ToDecimal(0);
        }

        public static decimal ToDecimal(this string str, decimal defaultValue)
        {
            // Parses with the current culture; failure returns defaultValue.
            return decimal.TryParse(str, out decimal d) ? d : defaultValue;
        }

        /// <summary>
        /// 只允许单条查询语句：不是SELECT开头或含有修改数据的语句时返回空字符串
        /// </summary>
        public static string FilterSelectSql(this string sql)
        {
            if (sql.IsNullOrWhiteSpace())
            {
                return string.Empty;
            }
            // Trailing semicolons are stripped first, so "select 1;" passes, while a semicolon
            // left inside, as in "select 1; select 2", rejects the whole text.
            var trimSql = sql.Trim().TrimEnd(';');
            // The keyword test uses word boundaries, so a column named updated passes, but the
            // word update anywhere, even inside a string literal, returns an empty string.
            return !trimSql.StartsWith("select", StringComparison.OrdinalIgnoreCase) || trimSql.Contains(';')
                || System.Text.RegularExpressions.Regex.IsMatch(trimSql, @"\b(insert|update|delete|drop|alter|truncate|create|exec|execute|grant|replace)\b", System.Text.RegularExpressions.RegexOptions.IgnoreCase)
                ? string.Empty : trimSql;
        }

        /// <summary>
        /// 附件（多个以|分隔的加密路径）显示为图片
        /// </summary>
        /// <param name="serverurl">文件服务地址，如http://host/LorbeRiaWeb</param>
        /// <param name="style">图片样式</param>
        public static string ToVueFilesImgString(this string files, string serverurl, string style)
        {
            // Empty entries from doubled or trailing pipes are skipped; each encrypted path goes
            // into the src address as it is, and the style attribute is added only when style is
            // not blank.
            return files.IsNullOrWhiteSpace() ? string.Empty : string.Concat(files.Split('|', StringSplitOptions.RemoveEmptyEntries)
                .Select(p => "<img src=\"" + p.ToFilesShowUrl(serverurl) + "\" border=\"0\"" + (style.IsNullOrWhiteSpace() ? string.Empty : " style=\"" + style + "\"") + "/>"));
        }

        /// <summary>
        /// 附件（多个以|分隔的加密路径）显示为链接
        /// </summary>
        /// <param name="isedit">是否可编辑（编辑时链接后带删除标记）</param>
        /// <param name="ishttp">是否带文件服务地址</param>
        /// <param name="serverurl">文件服务地址，如http://host/LorbeRiaWeb</param>
        public static string ToVueFilesShowString(this string files, bool isedit, bool ishttp, string serverurl)
        {
            // The link text is the file name of the decrypted path, so a path that fails to
            // decrypt shows an empty name; the href is HTML-encoded. With isedit each link is
            // followed by a remove icon whose data-file holds the encrypted path; with ishttp
            // false the address is the relative /LorbeRiaWeb one.
            return files.IsNullOrWhiteSpace() ? string.Empty : string.Join(" ", files.Split('|', StringSplitOptions.RemoveEmptyEntries)
                .Select(p => "<a target=\"_blank\" href=\"" + System.Net.WebUtility.HtmlEncode(p.ToFilesShowUrl(ishttp ? serverurl : null)) + "\">" + Path.GetFileName(p.DESDecrypt()) + "</a>"
                    + (isedit ? "<i class=\"fa fa-remove\" data-file=\"" + p + "\"></i>" : string.Empty)));
        }

        /// <summary>
        /// 附件（加密路径）的显示地址
        /// </summary>
        /// <param name="serverurl">文件服务地址，如http://host/LorbeRiaWeb，为空时为本站的/LorbeRiaWeb</param>
        public static string ToFilesShowUrl(this string file, string serverurl)
        {
            // Trailing slashes on serverurl are trimmed so exactly one slash precedes Files.
            return (serverurl.IsNullOrWhiteSpace() ? "/LorbeRiaWeb" : serverurl.TrimEnd('/')) + "/Files/Show?file=" + file;
        }

        /// <summary>
        /// 是否含有文件名中不能使用的字符
        /// </summary>
        /// <param name="chars">含有的不能使用的字符</param>
        public static bool ContainsWindowsFileChar(this string str, out string chars)
        {
            // Lists each forbidden character found, once, in the order of the fixed set; a null
            // str yields no characters and false.
            chars = new string("\\/:*?\"<>|".Where(p => str != null && str.Contains(p)).ToArray());
            return chars.Length > 0;
        }

        /// <summary>
        /// 连接字符串列表
        /// </summary>
        public static string JoinList(this List<string> list, string separator)
        {
            return list == null ? string.Empty : string.Join(separator, list);
        }

        /// <summary>
        /// 替换，不区分大小写
        /// </summary>
        public static string ReplaceIgnoreCase(this string str, string oldValue, string newValue)
        {
            // Null or empty str or oldValue returns str unchanged, because Replace rejects an
            // empty oldValue.
            return str.IsNullOrEmpty() || oldValue.IsNullOrEmpty() ? str : str.Replace(oldValue, newValue, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 文件大小显示（B、KB、MB、GB）
        /// </summary>
        public static string ToFileSize(this long size)
        {
            var units = new[] { "B", "KB", "MB", "GB", "TB" };
            double value = size;
            var index = 0;
            // Divides by 1024 until below 1024 or at TB: 500 stays 500B with no decimals, 1536
            // gives 1.5KB, and 1048576 gives 1MB because "0.##" drops trailing zeros; a negative
            // size stays in B.
            while (value >= 1024 && index < units.Length - 1)
            {
                value /= 1024;
                index++;
            }
            return (index == 0 ? value.ToString("0") : value.ToString("0.##")) + units[index];
        }

        /// <summary>
        /// 附件显示为链接，服务器地址取自当前请求
        /// </summary>
        public static string ToFilesShowString(this string files, bool isedit, bool ishttp)
        {
            var request = Tools.HttpContext?.Request;
            // Outside a request, or before Tools.Configure has run, the server address is empty
            // and ToFilesShowUrl falls back to the relative /LorbeRiaWeb.
            return files.ToVueFilesShowString(isedit, ishttp, request == null ? string.Empty : request.Scheme + "://" + request.Host.Value + "/LorbeRiaWeb");
        }

        /// <summary>
        /// 截取前length个字符，超出时加上后缀
        /// </summary>
        public static string CutOut(this string str, int length, string suffix)
        {
            // Null or short strings come back unchanged; "abcdef" with length 3 and suffix "..."
            // gives "abc...", and a negative length makes Substring throw.
            return str == null || str.Length <= length ? str : str.Substring(0, length) + suffix;
        }
    }
}
