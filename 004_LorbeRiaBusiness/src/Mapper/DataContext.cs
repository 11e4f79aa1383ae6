/*
 * Wraps one open MySQL connection and runs SQL written with {0}, {1} placeholders as parameterised
 * commands. Reads return DataTables or entity lists, and ToModel fills each entity's read-write
 * properties from columns of the same name. Add, Update and Remove build INSERT, UPDATE and DELETE
 * statements by reflection against table "RF_" plus the class name, keyed on Id. The first Execute
 * starts a transaction that every later command joins until SaveChanges commits it. Dispose rolls
 * back any transaction still open, so writes not followed by SaveChanges are discarded.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using MySqlConnector;
using LorbeRia.Utility;

namespace LorbeRia.Mapper
{
    /// <summary>
    /// 数据库上下文：SQL中的{0}、{1}...占位符以参数传递；
    /// 写操作在一个事务中执行，SaveChanges时提交，未提交则在Dispose时回滚。
    /// 实体对应表"RF_"+类名，主键为Id。
    /// </summary>
    public class DataContext : IDisposable
    {
        /// <summary>
        /// Created and opened in the constructor, owned by this context, and released only in
        /// Dispose.
        /// </summary>
        private readonly MySqlConnection connection;
        /// <summary>
        /// Stays null until the first Execute. SaveChanges sets it back to null, so the next write
        /// begins a new transaction.
        /// </summary>
        private MySqlTransaction transaction;

        public DataContext() : this(Config.ConnectionString)
        {
        }

        public DataContext(string connectionString)
        {
            connection = new MySqlConnection(connectionString);
            // Opened eagerly, so constructing a context fails at once when the server cannot be
            // reached.
            connection.Open();
        }

        private MySqlCommand CreateCommand(string sql, object[] args)
        {
            var command = connection.CreateCommand();
            // Attaching the current transaction, or null, lets reads made after an Execute see
            // this context's uncommitted writes.
            command.Transaction = transaction;
            command.CommandText = Regex.Replace(sql, @"\{(\d+)\}", m => "@p" + m.Groups[1].Value);
            // A null args array counts as empty, so the loop body never reads it.
            for (int i = 0; i < (args ?? new object[0]).Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i.ToString(), args[i] ?? DBNull.Value);
            }
            return command;
        }

        /// <summary>
        /// 查询为DataTable
        /// </summary>
        public DataTable GetDataTable(string sql, params object[] args)
        {
            // DataTable.Load reads every row before the reader and command are disposed, so the
            // returned table is detached from the connection.
            using (var command = CreateCommand(sql, args))
            using (var reader = command.ExecuteReader())
            {
                var dataTable = new DataTable();
                dataTable.Load(reader);
                return dataTable;
            }
        }

        /// <summary>
        /// 分页查询，size或number小于1时取每页15条、第1页
        /// </summary>
        /// <param name="sql">不含排序的查询语句</param>
        /// <param name="order">排序，如"WriteTime DESC"</param>
        public DataTable GetPagerTable(out int total, string sql, int size, int number, string order, params object[] args)
        {
            // Worked example: size 15 and page 3 produce "LIMIT 30,15". The order string is pasted
            // in as written, not parameterised.
            size = size < 1 ? 15 : size;
            number = number < 1 ? 1 : number;
            // The total comes from wrapping the unsorted query in a subquery aliased T and reusing
            // the same args, so it counts every row and not just one page.
            total = Convert.ToInt32(ExecuteScalar("SELECT COUNT(*) FROM (" + sql + ") T", args));
            return GetDataTable(sql + " ORDER BY " + order + " LIMIT " + ((number - 1) * size).ToString() + "," + size.ToString(), args);
        }

        /// <summary>
        /// 查询第一行第一列
        /// </summary>
        public object ExecuteScalar(string sql, params object[] args)
        {
            using (var command = CreateCommand(sql, args))
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// 在事务中执行SQL，返回影响行数
        /// </summary>
        public int Execute(string sql, params object[] args)
        {
            // Begins the transaction lazily, so a context that only reads never opens one.
            transaction ??= connection.BeginTransaction();
            using (var command = CreateCommand(sql, args))
            {
                return command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 提交事务
        /// </summary>
        public int SaveChanges()
        {
            // Does nothing when no write has run, and the method returns 1 in either case.
            transaction?.Commit();
            transaction = null;
            return 1;
        }

        /// <summary>
        /// 最后插入的自增ID
        /// </summary>
        public object GetIdentity()
        {
            // LAST_INSERT_ID is scoped to this connection, so it reflects the last auto-increment
            // insert made through this context.
            return ExecuteScalar("SELECT LAST_INSERT_ID()");
        }

        /// <summary>
        /// 查询为实体列表
        /// </summary>
        public List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            return GetDataTable(sql, args).Rows.Cast<DataRow>().Select(ToModel<T>).ToList();
        }

        /// <summary>
        /// 按主键查询实体
        /// </summary>
        public T Find<T>(object id) where T : new()
        {
            // Returns default(T), which is null for classes, when no row has that Id.
            return Query<T>("SELECT * FROM " + TableName<T>() + " WHERE Id={0}", id).FirstOrDefault();
        }

        /// <summary>
        /// Columns, placeholders and values all follow the same property order. For properties Id
        /// and Name the SQL is "INSERT INTO RF_X(Id,Name) VALUES({0},{1})", so Id is inserted with
        /// whatever value the model holds.
        /// </summary>
        public int Add<T>(T model)
        {
            var properties = Properties<T>();
            var sql = "INSERT INTO " + TableName<T>() + "(" + string.Join(",", properties.Select(p => p.Name)) + ") VALUES("
                + string.Join(",", properties.Select((p, i) => "{" + i.ToString() + "}")) + ")";
            return Execute(sql, properties.Select(p => p.GetValue(model)).ToArray());
        }

        public int Update<T>(T model)
        {
            // Id is kept out of the SET list and bound as the last parameter. With three other
            // properties, the clause ends "WHERE Id={3}".
            var properties = Properties<T>().Where(p => p.Name != "Id").ToArray();
            var sql = "UPDATE " + TableName<T>() + " SET " + string.Join(",", properties.Select((p, i) => p.Name + "={" + i.ToString() + "}"))
                + " WHERE Id={" + properties.Length.ToString() + "}";
            return Execute(sql, properties.Select(p => p.GetValue(model)).Append(typeof(T).GetProperty("Id").GetValue(model)).ToArray());
        }

        public int Remove<T>(T model)
        {
            return Execute("DELETE FROM " + TableName<T>() + " WHERE Id={0}", typeof(T).GetProperty("Id").GetValue(model));
        }

        public int UpdateRange<T>(IEnumerable<T> models)
        {
            // Each Update runs in the shared transaction, and the result is the sum of the
            // affected-row counts.
            return models.Sum(Update);
        }

        public int RemoveRange<T>(IEnumerable<T> models)
        {
            return models.Sum(Remove);
        }

        private static string TableName<T>()
        {
            return "RF_" + typeof(T).Name;
        }

        private static PropertyInfo[] Properties<T>()
        {
            // Skips properties that lack a getter or a setter, so those are never written by Add
            // or Update and never filled by ToModel.
            return typeof(T).GetProperties().Where(p => p.CanRead && p.CanWrite).ToArray();
        }

        /// <summary>
        /// 数据行转换为实体
        /// </summary>
        public static T ToModel<T>(DataRow row) where T : new()
        {
            var model = new T();
            // Properties with no matching column, and columns holding NULL, leave the property at
            // its default value.
            foreach (var property in Properties<T>().Where(p => row.Table.Columns.Contains(p.Name)))
            {
                var value = row[property.Name];
                if (value == DBNull.Value)
                {
                    continue;
                }
                // Nullable types are unwrapped first. Guid is parsed from the value's text because
                // Convert.ChangeType does not produce Guids.
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                property.SetValue(model, type == typeof(Guid) ? Guid.Parse(value.ToString()) : Convert.ChangeType(value, type));
            }
            return model;
        }

        public void Dispose()
        {
            // Discards writes that were never committed before the connection is released.
            transaction?.Rollback();
            connection.Dispose();
        }
    }
}
