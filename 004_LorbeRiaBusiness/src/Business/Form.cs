using System;
using System.Collections.Generic;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;
using LorbeRia.Utility;
using System.Data;
using System.Linq;
using Newtonsoft.Json;

namespace LorbeRia.Business
{
    /// <summary>
    /// 表单
    /// </summary>
    public class Form
    {
        public Model.Form Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.Form>(id);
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

        /// <summary>
        /// 导出表单（多个ID以逗号分隔）为JSON数组，每项为表单的全部字段
        /// </summary>
        public string GetExportFormString(string ids)
        {
            var idList = (ids ?? string.Empty).Split(',').Where(p => p.IsGuid()).ToList();
            using (var dataContext = new DataContext())
            {
                return JsonConvert.SerializeObject(idList.Count == 0 ? new DataTable() : dataContext.GetDataTable("SELECT * FROM RF_Form WHERE Id IN(" + idList.JoinSqlIn() + ")"));
            }
        }
    }
}
