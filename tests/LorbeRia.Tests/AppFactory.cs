using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.AspNetCore.TestHost;
using Microsoft.AspNetCore.Mvc.Testing.Handlers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// The program started in memory against the database that .ci/run prepares; one instance for all tests.
    /// </summary>
    public class AppFactory : WebApplicationFactory<LorbeRia.WebApi.Program>
    {
        public const string AdminId = "eb03262c-ab60-4bc6-a4c0-96e66a4229fe";
        public const string UserId = "143164fc-054e-4c3a-bf39-4cfd86019149";

        protected override void ConfigureWebHost(IWebHostBuilder builder)
        {
            builder.UseSolutionRelativeContentRoot("003_LorbeRiaWebApiAreas", "LorbeRia.sln");
        }

        /// <summary>
        /// A client with its own cookies.
        /// </summary>
        public HttpClient NewClient(CookieContainer cookies = null)
        {
            return CreateDefaultClient(new CookieContainerHandler(cookies ?? new CookieContainer()));
        }

        /// <summary>
        /// Posts the login form as the login page does (antiforgery token, captcha read from the program's cache).
        /// </summary>
        public JObject Login(HttpClient client, string account, string password, string force = "0")
        {
            var page = client.GetStringAsync("/Home/Login").Result;
            var token = Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            var vcodeResponse = client.GetAsync("/Home/VCode").Result;
            var vcodeId = Regex.Match(string.Join(";", vcodeResponse.Headers.GetValues("Set-Cookie")), "rf_vcode_id=([^;]+)").Groups[1].Value;
            var form = new Dictionary<string, string>
            {
                { "__RequestVerificationToken", token }, { "Account", account }, { "Password", password },
                { "VCode", LorbeRia.Cache.IO.Get("rf_vcode_" + vcodeId) as string }, { "Force", force }
            };
            return JObject.Parse(client.PostAsync("/Home/CheckLogin", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// A client logged in with force, so that other tests' sessions of the same account do not interfere.
        /// </summary>
        public HttpClient LoggedIn(string account)
        {
            var client = NewClient();
            Assert.Equal(1, Login(client, account, "111", "1").Value<int>("status"));
            return client;
        }

        public static JObject Post(HttpClient client, string url, Dictionary<string, string> form = null)
        {
            return JObject.Parse(client.PostAsync(url, new FormUrlEncodedContent(form ?? new Dictionary<string, string>())).Result.Content.ReadAsStringAsync().Result);
        }

        public static JObject Get(HttpClient client, string url)
        {
            return JObject.Parse(client.GetAsync(url).Result.Content.ReadAsStringAsync().Result);
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFactory>, ICollectionFixture<StubServers>
    {
    }
}
