/*
 * Manages stored database connection definitions in RF_DbConnection and runs work against them.
 * CRUD methods and option lists use the system database through DataContext, and the connTypes
 * table feeds both the HTML and the JSON type options. CreateConnection and Open turn a stored
 * definition into a provider connection chosen by ConnType. Other methods use it to test
 * connectivity, run scalar, table or non-query SQL, list tables and columns with provider-specific
 * catalog queries, or insert a DataTable's rows. Open throws for an unknown id or type, while
 * TestConnection and TestSQL return the error message as text instead.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 数据库连接
    /// </summary>
    public class DbConnection
    {
        /// <summary>
        /// 连接类型：值和标题
        /// </summary>
        private static readonly (string value, string title)[] connTypes =
        {
            ("MySql", "MySql/MariaDB"),
            ("SqlServer", "SqlServer"),
            ("PostgreSql", "PostgreSql"),
            ("Oracle", "Oracle")
        };

        /// <summary>
        /// 在系统数据库上查询第一行第一列
        /// </summary>
        public string GetFieldValue(string sql)
        {
            using (var dataContext = new DataContext())
            {
                // Runs on the system database, not on a stored connection; a null result becomes
                // an empty string.
                return dataContext.ExecuteScalar(sql)?.ToString() ?? string.Empty;
            }
        }

        public List<Model.DbConnection> GetAll()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.DbConnection>("SELECT * FROM RF_DbConnection ORDER BY Sort");
            }
        }

        public Model.DbConnection Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.DbConnection>(id);
            }
        }

        public int Add(Model.DbConnection model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(model);
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.DbConnection model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(model);
                return dataContext.SaveChanges();
            }
        }

        public int Delete(Model.DbConnection[] models)
        {
            using (var dataContext = new DataContext())
            {
                foreach (var model in models)
                {
                    dataContext.Remove(model);
                }
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 连接类型选项：[{value,title}]
        /// </summary>
        public JArray GetConnTypeOptionsVue()
        {
            return new JArray(connTypes.Select(p => new JObject { { "value", p.value }, { "title", p.title } }));
        }

        /// <summary>
        /// 连接类型选项HTML
        /// </summary>
        public string GetConnTypeOptions(string value)
        {
            // The option whose value equals value exactly (case-sensitive) is marked selected;
            // with no match, none is.
            return string.Concat(connTypes.Select(p => "<option value=\"" + p.value + "\"" + (p.value.Equals(value) ? " selected=\"selected\"" : "") + ">" + p.title + "</option>"));
        }

        /// <summary>
        /// 所有连接的选项：[{value,title}]
        /// </summary>
        public JArray GetOptionJArray()
        {
            // Each stored connection becomes an option with its Id as value and its Name as title,
            // in the Sort order returned by GetAll.
            return new JArray(GetAll().Select(p => new JObject { { "value", p.Id }, { "title", p.Name } }));
        }

        /// <summary>
        /// 按连接类型创建驱动的连接，不支持的类型为null
        /// </summary>
        private static System.Data.Common.DbConnection CreateConnection(Model.DbConnection model)
        {
            // String switch matching is case-sensitive, so ConnType must equal a connTypes value
            // exactly; "mysql" in lower case, for instance, yields null.
            return model.ConnType switch
            {
                "MySql" => new MySqlConnector.MySqlConnection(model.ConnString),
                "SqlServer" => new Microsoft.Data.SqlClient.SqlConnection(model.ConnString),
                "PostgreSql" => new Npgsql.NpgsqlConnection(model.ConnString),
                "Oracle" => new Oracle.ManagedDataAccess.Client.OracleConnection(model.ConnString),
                _ => null
            };
        }

        /// <summary>
        /// 打开连接，连接不存在或类型不支持时抛出异常
        /// </summary>
        private System.Data.Common.DbConnection Open(Guid id)
        {
            // Throws ArgumentException for an unknown id and NotSupportedException for an
            // unsupported type. The returned connection is already open, and every caller here
            // disposes it with using.
            var model = Get(id) ?? throw new ArgumentException("数据连接不存在");
            var conn = CreateConnection(model) ?? throw new NotSupportedException("不支持的连接类型：" + model.ConnType);
            conn.Open();
            return conn;
        }

        /// <summary>
        /// 测试连接：成功返回1，否则返回错误信息
        /// </summary>
        public string TestConnection(Guid id, IStringLocalizer localizer)
        {
            // Reports problems as text rather than throwing: an unknown id, an unsupported type,
            // or the message of any exception raised while opening.
            var model = Get(id);
            if (model == null)
            {
                return localizer["ConnectionNotFound"].Value;
            }
            try
            {
                using (var conn = CreateConnection(model))
                {
                    // A using block accepts a null resource, so the unsupported-type check can sit
                    // inside it.
                    if (conn == null)
                    {
                        return localizer["ConnTypeNotSupported"].Value + model.ConnType;
                    }
                    conn.Open();
                    return "1";
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 测试SQL：在回滚的事务中执行，返回查询的行数或影响的行数，出错时返回错误信息
        /// </summary>
        public string TestSQL(Guid id, string sql, IDictionary<string, object> parameters = null)
        {
            try
            {
                // Errors from Open, such as an unknown id, are caught below and returned as the
                // message text.
                using (var conn = Open(id))
                using (var transaction = conn.BeginTransaction())
                using (var command = CreateCommand(conn, sql, parameters))
                {
                    // Binding the command to the transaction lets its effects be rolled back after
                    // counting.
                    command.Transaction = transaction;
                    using (var reader = command.ExecuteReader())
                    {
                        // A result with columns counts as a query, and its rows are counted by
                        // reading them all. Otherwise RecordsAffected is used, and Math.Max turns
                        // the -1 reported for statements without a count into 0. For example, a
                        // SELECT of 10 rows returns "10" and an UPDATE touching 3 rows returns
                        // "3".
                        var isQuery = reader.FieldCount > 0;
                        var count = 0;
                        while (isQuery && reader.Read())
                        {
                            count++;
                        }
                        // The reader is closed before the rollback; RecordsAffected can still be
                        // read after Close.
                        reader.Close();
                        transaction.Rollback();
                        return (isQuery ? count : Math.Max(reader.RecordsAffected, 0)).ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        private static System.Data.Common.DbCommand CreateCommand(System.Data.Common.DbConnection conn, string sql, IDictionary<string, object> parameters = null)
        {
            var command = conn.CreateCommand();
            command.CommandText = sql;
            // A null dictionary adds no parameters. Names are used exactly as given, and null
            // values become DBNull.Value so they bind as SQL NULL.
            foreach (var parameter in parameters ?? new Dictionary<string, object>())
            {
                var p = command.CreateParameter();
                p.ParameterName = parameter.Key;
                p.Value = parameter.Value ?? DBNull.Value;
                command.Parameters.Add(p);
            }
            return command;
        }

        /// <summary>
        /// 在连接上查询第一行第一列，连接不存在或出错时抛出异常
        /// </summary>
        public string GetFieldValue(Guid id, string sql)
        {
            using (var conn = Open(id))
            using (var command = CreateCommand(conn, sql))
            {
                var value = command.ExecuteScalar();
                // No row (null) and a NULL value (DBNull) both give an empty string.
                return value == null || value == DBNull.Value ? string.Empty : value.ToString();
            }
        }

        /// <summary>
        /// 在连接上查询数据表
        /// </summary>
        public DataTable GetDataTable(Guid id, string sql, IDictionary<string, object> parameters = null)
        {
            using (var conn = Open(id))
            using (var command = CreateCommand(conn, sql, parameters))
            using (var reader = command.ExecuteReader())
            {
                var dataTable = new DataTable();
                // DataTable.Load reads the whole result before the reader and connection are
                // disposed, so the returned table stays usable afterwards.
                dataTable.Load(reader);
                return dataTable;
            }
        }

        /// <summary>
        /// 连接上的表：表名和说明
        /// </summary>
        public Dictionary<string, string> GetTables(Guid id)
        {
            var model = Get(id) ?? throw new ArgumentException("数据连接不存在");
            // Every query returns the table name in column 0 and its comment in column 1. Any type
            // other than SqlServer, PostgreSql or Oracle, MySql included, uses the
            // information_schema query for the current database. Oracle's NVL gives a single space
            // for a missing comment, which the Trim below turns back into an empty string.
            var sql = model.ConnType switch
            {
                "SqlServer" => "SELECT t.name, CAST(ISNULL(p.value,'') AS nvarchar(4000)) FROM sys.tables t LEFT JOIN sys.extended_properties p ON p.major_id=t.object_id AND p.minor_id=0 AND p.name='MS_Description' ORDER BY t.name",
                "PostgreSql" => "SELECT table_name, COALESCE(obj_description((quote_ident(table_schema)||'.'||quote_ident(table_name))::regclass),'') FROM information_schema.tables WHERE table_schema=current_schema() AND table_type='BASE TABLE' ORDER BY table_name",
                "Oracle" => "SELECT t.TABLE_NAME, NVL(c.COMMENTS,' ') FROM USER_TABLES t LEFT JOIN USER_TAB_COMMENTS c ON c.TABLE_NAME=t.TABLE_NAME ORDER BY t.TABLE_NAME",
                _ => "SELECT TABLE_NAME, TABLE_COMMENT FROM information_schema.TABLES WHERE TABLE_SCHEMA=DATABASE() ORDER BY TABLE_NAME"
            };
            var tables = new Dictionary<string, string>();
            foreach (DataRow row in GetDataTable(id, sql).Rows)
            {
                // Assigning by key means a repeated table name keeps the last comment instead of
                // throwing.
                tables[row[0].ToString()] = row[1].ToString().Trim();
            }
            return tables;
        }

        /// <summary>
        /// 表的字段
        /// </summary>
        public List<Model.TableField> GetTableFields(Guid id, string table)
        {
            var model = Get(id) ?? throw new ArgumentException("数据连接不存在");
            // Each query returns name, lower-case type, length, comment and an identity flag, in
            // the order read by index below. The table name is bound as parameter "table" (@table,
            // or :table for Oracle). SqlServer's is_identity is a bit, which Convert.ToInt32 turns
            // into 1 or 0.
            var sql = model.ConnType switch
            {
                "SqlServer" => "SELECT c.name, LOWER(t.name), c.max_length, CAST(ISNULL(p.value,'') AS nvarchar(4000)), c.is_identity FROM sys.columns c JOIN sys.types t ON t.user_type_id=c.user_type_id LEFT JOIN sys.extended_properties p ON p.major_id=c.object_id AND p.minor_id=c.column_id AND p.name='MS_Description' WHERE c.object_id=OBJECT_ID(@table) ORDER BY c.column_id",
                "PostgreSql" => "SELECT c.column_name, LOWER(c.udt_name), COALESCE(c.character_maximum_length,0), COALESCE(col_description((quote_ident(c.table_schema)||'.'||quote_ident(c.table_name))::regclass, c.ordinal_position::int),''), CASE WHEN c.is_identity='YES' OR c.column_default LIKE 'nextval%' THEN 1 ELSE 0 END FROM information_schema.columns c WHERE c.table_schema=current_schema() AND c.table_name=@table ORDER BY c.ordinal_position",
                "Oracle" => "SELECT c.COLUMN_NAME, LOWER(c.DATA_TYPE), c.DATA_LENGTH, NVL(m.COMMENTS,' '), CASE WHEN c.IDENTITY_COLUMN='YES' THEN 1 ELSE 0 END FROM USER_TAB_COLUMNS c LEFT JOIN USER_COL_COMMENTS m ON m.TABLE_NAME=c.TABLE_NAME AND m.COLUMN_NAME=c.COLUMN_NAME WHERE c.TABLE_NAME=:table ORDER BY c.COLUMN_ID",
                _ => "SELECT COLUMN_NAME, LOWER(DATA_TYPE), IFNULL(CHARACTER_MAXIMUM_LENGTH,0), COLUMN_COMMENT, CASE WHEN EXTRA LIKE '%auto_increment%' THEN 1 ELSE 0 END FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@table ORDER BY ORDINAL_POSITION"
            };
            var fields = new List<Model.TableField>();
            foreach (DataRow row in GetDataTable(id, sql, new Dictionary<string, object> { { "table", table } }).Rows)
            {
                fields.Add(new Model.TableField
                {
                    FieldName = row[0].ToString(),
                    Type = row[1].ToString(),
                    Size = Convert.ToInt32(row[2]),
                    Comment = row[3].ToString().Trim(),
                    IsIdentity = Convert.ToInt32(row[4]) == 1
                });
            }
            return fields;
        }

        /// <summary>
        /// 连接上的数据库上下文（MySQL/MariaDB）
        /// </summary>
        public DataContext GetDataContext(Guid connId)
        {
            var conn = Get(connId);
            if (conn == null)
            {
                throw new ArgumentException("数据连接不存在：" + connId.ToString());
            }
            // Only ConnString is handed to DataContext; ConnType is not consulted here.
            return new DataContext(conn.ConnString);
        }

        /// <summary>
        /// 把数据表的这些列插入连接上的表（一个事务），出错时记录日志并返回false
        /// </summary>
        public bool ImportData(DataTable dataTable, Guid connId, List<string> columns, string tableName, string primaryKey)
        {
            // Keeps only non-blank names that exist in dataTable; for example, [Id, "", Foo]
            // against a table with Id and Name keeps just Id.
            columns = columns.Where(p => p.IsNotNullOrWhiteSpace() && dataTable.Columns.Contains(p)).ToList();
            // Builds an INSERT with backtick-quoted names and positional placeholders. For
            // example, columns Id and Name into table T give INSERT INTO `T`(`Id`,`Name`)
            // VALUES({0},{1}).
            var sql = "INSERT INTO `" + tableName + "`(" + string.Join(",", columns.Select(p => "`" + p + "`")) + ") VALUES("
                + string.Join(",", columns.Select((p, i) => "{" + i.ToString() + "}")) + ")";
            try
            {
                using (var dataContext = GetDataContext(connId))
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        // Values are passed in the same order as columns, so placeholder i gets
                        // column i; empty strings are sent as null, and other values pass through
                        // unchanged.
                        dataContext.Execute(sql, columns.Select(p => row[p] is string s && s.Length == 0 ? null : row[p]).ToArray());
                    }
                    dataContext.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any exception, from looking up the connection through saving, is logged with the
                // table name and reported as false.
                Log.Add(ex, "导入数据到表" + tableName + "出错");
                return false;
            }
        }

        /// <summary>
        /// 在连接上执行SQL，返回影响的行数
        /// </summary>
        public int Execute(Guid id, string sql, IDictionary<string, object> parameters = null)
        {
            using (var conn = Open(id))
            using (var command = CreateCommand(conn, sql, parameters))
            {
                // Returns the affected row count; the connection is opened and disposed within
                // this call.
                return command.ExecuteNonQuery();
            }
        }
    }
}
