/*
 * Drives the server-rendered dictionary, database connection, work date, home page setting and
 * picker pages of the running app through HTTP clients from the shared AppFactory fixture. It
 * checks both the returned HTML or text and the stored rows, which it reads through the Business
 * classes. Form posts go through PostPage, which first GETs a page to scrape its antiforgery
 * token, so each posting step depends on that page rendering the hidden token field. Names and
 * codes are built from new GUIDs so that runs do not collide in the database shared by the "app"
 * collection, and most tests delete what they add.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// The pages of the dictionary, database connections, work dates, home page settings and pickers.
    /// </summary>
    [Collection("app")]
    public class DictionaryPagesTests
    {
        /// <summary>
        /// Fixed id of the dictionary root node; the page tests file their new entries directly
        /// under it.
        /// </summary>
        private const string RootId = "b2ec6e1a-4a3b-4c2a-9d0a-1f0c2c3b2a01";
        private readonly AppFactory factory;

        public DictionaryPagesTests(AppFactory factory)
        {
            this.factory = factory;
        }

        /// <summary>
        /// Opens the page and posts the form fields with the page's antiforgery token; returns the reply text.
        /// </summary>
        private static string PostPage(HttpClient client, string page, string url, IEnumerable<KeyValuePair<string, string>> form)
        {
            var html = client.GetStringAsync(page).Result;
            // The pattern only matches when the hidden input lists name, type and value in exactly
            // this order.
            var token = Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            var fields = form.Append(new KeyValuePair<string, string>("__RequestVerificationToken", token));
            // Blocks on .Result and returns the body text whatever the status code, so callers
            // compare it with the exact message the page writes.
            return client.PostAsync(url, new FormUrlEncodedContent(fields)).Result.Content.ReadAsStringAsync().Result;
        }

        private static Dictionary<string, string> Form(params string[] pairs)
        {
            // Reads the arguments as alternating key and value, e.g. Form("Id", "", "Title", "甲")
            // gives {Id: "", Title: "甲"}; an odd trailing key is dropped because Length / 2 rounds
            // down, and a repeated key makes ToDictionary throw.
            return Enumerable.Range(0, pairs.Length / 2).ToDictionary(i => pairs[i * 2], i => pairs[i * 2 + 1]);
        }

        [Fact]
        public void HomeShowsTheDashboardToALoggedInUser()
        {
            var anonymous = factory.NewClient();
            // Reads the Location header of the reply itself, so an anonymous request to the home
            // page must come back as a redirect to the login page.
            Assert.Equal("/Home/Login", anonymous.GetAsync("/").Result.Headers.Location.ToString());
            var title = "t" + Guid.NewGuid().ToString("N");
            // The title is unique, so finding it in the dashboard HTML shows that this set was
            // rendered and not some other entry.
            var set = new Model.HomeSet { Id = Guid.NewGuid(), Name = title, Title = title, Type = 0, DataSourceType = 1, DataSource = "LorbeRia.WebApi.Areas.LorbeRiaWeb.Controllers.TestController.TestHomeMethod" };
            new Business.HomeSet().Add(set);
            Assert.Contains(title, factory.LoggedIn("admin").GetStringAsync("/").Result);
            // Removes the set again so later tests in the collection do not see it on the
            // dashboard.
            new Business.HomeSet().Delete(new[] { set });
        }

        [Fact]
        public void DictionaryPagesEditSortDeleteExportAndImport()
        {
            var client = factory.LoggedIn("admin");
            var dict = new Business.Dictionary();
            // Each page only has to render a complete HTML document; the id is the root node for
            // the Body and Sort pages.
            foreach (var page in new[] { "Index", "Tree", "Body?id=" + RootId, "Sort?id=" + RootId, "Import" })
            {
                Assert.Contains("</html>", client.GetStringAsync("/LorbeRiaCore/Dictionary/" + page).Result);
            }
            // With ischild=1 the reply is the children of the system_documentrank entry, compared
            // here in their stored order.
            var tree = JArray.Parse(client.GetStringAsync("/LorbeRiaCore/Dictionary/Tree1?ischild=1&root=system_documentrank").Result);
            Assert.Equal(new[] { "普通", "重要", "紧急" }, tree.Select(p => p.Value<string>("title")));

            var body = "/LorbeRiaCore/Dictionary/Body?parentid=" + RootId;
            var code = "p" + Guid.NewGuid().ToString("N");
            // The first save creates an entry with a fresh code; the second uses the same code
            // under a different title and must be refused.
            Assert.Equal("保存成功!", PostPage(client, body, "/LorbeRiaCore/Dictionary/SaveBody", Form("Id", "", "ParentId", RootId, "Title", "页面", "Code", code, "Sort", "5", "Status", "0")));
            Assert.Equal("唯一代码重复!", PostPage(client, body, "/LorbeRiaCore/Dictionary/SaveBody", Form("Id", "", "ParentId", RootId, "Title", "重复", "Code", code)));
            var parent = dict.Get(code);
            PostPage(client, body, "/LorbeRiaCore/Dictionary/SaveBody", Form("Id", "", "ParentId", parent.Id.ToString(), "Title", "甲"));
            PostPage(client, body, "/LorbeRiaCore/Dictionary/SaveBody", Form("Id", "", "ParentId", parent.Id.ToString(), "Title", "乙"));
            // OrderBy on a bool puts false before true, so the stored order [甲, 乙] is posted as
            // [乙, 甲].
            var ids = dict.GetChilds(parent.Id).OrderBy(p => p.Title == "甲").Select(p => p.Id.ToString());
            // Posts without a token and ignores the reply; the two checks after it confirm that
            // both the stored order and the TreeRefresh reply changed.
            client.PostAsync("/LorbeRiaCore/Dictionary/SaveSort", new FormUrlEncodedContent(Form("sort", string.Join(",", ids)))).Wait();
            Assert.Equal(new[] { "乙", "甲" }, dict.GetChilds(parent.Id).Select(p => p.Title));
            var childs = JArray.Parse(client.GetStringAsync("/LorbeRiaCore/Dictionary/TreeRefresh?parentid=" + parent.Id).Result);
            Assert.Equal(new[] { "乙", "甲" }, childs.Select(p => p.Value<string>("title")));

            // The export is taken before the delete so that the same JSON can be fed back to the
            // import page.
            var json = client.GetStringAsync("/LorbeRiaCore/Dictionary/Export?id=" + parent.Id).Result;
            // Three items are the parent and its two children.
            Assert.Equal("共删除了3项!", PostPage(client, body, "/LorbeRiaCore/Dictionary/DeleteBody?id=" + parent.Id, Form()));
            var import = new MultipartFormDataContent { { new StringContent(json), "FileUpload1", "dict.json" } };
            var html = client.GetStringAsync("/LorbeRiaCore/Dictionary/Import").Result;
            import.Add(new StringContent(Regex.Match(html, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value), "__RequestVerificationToken");
            // The import page reports its result in a script variable; an empty errmsg means no
            // error.
            Assert.Contains("var errmsg = \"\";", client.PostAsync("/LorbeRiaCore/Dictionary/ImportSave", import).Result.Content.ReadAsStringAsync().Result);
            // Looking the children up by code shows that the import recreated the tree under the
            // same code and kept the saved order.
            Assert.Equal(new[] { "乙", "甲" }, dict.GetChilds(code).Select(p => p.Title));
            dict.Delete(parent.Id);
        }

        [Fact]
        public void TreesGiveChildsOnlyToNodesWithChildsAndTheFlowTreeLeadsToTheFlows()
        {
            var client = factory.LoggedIn("admin");
            // Without ischild the reply is a single node for the root code itself.
            var root = JArray.Parse(client.GetStringAsync("/LorbeRiaCore/Dictionary/Tree1?root=system_documentrank").Result).Single();
            Assert.NotNull(root["childs"]);
            // Leaf children carry no childs property at all, not an empty array.
            Assert.All(root["childs"], p => Assert.Null(p["childs"]));

            var page = client.GetStringAsync("/LorbeRiaCore/FlowDesigner/Tree?appid=a&tabid=t").Result;
            // Takes the Tree1 query the designer tree page itself loads, so the test follows
            // whatever root that page uses.
            var path = Regex.Match(page, "path: \"\\.\\./Dictionary/(Tree1[^\"]+)\"").Groups[1].Value;
            var category = JArray.Parse(client.GetStringAsync("/LorbeRiaCore/Dictionary/" + path).Result).First(p => p.Value<string>("title") == "办公流程");
            // The id of the category node is the type filter for the flow list.
            var flows = AppFactory.Post(client, "/LorbeRiaApi/FlowDesign/GetFlowList", Form("type", category.Value<string>("id")))["rows"];
            Assert.Contains(flows, p => p.Value<string>("Name") == "示例请示流程");
        }

        [Fact]
        public void DbConnectionPagesSaveTestAndDelete()
        {
            var client = factory.LoggedIn("admin");
            var name = "c" + Guid.NewGuid().ToString("N");
            // Uses the connection string from the environment and falls back to a local default
            // when the variable is not set.
            var conn = Environment.GetEnvironmentVariable("ConnectionStrings__LorbeRia") ?? "Server=127.0.0.1;Database=lorberia;User ID=lorberia;Password=lorberia";
            var index = "/LorbeRiaCore/DbConnection/Index";
            // Saving from the Index page also needs connType and the connection string.
            Assert.Equal("保存成功!", PostPage(client, index, "/LorbeRiaCore/DbConnection/SaveEdit", Form("Id", "", "Name", name, "connType", "MySql", "ConnString", conn, "Sort", "5")));
            // An empty name is refused with the message for missing name or connection string.
            Assert.Equal("连接名称和连接字符串不能为空!", PostPage(client, index, "/LorbeRiaCore/DbConnection/SaveEdit", Form("Id", "", "Name", "", "connType", "MySql")));
            Assert.Contains(name, client.GetStringAsync(index).Result);
            // The unique name is the only way to find the new row's id.
            var id = new Business.DbConnection().GetAll().Single(p => p.Name == name).Id;
            // The edit page must preselect the saved type, whose option label reads MySql/MariaDB.
            Assert.Contains("selected=\"selected\">MySql/MariaDB", client.GetStringAsync("/LorbeRiaCore/DbConnection/Edit?connid=" + id).Result);
            Assert.Equal("连接成功!", PostPage(client, index, "/LorbeRiaCore/DbConnection/TestConn?connid=" + id, Form()));
            // The extra "bad" entry is not a GUID; the count of 1 shows that it is skipped rather
            // than failing the whole delete.
            Assert.Equal("共删除了1个连接!", PostPage(client, index, "/LorbeRiaCore/DbConnection/Delete", Form("ids", id + ",bad")));
        }

        [Fact]
        public void WorkDateSaveKeepsOnlyTheYearAndMarksHolidays()
        {
            var client = factory.LoggedIn("admin");
            var page = "/LorbeRiaCore/WorkDate/Index";
            Assert.Contains("name=\"DropDownList1\"", client.GetStringAsync(page).Result);
            // A list of pairs is used instead of Form because workdate and daydate repeat, which
            // would make ToDictionary throw.
            var form = new List<KeyValuePair<string, string>> { new("year1", "2031") };
            foreach (var day in new[] { "2031-12-31", "2032-01-01" })
            {
                form.Add(new("workdate", day));
                form.Add(new("daydate", day));
            }
            form.Add(new("workdate", ""));
            // An empty workdate paired with a daydate, next to dates posted in both lists.
            form.Add(new("daydate", "2031-12-30"));
            Assert.Equal("保存成功!", PostPage(client, page, "/LorbeRiaCore/WorkDate/SaveWorkDate", form));
            var list = new Business.WorkDate().GetYearList(2031);
            // Only the two 2031 days are stored, one with IsWork 0 and one with IsWork 1.
            Assert.Equal(new[] { 0, 1 }, list.Select(p => p.IsWork));
            // 2032-01-01 lies outside year1, so nothing is stored for 2032.
            Assert.Empty(new Business.WorkDate().GetYearList(2032));
            // An empty year is refused.
            Assert.Equal("年份错误!", PostPage(client, page, "/LorbeRiaCore/WorkDate/SaveWorkDate", Form("year1", "")));
        }

        [Fact]
        public void HomeSetPageListsAndDeletes()
        {
            var client = factory.LoggedIn("admin");
            var name = "h" + Guid.NewGuid().ToString("N");
            // Type 1 is the value the list shows as 左边列表 in the check below.
            var set = new Model.HomeSet { Id = Guid.NewGuid(), Name = name, Title = "左", Type = 1, DataSourceType = 2, DataSource = "x" };
            new Business.HomeSet().Add(set);
            var page = "/LorbeRiaCore/HomeSet/Index";
            // Name1 is the name filter of the Query action; the unique name leaves exactly one
            // row.
            var rows = JObject.Parse(PostPage(client, page, "/LorbeRiaCore/HomeSet/Query", Form("Name1", name)))["rows"];
            Assert.Equal("左边列表", rows.Single().Value<string>("Type"));
            Assert.Equal("删除成功!", PostPage(client, page, "/LorbeRiaCore/HomeSet/Delete", Form("ids", set.Id.ToString())));
            // Get returns null once the set is gone.
            Assert.Null(new Business.HomeSet().Get(set.Id));
        }

        [Fact]
        public void PickersShowSelectedItemsIconsAndImages()
        {
            var client = factory.LoggedIn("admin");
            // The id of the entry whose value is "1", which the next check expects to be titled
            // 重要.
            var important = new Business.Dictionary().GetChilds("system_documentrank").Single(p => p.Value == "1").Id;
            // The picker renders each preselected value as a selector div with this exact markup
            // and the entry's title as text.
            Assert.Contains("<div onclick=\"currentDel=this;\" class=\"selectorDiv\" ondblclick=\"currentDel=this;del();\" value=\"" + important + "\">重要</div>", client.GetStringAsync("/LorbeRiaCore/Controls/Dictionary_Index?ismobile=0&root=system_documentrank&values=" + important).Result);
            Assert.Contains("fa-coffee", client.GetStringAsync("/LorbeRiaCore/Controls/SelectIco_Index?isfont=1&isimg=1&id=Ico").Result);

            // Builds a small folder under the web root with one .png and one .txt file for the
            // image picker to list.
            var folder = System.IO.Path.Combine(Utility.Config.WebRootPath, "icotest");
            System.IO.Directory.CreateDirectory(folder);
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "a.png"), "x");
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "b.txt"), "x");
            var xml = client.GetStringAsync("/LorbeRiaCore/Controls/SelectIco_File?path=/icotest").Result;
            // The folder is removed before the checks, so a failing assert does not leave it
            // behind.
            System.IO.Directory.Delete(folder, true);
            Assert.Contains("path=\"/icotest/a.png\"", xml);
            // Only the image file is listed; the text file is left out.
            Assert.DoesNotContain("b.txt", xml);
        }
    }
}
