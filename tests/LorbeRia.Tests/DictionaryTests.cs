/*
 * Exercises the dictionary, database connection and home page setting JSON APIs under
 * /LorbeRiaApi, and also calls the Business classes directly to set up data and check the stored
 * results. PostJson sends JSON bodies, while form-style calls go through AppFactory.Post and
 * AppFactory.Get, whose replies are read as JSON objects with success, msg, data or rows. AddChild
 * builds the small dictionary trees that the dictionary tests sort, export and delete. Codes and
 * names come from new GUIDs, so repeated runs against the shared database do not clash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Dictionary, database connection and home page setting jobs through the program's pipeline.
    /// </summary>
    [Collection("app")]
    public class DictionaryTests
    {
        /// <summary>
        /// Fixed id of the dictionary root, which the delete API refuses to remove.
        /// </summary>
        private const string RootId = "b2ec6e1a-4a3b-4c2a-9d0a-1f0c2c3b2a01";
        private readonly AppFactory factory;

        public DictionaryTests(AppFactory factory)
        {
            this.factory = factory;
        }

        private static JObject PostJson(HttpClient client, string url, object body)
        {
            // Serialises the anonymous object to JSON and posts it as UTF-8 application/json.
            var content = new StringContent(JObject.FromObject(body).ToString(), Encoding.UTF8, "application/json");
            // Parses the reply as a JSON object, so a reply that is not JSON makes the test throw.
            return JObject.Parse(client.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result);
        }

        /// <summary>
        /// Adds a child under the parent through the API and returns its id.
        /// </summary>
        private static Guid AddChild(HttpClient client, Guid parentId, string title, string code = null)
        {
            // The Id in the body is the parent's id; with type=1 the save adds a new child under
            // it and copies the title into Value.
            Assert.True(PostJson(client, "/LorbeRiaApi/Dictionary/Save?type=1", new { Id = parentId, Title = title, Code = code, Value = title }).Value<bool>("success"));
            // Takes the last child as the new one, so it relies on a fresh child being ordered
            // last under its parent.
            return new Business.Dictionary().GetChilds(parentId).Last().Id;
        }

        [Fact]
        public void DictionarySaveTreeSortAndDelete()
        {
            var client = factory.LoggedIn("admin");
            var code = "t" + Guid.NewGuid().ToString("N");
            // One parent with a unique code under the root, followed by two children in the order
            // 甲, 乙.
            var parent = AddChild(client, Guid.Parse(RootId), "测试", code);
            var a = AddChild(client, parent, "甲");
            var b = AddChild(client, parent, "乙");

            // Reusing the parent's code for another child must be refused.
            var duplicate = PostJson(client, "/LorbeRiaApi/Dictionary/Save?type=1", new { Id = parent, Title = "重复", Code = code });
            Assert.Equal("唯一代码重复!", duplicate.Value<string>("msg"));

            var tree = AppFactory.Post(client, "/LorbeRiaApi/Dictionary/GetTreeJson?rootid=" + code);
            // rootid accepts a code; data[0] is that node, and its childs come back in the order
            // they were saved.
            Assert.Equal(new[] { "甲", "乙" }, tree["data"][0]["childs"].Select(p => p.Value<string>("title")));

            // Posting b before a reverses the order, which both GetSortItems and GetSelectOptions
            // then show.
            AppFactory.Post(client, "/LorbeRiaApi/Dictionary/SaveSort", new Dictionary<string, string> { { "ids", b + "," + a } });
            var sorted = AppFactory.Get(client, "/LorbeRiaApi/Dictionary/GetSortItems?id=" + parent);
            Assert.Equal(new[] { "乙", "甲" }, sorted["data"].Select(p => p.Value<string>("title")));

            // Each params item names a dictionary by id (a code here), the reply property to fill
            // (key) and the field to use as value; AddChild set Value to the title, so the values
            // read 乙, 甲.
            var options = AppFactory.Post(client, "/LorbeRiaApi/Dictionary/GetSelectOptions", new Dictionary<string, string> { { "params", "[{\"id\":\"" + code + "\",\"key\":\"k\",\"valuefield\":\"value\"}]" } });
            Assert.Equal(new[] { "乙", "甲" }, options["k"].Select(p => p.Value<string>("value")));

            var root = AppFactory.Post(client, "/LorbeRiaApi/Dictionary/Delete", new Dictionary<string, string> { { "id", RootId } });
            // Deleting the root is refused with its own message.
            Assert.Equal("不能删除根节点!", root.Value<string>("msg"));
            var deleted = AppFactory.Post(client, "/LorbeRiaApi/Dictionary/Delete", new Dictionary<string, string> { { "id", parent.ToString() } });
            // Deleting the parent takes its two children with it, 3 items in all, after which its
            // code no longer resolves.
            Assert.Equal("共删除了3项!", deleted.Value<string>("msg"));
            Assert.Null(new Business.Dictionary().Get(code));
        }

        [Fact]
        public void DictionaryExportIsWhatImportReads()
        {
            var client = factory.LoggedIn("admin");
            var dict = new Business.Dictionary();
            var code = "t" + Guid.NewGuid().ToString("N");
            var parent = AddChild(client, Guid.Parse(RootId), "导出", code);
            AddChild(client, parent, "子项");
            // The export string is taken through Business and the tree deleted, so the import has
            // to recreate it.
            var json = dict.GetExportString(parent.ToString());
            dict.Delete(parent);

            System.IO.Directory.CreateDirectory(Config.FilePath);
            // The import endpoint reads the file from Config.FilePath and gets its name
            // DES-encrypted through the Utility extension.
            System.IO.File.WriteAllText(Config.FilePath + "dict.json", json);
            var import = AppFactory.Post(client, "/LorbeRiaApi/Dictionary/Import", new Dictionary<string, string> { { "files", "dict.json".DESEncrypt() } });
            Assert.Equal("导入成功!", import.Value<string>("msg"));
            Assert.Equal("子项", dict.GetChilds(code).Single().Title);
            // The import removes the uploaded file once it has read it.
            Assert.False(System.IO.File.Exists(Config.FilePath + "dict.json"));

            System.IO.File.WriteAllText(Config.FilePath + "bad.json", "not json");
            var bad = AppFactory.Post(client, "/LorbeRiaApi/Dictionary/Import", new Dictionary<string, string> { { "files", "bad.json".DESEncrypt() } });
            // A file that is not JSON is refused with the file-format message.
            Assert.Equal("导入文件格式错误!", bad.Value<string>("msg"));
            dict.Delete(parent);
        }

        [Fact]
        public void DictionaryLookupsByCode()
        {
            var dict = new Business.Dictionary();
            Assert.Equal("重要", dict.GetTitle("system_documentrank", "1", ""));
            // An unknown value gives an empty string, not null.
            Assert.Equal(string.Empty, dict.GetTitle("system_documentrank", "9", ""));
            // An unknown code gives Guid.Empty rather than throwing.
            Assert.Equal(Guid.Empty, dict.GetIdByCode("no_such_code"));
            Assert.NotEmpty(dict.GetChilds("system_fontawesome"));
            var flowType = dict.GetIdByCode("system_applibrarytype_flow");
            // Titles from the top down are joined with " / "; passing an ancestor's id in the
            // fourth argument cuts the path at that ancestor, leaving only 流程管理.
            Assert.Equal("应用程序分类 / 流程管理", dict.GetAllParentTitle(flowType, true, false, "", false));
            Assert.Equal("流程管理", dict.GetAllParentTitle(flowType, true, false, dict.GetIdByCode("system_applibrarytype").ToString(), false));
        }

        [Fact]
        public void DbConnectionSaveTestAndDelete()
        {
            var client = factory.LoggedIn("admin");
            var name = "c" + Guid.NewGuid().ToString("N");
            var conn = Environment.GetEnvironmentVariable("ConnectionStrings__LorbeRia") ?? "Server=127.0.0.1;Database=lorberia;User ID=lorberia;Password=lorberia";
            // Three connections: MySql on the test database, PostgreSql on port 1 where the test
            // expects it to fail, and Access, which is not supported.
            PostJson(client, "/LorbeRiaApi/DbConnection/Save", new { Name = name, ConnType = "MySql", ConnString = conn, Sort = 1 });
            PostJson(client, "/LorbeRiaApi/DbConnection/Save", new { Name = name + "pg", ConnType = "PostgreSql", ConnString = "Host=127.0.0.1;Port=1;Username=a;Password=b;Timeout=3", Sort = 2 });
            PostJson(client, "/LorbeRiaApi/DbConnection/Save", new { Name = name + "x", ConnType = "Access", ConnString = "x", Sort = 3 });
            // Filters by the shared name prefix; indexing ids[0], ids[1] and ids[2] relies on the
            // list coming back in Sort order 1, 2, 3.
            var list = AppFactory.Get(client, "/LorbeRiaApi/DbConnection/GetList")["data"].Where(p => p.Value<string>("Name").StartsWith(name)).ToList();
            var ids = list.Select(p => p.Value<string>("Id")).ToList();

            Assert.Equal("连接成功!", AppFactory.Get(client, "/LorbeRiaApi/DbConnection/TestConn?connid=" + ids[0]).Value<string>("msg"));
            // A failed connection reports its message, which includes the host and port.
            Assert.Contains("127.0.0.1:1", AppFactory.Get(client, "/LorbeRiaApi/DbConnection/TestConn?connid=" + ids[1]).Value<string>("msg"));
            Assert.Equal("不支持的连接类型：Access", AppFactory.Get(client, "/LorbeRiaApi/DbConnection/TestConn?connid=" + ids[2]).Value<string>("msg"));

            var count = AppFactory.Post(client, "/LorbeRiaApi/DbConnection/TestSql", new Dictionary<string, string> { { "connid", ids[0] }, { "sql", "SELECT * FROM RF_User" } });
            Assert.True(count.Value<bool>("success"));
            // On success msg holds the row count; at least the admin and user accounts exist.
            Assert.True(count.Value<int>("msg") >= 2);
            var error = AppFactory.Post(client, "/LorbeRiaApi/DbConnection/TestSql", new Dictionary<string, string> { { "connid", ids[0] }, { "sql", "SELECT * FROM RF_NoSuch" } });
            // On failure msg carries the database error text.
            Assert.Contains("doesn't exist", error.Value<string>("msg"));

            var bll = new Business.DbConnection();
            // Reads the column metadata of RF_Dictionary, including its type and size, through the
            // first connection.
            Assert.Contains(bll.GetTableFields(Guid.Parse(ids[0]), "RF_Dictionary"), p => p.FieldName == "Code" && p.Type == "varchar" && p.Size == 100);
            Assert.True(bll.GetTables(Guid.Parse(ids[0])).ContainsKey("RF_Dictionary"));

            var deleted = AppFactory.Post(client, "/LorbeRiaApi/DbConnection/Delete", new Dictionary<string, string> { { "ids", string.Join(",", ids) } });
            Assert.Equal("共删除了3个连接!", deleted.Value<string>("msg"));
        }

        [Fact]
        public void HomeSetSaveDataAndRemove()
        {
            var client = factory.LoggedIn("admin");
            // Adds the connection directly through Business so that the home page setting can
            // point at it.
            var conn = new Model.DbConnection { Id = Guid.NewGuid(), Name = "home", ConnType = "MySql", ConnString = Environment.GetEnvironmentVariable("ConnectionStrings__LorbeRia") ?? "Server=127.0.0.1;Database=lorberia;User ID=lorberia;Password=lorberia" };
            new Business.DbConnection().Add(conn);
            var name = "h" + Guid.NewGuid().ToString("N");
            AppFactory.Post(client, "/LorbeRiaApi/HomeSet/Save", new Dictionary<string, string>
            {
                { "Name", name }, { "Title", "人员数" }, { "Type", "0" }, { "DataSourceType", "0" }, { "DbConnId", conn.Id.ToString() },
                { "DataSource", "SELECT COUNT(*) FROM RF_User WHERE Id='{<UserId>}'" }, { "UseOrganizes", "u_" + AppFactory.AdminId }
            });
            var item = AppFactory.Post(client, "/LorbeRiaApi/HomeSet/GetList", new Dictionary<string, string> { { "Name", name } })["rows"].Single();
            // Type 0 is listed as 顶部统计.
            Assert.Equal("顶部统计", item.Value<string>("Type"));

            var counts = AppFactory.Get(client, "/LorbeRiaApi/HomeSet/GetData")["counts"];
            // For the admin the query counts only the admin's own row, so the sum is "1".
            Assert.Equal("1", counts.Single(p => p.Value<string>("id") == item.Value<string>("Id")).Value<string>("sum"));
            var userCounts = AppFactory.Get(factory.LoggedIn("user"), "/LorbeRiaApi/HomeSet/GetData")["counts"];
            // The plain user is not in UseOrganizes, so this setting is left out of the counts.
            Assert.DoesNotContain(userCounts, p => p.Value<string>("id") == item.Value<string>("Id"));

            AppFactory.Post(client, "/LorbeRiaApi/HomeSet/Remove", new Dictionary<string, string> { { "ids", item.Value<string>("Id") } });
            Assert.Null(new Business.HomeSet().Get(Guid.Parse(item.Value<string>("Id"))));
            // Deletes the connection only after the setting that used it is gone.
            new Business.DbConnection().Delete(new[] { conn });
        }
    }
}
