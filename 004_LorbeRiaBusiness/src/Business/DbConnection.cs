using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LorbeRia.Utility;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;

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

        public Model.DbConnection Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.DbConnection>(id);
            }
        }

        /// <summary>
        /// 全部连接的下拉选项（value、title）
        /// </summary>
        public JArray GetOptionJArray()
        {
            using (var dataContext = new DataContext())
            {
                return new JArray(dataContext.Query<Model.DbConnection>("SELECT * FROM RF_DbConnection ORDER BY Sort")
                    .Select(p => new JObject { { "value", p.Id.ToString() }, { "title", p.Name } }));
            }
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
            return new DataContext(conn.ConnString);
        }

        /// <summary>
        /// 在连接上查询，参数以{0}、{1}...占位
        /// </summary>
        public DataTable GetDataTable(Guid connId, string sql, params object[] args)
        {
            using (var dataContext = GetDataContext(connId))
            {
                return dataContext.GetDataTable(sql, args);
            }
        }

        /// <summary>
        /// 连接上一个表的字段
        /// </summary>
        public List<Model.TableField> GetTableFields(Guid connId, string tableName)
        {
            using (var dataContext = GetDataContext(connId))
            {
                return dataContext.GetDataTable("SELECT COLUMN_NAME,DATA_TYPE,COLUMN_COMMENT,EXTRA FROM information_schema.COLUMNS WHERE TABLE_SCHEMA=DATABASE() AND TABLE_NAME={0} ORDER BY ORDINAL_POSITION", tableName)
                    .Rows.Cast<DataRow>().Select(p => new Model.TableField
                    {
                        FieldName = p["COLUMN_NAME"].ToString(),
                        Type = p["DATA_TYPE"].ToString(),
                        Comment = p["COLUMN_COMMENT"].ToString(),
                        IsIdentity = p["EXTRA"].ToString().ContainsIgnoreCase("auto_increment")
                    }).ToList();
            }
        }

        /// <summary>
        /// 把数据表的这些列插入连接上的表（一个事务），出错时记录日志并返回false
        /// </summary>
        public bool ImportData(DataTable dataTable, Guid connId, List<string> columns, string tableName, string primaryKey)
        {
            columns = columns.Where(p => p.IsNotNullOrWhiteSpace() && dataTable.Columns.Contains(p)).ToList();
            var sql = "INSERT INTO `" + tableName + "`(" + string.Join(",", columns.Select(p => "`" + p + "`")) + ") VALUES("
                + string.Join(",", columns.Select((p, i) => "{" + i.ToString() + "}")) + ")";
            try
            {
                using (var dataContext = GetDataContext(connId))
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        dataContext.Execute(sql, columns.Select(p => row[p] is string s && s.Length == 0 ? null : row[p]).ToArray());
                    }
                    dataContext.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                Log.Add(ex, "导入数据到表" + tableName + "出错");
                return false;
            }
        }
    }
}
