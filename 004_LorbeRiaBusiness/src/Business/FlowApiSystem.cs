using System.Linq;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 流程接口系统
    /// </summary>
    public class FlowApiSystem
    {
        /// <summary>
        /// 按系统标识查询
        /// </summary>
        public Model.FlowApiSystem Get(string systemCode)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.FlowApiSystem>("SELECT * FROM RF_FlowApiSystem WHERE SystemCode={0}", systemCode).FirstOrDefault();
            }
        }
    }
}
