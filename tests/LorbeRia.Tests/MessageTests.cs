/*
 * Runs the message API and pages end to end, over HTTP clients logged in as admin and as user from
 * the shared AppFactory fixture. Send and Find wrap the Send and GetMessageList endpoints. Each
 * test tags its content with a fresh GUID so that Find, which filters by content and takes the
 * first row, picks up that test's message even though the data is shared by the "app" collection.
 * The tests check the status buckets, read state, per-user deletion, the delivery requests
 * recorded by StubServers, and validation replies. Config.ShortMessageUrl is process-wide, so the
 * test that changes it restores it in finally.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Messages: send by type (internal, SMS and WeChat through the stand-ins), sent and received lists, read marks, delete.
    /// </summary>
    [Collection("app")]
    public class MessageTests
    {
        /// <summary>
        /// Organisation id used as the receiver string. MemberStringsExpandToUsers asserts that it
        /// expands to exactly two users, admin and user.
        /// </summary>
        private const string RootOrganize = "04F12BEB-D99D-43DF-AC9A-3042957D6BDA";

        private readonly AppFactory app;

        public MessageTests(AppFactory app)
        {
            this.app = app;
        }

        /// <summary>
        /// Receivers is a member string (organisation ids or prefixed ids such as u_), and sendType
        /// is a comma-separated list of channel codes. The JSON reply carries msg and, on failure,
        /// success=false.
        /// </summary>
        private static JObject Send(HttpClient client, string receivers, string sendType, string contents)
        {
            return AppFactory.Post(client, "/LorbeRiaApi/Message/Send", new Dictionary<string, string> { { "ReceiverIdString", receivers }, { "SendType", sendType }, { "Contents", contents } });
        }

        /// <summary>
        /// Status as the tests use it: "0" lists what the caller sent, "1" unread received, "2"
        /// read received, "3" received regardless of read state. Returns null when no row matches.
        /// </summary>
        private static JToken Find(HttpClient client, string status, string contents)
        {
            var list = AppFactory.Post(client, "/LorbeRiaApi/Message/GetMessageList", new Dictionary<string, string> { { "status", status }, { "Contents", contents } });
            return list["rows"].FirstOrDefault();
        }

        [Fact]
        public void SendByEveryTypeStoresAndDelivers()
        {
            var admin = app.LoggedIn("admin");
            var user = app.LoggedIn("user");
            var text = "开会" + Guid.NewGuid().ToString("N");
            Assert.Equal("发送成功！", Send(admin, RootOrganize, "0,1,2", "<b>" + text + "</b>").Value<string>("msg"));
            var sent = Find(admin, "0", text);
            // The stored SendType is the display names of the chosen channels, joined with 、.
            Assert.Equal("站内消息、手机短信、企业微信", sent.Value<string>("SendType"));
            Assert.Equal(text, sent.Value<string>("Contents"));
            // The receiver sees the same Id under unread, so one stored message serves both sender
            // and receivers.
            Assert.Equal(sent.Value<string>("Id"), Find(user, "1", text).Value<string>("Id"));
            // StubServers.Received returns the JSON bodies posted to that endpoint. Filtering on
            // the plain text isolates this test's SMS requests.
            var sms = StubServers.Received(StubServers.Sms).Where(p => p.Value<string>("content") == text).Select(p => p.Value<string>("mobile"));
            var business = new LorbeRia.Business.User();
            // Each user expanded from the root organisation gets one SMS at its stored mobile.
            // Both sides are sorted so that the delivery order does not matter.
            Assert.Equal(new[] { AppFactory.AdminId, AppFactory.UserId }.Select(p => business.Get(Guid.Parse(p)).Mobile).OrderBy(p => p), sms.OrderBy(p => p));
            // Single asserts that exactly one WeChat request carries the text. It names every
            // receiver in touser, joined with '|'.
            var wechat = StubServers.Received(StubServers.WeChat).Single(p => p["text"].Value<string>("content") == text);
            Assert.Equal(new[] { "admin", "user" }, wechat.Value<string>("touser").Split('|').OrderBy(p => p));
        }

        [Fact]
        public void ReadMarksAndDelete()
        {
            var admin = app.LoggedIn("admin");
            var user = app.LoggedIn("user");
            var text = "已读" + Guid.NewGuid().ToString("N");
            // Admin sends to itself as well, so admin is both sender and receiver of this message.
            Send(admin, "u_" + AppFactory.UserId + ",u_" + AppFactory.AdminId, "0", text);
            var id = Find(admin, "0", text).Value<string>("Id");
            // Reading as receiver (type=1) returns the message. The later asserts show that this
            // call also marks user's copy read.
            Assert.Equal(text, AppFactory.Get(user, "/LorbeRiaApi/Message/GetMessage?type=1&msgid=" + id).Value<string>("Contents"));
            var readers = AppFactory.Post(admin, "/LorbeRiaApi/Message/GetMessageUserList", new Dictionary<string, string> { { "msgid", id } })["rows"];
            // The UserId column holds display names, hence StartsWith. ReadTime shows the unread
            // marker until the copy is read, then something else.
            Assert.Contains("未读", readers.Single(p => p.Value<string>("UserId").StartsWith("管理员")).Value<string>("ReadTime"));
            Assert.DoesNotContain("未读", readers.Single(p => p.Value<string>("UserId").StartsWith("普通用户")).Value<string>("ReadTime"));
            Assert.NotNull(Find(user, "2", text));
            // A non-GUID id is rejected with a message instead of an error status.
            Assert.Equal("ID错误！", AppFactory.Get(admin, "/LorbeRiaApi/Message/MarkAsReadOne?id=x").Value<string>("msg"));
            AppFactory.Get(admin, "/LorbeRiaApi/Message/MarkAsReadOne?id=" + id);
            // Marking admin's own copy read takes it out of admin's unread bucket.
            Assert.Null(Find(admin, "1", text));
            // A receiver's delete removes only that receiver's copy: admin still finds it under
            // "3".
            AppFactory.Post(user, "/LorbeRiaApi/Message/Delete", new Dictionary<string, string> { { "ids", id } });
            Assert.Null(Find(user, "3", text));
            Assert.NotNull(Find(admin, "3", text));
            // The invalid trailing id "x" does not stop the valid id from being deleted. The
            // sender's delete removes the message from both the sent list and admin's received
            // list.
            AppFactory.Post(admin, "/LorbeRiaApi/Message/Delete", new Dictionary<string, string> { { "ids", id + ",x" } });
            Assert.Null(Find(admin, "0", text));
            Assert.Null(Find(admin, "3", text));
        }

        [Fact]
        public void MarkAllAsRead()
        {
            var admin = app.LoggedIn("admin");
            var user = app.LoggedIn("user");
            Send(admin, "u_" + AppFactory.UserId, "0", "全部已读" + Guid.NewGuid().ToString("N"));
            Assert.NotNull(Find(user, "1", "全部已读"));
            Assert.Equal("标记成功！", AppFactory.Get(user, "/LorbeRiaApi/Message/MarkAsRead").Value<string>("msg"));
            Assert.Null(Find(user, "1", "全部已读"));
        }

        [Fact]
        public void SendRefusesMissingFieldsReceiversAndReportsAFailedServer()
        {
            var admin = app.LoggedIn("admin");
            // Whitespace-only content counts as empty.
            Assert.Equal("接收人、发送方式和内容不能为空！", Send(admin, RootOrganize, "0", " ").Value<string>("msg"));
            // A random user id expands to nobody.
            Assert.Equal("没有接收人", Send(admin, "u_" + Guid.NewGuid(), "0", "x").Value<string>("msg"));
            // An unknown channel code is refused before anything is sent.
            Assert.Equal("发送方式错误", Send(admin, "u_" + AppFactory.UserId, "9", "x").Value<string>("msg"));
            var url = LorbeRia.Utility.Config.ShortMessageUrl;
            try
            {
                // Pointing the SMS URL at a local address where the request fails makes Send
                // report the failure in its reply instead of throwing.
                LorbeRia.Utility.Config.ShortMessageUrl = "http://127.0.0.1:9/sms/send";
                var reply = Send(admin, "u_" + AppFactory.UserId, "1", "短信失败");
                Assert.False(reply.Value<bool>("success"));
                Assert.StartsWith("短信发送失败", reply.Value<string>("msg"));
            }
            finally
            {
                // Restored in finally because Config is static and shared by every test in the
                // collection.
                LorbeRia.Utility.Config.ShortMessageUrl = url;
            }
        }

        [Fact]
        public void MemberStringsExpandToUsers()
        {
            // Fixed group id. Adding it only when Get returns null lets the test run again without
            // inserting a duplicate.
            var group = Guid.Parse("E6000000-0000-4000-8000-000000000001");
            if (new LorbeRia.Business.WorkGroup().Get(group) == null)
            {
                new LorbeRia.Business.WorkGroup().Add(new LorbeRia.Model.WorkGroup { Id = group, Name = "测试组", Members = "u_" + AppFactory.AdminId });
            }
            var organize = new LorbeRia.Business.Organize();
            Assert.Equal(2, organize.GetAllUsers(RootOrganize).Count);
            Assert.Equal(new[] { Guid.Parse(AppFactory.UserId) }, organize.GetAllUsers("7AA58DA8-5883-4CB3-8BBF-F68BB3A62545").Select(p => p.Id));
            // Admin is reached both through the w_ group and through u_, yet appears once, so
            // GetAllUsers removes duplicates across prefixes.
            Assert.Equal(new[] { Guid.Parse(AppFactory.AdminId) }, organize.GetAllUsers("w_" + group + ",r_D0000000-0000-4000-8000-000000000001,u_" + AppFactory.AdminId).Select(p => p.Id));
            // GetNames resolves each entry to a display name and joins them with the given
            // separator, in input order.
            Assert.Equal("测试组、普通用户[兼职]、综合部", organize.GetNames("w_" + group + ",r_D0000000-0000-4000-8000-000000000002,7AA58DA8-5883-4CB3-8BBF-F68BB3A62545", "、"));
        }

        [Fact]
        public void PagesListAndShowSentMessages()
        {
            var admin = app.LoggedIn("admin");
            var text = "页面" + Guid.NewGuid().ToString("N");
            Send(admin, "u_" + AppFactory.UserId, "0,1", text);
            // The list page embeds its grid URL with appid and tabid passed through.
            var page = admin.GetStringAsync("/LorbeRiaCore/Message/SendList?appid=1&tabid=t1").Result;
            Assert.Contains("QuerySendList?appid=1&tabid=t1", page);
            var token = System.Text.RegularExpressions.Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            var grid = AppFactory.Post(admin, "/LorbeRiaCore/Message/QuerySendList", new Dictionary<string, string> { { "__RequestVerificationToken", token }, { "Contents", text }, { "rows", "10" } });
            // The grid reports its row count in userdata.total rather than beside rows.
            Assert.Equal(1, grid["userdata"].Value<int>("total"));
            var id = grid["rows"][0].Value<string>("id");
            Assert.Equal("站内消息、手机短信", grid["rows"][0].Value<string>("SendType"));
            var show = admin.GetStringAsync("/LorbeRiaCore/Message/SendShow?showreadlist=1&messageid=" + id).Result;
            Assert.Contains(text, show);
            Assert.Contains("QuerySendRead?showreadlist=1&messageid=" + id, show);
            // QuerySendRead lists the receivers of a sent message. Only user was addressed, so
            // only user appears.
            var read = AppFactory.Post(admin, "/LorbeRiaCore/Message/QuerySendRead?messageid=" + id, new Dictionary<string, string> { { "pagesize", "10" } });
            Assert.Equal("普通用户", read["rows"].Single().Value<string>("UserId"));
            // An unknown message id returns plain text, not a page.
            Assert.Equal("未找到该消息!", admin.GetStringAsync("/LorbeRiaCore/Message/SendShow?messageid=x").Result);
            // The page's delete button calls the same API Delete endpoint that the next line uses
            // directly.
            Assert.Contains("url: \"/LorbeRiaApi/Message/Delete\", data: { ids: id }", page);
            AppFactory.Post(admin, "/LorbeRiaApi/Message/Delete", new Dictionary<string, string> { { "ids", id } });
            // After the sender deletes, the same query finds nothing.
            grid = AppFactory.Post(admin, "/LorbeRiaCore/Message/QuerySendList", new Dictionary<string, string> { { "__RequestVerificationToken", token }, { "Contents", text } });
            Assert.Equal(0, grid["userdata"].Value<int>("total"));
        }
    }
}
