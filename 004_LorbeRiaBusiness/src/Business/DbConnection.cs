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
    }
}
