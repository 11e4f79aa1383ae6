/*
 * Sends a plain-text application message to users through the enterprise WeChat API in two
 * blocking HTTP steps. It first fetches an access token with the corp id and secret, then posts
 * the message with that token. Failures are returned as text rather than thrown, and success is
 * the string "1".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;

namespace LorbeRia.Business.EnterpriseWeChat
{
    /// <summary>
    /// 企业微信应用消息（接口地址为配置EnterpriseWeChatApiUrl）
    /// </summary>
    public class Message
    {
        /// <summary>
        /// Shared by all instances with a 10-second timeout. A timeout surfaces as an exception and
        /// is caught below.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// 以文本消息发给人员（企业微信帐号为人员帐号），返回"1"或错误信息
        /// </summary>
        public string SendText(List<Model.User> users, string contents)
        {
            try
            {
                var token = httpClient.GetStringAsync(Config.EnterpriseWeChatApiUrl + "/gettoken?corpid=" + Uri.EscapeDataString(Config.EnterpriseWeChatCorpId ?? string.Empty)
                    + "&corpsecret=" + Uri.EscapeDataString(Config.EnterpriseWeChatSecret ?? string.Empty)).Result.ToJObject();
                // A missing errcode reads as null, which is not 0, so a token reply without
                // errcode is treated as a failure.
                if (token.Value<int?>("errcode") != 0)
                {
                    return "企业微信发送失败：" + token.Value<string>("errmsg");
                }
                // Recipients are the users' Account values joined with '|'; for example, accounts
                // a and b give "a|b".
                var message = new JObject
                {
                    { "touser", string.Join("|", users.Select(p => p.Account)) },
                    { "msgtype", "text" },
                    { "agentid", Config.EnterpriseWeChatAgentId },
                    { "text", new JObject { { "content", contents } } }
                };
                var reply = httpClient.PostAsync(Config.EnterpriseWeChatApiUrl + "/message/send?access_token=" + token.Value<string>("access_token"),
                    new StringContent(message.ToString(), Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result.ToJObject();
                return reply.Value<int?>("errcode") == 0 ? "1" : "企业微信发送失败：" + reply.Value<string>("errmsg");
            }
            catch (Exception ex)
            {
                // Calls blocked on .Result wrap failures in an AggregateException, so the inner
                // exception's message is preferred when there is one.
                return "企业微信发送失败：" + (ex.InnerException ?? ex).Message;
            }
        }
    }
}
