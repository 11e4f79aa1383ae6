using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 表单
    /// </summary>
    public class Form
    {
        /// <summary>
        /// 人员管理的表单数（ManageUser含人员ID）
        /// </summary>
        public int GetManageCount(Guid userId)
        {
            using (var dataContext = new DataContext())
            {
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_Form WHERE LOCATE({0},LOWER(ManageUser))>0", userId.ToString().ToLower()));
            }
        }

        /// <summary>
        /// 表单运行对象的缓存键前缀（后接表单ID）
        /// </summary>
        public const string RunJObjectCacheKey = "rf_form_run_";

        public Model.Form Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.Form>(id);
            }
        }

        /// <summary>
        /// 表单运行对象：id、conn、table、primaryKey、titleField、titleExpression、validatePromptType、html、subtableJson、eventJson、script；表单ID为空时各项为空
        /// </summary>
        public JObject GetRunJObject(Guid formId)
        {
            if (Cache.IO.Get(RunJObjectCacheKey + formId.ToString()) is JObject cached)
            {
                return (JObject)cached.DeepClone();
            }
            var form = formId.IsEmptyGuid() ? null : Get(formId);
            var runJObject = GetRunJObject(form?.Id ?? Guid.Empty, form?.attribute, form?.EventJSON, form?.SubtableJSON, form?.RunHtml);
            if (form != null)
            {
                Cache.IO.Insert(RunJObjectCacheKey + formId.ToString(), runJObject, DateExtensions.Now.AddDays(1));
            }
            return (JObject)runJObject.DeepClone();
        }

        private static JObject GetRunJObject(Guid formId, string attribute, string eventJSON, string subtableJSON, string runHtml)
        {
            var attr = attribute.ToJObject() ?? new JObject();
            var events = eventJSON.ToJArray() ?? new JArray();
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
                { "script", string.Concat(events.Select(p => "function " + p.Value<string>("functionName") + "(){" + p.Value<string>("scripts") + "}\n")) }
            };
        }

        /// <summary>
        /// 表单在绑定表中一条记录的数据：[{name:"表-字段"(大写), value}]；validateJson为步骤的字段状态[{name, status, check}]
        /// </summary>
        public string GetFormData(string connId, string table, string primaryKey, string instanceId, string stepId, string flowId, string formatJson, out string validateJson, string groupId = "")
        {
            var validate = new JArray();
            var step = flowId.IsGuid(out var flowGuid) && stepId.IsGuid(out var stepGuid) ? new Flow().GetFlowRunModel(flowGuid)?.Steps.Find(p => p.Id == stepGuid) : null;
            foreach (var status in step?.StepFieldStatuses ?? new List<Model.FlowRunModel.StepFieldStatus>())
            {
                var parts = (status.Field ?? string.Empty).Split('.');
                if (parts.Length == 3)
                {
                    validate.Add(new JObject { { "name", (parts[1] + "-" + parts[2]).ToUpper() }, { "status", status.Status }, { "check", status.Check } });
                }
            }
            validateJson = validate.ToString(Formatting.None);
            var data = new JArray();
            if (!connId.IsGuid(out var connGuid) || table.IsNullOrWhiteSpace() || primaryKey.IsNullOrWhiteSpace() || instanceId.IsNullOrWhiteSpace())
            {
                return data.ToString(Formatting.None);
            }
            var dataTable = new DbConnection().GetDataTable(connGuid, "SELECT * FROM " + table + " WHERE " + primaryKey + "=@instanceid", new Dictionary<string, object> { { "@instanceid", instanceId } });
            if (dataTable.Rows.Count > 0)
            {
                foreach (DataColumn column in dataTable.Columns)
                {
                    var value = dataTable.Rows[0][column];
                    data.Add(new JObject { { "name", (table + "-" + column.ColumnName).ToUpper() }, { "value", value is DateTime time ? time.ToDateTimeString() : value.ToString() } });
                }
            }
            return data.ToString(Formatting.None);
        }

        /// <summary>
        /// 子表在该实例下的行（子表关联字段等于主表记录的主键值），按排序字段排列
        /// </summary>
        public JArray GetSubTableJarray(JObject subtable, Guid connId, string instanceId)
        {
            var rows = new JArray();
            var table = subtable.Value<string>("secondtable") ?? subtable.Value<string>("subTable");
            var relationField = subtable.Value<string>("secondtablerelationfield");
            if (instanceId.IsNullOrWhiteSpace() || table.IsNullOrWhiteSpace() || relationField.IsNullOrWhiteSpace())
            {
                return rows;
            }
            var conn = subtable.Value<string>("secondtabledbconn").IsGuid(out var subConnId) ? subConnId : connId;
            var sort = subtable.Value<string>("sortstring");
            var dataTable = new DbConnection().GetDataTable(conn, "SELECT * FROM " + table + " WHERE " + relationField + "=@instanceid" + (sort.IsNullOrWhiteSpace() ? string.Empty : " ORDER BY " + sort),
                new Dictionary<string, object> { { "@instanceid", instanceId } });
            foreach (DataRow row in dataTable.Rows)
            {
                rows.Add(new JObject(dataTable.Columns.Cast<DataColumn>().Select(p => new JProperty((table + "-" + p.ColumnName).ToUpper(), row[p] is DateTime time ? time.ToDateTimeString() : row[p].ToString()))));
            }
            return rows;
        }

        /// <summary>
        /// 各子表新行的默认值：[{id, values:{"表-字段":值}}]，值中的通配符按人员替换
        /// </summary>
        public JArray GetSubTableDefaultValueJArray(JArray subtables, Model.User user)
        {
            var array = new JArray();
            foreach (JObject subtable in subtables)
            {
                var table = subtable.Value<string>("secondtable") ?? subtable.Value<string>("subTable") ?? string.Empty;
                var values = new JObject();
                foreach (var column in subtable.Value<JArray>("colnums") ?? new JArray())
                {
                    var editMode = column["editmode"] as JObject;
                    var defaultValue = editMode?.Properties().FirstOrDefault(p => p.Name.EndsWith("_defaultvalue") && p.Value.ToString().IsNotNullOrWhiteSpace())?.Value.ToString();
                    if (defaultValue != null)
                    {
                        values[column.Value<string>("name") ?? (table + "-" + column.Value<string>("field")).ToUpper()] = Wildcard.Filter(defaultValue, user);
                    }
                }
                array.Add(new JObject { { "id", subtable.Value<string>("id") }, { "values", values } });
            }
            return array;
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
                var dataTable = new DbConnection().GetDataTable(connId, sql);
                foreach (DataColumn column in dataTable.Columns)
                {
                    cols.Add(column.ColumnName);
                }
                foreach (DataRow row in dataTable.Rows)
                {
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
            if (!connId.IsGuid(out var connGuid) || table.IsNullOrWhiteSpace() || primaryKey.IsNullOrWhiteSpace())
            {
                return (instanceId, string.Empty);
            }
            try
            {
                var dbConnection = new DbConnection();
                var fields = dbConnection.GetTableFields(connGuid, table).Select(p => p.FieldName).Where(p => !p.EqualsIgnoreCase(primaryKey)).ToList();
                var values = fields.Where(p => request.Form.ContainsKey(table + "-" + p)).ToDictionary(p => p, p => (object)request.Forms(table + "-" + p));
                var isAdd = instanceId.IsNullOrWhiteSpace();
                if (isAdd)
                {
                    instanceId = GuidExtensions.NewGuid().ToString();
                    values[primaryKey] = instanceId;
                }
                var parameters = values.Select((p, i) => ("@p" + i.ToString(), p)).ToList();
                var sql = isAdd
                    ? "INSERT INTO " + table + "(" + string.Join(",", parameters.Select(p => p.Item2.Key)) + ") VALUES(" + string.Join(",", parameters.Select(p => p.Item1)) + ")"
                    : "UPDATE " + table + " SET " + string.Join(",", parameters.Select(p => p.Item2.Key + "=" + p.Item1)) + " WHERE " + primaryKey + "=@instanceid";
                var args = parameters.ToDictionary(p => p.Item1, p => p.Item2.Value);
                args["@instanceid"] = instanceId;
                if (parameters.Count > 0)
                {
                    dbConnection.Execute(connGuid, sql, args);
                }
                return (instanceId, string.Empty);
            }
            catch (Exception ex)
            {
                return (instanceId, ex.Message);
            }
        }

        /// <summary>
        /// 标题表达式：{字段}替换为请求中"表-字段"的值
        /// </summary>
        public string ReplaceTitleExpression(string expression, string table, string instanceId, HttpRequest request)
        {
            return Regex.Replace(expression ?? string.Empty, @"\{([^{}<>]+)\}", match => request.Forms(table + "-" + match.Groups[1].Value));
        }

        /// <summary>
        /// 删除表单绑定表中实例的记录，返回删除的行数或错误信息
        /// </summary>
        public string DeleteFormData(Guid formId, string instanceId, object other, IStringLocalizer localizer)
        {
            var runJObject = GetRunJObject(formId);
            var table = runJObject.Value<string>("table");
            var primaryKey = runJObject.Value<string>("primaryKey");
            if (!runJObject.Value<string>("conn").IsGuid(out var connId) || table.IsNullOrWhiteSpace() || primaryKey.IsNullOrWhiteSpace() || instanceId.IsNullOrWhiteSpace())
            {
                return "0";
            }
            try
            {
                return new DbConnection().Execute(connId, "DELETE FROM " + table + " WHERE " + primaryKey + "=@instanceid", new Dictionary<string, object> { { "@instanceid", instanceId } }).ToString();
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
