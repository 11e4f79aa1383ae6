using System;
using System.Collections.Generic;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 工作日设置
    /// </summary>
    public class WorkDate
    {
        /// <summary>
        /// 设置过的最早年份，没有设置或晚于今年时为今年
        /// </summary>
        public int GetMinYear()
        {
            using (var dataContext = new DataContext())
            {
                var min = dataContext.ExecuteScalar("SELECT MIN(WorkDay) FROM RF_WorkDate");
                return min is DateTime date ? Math.Min(date.Year, DateExtensions.Now.Year) : DateExtensions.Now.Year;
            }
        }

        /// <summary>
        /// 该年设置的日期
        /// </summary>
        public List<Model.WorkDate> GetYearList(int year)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.WorkDate>("SELECT * FROM RF_WorkDate WHERE YEAR(WorkDay)={0} ORDER BY WorkDay", year);
            }
        }

        /// <summary>
        /// 替换该年的设置
        /// </summary>
        public int Add(Model.WorkDate[] workDates, int year)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Execute("DELETE FROM RF_WorkDate WHERE YEAR(WorkDay)={0}", year);
                foreach (var workDate in workDates)
                {
                    dataContext.Execute("INSERT INTO RF_WorkDate(WorkDay,IsWork) VALUES({0},{1})", workDate.WorkDay.Date, workDate.IsWork);
                }
                dataContext.SaveChanges();
            }
            return workDates.Length;
        }
    }
}
