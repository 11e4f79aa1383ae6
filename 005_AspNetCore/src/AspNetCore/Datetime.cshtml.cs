/*
 * Renders the date-time control property panel of the form designer as static HTML with no script.
 * It offers the bound field, default value, width, an allowed date range with before-today,
 * after-today and current-month checkboxes, a time toggle and a display format.
 */
namespace AspNetCore
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    /// <summary>
    /// The SHA1 checksum ties this class to the Datetime.cshtml view it renders.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"ab2bfcc47585858cc194db709fd917b9c7613d0e", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Datetime.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Datetime : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
#line hidden
        #pragma warning disable 1998
        /// <summary>
        /// ExecuteAsync has no await, so warning 1998 is disabled around it. One BeginContext span
        /// of 2127 characters wraps the three WriteLiteral calls, whose texts join in the middle of
        /// tags and must keep their order.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 2127, true);
            // The min and max inputs carry the mycalendar class for the two ends of the range, and
            // each checkbox has the value 1.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
    <tr>
        <th style=""width:80px;"">绑定字段：</th>
        <td><select class=""myselect2"" id=""bindfiled"" style=""width:270px""></select></td>
    </tr>
    <tr>
        <th>默认值：</th>
        <td>
            <div style=""margin-bottom: 6px;""><select class=""myselect"" id=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('defaultvalue'), this.value);"" style=""width:290px""></select></div>
            <div><textarea class=""mytextarea"" id=""defaultvalue"" style=""width:98%; height:50px; margin-right:6px;""></textarea></div>
        </td>
    </tr>
    <tr>
        <th>宽度：</th>
        <td><input type=""text"" id=""width"" class=""mytext"" style=""width:270px"" /></td>
    </tr>
    <tr>
        <th>选择范围：</th>
        <td>
            <span>
                <input type=""text"" id=""min"" class=""mycalendar"" style=""width:100px;"" />
                &nbsp;至&nbsp;<input type=""text"" id=""max"" class=""mycalendar""");
            WriteLiteral(@" style=""width:100px;"" />
            </span>
            <span>
                <input type=""checkbox"" id=""daybefor"" value=""1"" style=""vertical-align:middle;"" /><label for=""daybefor"" style=""vertical-align:middle;"">今天以前</label>
            </span>
            <span>
                <input type=""checkbox"" id=""dayafter"" value=""1"" style=""vertical-align:middle;"" /><label for=""dayafter"" style=""vertical-align:middle;"">今天以后</label>
            </span>
            <span>
                <input type=""checkbox"" id=""currentmonth"" value=""1"" style=""vertical-align:middle;"" /><label for=""currentmonth"" style=""vertical-align:middle;"">当前月</label>
            </span>
        </td>
    </tr>
    <tr>
        <th>时间：</th>
        <td>
            <input type=""checkbox"" id=""istime"" value=""1"" style=""vertical-align:middle;"" /><label for=""istime"" style=""vertical-align:middle;"">允许选择时间</label>
        </td>
    </tr>
    <tr>
        <th>格式：</th>
        <td>
            <input type=""text"" id=""format"" class=""mytext""");
            // The format hint yyyy-MM-dd HH:mm shows the expected pattern: year-month-day, then a
            // 24-hour hour and the minute.
            WriteLiteral(" style=\"width:150px\" />  例：yyyy-MM-dd HH:mm\r\n        </td>\r\n    </tr>\r\n</table>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// These are assigned by the framework on page activation; the private setters stop page
        /// code from replacing them.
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
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
