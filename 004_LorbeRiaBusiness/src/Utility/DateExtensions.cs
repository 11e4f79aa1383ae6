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
        /// yyyy-MM-dd HH:mm:ss，为空时返回空字符串
        /// </summary>
        public static string ToDateTimeString(this DateTime? dateTime)
        {
            return dateTime.HasValue ? dateTime.Value.ToDateTimeString() : string.Empty;
        }
    }
}
