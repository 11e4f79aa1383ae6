/*
 * Formats DateTime and nullable DateTime values as fixed-pattern strings and offers Now and a
 * far-future MaxValue that stands for no limit; the nullable overloads give an empty string for
 * null.
 */
using System;

namespace LorbeRia.Utility
{
    /// <summary>
    /// 日期时间扩展
    /// </summary>
    public static class DateExtensions
    {
        /// <summary>
        /// Local time, not UTC.
        /// </summary>
        public static DateTime Now => DateTime.Now;

        /// <summary>
        /// yyyy-MM-dd HH:mm
        /// </summary>
        public static string ToShortDateTimeString(this DateTime dateTime)
        {
            // HH is the 24-hour clock, so 2 pm prints as 14; seconds are dropped, not rounded.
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
            // fff writes milliseconds as three digits, padded with zeros.
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss.fff");
        }

        /// <summary>
        /// 最大时间（不限），精确到秒
        /// </summary>
        public static DateTime MaxValue => new DateTime(9999, 12, 31, 23, 59, 59);

        /// <summary>
        /// yyyy-MM-dd HH:mm:ss，为空时返回空字符串
        /// </summary>
        public static string ToDateTimeString(this DateTime? dateTime)
        {
            // Null gives an empty string rather than a formatted default(DateTime).
            return dateTime.HasValue ? dateTime.Value.ToDateTimeString() : string.Empty;
        }

        public static string ToShortDateTimeString(this DateTime? dateTime)
        {
            return dateTime.HasValue ? dateTime.Value.ToShortDateTimeString() : string.Empty;
        }
    }
}
