using System;

namespace LorbeRia.Utility
{
    /// <summary>
    /// 日期时间扩展
    /// </summary>
    public static class DateExtensions
    {
        public static DateTime Now => DateTime.Now;

        /// <summary>
        /// yyyy-MM-dd HH:mm
        /// </summary>
        public static string ToShortDateTimeString(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm");
        }

        /// <summary>
        /// yyyy-MM-dd HH:mm:ss
        /// </summary>
        public static string ToDateTimeString(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// yyyy-MM-dd HH:mm:ss.fff
        /// </summary>
        public static string ToLongDateTimeString(this DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        /// <summary>
        /// 表示"无期限"的日期
        /// </summary>
        public static DateTime MaxValue => new DateTime(9999, 12, 31, 23, 59, 59);
    }
}
