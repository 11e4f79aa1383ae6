using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using LorbeRia.Mapper;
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
        /// 设计JSON中该成员项（manager/instanceManager）包含该人员的流程
        /// </summary>
        public List<Model.Flow> GetListByMember(Guid userId, string memberName)
        {
            using (var dataContext = new DataContext())
            {
                var organize = new Organize();
                return dataContext.Query<Model.Flow>("SELECT * FROM RF_Flow").FindAll(p =>
                    organize.GetAllUsers(p.DesignerJSON.ToJObject().Value<string>(memberName)).Exists(u => u.Id == userId));
            }
        }

        /// <summary>
        /// 人员管理的流程数
        /// </summary>
        public int GetManageCount(Guid userId)
        {
            return GetListByMember(userId, "manager").Count;
        }

        /// <summary>
        /// 人员管理实例的流程数
        /// </summary>
        public int GetInstanceManageCount(Guid userId)
        {
            return GetListByMember(userId, "instanceManager").Count;
        }
    }
}
