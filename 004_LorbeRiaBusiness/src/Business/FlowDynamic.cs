using System;
using System.Linq;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 动态步骤流程
    /// </summary>
    public class FlowDynamic
    {
        /// <summary>
        /// 按加签关系ID和实例组ID查询
        /// </summary>
        public Model.FlowDynamic Get(Guid stepId, Guid groupId)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.FlowDynamic>("SELECT * FROM RF_FlowDynamic WHERE StepId={0} AND GroupId={1}", stepId, groupId).FirstOrDefault();
            }
        }
    }
}
