/*
 * Keeps online sessions in a process-wide ConcurrentDictionary keyed by "userId_loginType". A user
 * can therefore be online once per login type, and the data lives only in this process. AddUser
 * overwrites any earlier session for the key. MarkUserLogout flags the stored object in place
 * rather than removing it, and RemoveUser drops the entry.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Microsoft.Extensions.Localization;

namespace LorbeRia.Business
{
    /// <summary>
    /// 在线人员，保存在内存中，按人员ID和登录类型区分
    /// </summary>
    public static class OnlineUser
    {
        private static readonly ConcurrentDictionary<string, Model.OnlineUser> users = new ConcurrentDictionary<string, Model.OnlineUser>();

        private static string Key(Guid userId, int loginType)
        {
            // For login type 1 the key is the Guid in default hyphenated form followed by "_1".
            return userId.ToString() + "_" + loginType.ToString();
        }

        public static Model.OnlineUser GetUser(Guid userId, int loginType)
        {
            return users.TryGetValue(Key(userId, loginType), out var user) ? user : null;
        }

        /// <summary>
        /// 登记在线人员，同一人员同一登录类型只保留最新的一个
        /// </summary>
        public static void AddUser(Model.OnlineUser user)
        {
            // The indexer set replaces any earlier session with the same user and login type.
            users[Key(user.UserId, user.LoginType)] = user;
        }

        public static void RemoveUser(Guid userId, int loginType)
        {
            users.TryRemove(Key(userId, loginType), out _);
        }

        /// <summary>
        /// 标记为已退出，人员下次请求时被要求重新登录
        /// </summary>
        public static void MarkUserLogout(Guid userId, int loginType)
        {
            var user = GetUser(userId, loginType);
            if (user != null)
            {
                // Mutates the shared stored instance, so every holder of that object sees the
                // flag; the entry stays in the dictionary.
                user.IsLoginout = 1;
            }
        }

        public static IEnumerable<Model.OnlineUser> GetOnlineUsers()
        {
            // ConcurrentDictionary.Values returns a snapshot taken at call time, so later adds or
            // removes do not show in it.
            return users.Values;
        }

        /// <summary>
        /// 人员最后访问时间，不在线时为空
        /// </summary>
        public static DateTime? GetUserLastTime(Guid userId, int loginType)
        {
            // Null when the user has no session for that login type.
            return GetUser(userId, loginType)?.LastTime;
        }

        /// <summary>
        /// 登录方式名称
        /// </summary>
        public static string GetLoginTypeTitle(int loginType, IStringLocalizer localizer)
        {
            // Looks up the key "LoginType" plus the number; when the key is missing, the localizer
            // returns the key name itself.
            return localizer["LoginType" + loginType.ToString()].Value;
        }
    }
}
