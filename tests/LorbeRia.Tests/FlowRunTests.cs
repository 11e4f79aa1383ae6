using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Flow run Web API: the seeded two-step flow run by two users, the task lists and the process.
    /// </summary>
    [Collection("app")]
    public class FlowRunTests
    {
        private const string Api = "/LorbeRiaApi/FlowRun/";
        private const string FlowId = "f9000000-0000-4000-8000-000000000001";
        private const string Step1 = "f9100000-0000-4000-8000-000000000001";
        private const string Step2 = "f9100000-0000-4000-8000-000000000002";
        private readonly AppFactory app;

        public FlowRunTests(AppFactory app)
        {
            this.app = app;
        }

        private static JObject Execute(HttpClient client, string type, JArray steps, string taskId = "", string groupId = "", string stepId = "", string comment = "")
        {
            var form = new Dictionary<string, string>
            {
                { "params", new JObject { { "type", type }, { "steps", steps ?? new JArray() } }.ToString() },
                { "flowid", FlowId }, { "taskid", taskId }, { "groupid", groupId }, { "stepid", stepId }, { "comment", comment }
            };
            return AppFactory.Post(client, Api + "Execute", form);
        }

        private static JArray To(string stepId, string member)
        {
            return new JArray(new JObject { { "id", stepId }, { "name", "step" }, { "member", member } });
        }

        /// <summary>
        /// The waiting task of a group in the user's to-do list.
        /// </summary>
        private static JObject WaitTask(HttpClient client, string groupId)
        {
            var rows = AppFactory.Post(client, Api + "GetWait", new Dictionary<string, string> { { "size", "100" } })["rows"];
            return rows.Cast<JObject>().FirstOrDefault(p => p.Value<string>("GroupId") == groupId);
        }

        [Fact]
        public void SampleFlowRunsSubmitBackSubmitCompleteAsTwoUsers()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var starts = AppFactory.Get(user, Api + "GetStartFlows");
            Assert.Contains(starts["data"].SelectMany(p => p["childs"]), p => p.Value<string>("id") == FlowId);

            var sendSteps = AppFactory.Post(user, Api + "GetSendSteps?flowid=" + FlowId);
            Assert.True(sendSteps.Value<bool>("success"), sendSteps.ToString());
            var next = sendSteps["steps"].Single();
            Assert.Equal(Step2, next.Value<string>("id"));
            Assert.Equal("u_" + AppFactory.AdminId, next.Value<string>("members"));

            var sent = Execute(user, "submit", To(Step2, next.Value<string>("members")), comment: "请审批");
            Assert.True(sent.Value<bool>("success"), sent.ToString());
            Assert.Equal("close", sent.Value<string>("opation"));

            var myStart = AppFactory.Post(user, Api + "GetMyStart", new Dictionary<string, string> { { "size", "100" } })["rows"].First();
            var groupId = myStart.Value<string>("GroupId");
            var adminTask = WaitTask(admin, groupId);
            Assert.Equal("领导审批", adminTask.Value<string>("StepName"));

            var backSteps = AppFactory.Post(admin, Api + $"GetBackSteps?flowid={FlowId}&stepid={Step2}&taskid={adminTask["Id"]}&groupid={groupId}");
            var back = backSteps["steps"].Single();
            Assert.Equal("u_" + AppFactory.UserId, back.Value<string>("members"));
            var backed = Execute(admin, "back", To(Step1, back.Value<string>("members")), (string)adminTask["Id"], groupId, Step2, "补充");
            Assert.True(backed.Value<bool>("success"), backed.ToString());

            var userTask = WaitTask(user, groupId);
            Assert.Equal("填写请示", userTask.Value<string>("StepName"));
            Assert.True(Execute(user, "submit", To(Step2, "u_" + AppFactory.AdminId), (string)userTask["Id"], groupId, Step1).Value<bool>("success"));

            adminTask = WaitTask(admin, groupId);
            var completed = Execute(admin, "completed", null, (string)adminTask["Id"], groupId, Step2, "同意");
            Assert.True(completed.Value<bool>("success"), completed.ToString());
            Assert.Null(WaitTask(admin, groupId));

            var done = AppFactory.Post(admin, Api + "GetCompleted", new Dictionary<string, string> { { "size", "100" } })["rows"];
            Assert.Equal(2, done.Count(p => p.Value<string>("GroupId") == groupId));
            var process = AppFactory.Get(user, Api + $"GetProcess?groupid={groupId}");
            Assert.Equal(new[] { "填写请示", "领导审批", "填写请示", "领导审批" }, process["data"].Select(p => p.Value<string>("StepName")));
            var finished = AppFactory.Post(user, Api + "GetMyStart", new Dictionary<string, string> { { "size", "100" }, { "status", "1" } })["rows"];
            Assert.Contains(finished, p => p.Value<string>("GroupId") == groupId);
        }
    }
}
