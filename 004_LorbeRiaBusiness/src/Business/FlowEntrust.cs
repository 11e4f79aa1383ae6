/*
 * Handles delegation records in RF_FlowEntrust: CRUD, a paged list filtered by delegator and
 * WriteTime range, and a count of a user's delegations whose EndTime has not passed. FlowTask
 * reads the same table when it routes a new task to a delegate, so the StartTime, EndTime, FlowId
 * and ToUserId columns written here decide where tasks go.
 */
using System;
using System.Data;
using System.Text;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 流程委托
    /// </summary>
    public class FlowEntrust
    {
        public Model.FlowEntrust Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.FlowEntrust>(id);
            }
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="userId">委托人（为空时查询所有）</param>
        /// <param name="date1">委托时间起</param>
        /// <param name="date2">委托时间止（含当天）</param>
        public DataTable GetPagerList(out int count, int size, int number, string userId, string date1, string date2, string order)
        {
            var sql = new StringBuilder("SELECT * FROM RF_FlowEntrust WHERE 1=1");
            // An empty or non-Guid userId adds no condition, so the list then covers every
            // delegator.
            if (userId.IsGuid())
            {
                sql.Append(" AND UserId={0}");
            }
            if (date1.IsDateTime(out var startDate))
            {
                sql.Append(" AND WriteTime>={1}");
            }
            if (date2.IsDateTime(out var endDate))
            {
                sql.Append(" AND WriteTime<{2}");
            }
            using (var dataContext = new DataContext())
            {
                // Both dates are cut to midnight, and the end date gets one extra day with a
                // strict "<". Example: date1 and date2 both on day D cover D 00:00 up to, but not
                // including, D+1 00:00. A date that does not parse is passed as a default value,
                // but no placeholder refers to it.
                return dataContext.GetPagerTable(out count, sql.ToString(), size, number, order, userId, startDate.Date, endDate.Date.AddDays(1));
            }
        }

        public int Add(Model.FlowEntrust flowEntrust)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(flowEntrust);
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.FlowEntrust flowEntrust)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(flowEntrust);
                return dataContext.SaveChanges();
            }
        }

        public int Delete(Model.FlowEntrust[] flowEntrusts)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.RemoveRange(flowEntrusts);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 人员未结束的委托数
        /// </summary>
        public int GetNoEndEntrustCount(Guid userId)
        {
            using (var dataContext = new DataContext())
            {
                // A delegation counts as not ended while EndTime is at or after now. StartTime is
                // not checked, so delegations that start in the future are counted too.
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_FlowEntrust WHERE UserId={0} AND EndTime>={1}", userId, DateExtensions.Now));
            }
        }
    }
}
