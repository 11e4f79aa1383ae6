/*
 * Lists the columns that an application's SQL query would return, as dropdown options where each
 * column name is both value and title. The SQL is wrapped as a derived table with LIMIT 0, so the
 * database returns no rows and only the column shape is read.
 */
using System;
using System.Data;
using Newtonsoft.Json.Linq;

namespace LorbeRia.Business
{
    /// <summary>
    /// 应用程序设计列表字段
    /// </summary>
    public class ProgramField : ProgramItem<Model.ProgramField>
    {
        /// <summary>
        /// 应用程序SQL查询结果的列（下拉选项：value、title），SQL错误时为空
        /// </summary>
        public JArray GetFieldOptionsJArray(Guid connId, string sql)
        {
            var jArray = new JArray();
            try
            {
                // For example, "SELECT Id, Name FROM X" gives two options, Id and Name, without
                // reading any data.
                var dataTable = new DbConnection().GetDataTable(connId, "SELECT * FROM (" + Wildcard.Filter(sql) + ") T LIMIT 0");
                foreach (DataColumn column in dataTable.Columns)
                {
                    jArray.Add(new JObject { { "value", column.ColumnName }, { "title", column.ColumnName } });
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as invalid SQL or a bad connection, is logged, and the empty
                // array is returned instead of an error.
                Log.Add(ex, "取应用程序设计SQL的列出错");
            }
            return jArray;
        }
    }
}
