/*
 * Renders an editable work-day calendar for one year inside a single post form. The year comes
 * from ViewData, the model holds WorkDate records, and a 3-by-4 grid holds one Monday-to-Sunday
 * table per month. Each day cell starts from a weekend rule and is overridden by any matching
 * record with IsWork 1 (working) or IsWork 0 (holiday). Shading and a hidden "workdate" field
 * record the choice: grey cells carry an empty value, white cells carry their date. The inline
 * script lets the user toggle cells before posting the form to SaveWorkDate, and changing the year
 * submits the form to reload the calendar.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using LorbeRia.Business;
    using LorbeRia.Model;
    using LorbeRia.Utility;

    /// <summary>
    /// Ties this class to the Index.cshtml view path and records a SHA1 of that view's source.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a460c48c24f392ce99761fda05d0e07cb12a586c", @"/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_WorkDate_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<System.Collections.Generic.List<LorbeRia.Model.WorkDate>>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in order into the page output without awaiting anything, which is
        /// why warning 1998 is switched off around it.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The unboxing cast throws if ViewData has no "year" entry or holds a non-int, so the
            // action must supply an int.
            int year = (int)ViewData["year"];
            BeginContext(111, 37, true);
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    ");
            EndContext();
            BeginContext(149, 23, false);
Write(Html.AntiForgeryToken());
            EndContext();
            BeginContext(172, 521, true);
            // The toolbar stays fixed at the top: a "save settings" link that calls save1 and a
            // year select that submits the form on change.
            WriteLiteral("\r\n    <div class=\"toolbar\" style=\"margin-top:0; border-top:none 0; position:fixed; top:0; left:0; right:0; margin-left:auto; z-index:999; width:100%; margin-right:auto; height:26px;\">\r\n        <div>\r\n            <a href=\"javascript:void(0);\" onclick=\"save1(this);\">\r\n                <i class=\"fa fa-save\"></i><label>保存设置</label>\r\n            </a>\r\n            <span class=\"toolbarsplit\">&nbsp;</span>\r\n            年份：<select class=\"myselect\" id=\"DropDownList1\" onchange=\"document.forms[0].submit();\" name=\"DropDownList1\">");
            EndContext();
            BeginContext(694, 33, false);
                                                                                                                                                            // Written unescaped, so ViewData["yearOptions"] must
                                                                                                                                                            // already hold ready-made option markup.
                                                                                                                                                            Write(Html.Raw(ViewData["yearOptions"]));
            EndContext();
            BeginContext(727, 57, true);
            WriteLiteral("</select>\r\n            <a style=\"margin-left:6px;\">共有工作日 ");
            EndContext();
            BeginContext(785, 27, false);
                                                       // Counts only records flagged IsWork == 1, not
                                                       // weekdays in general, so days with no record are
                                                       // not included in the total.
                                                       Write(Model.Count(p => p.IsWork == 1));
            EndContext();
            BeginContext(812, 150, true);
            WriteLiteral(" 天</a>\r\n            <a style=\"margin-left:6px;\">说明：选中单元格背景为灰色表示是节假日</a>\r\n        </div>\r\n    </div>\r\n    <br />\r\n    <input type=\"hidden\" name=\"year1\"");
            EndContext();
            // Echoes the shown year into hidden field year1 so that a post tells the server which
            // year the cells belong to.
            BeginWriteAttribute("value", " value=\"", 962, "\"", 976, 1);
            WriteAttributeValue("", 970, year, 970, 6, false);
            EndWriteAttribute();
            BeginContext(977, 38, true);
            WriteLiteral(" />\r\n    <table style=\"width:100%;\">\r\n");
            EndContext();

            // month runs from 1 to 12 across the 3 rows of 4 cells and is bumped once per cell at
            // the end of each month table.
            var month = 1;
             for (var m = 0; m < 3; m++)
            {

            BeginContext(1142, 22, true);
            WriteLiteral("                <tr>\r\n");
            EndContext();

             for (var j = 0; j < 4; j++)
            {

            BeginContext(1237, 228, true);
            WriteLiteral("                        <td style=\"width:25%; text-align:center; vertical-align:top; padding:0 10px;\">\r\n                            <table border=\"1\" cellpadding=\"0\" cellspacing=\"1\" width=\"100%\" align=\"center\" bordercolor=\"#ccc\"");
            EndContext();
            BeginWriteAttribute("style", " style=\"", 1465, "\"", 1637, 9);
            WriteAttributeValue("", 1473, "border:1px", 1473, 10, true);
            WriteAttributeValue(" ", 1483, "solid", 1484, 6, true);
            WriteAttributeValue(" ", 1489, "#ccc;border-collapse:collapse;", 1490, 31, true);
            WriteAttributeValue(" ", 1520, "margin-top:30px;", 1521, 17, true);
            WriteAttributeValue(" ", 1537, "background:url(", 1538, 16, true);
            // Each month table uses its own background image, chosen by month number.
            WriteAttributeValue("", 1553, Url.Content("~/LorbeRiaResources/images/calendar/" + month + ".png"), 1553, 65, false);
            WriteAttributeValue("", 1618, ")", 1618, 1, true);
            WriteAttributeValue(" ", 1619, "no-repeat", 1620, 10, true);
            WriteAttributeValue(" ", 1629, "center;", 1630, 8, true);
            EndWriteAttribute();
            BeginContext(1638, 437, true);
            WriteLiteral(">\r\n                                <tr>\r\n                                    <td style=\"height:24px;\">一</td>\r\n                                    <td>二</td>\r\n                                    <td>三</td>\r\n                                    <td>四</td>\r\n                                    <td>五</td>\r\n                                    <td>六</td>\r\n                                    <td>日</td>\r\n                                </tr>\r\n");
            EndContext();

                            // Despite its name this is the first day of the month. It stays fixed
                            // for working out the starting column and the month length, while dt
                            // below is the cursor that moves one day per filled cell.
                            var dtlastday = (string.Concat(year, "-", month, "-1")).ToDateTime();

                            var dt = (string.Concat(year, "-", month, "-1")).ToDateTime();
                            // DayOfWeek formatted with "d" gives 0 for Sunday up to 6 for
                            // Saturday; moving Sunday to 7 makes the value match the Monday-first
                            // header columns 1 to 7.
                            var firstDay = dtlastday.DayOfWeek.ToString("d").ToInt(int.MinValue);
                            if (firstDay == 0)
                                firstDay = 7;
                            int monthDay2;
                            DateTime dt2;
                            // Month length is found by stepping to the first of next month and
                            // back one day, e.g. 1 Feb 2024 becomes 1 Mar 2024, then 29 Feb,
                            // giving 29.
                            var d1 = dtlastday.AddMonths(1); d1 = d1.AddDays(-1); monthDay2 = d1.Day;
                            // dt2 is the last date of the month; later rows use it to blank out
                            // the cells that run past the month end.
                            dt2 =
                                (string.Concat(year, "-", month, "-", monthDay2)).ToDateTime();
                            var monthDay = monthDay2;
                            // Number of week rows is the ceiling of (days + leading blanks) / 7,
                            // e.g. 31 days starting Wednesday gives (31 + 2) = 33, which is not a
                            // multiple of 7, so 33 / 7 + 1 = 5 rows; 28 days starting Monday gives
                            // exactly 4.
                            var dayRow = (monthDay + firstDay - 1) % 7 == 0 ? (monthDay + firstDay - 1) / 7 : (monthDay + firstDay - 1) / 7 + 1;
                            for (var k = 1; k <= dayRow; k++)
                            {

            BeginContext(2992, 59, true);
            WriteLiteral("                                <tr style=\"height:24px;\">\r\n");
            EndContext();

                                for (var l = 1; l <= 7; l++)
                                {
                                    var dayofweek = dt.DayOfWeek.ToString("d").ToInt(int.MinValue);
                                    if (dayofweek == 0)
                                        dayofweek = 7;
                                    // In the first row, columns before firstDay are leading
                                    // blanks; dt is not advanced for them.
                                    if (k == 1)
                                    {
                                        // Weekends inside the month start grey (holiday) with an
                                        // empty workdate value; other days start white with their
                                        // date as the value.
                                        var bg = (dt.Month == month && (dayofweek == 6 || dayofweek == 7) && l >= firstDay) ? "#e8e8e8" : "";
                                        var cell = "" == bg ? dt.ToString("yyyy-MM-dd") : "";
                                        // A record with IsWork == 1 marks the day as a working day
                                        // even if it falls on a weekend.
                                        if (Model.Count > 0 && Model.Exists(p => p.WorkDay == dt && p.IsWork == 1))
                                        {
                                            cell = dt.ToString("yyyy-MM-dd");
                                            bg = "";
                                        }
                                        else if (l >= firstDay && Model.Count > 0)
                                        {
                                            // A record with IsWork == 0 turns a weekday into a
                                            // grey holiday with an empty value.
                                            if (Model.Exists(p => p.WorkDay == dt && p.IsWork == 0))
                                            {
                                                cell = "";
                                                bg = "#e8e8e8";
                                            }
                                        }

            BeginContext(4583, 127, false);
            // Leading blank cells also get day 1's date in onclick, but they have no text, so
            // setwork ignores clicks on them.
            Write(Html.Raw("<td onclick='setwork(\"" + dt.ToString("yyyy-MM-dd") + "\", this);' style='background-color:" + bg + "'>"));
            EndContext();

                                        // Only cells from firstDay on show a day and fields and
                                        // advance dt, so the first filled column receives day 1.
                                        if (l >= firstDay)
                                        {

            BeginContext(4868, 30, false);
            Write(Html.Raw(dt.Day.ToString()));
            EndContext();
            BeginContext(4949, 68, false);
            Write(Html.Raw("<input type='hidden' value='" + cell + "' name='workdate'/>"));
            EndContext();
            BeginContext(5068, 94, false);
            Write(Html.Raw("<input type='hidden' value='" + dt.ToString("yyyy-MM-dd") + "' name='daydate'/>"));
            EndContext();

                                                 dt = dt.AddDays(1);
                                        }

            BeginContext(5331, 17, false);
            Write(Html.Raw("</td>"));
            EndContext();

                                    }
                                    else
                                    {
                                        // Later rows need no column check because every cell
                                        // either holds a day or lies past dt2.
                                        var bg = (dt.Month == month && (dayofweek == 6 || dayofweek == 7)) ? "#e8e8e8" : "";
                                        var cell = "" == bg ? dt.ToString("yyyy-MM-dd") : "";
                                        if (Model.Count > 0 && Model.Exists(p => p.WorkDay == dt && p.IsWork == 1))
                                        {
                                            cell = dt.ToString("yyyy-MM-dd");
                                            bg = "";
                                        }
                                        else if (dt <= dt2 && Model.Count > 0)
                                        {
                                            if (Model.Exists(p => p.WorkDay == dt && p.IsWork == 0))
                                            {
                                                cell = "";
                                                bg = "#e8e8e8";
                                            }
                                        }

            BeginContext(6511, 190, false);
            // Cells after dt2 get no day number, so setwork treats them as empty and does nothing.
            Write(Html.Raw("<td onclick='setwork(\"" + dt.ToString("yyyy-MM-dd") + "\", this);' style='background-color:" + bg + "'>"+string.Format("{0}", dt>dt2?"":dt.Day.ToString())+""));
            EndContext();

                                        // Only real days of the month carry a workdate field to
                                        // post.
                                        if (dt <= dt2) { 
            BeginContext(6866, 68, false);
            Write(Html.Raw("<input type='hidden' value='" + cell + "' name='workdate'/>"));
            EndContext();
                                                                                                        }

            BeginContext(7028, 94, false);
            Write(Html.Raw("<input type='hidden' value='" + dt.ToString("yyyy-MM-dd") + "' name='daydate'/>"));
            EndContext();
            BeginContext(7169, 17, false);
            Write(Html.Raw("</td>"));
            EndContext();

                                        // Every cell in these rows consumes one date, so dt keeps
                                        // stepping past dt2 through the trailing cells.
                                        dt = dt.AddDays(1);
                                    }
                                }

            BeginContext(7341, 39, true);
            WriteLiteral("                                </tr>\r\n");
            EndContext();

                            }

            BeginContext(7454, 2, true);
            WriteLiteral("\r\n");
            EndContext();

                            // Pads every month to 6 week rows so the twelve tables line up; dayRow
                            // is at most 6 (31 days starting Saturday gives 36 / 7 rounded up), so
                            // the count never goes negative.
                            for (var i = 0; i < 6 - dayRow; i++)
                            {

            BeginContext(7596, 113, false);
            Write(Html.Raw("<tr style=\"height:24px;\"><td>&nbsp;</td><td></td><td></td><td></td><td></td><td></td><td></td></tr>"));
            EndContext();

                            }

            BeginContext(7746, 73, true);
            WriteLiteral("\r\n                            </table>\r\n\r\n                        </td>\r\n");
            EndContext();

                            month++;
            }

            BeginContext(7876, 23, true);
            WriteLiteral("                </tr>\r\n");
            EndContext();

            }

            BeginContext(7925, 969, true);
            // setwork flips a cell between working (value set to its date, no background) and
            // holiday (empty value, grey). save1 validates and serializes the form, disables the
            // link, and posts the form to SaveWorkDate.
            WriteLiteral(@"    </table>
    <br />
    <script type=""text/javascript"">
        $(function () {
        });
        function setwork(d, td) {
            if ($(td).text().length === 0) {
                return;
            }
            var $hid = $(""input[type='hidden'][name='workdate']"", $(td));
            if ($hid.size() > 0) {
                if ($hid.val() && $hid.val().length > 0) {
                    $hid.val("""");
                    $(td).css(""background-color"", ""#e8e8e8"");
                }
                else {
                    $hid.val(d);
                    $(td).css(""background-color"", """");
                }
            }
        }
        function save1(a) {
           var f = document.forms[0];
            if(new RoadUI.Validate().validateForm(f)){
                var o = RoadUI.Core.serializeForm($(f));
                var click = RoadUI.Core.disableda(a);
                $.ajax({
                    url:""SaveWorkDate");
            EndContext();
            BeginContext(8896, 33, false);
            // The current query string is appended to the SaveWorkDate URL and JavaScript-encoded
            // because it lands inside a script string literal.
            Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["queryString"]))));
            EndContext();
            BeginContext(8930, 306, true);
            // After a reply that passes the login check, the message is shown and the page reloads
            // to display the saved state.
            WriteLiteral("\", data:o, type:\"post\",success:function (text) {\r\n                    if(RoadUI.Core.checkLogin(text, false)) {\r\n                        alert(text);\r\n                        window.location = window.location;\r\n                    }\r\n                }});\r\n            }\r\n        }\r\n    </script>\r\n</form>\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// These injected helpers are assigned by the Razor view activator before ExecuteAsync
        /// runs; this page uses Url for the month images and Html for the token and raw output.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<System.Collections.Generic.List<LorbeRia.Model.WorkDate>> Html { get; private set; }
    }
}
#pragma warning restore 1591
