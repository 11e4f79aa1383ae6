/*
 * Drives the flow-run Web API end to end over HTTP, using logged-in clients for two accounts taken
 * from the shared AppFactory fixture. Execute builds the form that the Execute action reads: a
 * JSON params object holding the action type and target steps, plus flow, task, group, step and
 * comment fields. To builds a single target step for that form. A new instance is found by
 * comparing the caller's started-group list before and after a call, and a group's pending task is
 * looked up in the to-do list with WaitTask. This keeps the tests independent of whatever earlier
 * tests left in the shared database. Scalar goes straight to the database to seed rows, change
 * form data, and read task columns that the API does not return.
 */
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
        /// <summary>
        /// Base route of the controller; each action name and query string is appended to it.
        /// </summary>
        private const string Api = "/LorbeRiaApi/FlowRun/";
        /// <summary>
        /// Fixed ids of the seeded flow and of its first and second step; the tests expect these
        /// rows to exist already.
        /// </summary>
        private const string FlowId = "f9000000-0000-4000-8000-000000000001";
        private const string Step1 = "f9100000-0000-4000-8000-000000000001";
        private const string Step2 = "f9100000-0000-4000-8000-000000000002";
        /// <summary>
        /// Fixture shared by the "app" collection; LoggedIn hands out an authenticated client per
        /// account.
        /// </summary>
        private readonly AppFactory app;

        public FlowRunTests(AppFactory app)
        {
            this.app = app;
        }

        /// <summary>
        /// The type value goes into params.type. A null steps becomes an empty array, so params
        /// always carries a steps array. Omitted ids stay empty strings, which is how Start posts a
        /// brand-new instance with no task, group or step yet.
        /// </summary>
        private static JObject Execute(HttpClient client, string type, JArray steps, string taskId = "", string groupId = "", string stepId = "", string comment = "")
        {
            var form = new Dictionary<string, string>
            {
                { "params", new JObject { { "type", type }, { "steps", steps ?? new JArray() } }.ToString() },
                { "flowid", FlowId }, { "taskid", taskId }, { "groupid", groupId }, { "stepid", stepId }, { "comment", comment }
            };
            return AppFactory.Post(client, Api + "Execute", form);
        }

        /// <summary>
        /// A one-element steps array. member is a handler string such as "u_" plus a user id; name
        /// is a fixed placeholder.
        /// </summary>
        private static JArray To(string stepId, string member)
        {
            return new JArray(new JObject { { "id", stepId }, { "name", "step" }, { "member", member } });
        }

        /// <summary>
        /// The waiting task of a group in the user's to-do list.
        /// </summary>
        private static JObject WaitTask(HttpClient client, string groupId)
        {
            // Reads one page of up to 100 to-do rows for the client's account.
            var rows = AppFactory.Post(client, Api + "GetWait", new Dictionary<string, string> { { "size", "100" } })["rows"];
            // Returns null when this account has no waiting task in the group. Tests rely on that
            // with Assert.Null to show a task has left the list. If the group has several rows,
            // the first one is taken.
            return rows.Cast<JObject>().FirstOrDefault(p => p.Value<string>("GroupId") == groupId);
        }

        [Fact]
        public void SampleFlowRunsSubmitBackSubmitCompleteAsTwoUsers()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var starts = AppFactory.Get(user, Api + "GetStartFlows");
            // Start flows come grouped, so the childs of every group are flattened before the
            // seeded flow id is looked for.
            Assert.Contains(starts["data"].SelectMany(p => p["childs"]), p => p.Value<string>("id") == FlowId);

            // With no step or task id the send steps are those of a fresh start: exactly one, the
            // second step, defaulting to the admin handler.
            var sendSteps = AppFactory.Post(user, Api + "GetSendSteps?flowid=" + FlowId);
            Assert.True(sendSteps.Value<bool>("success"), sendSteps.ToString());
            var next = sendSteps["steps"].Single();
            Assert.Equal(Step2, next.Value<string>("id"));
            Assert.Equal("u_" + AppFactory.AdminId, next.Value<string>("members"));

            var before = MyStartGroups(user);
            var sent = Execute(user, "submit", To(Step2, next.Value<string>("members")), comment: "请审批");
            Assert.True(sent.Value<bool>("success"), sent.ToString());
            // Submitting from a fresh start answers with opation "close".
            Assert.Equal("close", sent.Value<string>("opation"));

            var groupId = MyStartGroups(user).Except(before).Single();
            var adminTask = WaitTask(admin, groupId);
            Assert.Equal("领导审批", adminTask.Value<string>("StepName"));
            // The admin's run form offers exactly two buttons, in this order.
            var run = AppFactory.Post(admin, Api + $"GetRun?flowid={FlowId}&taskid={adminTask["Id"]}&groupid={groupId}");
            Assert.Equal(new[] { "完成", "退回" }, run["flow"]["buttons"].Select(p => p.Value<string>("title")));
            // The starter may not open a task that belongs to the admin.
            Assert.False(AppFactory.Post(user, Api + $"GetRun?flowid={FlowId}&taskid={adminTask["Id"]}&groupid={groupId}").Value<bool>("success"));

            // Back targets for the admin's task: one step, handled by the user who submitted it.
            var backSteps = AppFactory.Post(admin, Api + $"GetBackSteps?flowid={FlowId}&stepid={Step2}&taskid={adminTask["Id"]}&groupid={groupId}");
            var back = backSteps["steps"].Single();
            Assert.Equal("u_" + AppFactory.UserId, back.Value<string>("members"));
            // Sending back names the current task, group and step so the server knows where the
            // instance is returning from.
            var backed = Execute(admin, "back", To(Step1, back.Value<string>("members")), (string)adminTask["Id"], groupId, Step2, "补充");
            Assert.True(backed.Value<bool>("success"), backed.ToString());

            var userTask = WaitTask(user, groupId);
            Assert.Equal("填写请示", userTask.Value<string>("StepName"));
            // The resubmit comes from the first step with the user's new task id, not the original
            // start.
            Assert.True(Execute(user, "submit", To(Step2, "u_" + AppFactory.AdminId), (string)userTask["Id"], groupId, Step1).Value<bool>("success"));

            adminTask = WaitTask(admin, groupId);
            // Completing needs no target steps, so null is sent and becomes an empty array.
            var completed = Execute(admin, "completed", null, (string)adminTask["Id"], groupId, Step2, "同意");
            Assert.True(completed.Value<bool>("success"), completed.ToString());
            // After completion nothing is left waiting for the admin in this group.
            Assert.Null(WaitTask(admin, groupId));

            var done = AppFactory.Post(admin, Api + "GetCompleted", new Dictionary<string, string> { { "size", "100" } })["rows"];
            // The admin handled two tasks of this group, the one sent back and the one completed,
            // so both show in the completed list.
            Assert.Equal(2, done.Count(p => p.Value<string>("GroupId") == groupId));
            var process = AppFactory.Get(user, Api + $"GetProcess?groupid={groupId}");
            // The process lists every task in order. The back and resubmit make the first and
            // second step each appear twice.
            Assert.Equal(new[] { "填写请示", "领导审批", "填写请示", "领导审批" }, process["data"].Select(p => p.Value<string>("StepName")));
            // status 1 narrows My Start to finished instances, which must now include this one.
            var finished = AppFactory.Post(user, Api + "GetMyStart", new Dictionary<string, string> { { "size", "100" }, { "status", "1" } })["rows"];
            Assert.Contains(finished, p => p.Value<string>("GroupId") == groupId);
        }

        /// <summary>
        /// Runs one SQL statement with {0}, {1}… placeholders filled from args and returns the
        /// first column of the first row. SaveChanges is called after every statement, reads
        /// included, before using disposes the context.
        /// </summary>
        internal static object Scalar(string sql, params object[] args)
        {
            using (var dataContext = new LorbeRia.Mapper.DataContext())
            {
                var value = dataContext.ExecuteScalar(sql, args);
                dataContext.SaveChanges();
                return value;
            }
        }

        /// <summary>
        /// A flow of three steps: the first step's submit-before event is SQL, its back-before (run on withdraw) a query starting with "s";
        /// line to step 2 has a SQL condition on the instance's row, line to step 3 a method by name; step 2's submit-before method refuses.
        /// </summary>
        [Fact]
        public void LineConditionsStepEventsAndWithdraw()
        {
            var admin = app.LoggedIn("admin");
            // Fresh ids on every run keep this flow and its steps from clashing with rows left by
            // earlier runs. The first eight characters of the flow id also make the name unique.
            var (flowId, s1, s2, s3) = (Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), Guid.NewGuid().ToString(), Guid.NewGuid().ToString());
            // Full type name with a trailing dot; appending a method name gives the by-name
            // references used for the step event and the line condition.
            var method = "LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers.TestController.";
            var flow = new JObject
            {
                { "id", flowId }, { "name", "条件流程" + flowId.Substring(0, 8) }, { "type", "B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A04" }, { "manager", "u_" + AppFactory.AdminId },
                { "databases", new JArray(new JObject { { "link", "F0000000-0000-4000-8000-000000000001" }, { "table", "RF_Test" }, { "primaryKey", "Id" } }) },
                { "steps", new JArray(
                    new JObject { { "id", s1 }, { "name", "申请" }, { "stepEvent", new JObject { { "submitBefore", "[sql]UPDATE RF_Test SET f1='sent' WHERE Id={1}" }, { "backBefore", "[sql]select COUNT(*) FROM RF_Test WHERE Id={1}" } } } },
                    new JObject { { "id", s2 }, { "name", "审批" }, { "stepBase", new JObject { { "defaultHandler", "u_" + AppFactory.AdminId } } }, { "stepEvent", new JObject { { "submitBefore", method + "TestFlowSubmitBefore" } } } },
                    new JObject { { "id", s3 }, { "name", "阅知" }, { "stepBase", new JObject { { "defaultHandler", "u_" + AppFactory.UserId } } } }) },
                { "lines", new JArray(
                    new JObject { { "id", Guid.NewGuid() }, { "from", s1 }, { "to", s2 }, { "sql", "f16>1" } },
                    new JObject { { "id", Guid.NewGuid() }, { "from", s1 }, { "to", s3 }, { "customMethod", method + "TestBranchingCondition" } }) }
            };
            // install stores the flow definition so it can be started below.
            Assert.True(AppFactory.Post(admin, "/LorbeRiaApi/FlowDesign/SaveFlow", new Dictionary<string, string> { { "opation", "install" }, { "json", flow.ToString() } }).Value<bool>("success"));
            var instanceId = Guid.NewGuid().ToString();
            // The instance row starts with f16 = 0, so the line condition f16>1 is false at first.
            Scalar("INSERT INTO RF_Test(Id,f16) VALUES({0},0)", instanceId);

            // A save with no task id starts a new instance. form_instanceid ties it to the row
            // inserted above.
            var saved = AppFactory.Post(admin, Api + "Execute", new Dictionary<string, string>
            {
                { "params", "{\"type\":\"save\"}" }, { "flowid", flowId }, { "form_instanceid", instanceId }, { "comment", "" }
            });
            Assert.True(saved.Value<bool>("success"), saved.ToString());
            // A save answers "refresh" and returns the new task and group ids that the following
            // calls need.
            Assert.Equal("refresh", saved.Value<string>("opation"));
            string taskId = saved.Value<string>("taskid"), groupId = saved.Value<string>("groupid");
            var sendSteps = $"GetSendSteps?flowid={flowId}&stepid={s1}&taskid={taskId}&groupid={groupId}";
            // With f16 = 0 only the line using the custom method passes, so the third step is the
            // single choice.
            Assert.Equal(new[] { "阅知" }, AppFactory.Post(admin, Api + sendSteps)["steps"].Select(p => p.Value<string>("name")));
            Scalar("UPDATE RF_Test SET f16=5 WHERE Id={0}", instanceId);
            // After f16 is set to 5, 5>1 holds and both lines pass, listed second step first.
            Assert.Equal(new[] { "审批", "阅知" }, AppFactory.Post(admin, Api + sendSteps)["steps"].Select(p => p.Value<string>("name")));

            // Hand-built form targeting the second step. It is kept so the same submit can be
            // posted again after the withdraw.
            var form = new Dictionary<string, string>
            {
                { "params", new JObject { { "type", "submit" }, { "steps", new JArray(new JObject { { "id", s2 }, { "member", "u_" + AppFactory.AdminId } }) } }.ToString() },
                { "flowid", flowId }, { "taskid", taskId }, { "groupid", groupId }, { "stepid", s1 }, { "comment", "" }
            };
            var sent = AppFactory.Post(admin, Api + "Execute", form);
            Assert.Equal("refresh", sent.Value<string>("opation"));
            // The first step's submit-before SQL ran against the instance's row before the send.
            Assert.Equal("sent", Scalar("SELECT f1 FROM RF_Test WHERE Id={0}", instanceId));

            // The sender withdraws the task just submitted; a second withdraw of the same task is
            // refused.
            var withdrawn = AppFactory.Get(admin, Api + $"Withdraw?taskid={taskId}&groupid={groupId}");
            Assert.True(withdrawn.Value<bool>("success"), withdrawn.ToString());
            Assert.False(AppFactory.Get(admin, Api + $"Withdraw?taskid={taskId}&groupid={groupId}").Value<bool>("success"));
            // Resubmitting recreates the second-step task. Its id comes from the taskid in the
            // response.
            sent = AppFactory.Post(admin, Api + "Execute", form);
            // Submitting from the second step runs that step's submit-before method. It refuses
            // with the message asserted below, so empty steps never matter.
            var refused = AppFactory.Post(admin, Api + "Execute", new Dictionary<string, string>
            {
                { "params", "{\"type\":\"submit\",\"steps\":[]}" }, { "flowid", flowId }, { "taskid", sent.Value<string>("taskid") }, { "groupid", groupId }, { "stepid", s2 }, { "comment", "" }
            });
            Assert.Equal("不能提交！", refused.Value<string>("msg"));
        }

        /// <summary>
        /// Starts the sample flow as the plain user and returns the group id.
        /// </summary>
        private static string Start(HttpClient user)
        {
            // Same before/after diff as the first test. Start needs no ids because it always
            // begins a new instance of the seeded flow.
            var before = MyStartGroups(user);
            var sent = Execute(user, "submit", To(Step2, "u_" + AppFactory.AdminId));
            Assert.True(sent.Value<bool>("success"), sent.ToString());
            return MyStartGroups(user).Except(before).Single();
        }

        private static List<string> MyStartGroups(HttpClient user)
        {
            return AppFactory.Post(user, Api + "GetMyStart", new Dictionary<string, string> { { "size", "1000" } })["rows"].Select(p => p.Value<string>("GroupId")).ToList();
        }

        [Fact]
        public void InstancesAreManagedDesignatedMovedAndDeleted()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var groupId = Start(user);
            // Instance management lists the new instance at its current step; an unknown flow id
            // such as "x" fails.
            var rows = AppFactory.Post(admin, Api + "GetInstanceManage", new Dictionary<string, string> { { "FlowId", FlowId }, { "size", "100" } })["rows"];
            Assert.Equal("领导审批", rows.Single(p => p.Value<string>("GroupId") == groupId).Value<string>("StepName"));
            Assert.False(AppFactory.Post(admin, Api + "GetInstanceManage", new Dictionary<string, string> { { "FlowId", "x" } }).Value<bool>("success"));
            var tasks = AppFactory.Get(admin, Api + "GetInstanceManageTasks?groupid=" + groupId)["data"];
            // Two tasks so far: the starter's submitted task and the admin's waiting one.
            Assert.Equal(2, tasks.Count());
            var adminTask = WaitTask(admin, groupId).Value<string>("Id");

            // Designating hands the admin's task to the user, moving it out of the admin's to-do
            // list and into the user's.
            Assert.True(AppFactory.Post(admin, Api + "DesignateTask", new Dictionary<string, string> { { "taskId", adminTask }, { "UserId", "u_" + AppFactory.UserId } }).Value<bool>("success"));
            Assert.Null(WaitTask(admin, groupId));
            var userTask = WaitTask(user, groupId).Value<string>("Id");
            Assert.Equal(new[] { "填写请示", "领导审批" }, AppFactory.Get(admin, Api + "GetGotoSteps?taskid=" + userTask)["data"].Select(p => p.Value<string>("name")));
            // GotoTask reads its targets under a "users" key, not the "member" key that Execute
            // uses.
            var steps = new JArray(new JObject { { "id", Step1 }, { "users", "u_" + AppFactory.AdminId } }).ToString();
            // Jumping back to the first step with the admin as handler empties the user's list and
            // leaves the admin a first-step task.
            Assert.True(AppFactory.Post(admin, Api + "GotoTask", new Dictionary<string, string> { { "taskId", userTask }, { "steps", steps } }).Value<bool>("success"));
            Assert.Null(WaitTask(user, groupId));
            var moved = WaitTask(admin, groupId);
            Assert.Equal("填写请示", moved.Value<string>("StepName"));

            // A status change with executeType 2 takes the task out of the admin's to-do list.
            Assert.True(AppFactory.Post(admin, Api + "ChageTaskStatus", new Dictionary<string, string> { { "taskId", moved.Value<string>("Id") }, { "executeType", "2" } }).Value<bool>("success"));
            Assert.Null(WaitTask(admin, groupId));
            Assert.True(AppFactory.Get(admin, Api + "DeleteOneTask?taskid=" + moved.Value<string>("Id")).Value<bool>("success"));
            // Three tasks remain after one is deleted, so the group held four after the designate
            // and the jump.
            Assert.Equal(3, AppFactory.Get(admin, Api + "GetInstanceManageTasks?groupid=" + groupId)["data"].Count());
            Assert.False(AppFactory.Get(admin, Api + "DeleteInstance?groupid=x").Value<bool>("success"));
            // Deleting the whole instance removes all of its tasks, where an unknown group id
            // fails.
            Assert.True(AppFactory.Get(admin, Api + "DeleteInstance?groupid=" + groupId).Value<bool>("success"));
            Assert.Empty(AppFactory.Get(admin, Api + "GetInstanceManageTasks?groupid=" + groupId)["data"]);
        }

        [Fact]
        public void FirstStepVoidsAndBatchSubmitArchives()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var voided = Start(user);
            var first = AppFactory.Get(user, Api + "GetProcess?groupid=" + voided)["data"].First().Value<string>("Id");
            Assert.False(AppFactory.Get(user, Api + "DeleteTask?deltaskid=x").Value<bool>("success"));
            // Deleting the starter's first-step task voids the instance, so the admin's pending
            // task disappears as well.
            Assert.True(AppFactory.Get(user, Api + "DeleteTask?deltaskid=" + first).Value<bool>("success"));
            Assert.Null(WaitTask(admin, voided));

            var groupId = Start(user);
            var adminTask = WaitTask(admin, groupId).Value<string>("Id");
            // The batch mixes a real id with "x". Only the admin's task can be handled, and the
            // message is checked just for the digit 1.
            var batch = AppFactory.Post(admin, Api + "WaitBatchExecute", new Dictionary<string, string> { { "taskids", adminTask + ",x" }, { "comment", "批量同意" } });
            Assert.Contains("1", batch.Value<string>("msg"));
            Assert.Null(WaitTask(admin, groupId));
            var archives = AppFactory.Post(admin, Api + "GetArchives", new Dictionary<string, string> { { "FlowId", FlowId }, { "size", "100" } })["rows"];
            // The archive row is found straight from the table by the task that was
            // batch-submitted.
            var archiveId = Scalar("SELECT Id FROM RF_FlowArchive WHERE TaskId={0}", adminTask).ToString();
            Assert.Contains(archives, p => p.Value<string>("Id") == archiveId);
            var one = AppFactory.Get(admin, Api + "GetArchive?archiveid=" + archiveId);
            Assert.Equal(adminTask, one["TaskId"].ToString());
            Assert.False(AppFactory.Get(admin, Api + "GetArchive?archiveid=x").Value<bool>("success"));
        }

        [Fact]
        public void HastenCopyForSolicitPresetHandlersAndCounts()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var groupId = Start(user);
            var first = AppFactory.Get(user, Api + "GetProcess?groupid=" + groupId)["data"].First().Value<string>("Id");
            var adminTask = WaitTask(admin, groupId).Value<string>("Id");

            // Hastening from the starter's task offers the admin, the current handler, as the one
            // user to hasten. The suggested contents are posted back unchanged.
            var hasten = AppFactory.Get(user, Api + $"GetHastenInfo?taskid={first}&groupid={groupId}");
            Assert.Equal(AppFactory.AdminId, hasten["users"].Single().Value<string>("value"));
            var hastenForm = new Dictionary<string, string> { { "UserId", AppFactory.AdminId }, { "Type", "0" }, { "Contents", hasten.Value<string>("contents") }, { "GropuId", groupId }, { "TaskId", first } };
            Assert.True(AppFactory.Post(user, Api + "SaveHasten", hastenForm).Value<bool>("success"));

            // Copy-for needs a receiver; an empty one fails.
            Assert.False(AppFactory.Post(admin, Api + "CopyFor", new Dictionary<string, string> { { "taskId", adminTask }, { "receiveUserId", "" } }).Value<bool>("success"));
            Assert.True(AppFactory.Post(admin, Api + "CopyFor", new Dictionary<string, string> { { "taskId", adminTask }, { "receiveUserId", "u_" + AppFactory.UserId } }).Value<bool>("success"));
            Assert.True(AppFactory.Post(admin, Api + "SolicitOpinion?taskid=" + adminTask, new Dictionary<string, string> { { "receiver", "u_" + AppFactory.UserId }, { "note", "请提意见" } }).Value<bool>("success"));
            var userRows = AppFactory.Post(user, Api + "GetWait", new Dictionary<string, string> { { "size", "100" } })["rows"].Where(p => p.Value<string>("GroupId") == groupId);
            // The two rows are told apart by the text between the first '>' and '<' of each Title.
            // Sorting by length makes the check independent of list order.
            Assert.Equal(new[] { "抄送", "征求意见" }, userRows.Select(p => System.Text.RegularExpressions.Regex.Match(p.Value<string>("Title"), ">(.+?)<").Groups[1].Value).OrderBy(p => p.Length));
            var opinions = AppFactory.Get(admin, Api + "GetSolicitOpinion?taskid=" + adminTask)["data"];
            // The solicited opinion is not yet returned, and the user, who did not ask for it,
            // cannot read the admin's list.
            Assert.False(opinions.Single().Value<bool>("isReturn"));
            Assert.False(AppFactory.Get(user, Api + "GetSolicitOpinion?taskid=" + adminTask).Value<bool>("success"));

            // Handlers are preset as indexed form fields, 0[id] and 0[member], with length=1 in
            // the query giving the count.
            var preset = new Dictionary<string, string> { { "0[id]", Step2 }, { "0[member]", "u_" + AppFactory.UserId } };
            // Only the handler of the task may preset: the admin is refused on the starter's task,
            // and the user succeeds.
            Assert.Equal("您不能处理该任务", AppFactory.Post(admin, Api + "SaveStepsProcessor?length=1&taskid=" + first, preset).Value<string>("msg"));
            Assert.True(AppFactory.Post(user, Api + "SaveStepsProcessor?length=1&taskid=" + first, preset).Value<bool>("success"));
            // After the preset, both next-step and send-step lookups report the user instead of
            // the admin default.
            var nextSteps = AppFactory.Get(user, Api + $"GetNextSteps?flowid={FlowId}&stepid={Step1}&taskid={first}&groupid={groupId}")["data"];
            Assert.Equal("u_" + AppFactory.UserId, nextSteps.Single().Value<string>("member"));
            Assert.Equal("u_" + AppFactory.UserId, AppFactory.Post(user, Api + $"GetSendSteps?flowid={FlowId}&stepid={Step1}&groupid={groupId}")["steps"].Single().Value<string>("members"));

            // ValidPass accepts the account's password and refuses a wrong one.
            Assert.True(AppFactory.Post(user, Api + "ValidPass", new Dictionary<string, string> { { "pass", "111" } }).Value<bool>("success"));
            Assert.False(AppFactory.Post(user, Api + "ValidPass", new Dictionary<string, string> { { "pass", "x" } }).Value<bool>("success"));
            Assert.False(AppFactory.Get(user, Api + "GetMainFlowInfo?taskid=" + first).Value<bool>("success"));
            Assert.Empty(AppFactory.Post(user, Api + "GetSubtableData")["data"]);
            Assert.True(AppFactory.Post(admin, Api + $"GetAddWriteRange?taskid={adminTask}&flowid={FlowId}&stepid={Step2}").Value<bool>("success"));
            Assert.Contains(AppFactory.Post(admin, Api + "GetWaitBatch", new Dictionary<string, string> { { "size", "100" } })["rows"], p => p.Value<string>("Id") == adminTask);
            Assert.Contains(AppFactory.Get(admin, "/LorbeRiaApi/HomeSet/GetWaitTask")["data"], p => p.Value<string>("Id") == adminTask);
            var counts = AppFactory.Get(user, "/LorbeRiaApi/Mobile/GetNavigationTotal");
            // Lower bounds only, since the shared database holds tasks from other tests. The copy
            // and the solicit alone give the user two to-do items.
            Assert.True(counts.Value<int>("task_todo") >= 2 && counts.Value<int>("task_myflow") >= 1 && counts.Value<int>("startflow") >= 1, counts.ToString());
        }

        [Fact]
        public void EntrustedTaskGoesToTheTrusteeAndIsWithdrawn()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var entrustId = Guid.NewGuid().ToString();
            // Entrust from the admin to the user for the seeded flow, valid from a day ago to a
            // day ahead; {4} doubles as WriteTime.
            Scalar("INSERT INTO RF_FlowEntrust(Id,UserId,ToUserId,FlowId,StartTime,EndTime,WriteTime) VALUES({0},{1},{2},{3},{4},{5},{4})",
                entrustId, AppFactory.AdminId, "u_" + AppFactory.UserId, FlowId, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
            string groupId;
            // The finally removes the entrust even if Start fails, so later tests in the
            // collection are not routed to the user.
            try
            {
                groupId = Start(user);
            }
            finally
            {
                Scalar("DELETE FROM RF_FlowEntrust WHERE Id={0}", entrustId);
            }
            // The task meant for the admin's step went to the user as trustee.
            var task = WaitTask(user, groupId);
            Assert.Equal("领导审批", task.Value<string>("StepName"));
            var entrusted = AppFactory.Post(admin, Api + "GetMyEntrust", new Dictionary<string, string> { { "size", "100" } })["rows"];
            // The admin sees the same task in the entrusted list and may still read the process.
            Assert.Contains(entrusted, p => p.Value<string>("Id") == task.Value<string>("Id"));
            Assert.True(AppFactory.Get(admin, Api + "GetProcess?groupid=" + groupId).Value<bool>("success"));
            // Withdrawing an unknown task fails. Withdrawing the real one returns the same task id
            // to the admin's to-do list.
            Assert.False(AppFactory.Get(admin, Api + "WithdrawEntrust?taskid=" + Guid.NewGuid()).Value<bool>("success"));
            Assert.True(AppFactory.Get(admin, Api + "WithdrawEntrust?taskid=" + task.Value<string>("Id")).Value<bool>("success"));
            Assert.Equal(task.Value<string>("Id"), WaitTask(admin, groupId).Value<string>("Id"));
        }

        /// <summary>
        /// A copy-for task is opened with the fixed print and complete buttons; completing it ends the copy only, the approver's task stays open.
        /// </summary>
        [Fact]
        public void CopyForTaskGetsTheFixedButtonsAndCompletingEndsOnlyTheCopy()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var groupId = Start(user);
            var adminTask = WaitTask(admin, groupId).Value<string>("Id");
            Assert.True(AppFactory.Post(admin, Api + "CopyFor", new Dictionary<string, string> { { "taskId", adminTask }, { "receiveUserId", "u_" + AppFactory.UserId } }).Value<bool>("success"));
            var copy = WaitTask(user, groupId);
            // A copy-for task is opened by its receiver through the usual run form.
            var run = AppFactory.Post(user, Api + $"GetRun?flowid={FlowId}&taskid={copy["Id"]}&groupid={groupId}");
            Assert.Equal(new[] { "flowPrint(a);", "flowCopyForCompleted(a);" }, run["flow"]["buttons"].Select(p => p.Value<string>("scripts")));
            Assert.True(Execute(user, "copyforcompleted", null, (string)copy["Id"], groupId, Step2).Value<bool>("success"));
            // The copy is stored with ExecuteType 8 after completion.
            Assert.Equal(8, Convert.ToInt32(Scalar("SELECT ExecuteType FROM RF_FlowTask WHERE Id={0}", (string)copy["Id"])));
            // The admin's original task is still the one waiting.
            Assert.Equal(adminTask, WaitTask(admin, groupId).Value<string>("Id"));
        }

        /// <summary>
        /// Adds write (加签) on the administrator's task of a new instance; returns the group id.
        /// </summary>
        private static string AddWrite(HttpClient user, HttpClient admin, string addType, string writeType, string members)
        {
            // Starts a fresh instance so the add-write always acts on a clean second-step task of
            // the admin.
            var groupId = Start(user);
            AddWriteOn(admin, groupId, Step2, addType, writeType, members);
            return groupId;
        }

        private static void AddWriteOn(HttpClient adder, string groupId, string stepId, string addType, string writeType, string members)
        {
            // Add-write options sit in a nested addwrite object. members is a comma-separated
            // handler list whose order matters for signing in order. The adder must already have a
            // waiting task in the group, or WaitTask returns null and the lookup throws.
            var form = new Dictionary<string, string>
            {
                { "params", new JObject { { "type", "addwrite" }, { "addwrite", new JObject { { "addtype", addType }, { "writetype", writeType }, { "member", members } } } }.ToString() },
                { "flowid", FlowId }, { "taskid", WaitTask(adder, groupId).Value<string>("Id") }, { "groupid", groupId }, { "stepid", stepId }, { "comment", "" }
            };
            Assert.Equal("加签成功", AppFactory.Post(adder, Api + "Execute", form).Value<string>("msg"));
        }

        private static string SubmitWait(HttpClient client, string groupId)
        {
            // Submits the caller's waiting task as a second-step task with no steps and returns
            // only the message; it therefore suits second-step tasks only.
            return Execute(client, "submit", null, WaitTask(client, groupId).Value<string>("Id"), groupId, Step2).Value<string>("msg");
        }

        /// <summary>
        /// 前加签 in order: the second signer gets his task when the first has submitted, and after him the task comes back to the one who added them.
        /// </summary>
        [Fact]
        public void AddWriteBeforeInOrderComesBackToTheAdder()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            // The user signs first and the admin second.
            var groupId = AddWrite(user, admin, "1", "3", "u_" + AppFactory.UserId + ",u_" + AppFactory.AdminId);
            // While the signers act, the adder has nothing waiting in this group.
            Assert.Null(WaitTask(admin, groupId));
            Assert.Equal("已处理，等待其他加签人处理", SubmitWait(user, groupId));
            // The admin's task as second signer is stored with TaskType 6.
            Assert.Equal(6, Convert.ToInt32(Scalar("SELECT TaskType FROM RF_FlowTask WHERE Id={0}", WaitTask(admin, groupId).Value<string>("Id"))));
            // The admin's submit as last signer sends the task back to the admin as adder, now
            // stored with TaskType 0.
            Assert.Equal("已发送到：领导审批(管理员)", SubmitWait(admin, groupId));
            Assert.Equal(0, Convert.ToInt32(Scalar("SELECT TaskType FROM RF_FlowTask WHERE Id={0}", WaitTask(admin, groupId).Value<string>("Id"))));
        }

        /// <summary>
        /// 后加签, all must agree: the first signer's submit waits for the other, whose submit sends on (the sample flow's last step: completed).
        /// </summary>
        [Fact]
        public void AddWriteAfterWithAllAgreeingSendsOnAfterTheLast()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var groupId = AddWrite(user, admin, "2", "1", "u_" + AppFactory.UserId + ",u_" + AppFactory.AdminId);
            // Only the first of the two signers has submitted, so the admin's signer task is still
            // waiting.
            Assert.Equal("已处理，等待其他加签人处理", SubmitWait(user, groupId));
            Assert.NotNull(WaitTask(admin, groupId));
            // The second step is the sample flow's last, so the last signer's submit ends the
            // flow.
            Assert.Equal("流程已完成", SubmitWait(admin, groupId));
            Assert.Null(WaitTask(admin, groupId));
        }

        /// <summary>
        /// 并签, one agreeing is enough: the adder keeps his task; the signer's submit closes it (他人已处理) and sends on.
        /// </summary>
        [Fact]
        public void AddWriteParallelWithOneAgreeingClosesTheAddersTask()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var groupId = AddWrite(user, admin, "3", "2", "u_" + AppFactory.UserId);
            // Held before the signer acts, to read its stored status afterwards.
            var adminTask = WaitTask(admin, groupId).Value<string>("Id");
            Assert.Equal("流程已完成", SubmitWait(user, groupId));
            // The adder's own task ends with ExecuteType 4 once the single signer's submit sends
            // the flow on.
            Assert.Equal(4, Convert.ToInt32(Scalar("SELECT ExecuteType FROM RF_FlowTask WHERE Id={0}", adminTask)));
        }

        /// <summary>
        /// 完成 on an add-write task goes through the round: after 前加签 the task comes back to the adder; after 后加签 the flow ends only with the last signer.
        /// </summary>
        [Fact]
        public void CompletingAnAddWriteTaskFollowsTheRound()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            // Completes the caller's waiting second-step task and returns the message.
            string Complete(HttpClient client, string groupId) => Execute(client, "completed", null, WaitTask(client, groupId).Value<string>("Id"), groupId, Step2).Value<string>("msg");
            // Add-write of the first kind with one signer: completing returns the task to the
            // admin.
            var before = AddWrite(user, admin, "1", "1", "u_" + AppFactory.UserId);
            Assert.Equal("已发送到：领导审批(管理员)", Complete(user, before));
            Assert.NotNull(WaitTask(admin, before));
            // Add-write of the second kind with two signers: the first completion waits, and the
            // second ends the flow.
            var after = AddWrite(user, admin, "2", "1", "u_" + AppFactory.UserId + ",u_" + AppFactory.AdminId);
            Assert.Equal("已处理，等待其他加签人处理", Complete(user, after));
            Assert.Equal("流程已完成", Complete(admin, after));
        }

        /// <summary>
        /// Tasks passed on within the first step (the task back from 前加签, 转交) have no previous task either: 我发起的 and its count
        /// hold the instance once, under the one who started it, not under the signer.
        /// </summary>
        [Fact]
        public void FirstStepTasksPassedOnLeaveMyStartsToTheStarter()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            // Reads the admin's My Start count from the mobile navigation totals.
            int Count() => AppFactory.Get(admin, "/LorbeRiaApi/Mobile/GetNavigationTotal").Value<int>("task_myflow");
            var before = MyStartGroups(admin);
            var count = Count();
            // A bare save with no ids starts an instance owned by the admin at the first step.
            Assert.True(Execute(admin, "save", null).Value<bool>("success"));
            var groupId = MyStartGroups(admin).Except(before).Single();
            // Add-write on the first step makes the user a signer, after which the task comes back
            // to the admin.
            AddWriteOn(admin, groupId, Step1, "1", "1", "u_" + AppFactory.UserId);
            Assert.Equal("已发送到：填写请示(管理员)", Execute(user, "submit", null, WaitTask(user, groupId).Value<string>("Id"), groupId, Step1).Value<string>("msg"));
            // Redirecting the admin's returned first-step task to the user passes it on within the
            // same step.
            Assert.True(Execute(admin, "redirect", To(Step1, "u_" + AppFactory.UserId), WaitTask(admin, groupId).Value<string>("Id"), groupId, Step1).Value<bool>("success"));
            // The user never appears as starter, the admin lists the instance exactly once, and
            // the count rises by one.
            Assert.DoesNotContain(groupId, MyStartGroups(user));
            Assert.Single(MyStartGroups(admin), groupId);
            Assert.Equal(count + 1, Count());
        }

        /// <summary>
        /// An uninstalled flow (FlowDesign/SaveFlow uninstall) cannot be started: neither saved nor opened.
        /// </summary>
        [Fact]
        public void UninstalledFlowCannotBeStarted()
        {
            var admin = app.LoggedIn("admin");
            var user = app.LoggedIn("user");
            var flowId = Guid.NewGuid().ToString();
            var name = "卸载流程" + flowId.Substring(0, 8);
            // Minimal one-step flow: enough to install and uninstall.
            var flow = new JObject { { "id", flowId }, { "name", name }, { "type", "B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A04" }, { "steps", new JArray(new JObject { { "id", Guid.NewGuid() }, { "name", "申请" } }) } };
            // Installing and then uninstalling leaves the flow defined but not startable.
            foreach (var opation in new[] { "install", "uninstall" })
            {
                Assert.True(AppFactory.Post(admin, "/LorbeRiaApi/FlowDesign/SaveFlow", new Dictionary<string, string> { { "opation", opation }, { "json", flow.ToString() } }).Value<bool>("success"));
            }
            // A save attempt by the user is refused with a message naming the flow.
            var saved = AppFactory.Post(user, Api + "Execute", new Dictionary<string, string> { { "params", "{\"type\":\"save\"}" }, { "flowid", flowId }, { "comment", "" } });
            Assert.Equal("不能发起" + name + "流程，流程未发布", saved.Value<string>("msg"));
            // The refused start writes no task rows for this flow.
            Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM RF_FlowTask WHERE FlowId={0}", flowId)));
        }

        /// <summary>
        /// Saving a task writes the posted form fields ("table-field") into the bound table: a new row, then an update of the same instance; the title comes from the title field.
        /// </summary>
        [Fact]
        public void SaveWritesTheFormDataToTheBoundTable()
        {
            var user = app.LoggedIn("user");
            // A unique title lets the to-do list be filtered down to exactly this task.
            var title = "请示" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // form_-prefixed fields describe the bound connection, table, key and title field.
            // Data fields are named table-field, so RF_Test-f1 writes column f1.
            var form = new Dictionary<string, string>
            {
                { "params", "{\"type\":\"save\"}" }, { "flowid", FlowId }, { "comment", "" }, { "form_instanceid", "" },
                { "form_dbconnid", "F0000000-0000-4000-8000-000000000001" }, { "form_dbtable", "RF_Test" }, { "form_dbtableprimarykey", "Id" }, { "form_titlefield", "f1" },
                { "RF_Test-f1", title }, { "RF_Test-f16", "3" }
            };
            Assert.True(AppFactory.Post(user, Api + "Execute", form).Value<bool>("success"));
            // The title filter finds the single task whose title came from the f1 field.
            var task = AppFactory.Post(user, Api + "GetWait", new Dictionary<string, string> { { "title", title } })["rows"].Single();
            var instanceId = task.Value<string>("InstanceId");
            Assert.Equal(3, Convert.ToInt32(Scalar("SELECT f16 FROM RF_Test WHERE Id={0}", instanceId)));

            // The second save carries the task, group, step and existing instance, so it updates
            // the row inserted by the first save.
            form["taskid"] = task.Value<string>("Id");
            form["groupid"] = task.Value<string>("GroupId");
            form["stepid"] = Step1;
            form["form_instanceid"] = instanceId;
            form["RF_Test-f16"] = "7";
            var saved = AppFactory.Post(user, Api + "Execute", form);
            // Updating an existing task keeps its id and answers "refresh".
            Assert.Equal(("refresh", task.Value<string>("Id")), (saved.Value<string>("opation"), saved.Value<string>("taskid")));
            Assert.Equal(7, Convert.ToInt32(Scalar("SELECT f16 FROM RF_Test WHERE Id={0}", instanceId)));
            // A non-numeric value for f16 makes the write fail, and the save reports the error
            // message instead of success.
            form["RF_Test-f16"] = "x";
            Assert.Equal("保存数据时发生了错误", AppFactory.Post(user, Api + "Execute", form).Value<string>("msg"));
        }
    }
}
