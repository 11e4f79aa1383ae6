/*
 * Exercises the flow design Web API end to end through a logged-in admin or plain user client from
 * the shared app fixture, checking replies as JSON and, where the API gives no view, through the
 * business layer or direct SQL. Most tests create their own rows with fresh GUID names so they can
 * run beside others, then delete them at the end. Flow definitions are built by one helper as
 * designer JSON and sent through one save helper whose opation value picks save, install or
 * uninstall. Several tests lean on a sample flow, a connection and an RF_Test table that the
 * fixture's data provides.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Flow design Web API: buttons, comments, entrusts, API systems, flow definitions and their run-time model.
    /// </summary>
    [Collection("app")]
    public class FlowDesignTests
    {
        /// <summary>
        /// Base route of every call here; each test appends the action name.
        /// </summary>
        private const string Api = "/LorbeRiaApi/FlowDesign/";
        /// <summary>
        /// Flow type id given to every flow built by FlowJson unless a test passes another.
        /// </summary>
        private const string FlowType = "B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A04";
        /// <summary>
        /// Database connection id used for the flow's database binding and the table and field
        /// pickers.
        /// </summary>
        private const string ConnId = "F0000000-0000-4000-8000-000000000001";
        private readonly AppFactory app;

        public FlowDesignTests(AppFactory app)
        {
            this.app = app;
        }

        /// <summary>
        /// Sends body as a JSON request and parses the reply as a JObject. It blocks on .Result,
        /// and a reply that is not a JSON object makes JObject.Parse throw.
        /// </summary>
        private static JObject PostJson(HttpClient client, string url, object body)
        {
            var content = new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            return JObject.Parse(client.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Turns alternating key, value arguments into form fields. An odd count throws
        /// IndexOutOfRangeException on the missing value, and a repeated key keeps its last value.
        /// </summary>
        private static Dictionary<string, string> Form(params string[] pairs)
        {
            var form = new Dictionary<string, string>();
            for (var i = 0; i < pairs.Length; i += 2)
            {
                form[pairs[i]] = pairs[i + 1];
            }
            return form;
        }

        /// <summary>
        /// A designer JSON of two steps joined by one line; the line can be reversed into a loop.
        /// </summary>
        private static JObject FlowJson(Guid id, string name, string type = FlowType, bool loop = false)
        {
            // Step ids are new on each call, so two flows built here never share step ids.
            var s1 = Guid.NewGuid();
            var s2 = Guid.NewGuid();
            // The single forward line from the first step to the second carries a condition and
            // judagType, which the install test reads back from the run model.
            var lines = new JArray(new JObject { { "id", Guid.NewGuid() }, { "from", s1 }, { "to", s2 }, { "sql", "f16>1" }, { "judagType", "1" } });
            if (loop)
            {
                // The back line gives each step an incoming line, which the install check reports
                // as a flow with no start step.
                lines.Add(new JObject { { "id", Guid.NewGuid() }, { "from", s2 }, { "to", s1 } });
            }
            return new JObject
            {
                { "id", id }, { "name", name }, { "type", type }, { "manager", "u_" + AppFactory.AdminId },
                { "databases", new JArray(new JObject { { "link", ConnId }, { "table", "RF_Test" }, { "primaryKey", "Id" } }) },
                { "steps", new JArray(
                    new JObject { { "id", s1 }, { "name", "申请" }, { "stepButtons", new JArray(new JObject { { "id", Guid.NewGuid() }, { "showTitle", "发送" } }) } },
                    new JObject { { "id", s2 }, { "name", "审批" }, { "stepBase", new JObject { { "defaultHandler", "u_" + AppFactory.AdminId } } } }) },
                { "lines", lines }
            };
        }

        /// <summary>
        /// Posts the designer JSON as a form field. The server reads opation to choose between
        /// saving, publishing and unpublishing.
        /// </summary>
        private static JObject SaveFlow(HttpClient client, string opation, JObject json)
        {
            return AppFactory.Post(client, Api + "SaveFlow", Form("opation", opation, "json", json.ToString()));
        }

        [Fact]
        public void ButtonEditPageShowsTheButtonAndANewOnesSort()
        {
            var client = app.LoggedIn("admin");
            // Loads the edit page for a fixture button and checks its title and script are
            // rendered into the form.
            var page = client.GetStringAsync("/LorbeRiaCore/FlowButton/Edit?buttonid=F1000000-0000-4000-8000-000000000001&appid=a&tabid=t").Result;
            Assert.Contains("value=\"Send\"", page);
            Assert.Contains(">flowSend(a);</textarea>", page);
            // A new button's default sort is the highest existing sort plus five. For example, if
            // the largest Sort is 20, the empty edit page must show 25.
            var sort = new Business.FlowButton().GetAll().Max(p => p.Sort) + 5;
            Assert.Contains("name=\"Sort\" id=\"Sort\" validate=\"int\" value=\"" + sort + "\"", client.GetStringAsync("/LorbeRiaCore/FlowButton/Edit?buttonid=").Result);
        }

        [Fact]
        public void ButtonsAreSavedListedAndDeleted()
        {
            var client = app.LoggedIn("admin");
            var title = "按钮" + Guid.NewGuid().ToString("N");
            // Posts with no id, so the button is added. The GUID title makes it the only row the
            // next title search finds.
            Assert.True(PostJson(client, Api + "SaveButton", new { Title = title, Ico = "fa-eye", Sort = 50 }).Value<bool>("success"));
            var row = (JObject)AppFactory.Post(client, Api + "GetButtonList", Form("title", title))["data"].Single();
            var id = row.Value<string>("Id");
            Assert.True(PostJson(client, Api + "SaveButton?id=" + id, new { Id = id, Title = title, Title_en = "Look", Ico = "fa-eye", Sort = 51 }).Value<bool>("success"));
            Assert.Equal(51, AppFactory.Get(client, Api + "GetButton?id=" + id).Value<int>("Sort"));
            Assert.Contains(AppFactory.Get(client, Api + "GetButtons")["data"], p => p.Value<string>("id") == id);
            // An id that is not a GUID yields an object with no Id instead of an error.
            Assert.Null(AppFactory.Get(client, Api + "GetButton?id=bad")["Id"]);
            // The unparsable id in the list is skipped, so the message reports one deleted item.
            Assert.Contains("1", AppFactory.Post(client, Api + "DeleteButton", Form("ids", id + ",bad")).Value<string>("msg"));
            Assert.Empty(AppFactory.Post(client, Api + "GetButtonList", Form("title", title))["data"]);
        }

        [Fact]
        public void CommentsOfOneselfAndForAllUsers()
        {
            var client = app.LoggedIn("user");
            var text = "意见" + Guid.NewGuid().ToString("N");
            // A comment of only whitespace is refused.
            Assert.False(AppFactory.Post(client, Api + "SaveComment?isoneself=1", Form("Comments", " ")).Value<bool>("success"));
            // isoneself=1 stores the comment for the logged-in user, which GetComments then marks
            // with its user-added type.
            Assert.True(AppFactory.Post(client, Api + "SaveComment?isoneself=1", Form("Comments", text, "Sort", "1")).Value<bool>("success"));
            var own = AppFactory.Post(client, Api + "GetComments")["data"].Single(p => p.Value<string>("Comments") == text);
            Assert.Equal("用户添加", own.Value<string>("AddType"));
            // The options merge the user's own comments with the preset ones, so both the new text
            // and a preset entry appear.
            var options = AppFactory.Get(client, Api + "GetFlowCommentOptions")["data"].Select(p => p.Value<string>("value")).ToList();
            Assert.Contains(text, options);
            Assert.Contains("同意", options);
            var id = own.Value<string>("Id");
            Assert.True(AppFactory.Post(client, Api + "SaveComment?id=" + id, Form("Comments", text + "2", "UserId", "")).Value<bool>("success"));
            var all = AppFactory.Post(client, Api + "GetAllComments", Form("comment", text, "size", "5", "number", "1"));
            Assert.Equal("所有人员", all["rows"].Single().Value<string>("UserId"));
            Assert.Equal(text + "2", AppFactory.Get(client, Api + "GetComment?id=" + id).Value<string>("Comments"));
            AppFactory.Post(client, Api + "DeleteComment", Form("ids", id));
            // Once deleted, the text search matches no row, so total is 0.
            Assert.Equal(0, AppFactory.Post(client, Api + "GetAllComments", Form("comment", text)).Value<int>("total"));
        }

        [Fact]
        public void EntrustsNeedReceiverAndTimeSpanAndShowTheirStatus()
        {
            var client = app.LoggedIn("user");
            // An empty receiver fails model validation with the generic data validation message.
            Assert.Equal("数据验证错误", AppFactory.Post(client, Api + "SaveEntrust?isoneself=1", Form("ToUserId", "", "StartTime", "2026-01-01", "EndTime", "2026-02-01")).Value<string>("msg"));
            // A StartTime that is not a date is refused even though the receiver is set.
            Assert.False(AppFactory.Post(client, Api + "SaveEntrust?isoneself=1", Form("ToUserId", "u_" + AppFactory.AdminId, "StartTime", "x", "EndTime", "2026-02-01")).Value<bool>("success"));
            var now = DateTime.Now;
            // A span from one day back to one day ahead contains now, so this entrust must show
            // the in-progress status.
            Assert.True(AppFactory.Post(client, Api + "SaveEntrust?isoneself=1", Form("ToUserId", "u_" + AppFactory.AdminId, "StartTime", now.AddDays(-1).ToString("yyyy-MM-dd HH:mm"), "EndTime", now.AddDays(1).ToString("yyyy-MM-dd HH:mm"), "Note", "出差")).Value<bool>("success"));
            Assert.True(AppFactory.Post(client, Api + "SaveEntrust?isoneself=1", Form("ToUserId", "u_" + AppFactory.AdminId, "StartTime", now.AddDays(-9).ToString("yyyy-MM-dd"), "EndTime", now.AddDays(-8).ToString("yyyy-MM-dd"), "FlowId", "F9000000-0000-4000-8000-000000000001")).Value<bool>("success"));
            var rows = AppFactory.Post(client, Api + "GetEntrusts", Form("size", "100"))["rows"];
            var current = rows.First(p => p.Value<string>("Note") == "出差");
            Assert.Contains("委托中", current.Value<string>("Status"));
            Assert.Equal("管理员", current.Value<string>("ToUserId"));
            var finished = rows.First(p => p.Value<string>("Status").Contains("已结束"));
            Assert.Equal("示例请示流程", finished.Value<string>("FlowId"));
            var admin = app.LoggedIn("admin");
            // The admin's query filters by user and date. Every row returned must belong to the
            // plain user, whose name replaces the id.
            var mine = AppFactory.Post(admin, Api + "GetAllEntrusts", Form("userId", "u_" + AppFactory.UserId, "date1", now.ToString("yyyy-MM-dd"), "size", "100"))["rows"];
            Assert.All(mine, p => Assert.Equal("普通用户", p.Value<string>("UserId")));
            var id = current.Value<string>("Id");
            Assert.Equal("出差", AppFactory.Get(client, Api + "GetEntrust?id=" + id).Value<string>("Note"));
            // Deletes every entrust the user can list, so the total is 0 afterwards and later runs
            // start empty.
            AppFactory.Post(client, Api + "DeleteEntrust", Form("ids", string.Join(",", rows.Select(p => p.Value<string>("Id")))));
            Assert.Equal(0, AppFactory.Post(client, Api + "GetEntrusts").Value<int>("total"));
        }

        [Fact]
        public void ApiSystemsKeepCodeAndKey()
        {
            var client = app.LoggedIn("admin");
            var code = "sys" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.True(PostJson(client, Api + "SaveApiSystem", new { Name = "测试系统", SystemCode = code, SystemIP = "KEY-" + code, Sort = 9 }).Value<bool>("success"));
            var row = AppFactory.Post(client, Api + "GetApiSystemList", Form("title", "测试系统"))["data"].Single(p => p.Value<string>("SystemCode") == code);
            Assert.Equal("KEY-" + code, new LorbeRia.Business.FlowApiSystem().Get(code).SystemIP);
            var id = row.Value<string>("Id");
            Assert.Contains(AppFactory.Get(client, Api + "GetApiSystemOptions")["data"], p => p.Value<string>("value") == id);
            Assert.Equal(code, AppFactory.Get(client, Api + "GetApiSystem?id=" + id).Value<string>("SystemCode"));
            // The reply counts deleted items; afterwards the code no longer resolves to a system.
            Assert.Equal("共删除了1项", AppFactory.Post(client, Api + "DeleteApiSystem", Form("ids", id)).Value<string>("msg"));
            Assert.Null(new LorbeRia.Business.FlowApiSystem().Get(code));
            // A plain user gets a 403 code in the JSON body instead of the options.
            Assert.Equal(403, AppFactory.Get(app.LoggedIn("user"), Api + "GetApiSystemOptions").Value<int>("code"));
        }

        [Fact]
        public void FlowIsSavedInstalledUninstalledDeletedRecoveredAndCopied()
        {
            var client = app.LoggedIn("admin");
            // isnew=1 returns a blank design with a fresh id and the current admin as manager;
            // that id is reused for the saved flow.
            var fresh = AppFactory.Get(client, Api + "GetFlowJson?isnew=1&typeid=" + FlowType);
            Assert.Equal("u_" + AppFactory.AdminId, fresh.Value<string>("manager"));
            var id = fresh.Value<string>("id").ToGuid();
            var name = "流程" + id.ToString("N");
            var json = FlowJson(id, name);
            Assert.Equal("保存成功", SaveFlow(client, "save", json).Value<string>("msg"));
            Assert.Equal(name, AppFactory.Get(client, Api + "GetFlowJson?flowid=" + id).Value<string>("name"));
            Assert.Equal("设计中", AppFactory.Post(client, Api + "GetFlowList", Form("name", name))["rows"].Single().Value<string>("Status"));
            Assert.Null(new LorbeRia.Business.Flow().GetFlowRunModel(id));

            // Install saves and publishes. It builds the run model, whose first step, database,
            // line condition and step button all come from FlowJson.
            Assert.Equal("发布成功", SaveFlow(client, "install", json).Value<string>("msg"));
            var run = new LorbeRia.Business.Flow().GetFlowRunModel(id);
            Assert.Equal(json["steps"][0]["id"].ToString().ToGuid(), run.FirstStepId);
            Assert.Equal("RF_Test", run.Databases.Single().Table);
            Assert.Equal("f16>1", run.Lines.Single().Sql);
            Assert.Equal("发送", run.Steps[0].StepButtons.Single().ShowTitle);
            // The second step's default handler in the designer JSON becomes its default members
            // at run time.
            Assert.Equal("u_" + AppFactory.AdminId, new LorbeRia.Business.FlowTask().GetStepDefaultMembers(id, run.Steps[1].Id, Guid.Empty, ""));
            // Publishing also registers an app library entry whose code is the flow id and whose
            // title is the flow name.
            var appEntry = new LorbeRia.Business.AppLibrary().GetByCode(id.ToString());
            Assert.Equal(name, appEntry.Title);
            Assert.Contains(AppFactory.Get(client, Api + "GetFlowOptions")["data"], p => p.Value<string>("value") == id.ToString());
            // Filtering the list by this other type id still returns exactly this one row.
            Assert.Single(AppFactory.Post(client, Api + "GetFlowList", Form("name", name, "type", "B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A02"))["rows"]);

            // Uninstall takes the flow out of the options offered for picking flows.
            Assert.Equal("卸载成功", SaveFlow(client, "uninstall", json).Value<string>("msg"));
            Assert.DoesNotContain(AppFactory.Get(client, Api + "GetFlowOptions")["data"], p => p.Value<string>("value") == id.ToString());
            // DeleteFlow is a soft delete. The flow leaves the normal list but appears in the
            // removed list until RecoveryFlow brings it back with status 0.
            Assert.True(AppFactory.Post(client, Api + "DeleteFlow", Form("ids", id.ToString())).Value<bool>("success"));
            Assert.Empty(AppFactory.Post(client, Api + "GetFlowList", Form("name", name))["rows"]);
            Assert.Single(AppFactory.Post(client, Api + "GetRemoveFlowList", Form("name", name))["rows"]);
            Assert.True(AppFactory.Get(client, Api + "RecoveryFlow?id=" + id).Value<bool>("success"));
            Assert.Equal(0, new LorbeRia.Business.Flow().Get(id).Status);

            // SaveAsFlow returns the copy's new id in msg, which is parsed as a GUID.
            var copy = AppFactory.Post(client, Api + "SaveAsFlow", Form("id", id.ToString(), "newName", name + "副本")).Value<string>("msg").ToGuid();
            Assert.Equal(name + "副本", AppFactory.Get(client, Api + "GetFlowJson?flowid=" + copy).Value<string>("name"));
            // Thorough delete removes both flows and the app library entry created by publishing.
            Assert.True(AppFactory.Post(client, Api + "ThoroughDeleteFlow", Form("ids", id + "," + copy)).Value<bool>("success"));
            Assert.Null(new LorbeRia.Business.Flow().Get(id));
            Assert.Null(new LorbeRia.Business.AppLibrary().GetByCode(id.ToString()));
        }

        [Fact]
        public void FlowSaveAndInstallRefuseBadDefinitions()
        {
            var client = app.LoggedIn("admin");
            // An id that is not a GUID is refused before the name is checked.
            Assert.Equal("流程ID错误", SaveFlow(client, "save", new JObject { { "id", "x" }, { "name", "a" } }).Value<string>("msg"));
            Assert.Equal("流程名称不能为空", SaveFlow(client, "save", new JObject { { "id", Guid.NewGuid() } }).Value<string>("msg"));
            var loop = Guid.NewGuid();
            var noType = Guid.NewGuid();
            // The loop variant has no step without an incoming line, so install refuses it for
            // lacking a start step.
            Assert.Equal("流程没有开始步骤", SaveFlow(client, "install", FlowJson(loop, "循环", loop: true)).Value<string>("msg"));
            // An empty type is refused at install.
            Assert.Equal("请选择流程分类", SaveFlow(client, "install", FlowJson(noType, "无分类", type: "")).Value<string>("msg"));
            // Both refused installs still leave a stored definition with status 0, so the next
            // line must delete them.
            Assert.Equal(0, new LorbeRia.Business.Flow().Get(loop).Status);
            AppFactory.Post(client, Api + "ThoroughDeleteFlow", Form("ids", loop + "," + noType));
            // Uninstalling an id with no stored flow reports that the flow was not found.
            Assert.Equal("未找到要打开的流程", SaveFlow(client, "uninstall", new JObject { { "id", Guid.NewGuid() } }).Value<string>("msg"));
            // An unknown opation value gives an unsuccessful reply.
            Assert.False(SaveFlow(client, "other", new JObject()).Value<bool>("success"));
            Assert.Equal("未找到要打开的流程", AppFactory.Get(client, Api + "GetFlowJson?flowid=" + Guid.NewGuid()).Value<string>("msg"));
            // SaveAsFlow refuses an empty new name.
            Assert.False(AppFactory.Post(client, Api + "SaveAsFlow", Form("id", "F9000000-0000-4000-8000-000000000001", "newName", "")).Value<bool>("success"));
            // Saving flows needs design rights; a plain user gets 403.
            Assert.Equal(403, SaveFlow(app.LoggedIn("user"), "save", new JObject()).Value<int>("code"));
        }

        [Fact]
        public void DesignerLoadsTheDynamicStepFlowOfAGroup()
        {
            var client = app.LoggedIn("admin");
            var group = Guid.NewGuid();
            var relation = Guid.NewGuid();
            using (var dataContext = new LorbeRia.Mapper.DataContext())
            {
                dataContext.Execute("INSERT INTO RF_FlowTask(Id,FlowId,GroupId,BeforeStepId) VALUES({0},{1},{2},{3})", Guid.NewGuid(), "F9000000-0000-4000-8000-000000000001", group, relation);
                dataContext.Execute("INSERT INTO RF_FlowDynamic(StepId,GroupId,FlowJSON) VALUES({0},{1},{2})", relation, group, "{\"name\":\"加签后\"}");
                dataContext.SaveChanges();
            }
            var url = Api + "GetFlowJson?flowid=F9000000-0000-4000-8000-000000000001&groupid=" + group;
            Assert.Equal("加签后", AppFactory.Get(client, url).Value<string>("name"));
            Assert.Equal("1", AppFactory.Get(client, url).Value<string>("msg"));
            // A dynamicstepid that matches no row yields a reply with no flow name.
            Assert.Null(AppFactory.Get(client, url + "&dynamicstepid=" + Guid.NewGuid()).Value<string>("name"));
            // A group with no task rows falls back to the stored flow definition.
            Assert.Equal("示例请示流程", AppFactory.Get(client, Api + "GetFlowJson?flowid=F9000000-0000-4000-8000-000000000001&groupid=" + Guid.NewGuid()).Value<string>("name"));
            using (var dataContext = new LorbeRia.Mapper.DataContext())
            {
                // These rows were written by SQL outside the API, so they are removed the same
                // way.
                dataContext.Execute("DELETE FROM RF_FlowTask WHERE GroupId={0}", group);
                dataContext.Execute("DELETE FROM RF_FlowDynamic WHERE GroupId={0}", group);
                dataContext.SaveChanges();
            }
        }

        [Fact]
        public void FlowListShowsFlowsManagedThroughOrganize()
        {
            var client = app.LoggedIn("user");
            var id = Guid.NewGuid();
            var json = FlowJson(id, "组织管理" + id.ToString("N"));
            json["manager"] = "7AA58DA8-5883-4CB3-8BBF-F68BB3A62545";
            // Saved through the business layer, bypassing the controller's rights check that would
            // refuse a plain user.
            new LorbeRia.Business.Flow().Save(json.ToString(), new LorbeRia.WebApi.LorbeRiaCommon.LangStringLocalizer("FlowDesignController"));
            Assert.Contains(AppFactory.Post(client, Api + "GetFlowList", Form("size", "100"))["rows"], p => p.Value<string>("Id") == id.ToString());
            Assert.DoesNotContain(AppFactory.Post(app.LoggedIn("admin"), Api + "GetFlowList", Form("size", "100"))["rows"], p => p.Value<string>("Id") == id.ToString());
            // Removes the flow through the business layer.
            new LorbeRia.Business.Flow().Delete(new LorbeRia.Business.Flow().Get(id));
        }

        [Fact]
        public void ExportedFlowIsImportedFromUploadedFile()
        {
            var client = app.LoggedIn("admin");
            var flow = new LorbeRia.Business.Flow();
            // Exports the sample flow as the text the import action reads.
            var export = flow.GetExportFlowString(new[] { "F9000000-0000-4000-8000-000000000001".ToGuid() });
            var id = Guid.NewGuid();
            var file = "import/" + id.ToString("N") + ".json";
            Directory.CreateDirectory(Config.FilePath + "import");
            // Rewrites the lowercase id and the flow name so the import creates a new flow instead
            // of overwriting the sample.
            File.WriteAllText(Config.FilePath + file, export.Replace("f9000000-0000-4000-8000-000000000001", id.ToString()).Replace("示例请示流程", "导入流程"));
            Assert.Equal("导入成功", AppFactory.Post(client, Api + "ImportFlow", Form("files", file.DESEncrypt())).Value<string>("msg"));
            Assert.False(File.Exists(Config.FilePath + file));
            Assert.Equal("导入流程", flow.GetFlowRunModel(id).Name);
            Assert.Equal("导入流程", new LorbeRia.Business.AppLibrary().GetByCode(id.ToString()).Title);
            // An empty files field is refused before any file is read.
            Assert.Equal("未选择要导入的文件", AppFactory.Post(client, Api + "ImportFlow", Form("files", "")).Value<string>("msg"));
            AppFactory.Post(client, Api + "ThoroughDeleteFlow", Form("ids", id.ToString()));
        }

        [Fact]
        public void DesignerPickersListConnectionsTablesFieldsAndWorkRoles()
        {
            var client = app.LoggedIn("admin");
            Assert.Contains(AppFactory.Get(client, Api + "GetDBConns")["data"], p => p.Value<string>("connType") == "MySql");
            // Tables are listed from the fixture connection, which must contain the flow table.
            Assert.Contains(AppFactory.Get(client, Api + "GetConnTables?connid=" + ConnId)["data"], p => p.Value<string>("table") == "RF_Flow");
            var fields = AppFactory.Get(client, Api + "GetConnTableFields?connid=" + ConnId + "&table=RF_Test")["data"];
            // The Id column of RF_Test must be reported with size 36.
            Assert.Equal(36, fields.Single(p => p.Value<string>("name") == "Id").Value<int>("size"));
            Assert.Equal("连接ID错误", AppFactory.Get(client, Api + "GetConnTables?connid=x").Value<string>("msg"));
            Assert.Equal("连接ID或表名错误", AppFactory.Get(client, Api + "GetConnTableFields?connid=" + ConnId).Value<string>("msg"));
            var roles = AppFactory.Get(client, Api + "GetWorkRoleOptions")["data"];
            // Each work role option value ends with a "|1" suffix after the role id.
            Assert.EndsWith("|1", roles[0].Value<string>("value"));
            Assert.Contains(roles, p => p.Value<string>("title") == "发送者工作角色-主管");
        }
    }
}
