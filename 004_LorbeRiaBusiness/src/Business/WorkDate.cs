/*
 * Stores a work or non-work flag per day in RF_WorkDate and reads and rewrites it one calendar
 * year at a time.
 */
using System;
using System.Collections.Generic;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 工作日设置
    /// </summary>
    public class WorkDate
    {
        /// <summary>
        /// 一年的设置（按日期排序），未设置时为空列表
        /// </summary>
        public List<Model.WorkDate> GetYearList(int year)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.WorkDate>("SELECT WorkDay,IsWork FROM RF_WorkDate WHERE YEAR(WorkDay)={0} ORDER BY WorkDay", year);
            }
        }

        /// <summary>
        /// 已设置的最早年份，没有设置时为今年
        /// </summary>
        public int GetMinYear()
        {
            using (var dataContext = new DataContext())
            {
                var min = dataContext.ExecuteScalar("SELECT MIN(YEAR(WorkDay)) FROM RF_WorkDate");
                // An empty table makes MIN return NULL, which is caught as null or DBNull and
                // gives the current year. Otherwise the result is capped at the current year, so a
                // table holding only future years still reports this year.
                return min == null || min == DBNull.Value ? Utility.DateExtensions.Now.Year : Math.Min(Convert.ToInt32(min), Utility.DateExtensions.Now.Year);
            }
        }

        /// <summary>
        /// 保存一年的设置：先删除该年已有的设置，只保存该年的日期
        /// </summary>
        public int Add(Model.WorkDate[] workDates, int year)
        {
            using (var dataContext = new DataContext())
            {
                // The year's existing rows are deleted first, so days missing from the array lose
                // their setting.
                dataContext.Execute("DELETE FROM RF_WorkDate WHERE YEAR(WorkDay)={0}", year);
                foreach (var workDate in workDates)
                {
                    // Entries from other years are skipped, so the save stays inside the year just
                    // cleared; .Date drops any time of day.
                    if (workDate.WorkDay.Year == year)
                    {
                        dataContext.Execute("REPLACE INTO RF_WorkDate(WorkDay,IsWork) VALUES({0},{1})", workDate.WorkDay.Date, workDate.IsWork);
                    }
                }
                return dataContext.SaveChanges();
            }
        }
    }
}
