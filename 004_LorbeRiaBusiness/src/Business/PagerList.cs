/*
 * Wraps a caller's SQL for paging, appending optional text and date range conditions at fixed
 * placeholder positions. The argument array always has the slots {0} to {3}, so the caller's extra
 * arguments start at {4}.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 带文字和日期范围条件的分页查询
    /// </summary>
    internal static class PagerList
    {
        /// <summary>
        /// sql中{0}为arg0；文字不为空时加textColumn包含文字（{1}），日期有效时加dateColumn在日期范围内（{2}、{3}），more依次为{4}...
        /// </summary>
        public static DataTable Get(out int count, string sql, int size, int number, string order, object arg0, string textColumn, string text, string dateColumn, string date1, string date2, params object[] more)
        {
            // The caller's sql must already end in a WHERE clause so that the AND conditions can
            // follow.
            var where = new StringBuilder(sql);
            if (text.IsNotNullOrWhiteSpace())
            {
                where.Append(" AND LOCATE({1}," + textColumn + ")>0");
            }
            // When parsing fails, d1 keeps its default value, which stays in the argument array
            // but no placeholder uses it.
            if (date1.IsDateTime(out DateTime d1))
            {
                where.Append(" AND " + dateColumn + ">={2}");
            }
            if (date2.IsDateTime(out DateTime d2))
            {
                where.Append(" AND " + dateColumn + "<{3}");
            }
            using (var dataContext = new DataContext())
            {
                // The end bound is exclusive midnight after date2, so a date2 on any given day
                // includes that whole day. Text is trimmed before matching.
                return dataContext.GetPagerTable(out count, where.ToString(), size, number, order, new[] { arg0, text?.Trim(), d1, d2.Date.AddDays(1) }.Concat(more).ToArray());
            }
        }
    }
}
