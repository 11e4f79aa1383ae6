/*
 * Open API endpoints that clear the data-layer caches for organisations, organisation users, users
 * and work groups, either together or by area. Each GET reads token and code from the query string
 * and acts only if ValidateToken accepts them. Each answers with a JSON success or failure string.
 * The expected tokens come from TokenController.GetRefreshOrgToken, whose unique id is the system
 * code, so that same code must be sent next to the token.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using LorbeRia.Data;
using LorbeRia.Utility;

namespace LorbeRia.WebApi.Areas.LorbeRiaOpenApi.Controllers
{
    [Route("LorbeRiaOpenApi/[controller]")]
    [ApiController]
    public class OrganizeController : ControllerBase
    {
        /// <summary>
        /// 清除组织机构相关所有缓存
        /// </summary>
        /// <returns></returns>
        [HttpGet("ClearAllOrganize")]
        public string ClearAllOrganize()
        {
            var token = Request.Querys("token");
            if (!ValidateToken(token, Request.Querys("code")))
                return LorbeRiaCommon.Tools.GetReturnJsonString1(false, "token验证错误", null, null);
            // ClearAllOrganize clears the union of the caches that the three narrower actions
            // clear.
            new LorbeRia.Data.Organize().ClearCache();
            new LorbeRia.Data.OrganizeUser().ClearCache();
            new User().ClearCache();
            new WorkGroup().ClearCache();
            return LorbeRiaCommon.Tools.GetReturnJsonString1(true, "OK", null, null);
        }

        /// <summary>
        /// 清除组织机构缓存
        /// </summary>
        /// <returns></returns>
        [HttpGet("ClearOrganize")]
        public string ClearOrganize()
        {
            var token = Request.Querys("token");
            if (!ValidateToken(token, Request.Querys("code")))
                return LorbeRiaCommon.Tools.GetReturnJsonString1(false, "token验证错误", null, null);
            new LorbeRia.Data.Organize().ClearCache();
            new LorbeRia.Data.OrganizeUser().ClearCache();
            return LorbeRiaCommon.Tools.GetReturnJsonString1(true, "OK", null, null);
        }

        /// <summary>
        /// 清除用户数据缓存
        /// </summary>
        /// <returns></returns>
        [HttpGet("ClearUser")]
        public string ClearUser()
        {
            var token = Request.Querys("token");
            if (!ValidateToken(token, Request.Querys("code")))
                return LorbeRiaCommon.Tools.GetReturnJsonString1(false, "token验证错误", null, null);
            new LorbeRia.Data.OrganizeUser().ClearCache();
            new LorbeRia.Data.User().ClearCache();
            return LorbeRiaCommon.Tools.GetReturnJsonString1(true, "OK", null, null);
        }

        /// <summary>
        /// 清除工作组缓存
        /// </summary>
        /// <returns></returns>
        [HttpGet("ClearWorkgroup")]
        public string ClearWorkgroup()
        {
            var token = Request.Querys("token");
            if (!ValidateToken(token, Request.Querys("code")))
                return LorbeRiaCommon.Tools.GetReturnJsonString1(false, "token验证错误", null, null);
            new LorbeRia.Data.WorkGroup().ClearCache();
            return LorbeRiaCommon.Tools.GetReturnJsonString1(true, "OK", null, null);
        }

        /// <summary>
        /// 验证token合法性
        /// </summary>
        /// <param name="token"></param>
        /// <param name="code">token中应包含的code</param>
        /// <returns></returns>
        private bool ValidateToken(string token, string code)
        {
            // Reads the expiry and unique id from the token and fails if the expiry is earlier
            // than now or the unique id differs from code. For example, a token issued at 09:00 by
            // GetRefreshOrgToken expires at 10:00, so a call at 10:01 is refused. The comparison
            // is case-sensitive, and the user id and login type are not looked at, so any token
            // with a matching unique id and a live expiry passes.
            if (token.IsNullOrWhiteSpace())
                return false;
            var (_, expire, uniqueId, _) = WebApiToken.ReadToken(token);
            if (expire < DateExtensions.Now || !uniqueId.Equals(code))
                return false;
            return true;
        }
    }
}
