using System;
using System.Collections.Generic;
using System.Data;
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
        /// 所有连接（按Sort排序）
        /// </summary>
        public List<Model.DbConnection> GetAll()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.DbConnection>("SELECT * FROM RF_DbConnection ORDER BY Sort");
            }
        }

        /// <summary>
        /// 在该连接的数据库上查询
        /// </summary>
        public DataTable GetDataTable(Model.DbConnection conn, string sql)
        {
            using (var dataContext = new DataContext(conn.ConnString))
            {
                return dataContext.GetDataTable(sql);
            }
        }
    }
}
