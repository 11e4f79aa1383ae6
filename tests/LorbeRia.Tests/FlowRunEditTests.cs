/*
 * Covers flow run actions outside the normal send path. These are a form saved and reopened on its
 * own, sub-table rows saved with the main row, step field checks, file fields, failed saves, step
 * information, a step executed from JSON, and the page that wraps a form save. Saves go to
 * SaveEditData with form fields built by one helper that names the connection, table, key and
 * instance. An empty instance id adds a row; a given one updates it. A test program's edit event
 * calls back a static method here, which records its arguments in a static dictionary keyed by
 * program id for the test to inspect. Several tests read RF_Test directly through a scalar query
 * helper from the run tests to check what was stored.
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
    /// Flow run outside the engine's main path: a published form run and saved on its own (with the program's edit event),
    /// the step information, a step executed from JSON, and the form save result page.
    /// </summary>
    [Collection("app")]
    public class FlowRunEditTests
    {
        /// <summary>
        /// Base route of the flow run actions tested here.
        /// </summary>
        private const string Api = "/LorbeRiaApi/FlowRun/";
        /// <summary>
        /// App library entry of the published form used for editing and reopening.
        /// </summary>
        private const string FormApp = "12000000-0000-4000-8005-000000000002";
        /// <summary>
        /// Form id that GetEditRun reports in form_id and that previews open.
        /// </summary>
        private const string FormId = "12000000-0000-4000-8004-000000000001";
        private const string Conn = "F0000000-0000-4000-8000-000000000001";
        /// <summary>
        /// Lowercase sample flow id, also used as the text replaced when copying the flow's run
        /// JSON.
        /// </summary>
        private const string FlowId = "f9000000-0000-4000-8000-000000000001";
        /// <summary>
        /// Second step of the sample flow, whose handler is the admin.
        /// </summary>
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
            // Called by name from the program's EditEvents setting. ProgramId must hold a boxed
            // Guid or the cast throws, and a later save of the same program overwrites the earlier
            // entry.
            editEvents[(Guid)args["ProgramId"]] = args;
        }

        /// <summary>
        /// Field keys are table name, a dash and field name. The form_db entries tell the save
        /// action which connection, table and key column to write, and an empty instanceId makes it
        /// insert a new row.
        /// </summary>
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
            // Creates a program whose EditEvents names RecordEditEvent, so each save through this
            // program calls it.
            var program = AppFactory.Post(admin, "/LorbeRiaApi/ProgramDesign/SaveAttr", new Dictionary<string, string>
            {
                { "Name", "编辑事件" }, { "Type", "B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A03" }, { "ConnId", Conn }, { "DefaultSort", "f16" },
                { "SqlString", "SELECT Id,f1 FROM RF_Test" }, { "FormId", FormApp }, { "EditEvents", "LorbeRia.Tests.FlowRunEditTests.RecordEditEvent" }
            }).Value<string>("id");

            // No instanceid in the query, so the row is added. The event sees the new instance id
            // and EditModel 0.
            var added = AppFactory.Post(admin, Api + "SaveEditData?programid=" + program, FormData("", "编辑A"));
            Assert.Equal("保存成功", added.Value<string>("msg"));
            var instanceId = added.Value<string>("instanceid");
            Assert.Equal((instanceId, 0), ((string)editEvents[Guid.Parse(program)]["InstanceId"], (int)editEvents[Guid.Parse(program)]["EditModel"]));
            // Saving with the instance id updates the row; the event then reports EditModel 1.
            AppFactory.Post(admin, Api + $"SaveEditData?programid={program}&instanceid={instanceId}", FormData(instanceId, "编辑B"));
            Assert.Equal(1, (int)editEvents[Guid.Parse(program)]["EditModel"]);

            var run = AppFactory.Post(admin, Api + $"GetEditRun?applibraryid={FormApp}&instanceid={instanceId}")["form"];
            // GetEditRun returns the saved values under upper-case TABLE-FIELD keys, together with
            // the form id.
            Assert.Equal(("编辑B", "9", FormId), (run["data"].Value<string>("RF_TEST-F1"), run["data"].Value<string>("RF_TEST-F16"), run["data"].Value<string>("form_id")));
            // A preview with attrjson takes the table from that JSON instead of the stored form.
            var preview = AppFactory.Post(admin, Api + "GetEditRun?previewformid=" + FormId, new Dictionary<string, string> { { "attrjson", "{\"dbTable\":\"RF_Test1\"}" } })["form"];
            Assert.Equal("RF_Test1", preview.Value<string>("table"));
            Assert.Equal("步骤没有设置表单", AppFactory.Post(admin, Api + "GetEditRun?applibraryid=x&programid=" + program).Value<string>("msg"));
            Assert.Equal("请先保存再预览", AppFactory.Post(admin, Api + "GetEditRun?applibraryid=x").Value<string>("msg"));
        }

        /// <summary>
        /// Publishes a form on RF_Test with the one sub-table; returns its id.
        /// </summary>
        internal static string PublishWithSubTable(HttpClient admin, JObject subtable)
        {
            // isnew=1 with empty html publishes a new form only for its table and sub-table
            // settings; the reply's id is the form id.
            return AppFactory.Post(admin, "/LorbeRiaApi/Form/Publish", new Dictionary<string, string>
            {
                { "attJSON", new JObject { { "name", "子表" + Guid.NewGuid() }, { "formType", FormTests.FormType }, { "dbConn", Conn }, { "dbTable", "RF_Test" }, { "dbTablePrimaryKey", "Id" } }.ToString() },
                { "subtableJSON", new JArray(subtable).ToString() }, { "html", "" }, { "runHtml", "" }, { "isnew", "1" }
            }).Value<string>("id");
        }

        /// <summary>
        /// A form's sub-table rows ("子表ID_表-字段", "子表ID_rowid") are saved with the main row (link field = instance id): added, changed, the missing one deleted;
        /// a row with a wrong value type is not stored; GetEditRun reads them back with the new rows' default value.
        /// </summary>
        [Fact]
        public void SubTableRowsAreSavedWithTheFormAndReadBack()
        {
            var admin = app.LoggedIn("admin");
            var subtable = new JObject { { "id", "st" }, { "secondtable", "RF_Test" }, { "secondtableprimarykey", "Id" }, { "secondtablerelationfield", "f2" },
                { "colnums", new JArray(new JObject { { "name", "RF_TEST-F16" }, { "editmode", new JObject { { "text_defaultvalue", "%7B%3CUserName%3E%7D" } } } }) } };
            var formId = PublishWithSubTable(admin, subtable);
            // Builds a pair list instead of a dictionary because st_rowid and the field key repeat
            // once per sub-row. An empty row id adds a sub-row and a known id updates it.
            string Save(string instanceId, params (string id, string f16)[] rows)
            {
                var form = new List<KeyValuePair<string, string>>(FormData(instanceId, "主")) { new("form_id", formId), new("rf_subtable", "st") };
                form.AddRange(rows.SelectMany(p => new[] { new KeyValuePair<string, string>("st_rowid", p.id), new("st_RF_TEST-F16", p.f16) }));
                return JObject.Parse(admin.PostAsync(Api + "SaveEditData", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result).Value<string>("instanceid");
            }
            // Reads the sub-table rows back and joins their f16 values sorted as text. For
            // example, rows holding 2 and 1 give "1,2".
            string Rows(string instanceId) => string.Join(",", ((JArray)AppFactory.Post(admin, Api + $"GetEditRun?previewformid={formId}&instanceid={instanceId}")["form"]["data"]["st"]["rows"])
                .Select(p => p.Value<string>("RF_TEST-F16")).OrderBy(p => p));

            var instanceId = Save("", ("", "1"), ("", "2"));
            Assert.Equal("1,2", Rows(instanceId));
            // Finds the first sub-row by its link field and value so the next save can update it
            // by id.
            var first = FlowRunTests.Scalar("SELECT Id FROM RF_Test WHERE f2={0} AND f16=1", instanceId).ToString();
            // Row first becomes 5 and a new row 3 is added. The row holding 2 is not sent, so it
            // is deleted, leaving "3,5".
            Save(instanceId, (first, "5"), ("", "3"));
            Assert.Equal("3,5", Rows(instanceId));
            // The new row with the non-number "x" is not stored, and row 3 is not sent and so is
            // deleted, leaving only "5".
            Save(instanceId, (first, "5"), ("", "x"));
            Assert.Equal("5", Rows(instanceId));
            // With no instance the preview offers default values for new sub-rows.
            var run = AppFactory.Post(admin, Api + "GetEditRun?previewformid=" + formId)["form"]["data"];
            Assert.Equal("管理员", run["subtableDefaultValue"][0]["values"].Value<string>("RF_TEST-F16"));
        }

        /// <summary>
        /// A flow step checking a field of a form with a sub-table (the designer's secondtable and colnums) opens, and the checked sub-table column gets its title,
        /// also where the step is not named and the flow's first step is taken.
        /// </summary>
        [Fact]
        public void StepCheckOnASubTableFormGivesTheColumnTitle()
        {
            var admin = app.LoggedIn("admin");
            var formId = PublishWithSubTable(admin, JObject.Parse("{\"id\":\"st\",\"secondtable\":\"RF_Test\",\"colnums\":[{\"name\":\"RF_TEST-F1\",\"showname\":\"子表编号\"}]}"));
            const string appId = "12000000-0000-4000-8005-000000000029";
            const string flowId = "f9000000-0000-4000-8000-000000000029";
            // Registers an app library entry whose code is the new sub-table form, so the copied
            // flow opens that form.
            FlowRunTests.Scalar("REPLACE INTO RF_AppLibrary(Id,Title,Address,Type,OpenMode,Code) VALUES({0},'子表验证','','B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A09',0,{1})", appId, formId);
            // Copies the sample flow under a new id. In RunJSON it swaps in the flow id and the
            // app entry, and turns the first field's check value from 0 to 2. INSERT IGNORE keeps
            // an existing copy when the test runs again.
            FlowRunTests.Scalar("INSERT IGNORE INTO RF_Flow(Id,Name,FlowType,Status,CreateDate,CreateUser,DesignerJSON,RunJSON,Note) SELECT {0},'子表验证',FlowType,Status,CreateDate,CreateUser,DesignerJSON,"
                + "REPLACE(REPLACE(REPLACE(RunJSON,{1},{2}),{3},{4}),'\"Status\":0,\"Check\":0','\"Status\":0,\"Check\":2'),Note FROM RF_Flow WHERE Id={5}", flowId, FlowId, flowId, FormApp, appId, FlowId);
            // The check entry for the sub-table column takes its title from the column's showname
            // and is marked required and as a sub-table field.
            var validate = AppFactory.Post(admin, Api + $"GetRun?flowid={flowId}&stepid=f9100000-0000-4000-8000-000000000001")["form"]["validate"]["RF_TEST-F1"];
            Assert.Equal(("子表编号", true, 1), (validate.Value<string>("title"), validate.Value<bool>("required"), validate.Value<int>("issubtable")));
            // Without a stepid the flow's first step is used, so the entry must match the
            // named-step result; a missing entry gives null and fails.
            Assert.Equal(validate.ToString(), AppFactory.Post(admin, Api + $"GetRun?flowid={flowId}")["form"]["validate"]["RF_TEST-F1"]?.ToString());
        }

        /// <summary>
        /// An empty value of a number column is stored as NULL and reopens empty.
        /// </summary>
        [Fact]
        public void EmptyNumberFieldIsStoredAsNullAndReopensEmpty()
        {
            var admin = app.LoggedIn("admin");
            var form = FormData("", "空序号");
            // An empty value for the number field f16.
            form["RF_Test-f16"] = "";
            var instanceId = AppFactory.Post(admin, Api + "SaveEditData", form).Value<string>("instanceid");
            Assert.Equal(DBNull.Value, FlowRunTests.Scalar("SELECT f16 FROM RF_Test WHERE Id={0}", instanceId));
            Assert.Equal("", AppFactory.Post(admin, Api + $"GetEditRun?applibraryid={FormApp}&instanceid={instanceId}")["form"]["data"].Value<string>("RF_TEST-F16"));
        }

        /// <summary>
        /// The form's file control: an upload of a type outside the control's types is refused, an allowed one is saved in the bound field and shown by name.
        /// </summary>
        [Fact]
        public void FileControlUploadIsSavedInTheBoundFieldAndShown()
        {
            var admin = app.LoggedIn("admin");
            // Uploads a one-byte file, sending the allowed extensions with it as the filetype
            // field.
            JObject Upload(string name) => JObject.Parse(admin.PostAsync("/LorbeRiaWeb/Files/SaveFiles", new MultipartFormDataContent
            {
                { new ByteArrayContent(new byte[] { 65 }), "file", name }, { new StringContent("txt,png"), "filetype" }
            }).Result.Content.ReadAsStringAsync().Result);
            // An extension outside the allowed list is refused with an error text.
            Assert.Equal("不能上传该类型的文件！", Upload("a.exe").Value<string>("error"));
            var file = Upload("h25.txt").Value<string>("id");
            var form = FormData("", "附件");
            // The uploaded file's id is saved into field f3 like any other value.
            form["RF_Test-f3"] = file;
            var instanceId = AppFactory.Post(admin, Api + "SaveEditData", form).Value<string>("instanceid");
            var saved = FlowRunTests.Scalar("SELECT f3 FROM RF_Test WHERE Id={0}", instanceId).ToString();
            // The stored f3 value resolves back to the file's original name.
            Assert.StartsWith("h25", AppFactory.Post(admin, "/LorbeRiaApi/Files/GetShowFiels", new Dictionary<string, string> { { "files", saved } })["data"][0].Value<string>("name"));
        }

        [Fact]
        public void FailedSaveReportsTheDatabaseErrorAndStoresNothing()
        {
            var admin = app.LoggedIn("admin");
            var form = FormData("", "类型错误" + Guid.NewGuid().ToString("N"));
            // A non-number in the integer field makes the database insert fail.
            form["RF_Test-f16"] = "abc";
            var failed = AppFactory.Post(admin, Api + "SaveEditData", form);
            Assert.Equal((false, null), (failed.Value<bool>("success"), failed.Value<string>("instanceid")));
            Assert.StartsWith("保存失败：Incorrect integer value: 'abc'", failed.Value<string>("msg"));
            // The page variant of the save renders a script in which issuccess is false.
            Assert.Contains("var issuccess = \"1\" == \"0\";", admin.PostAsync("/LorbeRiaCore/FlowRun/FormEditSave", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result);
            Assert.Equal(0, new Business.DbConnection().GetDataContext(Guid.Parse(Conn)).GetDataTable("SELECT * FROM RF_Test WHERE f1={0}", form["RF_Test-f1"]).Rows.Count);
        }

        [Fact]
        public void StepInfoGivesFieldStatusAndNextStepsToTheHandlerOnly()
        {
            var admin = app.LoggedIn("admin");
            var info = AppFactory.Get(admin, Api + "GetStepInfo?flowid=" + FlowId);
            // Without a stepid the first step's information is returned: field f1 has status 0,
            // and the next step lists the admin as member.
            Assert.Equal(0, info["fieldStatus"].Value<int>("RF_TEST-F1"));
            Assert.Equal(("领导审批", "u_" + AppFactory.AdminId), (info["nextSteps"][0].Value<string>("name"), info["nextSteps"][0].Value<string>("members")));
            Assert.Equal("流程ID错误", AppFactory.Get(admin, Api + "GetStepInfo?flowid=x").Value<string>("msg"));
            // A step id missing from the flow's run model is reported as having no run-time step.
            Assert.Equal("未找到步骤运行时", AppFactory.Get(admin, Api + $"GetStepInfo?flowid={FlowId}&stepid={Guid.NewGuid()}").Value<string>("msg"));

            var user = app.LoggedIn("user");
            // The plain user is not a handler of the second step, so its information is refused.
            Assert.Equal("当前任务不能处理", AppFactory.Get(user, Api + $"GetStepInfo?flowid={FlowId}&stepid={Step2}").Value<string>("msg"));
        }

        [Fact]
        public void ExecuteFromJsonStartsTheFlowForTheSender()
        {
            var admin = app.LoggedIn("admin");
            var title = "JSON发起" + Guid.NewGuid().ToString("N").Substring(0, 6);
            // The admin posts but senderid names the plain user. The listed step and member choose
            // where the submit sends the new instance.
            var json = new JObject
            {
                { "flowid", FlowId }, { "senderid", AppFactory.UserId }, { "type", "submit" }, { "title", title },
                { "steps", new JArray(new JObject { { "id", Step2 }, { "member", "u_" + AppFactory.AdminId } }) }
            };
            var sent = AppFactory.Post(admin, Api + "ExecuteFromJSON", new Dictionary<string, string> { { "json", json.ToString() } });
            // The message names the step and member the task was sent to.
            Assert.Equal("已发送到：领导审批(管理员)", sent.Value<string>("msg"));
            var wait = AppFactory.Post(admin, Api + "GetWait", new Dictionary<string, string> { { "size", "1000" } })["rows"];
            // The new task appears in the admin's waiting list under the given title and step
            // name.
            Assert.Contains(wait, p => p.Value<string>("Title") == title && p.Value<string>("StepName") == "领导审批");
            // A flow id that is not a GUID yields the empty-parameters message.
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
            // The page builds its return address from the referrer when no returnurl is given.
            request.Headers.Referrer = new Uri("http://localhost/LorbeRiaCore/Form/Edit?applibraryid=a&instanceid=");
            var page = admin.SendAsync(request).Result.Content.ReadAsStringAsync().Result;
            Assert.Contains("var issuccess = \"1\" == \"1\";", page);
            Assert.Matches("var url = 'http://localhost/LorbeRiaCore/Form/Edit\\?applibraryid=a\\\\u0026instanceid=[0-9a-f-]{36}';", page);
            Assert.Contains("var openmodel = \"1\";", page);
            // An explicit returnurl is used as the return address instead of the referrer.
            var back = admin.PostAsync("/LorbeRiaCore/FlowRun/FormEditSave?returnurl=/list", new FormUrlEncodedContent(FormData("", "页面保存2"))).Result.Content.ReadAsStringAsync().Result;
            Assert.Contains("var url = '/list';", back);
        }
    }
}
