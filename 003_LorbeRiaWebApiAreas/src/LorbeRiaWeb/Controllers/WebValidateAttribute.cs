/*
 * Action filter attribute that stops the action when no user is logged in. When Valid is true and
 * Current.GetLoginInfo returns an empty user id, it sets a text/html ContentResult, and the action
 * does not run. The message comes from Config.LangConf under
 * <language>:validAttribute:files_logout, with a built-in Chinese text when no language or
 * LangConf is available. Setting Valid = false, as ValidCode does, skips the check, and
 * OnActionExecuted does nothing.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using LorbeRia.Utility;
using Current = LorbeRia.WebApi.LorbeRiaCommon.Current;

namespace LorbeRia.WebApi.Areas.LorbeRiaWeb.Controllers
{
    /// <summary>
    /// 验证特性
    /// 默认验证页面访问的用户必须登录
    /// </summary>
    public class WebValidateAttribute : System.Attribute, IActionFilter
    {
        /// <summary>
        /// Defaults to true, so a bare [WebValidate] requires login.
        /// </summary>
        public bool Valid { get; set; } = true;
        public void OnActionExecuted(ActionExecutedContext context)
        {
        }

        public void OnActionExecuting(ActionExecutingContext context)
        {
            if (!Valid)
            {
                return;
            }
            var userId = Current.GetLoginInfo(context.HttpContext.Request).userId;
            if (userId.IsEmptyGuid())
            {
                string lang = Tools.GetCurrentLanguage(context.HttpContext);
                // langConf stays null when the request has no language or LangConf is not loaded,
                // which selects the built-in message below.
                var langConf = (!lang.IsNullOrWhiteSpace() && Config.LangConf != null) ? Config.LangConf.GetSection(lang).GetSection("validAttribute") : null;

                var text = langConf == null ? "您的登录状态已失效，请重新登录再查看文件！" : langConf.GetSection("files_logout").Value;
                context.Result = new ContentResult()
                {
                    Content = text,
                    ContentType = "text/html;charset=utf-8"
                };
            }
        }
    }
}
