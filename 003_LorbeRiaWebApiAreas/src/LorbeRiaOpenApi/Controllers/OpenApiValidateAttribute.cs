/*
 * Admits open API calls only when the engine-centre switch is on and the token in the JSON body
 * resolves to a registered flow API system whose SystemIP matches the token. The body is buffered
 * and rewound, so the action can still read it after the filter. On success, the system's id and
 * code are added as request headers; otherwise context.Result is set to a JSON failure.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Model;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using System;
using System.IO;
using System.Text;

namespace LorbeRia.WebApi.Areas.LorbeRiaOpenApi.Controllers
{
    public class OpenApiValidateAttribute : Attribute, IActionFilter
    {
        public void OnActionExecuted(ActionExecutedContext context) { }

        public void OnActionExecuting(ActionExecutingContext context)
        {
            if (!Valid)
                return;
            if (!Config.EngineCenter_IsUse)
            {
                context.Result = new ContentResult() { Content = LorbeRiaCommon.Tools.GetReturnJsonString1(false, "API未启用", null, null) };
                return;
            }
            context.HttpContext.Request.EnableBuffering();
            // Blocks on the async read; Position is reset to 0 afterwards so the action sees the
            // whole body again.
            var oStr = new StreamReader(context.HttpContext.Request.Body, Encoding.UTF8).ReadToEndAsync().Result;
            var oJObject = oStr.ToJObject();
            context.HttpContext.Request.Body.Position = 0;
            var token = oJObject.ContainsKey("token") ? oJObject.Value<string>("token") : string.Empty;
            var (_, _, uniqueId, _) = Current.GetLoginInfo(context.HttpContext.Request, token);
            // Tokens from TokenController.Get carry "code|key" as unique id: "sys1|k1" splits into
            // system code sys1 and IP k1, and a value without a bar leaves the IP empty, which
            // never equals a non-empty SystemIP.
            var uniqueIdSplits = uniqueId.Split('|');
            var systemCode = uniqueIdSplits.Length > 0 ? uniqueIdSplits[0] : string.Empty;
            var ip = uniqueIdSplits.Length > 1 ? uniqueIdSplits[1] : string.Empty;
            var systemModel = new LorbeRia.Business.FlowApiSystem().Get(systemCode);
            if (systemModel == null || systemModel.SystemIP.IsNullOrWhiteSpace() || !systemModel.SystemIP.Equals(ip))
            {
                context.Result = new ContentResult() { Content = LorbeRiaCommon.Tools.GetReturnJsonString1(false, "Token验证错误", null, null) };
                return;
            }
            context.HttpContext.Request.Headers.Add("systemid", systemModel.Id.ToString());
            context.HttpContext.Request.Headers.Add("systemcode", systemModel.SystemCode);
        }
        public bool Valid { get; set; } = true;
    }
}
