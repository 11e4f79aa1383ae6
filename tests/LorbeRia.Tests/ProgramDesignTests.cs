/*
 * Exercises the program designer API end to end with admin and user clients. It covers saving
 * program attributes, publishing, deleting, recovering and thorough deletion. It also covers list
 * fields, queries, buttons, exports and validations, running data with filters and paging, row
 * removal with its after-delete event, Excel import, selected-value titles, and the export
 * endpoints. Most tests make their own program with NewProgram over RF_Test and remove it at the
 * end with ThoroughDelete. Data-reading tests use the seeded SampleProgram, whose rows have f1
 * values starting with "P12-". RecordEditEvent is named in a program's EditEvents, so the app
 * calls it by name and stores the arguments in editEvents for the test to check.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Program designer (LorbeRiaApi/ProgramDesign) and its exports (LorbeRiaWeb/Export).
    /// </summary>
    [Collection("app")]
    public class ProgramDesignTests
    {
        /// <summary>
        /// Prefix of every designer endpoint used here.
        /// </summary>
        private const string Api = "/LorbeRiaApi/ProgramDesign/";
        /// <summary>
        /// Seeded program used by the run, data, import and export tests.
        /// </summary>
        private const string SampleProgram = "12000000-0000-4000-8001-000000000001";
        private const string SampleProgramApp = "12000000-0000-4000-8005-000000000001";
        private const string FormApp = "12000000-0000-4000-8005-000000000002";
        /// <summary>
        /// Database connection that every new program and direct query uses.
        /// </summary>
        private const string Conn = "f0000000-0000-4000-8000-000000000001";
        /// <summary>
        /// Program type accepted by SaveAttr; any other value is refused with the name-or-type
        /// message.
        /// </summary>
        private const string ProgramType = "B2EC6E1A-4A3B-4C2A-9D0A-1F0C2C3B2A03";
        private readonly AppFactory app;

        /// <summary>
        /// What the after-delete event received, by program id.
        /// </summary>
        private static readonly Dictionary<Guid, Dictionary<string, object>> editEvents = new Dictionary<Guid, Dictionary<string, object>>();

        public ProgramDesignTests(AppFactory app)
        {
            this.app = app;
        }

        /// <summary>
        /// After-delete event of the test programs, called by name.
        /// </summary>
        public static void RecordEditEvent(Dictionary<string, object> args)
        {
            // The map is keyed by the ProgramId argument, so the latest call for a program
            // replaces earlier ones. The cast fails if ProgramId is not a Guid.
            editEvents[(Guid)args["ProgramId"]] = args;
        }

        /// <summary>
        /// The editEvents parameter shadows the static field of the same name; it is the method
        /// name written into the program's EditEvents.
        /// </summary>
        private static string NewProgram(HttpClient client, string name, string editEvents = "")
        {
            var json = AppFactory.Post(client, Api + "SaveAttr", new Dictionary<string, string>
            {
                { "Name", name }, { "Type", ProgramType }, { "ConnId", Conn }, { "DefaultSort", "f16 asc" }, { "IsPager", "1" },
                { "SqlString", "SELECT Id,f1,f2,f16 FROM RF_Test" }, { "FormId", FormApp }, { "EditEvents", editEvents }
            });
            // The whole reply is the assertion message, so a failed save shows the server's
            // reason.
            Assert.True(json.Value<bool>("success"), json.ToString());
            return json.Value<string>("id");
        }

        private static Dictionary<string, string> Form(params string[] pairs)
        {
            var form = new Dictionary<string, string>();
            // Reads the arguments as key, value pairs. An odd count fails on the last key, and a
            // repeated key keeps its later value.
            for (int i = 0; i < pairs.Length; i += 2)
            {
                form[pairs[i]] = pairs[i + 1];
            }
            return form;
        }

        private static JArray ListRows(HttpClient client, string name, string isdelete = "")
        {
            // The order value has a second statement appended, and the callers still expect an
            // ordinary row list back. An isdelete of "1" lists deleted programs instead.
            return (JArray)AppFactory.Post(client, Api + "GetList?isdelete=" + isdelete, Form("name", name, "number", "1", "size", "10", "order", "Name; drop table x"))["rows"];
        }

        [Fact]
        public void ProgramIsSavedPublishedDeletedRecoveredAndThoroughDeleted()
        {
            var client = app.LoggedIn("admin");
            // A missing default sort is reported before anything is saved.
            Assert.Equal("默认排序不能为空！", AppFactory.Post(client, Api + "SaveAttr", Form("Name", "x", "Type", ProgramType, "ConnId", Conn))["msg"]);
            Assert.Equal("名称为空或分类错误！", AppFactory.Post(client, Api + "SaveAttr", Form("Name", "x", "Type", "bad"))["msg"]);
            // A unique name makes the name filter in ListRows match this program alone.
            var name = "设计测试" + Guid.NewGuid().ToString("N");
            var id = NewProgram(client, name);
            var attr = AppFactory.Get(client, Api + "GetAttr?programid=" + id);
            Assert.Equal("f16 asc", attr.Value<string>("DefaultSort"));
            Assert.Contains(attr["DbConnOptions"], p => p.Value<string>("value") == Conn);
            Assert.Equal("b2ec6e1a-4a3b-4c2a-9d0a-1f0c2c3b2a09", attr.Value<string>("FormType"));
            Assert.Contains("设计中", ListRows(client, name).Single().Value<string>("Status"));

            // Publishing works for this program and fails for an unknown Guid.
            Assert.True(AppFactory.Get(client, Api + "Publish?programid=" + id).Value<bool>("success"));
            Assert.False(AppFactory.Get(client, Api + "Publish?programid=" + Guid.NewGuid()).Value<bool>("success"));
            Assert.Contains("已发布", ListRows(client, name).Single().Value<string>("Status"));
            // Publishing adds an app library entry whose code is the program id; thorough deletion
            // removes it again.
            Assert.NotNull(new Business.AppLibrary().GetByCode(id));

            // The bad id in the list is skipped and the valid one is still deleted.
            AppFactory.Post(client, Api + "Delete", Form("ids", id + ",bad"));
            Assert.Empty(ListRows(client, name));
            // A deleted program only shows when isdelete is 1, until Recovery brings it back.
            Assert.Single(ListRows(client, name, "1"));
            AppFactory.Post(client, Api + "Recovery", Form("ids", id));
            Assert.Single(ListRows(client, name));
            Assert.Equal("彻底删除成功！", AppFactory.Post(client, Api + "ThoroughDelete", Form("ids", id))["msg"]);
            Assert.Null(new Business.Program().Get(Guid.Parse(id)));
            Assert.Null(new Business.AppLibrary().GetByCode(id));
        }

        [Fact]
        public void ListFieldsQueriesButtonsAndExportsAreSavedListedAndDeleted()
        {
            var client = app.LoggedIn("admin");
            var id = NewProgram(client, "明细测试");
            var q = "?programid=" + id;
            Assert.True(AppFactory.Post(client, Api + "SaveField" + q, Form("Field", "f1", "ShowTitle", "编号", "ShowType", "0", "Align", "left", "Sort", "5")).Value<bool>("success"));
            // ShowType 100 marks the button column, and a second one is refused.
            Assert.True(AppFactory.Post(client, Api + "SaveField" + q, Form("ShowTitle", "操作", "ShowType", "100", "Sort", "10")).Value<bool>("success"));
            Assert.Equal("只能有一个按钮列！", AppFactory.Post(client, Api + "SaveField" + q, Form("ShowTitle", "操作2", "ShowType", "100"))["msg"]);
            Assert.Equal("应用程序ID错误！", AppFactory.Post(client, Api + "SaveField?programid=bad", Form("Field", "f1"))["msg"]);
            var fields = (JArray)AppFactory.Get(client, Api + "GetFieldList" + q)["data"];
            // Fields are listed by Sort, 5 then 10, and ShowType and Align come back as display
            // titles.
            Assert.Equal(new[] { "编号", "操作" }, fields.Select(p => p.Value<string>("ShowTitle")));
            Assert.Equal("常规", fields[0].Value<string>("ShowType"));
            Assert.Equal("左对齐", fields[0].Value<string>("Align"));
            var field = AppFactory.Get(client, Api + "GetField" + q + "&id=" + fields[0].Value<string>("Id"));
            // Field options are the columns named in the program's SqlString.
            Assert.Equal(new[] { "Id", "f1", "f2", "f16" }, field["FieldOptions"].Select(p => p.Value<string>("value")));
            // Without an id, GetField proposes the next sort: the highest sort of 10 plus 5 gives
            // 15.
            Assert.Equal(15, AppFactory.Get(client, Api + "GetField" + q).Value<int>("Sort"));
            Assert.Equal(5, ((JArray)AppFactory.Get(client, Api + "GetFieldOptions?formid=" + SampleProgramApp)["data"]).Count);

            Assert.Equal("字段不能为空！", AppFactory.Post(client, Api + "SaveQuery" + q, Form("ShowTitle", "x"))["msg"]);
            // InputType 6 is listed as organisation selection. The comma list in OrgSelectType is
            // returned as an array by GetQuery.
            AppFactory.Post(client, Api + "SaveQuery" + q, Form("Field", "f2", "ShowTitle", "名称", "ControlName", "q_f2", "Operators", "like", "InputType", "6", "OrgSelectType", "0,1", "OrgSelectMore", "1"));
            var query = ((JArray)AppFactory.Get(client, Api + "GetQueryList" + q)["data"]).Single();
            Assert.Equal("组织机构选择", query.Value<string>("InputType"));
            var queryJson = AppFactory.Get(client, Api + "GetQuery" + q + "&id=" + query.Value<string>("Id"));
            Assert.Equal(1, queryJson.Value<int>("OrgSelectMore"));
            Assert.Equal(new[] { "0", "1" }, queryJson["OrgSelectType"].Select(p => p.ToString()));

            Assert.Equal("按钮脚本不能为空！", AppFactory.Post(client, Api + "SaveButton" + q, Form("ButtonName", "x"))["msg"]);
            // HideCondition is sent with outer spaces and is read back trimmed.
            AppFactory.Post(client, Api + "SaveButton" + q, Form("ButtonName", "编辑", "ClientScript", "edit();", "ShowType", "2", "IsValidateShow", "1", "HideCondition", " [sql]SELECT 1 "));
            var button = ((JArray)AppFactory.Get(client, Api + "GetButtonList" + q)["data"]).Single();
            Assert.Equal("列表按钮", button.Value<string>("ButtonName") == "编辑" ? button.Value<string>("ShowType") : null);
            var buttonJson = AppFactory.Get(client, Api + "GetButton" + q + "&id=" + button.Value<string>("Id"));
            Assert.Equal("[sql]SELECT 1", buttonJson.Value<string>("HideCondition"));
            // Button id options hold one entry for each system button.
            Assert.Equal(new Business.SystemButton().GetAll().Count, buttonJson["ButtonIdOptions"].Count());

            // Width "abc" is not a number, and GetExport returns Width as null.
            AppFactory.Post(client, Api + "SaveExport" + q, Form("Field", "f2", "ShowTitle", "名称", "DataType", "0", "Width", "abc"));
            var export = ((JArray)AppFactory.Get(client, Api + "GetExportList" + q)["data"]).Single();
            Assert.Equal("文本", export.Value<string>("DataType"));
            Assert.Null(AppFactory.Get(client, Api + "GetExport" + q + "&id=" + export.Value<string>("Id"))["Width"]?.Value<int?>());
            // Copying replaces the exports with the list fields that have a Field. The f2 export
            // goes, and the button column is skipped, leaving only f1.
            Assert.Equal("复制成功！", AppFactory.Get(client, Api + "CopyFieldToExport" + q)["msg"]);
            Assert.Equal(new[] { "f1" }, ((JArray)AppFactory.Get(client, Api + "GetExportList" + q)["data"]).Select(p => p.Value<string>("Field")));
            // An unknown program has no list fields, so nothing is copied.
            Assert.Equal("没有要复制的列表字段！", AppFactory.Get(client, Api + "CopyFieldToExport?programid=" + Guid.NewGuid())["msg"]);

            // Delete endpoints take ids as one comma-joined string.
            AppFactory.Post(client, Api + "DeleteField", Form("ids", string.Join(",", fields.Select(p => p.Value<string>("Id")))));
            AppFactory.Post(client, Api + "DeleteQuery", Form("ids", query.Value<string>("Id")));
            AppFactory.Post(client, Api + "DeleteButton", Form("ids", button.Value<string>("Id")));
            AppFactory.Post(client, Api + "DeleteExport", Form("ids", ((JArray)AppFactory.Get(client, Api + "GetExportList" + q)["data"])[0].Value<string>("Id")));
            foreach (var list in new[] { "GetFieldList", "GetQueryList", "GetButtonList", "GetExportList" })
            {
                Assert.Empty((JArray)AppFactory.Get(client, Api + list + q)["data"]);
            }
            AppFactory.Post(client, Api + "ThoroughDelete", Form("ids", id));
        }

        [Fact]
        public void DataRowsTakeAListFieldOnTheIdColumn()
        {
            var client = app.LoggedIn("admin");
            var id = NewProgram(client, "主键列测试");
            // Showing the Id column as a list field must not change the row Id value, which still
            // parses as a Guid.
            AppFactory.Post(client, Api + "SaveField?programid=" + id, Form("Field", "Id", "ShowTitle", "ID", "ShowType", "0", "Sort", "5"));
            var rows = (JArray)AppFactory.Post(client, Api + "GetData?programid=" + id, Form("size", "100"))["rows"];
            Assert.NotEmpty(rows);
            Assert.All(rows, p => Assert.True(Guid.TryParse(p.Value<string>("Id"), out _)));
            AppFactory.Post(client, Api + "ThoroughDelete", Form("ids", id));
        }

        [Fact]
        public void ValidationsListTheFormTableFieldsAndAreReplacedOnSave()
        {
            var client = app.LoggedIn("admin");
            var id = NewProgram(client, "验证测试");
            var list = (JArray)AppFactory.Get(client, Api + "GetValidList?programid=" + id)["data"];
            // Validations list the fields of the form's table, RF_Test, not only the program's SQL
            // columns.
            Assert.Equal(new[] { "Id", "f1", "f2", "f3", "f4", "f11", "f16" }, list.Select(p => p.Value<string>("fieldName")));
            Assert.All(list, p => Assert.Equal("RF_Test", p.Value<string>("tableName")));
            // Rows are posted as index[name] keys, with rowslength giving the count.
            var form = Form("0[tableName]", "RF_Test", "0[fieldName]", "f1", "0[status]", "1", "0[validateType]", "2");
            AppFactory.Post(client, Api + "SaveValid?rowslength=1&programid=" + id, form);
            // Saving twice still leaves one stored validation, so each save replaces the program's
            // earlier set.
            AppFactory.Post(client, Api + "SaveValid?rowslength=1&programid=" + id, form);
            var f1 = ((JArray)AppFactory.Get(client, Api + "GetValidList?programid=" + id)["data"]).Single(p => p.Value<string>("fieldName") == "f1");
            Assert.Equal(2, f1.Value<int>("validateType"));
            Assert.Single(new Business.ProgramValidate().GetAll(Guid.Parse(id)));
            Assert.Equal("未找到应用程序！", AppFactory.Get(client, Api + "GetValidList?programid=bad")["msg"]);
            AppFactory.Post(client, Api + "ThoroughDelete", Form("ids", id));
        }

        [Fact]
        public void RunDataFiltersSortsPagesAndHidesRowButtons()
        {
            var client = app.LoggedIn("admin");
            var run = AppFactory.Get(client, Api + "GetRunModel?programid=" + SampleProgram);
            // The query field f1 renders as an input named query_f1, which is the key GetData
            // filters on.
            Assert.Contains("name=\"query_f1\"", run.Value<string>("html"));
            Assert.Equal("f16 asc", run.Value<string>("order"));
            Assert.False(AppFactory.Get(client, Api + "GetRunModel?programid=bad").Value<bool>("success"));

            var url = Api + "GetData?programid=" + SampleProgram;
            // The "P12-" prefix matches 3 rows. Page 2 with size 2 holds only the third, so its
            // RowSerialNumber is (2-1)*2+1 = 3.
            var page = AppFactory.Post(client, url, Form("number", "2", "size", "2", "query_f1", "P12-"));
            Assert.Equal(3, page.Value<int>("total"));
            var row = page["rows"].Single();
            Assert.Equal("P12-200", row.Value<string>("f1"));
            Assert.Equal("3", row.Value<string>("RowSerialNumber"));
            Assert.Equal("正常/丙", row.Value<string>("f11"));
            // Without size all matches come back. The order form value overrides the default f16
            // asc: descending gives 200, 100, 433.
            var all = (JArray)AppFactory.Post(client, url, Form("order", "f16 desc", "query_f1", "P12-"))["rows"];
            Assert.Equal(new[] { "P12-200", "P12-100", "P12-433" }, all.Select(p => p.Value<string>("f1")));
            // Row buttons are filtered per row: P12-433 has none and P12-100 has one.
            Assert.Empty(all.Single(p => p.Value<string>("f1") == "P12-433")["Opation"]["buttons"]);
            Assert.Single(all.Single(p => p.Value<string>("f1") == "P12-100")["Opation"]["buttons"]);
            Assert.Equal("P12-100", AppFactory.Post(client, url, Form("query_f1", "P12-1"))["rows"].Single().Value<string>("f1"));
            // A quoted value in the filter is matched as text and finds no rows.
            Assert.Equal(0, AppFactory.Post(client, url, Form("query_f1", "x' OR '1'='1"))["total"].Value<int>());
        }

        [Fact]
        public void RemoveDataNeedsTheButtonGrantAndCallsTheEditEvent()
        {
            var admin = app.LoggedIn("admin");
            var id = NewProgram(admin, "删除测试", "LorbeRia.Tests.ProgramDesignTests.RecordEditEvent");
            var rowId = Guid.NewGuid().ToString();
            using (var dataContext = new Mapper.DataContext())
            {
                // Inserts the row directly with a {0} parameter, so the test owns a row it can
                // remove.
                dataContext.Execute("INSERT INTO RF_Test(Id,f1) VALUES({0},'删除行')", rowId);
                dataContext.SaveChanges();
            }
            // The plain user lacks the RemoveData button grant and gets 403.
            Assert.Equal(403, AppFactory.Post(app.LoggedIn("user"), Api + "RemoveData?programid=" + id, Form("ids", rowId)).Value<int>("code"));
            Assert.Equal("没有要删除的数据！", AppFactory.Post(admin, Api + "RemoveData?programid=" + id, Form("ids", ""))["msg"]);
            Assert.True(AppFactory.Post(admin, Api + "RemoveData?programid=" + id, Form("ids", rowId)).Value<bool>("success"));
            // The after-delete event got the removed row id as InstanceId and 2 as EditModel.
            Assert.Equal(rowId, editEvents[Guid.Parse(id)]["InstanceId"]);
            Assert.Equal(2, editEvents[Guid.Parse(id)]["EditModel"]);
            // The row is checked through the program's connection to show it is gone from RF_Test.
            Assert.Equal(0, new Business.DbConnection().GetDataContext(Guid.Parse(Conn)).GetDataTable("SELECT * FROM RF_Test WHERE Id={0}", rowId).Rows.Count);
            Assert.Equal("应用程序ID错误！", AppFactory.Post(admin, Api + "RemoveData?programid=bad", Form("ids", rowId))["msg"]);
            AppFactory.Post(admin, Api + "ThoroughDelete", Form("ids", id));
        }

        [Fact]
        public void ImportReadsExcelColumnsByTitleIntoTheFormTable()
        {
            var client = app.LoggedIn("admin");
            var table = new System.Data.DataTable();
            table.Columns.Add("编号");
            table.Columns.Add("其它");
            // A unique mark keeps the imported row apart from other runs and from seeded data.
            var mark = "导入" + Guid.NewGuid().ToString("N").Substring(0, 8);
            table.Rows.Add(mark, "x");
            Directory.CreateDirectory(Config.FilePath + "tests");
            // The sheet is written under the app's file path. The import is passed that relative
            // path DES-encrypted in files.
            File.WriteAllBytes(Config.FilePath + "tests/import.xlsx", NPOIHelper.Export(table, "", ""));
            var result = AppFactory.Post(client, Api + "Import", Form("programid", SampleProgram, "files", "tests/import.xlsx".DESEncrypt()));
            Assert.Equal("导入成功！", result.Value<string>("msg"));
            var rows = new Business.DbConnection().GetDataContext(Guid.Parse(Conn)).GetDataTable("SELECT Id FROM RF_Test WHERE f1={0}", mark);
            // The imported row gets a generated Id of 36 characters, a Guid in hyphenated form.
            Assert.Equal(36, rows.Rows[0]["Id"].ToString().Length);
            Assert.Equal("请选择要导入的文件！", AppFactory.Post(client, Api + "Import", Form("programid", SampleProgram))["msg"]);
            // Removes the imported row, since Import writes into the shared RF_Test table.
            using (var dataContext = new Mapper.DataContext())
            {
                dataContext.Execute("DELETE FROM RF_Test WHERE f1={0}", mark);
                dataContext.SaveChanges();
            }
        }

        [Fact]
        public void SelectedValuesShowTheirTitles()
        {
            var client = app.LoggedIn("admin");
            var url = Api + "GetSelectdivTitle?appid=";
            var form = Form("valuefield", "Id", "titlefield", "f1", "values", "12000000-0000-4000-8006-000000000001,12000000-0000-4000-8006-000000000002");
            // Titles come back comma-joined in the order of the posted values.
            Assert.Equal("P12-433,P12-100", AppFactory.Post(client, url + SampleProgramApp, form)["msg"]);
            // An unknown app id gives an empty string rather than an error message.
            Assert.Equal("", AppFactory.Post(client, url + "bad", form)["msg"]);
        }

        [Fact]
        public void ExportWritesTheCachedQueryToExcelAndDefinitionsToJson()
        {
            var client = app.LoggedIn("admin");
            // GetData returns a cachekey for its query. Export reads that query again, so it holds
            // all 3 matching rows although size was 1.
            var cachekey = AppFactory.Post(client, Api + "GetData?programid=" + SampleProgram, Form("size", "1", "query_f1", "P12-")).Value<string>("cachekey");
            var response = client.GetAsync("/LorbeRiaWeb/Export/ProgramDesignExportExcel?programid=" + SampleProgram + "&cachekey=" + cachekey).Result;
            // The download name is percent-encoded UTF-8 in the attachment header.
            Assert.Equal("attachment; filename=%E6%B5%8B%E8%AF%95%E5%88%97%E8%A1%A8.xlsx", response.Content.Headers.ContentDisposition.ToString());
            var path = Path.GetTempFileName() + ".xlsx";
            File.WriteAllBytes(path, response.Content.ReadAsByteArrayAsync().Result);
            var sheet = NPOIHelper.ReadToDataTable(path, 1);
            Assert.Equal(new[] { "编号", "名称", "状态" }, sheet.Columns.Cast<System.Data.DataColumn>().Select(p => p.ColumnName));
            // Rows are in the program's default f16 asc order: 433, 100, 200.
            Assert.Equal(new[] { "P12-433", "P12-100", "P12-200" }, sheet.Rows.Cast<System.Data.DataRow>().Select(p => p[0].ToString()));

            var dictionary = client.GetAsync("/LorbeRiaWeb/Export/DictionaryExport?dictid=12000000-0000-4000-8007-000000000200").Result;
            Assert.Equal("dictionary.json", dictionary.Headers.GetValues("Server-FileName").Single());
            // The dictionary export lists the chosen entry first, then its children, and names the
            // file in a Server-FileName header.
            Assert.Equal(new[] { "对齐方式", "左对齐", "居中", "右对齐" }, JArray.Parse(dictionary.Content.ReadAsStringAsync().Result).Select(p => p.Value<string>("Title")));
            var form = JArray.Parse(client.GetStringAsync("/LorbeRiaWeb/Export/FormDesignExport?formids=12000000-0000-4000-8004-000000000001").Result);
            Assert.Equal("RF_Test", JObject.Parse(form.Single().Value<string>("attribute")).Value<string>("dbTable"));
            Assert.Equal("测试列表", JObject.Parse(client.GetStringAsync("/LorbeRiaWeb/Export/ApplibraryExport?appids=" + SampleProgramApp).Result)["AppLibrarys"].Single().Value<string>("Title"));
            // An unparseable flow id yields an empty JSON array rather than an error.
            Assert.Empty(JArray.Parse(client.GetStringAsync("/LorbeRiaWeb/Export/FlowDesignExport?flowids=bad").Result));
        }
    }
}
