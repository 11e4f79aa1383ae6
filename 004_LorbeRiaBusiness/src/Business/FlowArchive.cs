/*
 * Stores flow archive records and pages through them for a list view. GetPagerData appends a
 * condition only for filters that are present or that parse. It still passes all five values by
 * position, so placeholders {0}–{4} mean the same thing whichever conditions were added.
 */
using System;
using System.Data;
using System.Text;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 流程归档
    /// </summary>
    public class FlowArchive
    {
        public int Add(Model.FlowArchive flowArchive)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(flowArchive);
                return dataContext.SaveChanges();
            }
        }

        public Model.FlowArchive Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.FlowArchive>(id);
            }
        }

        /// <summary>
        /// 分页查询，条件为空时不过滤
        /// </summary>
        public DataTable GetPagerData(out int total, int size, int number, string flowId, string stepName, string title, string date1, string date2, string order)
        {
            // WHERE 1=1 lets every optional filter be appended as " AND ..." without checking
            // whether it is the first condition.
            var sql = new StringBuilder("SELECT Id,FlowId,FlowName,StepId,StepName,TaskId,InstanceId,Title,UserId,UserName,WriteTime FROM RF_FlowArchive WHERE 1=1");
            if (flowId.IsGuid())
            {
                sql.Append(" AND FlowId={0}");
            }
            if (stepName.IsNotNullOrWhiteSpace())
            {
                // LOCATE(...)>0 is a substring test, so a filter of "App" matches a step named
                // "Approve".
                sql.Append(" AND LOCATE({1},StepName)>0");
            }
            if (title.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({2},Title)>0");
            }
            if (date1.IsDateTime(out var d1))
            {
                sql.Append(" AND WriteTime>={3}");
            }
            if (date2.IsDateTime(out var d2))
            {
                // The upper bound is exclusive, and the argument is d2 plus one day, so an end
                // date D with no time part takes in all of day D.
                sql.Append(" AND WriteTime<{4}");
            }
            using (var dataContext = new DataContext())
            {
                // A date that does not parse leaves d1 or d2 at default(DateTime). The value is
                // still passed, but no placeholder refers to it.
                return dataContext.GetPagerTable(out total, sql.ToString(), size, number, order, flowId, stepName, title, d1, d2.AddDays(1));
            }
        }
    }
}
