/*
 * Turns a request's login token into the current user's identity. GetLoginInfo takes the token
 * from its argument, then from the request header, then from the cookie, and decodes it with
 * WebApiToken.ReadToken. It clears the user ID once the expiry has passed and stamps the
 * online-user record with the current time and path. GetUserId, GetUser and GetUserName all go
 * through GetLoginInfo, so each of them also updates that record. GetPartTimeId reads a separate
 * query value and does not touch the token.
 */
using System;
using Microsoft.AspNetCore.Http;
using LorbeRia.Utility;

namespace LorbeRia.WebApi.LorbeRiaCommon
{
    /// <summary>
    /// 当前登录信息
    /// </summary>
    public class Current
    {
        /// <summary>
        /// 登录令牌的cookie名和请求头名
        /// </summary>
        public const string TokenName = "lorberia_token";

        /// <summary>
        /// 读取登录信息，令牌过期时用户ID为空；有效时记下在线人员的最后操作时间和地址
        /// </summary>
        /// <param name="token">令牌，为空时从请求头或cookie中读取</param>
        public static (Guid userId, DateTime logoutTime, string uniqueId, int loginType) GetLoginInfo(HttpRequest request, string token = "")
        {
            if (token.IsNullOrWhiteSpace())
            {
                token = request.Headers[TokenName].ToString();
            }
            if (token.IsNullOrWhiteSpace())
            {
                token = request.Cookies[TokenName];
            }
            var (userId, expire, uniqueId, loginType) = WebApiToken.ReadToken(token);
            // Only the user ID is cleared here; the expiry is still returned as it was read from
            // the token.
            if (expire < DateExtensions.Now)
            {
                userId = Guid.Empty;
            }
            // The online record is looked up only for a live user ID, by user and login type; when
            // there is no record, nothing is updated.
            var onlineUser = userId.IsEmptyGuid() ? null : Business.OnlineUser.GetUser(userId, loginType);
            if (onlineUser != null)
            {
                onlineUser.LastTime = DateExtensions.Now;
                onlineUser.LastUrl = request.Path + request.QueryString;
            }
            return (userId, expire, uniqueId, loginType);
        }

        public static Guid GetUserId(HttpRequest request)
        {
            return GetLoginInfo(request).userId;
        }

        /// <summary>
        /// 当前登录人员，未登录时为空
        /// </summary>
        public static Model.User GetUser(HttpRequest request)
        {
            return new Business.User().Get(GetUserId(request));
        }

        public static string GetUserName(HttpRequest request)
        {
            return new Business.User().GetName(GetUserId(request));
        }

        /// <summary>
        /// 请求中所选的兼职岗位（参数parttimeid，人员组织关系ID），没有时为null
        /// </summary>
        public static Guid? GetPartTimeId(HttpRequest request)
        {
            var partTimeId = request.Querys("parttimeid");
            // Any value that is missing or does not parse as a GUID gives null.
            return partTimeId.IsGuid(out var id) ? id : (Guid?)null;
        }
    }
}
