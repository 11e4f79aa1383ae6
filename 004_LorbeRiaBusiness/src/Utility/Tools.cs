/*
 * Request-bound helpers reach the current HttpContext through an accessor stored by Configure, so
 * HttpContext, the parameterless GetCurrentLanguage and GetBrowseAgent yield null or defaults
 * before it is called or outside a request. Other helpers read the client IP and user agent,
 * choose a language from a cookie checked against the language configuration, make random strings
 * and a PNG captcha from them, and invoke a method named by a string through reflection, returning
 * its result or its exception.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;

namespace LorbeRia.Utility
{
    /// <summary>
    /// 常用工具
    /// </summary>
    public static class Tools
    {
        private static IHttpContextAccessor httpContextAccessor;

        /// <summary>
        /// 启动时设置，取当前请求用
        /// </summary>
        public static void Configure(IHttpContextAccessor accessor)
        {
            httpContextAccessor = accessor;
        }

        /// <summary>
        /// 当前请求
        /// </summary>
        public static HttpContext HttpContext => httpContextAccessor?.HttpContext;

        /// <summary>
        /// 当前语言：程序或用户设置的cookie lang，否则zh-CN
        /// </summary>
        public static string GetCurrentLanguage(this HttpContext context)
        {
            if (context == null)
            {
                return "zh-CN";
            }
            var lang = context.Request.Cookies["lang"];
            // The cookie is used only when Config.LangConf has a section of that name; a lang
            // cookie with no matching section falls back to zh-CN.
            return lang.IsNullOrWhiteSpace() || Config.LangConf == null || !Config.LangConf.GetSection(lang).Exists() ? "zh-CN" : lang;
        }

        public static string GetCurrentLanguage()
        {
            return GetCurrentLanguage(HttpContext);
        }

        /// <summary>
        /// 随机字符串（字母和数字）
        /// </summary>
        public static string GetRandomString(int length)
        {
            const string chars = "abcdefghijkmnpqrstuvwxyzABCDEFGHJKLMNPQRSTUVWXYZ23456789";
            // Each character is drawn independently with the shared Random, so length 0 gives an
            // empty string and a negative length makes Range throw.
            return new string(Enumerable.Range(0, length).Select(p => chars[Random.Shared.Next(chars.Length)]).ToArray());
        }

        /// <summary>
        /// 客户端IP
        /// </summary>
        public static string GetIP(HttpContext context)
        {
            var forwarded = context.Request.Headers["X-Forwarded-For"].ToString();
            // Only the left-most, trimmed entry of X-Forwarded-For is taken; without the header
            // the connection's remote address is used, or an empty string when that is null.
            return forwarded.IsNotNullOrWhiteSpace() ? forwarded.Split(',')[0].Trim() : context.Connection.RemoteIpAddress?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// 当前请求的浏览器标识
        /// </summary>
        public static string GetBrowseAgent()
        {
            return HttpContext?.Request.Headers["User-Agent"].ToString() ?? string.Empty;
        }

        /// <summary>
        /// 是否为企业微信浏览器
        /// </summary>
        public static bool IsMobileVue(HttpContext context)
        {
            // Matches wxwork anywhere in the user agent, ignoring case.
            return context.Request.Headers["User-Agent"].ToString().ContainsIgnoreCase("wxwork");
        }

        public static string GetWebRootPath()
        {
            return Config.WebRootPath;
        }

        /// <summary>
        /// 执行方法
        /// </summary>
        /// <param name="methodName">命名空间.类名.方法名</param>
        /// <param name="args">参数</param>
        public static (object result, Exception ex) ExecuteMethod(string methodName, object[] args)
        {
            try
            {
                // Splits at the last dot, so "A.B.C.Run" gives type A.B.C and method Run; a name
                // with no dot makes Substring throw, which the catch returns.
                var index = methodName.Trim().LastIndexOf('.');
                var typeName = methodName.Substring(0, index);
                // Searches every loaded assembly and takes the first that resolves the full type
                // name; if none does, type is null and the next line throws into the catch.
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(p => p.GetType(typeName)).FirstOrDefault(p => p != null);
                // Picks the first public method with that name and parameter count, so overloads
                // with equal counts are not told apart; null args counts as zero parameters.
                var method = type.GetMethods().First(p => p.Name == methodName.Substring(index + 1).Trim() && p.GetParameters().Length == (args ?? new object[0]).Length);
                // Instance methods need a public parameterless constructor, and a new object is
                // created on each call.
                var instance = method.IsStatic ? null : Activator.CreateInstance(type);
                return (method.Invoke(instance, args), null);
            }
            catch (Exception ex)
            {
                // Exceptions thrown inside the invoked method arrive wrapped in
                // TargetInvocationException; unwrapping hands callers the method's own exception.
                return (null, ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex);
            }
        }

        /// <summary>
        /// 生成验证码图片
        /// </summary>
        /// <param name="code">验证码</param>
        /// <param name="backgroundImagePath">背景图片，没有时为白色背景</param>
        public static MemoryStream GetValidateImg(out string code, string backgroundImagePath)
        {
            code = GetRandomString(4);
            // The background image is scaled to 80x30; without it a blank bitmap is used and
            // cleared to white below.
            using (var bitmap = File.Exists(backgroundImagePath) ? new Bitmap(Image.FromFile(backgroundImagePath), 80, 30) : new Bitmap(80, 30))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold))
            {
                if (!File.Exists(backgroundImagePath))
                {
                    graphics.Clear(Color.White);
                }
                for (int i = 0; i < 6; i++)
                {
                    graphics.DrawLine(Pens.LightGray, Random.Shared.Next(80), Random.Shared.Next(30), Random.Shared.Next(80), Random.Shared.Next(30));
                }
                for (int i = 0; i < code.Length; i++)
                {
                    // Characters sit 18 pixels apart starting at x = 4, so the fourth starts at x
                    // = 58, each with a random vertical offset of 0 to 4 pixels.
                    graphics.DrawString(code[i].ToString(), font, Brushes.DarkBlue, 4 + i * 18, Random.Shared.Next(0, 5));
                }
                // The returned stream is positioned at the end of the PNG data, so callers must
                // seek to 0 or use ToArray before reading, and they own its disposal.
                var stream = new MemoryStream();
                bitmap.Save(stream, ImageFormat.Png);
                return stream;
            }
        }

        private static readonly Random random = new Random();

        /// <summary>
        /// 随机整数，大于等于min小于max
        /// </summary>
        public static int GetRandomInt(int min, int max)
        {
            // Random is not thread-safe, so callers share one instance under a lock; max is
            // exclusive, so (1, 7) gives 1 to 6.
            lock (random)
            {
                return random.Next(min, max);
            }
        }
    }
}
