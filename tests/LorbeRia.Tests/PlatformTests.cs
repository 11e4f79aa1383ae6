/*
 * Drives the running web app through HTTP clients from the shared AppFactory fixture, and checks
 * the JSON fields that come back. The areas covered are login, language choice, session takeover,
 * API grants, token issue and readback, the open-API and web filters, the log, online-user
 * clearing, error logging, home pages and the test endpoints. Several tests log in again as admin
 * or user, which can end sessions that other tests hold. The tests therefore rely on the shared
 * "app" collection, which xUnit runs one test at a time. Read turns a token back into (user id,
 * unique id, login type) through the app's own login parser.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Abstractions;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Routing;
using Newtonsoft.Json.Linq;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using LorbeRia.WebApi.Areas.LorbeRiaOpenApi.Controllers;
using LorbeRia.WebApi.Areas.LorbeRiaWeb.Controllers;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Login, filters, tokens, log, online users, errors and the test endpoints.
    /// </summary>
    [Collection("app")]
    public class PlatformTests
    {
        /// <summary>
        /// Shared fixture injected by the "app" collection. It supplies clients, logins and the
        /// seeded user ids, so database and session state carry over between tests.
        /// </summary>
        private readonly AppFactory app;

        public PlatformTests(AppFactory app)
        {
            this.app = app;
        }

        /// <summary>
        /// Empty form body for posts that need no fields. It is never modified, so the single
        /// static instance can be shared.
        /// </summary>
        private static readonly Dictionary<string, string> NoForm = new Dictionary<string, string>();

        [Fact]
        public void LoginIsAcceptedByPagesAndApi()
        {
            var client = app.NewClient();
            // Status 0 means refused here, both for a wrong password and for an empty user name.
            // Only the call with the fourth argument "1" reaches status 1.
            Assert.Equal(0, app.Login(client, "admin", "wrong").Value<int>("status"));
            Assert.Equal(0, app.Login(client, "", "111").Value<int>("status"));
            Assert.Equal(1, app.Login(client, "admin", "111", "1").Value<int>("status"));
            // One login cookie opens both the LorbeRiaCore page and the LorbeRiaApi endpoint.
            Assert.Contains("listtable", client.GetStringAsync("/LorbeRiaCore/Log/Index").Result);
            Assert.Equal(0, AppFactory.Post(client, "/LorbeRiaApi/Log/GetList", NoForm).Value<int>("code"));
        }

        [Fact]
        public void LanguageIsTheLangCookieElseChineseWhateverTheBrowserAsks()
        {
            var cookies = new System.Net.CookieContainer();
            var client = app.NewClient(cookies);
            app.Login(client, "admin", "111", "1");
            client.DefaultRequestHeaders.Add("Accept-Language", "en-US,en;q=0.9");
            // Without a lang cookie the Chinese message comes back, even though the browser asks
            // for English.
            Assert.Equal("任务ID错误", AppFactory.Get(client, "/LorbeRiaApi/FlowRun/GetSolicitOpinion?taskid=x").Value<string>("msg"));
            // Adding the lang cookie to the same container switches the same call to the English
            // message.
            cookies.Add(new Uri("http://localhost"), new System.Net.Cookie("lang", "en-US"));
            Assert.Equal("Task ID error!", AppFactory.Get(client, "/LorbeRiaApi/FlowRun/GetSolicitOpinion?taskid=x").Value<string>("msg"));
        }

        [Fact]
        public void SecondLoginAsksThenForceEndsTheFirstSession()
        {
            var first = app.LoggedIn("admin");
            var second = app.NewClient();
            // Without the fourth argument, a login for a user who already has a session returns
            // status 2 instead of logging in. The retry with "1" takes over the session.
            Assert.Equal(2, app.Login(second, "admin", "111").Value<int>("status"));
            Assert.Equal(1, app.Login(second, "admin", "111", "1").Value<int>("status"));
            // The first client's session is now ended, so its API call gets code 1002 while the
            // second client gets 0.
            Assert.Equal(1002, AppFactory.Post(first, "/LorbeRiaApi/Log/GetList").Value<int>("code"));
            Assert.Equal(0, AppFactory.Post(second, "/LorbeRiaApi/Log/GetList").Value<int>("code"));
            var uniqueId = LorbeRia.Business.OnlineUser.GetUser(Guid.Parse(AppFactory.AdminId), 0).UniqueId;
            var expired = new HttpRequestMessage(HttpMethod.Post, "/LorbeRiaApi/Log/GetList") { Content = new FormUrlEncodedContent(NoForm) };
            // The token is built with an expiry one minute in the past, using the live session's
            // unique id, so only its age is wrong.
            expired.Headers.Add("lorberia_token", LorbeRia.Utility.WebApiToken.GetToken(Guid.Parse(AppFactory.AdminId), uniqueId, DateTime.Now.AddMinutes(-1), 0));
            var renewed = JObject.Parse(app.NewClient().SendAsync(expired).Result.Content.ReadAsStringAsync().Result);
            Assert.Equal(1001, renewed.Value<int>("code"));
            // An expired but otherwise valid token is answered with code 1001. The msg field holds
            // a new token that Read parses back to the admin id.
            Assert.Equal(AppFactory.AdminId, Read(renewed.Value<string>("msg")).Item1.ToString());
        }

        [Fact]
        public void ApiValidateChecksLoginMenuGrantAndButtonGrant()
        {
            // Codes are 401 with no login, and 403 for a logged-in user without the menu grant.
            // The test GetList endpoint is open to that same user.
            Assert.Equal(401, AppFactory.Post(app.NewClient(), "/LorbeRiaApi/Log/GetList").Value<int>("code"));
            var user = app.LoggedIn("user");
            Assert.Equal(403, AppFactory.Post(user, "/LorbeRiaApi/Log/GetList").Value<int>("code"));
            Assert.Equal(0, AppFactory.Post(user, "/LorbeRiaApi/Test/GetList").Value<int>("code"));
            var filter = new ApiValidateAttribute();
            // Button URLs are checked per user: admin holds the grant on RemoveData and the plain
            // user does not.
            Assert.True(filter.CheckButtonUrl("/ProgramDesign/RemoveData", AppFactory.AdminId, 0));
            Assert.False(filter.CheckButtonUrl("/ProgramDesign/RemoveData", AppFactory.UserId, 0));
            // Login type 7 does not pass the menu check for admin, even on a log page.
            Assert.False(filter.CheckUrl("/system/log/index", AppFactory.AdminId, 7));
        }

        [Fact]
        public void TokensAreIssuedAndReadBack()
        {
            var client = app.NewClient();
            // Posts a raw JSON body, since the open-API token endpoints read JSON rather than form
            // fields.
            JObject PostJson(string url, string body) => JObject.Parse(client.PostAsync(url, new StringContent(body, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);
            Assert.Equal("参数不是有效的JSON格式", PostJson("/LorbeRiaOpenApi/Token/Get", "x")["msg"]);
            Assert.Equal("key错误", PostJson("/LorbeRiaOpenApi/Token/Get", "{\"code\":\"demo\",\"key\":\"bad\"}")["msg"]);
            // An iframe token issued for a user id works as a lorberia_token header on the
            // ordinary API.
            var iframe = PostJson("/LorbeRiaOpenApi/Token/GetIframeToken", "{\"code\":\"demo\",\"key\":\"demo-key\",\"userid\":\"" + AppFactory.AdminId + "\"}");
            var request = new HttpRequestMessage(HttpMethod.Post, "/LorbeRiaApi/Log/GetList") { Content = new FormUrlEncodedContent(NoForm) };
            request.Headers.Add("lorberia_token", iframe.Value<string>("token"));
            Assert.Equal(0, JObject.Parse(client.SendAsync(request).Result.Content.ReadAsStringAsync().Result).Value<int>("code"));
            var system = PostJson("/LorbeRiaOpenApi/Token/Get", "{\"code\":\"demo\",\"key\":\"demo-key\"}").Value<string>("token");
            // A token got with only code and key carries an empty user id, "code|key" as unique
            // id, and login type 7.
            Assert.Equal((Guid.Empty, "demo|demo-key", 7), Read(system));
            // The refresh-org token endpoint takes code and key from the query string and checks
            // the key the same way.
            Assert.Equal("key错误", AppFactory.Get(client, "/LorbeRiaOpenApi/Token/GetRefreshOrgToken?code=demo").Value<string>("msg"));
            var refresh = AppFactory.Get(client, "/LorbeRiaOpenApi/Token/GetRefreshOrgToken?code=demo&key=demo-key").Value<string>("token");
            Assert.Equal("demo", Read(refresh).Item2);
        }

        private static (Guid, string, int) Read(string token)
        {
            // GetLoginInfo returns four values; the second is not needed here. The request is a
            // blank context, so the token string alone drives the result.
            var (userId, _, uniqueId, loginType) = LorbeRia.WebApi.LorbeRiaCommon.Current.GetLoginInfo(new DefaultHttpContext().Request, token);
            return (userId, uniqueId, loginType);
        }

        [Fact]
        public void OpenApiValidateAcceptsOnlyASystemToken()
        {
            // Builds directly the same shape of token that Token/Get issues: empty user,
            // "code|key", type 7.
            var token = LorbeRia.Utility.WebApiToken.GetToken(Guid.Empty, "demo|demo-key", DateTime.Now.AddHours(1), 7);
            var context = FilterContext("{\"token\":\"" + token + "\"}");
            // On success the filter leaves Result null and copies the code part of the unique id
            // into the systemcode request header.
            new OpenApiValidateAttribute().OnActionExecuting(context);
            Assert.Null(context.Result);
            Assert.Equal("demo", context.HttpContext.Request.Headers["systemcode"]);
            // Same token shape with a wrong key is refused with a ContentResult.
            var refused = FilterContext("{\"token\":\"" + LorbeRia.Utility.WebApiToken.GetToken(Guid.Empty, "demo|bad", DateTime.Now.AddHours(1), 7) + "\"}");
            new OpenApiValidateAttribute().OnActionExecuting(refused);
            Assert.Contains("Token验证错误", ((ContentResult)refused.Result).Content);
            // An empty body and no login cookie make the web filter answer that the login has
            // expired.
            var web = FilterContext("");
            new WebValidateAttribute().OnActionExecuting(web);
            Assert.Contains("登录状态已失效", ((ContentResult)web.Result).Content);
        }

        private static ActionExecutingContext FilterContext(string body)
        {
            var http = new DefaultHttpContext();
            // The filters read the token from the request body, so the JSON is placed in a memory
            // stream there.
            http.Request.Body = new System.IO.MemoryStream(Encoding.UTF8.GetBytes(body));
            // Bare context with no route values, filters, arguments or controller, so only the
            // body and headers matter.
            return new ActionExecutingContext(new ActionContext(http, new RouteData(), new ActionDescriptor()), new List<IFilterMetadata>(), new Dictionary<string, object>(), null);
        }

        [Fact]
        public void LogListGetAndPages()
        {
            var admin = app.LoggedIn("admin");
            // Filtering by the login title with size 1 returns the newest matching row, whose Id
            // feeds the checks below.
            var list = AppFactory.Post(admin, "/LorbeRiaApi/Log/GetList", new Dictionary<string, string> { { "title", "用户登录" }, { "size", "1" } });
            var id = list["rows"][0].Value<string>("Id");
            Assert.StartsWith("用户登录", AppFactory.Get(admin, "/LorbeRiaApi/Log/Get?id=" + id).Value<string>("Title"));
            Assert.Equal("id错误!", AppFactory.Get(admin, "/LorbeRiaApi/Log/Get?id=x").Value<string>("msg"));
            // A malformed id and an unknown Guid produce different messages.
            Assert.Equal("未找到该条日志数据!", AppFactory.Get(admin, "/LorbeRiaApi/Log/Get?id=" + Guid.NewGuid()).Value<string>("msg"));
            // The LorbeRiaCore grid takes other parameter names (Title, rows, page) and returns
            // the id in lower-case "id", yet finds the same row.
            var grid = AppFactory.Post(admin, "/LorbeRiaCore/Log/Query", new Dictionary<string, string> { { "Title", "用户登录" }, { "rows", "1" }, { "page", "1" } });
            Assert.Equal(id, grid["rows"][0].Value<string>("id"));
            Assert.Contains("用户登录", admin.GetStringAsync("/LorbeRiaCore/Log/Detail?logid=" + id).Result);
        }

        [Fact]
        public void OnlineUserClearEndsTheSession()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var page = admin.GetStringAsync("/LorbeRiaCore/OnlineUser/Index").Result;
            // Online users are listed as user id plus "_0", and that same string is what Clear
            // takes in ids.
            Assert.Contains(AppFactory.UserId + "_0", page);
            // Scrapes the antiforgery token from the page's hidden input and posts it back with
            // ids, as the page form would.
            var token = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            var text = admin.PostAsync("/LorbeRiaCore/OnlineUser/Clear", new FormUrlEncodedContent(new Dictionary<string, string> { { "ids", AppFactory.UserId + "_0" }, { "__RequestVerificationToken", token } })).Result.Content.ReadAsStringAsync().Result;
            Assert.Equal("已将所选用户强制离线!", text);
            // After clearing, the user's old cookie gets 401 even on the open test endpoint.
            Assert.Equal(401, AppFactory.Post(user, "/LorbeRiaApi/Test/GetList").Value<int>("code"));
        }

        [Fact]
        public void ExceptionIsAnsweredAndLogged()
        {
            // ProgramId "x" is not a Guid, so the action fails. The reply is code 500, and the
            // failure is logged under the system-exception type.
            var reply = AppFactory.Get(app.NewClient(), "/LorbeRiaWeb/Test/TestProgramEdit?eventParams[ProgramId]=x");
            Assert.Equal(500, reply.Value<int>("code"));
            var admin = app.LoggedIn("admin");
            var list = AppFactory.Post(admin, "/LorbeRiaApi/Log/GetList", new Dictionary<string, string> { { "type", "系统异常" }, { "size", "1" } });
            var log = AppFactory.Get(admin, "/LorbeRiaApi/Log/Get?id=" + list["rows"][0].Value<string>("Id"));
            // The logged contents name the failing action, which ties the entry to this request.
            Assert.Contains("TestProgramEdit", log.Value<string>("Contents"));
        }

        [Fact]
        public void HomePageShowsTheSeededItemsToEveryUserInItsStyles()
        {
            var home = app.LoggedIn("user").GetStringAsync("/").Result;
            // An item with no colour renders an empty "color:;" style rather than dropping the
            // attribute.
            Assert.Contains("<div class=\"homemessagetextword\" style=\"color:;\">未读邮件</div>", home);
            Assert.Contains("<table class=\"hometable\"", home);
            Assert.Contains("onclick=\"top.openApp('/LorbeRiaCore/FlowTask/Wait'", home);
            // The stylesheet is fetched without a login, so it is served to anonymous clients.
            Assert.Contains(".homemessagediv {", app.NewClient().GetStringAsync("/roadui/roadui.css").Result);
        }

        [Fact]
        public void HomeSetEditPageShowsTheItemAndANewOnesSort()
        {
            var admin = app.LoggedIn("admin");
            var page = admin.GetStringAsync("/LorbeRiaCore/HomeSet/Edit?id=F2000000-0000-4000-8000-000000000001&tabid=t1").Result;
            Assert.Contains("value=\"待办事项数\"", page);
            Assert.Contains("selected=\"selected\">系统数据库</option>", page);
            Assert.Contains("window.location = 'Index?id=F2000000-0000-4000-8000-000000000001\\u0026tabid=t1'", page);
            // With no id, the edit page fills the sort box with GetMaxSort's value.
            Assert.Contains("value=\"" + new LorbeRia.Business.HomeSet().GetMaxSort() + "\"", admin.GetStringAsync("/LorbeRiaCore/HomeSet/Edit").Result);
        }

        [Fact]
        public void WorkDateCalendarMonthImagesAreServed()
        {
            var client = app.NewClient();
            // Months 1 to 12 each need their own png, served with the image/png type.
            for (var month = 1; month <= 12; month++)
            {
                var response = client.GetAsync("/LorbeRiaResources/images/calendar/" + month + ".png").Result;
                Assert.Equal("image/png", response.Content.Headers.ContentType.MediaType);
            }
        }

        [Fact]
        public void TestEndpointsAndMethodsByName()
        {
            var client = app.NewClient();
            // Field keys take the form table-field; a post without form_instanceid inserts a row
            // and returns its id.
            var saved = AppFactory.Post(client, "/LorbeRiaApi/Test/TestSaveCustomForm", new Dictionary<string, string> { { "RF_TEST-F1", "a" }, { "RF_TEST-F2", "b" } });
            var id = saved.Value<string>("id");
            // Passing form_instanceid updates that row, so f1 reads back as "c".
            AppFactory.Post(client, "/LorbeRiaApi/Test/TestSaveCustomForm", new Dictionary<string, string> { { "RF_TEST-F1", "c" }, { "form_instanceid", id } });
            Assert.Equal("c", AppFactory.Get(client, "/LorbeRiaApi/Test/TestGetCustomForm?id=" + id).Value<string>("f1"));
            Assert.False(AppFactory.Get(client, "/LorbeRiaApi/Test/TestGetCustomForm?id=x").Value<bool>("success"));
            // The options endpoint returns a bare JSON array of 5 entries.
            Assert.Equal(5, JArray.Parse(client.GetStringAsync("/LorbeRiaApi/Test/TestGetOptions").Result).Count);
            var param = new LorbeRia.Model.FlowRunModel.EventParam { TaskTitle = "t", Other = new LorbeRia.Model.FlowRunModel.Step() };
            var api = "LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers.TestController.";
            // ExecuteMethod takes "namespace.class.method" and returns a pair of result and ex.
            Assert.Equal("1", LorbeRia.Utility.Tools.ExecuteMethod(api + "TestStepSkip", new object[] { param }).result);
            Assert.Equal("1", LorbeRia.Utility.Tools.ExecuteMethod(api + "TestNotMemberSkip", new object[] { param }).result);
            // SubFlowActive returns JSON whose instanceId names a new form row. Its f1 is "子流程测试-"
            // followed by the TaskTitle "t".
            var sub = JObject.Parse((string)LorbeRia.Utility.Tools.ExecuteMethod(api + "SubFlowActive", new object[] { param }).result);
            Assert.Equal("子流程测试-t", AppFactory.Get(client, "/LorbeRiaApi/Test/TestGetCustomForm?id=" + sub["instanceId"]).Value<string>("f1"));
            var home = LorbeRia.Utility.Tools.ExecuteMethod("LorbeRia.WebApi.Areas.LorbeRiaWeb.Controllers.TestController.TestHomeMethod", new object[] { new LorbeRia.Model.User { Id = Guid.NewGuid() } });
            Assert.Equal("0", home.result);
            // An unknown method name is reported through ex instead of throwing to the caller.
            Assert.NotNull(LorbeRia.Utility.Tools.ExecuteMethod(api + "NoSuchMethod", new object[0]).ex);
            Assert.Contains("测试", client.GetStringAsync("/LorbeRiaWeb/Test/Index").Result);
            Assert.Equal("0", client.GetStringAsync("/LorbeRiaWeb/Test/TestAddIdentity").Result);
        }
    }
}
