/*
 * Starts the web host. It registers the custom string localizer factory, localization, MVC
 * controllers with views, and an HTML encoder that allows every Unicode range. It then loads
 * settings into the static Config and Tools helpers, installs an environment-specific exception
 * handler, and maps the area route ahead of the default route.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.WebEncoders;
using LorbeRia.WebApi.LorbeRiaCommon;

namespace LorbeRia.WebApi
{
    /// <summary>
    /// 程序启动
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Services.AddHttpContextAccessor();
            // Registered before AddLocalization, which only adds its own factory when none is
            // registered yet, so this custom factory is the one used.
            builder.Services.AddSingleton<IStringLocalizerFactory, LangStringLocalizerFactory>();
            builder.Services.AddLocalization();
            builder.Services.AddControllersWithViews();
            // Allowing all Unicode ranges keeps non-Latin text, such as the Chinese strings used
            // in views, from being written as numeric character entities.
            builder.Services.Configure<WebEncoderOptions>(options => options.TextEncoderSettings = new System.Text.Encodings.Web.TextEncoderSettings(System.Text.Unicode.UnicodeRanges.All));

            var app = builder.Build();
            // Configuration paths and the HTTP context accessor are handed to the static helpers
            // once, before app.Run starts serving requests.
            LorbeRia.Utility.Config.Load(app.Configuration, app.Environment.ContentRootPath, app.Environment.WebRootPath);
            LorbeRia.Utility.Tools.Configure(app.Services.GetRequiredService<IHttpContextAccessor>());
            // Development and production use different error handlers; both come from the Error
            // class.
            if (app.Environment.IsDevelopment())
            {
                app.UseExceptionHandler(error => error.Run(Error.DevelopmentErrorHandle));
            }
            else
            {
                app.UseExceptionHandler(error => error.Run(Error.ProductionErrorHandle));
            }
            app.UseStaticFiles();
            app.UseRouting();
            // The area route is mapped first, and {area:exists} only matches registered areas such
            // as LorbeRiaCore; other URLs fall through to the default Home route.
            app.MapControllerRoute("areas", "{area:exists}/{controller}/{action=Index}/{id?}");
            app.MapControllerRoute("default", "{controller=Home}/{action=Index}/{id?}");
            app.Run();
        }
    }
}
