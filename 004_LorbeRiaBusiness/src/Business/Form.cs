/*
 * Stores form definitions in RF_Form and reads and writes the records each form is bound to in
 * other database connections. Saved definitions become a "run object" JObject, built from the
 * form's attribute JSON, event JSON, subtable JSON and design HTML. That object is cached per form
 * for a day and handed out only as deep clones, and the cache is cleared on delete and import.
 * SaveDataVue writes the main row from "table-field" request keys and then calls SaveSubTableData,
 * which reads the run object and uses GetSubTableJarray to sync subtable rows. Records are read
 * back keyed "TABLE-FIELD" in upper case, the same key form used for defaults and step field
 * statuses.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;
using LorbeRia.Utility;
using System.Collections.Generic;
using Microsoft.Extensions.Localization;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;

namespace LorbeRia.Business
{
    /// <summary>
    /// 表单
    /// </summary>
    public class Form
    {
        /// <summary>
        /// 表单运行对象的缓存键前缀（后接表单ID）
        /// </summary>
        public const string RunJObjectCacheKey = "rf_form_run_";

        /// <summary>
        /// One static instance is shared by every GetOptionsByUrl call instead of creating a client
        /// per request.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// 分页查询当前人员管理的表单
        /// </summary>
        /// <param name="typeIn">分类ID列表（已连接为IN语句的值）</param>
        /// <param name="status">状态，-1为未删除的表单</param>
        public DataTable GetPagerList(out int count, int size, int number, Guid userId, string name, string typeIn, string order, int status = -1)
        {
            // The placeholders are filled by position from the arguments at the GetPagerTable
            // call: {0} is the lowercased user ID, {1} the status and {2} the trimmed name. A
            // LOCATE result above 0 means the ID appears anywhere inside ManageUser.
            var sql = new StringBuilder("SELECT Id,Name,CreateDate,CreateUserName,EditDate FROM RF_Form WHERE LOCATE({0},ManageUser)>0");
            // With -1, status 2 rows (the soft-delete mark set by DeleteAndApplibrary) are hidden.
            // Status is still passed as the second argument so that {2} stays aligned with the
            // name.
            sql.Append(status == -1 ? " AND Status<>2" : " AND Status={1}");
            if (name.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({2},Name)>0");
            }
            if (typeIn.IsNotNullOrWhiteSpace())
            {
                // typeIn goes into the SQL text as it is, not as a parameter, so it must already
                // be a comma-joined list of quoted values.
                sql.Append(" AND FormType IN(" + typeIn + ")");
            }
            using (var dataContext = new DataContext())
            {
                // count receives the total matching rows, while the returned table holds only page
                // number of the given size, sorted by order.
                return dataContext.GetPagerTable(out count, sql.ToString(), size, number, order, userId.ToString().ToLower(), status, name?.Trim());
            }
        }

        /// <summary>
        /// Callers in this class treat a null result as "no such form".
        /// </summary>
        public Model.Form Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.Form>(id);
            }
        }

        public int Add(Model.Form model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(model);
                // Returns the number of rows SaveChanges reports as written.
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.Form model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(model);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 删除表单及其应用程序库
        /// </summary>
        /// <param name="thoroughDelete">0作删除标记(状态2)，1彻底删除</param>
        public int DeleteAndApplibrary(Model.Form model, int thoroughDelete = 0)
        {
            using (var dataContext = new DataContext())
            {
                // Only 1 removes the row; any other value marks it with status 2, which keeps it
                // out of GetPagerList's default listing.
                if (thoroughDelete == 1)
                {
                    dataContext.Remove(model);
                }
                else
                {
                    model.Status = 2;
                    dataContext.Update(model);
                }
                // App library entries whose Code is the form ID are removed in both branches.
                dataContext.Execute("DELETE FROM RF_AppLibrary WHERE Code={0}", model.Id.ToString());
                // Clearing the cache makes the next GetRunJObject rebuild from the database
                // instead of returning the deleted form's cached object.
                ClearRunJObjectCache(model.Id);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 清除表单运行对象缓存（发布后重新读取）
        /// </summary>
        public void ClearRunJObjectCache(Guid formId)
        {
            // The key is the prefix plus the Guid's default hyphenated string, matching the key
            // GetRunJObject reads and writes.
            Cache.IO.Remove(RunJObjectCacheKey + formId.ToString());
        }

        /// <summary>
        /// 在数据连接上执行SQL得到选项：第一列为值，第二列为标题（只有一列时标题同值）
        /// </summary>
        public JArray GetJArrayOptionsBySQL(string connId, string sql, string value)
        {
            var array = new JArray();
            // The connection ID arrives as a string and is converted to a Guid. An unknown
            // connection or blank SQL gives an empty array rather than an error.
            var conn = new DbConnection().Get(connId.ToGuid());
            if (conn == null || sql.IsNullOrWhiteSpace())
            {
                return array;
            }
            foreach (DataRow dr in new DbConnection().GetDataTable(conn.Id, sql).Rows)
            {
                // Only the first one or two columns are read. A row ("1", "Yes") becomes
                // {value:"1", title:"Yes"}, and a one-column row ("1") becomes {value:"1",
                // title:"1"}.
                var optionValue = dr[0].ToString();
                array.Add(new JObject
                {
                    { "value", optionValue },
                    { "title", dr.Table.Columns.Count > 1 ? dr[1].ToString() : optionValue }
                });
            }
            return array;
        }

        /// <summary>
        /// 表单的子表中是否有列以这条SQL（在数据连接connId上）为下拉选项来源
        /// </summary>
        public bool IsSubtableOptionsSQL(Guid formId, string connId, string sql)
        {
            // The check uses the cached run object. A subtable matches when its secondtabledbconn
            // equals connId, ignoring case, and one of its columns has editmode.select_ds_sql
            // that, after URL-unescaping, equals sql exactly. Subtables without a colnums array
            // count as having no columns.
            return GetRunJObject(formId).Value<JArray>("subtableJson").OfType<JObject>().Any(s => connId.EqualsIgnoreCase(s.Value<string>("secondtabledbconn"))
                && (s["colnums"] as JArray ?? new JArray()).OfType<JObject>().Any(c => sql == Uri.UnescapeDataString((c["editmode"] as JObject)?.Value<string>("select_ds_sql") ?? string.Empty)));
        }

        /// <summary>
        /// 请求地址得到选项JSON，相对地址按当前请求的站点补全
        /// </summary>
        public string GetOptionsByUrl(string url)
        {
            var request = Utility.Tools.HttpContext?.Request;
            if (!url.StartsWith("http", StringComparison.OrdinalIgnoreCase) && request != null)
            {
                url = request.Scheme + "://" + request.Host + (url.StartsWith("/") ? string.Empty : "/") + url;
            }
            // Blocks until the body arrives. A non-success status or network error surfaces from
            // .Result as an AggregateException.
            return httpClient.GetStringAsync(url).Result;
        }

        /// <summary>
        /// 导出表单：表单JSON数组
        /// </summary>
        /// <param name="formIds">表单ID，逗号分开</param>
        public string GetExportFormString(string formIds)
        {
            var array = new JArray();
            // A null list is treated as empty. Entries that are not Guids or match no form are
            // skipped silently, and a repeated ID is exported twice.
            foreach (var id in (formIds ?? string.Empty).Split(','))
            {
                var model = id.IsGuid(out Guid formId) ? Get(formId) : null;
                if (model != null)
                {
                    // Each form is serialized from its public properties, the shape ImportForm
                    // reads back.
                    array.Add(JObject.FromObject(model));
                }
            }
            return array.ToString(Formatting.None);
        }

        /// <summary>
        /// 导入GetExportFormString导出的表单，已有的表单被覆盖
        /// </summary>
        /// <returns>成功返回1，否则返回错误信息</returns>
        public string ImportForm(string json)
        {
            var array = json.ToJArray();
            // An empty array means nothing usable was parsed, and the error text is returned
            // instead of "1".
            if (array.Count == 0)
            {
                return "导入的数据不是有效的表单JSON";
            }
            using (var dataContext = new DataContext())
            {
                foreach (JObject item in array.OfType<JObject>())
                {
                    // The Error handler marks every conversion error as handled, so a bad property
                    // is skipped rather than stopping the whole import.
                    var model = item.ToObject<Model.Form>(JsonSerializer.CreateDefault(new JsonSerializerSettings { Error = (sender, e) => e.ErrorContext.Handled = true }));
                    // Returning here leaves earlier items in the array unsaved, because
                    // SaveChanges runs only after the loop.
                    if (model.Id == Guid.Empty || model.Name.IsNullOrWhiteSpace())
                    {
                        return "导入的表单ID或名称为空";
                    }
                    // A form that already exists is overwritten with the imported values;
                    // otherwise it is inserted with the imported ID.
                    if (dataContext.Find<Model.Form>(model.Id) == null)
                    {
                        dataContext.Add(model);
                    }
                    else
                    {
                        dataContext.Update(model);
                    }
                    ClearRunJObjectCache(model.Id);
                }
                // All imported forms are written in this single SaveChanges.
                dataContext.SaveChanges();
            }
            return "1";
        }

        /// <summary>
        /// 人员管理的表单数（ManageUser含人员ID）
        /// </summary>
        public int GetManageCount(Guid userId)
        {
            using (var dataContext = new DataContext())
            {
                // Both sides are lowercased, so the ID matches regardless of how ManageUser was
                // cased.
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_Form WHERE LOCATE({0},LOWER(ManageUser))>0", userId.ToString().ToLower()));
            }
        }

        /// <summary>
        /// 表单的数据表：(连接ID, 表名, 0主表/1从表, 主键, 标题字段)
        /// </summary>
        /// <param name="onlyMain">true只取主表</param>
        public List<(Guid, string, int, string, string)> GetFormTables(Guid formId, bool onlyMain)
        {
            var tables = new List<(Guid, string, int, string, string)>();
            // A missing form or attribute becomes an empty object, which has no dbTable and so
            // yields an empty list.
            var attribute = Get(formId)?.attribute.ToJObject() ?? new JObject();
            if (attribute.Value<string>("dbTable").IsNullOrWhiteSpace())
            {
                return tables;
            }
            // The main table's connection is also used for every subtable entry.
            var connId = attribute.Value<string>("dbConn").ToGuid();
            // The main table is always added first as kind 0, and DeleteFormData relies on that by
            // reading tables[0].
            tables.Add((connId, attribute.Value<string>("dbTable"), 0, attribute.Value<string>("dbTablePrimaryKey"), attribute.Value<string>("dbTableTitle")));
            if (!onlyMain && attribute["subtable"] is JArray subtables)
            {
                foreach (var subtable in subtables)
                {
                    // Subtables come from the attribute's "subtable" array and never carry a title
                    // field.
                    tables.Add((connId, subtable.Value<string>("subTable"), 1, subtable.Value<string>("subTablePrimaryKey"), string.Empty));
                }
            }
            return tables;
        }

        /// <summary>
        /// 删除表单主表的一条数据，成功返回"1"，否则返回错误信息
        /// </summary>
        /// <param name="instanceId">主键值</param>
        /// <param name="programRun">发起删除的应用程序</param>
        /// <param name="isLog">是否记录日志</param>
        public string DeleteFormData(Guid formId, string instanceId, Model.ProgramRun programRun, IStringLocalizer localizer, bool isLog = false)
        {
            var tables = GetFormTables(formId, true);
            // Item4 is the primary key. Without a table or key there is nothing to address, so a
            // message is returned, in fixed Chinese text when no localizer is given.
            if (tables.Count == 0 || tables[0].Item4.IsNullOrWhiteSpace())
            {
                return localizer == null ? "表单未设置数据表或主键" : localizer["NotSetTableName"].Value;
            }
            var (connId, table, _, primaryKey, _) = tables[0];
            try
            {
                using (var dataContext = new DbConnection().GetDataContext(connId))
                {
                    // Table and key names are quoted with backticks, and the instance ID is bound
                    // as {0}. count is the number of rows deleted.
                    var count = dataContext.Execute("DELETE FROM `" + table + "` WHERE `" + primaryKey + "`={0}", instanceId);
                    dataContext.SaveChanges();
                    if (isLog)
                    {
                        // The log names the table, the ID and, when known, the application that
                        // started the delete.
                        Log.Add("删除了表单数据-" + table, "ID：" + instanceId + (programRun == null ? string.Empty : " 应用：" + programRun.Name), Log.Type.数据操作);
                    }
                    // Deleting zero rows is reported as a message, so only "1" means success to
                    // callers.
                    return count > 0 ? "1" : (localizer == null ? "没有要删除的数据" : localizer["NotDeleteData"].Value);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and their message returned as the result, so this method does
                // not throw for database failures.
                Log.Add(ex, "删除表单数据出错-" + table);
                return ex.Message;
            }
        }

        /// <summary>
        /// 表单在绑定表中一条记录的数据：[{name:"表-字段"(大写), value}]；validateJson为步骤的字段状态[{name, status, check}]
        /// </summary>
        public string GetFormData(string connId, string table, string primaryKey, string instanceId, string stepId, string flowId, string formatJson, out string validateJson, string groupId = "")
        {
            var validate = new JArray();
            // A step is looked up only when both flowId and stepId parse as Guids; otherwise no
            // field statuses are produced.
            var step = flowId.IsGuid(out var flowGuid) && stepId.IsGuid(out var stepGuid) ? new Flow().GetFlowRunModel(flowGuid, groupId.ToGuid())?.Steps.Find(p => p.Id == stepGuid) : null;
            foreach (var status in step?.StepFieldStatuses ?? new List<Model.FlowRunModel.StepFieldStatus>())
            {
                // Only three-part dotted fields are used, and parts 2 and 3 form the key:
                // "x.Orders.Amount" gives "ORDERS-AMOUNT". Any other shape is skipped.
                var parts = (status.Field ?? string.Empty).Split('.');
                if (parts.Length == 3)
                {
                    validate.Add(new JObject { { "name", (parts[1] + "-" + parts[2]).ToUpper() }, { "status", status.Status }, { "check", status.Check } });
                }
            }
            // validateJson is set before the record checks, so it is filled even when no data is
            // read.
            validateJson = validate.ToString(Formatting.None);
            var data = new JArray();
            if (!connId.IsGuid(out var connGuid) || table.IsNullOrWhiteSpace() || primaryKey.IsNullOrWhiteSpace() || instanceId.IsNullOrWhiteSpace())
            {
                return data.ToString(Formatting.None);
            }
            // The instance ID is bound as @instanceid, while table and key are placed in the SQL
            // text.
            var dataTable = new DbConnection().GetDataTable(connGuid, "SELECT * FROM " + table + " WHERE " + primaryKey + "=@instanceid", new Dictionary<string, object> { { "@instanceid", instanceId } });
            // Only the first matching row is used, and no row gives an empty array.
            if (dataTable.Rows.Count > 0)
            {
                foreach (DataColumn column in dataTable.Columns)
                {
                    var value = dataTable.Rows[0][column];
                    // DateTime values use ToDateTimeString; other values use ToString, which turns
                    // a database NULL into an empty string. Table "orders" with column "Amount"
                    // gives the name "ORDERS-AMOUNT".
                    data.Add(new JObject { { "name", (table + "-" + column.ColumnName).ToUpper() }, { "value", value is DateTime time ? time.ToDateTimeString() : value.ToString() } });
                }
            }
            return data.ToString(Formatting.None);
        }

        /// <summary>
        /// 表单运行对象：id、conn、table、primaryKey、titleField、titleExpression、validatePromptType、html、subtableJson、eventJson、script、defaultValueJson、valueTypeJson；表单ID为空时各项为空
        /// </summary>
        public JObject GetRunJObject(Guid formId)
        {
            // A cached object is cloned so callers can change their copy without altering the
            // cached one.
            if (Cache.IO.Get(RunJObjectCacheKey + formId.ToString()) is JObject cached)
            {
                return (JObject)cached.DeepClone();
            }
            // An empty ID skips the database and yields an object whose values are empty.
            var form = formId.IsEmptyGuid() ? null : Get(formId);
            var runJObject = GetRunJObject(form?.Id ?? Guid.Empty, form?.attribute, form?.EventJSON, form?.SubtableJSON, form?.RunHtml, form?.Html);
            if (form != null)
            {
                // Only existing forms are cached, expiring one day later. The fresh object is also
                // cloned below, so the cached instance is never handed out.
                Cache.IO.Insert(RunJObjectCacheKey + formId.ToString(), runJObject, DateExtensions.Now.AddDays(1));
            }
            return (JObject)runJObject.DeepClone();
        }

        /// <summary>
        /// 表单数据[{name, value}]中没有或为空的字段取运行对象defaultValueJson的默认值（通配符按人员替换）
        /// </summary>
        public JArray AddDefaultValues(JObject runJObject, JArray data, Model.User user)
        {
            // Keys are the uppercased "TABLE-FIELD" names built from the design HTML. A form
            // without defaults leaves data unchanged.
            foreach (var item in runJObject.Value<JObject>("defaultValueJson") ?? new JObject())
            {
                // The name match is exact and case-sensitive, so data names must use the same
                // uppercased form.
                var field = data.FirstOrDefault(p => p.Value<string>("name") == item.Key);
                if (field == null)
                {
                    data.Add(field = new JObject { { "name", item.Key } });
                }
                // Only a missing, null or empty value is filled; an existing value is kept. The
                // same data array is changed in place and returned.
                if (field.Value<string>("value").IsNullOrEmpty())
                {
                    field["value"] = Wildcard.Filter(item.Value.ToString(), user);
                }
            }
            return data;
        }

        /// <summary>
        /// 各子表新行的默认值：[{id, values:{"表-字段":值}}]，值（子表设置中为编码的）中的通配符按人员替换
        /// </summary>
        public JArray GetSubTableDefaultValueJArray(JArray subtables, Model.User user)
        {
            var array = new JArray();
            // Every element must be a JSON object, because the loop casts each one.
            foreach (JObject subtable in subtables)
            {
                // The table name comes from secondtable, falling back to subTable, and is only
                // used when a column has no name of its own.
                var table = subtable.Value<string>("secondtable") ?? subtable.Value<string>("subTable") ?? string.Empty;
                var values = new JObject();
                foreach (var column in subtable.Value<JArray>("colnums") ?? new JArray())
                {
                    var editMode = column["editmode"] as JObject;
                    // Only the first editmode property ending in "_defaultvalue" with a non-blank
                    // value is used.
                    var defaultValue = editMode?.Properties().FirstOrDefault(p => p.Name.EndsWith("_defaultvalue") && p.Value.ToString().IsNotNullOrWhiteSpace())?.Value.ToString();
                    if (defaultValue != null)
                    {
                        // A column's own "name" is used as given; otherwise the key is the
                        // uppercased table and field. The stored value is URL-unescaped before
                        // wildcards are replaced for the user.
                        values[column.Value<string>("name") ?? (table + "-" + column.Value<string>("field")).ToUpper()] = Wildcard.Filter(Uri.UnescapeDataString(defaultValue), user);
                    }
                }
                // Each subtable gets an entry, with an empty values object when it has no
                // defaults.
                array.Add(new JObject { { "id", subtable.Value<string>("id") }, { "values", values } });
            }
            return array;
        }

        /// <summary>
        /// 子表在该实例下的行（子表关联字段等于主表记录的主键值），按排序字段排列
        /// </summary>
        public JArray GetSubTableJarray(JObject subtable, Guid connId, string instanceId)
        {
            var rows = new JArray();
            var table = subtable.Value<string>("secondtable") ?? subtable.Value<string>("subTable");
            var relationField = subtable.Value<string>("secondtablerelationfield");
            // Without an instance ID, table or relation field, no rows can be selected, so an
            // empty array is returned.
            if (instanceId.IsNullOrWhiteSpace() || table.IsNullOrWhiteSpace() || relationField.IsNullOrWhiteSpace())
            {
                return rows;
            }
            // A subtable with its own valid connection uses it; otherwise the main form's
            // connection is used.
            var conn = subtable.Value<string>("secondtabledbconn").IsGuid(out var subConnId) ? subConnId : connId;
            var sort = subtable.Value<string>("sortstring");
            // The instance ID is bound as a parameter, while sortstring is appended as raw ORDER
            // BY text when present.
            var dataTable = new DbConnection().GetDataTable(conn, "SELECT * FROM " + table + " WHERE " + relationField + "=@instanceid" + (sort.IsNullOrWhiteSpace() ? string.Empty : " ORDER BY " + sort),
                new Dictionary<string, object> { { "@instanceid", instanceId } });
            foreach (DataRow row in dataTable.Rows)
            {
                // Keys are "TABLE-COLUMN" in upper case. SaveSubTableData reads each row's primary
                // key back under that same key.
                rows.Add(new JObject(dataTable.Columns.Cast<DataColumn>().Select(p => new JProperty((table + "-" + p.ColumnName).ToUpper(), row[p] is DateTime time ? time.ToDateTimeString() : row[p].ToString()))));
            }
            return rows;
        }

        /// <summary>
        /// 保存请求中的子表行：rf_subtable为页面上编辑的子表ID，行的字段为"子表ID_表-字段"，"子表ID_rowid"为行的主键值（新行为空，主键为新Guid）；
        /// 行的关联字段为主表的实例ID，实例下不在请求中的行删除
        /// </summary>
        public void SaveSubTableData(HttpRequest request, string instanceId)
        {
            var dbConnection = new DbConnection();
            // Subtables not listed in rf_subtable are left untouched, including their existing
            // rows.
            var ids = request.Form["rf_subtable"].ToList();
            foreach (var subtable in GetRunJObject(request.Forms("form_id").ToGuid()).Value<JArray>("subtableJson").OfType<JObject>().Where(p => ids.Contains(p.Value<string>("id"))))
            {
                var id = subtable.Value<string>("id");
                var table = subtable.Value<string>("secondtable");
                var primaryKey = subtable.Value<string>("secondtableprimarykey");
                var relationField = subtable.Value<string>("secondtablerelationfield");
                // The subtable's own connection wins; otherwise the main form's connection from
                // form_dbconnid is used.
                var conn = subtable.Value<string>("secondtabledbconn").IsGuid(out var subConnId) ? subConnId : request.Forms("form_dbconnid").ToGuid();
                // Rows are matched by position: the i-th "_rowid" value belongs with the i-th
                // value of every field key of this subtable.
                var rowIds = request.Form[id + "_rowid"].ToList();
                // Stored rows whose key is absent from the submitted row IDs are deleted. With
                // stored A, B and C and submitted "A" and "", B and C are deleted, A is updated
                // and a new row is inserted.
                foreach (var rowId in GetSubTableJarray(subtable, conn, instanceId).Select(p => p.Value<string>((table + "-" + primaryKey).ToUpper())).Except(rowIds))
                {
                    dbConnection.Execute(conn, "DELETE FROM " + table + " WHERE " + primaryKey + "=@id", new Dictionary<string, object> { { "@id", rowId } });
                }
                // Only fields present in the request are written. The primary key and relation
                // field are excluded because @id and @instanceid supply them.
                var tableFields = dbConnection.GetTableFields(conn, table)
                    .Where(p => !p.FieldName.EqualsIgnoreCase(primaryKey) && !p.FieldName.EqualsIgnoreCase(relationField) && request.Form.ContainsKey(id + "_" + (table + "-" + p.FieldName).ToUpper())).ToList();
                var fields = tableFields.Select(p => p.FieldName).ToList();
                for (var i = 0; i < rowIds.Count; i++)
                {
                    // Parameters @p0, @p1 and so on follow the index of tableFields, the same
                    // order as fields, so SET and VALUES pair names correctly.
                    var args = tableFields.Select((p, j) => ("@p" + j.ToString(), FieldValue(p, request.Form[id + "_" + (table + "-" + p.FieldName).ToUpper()][i]))).ToDictionary(p => p.Item1, p => p.Item2);
                    var isAdd = rowIds[i].IsNullOrWhiteSpace();
                    // A blank row ID marks a new row, which gets a new Guid as its primary key.
                    args["@id"] = isAdd ? GuidExtensions.NewGuid().ToString() : rowIds[i];
                    args["@instanceid"] = instanceId;
                    // VALUES uses args.Keys in the order they were added (@p0… then @id then
                    // @instanceid), matching the column list of fields, then the primary key, then
                    // the relation field. UPDATE is limited to rows under this instance.
                    var sql = isAdd
                        ? "INSERT INTO " + table + "(" + string.Join(",", fields.Append(primaryKey).Append(relationField)) + ") VALUES(" + string.Join(",", args.Keys) + ")"
                        : "UPDATE " + table + " SET " + string.Join(",", fields.Select((p, j) => p + "=@p" + j.ToString())) + " WHERE " + primaryKey + "=@id AND " + relationField + "=@instanceid";
                    // An update with no fields is skipped because its SET list would be empty; an
                    // insert always runs.
                    if (isAdd || fields.Count > 0)
                    {
                        dbConnection.Execute(conn, sql, args);
                    }
                }
            }
        }

        /// <summary>
        /// 标题表达式：{字段}替换为请求中"表-字段"的值
        /// </summary>
        public string ReplaceTitleExpression(string expression, string table, string instanceId, HttpRequest request)
        {
            // Each {name} without braces or angle brackets inside is replaced by the request value
            // "table-name". With "{Name}/{Code}" and table "orders", "orders-Name" and
            // "orders-Code" are read.
            return Regex.Replace(expression ?? string.Empty, @"\{([^{}<>]+)\}", match => request.Forms(table + "-" + match.Groups[1].Value));
        }

        /// <summary>
        /// 数据表格控件：在连接上执行SQL，返回行和列名
        /// </summary>
        public (JArray rows, JArray cols) GetDataTablJArray(Guid connId, string sql)
        {
            var rows = new JArray();
            var cols = new JArray();
            try
            {
                // Any error is logged with the SQL, and whatever was collected before it is
                // returned, usually two empty arrays.
                var dataTable = new DbConnection().GetDataTable(connId, sql);
                foreach (DataColumn column in dataTable.Columns)
                {
                    cols.Add(column.ColumnName);
                }
                foreach (DataRow row in dataTable.Rows)
                {
                    // All values go through ToString, with no special date formatting, unlike
                    // GetFormData.
                    rows.Add(new JObject(dataTable.Columns.Cast<DataColumn>().Select(p => new JProperty(p.ColumnName, row[p].ToString()))));
                }
            }
            catch (Exception ex)
            {
                Log.Add(ex, sql);
            }
            return (rows, cols);
        }

        /// <summary>
        /// 保存请求中的表单数据到绑定表（form_dbconnid、form_dbtable、form_dbtableprimarykey、form_instanceid，字段名为"表-字段"）；
        /// 没有实例ID时新增一条（主键为新Guid），返回实例ID和错误信息
        /// </summary>
        public (string instanceId, string errorMeg) SaveDataVue(HttpRequest request, IStringLocalizer localizer)
        {
            var connId = request.Forms("form_dbconnid");
            var table = request.Forms("form_dbtable");
            var primaryKey = request.Forms("form_dbtableprimarykey");
            var instanceId = request.Forms("form_instanceid");
            // Without a valid connection, table and key, nothing is saved, not even subtables, and
            // no error is reported.
            if (!connId.IsGuid(out var connGuid) || table.IsNullOrWhiteSpace() || primaryKey.IsNullOrWhiteSpace())
            {
                return (instanceId, string.Empty);
            }
            try
            {
                var dbConnection = new DbConnection();
                // The primary key is excluded here; on insert it is added to the values
                // explicitly.
                var fields = dbConnection.GetTableFields(connGuid, table).Where(p => !p.FieldName.EqualsIgnoreCase(primaryKey)).ToList();
                // Only columns posted as "table-field" are written, so absent fields keep their
                // stored value on update.
                var values = fields.Where(p => request.Form.ContainsKey(table + "-" + p.FieldName)).ToDictionary(p => p.FieldName, p => FieldValue(p, request.Forms(table + "-" + p.FieldName)));
                // A blank instance ID means a new record. The new Guid is both the primary key and
                // the returned instance ID.
                var isAdd = instanceId.IsNullOrWhiteSpace();
                if (isAdd)
                {
                    instanceId = GuidExtensions.NewGuid().ToString();
                    values[primaryKey] = instanceId;
                }
                // Parameter names follow the enumeration order of values. The SQL and args are
                // both built from this one list, so they stay aligned.
                var parameters = values.Select((p, i) => ("@p" + i.ToString(), p)).ToList();
                var sql = isAdd
                    ? "INSERT INTO " + table + "(" + string.Join(",", parameters.Select(p => p.Item2.Key)) + ") VALUES(" + string.Join(",", parameters.Select(p => p.Item1)) + ")"
                    : "UPDATE " + table + " SET " + string.Join(",", parameters.Select(p => p.Item2.Key + "=" + p.Item1)) + " WHERE " + primaryKey + "=@instanceid";
                var args = parameters.ToDictionary(p => p.Item1, p => p.Item2.Value);
                args["@instanceid"] = instanceId;
                // Skipped when there is nothing to write, which can only happen for an update,
                // because an insert always includes the primary key.
                if (parameters.Count > 0)
                {
                    dbConnection.Execute(connGuid, sql, args);
                }
                // Subtables are saved after the main row, with its instance ID as their relation
                // value.
                SaveSubTableData(request, instanceId);
                return (instanceId, string.Empty);
            }
            catch (Exception ex)
            {
                // The instance ID is still returned with the error, even when it was generated for
                // an insert that failed.
                return (instanceId, ex.Message);
            }
        }

        /// <summary>
        /// 字段的保存值：空值在非文本列中存为NULL
        /// </summary>
        private static object FieldValue(Model.TableField field, string value)
        {
            // Types containing "char" or "text" (varchar, nvarchar, longtext) keep an empty
            // string; other types, such as int or datetime, get NULL. The match is case-sensitive.
            return value.IsNullOrEmpty() && !field.Type.Contains("char") && !field.Type.Contains("text") ? null : value;
        }

        /// <param name="html">设计HTML：各控件的rf_attr（绑定字段bindfiled、默认值defaultvalue、值类型valuetype）给出defaultValueJson、valueTypeJson（键为"表-字段"大写）</param>
        private static JObject GetRunJObject(Guid formId, string attribute, string eventJSON, string subtableJSON, string runHtml, string html)
        {
            // Attribute and event JSON that are null or unparsable are treated as empty.
            var attr = attribute.ToJObject() ?? new JObject();
            var events = eventJSON.ToJArray() ?? new JArray();
            var defaultValues = new JObject();
            var valueTypes = new JObject();
            // Only the design HTML is scanned; each rf_attr value is HTML-decoded and parsed as a
            // JSON object.
            foreach (Match match in Regex.Matches(html ?? string.Empty, "rf_attr=\"([^\"]*)\""))
            {
                var control = System.Net.WebUtility.HtmlDecode(match.Groups[1].Value).ToJObject() ?? new JObject();
                // Controls not bound to a field add neither a default value nor a value type.
                if (control.Value<string>("bindfiled").IsNullOrWhiteSpace())
                {
                    continue;
                }
                // Main table "orders" with bindfiled "amount" gives "ORDERS-AMOUNT", the key form
                // used by GetFormData. A later control bound to the same field overwrites an
                // earlier one.
                var name = (attr.Value<string>("dbTable") + "-" + control.Value<string>("bindfiled")).ToUpper();
                if (control.Value<string>("defaultvalue").IsNotNullOrWhiteSpace())
                {
                    defaultValues[name] = control.Value<string>("defaultvalue");
                }
                if (control.Value<string>("valuetype").IsNotNullOrWhiteSpace())
                {
                    valueTypes[name] = control.Value<string>("valuetype");
                }
            }
            // Missing attribute values become empty strings, and validatePromptType defaults to
            // "0". The "html" entry is the run HTML, not the scanned design HTML.
            return new JObject
            {
                { "id", formId.IsEmptyGuid() ? string.Empty : formId.ToString() },
                { "name", attr.Value<string>("name") ?? string.Empty },
                { "conn", attr.Value<string>("dbConn") ?? string.Empty },
                { "table", attr.Value<string>("dbTable") ?? string.Empty },
                { "primaryKey", attr.Value<string>("dbTablePrimaryKey") ?? string.Empty },
                { "titleField", attr.Value<string>("dbTableTitle") ?? string.Empty },
                { "titleExpression", attr.Value<string>("dbTableTitleExpression") ?? string.Empty },
                { "validatePromptType", attr.Value<string>("validatePromptType") ?? "0" },
                { "html", runHtml ?? string.Empty },
                { "subtableJson", subtableJSON.ToJArray() ?? new JArray() },
                { "eventJson", events },
                { "script", string.Concat(events.Select(p => "function " + p.Value<string>("functionName") + "(){" + p.Value<string>("scripts") + "}\n")) },
                { "defaultValueJson", defaultValues },
                { "valueTypeJson", valueTypes }
            };
        }

        /// <summary>
        /// 表单运行对象，属性、事件为空时用保存的（设计时预览传入未保存的属性和事件）
        /// </summary>
        public JObject GetRunJObject(Guid formId, string attribute, string eventJSON)
        {
            // This overload neither reads nor writes the cache and always builds a new object. A
            // missing form leaves subtable JSON and HTML as null, which become empty values.
            var form = Get(formId);
            return GetRunJObject(formId, attribute.IsNullOrWhiteSpace() ? form?.attribute : attribute, eventJSON.IsNullOrWhiteSpace() ? form?.EventJSON : eventJSON, form?.SubtableJSON, form?.RunHtml, form?.Html);
        }
    }
}
