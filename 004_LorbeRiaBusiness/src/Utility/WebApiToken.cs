/*
 * Packs user ID, expiry ticks, login type and unique ID into one pipe-separated string encrypted
 * with DESEncrypt, and unpacks it through DESDecrypt.
 */
using System;

namespace LorbeRia.Utility
{
    /// <summary>
    /// 登录令牌：用户ID、到期时间、唯一标识和登录类型加密后的字符串
    /// </summary>
    public static class WebApiToken
    {
        /// <summary>
        /// 生成令牌
        /// </summary>
        /// <param name="loginType">0普通登录 6第三方系统嵌入iframe 7第三方系统调用</param>
        public static string GetToken(Guid userId, string uniqueId, DateTime expire, int loginType)
        {
            return (userId.ToString() + "|" + expire.Ticks.ToString() + "|" + loginType.ToString() + "|" + uniqueId).DESEncrypt();
        }

        /// <summary>
        /// 读取令牌，无效时用户ID为空
        /// </summary>
        public static (Guid userId, DateTime expire, string uniqueId, int loginType) ReadToken(string token)
        {
            // A limit of 4 keeps any pipes inside uniqueId in the last part; a token that fails to
            // decrypt yields one empty part and so the invalid tuple with login type -1.
            var splits = (token ?? string.Empty).DESDecrypt().Split('|', 4);
            if (splits.Length < 4 || !long.TryParse(splits[1], out long ticks))
            {
                return (Guid.Empty, DateTime.MinValue, string.Empty, -1);
            }
            // Expiry is not checked here; a malformed ID part becomes Guid.Empty and a malformed
            // login type becomes -1.
            return (splits[0].ToGuid(), new DateTime(ticks), splits[3], splits[2].ToInt(-1));
        }
    }
}
