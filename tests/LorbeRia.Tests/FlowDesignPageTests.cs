/*
 * Exercises the flow designer pages under /LorbeRiaCore/ and several flow APIs, logged in as
 * either the admin or the plain user that the AppFactory fixture provides. Page fetches a page and
 * insists on status 200, while PostText posts form pairs and returns the raw reply, so the tests
 * compare exact messages or look for markers in the HTML. SampleFlow is the flow used for the
 * list, export and entrust checks. The flows, buttons, comments, entrusts and API systems that the
 * tests create are removed again or checked for removal.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Flow design pages: flow list, recycle bin, export/import, line dialog, buttons, comments, entrusts, API systems.
    /// </summary>
    [Collection("app")]
    public class FlowDesignPageTests
    {
        private const string Core = "/LorbeRiaCore/";
        /// <summary>
        /// Id of the flow titled 示例请示流程, which the list, export and entrust pages are expected to
        /// show.
        /// </summary>
        private const string SampleFlow = "f9000000-0000-4000-8000-000000000001";
        private readonly AppFactory app;

        public FlowDesignPageTests(AppFactory app)
        {
            this.app = app;
        }

        private static string Page(HttpClient client, string url)
        {
            var response = client.GetAsync(Core + url).Result;
            Assert.Equal(200, (int)response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        private static string PostText(HttpClient client, string url, params string[] pairs)
        {
            var form = new Dictionary<string, string>();
            // Reads pairs as alternating key and value; a repeated key keeps its last value, and
            // an odd count throws when it reads pairs[i + 1].
            for (var i = 0; i < pairs.Length; i += 2)
            {
                form[pairs[i]] = pairs[i + 1];
            }
            return client.PostAsync(Core + url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void FlowDesignerPagesRender()
        {
            var client = app.LoggedIn("admin");
            Assert.Contains("List?iframeid=WorkFLowManage_Iframe2&appid=a", Page(client, "FlowDesigner/Index?appid=a"));
            // Both sides are lowered, so the id check on the tree page ignores case.
            Assert.Contains("B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A04".ToLower(), Page(client, "FlowDesigner/Tree?appid=a").ToLower());
            Assert.Contains("\"Query\"", Page(client, "FlowDesigner/List?appid=a&typeid=x"));
            Assert.Contains("QueryDelete", Page(client, "FlowDesigner/ListDelete?appid=a"));
            Assert.Contains("ImportSave?appid=a", Page(client, "FlowDesigner/Import?appid=a"));
            Assert.Contains("line-9", Page(client, "FlowDesigner/Set_Line?openerid=o&lineid=line-9&fromid=f&toid=t"));
            // GetStringAsync throws on a non-success status, so a user without rights gets a
            // success response whose body carries code 403.
            Assert.Contains("\"code\":403", app.LoggedIn("user").GetStringAsync(Core + "FlowDesigner/List").Result);
        }

        [Fact]
        public void DesignerPageHoldsTheFlowForTheLineDialog()
        {
            var client = app.LoggedIn("admin");
            var page = Page(client, "FlowDesigner/Index1?flowid=" + SampleFlow);
            // The designer page carries the flow type root and the form type root as values for
            // its script.
            Assert.Contains("root=\"b2ec6e1a-4a3b-4c2a-9d0a-1f0c2c3b2a04\"", page);
            Assert.Contains("var formTypeRoot = \"b2ec6e1a-4a3b-4c2a-9d0a-1f0c2c3b2a08\"", page);
            var script = client.GetStringAsync("/LorbeRiaResources/scripts/flowDesigner/index1.js").Result;
            // The designer script has to keep wf_json and addLine, which the line dialog uses to
            // work on the current flow.
            Assert.Contains("var wf_json = null;", script);
            Assert.Contains("function addLine(line)", script);
            Assert.Contains("\"code\":403", app.LoggedIn("user").GetStringAsync(Core + "FlowDesigner/Index1").Result);
        }

        /// <summary>
        /// The designer JSON in the shape the designer page writes (a new step's defaults, the step settings, a line from Set_Line) installs and runs.
        /// </summary>
        [Fact]
        public void DesignerJsonIsWhatSaveFlowTakes()
        {
            var client = app.LoggedIn("admin");
            var empty = Guid.Empty.ToString();
            // Builds one step in the shape the designer writes, with the admin as default handler,
            // one button and one field status whose check is 2; Json.NET accepts the single-quoted
            // JSON.
            JObject Step(string name) => JObject.Parse("{'id':'" + Guid.NewGuid() + "','name':'" + name + "','type':'normal','note':'','signatureType':0,'archives':0,"
                + "'stepBase':{'flowType':0,'handlerType':'0','defaultHandler':'u_" + AppFactory.AdminId + "','selectRange':'','runSelect':0},"
                + "'stepForm':{'id':'" + empty + "','name':'','mobileId':'" + empty + "','mobileName':''},"
                + "'stepEvent':{'submitBefore':'','backBefore':'','backAfter':'','backPassAfter':''},"
                + "'stepButtons':[{'id':'F1000000-0000-4000-8000-000000000001','showTitle':'发送','note':'','sort':5}],"
                + "'stepFieldStatuses':[{'field':'F0000000-0000-4000-8000-000000000001.RF_Test.f1','status':1,'check':2}],"
                + "'stepSubFlow':{'subFlowId':'" + empty + "','subFlowActiveBefore':'','subFlowCompletedAfter':''}}");
            var s1 = Step("申请");
            var s2 = Step("审批");
            var id = Guid.NewGuid();
            // A line from the first step to the second with the condition f16>1 and one organize
            // row, as the Set_Line dialog returns them.
            var line = JObject.Parse("{'id':'" + Guid.NewGuid() + "','from':'" + s1["id"] + "','to':'" + s2["id"] + "','customMethod':'','sql':'f16>1','text':'大于1','judagType':'1',"
                + "'organize':[{'khleft':'','usertype':'0','in1':'0','users':'0','selectorganize':'u_" + AppFactory.AdminId + "','tjand':'','khright':''}]}");
            // The databases entry points to the same connection and RF_Test table that the line
            // condition test queries below.
            var json = new JObject
            {
                { "id", id }, { "type", "b2ec6e1a-4a3b-4c2a-9d0a-1f0c2c3b2a04" }, { "manager", "u_" + AppFactory.AdminId }, { "instanceManager", "" }, { "name", "页面设计" + id.ToString("N") }, { "note", "" },
                { "databases", JArray.Parse("[{'link':'F0000000-0000-4000-8000-000000000001','table':'RF_Test','primaryKey':'Id'}]") },
                { "steps", new JArray(s1, s2) }, { "lines", new JArray(line) }
            };
            // The opation value install saves and publishes the flow in one call.
            var reply = AppFactory.Post(client, "/LorbeRiaApi/FlowDesign/SaveFlow", new Dictionary<string, string> { { "opation", "install" }, { "json", json.ToString() } });
            Assert.Equal("发布成功", reply.Value<string>("msg"));
            var run = new LorbeRia.Business.Flow().GetFlowRunModel(id);
            Assert.Equal(s1.Value<string>("id"), run.FirstStepId.ToString());
            // Checks that the second step's field check, the line condition and its organize list
            // survive into the run model.
            Assert.Equal((2, "f16>1", 1), (run.Steps[1].StepFieldStatuses[0].Check, run.Lines[0].Sql, run.Lines[0].Organize.Count));
            // Removes the test flow for good.
            AppFactory.Post(client, "/LorbeRiaApi/FlowDesign/ThoroughDeleteFlow", new Dictionary<string, string> { { "ids", id.ToString() } });
        }

        [Fact]
        public void FlowListExportImportDeleteAndRestore()
        {
            var client = app.LoggedIn("admin");
            var rows = JObject.Parse(PostText(client, "FlowDesigner/Query", "typeid", "B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A02", "flow_name", "示例请示"))["rows"];
            // The Opation column holds the script link that opens the sample flow.
            Assert.Contains("openflow('" + SampleFlow, rows[0].Value<string>("Opation"));
            var id = Guid.NewGuid().ToString();
            // Swaps the id and name in the exported JSON so that the import creates a new flow
            // instead of overwriting the sample.
            var export = Page(client, "FlowDesigner/Export?flowid=" + SampleFlow).Replace(SampleFlow, id).Replace("示例请示流程", "页面导入");
            var upload = new MultipartFormDataContent { { new StringContent(export, Encoding.UTF8), "FileUpload1", "flow.json" } };
            Assert.Contains("var errmsg = \"\"", client.PostAsync(Core + "FlowDesigner/ImportSave?appid=a", upload).Result.Content.ReadAsStringAsync().Result);
            // A multipart post without FileUpload1 gets a non-empty, escaped errmsg instead.
            Assert.Contains("var errmsg = \"\\u672A", client.PostAsync(Core + "FlowDesigner/ImportSave", new MultipartFormDataContent { { new StringContent("1"), "x" } }).Result.Content.ReadAsStringAsync().Result);
            // Status 3 moves the flow to the deleted list, which QueryDelete shows as 已删除.
            Assert.Equal("1", PostText(client, "FlowDesigner/UnInstall", "flowid", id, "status", "3"));
            var deleted = JObject.Parse(PostText(client, "FlowDesigner/QueryDelete", "flow_name", "页面导入"))["rows"];
            Assert.Equal("已删除", deleted[0].Value<string>("Status"));
            // Reply restores the flow; an id that is not a GUID gets the not-found text.
            Assert.Equal("1", PostText(client, "FlowDesigner/Reply", "flowid", id));
            Assert.Equal("未找到要打开的流程", PostText(client, "FlowDesigner/Reply", "flowid", "x"));
            // With thoroughdelete the flow is removed from the database, which the next check
            // confirms.
            Assert.Equal("删除成功", PostText(client, "FlowDesigner/UnInstall", "flowid", id, "thoroughdelete", "1"));
            Assert.Null(new LorbeRia.Business.Flow().Get(Guid.Parse(id)));
        }

        [Fact]
        public void LineConditionSqlIsTriedOnTheConnection()
        {
            var client = app.LoggedIn("admin");
            // Runs the line condition as a where clause on the connection; "1" means the SQL ran.
            Assert.Equal("1", PostText(client, "DbConnection/TestSql", "connid", "F0000000-0000-4000-8000-000000000001", "sql", "select Id from RF_Test where 1=1 and f16>1"));
            // An unknown column comes back as the database error, which names the column.
            Assert.Contains("nocolumn", PostText(client, "DbConnection/TestSql", "connid", "F0000000-0000-4000-8000-000000000001", "sql", "select Id from RF_Test where nocolumn=1"));
            // An unknown connection id is answered with a message rather than an error.
            Assert.Equal("未找到数据库连接", PostText(client, "DbConnection/TestSql", "connid", Guid.NewGuid().ToString(), "sql", "select 1"));
        }

        [Fact]
        public void ButtonPageListsAndDeletes()
        {
            var client = app.LoggedIn("admin");
            var button = new LorbeRia.Model.FlowButton { Id = Guid.NewGuid(), Title = "页面按钮", Sort = 90 };
            new LorbeRia.Business.FlowButton().Add(button);
            // The button page embeds the buttons as JSON, with this button's id and Title.
            Assert.Contains("{\"id\":\"" + button.Id + "\",\"Title\":\"页面按钮\"", Page(client, "FlowButton/Index?appid=a"));
            // The non-GUID "x" is skipped, so only one button is counted.
            Assert.Equal("共删除了1个按钮!", PostText(client, "FlowButton/Delete", "ids", button.Id + ",x"));
            Assert.Null(new LorbeRia.Business.FlowButton().Get(button.Id));
        }

        [Fact]
        public void CommentPagesSaveListAndDeleteOwnComments()
        {
            // The plain user works on their own comments through isoneself=1.
            var client = app.LoggedIn("user");
            var text = "页面意见" + Guid.NewGuid().ToString("N");
            Assert.Contains("name=\"Comments\"", Page(client, "FlowComment/Edit?isoneself=1"));
            Assert.Equal("意见不能为空!", PostText(client, "FlowComment/Save?isoneself=1", "Comments", ""));
            Assert.Equal("保存成功!", PostText(client, "FlowComment/Save?isoneself=1", "Comments", text, "Sort", "2"));
            // The comment is found through the business layer by its unique text, to get the id
            // for the edit and delete pages.
            var comment = new LorbeRia.Business.FlowComment().GetListByUserId(Guid.Parse(AppFactory.UserId)).Find(p => p.Comments == text);
            Assert.Contains(text, Page(client, "FlowComment/Index?isoneself=1"));
            Assert.Contains(text, Page(client, "FlowComment/Edit?isoneself=1&commentid=" + comment.Id));
            // The fixed id is not among this user's comments, so nothing is deleted.
            Assert.Equal("已删除0条意见!", PostText(client, "FlowComment/Delete?isoneself=1", "ids", "F2000000-0000-4000-8000-000000000001"));
            Assert.Equal("已删除1条意见!", PostText(client, "FlowComment/Delete?isoneself=1", "ids", comment.Id.ToString()));
        }

        [Fact]
        public void EntrustPagesSaveQueryAndDelete()
        {
            var client = app.LoggedIn("user");
            Assert.Contains("value=\"" + SampleFlow + "\"", Page(client, "FlowEntrust/Edit?isoneself=1"));
            Assert.Contains("isOneSelf", Page(client, "FlowEntrust/Index?isoneself=1"), StringComparison.OrdinalIgnoreCase);
            // An empty end time is refused before anything is saved.
            Assert.Equal("被委托人和起止时间不能为空!", PostText(client, "FlowEntrust/Save?isoneself=1", "ToUserId", "u_" + AppFactory.AdminId, "StartTime", "2026-01-01", "EndTime", ""));
            // Both times lie in the past, so the list shows this entrust as ended.
            Assert.Equal("保存成功!", PostText(client, "FlowEntrust/Save?isoneself=1", "ToUserId", "u_" + AppFactory.AdminId, "StartTime", "2020-01-01 08:00", "EndTime", "2020-01-02 08:00", "flowId", SampleFlow, "Note", "页面委托"));
            // Takes the first row, so it relies on the entrust just saved coming first in the
            // query.
            var row = JObject.Parse(PostText(client, "FlowEntrust/Query?isoneself=1", "pagesize", "100"))["rows"].First;
            Assert.Equal("已结束", row.Value<string>("Status"));
            // The FlowID column shows the flow's name, not its id.
            Assert.Equal("示例请示流程", row.Value<string>("FlowID"));
            Assert.Contains("页面委托", Page(client, "FlowEntrust/Edit?isoneself=1&entrustid=" + row.Value<string>("id")));
            Assert.Equal("已删除1条委托!", PostText(client, "FlowEntrust/Delete?isoneself=1", "ids", row.Value<string>("id")));
        }

        [Fact]
        public void ApiSystemPagesKeepCodesUnique()
        {
            var client = app.LoggedIn("admin");
            // Keeps the code short: "pg" followed by eight hex digits.
            var code = "pg" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Contains("name=\"SystemCode\"", Page(client, "FlowApiSystem/Edit"));
            Assert.Equal("保存成功!", PostText(client, "FlowApiSystem/Save", "Name", "页面系统", "SystemCode", code, "SystemIP", "K", "Sort", "1"));
            // A second system with the same SystemCode is refused.
            Assert.Equal("系统标识重复!", PostText(client, "FlowApiSystem/Save", "Name", "另一个", "SystemCode", code));
            // CheckCode returns "1" for a code that is not in use.
            Assert.Equal("1", PostText(client, "FlowApiSystem/CheckCode", "value", code + "x"));
            var system = new LorbeRia.Business.FlowApiSystem().Get(code);
            // With the system's own id passed, its own code also counts as free, so editing a
            // system keeps its code.
            Assert.Equal("1", PostText(client, "FlowApiSystem/CheckCode?id=" + system.Id, "value", code));
            Assert.Contains(code, Page(client, "FlowApiSystem/Index"));
            Assert.Contains(code, Page(client, "FlowApiSystem/Edit?systemid=" + system.Id));
            Assert.Equal("共删除了1项!", PostText(client, "FlowApiSystem/Delete", "ids", system.Id.ToString()));
        }
    }
}
