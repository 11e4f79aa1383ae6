/*
 * Covers the token-checked open API of a seeded system and the task pages for designate, go-to,
 * hasten, entrust, sub-flows, solicited opinions, add-write, archives and dynamic steps. Start
 * submits a flow from the plain user to the administrator and returns the administrator's new wait
 * row by comparing GetWait ids before and after. Submit builds an Execute form either for an
 * existing task or for a fresh start. Some tests copy the sample flow's RF_Flow row under a new
 * fixed id with edited RunJSON through FlowRunTests.Scalar; INSERT IGNORE lets several tests use
 * the same id. Forms posted back to server pages carry the anti-forgery token that Token reads out
 * of the page.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Flow run part 2: the open API of a seeded system, the task pages of designate, go-to, hasten, entrust and sub-flow, the solicited opinion and add-write pages, archives.
    /// </summary>
    [Collection("app")]
    public class FlowRunPart2Tests
    {
        private const string Core = "/LorbeRiaCore/";
        private const string Api = "/LorbeRiaApi/FlowRun/";
        private const string FlowId = "f9000000-0000-4000-8000-000000000001";
        private const string DemoFlowId = "f9000000-0000-4000-8000-000000000011";
        private const string Step1 = "f9100000-0000-4000-8000-000000000001";
        private const string Step2 = "f9100000-0000-4000-8000-000000000002";
        private readonly AppFactory app;

        public FlowRunPart2Tests(AppFactory app)
        {
            this.app = app;
        }

        /// <summary>
        /// Reads the value of the hidden __RequestVerificationToken input; if the page has none,
        /// the failed match yields an empty string.
        /// </summary>
        private static string Token(string html)
        {
            return Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
        }

        /// <summary>
        /// Starts a flow as the plain user, sent to the administrator; returns the administrator's task (Id, GroupId).
        /// </summary>
        private static JObject Start(HttpClient user, HttpClient admin, string flowId = FlowId)
        {
            // flowId defaults to the sample flow; the demo flow takes the same Step2 id.
            var form = new Dictionary<string, string>
            {
                { "params", "{\"type\":\"submit\",\"steps\":[{\"id\":\"" + Step2 + "\",\"member\":\"u_" + AppFactory.AdminId + "\"}]}" },
                { "flowid", flowId }, { "comment", "" }
            };
            var before = Waits(admin).Select(p => p.Value<string>("Id")).ToList();
            Assert.True(AppFactory.Post(user, Api + "Execute", form).Value<bool>("success"));
            return Waits(admin).Single(p => !before.Contains(p.Value<string>("Id")));
        }

        private static List<JObject> Waits(HttpClient client)
        {
            // GetWait pages by "size", not "rows"; 1000 rows keep every wait on one page.
            return AppFactory.Post(client, Api + "GetWait", new Dictionary<string, string> { { "size", "1000" } })["rows"].Cast<JObject>().ToList();
        }

        private static JObject OpenApi(HttpClient client, string action, JObject body)
        {
            // The open API takes a raw JSON body, not a form, and reads the token from it.
            return JObject.Parse(client.PostAsync("/LorbeRiaOpenApi/Flow/" + action, new StringContent(body.ToString())).Result.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void OpenApiAnswersTheSeededSystemWithItsToken()
        {
            // New client without a login, so only the token in each body grants access.
            var client = app.NewClient();
            // The code and key pair is exchanged for the token used in every later call.
            var login = JObject.Parse(client.PostAsync("/LorbeRiaOpenApi/Token/Get", new StringContent("{\"code\":\"demo\",\"key\":\"demo-key\"}")).Result.Content.ReadAsStringAsync().Result);
            var token = login.Value<string>("token");
            Assert.Equal("Token验证错误", OpenApi(client, "GetFlows", new JObject { { "token", "x" } }).Value<string>("msg"));
            Assert.Equal(new[] { DemoFlowId }, OpenApi(client, "GetFlows", new JObject { { "token", token } })["data"].Select(p => p.Value<string>("id")));
            Assert.Equal(DemoFlowId, OpenApi(client, "GetFlowJson", new JObject { { "token", token }, { "flowid", DemoFlowId } }).Value<string>("Id"));
            Assert.Equal("未找到流程", OpenApi(client, "GetFlowJson", new JObject { { "token", token }, { "flowid", FlowId } }).Value<string>("msg"));
            // For the user at the first step, the single send step is Step2, whose handler names
            // are 管理员.
            var send = OpenApi(client, "GetSendSteps", new JObject { { "token", token }, { "flowid", DemoFlowId }, { "userid", AppFactory.UserId } })["data"].Single();
            Assert.Equal(Step2, send.Value<string>("id"));
            Assert.Equal("管理员", send.Value<string>("usernames"));

            // A demo instance gives a task for GetBackSteps; the administrator's step-2 task can
            // only go back to Step1.
            var task = Start(app.LoggedIn("user"), app.LoggedIn("admin"), DemoFlowId);
            var back = OpenApi(client, "GetBackSteps", new JObject { { "token", token }, { "taskid", task.Value<string>("Id") } })["data"].Single();
            Assert.Equal(Step1, back.Value<string>("id"));
            // An unknown task id gives success false instead of an error body.
            Assert.False(OpenApi(client, "GetBackSteps", new JObject { { "token", token }, { "taskid", "x" } }).Value<bool>("success"));
            Assert.True(OpenApi(client, "GetStepFormAddress", new JObject { { "token", token }, { "flowid", DemoFlowId }, { "stepid", Step1 } }).Value<bool>("success"));
        }

        [Fact]
        public void InstanceManagerDesignatesAndMovesThroughThePages()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var task = Start(user, admin);
            var taskId = task.Value<string>("Id");
            Assert.Contains("designate('" + taskId + "')", FlowRunPageTests.Page(admin, "FlowTask/InstanceManage?groupid=" + task.Value<string>("GroupId")));
            Assert.Contains("SaveDesignate?taskid=" + taskId, FlowRunPageTests.Page(admin, "FlowTask/Designate?taskid=" + taskId));
            // An empty user is refused with 没有选择指派人员 before anything changes.
            Assert.Equal("没有选择指派人员", FlowRunPageTests.PostText(admin, "FlowTask/SaveDesignate?taskid=" + taskId, new Dictionary<string, string> { { "user", "" } }));
            Assert.Equal("指派成功", FlowRunPageTests.PostText(admin, "FlowTask/SaveDesignate?taskid=" + taskId, new Dictionary<string, string> { { "user", "u_" + AppFactory.UserId } }));
            // After designating, the task of the group sits with the user, and Single checks that
            // he holds exactly one.
            var userTask = Waits(user).Single(p => p.Value<string>("GroupId") == task.Value<string>("GroupId")).Value<string>("Id");

            // The go-to page has one member field per step, named "member_" plus the step id.
            var goTo = FlowRunPageTests.Page(admin, "FlowTask/GoTo?taskid=" + userTask);
            Assert.Contains("name=\"member_" + Step1 + "\"", goTo);
            // The member field name must match the page's pattern for the chosen step, and the
            // token comes from the go-to page itself.
            var form = new Dictionary<string, string> { { "__RequestVerificationToken", Token(goTo) }, { "step", Step1 }, { "member_" + Step1, "u_" + AppFactory.AdminId } };
            Assert.Equal("跳转成功", FlowRunPageTests.PostText(admin, "FlowTask/SaveGoTo?taskid=" + userTask, form));
            // Going to Step1 with the administrator as member leaves his wait in the group at
            // 填写请示.
            Assert.Equal("填写请示", Waits(admin).Single(p => p.Value<string>("GroupId") == task.Value<string>("GroupId")).Value<string>("StepName"));
        }

        [Fact]
        public void HastenEntrustAndSubFlowPages()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var task = Start(user, admin);
            // The first row of the group's process gives the task id used as the hastened task.
            var first = AppFactory.Get(user, Api + "GetProcess?groupid=" + task.Value<string>("GroupId"))["data"].First().Value<string>("Id");
            var query = "?hastentaskid=" + first + "&hastengroupid=" + task.Value<string>("GroupId");
            var hasten = FlowRunPageTests.Page(user, "FlowTask/Hasten" + query);
            // The hasten page lists the administrator by his bare id, without the "u_" prefix used
            // in member values.
            Assert.Contains("value=\"" + AppFactory.AdminId + "\"", hasten);
            var form = new Dictionary<string, string> { { "__RequestVerificationToken", Token(hasten) }, { "UserId", AppFactory.AdminId }, { "Model", "0" }, { "Contents", "请尽快审批" } };
            Assert.Equal("催办成功", FlowRunPageTests.PostText(user, "FlowTask/HastenSave" + query, form));
            // Bad ids still give a 200 page, whose script alerts 参数错误.
            Assert.Contains("alert('参数错误')", FlowRunPageTests.Page(user, "FlowTask/Hasten?hastentaskid=x&hastengroupid=x"));

            Assert.Contains("QueryMyEntrust", FlowRunPageTests.Page(admin, "FlowTask/MyEntrust"));
            Assert.Empty(JObject.Parse(FlowRunPageTests.PostText(user, "FlowTask/QueryMyEntrust", new Dictionary<string, string> { { "rows", "1000" }, { "flowid", FlowId }, { "title", "no such title" } }))["rows"]);
            // A random task id is answered with 未找到当前任务.
            Assert.Equal("未找到当前任务", FlowRunPageTests.PostText(admin, "FlowTask/EntrustWithdrawTask?taskid=" + System.Guid.NewGuid()));
            var entrustId = System.Guid.NewGuid().ToString();
            // Entrust row written straight to the table: the administrator entrusts the sample
            // flow to the user from yesterday to tomorrow, and WriteTime reuses the start time.
            FlowRunTests.Scalar("INSERT INTO RF_FlowEntrust(Id,UserId,ToUserId,FlowId,StartTime,EndTime,WriteTime) VALUES({0},{1},{2},{3},{4},{5},{4})",
                entrustId, AppFactory.AdminId, "u_" + AppFactory.UserId, FlowId, System.DateTime.Now.AddDays(-1), System.DateTime.Now.AddDays(1));
            // The finally block deletes the entrust row even when the submit fails, so the row
            // does not reach other tests.
            try
            {
                Assert.True(Submit(user, FlowId, null, Step2, "u_" + AppFactory.AdminId).Value<bool>("success"));
            }
            finally
            {
                FlowRunTests.Scalar("DELETE FROM RF_FlowEntrust WHERE Id={0}", entrustId);
            }
            var entrusted = JObject.Parse(FlowRunPageTests.PostText(admin, "FlowTask/QueryMyEntrust", new Dictionary<string, string> { { "rows", "1000" } }))["rows"].First(p => p.Value<string>("Opation").Contains("withdraw("));
            // Withdrawing by the entrust row's id answers 收回成功.
            Assert.Equal("收回成功", FlowRunPageTests.PostText(admin, "FlowTask/EntrustWithdrawTask?taskid=" + entrusted.Value<string>("id")));
            // A task that started no sub-flow renders the sub-flow page with an empty rows array.
            Assert.Contains("var rows = [];", FlowRunPageTests.Page(admin, "FlowTask/DetailSubFlow?taskid=" + task.Value<string>("Id")));
        }

        [Fact]
        public void SolicitedUserListsAndAnswersTheOpinion()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var task = Start(user, admin);
            Assert.True(AppFactory.Post(admin, Api + "SolicitOpinion?taskid=" + task.Value<string>("Id"), new Dictionary<string, string> { { "receiver", "u_" + AppFactory.UserId }, { "note", "请提意见" } }).Value<bool>("success"));
            Assert.Contains("QueryMySolicitOpinions?a=1", FlowRunPageTests.Page(user, "FlowRun/MySolicitOpinions?a=1"));
            var rows = JObject.Parse(FlowRunPageTests.PostText(user, "FlowRun/QueryMySolicitOpinions", new Dictionary<string, string> { { "IsReturn", "0" }, { "rows", "1000" } }))["rows"];
            // The opinion row for this instance is found by the group id inside its operation
            // HTML.
            var row = rows.Single(p => p.Value<string>("Opation").Contains("groupid=" + task.Value<string>("GroupId")));
            Assert.Equal("请提意见", row.Value<string>("SendContents"));
            // Takes the task url out of the edit('/LorbeRiaCore/...') call without the prefix,
            // because Page adds it again.
            var url = Regex.Match(row.Value<string>("Opation"), "edit\\('/LorbeRiaCore/([^']+)'").Groups[1].Value;
            var page = FlowRunPageTests.Page(user, url);
            Assert.Contains("id=\"comment\" name=\"comment\"", page);
            // The administrator, who is not the asked user, is refused the same page.
            Assert.Contains("未找到当前任务", FlowRunPageTests.Page(admin, url));
            var id = row.Value<string>("id");
            var saved = JObject.Parse(FlowRunPageTests.PostText(user, "FlowRun/MySolicitOpinionsReturnSave", new Dictionary<string, string> { { "__RequestVerificationToken", Token(page) }, { "comment", "同意" }, { "attachment", "" }, { "id", id } }));
            Assert.Equal(1, saved.Value<int>("success"));
            Assert.Equal(0, JObject.Parse(FlowRunPageTests.PostText(user, "FlowRun/MySolicitOpinionsReturnSave", new Dictionary<string, string> { { "__RequestVerificationToken", Token(page) }, { "comment", "再次" }, { "id", id } })).Value<int>("success"));
            // After the answer, the asker's list of solicitations marks it returned.
            Assert.True(AppFactory.Get(admin, Api + "GetSolicitOpinion?taskid=" + task.Value<string>("Id"))["data"].Single().Value<bool>("isReturn"));
            // Reopening the answered task shows the request's note section.
            Assert.Contains("征求说明：", FlowRunPageTests.Page(user, url));
            // The add-write page builds on frame.formSubmit; openerid is passed as given.
            Assert.Contains("frame.formSubmit(opts)", FlowRunPageTests.Page(admin, "FlowRun/AddWrite?openerid=t1"));
        }

        [Fact]
        public void ArchivePageListsTheArchivesOfArchiveSteps()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var task = Start(user, admin);
            // Completes the administrator's task in a batch; the result is not checked, and the
            // archive list below shows the step was archived.
            AppFactory.Post(admin, Api + "WaitBatchExecute", new Dictionary<string, string> { { "taskids", task.Value<string>("Id") }, { "comment", "归档" } });
            Assert.Contains("query?appid=a", FlowRunPageTests.Page(admin, "FlowArchive/Index?appid=a"));
            var rows = JObject.Parse(FlowRunPageTests.PostText(admin, "FlowArchive/Query", new Dictionary<string, string> { { "FlowID", FlowId }, { "rows", "1000" } }))["rows"];
            Assert.Contains(rows, p => p.Value<string>("Opation").Contains(task.Value<string>("Id")));
            Assert.Empty(JObject.Parse(FlowRunPageTests.PostText(admin, "FlowArchive/Query", new Dictionary<string, string> { { "flowTitle", "no such title" } }))["rows"]);
            // The user is refused the archive page with "code":403 in a success body.
            Assert.Contains("\"code\":403", user.GetStringAsync(Core + "FlowArchive/Index").Result);
        }

        private static JObject Submit(HttpClient client, string flowId, JObject task, string toStep, string member)
        {
            var steps = toStep == null ? "[]" : "[{\"id\":\"" + toStep + "\",\"member\":\"" + member + "\"}]";
            var form = new Dictionary<string, string>
            {
                { "params", "{\"type\":\"submit\",\"steps\":" + steps + "}" }, { "flowid", flowId }, { "comment", "" },
                { "taskid", task?.Value<string>("Id") ?? "" }, { "groupid", task?.Value<string>("GroupId") ?? "" }, { "stepid", task?.Value<string>("StepId") ?? "" }
            };
            return AppFactory.Post(client, Api + "Execute", form);
        }

        /// <summary>
        /// A copy of the sample flow whose second step starts the sample flow as a sub-flow (activation event: TestController.SubFlowActive):
        /// the step's receiver gets the sub-flow's first task, and when the sub-flow completes the main task is submitted and the main flow ends.
        /// </summary>
        [Fact]
        public void SubFlowStartsOnAStepAndTheMainFlowContinuesWhenItCompletes()
        {
            var mainFlowId = SubFlowMainFlow();
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var before = Waits(admin).Select(p => p.Value<string>("Id")).ToList();
            // Starting the main flow sends step 2 to the administrator, and that step starts the
            // sample flow as a sub-flow, so he gets two new waits.
            Assert.True(Submit(user, mainFlowId, null, Step2, "u_" + AppFactory.AdminId).Value<bool>("success"));
            var added = Waits(admin).Where(p => !before.Contains(p.Value<string>("Id"))).ToList();
            var mainTask = added.Single(p => p.Value<string>("FlowId") == mainFlowId);
            // The sub-flow task is told apart from the main task only by its flow id.
            var subTask = added.Single(p => p.Value<string>("FlowId") == FlowId);
            Assert.Equal("填写请示", subTask.Value<string>("StepName"));
            // The inner query reads the sub-flow task's InstanceId, and the outer one counts
            // RF_Test rows with that id; exactly one row means the activation event wrote the
            // record once.
            Assert.Equal(1L, System.Convert.ToInt64(FlowRunTests.Scalar("SELECT COUNT(*) FROM RF_Test WHERE Id={0}", FlowRunTests.Scalar("SELECT InstanceId FROM RF_FlowTask WHERE Id={0}", subTask.Value<string>("Id")))));
            Assert.Equal(mainTask.Value<string>("Id"), AppFactory.Get(admin, Api + "GetMainFlowInfo?taskid=" + subTask.Value<string>("Id")).Value<string>("Id"));
            Assert.Contains(subTask.Value<string>("GroupId"), FlowRunPageTests.Page(admin, "FlowTask/DetailSubFlow?taskid=" + mainTask.Value<string>("Id")));

            // While the sub-flow runs, only one task of the main group stays open: the main step-2
            // task.
            Assert.True(Submit(admin, FlowId, subTask, Step2, "u_" + AppFactory.AdminId).Value<bool>("success"));
            Assert.Equal(1, AppFactory.Get(user, Api + "GetProcess?groupid=" + mainTask.Value<string>("GroupId"))["data"].Count(p => p.Value<string>("Status") != "已完成"));
            var subStep2 = Waits(admin).Single(p => p.Value<string>("GroupId") == subTask.Value<string>("GroupId"));
            // Submitting the sub-flow's last step with no steps ends the sub-flow; every main
            // process row then shows 已完成.
            Assert.True(Submit(admin, FlowId, subStep2, null, null).Value<bool>("success"));
            Assert.All(AppFactory.Get(user, Api + "GetProcess?groupid=" + mainTask.Value<string>("GroupId"))["data"], p => Assert.Equal("已完成", p.Value<string>("Status")));
        }

        /// <summary>
        /// The copy of the sample flow whose second step starts the sample flow as a sub-flow; returns its id.
        /// </summary>
        private static string SubFlowMainFlow()
        {
            // Fixed id, so each test that calls this works on the same copy.
            const string mainFlowId = "f9000000-0000-4000-8000-000000000012";
            // The copy keeps DesignerJSON but swaps the flow id inside RunJSON and replaces the
            // step's exact sub-flow fragment with one naming the sample flow and
            // TestController.SubFlowActive; if the text differs, REPLACE changes nothing and the
            // copy has no sub-flow.
            FlowRunTests.Scalar("INSERT IGNORE INTO RF_Flow(Id,Name,FlowType,Status,CreateDate,CreateUser,DesignerJSON,RunJSON,Note) SELECT {0},'子流程测试主流程',FlowType,Status,CreateDate,CreateUser,DesignerJSON,"
                + "REPLACE(REPLACE(RunJSON,{1},{2}),'\"SubFlowId\":\"00000000-0000-0000-0000-000000000000\",\"SubFlowStrategy\":0,\"TaskType\":0,\"SubFlowActiveBefore\":null',{3}),Note FROM RF_Flow WHERE Id={4}",
                mainFlowId, "\"Id\":\"" + FlowId + "\"", "\"Id\":\"" + mainFlowId + "\"",
                "\"SubFlowId\":\"" + FlowId + "\",\"SubFlowStrategy\":0,\"TaskType\":0,\"SubFlowActiveBefore\":\"LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers.TestController.SubFlowActive\"", FlowId);
            return mainFlowId;
        }

        /// <summary>
        /// Add-write on the sub-flow step: the added handler's task starts no second sub-flow.
        /// </summary>
        [Fact]
        public void AddWriteOnASubFlowStepStartsNoSecondSubFlow()
        {
            var mainFlowId = SubFlowMainFlow();
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var before = Waits(admin).Select(p => p.Value<string>("Id")).ToList();
            Assert.True(Submit(user, mainFlowId, null, Step2, "u_" + AppFactory.AdminId).Value<bool>("success"));
            // The main task is picked among the new waits by its flow id, because the sub-flow's
            // task is new too.
            var mainTask = Waits(admin).Single(p => !before.Contains(p.Value<string>("Id")) && p.Value<string>("FlowId") == mainFlowId);
            // Add-write on the main step-2 task with the user as the added member; addtype and
            // writetype are passed as "1".
            var form = new Dictionary<string, string>
            {
                { "params", "{\"type\":\"addwrite\",\"addwrite\":{\"addtype\":\"1\",\"writetype\":\"1\",\"member\":\"u_" + AppFactory.UserId + "\"}}" },
                { "flowid", mainFlowId }, { "taskid", mainTask.Value<string>("Id") }, { "groupid", mainTask.Value<string>("GroupId") }, { "stepid", Step2 }, { "comment", "" }
            };
            Assert.True(AppFactory.Post(admin, Api + "Execute", form).Value<bool>("success"));
            // Exactly one task in the main group refers to a sub-flow group, so the add-write task
            // did not start a second one.
            Assert.Equal(1L, System.Convert.ToInt64(FlowRunTests.Scalar("SELECT COUNT(*) FROM RF_FlowTask WHERE GroupId={0} AND SubFlowGroupId IS NOT NULL", mainTask.Value<string>("GroupId"))));
        }

        private const string DynamicFlowId = "f9000000-0000-4000-8000-000000000013";

        /// <summary>
        /// In a copy of the sample flow whose second step is dynamic (Dynamic 2, members from field f2), the plain user saves a form
        /// naming the administrator and himself in f2, then sends to the two steps the send dialog offers for them; returns the saved task.
        /// </summary>
        private JObject SendToDynamicSteps(HttpClient user, string parallelOrSerial)
        {
            // Copies the sample flow and changes its exact "Archives":1,"Dynamic":0 text into a
            // dynamic step read from field f2, with archiving off.
            FlowRunTests.Scalar("INSERT IGNORE INTO RF_Flow(Id,Name,FlowType,Status,CreateDate,CreateUser,DesignerJSON,RunJSON,Note) SELECT {0},'动态步骤测试',FlowType,Status,CreateDate,CreateUser,DesignerJSON,"
                + "REPLACE(REPLACE(RunJSON,{1},{2}),'\"Archives\":1,\"Dynamic\":0','\"Archives\":0,\"Dynamic\":2,\"DynamicField\":\"f2\"'),Note FROM RF_Flow WHERE Id={3}",
                DynamicFlowId, "\"Id\":\"" + FlowId + "\"", "\"Id\":\"" + DynamicFlowId + "\"", FlowId);
            var title = "动态" + System.Guid.NewGuid().ToString("N");
            // A save writes the form record into RF_Test through the given connection, with f1 as
            // the title and f2 holding two comma-separated members.
            var form = new Dictionary<string, string>
            {
                { "params", "{\"type\":\"save\"}" }, { "flowid", DynamicFlowId }, { "comment", "" }, { "form_instanceid", "" }, { "form_dbconnid", "F0000000-0000-4000-8000-000000000001" },
                { "form_dbtable", "RF_Test" }, { "form_dbtableprimarykey", "Id" }, { "form_titlefield", "f1" }, { "RF_Test-f1", title }, { "RF_Test-f2", "u_" + AppFactory.AdminId + ",u_" + AppFactory.UserId }
            };
            Assert.True(AppFactory.Post(user, Api + "Execute", form).Value<bool>("success"));
            var task = Waits(user).Single(p => p.Value<string>("Title") == title);
            var query = $"?flowid={DynamicFlowId}&stepid={Step1}&taskid={task["Id"]}&groupid={task["GroupId"]}";
            // The send dialog expands the dynamic step into one step per member in f2, named the
            // step name with the member's name in parentheses.
            var dynamicSteps = AppFactory.Post(user, Api + "GetSendSteps" + query)["dynamicSteps"];
            Assert.Equal(new[] { "领导审批(管理员)", "领导审批(" + FlowRunTests.Scalar("SELECT Name FROM RF_User WHERE Id={0}", AppFactory.UserId) + ")" }, dynamicSteps["steps"].Select(p => p.Value<string>("name")));
            // Sends the original Step2 entry named dynamictask followed by each expanded step,
            // with its preceding step, the parallel-or-serial flag and its members.
            var steps = new JArray(new JObject { { "id", Step2 }, { "name", "dynamictask" } });
            foreach (var step in dynamicSteps["steps"])
            {
                steps.Add(new JObject { { "id", step["id"] }, { "name", step["name"] }, { "beforestepid", step["beforestepid"] }, { "parallelorserial", parallelOrSerial }, { "member", step["members"] } });
            }
            form["params"] = new JObject { { "type", "submit" }, { "steps", steps } }.ToString();
            form["taskid"] = task.Value<string>("Id");
            form["groupid"] = task.Value<string>("GroupId");
            form["stepid"] = Step1;
            // The instance id from the save makes the submit work on the record the save wrote.
            form["form_instanceid"] = task.Value<string>("InstanceId");
            Assert.True(AppFactory.Post(user, Api + "Execute", form).Value<bool>("success"));
            return task;
        }

        /// <summary>
        /// Serial dynamic steps: only the first receiver gets a task, he sends on to the second step's member, who can send back;
        /// the designer shows the group's flow with the dynamic step replaced.
        /// </summary>
        [Fact]
        public void DynamicStepExpandsFromTheFieldValueIntoSerialSteps()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var task = SendToDynamicSteps(user, "0");
            // Serial mode "0": only the first expanded step's member, the administrator, gets a
            // task.
            var first = Waits(admin).Single(p => p.Value<string>("GroupId") == task.Value<string>("GroupId"));
            Assert.Equal("领导审批(管理员)", first.Value<string>("StepName"));
            Assert.DoesNotContain(Waits(user), p => p.Value<string>("GroupId") == task.Value<string>("GroupId"));
            // From the first dynamic step, the single next step is the second one, whose member is
            // the user.
            var next = AppFactory.Post(admin, Api + $"GetSendSteps?flowid={DynamicFlowId}&stepid={first["StepId"]}&taskid={first["Id"]}&groupid={first["GroupId"]}")["steps"].Single();
            Assert.Equal("u_" + AppFactory.UserId, next.Value<string>("members"));
            Assert.True(Submit(admin, DynamicFlowId, first, next.Value<string>("id"), next.Value<string>("members")).Value<bool>("success"));
            var second = Waits(user).Single(p => p.Value<string>("GroupId") == task.Value<string>("GroupId"));
            Assert.Contains("flowFinish(a);", FlowRunPageTests.Page(user, $"FlowRun/Index?flowid={DynamicFlowId}&taskid={second["Id"]}&groupid={second["GroupId"]}&stepid={second["StepId"]}"));
            var back = AppFactory.Post(user, Api + $"GetBackSteps?flowid={DynamicFlowId}&stepid={second["StepId"]}&taskid={second["Id"]}&groupid={second["GroupId"]}")["steps"].Single();
            Assert.Equal(first.Value<string>("StepId"), back.Value<string>("id"));
            // Asked with the group id, the designer returns this instance's steps: Step1 and the
            // two dynamic steps make 3, and Step2 is gone.
            var designer = AppFactory.Get(admin, "/LorbeRiaApi/FlowDesign/GetFlowJson?flowid=" + DynamicFlowId + "&groupid=" + task.Value<string>("GroupId"));
            Assert.Equal(3, designer["steps"].Count());
            Assert.DoesNotContain(designer["steps"], p => p.Value<string>("id") == Step2);
        }

        /// <summary>
        /// Parallel dynamic steps (parallelorserial 1): both members get their task at once; the go-to page offers the group's steps.
        /// </summary>
        [Fact]
        public void ParallelDynamicStepsAreAllSentAtOnce()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var task = SendToDynamicSteps(user, "1");
            var adminTask = Waits(admin).Single(p => p.Value<string>("GroupId") == task.Value<string>("GroupId"));
            // Parallel mode: the user holds one task at the same time as the administrator.
            Assert.Single(Waits(user), p => p.Value<string>("GroupId") == task.Value<string>("GroupId"));
            Assert.Contains("领导审批(管理员)", FlowRunPageTests.Page(admin, "FlowTask/GoTo?taskid=" + adminTask.Value<string>("Id")));
        }

        /// <summary>
        /// A solicited opinion asked with visibility 20 is private: the process shows it to the asker and the asked user only.
        /// </summary>
        [Fact]
        public void PrivateSolicitedOpinionIsHiddenFromOthersInTheProcess()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var task = Start(user, admin);
            // Two solicitations to the administrator himself, first with visibility 20 and then 0.
            foreach (var visibility in new[] { "20", "0" })
            {
                var asked = AppFactory.Post(admin, Api + "SolicitOpinion?taskid=" + task.Value<string>("Id"), new Dictionary<string, string> { { "receiver", "u_" + AppFactory.AdminId }, { "visibility", visibility } });
                Assert.True(asked.Value<bool>("success"));
            }
            var opinions = JObject.Parse(FlowRunPageTests.PostText(admin, "FlowRun/QueryMySolicitOpinions", new Dictionary<string, string> { { "IsReturn", "0" }, { "rows", "1000" } }))["rows"]
                .Where(p => p.Value<string>("Opation").Contains("groupid=" + task.Value<string>("GroupId"))).ToList();
            Assert.Equal(2, opinions.Count);
            foreach (var opinion in opinions)
            {
                // OtherType holds the visibility asked for, so each answer text names it, as in
                // 意见20.
                var visibility = FlowRunTests.Scalar("SELECT OtherType FROM RF_FlowTask WHERE Id={0}", opinion.Value<string>("id")).ToString();
                FlowRunPageTests.PostText(admin, "FlowRun/MySolicitOpinionsReturnSave", new Dictionary<string, string> { { "comment", "意见" + visibility }, { "id", opinion.Value<string>("id") } });
            }
            var comments = AppFactory.Get(user, Api + "GetProcess?groupid=" + task.Value<string>("GroupId"))["data"].Select(p => p.Value<string>("Comments")).ToList();
            Assert.Contains("意见0", comments);
            Assert.DoesNotContain("意见20", comments);
            Assert.Contains("意见20", AppFactory.Get(admin, Api + "GetProcess?groupid=" + task.Value<string>("GroupId"))["data"].Select(p => p.Value<string>("Comments")));
        }
    }
}
