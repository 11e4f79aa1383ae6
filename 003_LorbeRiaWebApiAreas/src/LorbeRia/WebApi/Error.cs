/*
 * Turns an unhandled exception, read from the request's IExceptionHandlerFeature, into a
 * Business.Log.Add call and a JSON response body carrying code 500. The development handler puts
 * the full exception text in the body, while the production handler sends an empty message.
 */
using System.Threading.Tasks;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Diagnostics;

namespace LorbeRia.WebApi
{
    public class Error
    {
        /// <summary>
        /// 错误处理,开发时
        /// </summary>
        public static Task DevelopmentErrorHandle(HttpContext context)
        {
            var exceptionObject = context.Features.Get<IExceptionHandlerFeature>();
            var ex = exceptionObject?.Error;

            // When the feature is absent or holds no error, a placeholder exception stands in so
            // that logging and ToString still get an object.
            if (ex == null)
            {
                ex = new System.Exception("Unknown exception");
            }
            Business.Log.Add(ex, "");

            var msg = ex.ToString();

            return context.Response.WriteAsync(LorbeRiaCommon.Tools.GetReturnJsonString((int)System.Net.HttpStatusCode.InternalServerError, msg));
        }

        /// <summary>
        /// 错误处理，生产时
        /// </summary>
        public static Task ProductionErrorHandle(HttpContext context)
        {
            var exceptionObject = context.Features.Get<IExceptionHandlerFeature>();
            var ex = exceptionObject?.Error;

            if (ex == null)
            {
                ex = new System.Exception("Unknown exception");
            }

            Business.Log.Add(ex, "");

            // The empty message keeps exception details out of the production response.
            return context.Response.WriteAsync(LorbeRiaCommon.Tools.GetReturnJsonString((int)System.Net.HttpStatusCode.InternalServerError, ""));
        }
    }
}
