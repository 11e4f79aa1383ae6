/*
 * Renders the sent-mail page: a search bar, an empty grid table, a pager container and a script
 * that drives them. The script sets jqGrid to POST to QueryOutBox with the query string from
 * ViewData appended, then sorts by sending time, newest first. curPageSize and curPageNumber start
 * undefined and are only set after the grid's first load, from its userData. detail and del then
 * reuse those values, so the viewer tab and the delete request keep the current page. Values from
 * ViewData are written into script strings, and the query string is JavaScript-encoded through
 * JsStringContent.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"88904e3331d114dcb59f3130cd734e59f90a6699", @"/Areas/LorbeRiaCore/Views/Mail/OutBox.cshtml")]
    public class Areas_LorbeRiaCore_Views_Mail_OutBox : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in order, interleaving fixed markup with ViewData values; it never
        /// awaits, which is why warning 1998 is disabled around it.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<form method=\"post\" id=\"form1\">\r\n    <div class=\"querybar\">\r\n        <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\">\r\n            <tr>\r\n                <td>\r\n                    主题：<input type=\"text\" class=\"mytext\" id=\"Subject\" name=\"Subject\"");
            // The value attribute gets zero parts, so the Subject box always renders as value=""
            // and starts empty.
            BeginWriteAttribute("value", " value=\"", 258, "\"", 266, 0);
            EndWriteAttribute();
            // The search button calls query() with no arguments, so pagesize and pagenumber are
            // sent undefined; the delete button returns false so the form is not submitted.
            WriteLiteral(" style=\"width:260px\" />\r\n                    发件时间：<input type=\"text\" class=\"mycalendar\" style=\"width:90px;\" id=\"Date1\" name=\"Date1\" /> 至 <input type=\"text\" style=\"width:90px;\" class=\"mycalendar\" id=\"Date2\" name=\"Date2\" />\r\n                    <input type=\"button\" name=\"Search\" onclick=\"query();\" value=\"&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;\" class=\"mybutton\" />\r\n                    <input type=\"button\" onclick=\"del(this); return false;\" value=\"&nbsp;&nbsp;删&nbsp;除&nbsp;&nbsp;\" class=\"mybutton\" />\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <input type=\"hidden\" name=\"checkbox_app\" id=\"checkbox_app\"");
            BeginWriteAttribute("value", " value=\"", 898, "\"", 906, 0);
            EndWriteAttribute();
            WriteLiteral(" />\r\n    <table id=\"listtable\"></table>\r\n    <div class=\"buttondiv\"></div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var appid = \'");
#nullable restore
#line 25 "/Areas/LorbeRiaCore/Views/Mail/OutBox.cshtml"
            // The value goes through Write, which HTML-encodes it, into a single-quoted script
            // string that the grid sends as appid.
            Write(ViewData["appId"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    var iframeid = \'");
#nullable restore
#line 26 "/Areas/LorbeRiaCore/Views/Mail/OutBox.cshtml"
               // iframeid is later passed as refreshtabid when a mail is opened.
               Write(ViewData["tabId"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"';
    var dialog = new RoadUI.Window();
    var curPageSize;
    var curPageNumber;
    $(function ()
    {
        $(""#listtable"").jqGrid({
            url: ""QueryOutBox?");
#nullable restore
#line 31 "/Areas/LorbeRiaCore/Views/Mail/OutBox.cshtml"
            // JsStringContent escapes the query string for a JavaScript literal, and Html.Raw
            // stops a second HTML encoding before it follows "QueryOutBox?".
            Write(Html.Raw(JsStringContent(ViewData["query"])));

#line default
#line hidden
#nullable disable
            // loadComplete expects userData with total, pagesize and pagenumber, and builds a
            // pager that calls query(size, number). multiselect adds the row checkboxes that del
            // reads.
            WriteLiteral(@""",
            postData: { ""appid"": appid },
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['主题', '发件时间'],
            colModel: [
                { name: 'Subject', index: 'Subject', width: 300 },
                { name: 'SendDateTime', index: 'SendDateTime', align: ""left"", width: 80 }
                
            ],
            sortname: ""SendDateTime"",
            sortorder: ""desc"",
            height: '100%',
            multiselect: true,
            loadComplete: function ()
            {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                curPageSize = records.pagesize;
                curPageNumber = records.pagenumber;
                $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
                gridObj.setGridWidth($(window).width());
            }
        });
    });
    $(window).resize(function ()
    {
        $(""#listtable"").setGridWidth($(window).width());
    });
    function query(size, number)
    {
        var data = {
            Subject: $(""#Subject"").val(), SendUser: $(""#SendUser"").val(), Date1: $(""#Date1"").val(), Date2: $(""#Date2"").val(),
            pagesize: size, pagenumber: number
        };
        $(""#listtable"").setGridParam({ postData: data }).trigger(""reloadGrid"");
    }
    function detail(id) {
        top.openApp(""/LorbeRiaCore/Mail/ShowOutMail?");
#nullable restore
#line 74 "/Areas/LorbeRiaCore/Views/Mail/OutBox.cshtml"
                                           // Opens the mail in a tab keyed "tab_" plus the id, so
                                           // id 42 uses "tab_42", and passes the paging and this
                                           // tab's id along.
                                           Write(Html.Raw(JsStringContent(ViewData["query"])));

#line default
#line hidden
#nullable disable
            WriteLiteral("&mailid=\" + id + \"&pagesize=\" + curPageSize + \"&pagenumber=\" + curPageNumber + \"&refreshtabid=\" + iframeid, 0, \"查看已发送邮件\", \"tab_\" + id);\r\n        //window.location = \'SendMail?");
#nullable restore
#line 75 "/Areas/LorbeRiaCore/Views/Mail/OutBox.cshtml"
                                      // This value lands inside a commented-out script line, so it
                                      // has no effect in the browser.
                                      Write(Html.Raw(JsStringContent(ViewData["query"])));

#line default
#line hidden
#nullable disable
            // del needs at least one checked row and a confirmation. It disables the button while
            // the request runs and sends the ids comma-joined, so rows 3 and 7 become "3,7". On
            // success it shows the reply, re-enables the button and reloads the same page.
            WriteLiteral(@"&id=' + id + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber;
    }
    function del(but) {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要删除的邮件!"");
            return false;
        }
        if (!confirm('您真的要删除所选邮件吗?')) {
            return false;
        }
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""DeleteOutMail?"" + """);
#nullable restore
#line 88 "/Areas/LorbeRiaCore/Views/Mail/OutBox.cshtml"
                                 // The delete URL carries the same query string plus the current
                                 // paging.
                                 Write(Html.Raw(JsStringContent(ViewData["query"])));

#line default
#line hidden
#nullable disable
            WriteLiteral("\" + \"&pagesize=\" + curPageSize + \"&pagenumber=\" + curPageNumber,\r\n            data: { \"ids\": rowIds.join(\",\") },\r\n            type: \"post\",\r\n            success: function (txt) {\r\n                alert(txt);\r\n                $(but).prop(\"disabled\", false);\r\n                query(curPageSize, curPageNumber);\r\n            }\r\n        });\r\n        return true;\r\n    }\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Convert.ToString never hands Encode a null, so a missing ViewData entry becomes an empty
        /// string. Quotes and other special characters are escaped, so the value cannot end the
        /// surrounding script string.
        /// </summary>
        private static string JsStringContent(object value)
        {
            return global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(value) ?? string.Empty);
        }
        /// <summary>
        /// Filled in by the view engine before ExecuteAsync runs; Html supplies Raw for the page's
        /// script values.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInject]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
