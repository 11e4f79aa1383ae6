/*
 * Drives the flow-run, task-list, instance and mobile pages over HTTP with two logged-in clients,
 * the plain user and the administrator, sharing the fixture of the "app" collection. Most tests
 * call Start, which submits the sample flow from the user to the administrator through the API and
 * finds the new instance's group id by comparing the user's started list before and after. Each
 * later step picks that instance out of a returned JSON list by GroupId. Page and PostText are
 * internal static so other test classes reuse them. Page requires a 200 answer, while PostText
 * returns any body unchecked, so tests can assert error texts.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Flow run pages: to-do, completed, my starts, instance management.
    /// </summary>
    [Collection("app")]
    public class FlowRunPageTests
    {
        /// <summary>
        /// Prefix that Page and PostText put before every relative url; calls to the API or
        /// resource paths go through the client or AppFactory with their own full path.
        /// </summary>
        private const string Core = "/LorbeRiaCore/";
        private const string FlowId = "f9000000-0000-4000-8000-000000000001";
        private readonly AppFactory app;

        public FlowRunPageTests(AppFactory app)
        {
            this.app = app;
        }

        /// <summary>
        /// Blocks on the request with .Result and asserts status 200, so an error status fails the
        /// test here instead of at a later content assertion.
        /// </summary>
        internal static string Page(HttpClient client, string url)
        {
            var response = client.GetAsync(Core + url).Result;
            Assert.Equal(200, (int)response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// A null form becomes an empty dictionary, so an empty form-encoded body is posted; the
        /// status is not checked, and error texts come back as the result.
        /// </summary>
        internal static string PostText(HttpClient client, string url, Dictionary<string, string> form = null)
        {
            return client.PostAsync(Core + url, new FormUrlEncodedContent(form ?? new Dictionary<string, string>())).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Starts the sample flow as the plain user, sent to the administrator; returns the group id.
        /// </summary>
        private static string Start(HttpClient user)
        {
            // Submits to the second step with the administrator as member, written as "u_" plus
            // his id, the same member format used in every receiver field of these tests.
            var form = new Dictionary<string, string>
            {
                { "params", "{\"type\":\"submit\",\"steps\":[{\"id\":\"f9100000-0000-4000-8000-000000000002\",\"member\":\"u_" + AppFactory.AdminId + "\"}]}" },
                { "flowid", FlowId }, { "comment", "" }
            };
            // The user may already have started instances in earlier tests on the shared fixture,
            // so the list is taken before the submit; Except then leaves only the new group, and
            // Single fails unless exactly one new group appeared.
            var before = MyStartGroups(user);
            Assert.True(AppFactory.Post(user, "/LorbeRiaApi/FlowRun/Execute", form).Value<bool>("success"));
            return MyStartGroups(user).Except(before).Single();
        }

        private static List<string> MyStartGroups(HttpClient user)
        {
            // 1000 rows so the whole list fits one page; a group beyond that page would not show
            // up, and Start's comparison would fail.
            return JObject.Parse(PostText(user, "FlowTask/QueryMyStarts", new Dictionary<string, string> { { "rows", "1000" } }))["rows"].Select(p => p.Value<string>("GroupId")).ToList();
        }

        [Fact]
        public void TaskListPagesRenderAndListTheTasks()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var groupId = Start(user);
            // The appid query value is passed through into the query url the page embeds.
            Assert.Contains("QueryWait?appid=a", Page(admin, "FlowTask/Wait?appid=a"));
            Assert.Contains(FlowId, Page(admin, "FlowTask/Wait"));
            // The to-do list is filtered by flow; the "Opation" field, spelled as the server
            // returns it, holds the row's operation HTML with the link that opens the task.
            var waits = JObject.Parse(PostText(admin, "FlowTask/QueryWait", new Dictionary<string, string> { { "flowid", FlowId }, { "rows", "100" } }))["rows"];
            var wait = waits.First(p => p.Value<string>("GroupId") == groupId);
            Assert.Contains("FlowRun/Index?flowid=" + FlowId, wait.Value<string>("Opation"));
            Assert.Contains("QueryCompleted", Page(user, "FlowTask/Completed"));
            // The started instance appears in the user's completed list, and its operation HTML
            // offers withdraw.
            var done = JObject.Parse(PostText(user, "FlowTask/QueryCompleted", new Dictionary<string, string> { { "rows", "100" } }))["rows"].First(p => p.Value<string>("GroupId") == groupId);
            Assert.Contains("withdraw(", done.Value<string>("Opation"));
            Assert.Contains("QueryMyStarts", Page(user, "FlowTask/MyStarts"));
            // Status 0 filters the started list; the row's current step is the second step, 领导审批.
            var started = JObject.Parse(PostText(user, "FlowTask/QueryMyStarts", new Dictionary<string, string> { { "rows", "100" }, { "status", "0" } }))["rows"];
            Assert.Equal("领导审批", started.First(p => p.Value<string>("GroupId") == groupId).Value<string>("CurrentStepName"));
        }

        [Fact]
        public void InstancePagesManageAnInstance()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var groupId = Start(user);
            Assert.Contains("QueryInstance?appid=a", Page(admin, "FlowTask/Instance?appid=a"));
            // GetStringAsync throws on a non-success status, so the refusal arrives as a success
            // response whose body carries "code":403.
            Assert.Contains("\"code\":403", app.LoggedIn("user").GetStringAsync(Core + "FlowTask/Instance").Result);
            var rows = JObject.Parse(PostText(admin, "FlowTask/QueryInstance", new Dictionary<string, string> { { "FlowID", FlowId }, { "rows", "100" } }))["rows"];
            // A freshly started instance shows status 未处理 in the instance query.
            Assert.Equal("未处理", rows.First(p => p.Value<string>("GroupId") == groupId).Value<string>("StatusTitle"));
            Assert.Contains("领导审批", Page(admin, "FlowTask/InstanceManage?groupid=" + groupId));
            var tasks = AppFactory.Get(admin, "/LorbeRiaApi/FlowRun/GetInstanceManageTasks?groupid=" + groupId)["data"];
            // Last() takes the final task in the group's list; the next assertion shows it is the
            // one still at 未处理.
            var taskId = tasks.Last().Value<string>("Id");
            Assert.Contains("selected=\"selected\">未处理", Page(admin, "FlowTask/ChangeStatus?taskid=" + taskId));
            // A non-numeric status is answered with 参数错误 and nothing is saved; status 2 is then
            // accepted.
            Assert.Equal("参数错误", PostText(admin, "FlowTask/SaveStatus?taskid=" + taskId, new Dictionary<string, string> { { "status", "x" } }));
            Assert.Equal("保存成功", PostText(admin, "FlowTask/SaveStatus?taskid=" + taskId, new Dictionary<string, string> { { "status", "2" } }));
            Assert.Equal("删除成功", PostText(admin, "FlowTask/Delete", new Dictionary<string, string> { { "taskid", taskId } }));
            // The second DeleteInstance on the same group answers 未找到流程实例, which shows the first
            // call removed the instance.
            Assert.Equal("删除成功", admin.GetStringAsync(Core + "FlowTask/DeleteInstance?groupid=" + groupId).Result);
            Assert.Equal("未找到流程实例", admin.GetStringAsync(Core + "FlowTask/DeleteInstance?groupid=" + groupId).Result);
        }

        [Fact]
        public void FlowRunPagesStartSendBackAndShowComments()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            // The Starts page links the flow with its id upper-cased, so the expected text uses
            // ToUpper.
            Assert.Contains("FlowRun/Index?flowid=" + FlowId.ToUpper(), Page(user, "FlowRun/Starts"));
            var start = Page(user, "FlowRun/Index?flowid=" + FlowId);
            Assert.Contains("flowSend(a);", start);
            Assert.Contains("scripts/flowRun/common.js", start);
            var waitsBefore = JObject.Parse(PostText(admin, "FlowTask/QueryWait", new Dictionary<string, string> { { "flowid", FlowId }, { "rows", "1000" } }))["rows"].Select(p => p.Value<string>("Id")).ToList();
            // Posts to the page endpoint FlowRun/Execute, not the API; an empty instanceid starts
            // a new instance, and the answer is script text.
            var result = PostText(user, "FlowRun/Execute?flowid=" + FlowId, new Dictionary<string, string>
            {
                { "params", "{\"type\":\"submit\",\"steps\":[{\"id\":\"f9100000-0000-4000-8000-000000000002\",\"member\":\"u_" + AppFactory.AdminId + "\"}]}" },
                { "comment", "页面发送" }, { "instanceid", "" }
            });
            Assert.Contains("var success = \"1\" === \"1\"", result);
            var wait = JObject.Parse(PostText(admin, "FlowTask/QueryWait", new Dictionary<string, string> { { "flowid", FlowId }, { "rows", "1000" } }))["rows"].First(p => !waitsBefore.Contains(p.Value<string>("Id")));
            // The new wait row's step, task and group ids identify the task; the same query is
            // reused for the task page, the FlowBack page and both Execute calls.
            var query = $"?flowid={FlowId}&stepid={wait["StepId"]}&taskid={wait["Id"]}&groupid={wait["GroupId"]}";
            var page = Page(admin, "FlowRun/Index" + query);
            Assert.Contains("flowBack(a);", page);
            Assert.Contains("flowFinish(a);", page);
            // The shared run script may not define flowCompleted.
            Assert.DoesNotContain("function flowCompleted(", admin.GetStringAsync("/LorbeRiaResources/scripts/flowRun/common.js").Result);
            Assert.Contains("页面发送", page);
            // The FlowBack dialog offers the user, who sent the task, as a back member.
            Assert.Contains("value=\"u_" + AppFactory.UserId + "\"", Page(admin, "FlowRun/FlowBack" + query));
            // The same task page opened by the user, who does not hold the task, is refused.
            Assert.Contains("您不能处理该任务", Page(user, "FlowRun/Index" + query));
            // Sends the task back to the first step with the user as member.
            var back = PostText(admin, "FlowRun/Execute" + query, new Dictionary<string, string>
            {
                { "params", "{\"type\":\"back\",\"steps\":[{\"id\":\"f9100000-0000-4000-8000-000000000001\",\"member\":\"u_" + AppFactory.UserId + "\"}]}" }, { "comment", "" }
            });
            Assert.Contains("var success = \"1\" === \"1\"", back);
            // Once the task is sent back, completing it with the same query fails, so the flag
            // compares "0".
            Assert.Contains("var success = \"1\" === \"0\"", PostText(admin, "FlowRun/Execute" + query, new Dictionary<string, string> { { "params", "{\"type\":\"completed\"}" } }));
        }

        /// <summary>
        /// The solicited user's task page has the buttons the Web API gives a solicited-opinion task (print, answer), not the step's.
        /// </summary>
        [Fact]
        public void SolicitedOpinionTaskPageHasTheFixedButtons()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var groupId = Start(user);
            // No flow filter here, so the administrator's task is found among all his waits by
            // group id.
            var adminTask = JObject.Parse(PostText(admin, "FlowTask/QueryWait", new Dictionary<string, string> { { "rows", "1000" } }))["rows"].First(p => p.Value<string>("GroupId") == groupId);
            Assert.True(AppFactory.Post(admin, "/LorbeRiaApi/FlowRun/SolicitOpinion?taskid=" + adminTask["Id"], new Dictionary<string, string> { { "receiver", "u_" + AppFactory.UserId } }).Value<bool>("success"));
            // After the solicitation, the user's new wait in the group is the solicited-opinion
            // task.
            var asked = JObject.Parse(PostText(user, "FlowTask/QueryWait", new Dictionary<string, string> { { "rows", "1000" } }))["rows"].First(p => p.Value<string>("GroupId") == groupId);
            var page = Page(user, $"FlowRun/Index?flowid={FlowId}&taskid={asked["Id"]}&groupid={groupId}");
            Assert.Contains("flowPrint(a);", page);
            Assert.Contains("flowCopyForCompleted(a);", page);
            Assert.DoesNotContain("flowFinish(a);", page);
        }

        /// <summary>
        /// The process page (查看 of the task lists) lists the group's tasks; a bad group id is refused.
        /// </summary>
        [Fact]
        public void DetailPageShowsTheProcess()
        {
            var user = app.LoggedIn("user");
            var groupId = Start(user);
            // The Detail page embeds the process rows as JSON, with each task's step name.
            Assert.Contains("\"StepName\":\"领导审批\"", Page(user, $"FlowTask/Detail?flowid={FlowId}&groupid={groupId}"));
            // Page asserts 200, so the error text 参数错误 comes with a success status.
            Assert.Equal("参数错误", Page(user, "FlowTask/Detail?flowid=x&groupid=x"));
        }

        /// <summary>
        /// 退回 on the instance management page returns an open task to the previous step's handler, answering with the result text.
        /// </summary>
        [Fact]
        public void InstanceManageBackReturnsTheTask()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var groupId = Start(user);
            Assert.Contains("back('", Page(admin, "FlowTask/InstanceManage?groupid=" + groupId));
            var task = AppFactory.Get(admin, "/LorbeRiaApi/FlowRun/GetInstanceManageTasks?groupid=" + groupId)["data"].Last().Value<string>("Id");
            // Going back answers with the text of the previous step and its handler; the empty
            // appid is accepted.
            Assert.Equal("已退回到：填写请示(普通用户)", admin.GetStringAsync(Core + "FlowTask/Back?taskid=" + task + "&appid=").Result);
            // An unknown task id is answered with 未找到任务.
            Assert.Equal("未找到任务", admin.GetStringAsync(Core + "FlowTask/Back?taskid=x").Result);
        }

        /// <summary>
        /// 查看 on the archive list opens the archive written when the archiving step was completed.
        /// </summary>
        [Fact]
        public void PrintPageShowsTheArchive()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var groupId = Start(user);
            var task = AppFactory.Get(admin, "/LorbeRiaApi/FlowRun/GetInstanceManageTasks?groupid=" + groupId)["data"].Last().Value<string>("Id");
            // The first eight characters of the task id make the comment distinct among the
            // archives of earlier runs.
            var comment = "归档意见" + task.Substring(0, 8);
            // Completes step 2 with an HTML tag in the comment and HTML in form_body_div_textarea,
            // so the print page's handling of each can be checked.
            var completed = PostText(admin, $"FlowRun/Execute?flowid={FlowId}&stepid=f9100000-0000-4000-8000-000000000002&taskid={task}&groupid={groupId}", new Dictionary<string, string> { { "params", "{\"type\":\"completed\"}" }, { "comment", comment + "<i>同意</i>" }, { "form_body_div_textarea", "<p>表单" + comment + "</p>" } });
            Assert.Contains("var success = \"1\" === \"1\"", completed);
            // The archive id is read straight from RF_FlowArchive by the completed task's id.
            var archive = FlowRunTests.Scalar("SELECT Id FROM RF_FlowArchive WHERE TaskId={0}", task).ToString();
            var print = Page(admin, "FlowRun/Print?archiveid=" + archive);
            Assert.Contains(comment + "&lt;i&gt;同意&lt;/i&gt;", print);
            Assert.Contains("<p>表单" + comment + "</p>", print);
            Assert.Equal("ID错误", Page(admin, "FlowRun/Print?archiveid=x"));
        }

        [Fact]
        public void MobilePagesListTasksAndStartableFlows()
        {
            var user = app.LoggedIn("user");
            var admin = app.LoggedIn("admin");
            var groupId = Start(user);
            Assert.Contains("../Api/Mobile/QueryWaitTask", Page(admin, "Mobile/WaitTask"));
            Assert.Contains("../Api/Mobile/QueryCompletedTask", Page(user, "Mobile/CompletedTask"));
            // QueryStatrFlow is spelled as the page and route spell it.
            Assert.Contains("../Api/Mobile/QueryStatrFlow", Page(user, "Mobile/StartFlow"));
            var waits = JObject.Parse(PostText(admin, "Api/Mobile/QueryWaitTask", new Dictionary<string, string> { { "title", "示例请示" }, { "pagenumber", "1" } }));
            Assert.Contains(waits["data"], p => p.Value<string>("GroupId") == groupId);
            // hasnext is 1 exactly when the total exceeds 10, which is one page: a total of 11
            // gives 1, and a total of 10 gives 0.
            Assert.Equal(waits.Value<int>("total") > 10 ? 1 : 0, waits.Value<int>("hasnext"));
            // A title that matches nothing gives an empty data array, not an error.
            Assert.Empty(JObject.Parse(PostText(admin, "Api/Mobile/QueryWaitTask", new Dictionary<string, string> { { "title", "没有这个标题" } }))["data"]);
            Assert.Contains(JObject.Parse(PostText(user, "Api/Mobile/QueryCompletedTask", new Dictionary<string, string> { { "pagenumber", "1" } }))["data"], p => p.Value<string>("GroupId") == groupId);
            var starts = JArray.Parse(PostText(user, "Api/Mobile/QueryStatrFlow"));
            // Startable flows come grouped, each group with a "flows" array; SelectMany flattens
            // them to find the sample flow and its icon.
            Assert.Contains(starts.SelectMany(p => p["flows"]), p => p.Value<string>("id") == FlowId && p.Value<string>("ico") == "fa-pencil-square-o");
        }
    }
}
