using System;
using Newtonsoft.Json;
using LorbeRia.Mapper;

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
    }
}
