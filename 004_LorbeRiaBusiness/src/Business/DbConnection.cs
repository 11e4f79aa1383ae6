using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LorbeRia.Mapper;
using MySqlConnector;

namespace LorbeRia.Business
{
    /// <summary>
    /// 数据库连接
    /// </summary>
    public class DbConnection
    {
        /// <summary>
        /// 在系统数据库上查询第一行第一列
        /// </summary>
        public string GetFieldValue(string sql)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.ExecuteScalar(sql)?.ToString() ?? string.Empty;
            }
        }

        /// <summary>
        /// 所有连接（按Sort排序）
        /// </summary>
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

        /// <summary>
        /// 连接的数据库中的表（表名，说明）
        /// </summary>
        public Dictionary<string, string> GetTables(Guid id)
        {
            var dataTable = GetConnDataTable(id, "SELECT TABLE_NAME,TABLE_COMMENT FROM information_schema.TABLES WHERE TABLE_SCHEMA=DATABASE() ORDER BY TABLE_NAME");
            return dataTable.Rows.Cast<DataRow>().ToDictionary(p => p[0].ToString(), p => p[1].ToString());
        }

        /// <summary>
        /// 连接的数据库中表的字段
        /// </summary>
        public List<Model.TableField> GetTableFields(Guid id, string table)
        {
            var dataTable = GetConnDataTable(id, "SELECT COLUMN_NAME,DATA_TYPE,CHARACTER_MAXIMUM_LENGTH,COLUMN_COMMENT FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME=@table ORDER BY ORDINAL_POSITION", table);
            return dataTable.Rows.Cast<DataRow>().Select(p => new Model.TableField
            {
                FieldName = p[0].ToString(),
                Type = p[1].ToString(),
                Size = p[2] == DBNull.Value ? 0 : (int)Math.Min(Convert.ToInt64(p[2]), int.MaxValue),
                Comment = p[3].ToString()
            }).ToList();
        }

        /// <summary>
        /// 在连接上试执行查询，能执行返回1，否则返回数据库的错误信息
        /// </summary>
        public string TestSql(Guid id, string sql)
        {
            if (Get(id) == null)
            {
                return "未找到数据库连接";
            }
            try
            {
                GetConnDataTable(id, sql);
                return "1";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 在连接上查询（MySql/MariaDB连接），@table参数为表名
        /// </summary>
        private DataTable GetConnDataTable(Guid id, string sql, string table = null)
        {
            var conn = Get(id);
            if (conn == null)
            {
                return new DataTable();
            }
            if (!"MySql".Equals(conn.ConnType, StringComparison.OrdinalIgnoreCase))
            {
                throw new NotSupportedException(conn.ConnType);
            }
            using (var connection = new MySqlConnection(conn.ConnString))
            using (var command = new MySqlCommand(sql, connection))
            {
                command.Parameters.AddWithValue("@table", table);
                connection.Open();
                var dataTable = new DataTable();
                dataTable.Load(command.ExecuteReader());
                return dataTable;
            }
        }
    }
}