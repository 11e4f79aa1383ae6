using System;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 流程委托
    /// </summary>
    public class FlowEntrust
    {
        /// <summary>
        /// 人员未结束的委托数
        /// </summary>
        public int GetNoEndEntrustCount(Guid userId)
        {
            using (var dataContext = new DataContext())
            {
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_FlowEntrust WHERE UserId={0} AND EndTime>={1}", userId, DateExtensions.Now));
            }
        }
    }
}
