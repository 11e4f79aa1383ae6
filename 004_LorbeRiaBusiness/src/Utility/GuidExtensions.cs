/*
 * Small helpers that create Guids, test them against Guid.Empty and format them as strings or a
 * non-negative int.
 */
using System;

namespace LorbeRia.Utility
{
    /// <summary>
    /// Guid扩展
    /// </summary>
    public static class GuidExtensions
    {
        public static Guid NewGuid()
        {
            return Guid.NewGuid();
        }

        public static bool IsEmptyGuid(this Guid guid)
        {
            return guid == Guid.Empty;
        }

        public static bool IsNotEmptyGuid(this Guid guid)
        {
            return guid != Guid.Empty;
        }

        public static string ToLowerString(this Guid guid)
        {
            // The default format already uses lowercase hex digits.
            return guid.ToString().ToLower();
        }

        /// <summary>
        /// 由Guid得到的正整数（用于需要整数ID的外部系统）
        /// </summary>
        public static int ToInt(this Guid guid)
        {
            // Reads the first four bytes of ToByteArray as an int and clears the sign bit, so the
            // result is 0 to int.MaxValue; different Guids can give the same number.
            return BitConverter.ToInt32(guid.ToByteArray(), 0) & int.MaxValue;
        }

        /// <summary>
        /// 小写，不带连字符
        /// </summary>
        public static string ToLowerNString(this Guid guid)
        {
            return guid.ToString("N").ToLower();
        }

        public static string ToUpperString(this Guid guid)
        {
            return guid.ToString().ToUpper();
        }
    }
}
