/*
 * Sends SMS text by posting a form with mobile and content to the configured ShortMessageUrl. The
 * JSON reply's code field decides success: "1" for success, otherwise a failure message.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 手机短信：以表单(mobile, content)POST到短信接口（配置ShortMessageUrl），接口返回{"code":0}为成功
    /// </summary>
    public class ShortMessage
    {
        /// <summary>
        /// One client with a 10-second timeout is shared by all sends, instead of creating one per
        /// call.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        /// <summary>
        /// 发送短信，返回"1"或错误信息
        /// </summary>
        public string Send(string mobile, string contents)
        {
            try
            {
                var form = new FormUrlEncodedContent(new Dictionary<string, string> { { "mobile", mobile }, { "content", contents } });
                // The send blocks on Result. Failures therefore arrive wrapped in
                // AggregateException, which is why the catch reports the inner exception's
                // message. A missing code counts as failure, and msg is then appended, possibly
                // empty.
                var reply = httpClient.PostAsync(Config.ShortMessageUrl, form).Result.Content.ReadAsStringAsync().Result.ToJObject();
                return reply.Value<int?>("code") == 0 ? "1" : "短信发送失败：" + reply.Value<string>("msg");
            }
            catch (Exception ex)
            {
                return "短信发送失败：" + (ex.InnerException ?? ex).Message;
            }
        }
    }
}
