/*
 * Checks, for a login page and two admin pages, that the rendered layout references the RoadUI
 * script and jQuery from node_modules and that every script and stylesheet it links loads with 200
 * OK.
 */
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// The layouts: pages get their scripts and styles (npm libraries and the RoadUI kit) through them.
    /// </summary>
    [Collection("app")]
    public class FrontEndTests
    {
        private readonly AppFactory app;

        public FrontEndTests(AppFactory app)
        {
            this.app = app;
        }

        [Fact]
        public void PagesLoadEveryScriptAndStyleOfTheLayout()
        {
            var admin = app.LoggedIn("admin");
            foreach (var url in new[] { "/Home/Login", "/LorbeRiaCore/Log/Index", "/LorbeRiaCore/OnlineUser/Index" })
            {
                var page = admin.GetStringAsync(url).Result;
                // Only double-quoted src or href attributes placed right after the tag name are
                // captured, so group 1 of each match is a file URL such as /roadui/roadui.js.
                var files = Regex.Matches(page, "<(?:script src|link href)=\"([^\"]+)\"").Select(p => p.Groups[1].Value).ToList();
                Assert.Contains("/roadui/roadui.js", files);
                Assert.Contains("/lib/node_modules/jquery/dist/jquery.min.js", files);
                Assert.All(files, file => Assert.Equal(HttpStatusCode.OK, admin.GetAsync(file).Result.StatusCode));
            }
        }
    }
}
