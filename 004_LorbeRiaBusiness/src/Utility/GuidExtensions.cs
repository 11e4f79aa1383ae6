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

        /// <summary>
        /// 小写，带连字符
        /// </summary>
        public static string ToLowerString(this Guid guid)
        {
            return guid.ToString("D").ToLower();
        }

        /// <summary>
        /// 小写，不带连字符
        /// </summary>
        public static string ToLowerNString(this Guid guid)
        {
            return guid.ToString("N").ToLower();
        }
    }
}
