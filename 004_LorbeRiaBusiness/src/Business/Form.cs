using System;
using System.Data;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;
using LorbeRia.Utility;
using System.Collections.Generic;
using Microsoft.Extensions.Localization;

namespace LorbeRia.Business
{
    /// <summary>
    /// 表单
    /// </summary>
    public class Form
    {
        /// <summary>
        /// 表单运行对象的缓存键前缀（后接表单ID）
        /// </summary>
        public const string RunJObjectCacheKey = "rf_form_run_";

        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// 分页查询当前人员管理的表单
        /// </summary>
        /// <param name="typeIn">分类ID列表（已连接为IN语句的值）</param>
        /// <param name="status">状态，-1为未删除的表单</param>
        public DataTable GetPagerList(out int count, int size, int number, Guid userId, string name, string typeIn, string order, int status = -1)
        {
            var sql = new StringBuilder("SELECT Id,Name,CreateDate,CreateUserName,EditDate FROM RF_Form WHERE LOCATE({0},ManageUser)>0");
            sql.Append(status == -1 ? " AND Status<>2" : " AND Status={1}");
            if (name.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({2},Name)>0");
            }
            if (typeIn.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND FormType IN(" + typeIn + ")");
            }
            using (var dataContext = new DataContext())
            {
                return dataContext.GetPagerTable(out count, sql.ToString(), size, number, order, userId.ToString().ToLower(), status, name?.Trim());
            }
        }

        public Model.Form Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.Form>(id);
            }
        }

        public int Add(Model.Form model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(model);
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.Form model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(model);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 删除表单及其应用程序库
        /// </summary>
        /// <param name="thoroughDelete">0作删除标记(状态2)，1彻底删除</param>
        public int DeleteAndApplibrary(Model.Form model, int thoroughDelete = 0)
        {
            using (var dataContext = new DataContext())
            {
                if (thoroughDelete == 1)
                {
                    dataContext.Remove(model);
                }
                else
                {
                    model.Status = 2;
                    dataContext.Update(model);
                }
                dataContext.Execute("DELETE FROM RF_AppLibrary WHERE Code={0}", model.Id.ToString());
                ClearRunJObjectCache(model.Id);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 清除表单运行对象缓存（发布后重新读取）
        /// </summary>
        public void ClearRunJObjectCache(Guid formId)
        {
            Cache.IO.Remove(RunJObjectCacheKey + formId.ToString());
        }

        /// <summary>
        /// 在数据连接上执行SQL得到选项：第一列为值，第二列为标题（只有一列时标题同值）
        /// </summary>
        public JArray GetJArrayOptionsBySQL(string connId, string sql, string value)
        {
            var array = new JArray();
            var conn = new DbConnection().Get(connId.ToGuid());
            if (conn == null || sql.IsNullOrWhiteSpace())
            {
                return array;
            }
            foreach (DataRow dr in new DbConnection().GetDataTable(conn.Id, sql).Rows)
            {
                var optionValue = dr[0].ToString();
                array.Add(new JObject
                {
                    { "value", optionValue },
                    { "title", dr.Table.Columns.Count > 1 ? dr[1].ToString() : optionValue }
                });
            }
            return array;
        }

        /// <summary>
        /// 请求地址得到选项JSON，相对地址按当前请求的站点补全
        /// </summary>
        public string GetOptionsByUrl(string url)
        {
            var request = Utility.Tools.HttpContext?.Request;
            if (!url.StartsWith("http", StringComparison.OrdinalIgnoreCase) && request != null)
            {
                url = request.Scheme + "://" + request.Host + (url.StartsWith("/") ? string.Empty : "/") + url;
            }
            return httpClient.GetStringAsync(url).Result;
        }

        /// <summary>
        /// 导出表单：表单JSON数组
        /// </summary>
        /// <param name="formIds">表单ID，逗号分开</param>
        public string GetExportFormString(string formIds)
        {
            var array = new JArray();
            foreach (var id in (formIds ?? string.Empty).Split(','))
            {
                var model = id.IsGuid(out Guid formId) ? Get(formId) : null;
                if (model != null)
                {
                    array.Add(JObject.FromObject(model));
                }
            }
            return array.ToString(Formatting.None);
        }

        /// <summary>
        /// 导入GetExportFormString导出的表单，已有的表单被覆盖
        /// </summary>
        /// <returns>成功返回1，否则返回错误信息</returns>
        public string ImportForm(string json)
        {
            var array = json.ToJArray();
            if (array.Count == 0)
            {
                return "导入的数据不是有效的表单JSON";
            }
            using (var dataContext = new DataContext())
            {
                foreach (JObject item in array.OfType<JObject>())
                {
                    var model = item.ToObject<Model.Form>(JsonSerializer.CreateDefault(new JsonSerializerSettings { Error = (sender, e) => e.ErrorContext.Handled = true }));
                    if (model.Id == Guid.Empty || model.Name.IsNullOrWhiteSpace())
                    {
                        return "导入的表单ID或名称为空";
                    }
                    if (dataContext.Find<Model.Form>(model.Id) == null)
                    {
                        dataContext.Add(model);
                    }
                    else
                    {
                        dataContext.Update(model);
                    }
                    ClearRunJObjectCache(model.Id);
                }
                dataContext.SaveChanges();
            }
            return "1";
        }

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
        /// 表单的数据表：(连接ID, 表名, 0主表/1从表, 主键, 标题字段)
        /// </summary>
        /// <param name="onlyMain">true只取主表</param>
        public List<(Guid, string, int, string, string)> GetFormTables(Guid formId, bool onlyMain)
        {
            var tables = new List<(Guid, string, int, string, string)>();
            var attribute = Get(formId)?.attribute.ToJObject() ?? new JObject();
            if (attribute.Value<string>("dbTable").IsNullOrWhiteSpace())
            {
                return tables;
            }
            var connId = attribute.Value<string>("dbConn").ToGuid();
            tables.Add((connId, attribute.Value<string>("dbTable"), 0, attribute.Value<string>("dbTablePrimaryKey"), attribute.Value<string>("dbTableTitle")));
            if (!onlyMain && attribute["subtable"] is JArray subtables)
            {
                foreach (var subtable in subtables)
                {
                    tables.Add((connId, subtable.Value<string>("subTable"), 1, subtable.Value<string>("subTablePrimaryKey"), string.Empty));
                }
            }
            return tables;
        }

        /// <summary>
        /// 删除表单主表的一条数据，成功返回"1"，否则返回错误信息
        /// </summary>
        /// <param name="instanceId">主键值</param>
        /// <param name="programRun">发起删除的应用程序</param>
        /// <param name="isLog">是否记录日志</param>
        public string DeleteFormData(Guid formId, string instanceId, Model.ProgramRun programRun, IStringLocalizer localizer, bool isLog)
        {
            var tables = GetFormTables(formId, true);
            if (tables.Count == 0 || tables[0].Item4.IsNullOrWhiteSpace())
            {
                return localizer == null ? "表单未设置数据表或主键" : localizer["NotSetTableName"].Value;
            }
            var (connId, table, _, primaryKey, _) = tables[0];
            try
            {
                using (var dataContext = new DbConnection().GetDataContext(connId))
                {
                    var count = dataContext.Execute("DELETE FROM `" + table + "` WHERE `" + primaryKey + "`={0}", instanceId);
                    dataContext.SaveChanges();
                    if (isLog)
                    {
                        Log.Add("删除了表单数据-" + table, "ID：" + instanceId + (programRun == null ? string.Empty : " 应用：" + programRun.Name), Log.Type.数据操作);
                    }
                    return count > 0 ? "1" : (localizer == null ? "没有要删除的数据" : localizer["NotDeleteData"].Value);
                }
            }
            catch (Exception ex)
            {
                Log.Add(ex, "删除表单数据出错-" + table);
                return ex.Message;
            }
        }
    }
}
