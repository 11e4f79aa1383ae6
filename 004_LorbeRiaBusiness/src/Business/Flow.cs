using System;
using Newtonsoft.Json;
using LorbeRia.Mapper;
using System.Data;
using System.Linq;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 流程
    /// </summary>
    public class Flow
    {
        public Model.Flow Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.Flow>(id);
            }
        }

        /// <summary>
        /// 已发布流程的运行时模型，未发布时为null
        /// </summary>
        public Model.FlowRun GetFlowRunModel(Guid flowId)
        {
            var runJSON = Get(flowId)?.RunJSON;
            return string.IsNullOrWhiteSpace(runJSON) ? null : JsonConvert.DeserializeObject<Model.FlowRun>(runJSON);
        }

        /// <summary>
        /// 导出流程（多个ID以逗号分隔）为JSON数组，每项为流程的全部字段
        /// </summary>
        public string GetExportFlowString(string ids)
        {
            var idList = (ids ?? string.Empty).Split(',').Where(p => p.IsGuid()).ToList();
            using (var dataContext = new DataContext())
            {
                return JsonConvert.SerializeObject(idList.Count == 0 ? new DataTable() : dataContext.GetDataTable("SELECT * FROM RF_Flow WHERE Id IN(" + idList.JoinSqlIn() + ")"));
            }
        }
    }
}
