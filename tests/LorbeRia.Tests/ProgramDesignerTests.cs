/*
 * Drives the program designer pages under /LorbeRiaCore/ProgramDesigner/ through HTTP clients
 * logged in from the shared AppFactory. Each test checks the rendered HTML or JSON and, where a
 * page should change stored data, reads it back through Business classes or a data context. Most
 * tests read the seeded program named in SampleQuery. The tests that create their own program give
 * it a GUID-based name or id and finish with Delete1. Every request blocks on .Result, so steps
 * run strictly in order, and later steps use ids that earlier responses returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Program designer pages (LorbeRiaCore/ProgramDesigner).
    /// </summary>
    [Collection("app")]
    public class ProgramDesignerTests
    {
        /// <summary>
        /// Ends with a slash, so a page or action name is appended directly.
        /// </summary>
        private const string Pages = "/LorbeRiaCore/ProgramDesigner/";
        /// <summary>
        /// Starts with "?", so callers add further parameters with "&amp;"; the id is the seeded
        /// program that the Run and Set pages render.
        /// </summary>
        private const string SampleQuery = "?programid=12000000-0000-4000-8001-000000000001";
        /// <summary>
        /// The fixture of the "app" xUnit collection; one instance is shared by every test class in
        /// that collection.
        /// </summary>
        private readonly AppFactory app;

        public ProgramDesignerTests(AppFactory app)
        {
            this.app = app;
        }

        /// <summary>
        /// A null form becomes an empty dictionary, so actions that read only the query string
        /// still get a form-encoded body. The body text is returned whatever the status code is, so
        /// refusals are checked by their message.
        /// </summary>
        private static string PostText(HttpClient client, string url, Dictionary<string, string> form = null)
        {
            return client.PostAsync(url, new FormUrlEncodedContent(form ?? new Dictionary<string, string>())).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Each row pairs a page with a fragment its HTML must contain; every page gets the same
        /// program, field, query and button ids, so the *_Edit pages have a stored record to load.
        /// </summary>
        [Theory]
        [InlineData("Index", "List?")]
        [InlineData("Tree", "ListDelete")]
        [InlineData("Edit", "Set_Validate?programid=")]
        [InlineData("List", "Query?")]
        [InlineData("ListDelete", "QueryDelete?")]
        [InlineData("Set_Attr", "测试列表")]
        [InlineData("Set_ListField", "编号")]
        [InlineData("Set_Query", "query_f1")]
        [InlineData("Set_Button", "列表按钮")]
        [InlineData("Set_Export", "Copy_Export")]
        [InlineData("Set_Validate", "valdate_RF_Test_f1")]
        [InlineData("Set_ListField_Edit", "SaveSet_ListField")]
        [InlineData("Set_Query_Edit", "SaveSet_Query")]
        [InlineData("Set_Button_Edit", "SaveSet_Button")]
        [InlineData("Set_Export_Edit", "Save_Export")]
        [InlineData("Run", "name=\"query_f1\"")]
        public void PageRendersWithTheProgram(string page, string expected)
        {
            var client = app.LoggedIn("admin");
            // The extra ids are sent to every page, including pages that have no use for them.
            var query = SampleQuery + "&fieldid=12000000-0000-4000-8001-000000000102&queryid=12000000-0000-4000-8001-000000000201&buttonid=12000000-0000-4000-8001-000000000302";
            var response = client.GetAsync(Pages + page + query).Result;
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.Contains(expected, response.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void PagesSaveAProgramAndItsDetailsThenDeleteIt()
        {
            var client = app.LoggedIn("admin");
            // The "N" format gives 32 hex digits without dashes; the unique name lets the Query by
            // Name below match exactly one row.
            var name = "页面测试" + Guid.NewGuid().ToString("N");
            var attr = new Dictionary<string, string>
            {
                { "Name", name }, { "Type", "B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A03" }, { "ConnId", "F0000000-0000-4000-8000-000000000001" },
                { "SqlString", "SELECT Id,f1,f16 FROM RF_Test" }, { "IsPager", "1" }
            };
            // The first save has no DefaultSort, so it must be refused with the required-fields
            // message; the retry after adding DefaultSort must succeed.
            Assert.Equal("名称、分类、数据连接和默认排序不能为空!", PostText(client, Pages + "SaveAttr", attr));
            attr["DefaultSort"] = "f16";
            Assert.Equal("保存成功!", PostText(client, Pages + "SaveAttr", attr));
            // SaveAttr returns only a message, so the new id is looked up by the unique name;
            // Single fails on zero rows or several.
            var id = JObject.Parse(PostText(client, Pages + "Query", new Dictionary<string, string> { { "Name", name } }))["rows"].Single().Value<string>("id");
            var q = "?programid=" + id;
            // These three saves add one list field, one query and one button; their replies are
            // not checked here, but the delete loop below expects exactly one row of each.
            PostText(client, Pages + "SaveSet_ListField" + q, new Dictionary<string, string> { { "Field", "f1" }, { "ShowTitle", "编号" }, { "Sort", "5" }, { "IsShow", "1" } });
            // ControlName q1 becomes the form key that Run_Query reads further down.
            PostText(client, Pages + "SaveSet_Query" + q, new Dictionary<string, string> { { "Field", "f1" }, { "ControlName", "q1" }, { "Operators", "like" } });
            PostText(client, Pages + "SaveSet_Button" + q, new Dictionary<string, string> { { "ButtonName", "新增" }, { "ClientScript", "add();" } });
            // After the copy, the loop below expects exactly one export row for this program.
            Assert.Equal("复制成功！", PostText(client, Pages + "Copy_Export" + q));
            // Exactly one list field exists at this point; its Id turns the next save into an
            // update.
            var field = new Business.ProgramField().GetAll(Guid.Parse(id)).Single();
            // Posting an existing Id must change that row, not add one, as the ShowTitle check and
            // the Single in the loop confirm.
            PostText(client, Pages + "SaveSet_ListField" + q, new Dictionary<string, string> { { "Id", field.Id.ToString() }, { "Field", "f16" }, { "ShowTitle", "序" }, { "IsShow", "1" } });
            Assert.Equal("序", new Business.ProgramField().Get(field.Id).ShowTitle);
            // Filtering by the q1 control saved above must return exactly one row, with f16 equal
            // to "2".
            Assert.Equal("2", JObject.Parse(PostText(client, Pages + "Run_Query" + q, new Dictionary<string, string> { { "q1", "P12-1" } }))["rows"].Single().Value<string>("f16"));

            var programId = Guid.Parse(id);
            // Each delete action is paired with a lambda that re-reads the ids from the database,
            // so the count is checked fresh before and after the delete.
            foreach (var (action, ids) in new (string, Func<List<Guid>>)[]
            {
                ("DeleteSet_ListField", () => new Business.ProgramField().GetAll(programId).Select(p => p.Id).ToList()),
                ("Delete_Set_Query", () => new Business.ProgramQuery().GetAll(programId).Select(p => p.Id).ToList()),
                ("Delete_Set_Button", () => new Business.ProgramButton().GetAll(programId).Select(p => p.Id).ToList()),
                ("Delete_Export", () => new Business.ProgramExport().GetAll(programId).Select(p => p.Id).ToList())
            })
            {
                Assert.Single(ids());
                // The ids are read again and joined with commas, the list format the delete
                // actions take.
                Assert.Equal("删除成功!", PostText(client, Pages + action + q, new Dictionary<string, string> { { "ids", string.Join(",", ids()) } }));
                Assert.Empty(ids());
            }

            // One form serves every step: Name filters the list queries, and ids names the row for
            // the delete actions.
            var byName = new Dictionary<string, string> { { "Name", name }, { "ids", id } };
            // Delete, Recovery and Delete1 run in that order. After Delete the program shows in
            // the QueryDelete list (total 1). Recovery returns it to the Query list. Delete1
            // removes it, so Get returns null.
            PostText(client, Pages + "Delete", byName);
            // The count comes from userdata.total, not from the length of rows.
            Assert.Equal(1, JObject.Parse(PostText(client, Pages + "QueryDelete", byName))["userdata"].Value<int>("total"));
            PostText(client, Pages + "Recovery", byName);
            Assert.Equal(1, JObject.Parse(PostText(client, Pages + "Query", byName))["userdata"].Value<int>("total"));
            PostText(client, Pages + "Delete1", byName);
            Assert.Null(new Business.Program().Get(Guid.Parse(id)));
        }

        [Fact]
        public void NewProgramGoesOnWithTheIdItIsSavedUnderAndItsValidationSaveSaysWhatIsMissing()
        {
            var client = app.LoggedIn("admin");
            // An empty programid with a typeid asks for a new program; the page carries a freshly
            // generated Id in a hidden input.
            var page = client.GetStringAsync(Pages + "Set_Attr?programid=&typeid=t1").Result;
            // If the input is missing, Groups[1].Value is "" and Guid.Parse throws, which fails
            // the test.
            var id = Regex.Match(page, "name=\"Id\" value=\"([^\"]+)\"").Groups[1].Value;
            Assert.NotEqual(Guid.Empty, Guid.Parse(id));
            // The page's script sends the parent frame to Edit with that same id and typeid, so
            // every later save must use this id.
            Assert.Contains("parent.location = \"Edit?programid=" + id + "&typeid=t1\"", page);
            // programid is still empty; the Id posted in the form decides where the program is
            // stored, as the Get below checks.
            Assert.Equal("保存成功!", PostText(client, Pages + "SaveAttr?programid=&typeid=t1", new Dictionary<string, string>
            {
                { "Id", id }, { "Name", "新应用" + id }, { "Type", "B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A03" }, { "ConnId", "F0000000-0000-4000-8000-000000000001" },
                { "SqlString", "SELECT Id,f1 FROM RF_Test" }, { "DefaultSort", "f1" }
            }));
            Assert.NotNull(new Business.Program().Get(Guid.Parse(id)));
            // No FormId was saved, so SaveSet_Validate must answer that the program has no edit
            // form, even with an empty form.
            Assert.Equal("应用程序未设置编辑表单！", PostText(client, Pages + "SaveSet_Validate?programid=" + id));
            // Removes the program for good; the reply is not checked.
            PostText(client, Pages + "Delete1", new Dictionary<string, string> { { "ids", id } });
        }

        [Fact]
        public void RunPageEditsARowInTheProgramsFormAndPagesItsQuery()
        {
            var client = app.LoggedIn("admin");
            var run = client.GetStringAsync(Pages + "Run" + SampleQuery).Result;
            // The query script sends the page size and number together with the value of query_f1.
            Assert.Contains("data = {pagesize:size||curPageSize,pagenumber:number||1,query_f1:", run);
            Assert.Contains("<a href=\"javascript:void(0);\" onclick=\"add();\"><i class=\"fa fa-plus\"></i><label>新增</label></a>", run);
            Assert.Contains("var edit_url = \"Run_Form\"", run);
            // The predicate picks the row whose f1 is exactly P12-100, so other rows that the
            // filter might return don't break Single.
            var row = JObject.Parse(PostText(client, Pages + "Run_Query" + SampleQuery, new Dictionary<string, string> { { "query_f1", "P12-100" } }))["rows"].Single(p => p.Value<string>("f1") == "P12-100");
            // Opation (spelled as the column is named) holds HTML whose apostrophes come encoded
            // as &#39;, calling edit with the row's instance id.
            Assert.Contains("edit(&#39;12000000-0000-4000-8006-000000000002&#39;);", row.Value<string>("Opation"));
            // display=1 opens the row read-only: its values are embedded as JSON under the
            // upper-cased name RF_TEST-F1, and no save() call appears.
            var view = client.GetStringAsync(Pages + "Run_Form" + SampleQuery + "&display=1&instanceid=12000000-0000-4000-8006-000000000002").Result;
            Assert.Contains("{\"name\":\"RF_TEST-F1\",\"value\":\"P12-100\"}", view);
            Assert.DoesNotContain("save();", view);

            // display=0 with an empty instanceid gives the blank form for a new row.
            var add = client.GetStringAsync(Pages + "Run_Form" + SampleQuery + "&display=0&instanceid=").Result;
            // Collects every input named form_… with its value; an id attribute may sit between
            // name and value. ToDictionary throws if a name repeats.
            var form = Regex.Matches(add, "name=\"(form_\\w+)\" (?:id=\"\\w+\" )?value=\"([^\"]*)\"").ToDictionary(p => p.Groups[1].Value, p => p.Groups[2].Value);
            // The eight hex characters make the value unique, so the DELETE below can expect
            // exactly one row.
            var mark = "I19-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The field value is posted under its table-field key, next to the scraped form_
            // values.
            form["RF_Test-f1"] = mark;
            // The form action is relative ("../…") and HTML-encoded, so it is decoded and
            // re-rooted under /LorbeRiaCore/.
            var action = WebUtility.HtmlDecode(Regex.Match(add, "action=\"../([^\"]+)\"").Groups[1].Value);
            // The reply is a script in which issuccess compares "1" with "1", which is what a
            // successful save renders.
            Assert.Contains("issuccess = \"1\" == \"1\"", PostText(client, "/LorbeRiaCore/" + action, form));
            // The row is removed through the program's data connection; an Execute count of 1
            // proves the save inserted exactly one row with the mark.
            using (var conn = new Business.DbConnection().GetDataContext(Guid.Parse("F0000000-0000-4000-8000-000000000001")))
            {
                Assert.Equal(1, conn.Execute("DELETE FROM RF_Test WHERE f1={0}", mark));
                conn.SaveChanges();
            }
        }

        [Fact]
        public void OneDeleteButtonIsOfferedAndTheSeededRunPageDeletesTheSelectedRows()
        {
            var client = app.LoggedIn("admin");
            // The button editor must offer exactly one delete entry.
            Assert.Single(Regex.Matches(client.GetStringAsync(Pages + "Set_Button_Edit" + SampleQuery).Result, ">删除<"));
            // The Run page's delete button passes the selected row ids joined by commas, with its
            // quotes HTML-encoded.
            Assert.Contains("onclick=\"del(getSelectIds().join(&#39;,&#39;));\"", client.GetStringAsync(Pages + "Run" + SampleQuery).Result);
        }

        [Fact]
        public void SeededRunPageHasAQueryButtonBesideItsQueryField()
        {
            // [^<]* keeps the match inside the query_f1 input tag; only whitespace may come
            // between that tag and the query button.
            Assert.Matches("id=\"query_f1\"[^<]*/>\\s*<a href=\"javascript:void\\(0\\);\" class=\"mybutton\" onclick=\"query\\(\\);\"><i class=\"fa fa-search\"></i><label>查询</label></a>",
                app.LoggedIn("admin").GetStringAsync(Pages + "Run" + SampleQuery).Result);
        }

        [Fact]
        public void SeededRowShowsItsState()
        {
            // P12-433 is a seeded row; the query must return only it, with f11 rendered as the
            // text asserted below.
            var rows = JObject.Parse(PostText(app.LoggedIn("admin"), Pages + "Run_Query" + SampleQuery, new Dictionary<string, string> { { "query_f1", "P12-433" } }))["rows"];
            Assert.Equal("正常/甲", rows.Single().Value<string>("f11"));
        }

        [Fact]
        public void RunFormGivesANewRowItsDefaultsAndTheProgramsValidation()
        {
            var client = app.LoggedIn("admin");
            // The test picks the id itself; SaveAttr with an empty programid stores the program
            // under the posted Id.
            var id = Guid.NewGuid().ToString();
            // The FormId comes from FormTests.PublishWithDefaults, giving the program an edit
            // form; without one, SaveSet_Validate is refused, as the test above shows.
            PostText(client, Pages + "SaveAttr?programid=", new Dictionary<string, string>
            {
                { "Id", id }, { "Name", "验证" + id }, { "Type", "B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A03" }, { "ConnId", "F0000000-0000-4000-8000-000000000001" },
                { "SqlString", "SELECT Id,f1 FROM RF_Test" }, { "DefaultSort", "f1" }, { "FormId", FormTests.PublishWithDefaults(client).ToString() }
            });
            // valdate_<table>_<field> sets the check level and status_<table>_<field> sets the
            // status. Here f1 gets check 2 and f2 gets status 2, and the JSON asserted below shows
            // both.
            PostText(client, Pages + "SaveSet_Validate?programid=" + id, new Dictionary<string, string> { { "valdate_RF_Test_f1", "2" }, { "status_RF_Test_f2", "2" } });
            var page = client.GetStringAsync(Pages + "Run_Form?instanceid=&programid=" + id).Result;
            // The new row's f1 is filled with the published form's default value.
            Assert.Contains("{\"name\":\"RF_TEST-F1\",\"value\":\"管理员\"}", page);
            Assert.Contains("{\"name\":\"RF_TEST-F1\",\"status\":0,\"check\":2}", page);
            Assert.Contains("{\"name\":\"RF_TEST-F2\",\"status\":2,\"check\":0}", page);
            // The saved level comes back selected in Set_Validate; the quotes are
            // backslash-escaped because this HTML sits inside a script string.
            Assert.Contains("<option value=\\\"2\\\" selected=\\\"selected\\\">不允许为空,并检查</option>", client.GetStringAsync(Pages + "Set_Validate?programid=" + id).Result);
            // Removes the program for good; the reply is not checked.
            PostText(client, Pages + "Delete1", new Dictionary<string, string> { { "ids", id } });
        }

        [Fact]
        public void RunExportGivesTheExcelOfTheLastQuery()
        {
            var client = app.LoggedIn("admin");
            // Run_Export takes no filter, so a Run_Query is posted first on the same client; the
            // export follows the last query.
            PostText(client, Pages + "Run_Query" + SampleQuery, new Dictionary<string, string> { { "query_f1", "P12-2" } });
            // GetTempFileName creates an empty file, and appending ".xlsx" gives a new path, which
            // the workbook bytes are written to.
            var path = Path.GetTempFileName() + ".xlsx";
            File.WriteAllBytes(path, client.GetByteArrayAsync(Pages + "Run_Export" + SampleQuery).Result);
            // Only P12-200 may come back in the first column, matching the P12-2 query above.
            Assert.Equal(new[] { "P12-200" }, Utility.NPOIHelper.ReadToDataTable(path, 1).Rows.Cast<System.Data.DataRow>().Select(p => p[0].ToString()));
        }

        [Fact]
        public void RunPageDeletesRowsWithTheButtonGrant()
        {
            // The row is inserted straight into the database, so this test owns its own data for
            // the delete.
            var rowId = Guid.NewGuid().ToString();
            using (var dataContext = new Mapper.DataContext())
            {
                dataContext.Execute("INSERT INTO RF_Test(Id,f1) VALUES({0},'页面删除')", rowId);
                dataContext.SaveChanges();
            }
            var form = new Dictionary<string, string> { { "delid", rowId } };
            // Run_Delete reports a missing grant in the JSON body as code 403; PostText does not
            // look at the HTTP status.
            Assert.Equal(403, JObject.Parse(PostText(app.LoggedIn("user"), Pages + "Run_Delete" + SampleQuery, form)).Value<int>("code"));
            // The admin has the button grant, so the same form succeeds, and the row is gone from
            // RF_Test afterwards.
            Assert.Equal(1, JObject.Parse(PostText(app.LoggedIn("admin"), Pages + "Run_Delete" + SampleQuery, form)).Value<int>("success"));
            Assert.Equal(0, new Business.DbConnection().GetDataContext(Guid.Parse("F0000000-0000-4000-8000-000000000001")).GetDataTable("SELECT * FROM RF_Test WHERE Id={0}", rowId).Rows.Count);
        }

        [Fact]
        public void DesignerOptionsListACategorysAppsAndTheFieldsOfAnAppsProgram()
        {
            var client = app.LoggedIn("admin");
            // With both type and value, the option whose value matches must be marked selected.
            var options = PostText(client, "/LorbeRiaCore/Applibrary/GetOptionsByAppType", new Dictionary<string, string> { { "type", "b2ec6e1a-4a3b-4c2a-9d0a-1f0c2c3b2a09" }, { "value", "12000000-0000-4000-8005-000000000002" } });
            Assert.Contains("<option value=\"12000000-0000-4000-8005-000000000002\" selected=\"selected\">测试表单</option>", options);
            // An unknown type yields an empty body, not an empty select.
            Assert.Equal(string.Empty, PostText(client, "/LorbeRiaCore/Applibrary/GetOptionsByAppType", new Dictionary<string, string> { { "type", "x" } }));
            Assert.Contains(">测试表单<", PostText(client, "/LorbeRiaCore/Applibrary/GetOptionsByAppType", new Dictionary<string, string> { { "type", "b2ec6e1a-4a3b-4c2a-9d0a-1f0c2c3b2a02" } }));
            // In Set_Attr the category option text is prefixed with an ideographic space (U+3000)
            // for indenting.
            Assert.Contains(">　办公表单<", client.GetStringAsync(Pages + "Set_Attr" + SampleQuery).Result);
            // The table and field lists come back as JSON objects carrying a name.
            Assert.Contains("{\"name\":\"RF_Test\"}", client.GetStringAsync("/LorbeRiaCore/Dbconnection/GetTableOptions?connid=F0000000-0000-4000-8000-000000000001").Result);
            Assert.Contains("{\"name\":\"f16\"}", client.GetStringAsync("/LorbeRiaCore/Dbconnection/GetFieldsOptions?connid=F0000000-0000-4000-8000-000000000001&table=RF_Test").Result);
            // Set_ListField_Options lists the fields of one app library's program; for the second
            // id asserted below, the reply is empty.
            Assert.Contains("<option value=\"f16\">f16</option>", PostText(client, Pages + "Set_ListField_Options", new Dictionary<string, string> { { "applibaryid", "12000000-0000-4000-8005-000000000001" } }));
            Assert.Equal(string.Empty, PostText(client, Pages + "Set_ListField_Options", new Dictionary<string, string> { { "applibaryid", "12000000-0000-4000-8005-000000000002" } }));
        }
    }
}
