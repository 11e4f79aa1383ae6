/*
 * Reads and maintains home-page settings in RF_HomeSet and turns a setting's data source into
 * display text. Add and Update expand the setting's organize scope into UseUsers before saving,
 * and GetListByUserId later matches a user's id against that text. GetDataSourceString chooses the
 * source kind by DataSourceType. The kinds are SQL run on a configured connection (a single value,
 * or an HTML table built by GetTableHtml), a method called with the current user, or the literal
 * text. A thrown error is logged and gives an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 首页设置
    /// </summary>
    public class HomeSet
    {
        public Model.HomeSet Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.HomeSet>(id);
            }
        }

        /// <summary>
        /// 所有设置（按Type、Sort排序）
        /// </summary>
        public List<Model.HomeSet> GetAll()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.HomeSet>("SELECT * FROM RF_HomeSet ORDER BY Type,Sort");
            }
        }

        /// <summary>
        /// 人员可用的设置：使用人员为空或包含该人员
        /// </summary>
        public List<Model.HomeSet> GetListByUserId(Guid userId)
        {
            // A blank UseUsers means every user may see the setting. Otherwise the user's id
            // string is looked for case-insensitively anywhere inside UseUsers, which is a
            // substring test and not a parse of the list.
            return GetAll().FindAll(p => p.UseUsers.IsNullOrWhiteSpace() || p.UseUsers.ContainsIgnoreCase(userId.ToString()));
        }

        /// <summary>
        /// 分页查询，条件为空时不过滤
        /// </summary>
        public DataTable GetPagerData(out int total, int size, int number, string name, string title, string type, string order)
        {
            // WHERE 1=1 lets each filter start with AND. The placeholders keep fixed indices ({0}
            // name, {1} title, {2} type), and all three values are always passed, so a filter left
            // out of the SQL just leaves its argument unused. For example, only type "2" gives
            // Type={2} with value 2, and a non-numeric type becomes 0.
            var sql = new StringBuilder("SELECT * FROM RF_HomeSet WHERE 1=1");
            if (name.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({0},Name)>0");
            }
            if (title.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({1},Title)>0");
            }
            if (type.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND Type={2}");
            }
            using (var dataContext = new DataContext())
            {
                return dataContext.GetPagerTable(out total, sql.ToString(), size, number, order, name, title, type.ToInt(0));
            }
        }

        /// <summary>
        /// 最大排序号加5
        /// </summary>
        public int GetMaxSort()
        {
            using (var dataContext = new DataContext())
            {
                var max = dataContext.ExecuteScalar("SELECT MAX(Sort) FROM RF_HomeSet");
                // MAX over an empty table comes back as null or DBNull and counts as 0, so the
                // first setting gets 5. A current maximum of 20 gives 25.
                return (max == null || max == DBNull.Value ? 0 : Convert.ToInt32(max)) + 5;
            }
        }

        /// <summary>
        /// 添加，使用人员由使用范围得出
        /// </summary>
        public int Add(Model.HomeSet model)
        {
            // UseUsers is always rebuilt from UseOrganizes, so any UseUsers the caller set is
            // overwritten; Update does the same.
            model.UseUsers = new Organize().GetAllUsersId(model.UseOrganizes);
            using (var dataContext = new DataContext())
            {
                dataContext.Add(model);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 修改，使用人员由使用范围得出
        /// </summary>
        public int Update(Model.HomeSet model)
        {
            model.UseUsers = new Organize().GetAllUsersId(model.UseOrganizes);
            using (var dataContext = new DataContext())
            {
                dataContext.Update(model);
                return dataContext.SaveChanges();
            }
        }

        public int Delete(Model.HomeSet[] models)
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
        /// 设置的显示内容：0 SQL（统计为第一行第一列，列表为表格HTML），1 方法（参数为当前人员），2 组件名。出错时为空
        /// </summary>
        public string GetDataSourceString(Model.HomeSet model)
        {
            if (model.DataSource.IsNullOrWhiteSpace())
            {
                return string.Empty;
            }
            // The current user is loaded first because both the SQL wildcard filter and the method
            // call receive it.
            var user = new User().Get(WebApi.LorbeRiaCommon.Current.GetUserId(Utility.Tools.HttpContext.Request));
            try
            {
                switch (model.DataSourceType)
                {
                    case 0:
                        if (!model.DbConnId.HasValue)
                        {
                            return string.Empty;
                        }
                        var sql = Wildcard.Filter(model.DataSource, user, null);
                        var conn = new DbConnection();
                        // Type 0 shows only the single field value of the result, and any other
                        // Type renders the whole result set as an HTML table.
                        return model.Type == 0 ? conn.GetFieldValue(model.DbConnId.Value, sql) : GetTableHtml(conn.GetDataTable(model.DbConnId.Value, sql));
                    case 1:
                        var (value, exception) = Utility.Tools.ExecuteMethod(model.DataSource, new object[] { user });
                        // A failure reported through the returned exception, or a null return
                        // value, both give an empty string.
                        return exception == null ? value?.ToString() ?? string.Empty : string.Empty;
                    default:
                        return model.DataSource;
                }
            }
            catch (Exception ex)
            {
                // Thrown exceptions are logged under the setting's name, and the page gets an
                // empty string instead.
                Log.Add(ex, model.Name);
                return string.Empty;
            }
        }

        /// <summary>
        /// 数据表转为列表HTML，列名为表头
        /// </summary>
        private static string GetTableHtml(DataTable dataTable)
        {
            var html = new StringBuilder("<table class=\"hometable\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\" style=\"width:100%;\"><tr>");
            foreach (DataColumn column in dataTable.Columns)
            {
                // Column names and cell values are HTML-encoded, and a null cell gives an empty
                // cell. A table with no rows still produces the header row.
                html.Append("<th>" + WebUtility.HtmlEncode(column.ColumnName) + "</th>");
            }
            html.Append("</tr>");
            foreach (DataRow row in dataTable.Rows)
            {
                html.Append("<tr>" + string.Concat(row.ItemArray.Select(p => "<td>" + WebUtility.HtmlEncode(p?.ToString()) + "</td>")) + "</tr>");
            }
            return html.Append("</table>").ToString();
        }
    }
}
