/*
 * Runs as an action filter before actions marked [WebValidate]. It reads the login user from the
 * request, and when the id is an empty Guid it sets a text/html message as the result, so the
 * action never runs.
 */
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Localization;
using LorbeRia.Utility;
using System;

namespace LorbeRia.WebApi.Areas.LorbeRiaWeb.Controllers
{
    /// <summary>
    /// Controller中所有Action自动验证登录和权限
    /// </summary>
    public class WebValidateAttribute : Attribute, IActionFilter
    {
        public void OnActionExecuted(ActionExecutedContext context)
        {
        }

        public void OnActionExecuting(ActionExecutingContext context)
        {
            // Valid=false opts an action out of the login check.
            if (!Valid)
            {
                return;
            }

            var userId = Current.GetLoginInfo(context.HttpContext.Request).Item1;
            if (userId.IsEmptyGuid())
            {
                var lang = context.HttpContext.GetCurrentLanguage();
                // With no language or no LangConf, config stays null and the built-in message
                // below is used.
                var config = lang.IsNullOrWhiteSpace() || Config.LangConf == null ? null : Config.LangConf.GetSection(lang).GetSection("validAttribute");
                var content = config == null ? "您的登录状态已失效，请重新登录再查看文件！" : config.GetSection("files_logout").Value;
                // Setting Result short-circuits the pipeline, so the action body does not execute.
                context.Result = new Microsoft.AspNetCore.Mvc.ContentResult() { Content = content, ContentType = "text/html;charset=utf-8" };
                return;
            }
        }

        public bool Valid { get; set; } = true;
    }
}
