/*
 * Renders a post form that lays out the year in ViewData["year"] as twelve month tables, three
 * rows of four, and marks each day as a working day or a holiday. Each day cell holds two hidden
 * inputs: daydate carries its date, and workdate holds the date for a working day or is empty for
 * a holiday. Clicking a day runs setwork, which flips that input and the gray background. The save
 * link runs save1, which posts the whole form to SaveWorkDate. Changing the year select instead
 * submits the form, reloading the page for that year.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using LorbeRia.Utility;
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"189698ad6dd3221a1d2bd352c1326038da50d79a", @"/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_WorkDate_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<System.Collections.Generic.List<LorbeRia.Model.WorkDate>>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom in one pass. The month counter and the date cursor date1
        /// are the only state carried from cell to cell, so the loops must run in this order.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The cast throws if the year entry is missing or is not a boxed int. The value seeds
            // the first date of every month and the hidden year1 field.
            int year1 = (int)ViewData["year"];
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    <div class=\"toolbar\" style=\"margin-top:0; border-top:none 0; position:fixed; top:0; left:0; right:0; margin-left:auto; z-index:999; width:100%; margin-right:auto;\">\r\n        <div>\r\n            <a href=\"javascript:void(0);\" onclick=\"save1(this);\">\r\n                <i class=\"fa fa-save\"></i><label>保存设置</label>\r\n            </a>\r\n            <span class=\"toolbarsplit\">&nbsp;</span>\r\n            年份：<select class=\"myselect\" id=\"DropDownList1\" onchange=\"document.forms[0].submit();\" name=\"DropDownList1\">");
            // Written unencoded, so the entry must already be option markup for the year select.
            Write(Html.Raw(ViewData["yearOptions"]));
            WriteLiteral("</select>\r\n            <span style=\"margin-left:6px;\">共有工作日 ");
            // Counts only records whose IsWork is 1. The total reflects saved settings, not
            // unsaved clicks or days that have no record.
            Write(Model.Count(p => p.IsWork == 1));
            WriteLiteral(" 天</span>\r\n            <span style=\"margin-left:6px;\">说明：选中单元格背景为灰色表示是节假日</span>\r\n        </div>\r\n    </div>\r\n    <br />\r\n    <input type=\"hidden\" name=\"year1\"");
            BeginWriteAttribute("value", " value=\"", 931, "\"", 945, 1);
#line 13 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
// The shown year is posted both by the year change submit and in the data that save1 serializes.
WriteAttributeValue("", 939, year1, 939, 6, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n    <table style=\"width:100%;\">\r\n");
#line 15 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
         // month runs from 1 to 12 across the 3 by 4 grid and is advanced once per cell, at the
         // end of the inner loop.
         int month = 1;
         for (var i = 0; i < 3; i++)
        {

#line default
#line hidden
            WriteLiteral("                <tr>\r\n");
#line 18 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                 for (var k = 0; k < 4; k++)
                {

#line default
#line hidden
            WriteLiteral("                        <td style=\"width:25%; text-align:center; vertical-align:top; padding:0 10px;\">\r\n                            <table border=\"1\" cellpadding=\"0\" cellspacing=\"1\" width=\"100%\" align=\"center\" bordercolor=\"#ccc\"");
            BeginWriteAttribute("style", " style=\"", 1434, "\"", 1606, 9);
            WriteAttributeValue("", 1442, "border:1px", 1442, 10, true);
            WriteAttributeValue(" ", 1452, "solid", 1453, 6, true);
            WriteAttributeValue(" ", 1458, "#ccc;border-collapse:collapse;", 1459, 31, true);
            WriteAttributeValue(" ", 1489, "margin-top:30px;", 1490, 17, true);
            WriteAttributeValue(" ", 1506, "background:url(", 1507, 16, true);
#line 22 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
WriteAttributeValue("", 1522, Url.Content("~/LorbeRiaResources/images/calendar/"+month+".png"), 1522, 65, false);

#line default
#line hidden
            WriteAttributeValue("", 1587, ")", 1587, 1, true);
            WriteAttributeValue(" ", 1588, "no-repeat", 1589, 10, true);
            WriteAttributeValue(" ", 1598, "center;", 1599, 8, true);
            EndWriteAttribute();
            WriteLiteral(@">
                                <tr>
                                    <td style=""height:28px;"">一</td>
                                    <td>二</td>
                                    <td>三</td>
                                    <td>四</td>
                                    <td>五</td>
                                    <td>六</td>
                                    <td>日</td>
                                </tr>
");
#line 36 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                // date stays on the first of the month for the layout math. date1
                                // starts there too, but moves forward one day per filled cell.
                                DateTime date = (year1 + "-" + month + "-1").ToDateTime();
                                DateTime date1 = (year1 + "-" + month + "-1").ToDateTime();
                                // DayOfWeek formatted with d gives 0 for Sunday up to 6 for
                                // Saturday. Mapping 0 to 7 makes s1 the Monday-first column of the
                                // 1st, which matches the header order.
                                int s1 = date.DayOfWeek.ToString("d").ToInt();
                                if (s1 == 0)
                                {
                                    s1 = 7;
                                }
                                // s is the number of days in the month, taken as the day of the
                                // date just before the next month's first. d2 is that last date.
                                int s = date.AddMonths(1).AddDays(-1).Day;
                                DateTime d2 = (year1 + "-" + month + "-" + s).ToDateTime();
                                // s2 is the number of week rows, the ceiling of (s + s1 - 1) / 7.
                                // A 31 day month starting on Wednesday gives 33, which is 4 full
                                // weeks plus one more, so 5 rows. A 28 day February starting on
                                // Monday gives exactly 28, so 4 rows.
                                int s2 = ((s + s1 - 1) % 7) == 0 ? (s + s1 - 1) / 7 : ((s + s1 - 1) / 7) + 1;
                                for (int m = 1; m <= s2; m++)
                                {

#line default
#line hidden
            WriteLiteral("                                <tr style=\"height:28px;\">\r\n");
#line 48 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                     // Column t runs from Monday to Sunday, and s3 is the weekday
                                     // of date1 on the same 1 to 7 scale.
                                     for (int t = 1; t <= 7; t++)
                                    {
                                        int s3 = date1.DayOfWeek.ToString("d").ToInt();
                                        if (s3 == 0)
                                        {
                                            s3 = 7;
                                        }
                                        // The first week row leaves the columns before s1 empty
                                        // and does not advance date1 there, so the 1st lands under
                                        // its own weekday.
                                        if (m == 1)
                                        {
                                            // By default a weekend day of this month is a holiday:
                                            // gray, with an empty workdate. Other days are working
                                            // days whose workdate holds the date. The t >= s1 test
                                            // keeps a 1st that falls on a weekend from graying the
                                            // empty cells before it.
                                            string bgcolor0 = date1.Month == month && ((s3 == 6 || s3 == 7) && t >= s1) ? "#e8e8e8" : "";
                                            string workdate = "" == bgcolor0 ? date1.ToString("yyyy-MM-dd") : "";
                                            if (Model.Count > 0)
                                            {
                                                // A saved record overrides the default: IsWork 1
                                                // forces a working day and IsWork 0 forces a
                                                // holiday. Days without a record keep the weekend
                                                // rule, and that rule is the whole result when the
                                                // model is empty.
                                                if (Model.Exists(p => p.WorkDay == date1 && p.IsWork == 1))
                                                {
                                                    workdate = date1.ToString("yyyy-MM-dd");
                                                    bgcolor0 = "";
                                                }
                                                else
                                                {
                                                    if(t >= s1 && Model.Count > 0)
                                                    {
                                                        if (Model.Exists(p => p.WorkDay == date1 && p.IsWork == 0))
                                                        {
                                                            workdate = "";
                                                            bgcolor0 = "#e8e8e8";
                                                        }
                                                    }
                                                }
                                            }
#line default
#line hidden

#line 88 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                             // Every cell gets the setwork handler, but the script
                                             // ignores cells with no text, so the empty leading
                                             // cells cannot be toggled.
                                             Write(Html.Raw("<td onclick='setwork(\"" + date1.ToString("yyyy-MM-dd") + "\", this);' style='height:28px;background-color:" + bgcolor0 + "'>"));

#line default
#line hidden
#line 89 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                             // Only real days get the day number, the two hidden
                                             // inputs and a step of date1. The script looks for
                                             // the workdate input inside the clicked cell.
                                             if (t >= s1)
                                            {
                                                
#line default
#line hidden
#line 91 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                           Write(Html.Raw((date1).Day.ToString()));

#line default
#line hidden
#line 92 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                           Write(Html.Raw("<input type='hidden' value='" + workdate + "' name='workdate'/>"));

#line default
#line hidden
#line 93 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                           Write(Html.Raw("<input type='hidden' value='" + date1.ToString("yyyy-MM-dd") + "' name='daydate'/>"));

#line default
#line hidden
#line 94 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                           date1 = date1.AddDays(1);
                                            }

#line default
#line hidden
#line 95 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                             Write(Html.Raw("</td>"));

#line default
#line hidden
#line 96 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"

                                        }
                                        else
                                        {
                                            // From the second row on, every column advances date1,
                                            // including cells past the end of the month. The Month
                                            // test keeps those cells from defaulting to gray.
                                            string bgcolor0 =  date1.Month == month && (s3 == 6 || s3 == 7) ? "#e8e8e8" : "";
                                            string workdate = "" == bgcolor0 ? date1.ToString("yyyy-MM-dd") : "";
                                            if (Model.Count > 0)
                                            {
                                                if (Model.Exists(p => p.WorkDay == date1 && p.IsWork == 1))
                                                {
                                                    workdate = date1.ToString("yyyy-MM-dd");
                                                    bgcolor0 = "";
                                                }
                                                else
                                                {
                                                    // Saved holidays apply only up to d2, so cells past
                                                    // the end of the month are never gray.
                                                    if(date1 <= d2 && Model.Count > 0)
                                                    {
                                                        if (Model.Exists(p => p.WorkDay == date1 && p.IsWork == 0))
                                                        {
                                                            workdate = "";
                                                            bgcolor0 = "#e8e8e8";
                                                        }
                                                    }
                                                }
                                            }
#line default
#line hidden

#line 126 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                             // Past d2 the cell shows no number, which also makes
                                             // the script ignore clicks on it.
                                             Write(Html.Raw(string.Format("<td onclick='setwork(\"" + date1.ToString("yyyy-MM-dd") + "\", this);' style='height:28px;background-color:" + bgcolor0 + "'>{0}", date1 > d2 ? "" : (date1).Day.ToString())));

#line default
#line hidden
#line 127 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                            // Cells past the end of the month get no workdate
                                            // input, though the daydate input below is still
                                            // written with that cell's date.
                                            if (date1 <= d2) {
#line default
#line hidden
#line 127 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                                        
                                                    Write(Html.Raw("<input type='hidden' value='" + workdate + "' name='workdate'/>"));
                                                                    
                                                }

#line default
#line hidden
#line 129 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                            Write(Html.Raw("<input type='hidden' value='" + date1.ToString("yyyy-MM-dd") + "' name='daydate'/>"));

#line default
#line hidden
#line 131 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                             Write(Html.Raw("</td>"));

#line default
#line hidden
#line 132 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                           // The cursor advances for every cell of the later rows,
                                           // so after the last row date1 lies past d2.
                                           date1 = date1.AddDays(1);

                                        }
                                    }

#line default
#line hidden
            WriteLiteral("                                </tr>\r\n");
#line 136 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                                }

#line default
#line hidden
            WriteLiteral("\r\n");
#line 139 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                             // Pads each month to 6 week rows with empty rows, so all twelve
                             // tables line up in height. A month with 4 week rows gets 2 padding
                             // rows.
                             for(var t=0;t<(6-s2);t++)
                            {

#line default
#line hidden
#line 141 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                           Write(Html.Raw("<tr style=\"height:28px;\"><td>&nbsp;</td><td></td><td></td><td></td><td></td><td></td><td></td></tr>"));

#line default
#line hidden
#line 261 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                            }

#line default
#line hidden
            WriteLiteral("\r\n                            </table>\r\n\r\n                        </td>\r\n");
#line 265 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
                        month++;
                }

#line default
#line hidden
            WriteLiteral("                </tr>\r\n");
#line 267 "/Areas/LorbeRiaCore/Views/WorkDate/Index.cshtml"
         }

#line default
#line hidden
            // setwork toggles a day. A filled workdate input is cleared and the cell grayed as a
            // holiday; an empty one gets the date back and loses the gray. save1 validates,
            // serializes and disables the link before posting. It then alerts the server's reply
            // and reloads the page, unless checkLogin rejects the reply.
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
            // The query string is appended straight after SaveWorkDate. It is JavaScript-encoded
            // so that quotes or backslashes in it cannot end the url string literal early.
            Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["queryString"]))));
            WriteLiteral("\", data:o, type:\"post\",success:function (text) {\r\n                    if(RoadUI.Core.checkLogin(text, false)) {\r\n                        alert(text);\r\n                        window.location = window.location;\r\n                    }\r\n                }});\r\n            }\r\n        }\r\n    </script>\r\n</form>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These helpers are filled in by the view engine before ExecuteAsync runs. The body uses
        /// Url for the month images and Html for every raw write.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<List<LorbeRia.Model.WorkDate>> Html { get; private set; }
    }
}
#pragma warning restore 1591
