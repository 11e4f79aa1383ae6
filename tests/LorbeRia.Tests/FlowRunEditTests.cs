using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Flow run outside the engine's main path: a published form run and saved on its own (with the program's edit event),
    /// the step information, a step executed from JSON, and the form save result page.
    /// </summary>
    [Collection("app")]
    public class FlowRunEditTests
    {
        private const string Api = "/LorbeRiaApi/FlowRun/";
        private const string FormApp = "12000000-0000-4000-8005-000000000002";
        private const string FormId = "12000000-0000-4000-8004-000000000001";
        private const string Conn = "F0000000-0000-4000-8000-000000000001";
        private const string FlowId = "f9000000-0000-4000-8000-000000000001";
        private const string Step2 = "f9100000-0000-4000-8000-000000000002";
        private readonly AppFactory app;

        /// <summary>
        /// What the programs' edit event received, by program id.
        /// </summary>
        private static readonly Dictionary<Guid, Dictionary<string, object>> editEvents = new Dictionary<Guid, Dictionary<string, object>>();

        public FlowRunEditTests(AppFactory app)
        {
            this.app = app;
        }

        /// <summary>
        /// Edit event of the test program, called by name after a save.
        /// </summary>
        public static void RecordEditEvent(Dictionary<string, object> args)
        {
            editEvents[(Guid)args["ProgramId"]] = args;
        }

        private static Dictionary<string, string> FormData(string instanceId, string f1)
        {
            return new Dictionary<string, string>
            {
                { "form_dbconnid", Conn }, { "form_dbtable", "RF_Test" }, { "form_dbtableprimarykey", "Id" }, { "form_instanceid", instanceId }, { "RF_Test-f1", f1 }, { "RF_Test-f16", "9" }
            };
        }

        [Fact]
        public void FormIsSavedReadAndRunsTheProgramEditEvent()
        {
            var admin = app.LoggedIn("admin");
            var program = AppFactory.Post(admin, "/LorbeRiaApi/ProgramDesign/SaveAttr", new Dictionary<string, string>
            {
                { "Name", "编辑事件" }, { "Type", "B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A03" }, { "ConnId", Conn }, { "DefaultSort", "f16" },
                { "SqlString", "SELECT Id,f1 FROM RF_Test" }, { "FormId", FormApp }, { "EditEvents", "LorbeRia.Tests.FlowRunEditTests.RecordEditEvent" }
            }).Value<string>("id");

            var added = AppFactory.Post(admin, Api + "SaveEditData?programid=" + program, FormData("", "编辑A"));
            Assert.Equal("保存成功", added.Value<string>("msg"));
            var instanceId = added.Value<string>("instanceid");
            Assert.Equal((instanceId, 0), ((string)editEvents[Guid.Parse(program)]["InstanceId"], (int)editEvents[Guid.Parse(program)]["EditModel"]));
            AppFactory.Post(admin, Api + $"SaveEditData?programid={program}&instanceid={instanceId}", FormData(instanceId, "编辑B"));
            Assert.Equal(1, (int)editEvents[Guid.Parse(program)]["EditModel"]);

            var run = AppFactory.Post(admin, Api + $"GetEditRun?applibraryid={FormApp}&instanceid={instanceId}")["form"];
            Assert.Equal(("编辑B", "9", FormId), (run["data"].Value<string>("RF_TEST-F1"), run["data"].Value<string>("RF_TEST-F16"), run["data"].Value<string>("form_id")));
            var preview = AppFactory.Post(admin, Api + "GetEditRun?previewformid=" + FormId, new Dictionary<string, string> { { "attrjson", "{\"dbTable\":\"RF_Test1\"}" } })["form"];
            Assert.Equal("RF_Test1", preview.Value<string>("table"));
            Assert.Equal("步骤没有设置表单", AppFactory.Post(admin, Api + "GetEditRun?applibraryid=x&programid=" + program).Value<string>("msg"));
            Assert.Equal("请先保存再预览", AppFactory.Post(admin, Api + "GetEditRun?applibraryid=x").Value<string>("msg"));
        }

        [Fact]
        public void FailedSaveReportsTheDatabaseErrorAndStoresNothing()
        {
            var admin = app.LoggedIn("admin");
            var form = FormData("", "类型错误" + Guid.NewGuid().ToString("N"));
            form["RF_Test-f16"] = "abc";
            var failed = AppFactory.Post(admin, Api + "SaveEditData", form);
            Assert.Equal((false, null), (failed.Value<bool>("success"), failed.Value<string>("instanceid")));
            Assert.StartsWith("保存失败：Incorrect integer value: 'abc'", failed.Value<string>("msg"));
            Assert.Contains("var issuccess = \"1\" == \"0\";", admin.PostAsync("/LorbeRiaCore/FlowRun/FormEditSave", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);
            Assert.Equal(0, new Business.DbConnection().GetDataContext(Guid.Parse(Conn)).GetDataTable("SELECT * FROM RF_Test WHERE f1={0}", form["RF_Test-f1"]).Rows.Count);
        }

        [Fact]
        public void StepInfoGivesFieldStatusAndNextStepsToTheHandlerOnly()
        {
            var admin = app.LoggedIn("admin");
            var info = AppFactory.Get(admin, Api + "GetStepInfo?flowid=" + FlowId);
            Assert.Equal(0, info["fieldStatus"].Value<int>("RF_TEST-F1"));
            Assert.Equal(("领导审批", "u_" + AppFactory.AdminId), (info["nextSteps"][0].Value<string>("name"), info["nextSteps"][0].Value<string>("members")));
            Assert.Equal("流程ID错误", AppFactory.Get(admin, Api + "GetStepInfo?flowid=x").Value<string>("msg"));
            Assert.Equal("未找到步骤运行时", AppFactory.Get(admin, Api + $"GetStepInfo?flowid={FlowId}&stepid={Guid.NewGuid()}").Value<string>("msg"));

            var user = app.LoggedIn("user");
            Assert.Equal("当前任务不能处理", AppFactory.Get(user, Api + $"GetStepInfo?flowid={FlowId}&stepid={Step2}").Value<string>("msg"));
        }

        [Fact]
        public void ExecuteFromJsonStartsTheFlowForTheSender()
        {
            var admin = app.LoggedIn("admin");
            var title = "JSON发起" + Guid.NewGuid().ToString("N").Substring(0, 6);
            var json = new JObject
            {
                { "flowid", FlowId }, { "senderid", AppFactory.UserId }, { "type", "submit" }, { "title", title },
                { "steps", new JArray(new JObject { { "id", Step2 }, { "member", "u_" + AppFactory.AdminId } }) }
            };
            var sent = AppFactory.Post(admin, Api + "ExecuteFromJSON", new Dictionary<string, string> { { "json", json.ToString() } });
            Assert.Equal("已发送到：领导审批(管理员)", sent.Value<string>("msg"));
            var wait = AppFactory.Post(admin, Api + "GetWait", new Dictionary<string, string> { { "size", "1000" } })["rows"];
            Assert.Contains(wait, p => p.Value<string>("Title") == title && p.Value<string>("StepName") == "领导审批");
            Assert.Equal("处理参数为空", AppFactory.Post(admin, Api + "ExecuteFromJSON", new Dictionary<string, string> { { "json", "{\"flowid\":\"x\"}" } }).Value<string>("msg"));
        }

        [Fact]
        public void FormEditSavePageSavesAndReturnsToTheForm()
        {
            var admin = app.LoggedIn("admin");
            var request = new HttpRequestMessage(HttpMethod.Post, "/LorbeRiaCore/FlowRun/FormEditSave?isrefresparent=1&rf_appopenmodel=1")
            {
                Content = new FormUrlEncodedContent(FormData("", "页面保存"))
            };
            request.Headers.Referrer = new Uri("http://localhost/LorbeRiaCore/Form/Edit?applibraryid=a&instanceid=");
            var page = admin.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
            Assert.Contains("var issuccess = \"1\" == \"1\";", page);
            Assert.Matches("var url = 'http://localhost/LorbeRiaCore/Form/Edit\\?applibraryid=a\\\\u0026instanceid=[0-9a-f-]{36}';", page);
            Assert.Contains("var openmodel = \"1\";", page);
            var back = admin.PostAsync("/LorbeRiaCore/FlowRun/FormEditSave?returnurl=/list", new FormUrlEncodedContent(FormData("", "页面保存2"))).Result.Content.ReadAsStringAsync().Result;
            Assert.Contains("var url = '/list';", back);
        }
    }
}
