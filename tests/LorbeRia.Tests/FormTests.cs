/*
 * Exercises the form Web API under /LorbeRiaApi/Form and the server-rendered designer pages under
 * /LorbeRiaCore. Requests post form fields through AppFactory, and the tests check both the JSON
 * or text replies and the stored rows read back through Business.Form, Business.AppLibrary and a
 * direct Mapper.DataContext. The public static helpers Save, PublishWithDefaults and AddConnection
 * are also called by other test classes, so their parameters and fixed field values act as a
 * shared contract. Most tests build names from a fresh Guid, so name-filtered list counts only see
 * forms that test created. Page posts send back the anti-forgery token read from an earlier GET of
 * a page.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Form designer: the Web API of forms and the form designer pages.
    /// </summary>
    [Collection("app")]
    public class FormTests
    {
        /// <summary>
        /// Root category: List searches under it and the pages pass it as typeid. FormType, the
        /// default for saves, is its child, so forms saved under FormType appear in lists under the
        /// root, and the RF_Dictionary query in OptionsBySqlOnAConnectionAndByUrl returns FormType
        /// first.
        /// </summary>
        public const string FormTypeRoot = "B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A08";
        public const string FormType = "B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A09";

        private readonly AppFactory app;

        public FormTests(AppFactory app)
        {
            this.app = app;
        }

        /// <summary>
        /// Saves (or publishes) a design through the API and returns the reply.
        /// </summary>
        public static JObject Save(HttpClient client, string name, string id = "", string action = "Save", string type = FormType)
        {
            // isnew is derived from id: Save(client, name) sends isnew 1 and creates a form, while
            // Save(client, name, id) sends isnew 0 and overwrites that form. The event JSON always
            // carries one onchange entry for RF_TEST-F1, which SaveListAndGetDesign reads back.
            var att = new JObject { { "id", id }, { "name", name }, { "formType", type }, { "dbConn", "" }, { "dbTable", "RF_Test" }, { "dbTablePrimaryKey", "Id" } };
            return AppFactory.Post(client, "/LorbeRiaApi/Form/" + action, new Dictionary<string, string>
            {
                { "attJSON", att.ToString() }, { "eventJSON", "[{\"id\":\"RF_TEST-F1\",\"event\":\"onchange\"}]" }, { "subtableJSON", "[]" },
                { "html", "<p>" + name + "</p>" }, { "runHtml", "<div>" + name + "</div>" }, { "isnew", id == "" ? "1" : "0" }
            });
        }

        /// <summary>
        /// Publishes a form on RF_Test whose design gives f1 the default {&lt;UserName&gt;} and f16 the value type int; returns its app-library id.
        /// </summary>
        public static Guid PublishWithDefaults(HttpClient client)
        {
            var att = new JObject { { "id", "" }, { "name", "默认值" + Guid.NewGuid().ToString("N") }, { "formType", FormType }, { "dbConn", "F0000000-0000-4000-8000-000000000001" }, { "dbTable", "RF_Test" }, { "dbTablePrimaryKey", "Id" } };
            var html = "<input rf_attr=\"{&quot;bindfiled&quot;:&quot;f1&quot;,&quot;defaultvalue&quot;:&quot;{&lt;UserName&gt;}&quot;}\" /><input rf_attr=\"{&quot;bindfiled&quot;:&quot;f16&quot;,&quot;valuetype&quot;:&quot;int&quot;}\" />";
            var id = AppFactory.Post(client, "/LorbeRiaApi/Form/Publish", new Dictionary<string, string>
            {
                { "attJSON", att.ToString() }, { "eventJSON", "[]" }, { "subtableJSON", "[]" }, { "html", html }, { "runHtml", "" }, { "isnew", "1" }
            }).Value<string>("id");
            // Publish returns the form id, and the app-library entry is looked up with that id as
            // its code. The entry's own Id is what FlowRun/GetEditRun takes.
            return new Business.AppLibrary().GetByCode(id).Id;
        }

        private static JObject List(HttpClient client, string name, string action = "GetList")
        {
            // Filters by name under the root category; action switches between the live list and
            // GetRemoveList, which holds deleted forms.
            return AppFactory.Post(client, "/LorbeRiaApi/Form/" + action, new Dictionary<string, string> { { "name", name }, { "type", FormTypeRoot } });
        }

        [Fact]
        public void SaveListAndGetDesign()
        {
            var admin = app.LoggedIn("admin");
            var name = "表单" + Guid.NewGuid().ToString("N");
            var id1 = Save(admin, name + "A").Value<string>("id");
            Save(admin, name + "B");
            // The unique prefix matches only the A and B forms, so the total is exactly 2.
            Assert.Equal(2, List(admin, name).Value<int>("total"));
            // Saving with an existing id returns that same id instead of creating a third form.
            Assert.Equal(id1, Save(admin, name + "C", id1).Value<string>("id"));
            var design = AppFactory.Get(admin, "/LorbeRiaApi/Form/GetDesignHtml?formid=" + id1);
            Assert.Equal(("<p>" + name + "C</p>", "RF_Test"), (design.Value<string>("html"), design["attr"].Value<string>("dbTable")));
            Assert.Equal("RF_TEST-F1", design["event"][0].Value<string>("id"));
            // The user account gets a total of 0 for the same search.
            Assert.Equal(0, List(app.LoggedIn("user"), name).Value<int>("total"));
        }

        [Fact]
        public void SaveAndGetDesignRefuseBadInput()
        {
            var admin = app.LoggedIn("admin");
            // A name made only of a space counts as empty.
            Assert.Equal("表单名称不能为空", Save(admin, " ").Value<string>("msg"));
            Assert.Equal("表单分类不能为空", Save(admin, "x", type: "").Value<string>("msg"));
            // "bad" makes isnew 0, and a non-Guid id is then refused with the empty-id message.
            Assert.Equal("表单ID不能为空", Save(admin, "x", "bad").Value<string>("msg"));
            // attJSON that does not parse as JSON gets its own message.
            Assert.Equal("表单属性错误", AppFactory.Post(admin, "/LorbeRiaApi/Form/Save", new Dictionary<string, string> { { "attJSON", "x" } }).Value<string>("msg"));
            Assert.Equal("ID错误", AppFactory.Get(admin, "/LorbeRiaApi/Form/GetDesignHtml?formid=x").Value<string>("msg"));
            Assert.Equal("未找到表单", AppFactory.Get(admin, "/LorbeRiaApi/Form/GetDesignHtml?formid=" + Guid.NewGuid()).Value<string>("msg"));
            // Permission is checked before the id: the same bad id gives the user 403, not the id
            // error.
            Assert.Equal(403, AppFactory.Get(app.LoggedIn("user"), "/LorbeRiaApi/Form/GetDesignHtml?formid=x").Value<int>("code"));
        }

        [Fact]
        public void PublishWritesRunHtmlAndOneAppLibraryEntry()
        {
            var admin = app.LoggedIn("admin");
            var name = "发布" + Guid.NewGuid().ToString("N");
            // The first publish, with an empty id, creates the form; the next call republishes it
            // under a new name.
            var id = Save(admin, name, action: "Publish").Value<string>("id");
            Save(admin, name + "2", id, "Publish");
            var form = new Business.Form().Get(Guid.Parse(id));
            // Publishing stores runHtml on the form row and sets Status to 1.
            Assert.Equal("<div>" + name + "2</div>", form.RunHtml);
            Assert.Equal(1, form.Status);
            var applib = new Business.AppLibrary().GetByCode(id);
            // The entry takes the latest name as Title, the form id as Address and the category as
            // Type.
            Assert.Equal((name + "2", id, Guid.Parse(FormType)), (applib.Title, applib.Address, applib.Type));
            // Title_en still holds the first published name, so republishing updates Title but not
            // Title_en.
            Assert.Equal(name, applib.Title_en);
        }

        [Fact]
        public void PublishedFormGivesANewRowItsControlsDefaultsAndValueTypes()
        {
            var admin = app.LoggedIn("admin");
            var form = AppFactory.Post(admin, "/LorbeRiaApi/FlowRun/GetEditRun?applibraryid=" + PublishWithDefaults(admin))["form"];
            // For a new row, f1's default {<UserName>} becomes the admin account's name, and f16's
            // valuetype appears in valueTypeJson. Keys are upper-cased table-field names.
            Assert.Equal(("管理员", "int"), (form["data"].Value<string>("RF_TEST-F1"), form["valueTypeJson"].Value<string>("RF_TEST-F16")));
        }

        [Fact]
        public void DeleteRecoverThoroughDeleteAndSaveAs()
        {
            var admin = app.LoggedIn("admin");
            var name = "删除" + Guid.NewGuid().ToString("N");
            var id1 = Save(admin, name + "A", action: "Publish").Value<string>("id");
            var id2 = Save(admin, name + "B").Value<string>("id");
            // ids takes a comma-separated list; one call deletes both forms.
            AppFactory.Post(admin, "/LorbeRiaApi/Form/Delete", new Dictionary<string, string> { { "ids", id1 + "," + id2 } });
            Assert.Equal(0, List(admin, name).Value<int>("total"));
            // Deleted forms move to the removed list rather than disappearing, and the published
            // one loses its app-library entry.
            Assert.Equal(2, List(admin, name, "GetRemoveList").Value<int>("total"));
            Assert.Null(new Business.AppLibrary().GetByCode(id1));
            // Recovery puts id1 back; an unknown Guid gets a not-found message instead of an
            // error.
            Assert.Equal("恢复成功", AppFactory.Get(admin, "/LorbeRiaApi/Form/Recovery?id=" + id1).Value<string>("msg"));
            Assert.Equal("未找到要恢复的表单", AppFactory.Get(admin, "/LorbeRiaApi/Form/Recovery?id=" + Guid.NewGuid()).Value<string>("msg"));
            AppFactory.Post(admin, "/LorbeRiaApi/Form/ThoroughDelete", new Dictionary<string, string> { { "ids", id2 } });
            Assert.Null(new Business.Form().Get(Guid.Parse(id2)));
            // The design still open after the thorough delete is saved again as a new form.
            Assert.NotNull(new Business.Form().Get(Guid.Parse(Save(admin, name + "B", id2).Value<string>("id"))));
            // SaveAs copies id1 under a new name, and refuses when no name is given.
            Assert.Equal("另存成功", AppFactory.Post(admin, "/LorbeRiaApi/Form/SaveAs", new Dictionary<string, string> { { "id", id1 }, { "name", name + "C" } }).Value<string>("msg"));
            Assert.Equal("名称不能为空", AppFactory.Post(admin, "/LorbeRiaApi/Form/SaveAs", new Dictionary<string, string> { { "id", id1 } }).Value<string>("msg"));
            // The copy has its own id, found by listing with the copy's name and read from the
            // first row.
            var copy = List(admin, name + "C")["rows"][0].Value<string>("Id");
            Assert.Equal(name + "C", AppFactory.Get(admin, "/LorbeRiaApi/Form/GetDesignHtml?formid=" + copy)["attr"].Value<string>("name"));
        }

        [Fact]
        public void OptionsBySqlOnAConnectionAndByUrl()
        {
            var admin = app.LoggedIn("admin");
            // A fresh connection to the program's own database lets the SQL run against
            // RF_Dictionary.
            var conn = AddConnection();
            var sql = "SELECT Id,Title FROM RF_Dictionary WHERE ParentId='" + FormTypeRoot + "'";
            var options = AppFactory.Post(admin, "/LorbeRiaApi/Form/GetOpitonsBySql", new Dictionary<string, string>
            {
                { "connid", conn.ToString() }, { "sql", sql }
            });
            // Option values come back as lower-case Guid text, so FormType is compared in lower
            // case.
            Assert.Equal((FormType.ToLower(), "办公表单"), (options["data"][0].Value<string>("value"), options["data"][0].Value<string>("title")));
            // An unknown connection id yields an empty data array rather than an error.
            Assert.Empty(AppFactory.Post(admin, "/LorbeRiaApi/Form/GetOpitonsBySql", new Dictionary<string, string> { { "connid", "x" }, { "sql", "SELECT 1" } })["data"]);
            var user = app.LoggedIn("user");
            // A sub-table column whose select source is exactly this SQL, URL-escaped. Publishing
            // it lets the plain user run that SQL when form_id names the form.
            var subtable = new JObject { { "id", "st" }, { "secondtable", "RF_Test" }, { "secondtabledbconn", conn.ToString() },
                { "colnums", new JArray(new JObject { { "name", "RF_TEST-F1" }, { "editmode", new JObject { { "editmode", "select" }, { "select_ds", "select_dssql" }, { "select_ds_sql", Uri.EscapeDataString(sql) } } } }) } };
            var formId = FlowRunEditTests.PublishWithSubTable(admin, subtable);
            Assert.Equal("办公表单", AppFactory.Post(user, "/LorbeRiaApi/Form/GetOpitonsBySql", new Dictionary<string, string> { { "connid", conn.ToString() }, { "sql", sql }, { "form_id", formId } })["data"][0].Value<string>("title"));
            // A different SQL with the same form_id still gets 403 for the user.
            Assert.Equal(403, AppFactory.Post(user, "/LorbeRiaApi/Form/GetOpitonsBySql", new Dictionary<string, string> { { "connid", conn.ToString() }, { "sql", "SELECT Account FROM RF_User" }, { "form_id", formId } }).Value<int>("code"));
            // The user is refused options by URL.
            Assert.Equal(403, AppFactory.Post(user, "/LorbeRiaApi/Form/GetOpitonsByUrl", new Dictionary<string, string> { { "url", "/Home/Login" } }).Value<int>("code"));
            using (var listener = new HttpListener())
            {
                // The listener serves on a random local port from 20000 to 29999, since
                // Random.Next excludes its upper bound.
                var prefix = "http://127.0.0.1:" + new Random().Next(20000, 30000) + "/";
                listener.Prefixes.Add(prefix);
                listener.Start();
                // Serves one request on a background task, echoing the query's parentvalue as
                // value and value as title. The reply therefore shows which parameters the API
                // forwarded as query-string fields.
                var serve = Task.Run(() =>
                {
                    var context = listener.GetContext();
                    var body = Encoding.UTF8.GetBytes("[{\"value\":\"" + context.Request.QueryString["parentvalue"] + "\",\"title\":\"" + context.Request.QueryString["value"] + "\"}]");
                    context.Response.OutputStream.Write(body);
                    context.Response.Close();
                });
                // The URL already has a query string (a=1), and the API still has to pass value
                // and parentvalue on to the listener.
                var reply = AppFactory.Post(admin, "/LorbeRiaApi/Form/GetOpitonsByUrl", new Dictionary<string, string> { { "url", prefix + "options?a=1" }, { "value", "v" }, { "parentvalue", "p" } });
                // Waiting rethrows any error from the serving task before the listener is
                // disposed.
                serve.Wait();
                Assert.Equal(("p", "v"), (reply["data"][0].Value<string>("value"), reply["data"][0].Value<string>("title")));
            }
        }

        /// <summary>
        /// A connection to the program's own database.
        /// </summary>
        public static Guid AddConnection()
        {
            var id = Guid.NewGuid();
            using (var dataContext = new Mapper.DataContext())
            {
                // MySql type with the program's own connection string, so SQL sent through this
                // connection reads the test database.
                dataContext.Add(new Model.DbConnection { Id = id, Name = "测试连接" + id.ToString("N"), ConnType = "MySql", ConnString = Config.ConnectionString, Sort = 99 });
                dataContext.SaveChanges();
            }
            return id;
        }

        [Fact]
        public void ImportReadsTheExportedJsonAndDeletesTheFile()
        {
            var admin = app.LoggedIn("admin");
            var name = "导入" + Guid.NewGuid().ToString("N");
            var id = Save(admin, name).Value<string>("id");
            // The exported JSON is renamed so the import can be verified: the same id must come
            // back with the new name.
            var json = new Business.Form().GetExportFormString(id).Replace(name, name + "X");
            Directory.CreateDirectory(Config.FilePath);
            var file = Guid.NewGuid().ToString("N") + ".json";
            File.WriteAllText(Config.FilePath + file, json);
            // A second file holding non-JSON text covers the error path.
            File.WriteAllText(Config.FilePath + "bad" + file, "x");
            // The file name is sent DES-encrypted, and the import reads the file from
            // Config.FilePath.
            var reply = AppFactory.Post(admin, "/LorbeRiaApi/Form/ImportForm", new Dictionary<string, string> { { "files", file.DESEncrypt() } });
            Assert.Equal("导入成功", reply.Value<string>("msg"));
            // A successful import deletes the file it read.
            Assert.False(File.Exists(Config.FilePath + file));
            Assert.Equal(name + "X", new Business.Form().Get(Guid.Parse(id)).Name);
            reply = AppFactory.Post(admin, "/LorbeRiaApi/Form/ImportForm", new Dictionary<string, string> { { "files", ("bad" + file).DESEncrypt() } });
            Assert.Equal("导入的数据不是有效的表单JSON，", reply.Value<string>("msg"));
            // A post with no files field gets its own message.
            Assert.Equal("没有要导入的文件", AppFactory.Post(admin, "/LorbeRiaApi/Form/ImportForm").Value<string>("msg"));
        }

        private static string Token(string page)
        {
            // Takes the hidden anti-forgery token from a rendered page; the pattern expects the
            // attributes in the order name, type, value.
            return Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
        }

        private static string PostText(HttpClient client, string url, Dictionary<string, string> form)
        {
            // Page actions answer with plain text rather than JSON, so the body is returned as a
            // string.
            return client.PostAsync(url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void PagesListDeleteRecoverExportAndImport()
        {
            var admin = app.LoggedIn("admin");
            var name = "页面" + Guid.NewGuid().ToString("N");
            var id = Save(admin, name).Value<string>("id");
            Save(admin, name + "B");
            var query = "typeid=" + FormTypeRoot + "&appid=a1&iframeid=f1&openerid=o1";
            // The tree must contain the root id in the Guid's default text format.
            Assert.Contains(Guid.Parse(FormTypeRoot).ToString(), admin.GetStringAsync("/LorbeRiaCore/FormDesigner/Tree?appid=a1").Result);
            Assert.Contains("src=\"List?appid=a1\"", admin.GetStringAsync("/LorbeRiaCore/FormDesigner/Index?appid=a1").Result);
            Assert.Contains("已删除表单", admin.GetStringAsync("/LorbeRiaCore/Dictionary/Tree1?ischild=1&root=system_applibrarytype_form&tempitemid=" + Guid.Empty + "&tempitem=已删除表单").Result);
            var list = admin.GetStringAsync("/LorbeRiaCore/FormDesigner/List?" + query).Result;
            Assert.Contains("QueryList?typeid=" + FormTypeRoot, list);
            // With typeid in the query string and typeid=o1 in the body, the search still counts
            // both forms.
            var grid = AppFactory.Post(admin, "/LorbeRiaCore/FormDesigner/QueryList?" + query, new Dictionary<string, string> { { "form_name", name }, { "typeid", "o1" } });
            Assert.Equal(2, grid["userdata"].Value<int>("total"));
            // One token from the list page serves both the Delete and the Reply posts.
            var token = Token(list);
            Assert.Equal("删除成功!", PostText(admin, "/LorbeRiaCore/FormDesigner/Delete?" + query, new Dictionary<string, string> { { "formid", id }, { "__RequestVerificationToken", token } }));
            Assert.Equal(1, AppFactory.Post(admin, "/LorbeRiaCore/FormDesigner/QueryList?" + query, new Dictionary<string, string> { { "form_name", name } })["userdata"].Value<int>("total"));
            Assert.Contains("QueryDeleteList", admin.GetStringAsync("/LorbeRiaCore/FormDesigner/ListDelete?" + query).Result);
            var deleted = AppFactory.Post(admin, "/LorbeRiaCore/FormDesigner/QueryDeleteList?" + query, new Dictionary<string, string> { { "form_name", name } });
            // The deleted list's Edit column holds a reply(...) call that starts with the form id.
            Assert.Contains("reply('" + id, deleted["rows"][0].Value<string>("Edit"));
            Assert.Equal("恢复成功!", PostText(admin, "/LorbeRiaCore/FormDesigner/Reply", new Dictionary<string, string> { { "formid", id }, { "__RequestVerificationToken", token } }));
            Assert.Equal("未找到要恢复的表单!", PostText(admin, "/LorbeRiaCore/FormDesigner/Reply", new Dictionary<string, string> { { "formid", "x" }, { "__RequestVerificationToken", token } }));
            // Export gives the form JSON, which is renamed so the import below can be checked.
            var json = admin.GetStringAsync("/LorbeRiaCore/FormDesigner/Export?formid=" + id).Result.Replace(name, name + "X");
            var import = admin.GetStringAsync("/LorbeRiaCore/FormDesigner/Import?" + query).Result;
            // Multipart upload in field FileUpload1, with the token from the import page itself.
            var upload = new MultipartFormDataContent { { new StringContent(Token(import)), "__RequestVerificationToken" }, { new ByteArrayContent(Encoding.UTF8.GetBytes(json)), "FileUpload1", "exportform.json" } };
            Assert.Contains("导入成功!", admin.PostAsync("/LorbeRiaCore/FormDesigner/Import?" + query, upload).Result.Content.ReadAsStringAsync().Result);
            Assert.Equal(name + "X", new Business.Form().Get(Guid.Parse(id)).Name);
            // Delete left 1 and Reply restored 2, so a total of 2 after the import shows it
            // overwrote the form rather than adding one.
            Assert.Equal(2, AppFactory.Post(admin, "/LorbeRiaCore/FormDesigner/QueryList?" + query, new Dictionary<string, string> { { "form_name", name } })["userdata"].Value<int>("total"));
        }

        [Fact]
        public void PluginDialogsRenderWithTheirOptions()
        {
            var admin = app.LoggedIn("admin");
            var conn = AddConnection();
            // The attribute dialog lists the newly added connection as an option.
            Assert.Contains("<option value=\"" + conn + "\">", admin.GetStringAsync("/LorbeRiaCore/FormDesignerPlugin/Attribute").Result);
            Assert.Contains("办公表单", admin.GetStringAsync("/LorbeRiaCore/FormDesignerPlugin/SubTable?appid=a1").Result);
            var set = admin.GetStringAsync("/LorbeRiaCore/FormDesignerPlugin/SubtableSet?eid=set_F1&dbconn=" + conn + "&secondtable=RF_Test").Result;
            Assert.Contains("event_name_popdiv_set_F1", set);
            foreach (var plugin in new[] { "Button", "Checkbox", "Datetime", "Events", "Files", "Hidden", "Html", "Label", "Lrselect", "Organize", "Radio", "Select", "SelectDiv", "SerialNumber", "Signature" })
            {
                // Replacing event_table with bindfiled lets one check cover dialogs that render
                // either marker.
                Assert.Contains("bindfiled", admin.GetStringAsync("/LorbeRiaCore/FormDesignerPlugin/" + plugin).Result.Replace("event_table", "bindfiled"));
            }
        }

        /// <summary>
        /// 弹出选择: the dialog's 弹出页面 lists the app-library types (whose programs it then offers), and a program run for
        /// the pop-up gives its rows the key field's value as id, which confirmSelect writes into the form's field.
        /// </summary>
        [Fact]
        public void SelectDivOffersProgramsWhoseRowsTakeTheKeyField()
        {
            var admin = app.LoggedIn("admin");
            // The pop-up page select lists app-library types as options.
            Assert.Contains(">系统管理</option>", admin.GetStringAsync("/LorbeRiaCore/FormDesignerPlugin/SelectDiv").Result);
            var run = AppFactory.Post(admin, "/LorbeRiaCore/ProgramDesigner/Run_Query?programid=12000000-0000-4000-8001-000000000001&pkfield=f1", new Dictionary<string, string> { { "query_f1", "P12-100" } });
            // With pkfield=f1 each row's id takes its f1 value, shown on the row matched by
            // query_f1.
            Assert.Equal("P12-100", run["rows"].First(p => p.Value<string>("f1") == "P12-100").Value<string>("id"));
        }
    }
}
