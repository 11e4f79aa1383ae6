/*
 * Builds the enterprise WeChat web authorization link, which returns the user to the page
 * currently being requested.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.Extensions;
using LorbeRia.Utility;

namespace LorbeRia.Business.EnterpriseWeChat
{
    /// <summary>
    /// 企业微信登录
    /// </summary>
    public static class Login
    {
        /// <summary>
        /// 企业微信网页授权地址，授权后回到当前地址
        /// </summary>
        public static string GetEnterpriseWeChatAuthorizeUrl(HttpContext context)
        {
            // The full current URL is escaped so that its own query string survives inside
            // redirect_uri. The #wechat_redirect fragment is placed last.
            return Config.EnterpriseWeChatAuthorizeUrl + "?appid=" + Config.EnterpriseWeChatCorpId + "&redirect_uri=" + Uri.EscapeDataString(context.Request.GetDisplayUrl())
                + "&response_type=code&scope=snsapi_base&state=lorberia#wechat_redirect";
        }
    }
}
