/*
 * Shows one year of days so they can be marked as working days or holidays, and saves the marks
 * posted back. Index takes the year from the posted DropDownList1 field, defaulting to the current
 * year. It builds the year dropdown and hands that year's day list to the view. SaveWorkDate pairs
 * every posted date with whether it was also posted as a working date, then passes the result for
 * that year to Business.WorkDate.Add and logs it.
 */
using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 工作日设置页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class WorkDateController : Controller
    {
        /// <summary>
        /// 一年的日历：年份取下拉框DropDownList1，默认今年
        /// </summary>
        [ApiValidate(Url = "/system/organize/setworkdate")]
        public IActionResult Index()
        {
            var bll = new Business.WorkDate();
            var year = Request.Forms("DropDownList1").ToInt(DateExtensions.Now.Year);
            // Years run from the earlier of the oldest stored year and the chosen year through
            // next year. For example, a minimum of 2020, a chosen 2023 and a current year of 2024
            // give start 2020 and count 2024+2-2020=6, which is 2020 to 2025.
            var options = Enumerable.Range(Math.Min(bll.GetMinYear(), year), DateExtensions.Now.Year + 2 - Math.Min(bll.GetMinYear(), year));
            ViewData["year"] = year;
            ViewData["yearOptions"] = string.Concat(options.Select(p => "<option value=\"" + p + "\"" + (p == year ? " selected=\"selected\"" : "") + ">" + p + "</option>"));
            ViewData["queryString"] = Request.QueryString.Value;
            return View(bll.GetYearList(year));
        }

        /// <summary>
        /// 保存：daydate为页面上的所有日期，workdate为工作日（空为节假日）
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ApiValidate(Url = "/system/organize/setworkdate")]
        public string SaveWorkDate()
        {
            // A missing or unparseable year1 gives 0 and returns the error text before anything is
            // saved.
            var year = Request.Forms("year1").ToInt(0);
            if (year == 0)
            {
                return "年份错误!";
            }
            // Values may arrive as repeated fields or as comma-joined lists; both are flattened,
            // blanks are dropped, and the rest are kept in a set for lookup.
            var workDays = Request.Form["workdate"].SelectMany(p => p.Split(',')).Where(p => p.IsNotNullOrWhiteSpace()).ToHashSet();
            // Each distinct date is a working day (1) if the same text appears in workdate, and a
            // holiday (0) otherwise; matching is by the exact posted text. Unparseable dates and
            // dates outside the posted year are discarded.
            var days = Request.Form["daydate"].SelectMany(p => p.Split(',')).Distinct()
                .Select(p => p.IsDateTime(out DateTime d) ? new Model.WorkDate { WorkDay = d, IsWork = workDays.Contains(p) ? 1 : 0 } : null)
                .Where(p => p != null && p.WorkDay.Year == year).ToArray();
            new Business.WorkDate().Add(days, year);
            Business.Log.Add("设置了工作日", days.Serialize(), Business.Log.Type.系统日志);
            return "保存成功!";
        }
    }
}
