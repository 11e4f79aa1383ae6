/*
 * Issues timed tokens to registered third-party systems, identified by a code and checked by a key
 * that must equal the system's SystemIP. The three endpoints differ in lifetime, login type, and
 * what becomes the token's user id and unique id. One issues an iframe token for a given user; one
 * issues an API token consumed by the open API filter; one issues an organisation-refresh token
 * consumed by OrganizeController. Replies are hand-built JSON strings with success, msg, token and
 * expire fields.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using LorbeRia.Business;
using LorbeRia.Utility;
using System;

namespace LorbeRia.WebApi.Areas.LorbeRiaOpenApi.Controllers
{
    [Route("LorbeRiaOpenApi/[controller]")]
    [ApiController]
    public class TokenController : ControllerBase
    {
        /// <summary>
        /// 第三方系统嵌入iframe内网页调用的token
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetIframeToken")]
        public string GetIframeToken()
        {
            // The raw body is parsed as JSON; a body that does not yield a JSON object gets the
            // format error before any field is read.
            var json = Request.Body.GetString().ToJObject();
            if (json.IsEmptyJObject())
                return "{\"success\":false,\"msg\":\"参数不是有效的JSON格式\"}";
            var code = json.Value<string>("code");
            var key = json.Value<string>("key");
            var userId = json.Value<string>("userid");
            // userid must parse as a GUID; it becomes the token's user id, so the iframe login
            // acts as that user.
            if (code.IsNullOrWhiteSpace() || key.IsNullOrWhiteSpace() || !userId.IsGuid(out Guid uid))
                return "{\"success\":false,\"msg\":\"参数错误\"}";
            var systemModel = new FlowApiSystem().Get(code);
            if (systemModel == null)
                return "{\"success\":false,\"msg\":\"code标识错误\"}";
            if (!systemModel.SystemIP.Equals(key))
                return "{\"success\":false,\"msg\":\"key错误\"}";
            // Expiry is two hours from now: issued at 14:00, it is valid until 16:00, and the
            // reply shows it through ToShortDateTimeString.
            var expire = DateExtensions.Now.AddHours(2);
            // Login type 6 with the code as unique id; ApiValidateAttribute lets such logins
            // through without menu checks and passes the code on as a systemcode header.
            var token = WebApiToken.GetToken(uid, code, expire, 6);
            return "{\"success\":true,\"msg\":\"\",\"token\":\"" + token + "\", \"expire\":\"" + expire.ToShortDateTimeString() + "\"}";
        }

        /// <summary>
        /// 第三方系统调用的token
        /// </summary>
        /// <returns></returns>
        [HttpPost("Get")]
        public string Get()
        {
            var json = Request.Body.GetString().ToJObject();
            if (json.IsEmptyJObject())
                return "{\"success\":false,\"msg\":\"参数不是有效的JSON格式\"}";
            var code = json.Value<string>("code");
            var key = json.Value<string>("key");
            if (code.IsNullOrWhiteSpace() || key.IsNullOrWhiteSpace())
                return "{\"success\":false,\"msg\":\"参数错误\"}";
            var systemModel = new FlowApiSystem().Get(code);
            if (systemModel == null)
                return "{\"success\":false,\"msg\":\"code标识错误\"}";
            if (!systemModel.SystemIP.Equals(key))
                return "{\"success\":false,\"msg\":\"key错误\"}";
            var expire = DateExtensions.Now.AddHours(2);
            // Empty user id, unique id "code|key" and login type 7; OpenApiValidateAttribute
            // splits this back on the bar and compares the second part with SystemIP.
            var token = WebApiToken.GetToken(Guid.Empty, code + "|" + key, expire, 7);
            return "{\"success\":true,\"msg\":\"\",\"token\":\"" + token + "\", \"expire\":\"" + expire.ToShortDateTimeString() + "\"}";
        }
        /// <summary>
        /// 获取刷新组织机构的token
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetRefreshOrgToken")]
        public string GetRefreshOrgToken()
        {
            // A fresh random GUID serves as user id, so the token names no existing user; code and
            // key come from the query string rather than a body.
            var userId = GuidExtensions.NewGuid();
            var code = Request.Querys("code");
            var systemModel = new FlowApiSystem().Get(code);
            if (systemModel == null)
                return "{\"success\":false,\"msg\":\"code标识错误\"}";
            if (!systemModel.SystemIP.Equals(Request.Querys("key")))
                return "{\"success\":false,\"msg\":\"key错误\"}";
            var expire = DateExtensions.Now.AddHours(1);
            // Login type -1, unique id equal to the code, and a one-hour life;
            // OrganizeController.ValidateToken checks only the expiry and that the unique id
            // equals the code query value.
            var token = WebApiToken.GetToken(userId, code, expire, -1);
            return "{\"success\":true,\"msg\":\"\",\"token\":\"" + token + "\", \"expire\":\"" + expire.ToShortDateTimeString() + "\"}";
        }
    }
}
