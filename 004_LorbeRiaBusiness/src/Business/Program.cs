/*
 * Designs and runs programs, which are configurable list pages whose field, query, button, export
 * and validation rows sit beside RF_Program. VueGetRunModel turns a stored program into a run
 * model with grid column JSON, query form HTML and button HTML filtered by the user's menu grants.
 * VueGetData runs the program's SQL on its own connection, using the query values as parameters,
 * and caches the unpaged SQL and parameters for two hours for GetExportDataVue. VuePublish marks a
 * program published and mirrors it into the app library together with its buttons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Localization;
using MySqlConnector;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 应用程序设计
    /// </summary>
    public class Program
    {
        public Model.Program Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.Program>(id);
            }
        }

        public int Add(Model.Program model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(model);
                // Returns the SaveChanges result rather than a fixed 1.
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.Program model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(model);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 删除应用程序及其列表字段、查询字段、按钮、导出字段和验证
        /// </summary>
        public int Delete(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                // Child definition rows are deleted before the program row, all in one context and
                // one SaveChanges.
                foreach (var table in new[] { "RF_ProgramField", "RF_ProgramQuery", "RF_ProgramButton", "RF_ProgramExport", "RF_ProgramValidate" })
                {
                    dataContext.Execute("DELETE FROM " + table + " WHERE ProgramId={0}", id);
                }
                dataContext.Execute("DELETE FROM RF_Program WHERE Id={0}", id);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="typeIn">分类ID（已连接为IN语句的值）</param>
        /// <param name="statusIn">状态（已连接为IN语句的值）</param>
        public DataTable GetPagerData(out int count, int size, int number, string name, string typeIn, string order, string statusIn)
        {
            var sql = new StringBuilder("SELECT Id,Name,Type,CreateTime,CreateUserId,Status FROM RF_Program WHERE Status IN(" + statusIn + ")");
            if (name.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({0},Name)>0");
            }
            if (typeIn.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND Type IN(" + typeIn + ")");
            }
            using (var dataContext = new DataContext())
            {
                // The trimmed name is the only bound parameter, {0}.
                return dataContext.GetPagerTable(out count, sql.ToString(), size, number, order, name?.Trim());
            }
        }

        /// <summary>
        /// 发布：状态改为已发布，应用程序库中以应用程序ID为代码的应用（没有时添加）指向运行页面，其按钮为应用程序的按钮。
        /// 成功返回"1"，否则返回错误信息
        /// </summary>
        public string VuePublish(Guid id, IStringLocalizer localizer)
        {
            var program = Get(id);
            if (program == null)
            {
                return localizer["NotFoundModel"].Value;
            }
            var appLibraryBll = new AppLibrary();
            // The app's Code is the program id, so publishing again finds and updates the same
            // app.
            var app = appLibraryBll.GetByCode(id.ToString()) ?? new Model.AppLibrary { Id = GuidExtensions.NewGuid(), Code = id.ToString() };
            // True only when GetByCode found nothing and a new model with a fresh Id was built
            // above.
            var isAdd = appLibraryBll.Get(app.Id) == null;
            app.Title = program.Name;
            app.Address = "/LorbeRiaCore/ProgramDesigner/Run?programid=" + id.ToString();
            app.Type = program.Type;
            program.Status = 1;
            using (var dataContext = new DataContext())
            {
                dataContext.Update(program);
                if (isAdd)
                {
                    dataContext.Add(app);
                }
                else
                {
                    dataContext.Update(app);
                }
                // Buttons are replaced wholesale, and the app library buttons reuse the program
                // buttons' ids.
                dataContext.Execute("DELETE FROM RF_AppLibraryButton WHERE AppLibraryId={0}", app.Id);
                foreach (var button in new ProgramButton().GetAll(id))
                {
                    dataContext.Add(new Model.AppLibraryButton
                    {
                        Id = button.Id,
                        AppLibraryId = app.Id,
                        ButtonId = button.ButtonId,
                        Name = button.ButtonName,
                        Events = button.ClientScript,
                        Ico = button.Ico,
                        ShowType = button.ShowType,
                        Sort = button.Sort,
                        IsValidateShow = button.IsValidateShow
                    });
                }
                // One SaveChanges commits the status, the app and its buttons together.
                dataContext.SaveChanges();
            }
            return "1";
        }

        /// <summary>
        /// 运行时模型（全部按钮）
        /// </summary>
        public Model.ProgramRun GetRunModel(Guid id)
        {
            return VueGetRunModel(id);
        }

        /// <summary>
        /// 运行时模型，应用程序不存在时为null
        /// </summary>
        /// <param name="user">当前人员，为null时不按权限去掉按钮</param>
        /// <param name="menuId">打开应用的菜单，为空时按人员的全部菜单判断按钮权限</param>
        public Model.ProgramRun VueGetRunModel(Guid id, Model.User user = null, Guid menuId = default, IStringLocalizer localizer = null, string lang = "zh-CN")
        {
            var program = Get(id);
            if (program == null)
            {
                return null;
            }
            // A JSON round trip copies every same-named property from Program into ProgramRun.
            var run = JsonConvert.DeserializeObject<Model.ProgramRun>(JsonConvert.SerializeObject(program));
            run.ProgramFields = new ProgramField().GetAll(id).FindAll(p => p.IsShow == 1);
            run.Cols = new JArray(run.ProgramFields.Select(p => new JObject
            {
                { "field", p.Field.IsNullOrWhiteSpace() ? (p.ShowType == 100 ? "Opation" : "RowSerialNumber") : p.Field },
                { "title", p.ShowTitle }, { "width", p.Width }, { "align", p.Align }, { "sort", p.IsSort }
            })).ToString(Formatting.None);
            run.GridColNames = new JArray(run.ProgramFields.Select(p => p.ShowTitle ?? string.Empty)).ToString(Formatting.None);
            // Derived from Cols. A width that is not a number becomes 100, a missing align becomes
            // "left", and any non-empty sort value makes the column sortable.
            run.GridColModels = new JArray(JArray.Parse(run.Cols).Select(p => new JObject
            {
                { "name", p["field"] }, { "index", p["field"] }, { "width", p.Value<string>("width").ToInt(100) }, { "align", p["align"] ?? "left" },
                { "sortable", p.Value<string>("sort").IsNotNullOrWhiteSpace() }
            })).ToString(Formatting.None);
            SetQuery(run, new ProgramQuery().GetAll(id), user);
            // The query and button setup runs on the same run object after the column data,
            // filling its QueryHtml, QueryData and button fields.
            SetButtons(run, GetUserButtons(new ProgramButton().GetAll(id), user, menuId));
            return run;
        }

        /// <summary>
        /// 人员可用的按钮：不验证权限的按钮，及菜单授权给人员的按钮
        /// </summary>
        private static List<Model.ProgramButton> GetUserButtons(List<Model.ProgramButton> buttons, Model.User user, Guid menuId)
        {
            if (user == null)
            {
                return buttons;
            }
            // An empty menuId takes grants from every menu. The user id is a case-insensitive
            // substring match against the expanded Users text.
            var grants = new MenuUser().GetAll().Where(p => (menuId.IsEmptyGuid() || p.MenuId == menuId) && p.Users.ContainsIgnoreCase(user.Id.ToString())).ToList();
            // Buttons with IsValidateShow 0 are always kept; the others need their id somewhere in
            // a matching grant's Buttons text.
            return buttons.FindAll(p => p.IsValidateShow == 0 || grants.Exists(g => g.Buttons.ContainsIgnoreCase(p.Id.ToString())));
        }

        private static void SetQuery(Model.ProgramRun run, List<Model.ProgramQuery> querys, Model.User user)
        {
            var html = new StringBuilder();
            var data = new List<string>();
            foreach (var query in querys.Where(p => p.ControlName.IsNotNullOrWhiteSpace()))
            {
                html.Append("<span class=\"querytitle\">" + query.ShowTitle + "：</span>");
                var style = query.ShowStyle.IsNullOrWhiteSpace() ? string.Empty : " style=\"" + query.ShowStyle + "\"";
                // InputType 5 renders a select with an empty first option; every other type
                // renders a text input.
                if (query.InputType == 5)
                {
                    html.Append("<select class=\"myselect\" id=\"" + query.ControlName + "\" name=\"" + query.ControlName + "\"" + style + "><option value=\"\"></option>");
                    foreach (var (value, title) in GetQueryOptions(query, user))
                    {
                        html.Append("<option value=\"" + value + "\">" + title + "</option>");
                    }
                    html.Append("</select>");
                }
                else
                {
                    html.Append("<input type=\"text\" class=\"mytext\" id=\"" + query.ControlName + "\" name=\"" + query.ControlName + "\"" + style + "/>");
                }
                // Each entry becomes a property of a JavaScript object literal that reads the
                // control's current value.
                data.Add(query.ControlName + ":$(\"#" + query.ControlName + "\").val()");
            }
            run.QueryHtml = html.ToString();
            //运行页面的query(size, number)提交的数据：每页条数（没有时为当前的）、页码（没有时第1页）及各查询字段
            run.QueryData = "{" + string.Join(",", new[] { "pagesize:size||curPageSize", "pagenumber:number||1" }.Concat(data)) + "}";
        }

        /// <summary>
        /// 下拉查询的选项：0字符串（每行"值,标题"）、1数据字典（DictValue为代码）、2SQL（前两列为值和标题）
        /// </summary>
        private static IEnumerable<(string, string)> GetQueryOptions(Model.ProgramQuery query, Model.User user)
        {
            switch (query.DataSource)
            {
                case 1:
                    // Data source 1: options come from the dictionary with the given code, taking
                    // value and title from each JSON item.
                    return new Dictionary().GetComboxOptions(query.DictValue ?? string.Empty, Dictionary.ValueField.Value)
                        .Select(p => (p.Value<string>("value"), p.Value<string>("title")));
                case 2:
                    // Data source 2: the SQL has its wildcards filled for the user and runs on the
                    // query's own connection.
                    var dataTable = new DbConnection().GetDataTable(query.ConnId.ToGuid(), Wildcard.Filter(query.DataSourceString, user).FilterSelectSql());
                    // A result with a single column uses that column for both value and title.
                    return dataTable.Rows.Cast<DataRow>().Select(p => (p[0].ToString(), p[dataTable.Columns.Count > 1 ? 1 : 0].ToString()));
                default:
                    // Default source: each line is "value,title". For example, "1,Open" gives
                    // ("1","Open"), and "Closed" gives ("Closed","Closed").
                    return (query.DataSourceString ?? string.Empty).Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                        .Select(p => p.Split(',')).Select(p => (p[0], p.Length > 1 ? p[1] : p[0]));
            }
        }

        private static void SetButtons(Model.ProgramRun run, List<Model.ProgramButton> buttons)
        {
            //工具栏按钮为工具栏中的链接（图标、文字），普通按钮为mybutton
            string ButtonHtml(Model.ProgramButton button, string css) => "<a href=\"javascript:void(0);\"" + css + " onclick=\"" + System.Net.WebUtility.HtmlEncode(button.ClientScript) + "\">"
                + (button.Ico.IsNullOrWhiteSpace() ? string.Empty : "<i class=\"fa " + button.Ico + "\"></i>") + "<label>" + button.ButtonName + "</label></a>";
            // ShowType 0 goes to the toolbar and 1 to normal buttons; ShowType 2 becomes the JSON
            // row button list, and other types are dropped. ClientScript is HTML-encoded inside
            // the onclick attribute.
            run.Button_Toolbar = string.Concat(buttons.Where(p => p.ShowType == 0).Select(p => ButtonHtml(p, string.Empty)));
            run.Button_Normal = string.Concat(buttons.Where(p => p.ShowType == 1).Select(p => ButtonHtml(p, " class=\"mybutton\"")));
            run.Button_List = new JArray(buttons.Where(p => p.ShowType == 2).Select(p => new JObject
            {
                { "id", p.Id.ToString() }, { "name", p.ButtonName }, { "ico", p.Ico }, { "script", p.ClientScript }, { "hideCondition", p.HideCondition }
            })).ToString(Formatting.None);
        }

        /// <summary>
        /// 运行应用程序SQL：查询字段的值（表单或地址栏中以控件名传递）作为参数，排序（表单order，否则默认排序），分页。
        /// 不分页的SQL及其参数以cachekey+"sql"、cachekey+"paramter"缓存，供导出
        /// </summary>
        public DataTable VueGetData(Model.ProgramRun run, HttpRequest request, int size, int number, out int count, out string cachekey)
        {
            // The current user fills the wildcards in the program's SQL.
            var user = new User().Get(WebApi.LorbeRiaCommon.Current.GetUserId(request));
            // Wrapping the SQL as derived table T makes conditions apply to its output columns,
            // and WHERE 1=1 lets every condition start with AND.
            var sql = new StringBuilder("SELECT * FROM (" + Wildcard.Filter(run.SqlString, user) + ") T WHERE 1=1");
            var parameters = new List<DbParameter>();
            foreach (var query in new ProgramQuery().GetAll(run.Id).Where(p => p.ControlName.IsNotNullOrWhiteSpace() && p.Field.IsNotNullOrWhiteSpace()))
            {
                // A form value wins, and the query string is used only when the form value is
                // blank.
                var value = request.Forms(query.ControlName);
                if (value.IsNullOrWhiteSpace())
                {
                    value = request.Querys(query.ControlName);
                }
                if (value.IsNotNullOrWhiteSpace())
                {
                    // The placeholder index equals the parameter count before the add, so with two
                    // filled queries the conditions use {0} and {1}, matching the argument order
                    // below.
                    sql.Append(" AND " + GetCondition(query.Field, query.Operators, parameters.Count));
                    parameters.Add(new MySqlParameter("@p" + parameters.Count.ToString(), value.Trim()));
                }
            }
            var order = request.Forms("order");
            // Accepts only a single column name with an optional asc or desc. Anything else falls
            // back to DefaultSort, or to "1" (the first column) when none is set.
            if (order.IsNullOrWhiteSpace() || !Regex.IsMatch(order.Trim(), @"^[A-Za-z0-9_]+(\s+(asc|desc))?$", RegexOptions.IgnoreCase))
            {
                order = run.DefaultSort.IsNullOrWhiteSpace() ? "1" : run.DefaultSort;
            }
            cachekey = GuidExtensions.NewGuid().ToString("N");
            // The cached SQL already includes the ORDER BY, so the export can run it unchanged
            // within two hours.
            Cache.IO.Insert(cachekey + "sql", sql.ToString() + " ORDER BY " + order, DateExtensions.Now.AddHours(2));
            Cache.IO.Insert(cachekey + "paramter", parameters, DateExtensions.Now.AddHours(2));
            using (var dataContext = new DbConnection().GetDataContext(run.ConnId))
            {
                // Only the values go to the context; the MySqlParameter names are kept just for
                // the cache.
                var args = parameters.Select(p => p.Value).ToArray();
                if (run.IsPager == 1)
                {
                    // Paged mode hands order to GetPagerTable separately; unpaged mode appends
                    // ORDER BY and counts the returned rows.
                    return dataContext.GetPagerTable(out count, sql.ToString(), size, number, order, args);
                }
                var dataTable = dataContext.GetDataTable(sql.ToString() + " ORDER BY " + order, args);
                count = dataTable.Rows.Count;
                return dataTable;
            }
        }

        /// <summary>
        /// 查询条件，值为第index个参数
        /// </summary>
        private static string GetCondition(string field, string operators, int index)
        {
            var p = "{" + index.ToString() + "}";
            // A null operator means "=", and unknown operators also fall back to equality. "in"
            // uses FIND_IN_SET, so its value is a comma list such as "a,b".
            return (operators ?? "=").Trim().ToLower() switch
            {
                "like" or "%like%" => "LOCATE(" + p + "," + field + ")>0",
                "like%" => field + " LIKE CONCAT(" + p + ",'%')",
                "%like" => field + " LIKE CONCAT('%'," + p + ")",
                "in" => "FIND_IN_SET(" + field + "," + p + ")>0",
                "<>" or "!=" => field + "<>" + p,
                ">" => field + ">" + p,
                ">=" => field + ">=" + p,
                "<" => field + "<" + p,
                "<=" => field + "<=" + p,
                _ => field + "=" + p
            };
        }

        /// <summary>
        /// 导出数据：运行缓存的SQL（不分页），列为导出字段（没有导出字段时为列表字段），值按显示类型转换
        /// </summary>
        public DataTable GetExportDataVue(Model.ProgramRun run, string sql, List<DbParameter> parameters)
        {
            var exports = new ProgramExport().GetAll(run.Id).FindAll(p => p.Field.IsNotNullOrWhiteSpace());
            if (exports.Count == 0)
            {
                // With no export rows, the list fields that have a column name are used, and
                // DataType keeps its default.
                exports = run.ProgramFields.FindAll(p => p.Field.IsNotNullOrWhiteSpace()).Select(p => new Model.ProgramExport
                {
                    Field = p.Field, ShowTitle = p.ShowTitle, ShowType = p.ShowType, ShowFormat = p.ShowFormat, CustomString = p.CustomString
                }).ToList();
            }
            var data = GetDataTable(run.ConnId, sql, (parameters ?? new List<DbParameter>()).Select(p => p.Value).ToArray());
            var result = new DataTable();
            foreach (var export in exports)
            {
                // Columns are named by title, else by field, and titles must be distinct because
                // DataTable rejects duplicate column names. DataType 1 makes a decimal column.
                result.Columns.Add(export.ShowTitle.IsNullOrWhiteSpace() ? export.Field : export.ShowTitle, export.DataType == 1 ? typeof(decimal) : typeof(string));
            }
            foreach (DataRow row in data.Rows)
            {
                // Values are produced in export order, matching the column order.
                result.Rows.Add(exports.Select(p => GetExportValue(p, row)).ToArray());
            }
            return result;
        }

        private static object GetExportValue(Model.ProgramExport export, DataRow row)
        {
            // A column missing from the result reads as empty.
            var value = row.Table.Columns.Contains(export.Field) ? row[export.Field].ToString() : string.Empty;
            if (value.IsNullOrWhiteSpace())
            {
                // Empty numeric values become DBNull, because a decimal column cannot hold an
                // empty string.
                return export.DataType == 1 ? DBNull.Value : value;
            }
            // ShowType 2 formats dates (default "yyyy-MM-dd HH:mm:ss"), 3 formats numbers only
            // when a format is given, and 4, 5 and 7 map ids to dictionary, member and user names.
            // 6 fills a template from the row. A failed date parse keeps the raw text.
            value = export.ShowType switch
            {
                2 when value.IsDateTime(out DateTime dateTime) => dateTime.ToString(export.ShowFormat.IsNullOrWhiteSpace() ? "yyyy-MM-dd HH:mm:ss" : export.ShowFormat),
                3 when export.ShowFormat.IsNotNullOrWhiteSpace() => value.ToDecimal().ToString(export.ShowFormat),
                4 => new Dictionary().GetTitles(value),
                5 => new Organize().GetNames(value),
                6 => Wildcard.Filter(export.CustomString, null, row),
                7 => new User().GetNames(value),
                _ => value
            };
            // DataType 1 converts after formatting, so the formatted text is what gets parsed as a
            // decimal.
            return export.DataType == 1 ? value.ToDecimal() : value;
        }

        /// <summary>
        /// 选择框显示：值字段在values（逗号分隔）中的行的标题字段，以逗号连接
        /// </summary>
        public string GetTitles(string values, string valueField, string titleField, Guid programId)
        {
            var run = GetRunModel(programId);
            var fieldPattern = @"^[A-Za-z0-9_]+$";
            // Both field names must contain only letters, digits or underscores because they are
            // concatenated into the SQL. The method returns empty for an unknown program or blank
            // values.
            if (run == null || values.IsNullOrWhiteSpace() || !Regex.IsMatch(valueField ?? string.Empty, fieldPattern) || !Regex.IsMatch(titleField ?? string.Empty, fieldPattern))
            {
                return string.Empty;
            }
            // values is bound as one comma list for FIND_IN_SET. Titles follow the query's row
            // order, not the order of values.
            var data = GetDataTable(run.ConnId, "SELECT " + titleField + " FROM (" + Wildcard.Filter(run.SqlString) + ") T WHERE FIND_IN_SET(" + valueField + ",{0})>0", values);
            return string.Join(",", data.Rows.Cast<DataRow>().Select(p => p[0].ToString()));
        }

        /// <summary>
        /// 在程序的连接上查询，SQL中{0}、{1}...为参数
        /// </summary>
        private static DataTable GetDataTable(Guid connId, string sql, params object[] args)
        {
            using (var dataContext = new DbConnection().GetDataContext(connId))
            {
                return dataContext.GetDataTable(sql, args);
            }
        }

        /// <summary>
        /// 运行时模型（全部按钮），应用程序不存在时为null
        /// </summary>
        public Model.ProgramRun GetRunModel(Guid id, IStringLocalizer localizer)
        {
            // The named argument leaves user null, so every button is kept.
            return VueGetRunModel(id, localizer: localizer);
        }
    }
}
