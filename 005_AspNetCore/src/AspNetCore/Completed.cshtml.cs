/*
 * Renders the completed-tasks list: a query bar with a flow dropdown, a title box and a
 * receive-date range, plus a jqGrid that loads rows by POST from QueryCompleted. ViewData["query"]
 * is JavaScript-encoded and appended to the grid URL and to the Detail, Withdraw and Hasten URLs,
 * so each follow-up request carries the same query string. The grid's loadComplete stores the page
 * size and page number from the server's userData in shared script variables. query() falls back
 * to those variables when called without arguments, and withdraw reuses them to refresh the same
 * page.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using System.Text.Encodings.Web;
    /// <summary>
    /// Checksum and path of the .cshtml source this class renders.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a97122079877ea424f2c3179a73746b7d97c1bb9", @"/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_Completed : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The script text is split across literal writes and expression writes, so the pieces must
        /// stay in sequence; for example, the literal ending in url: "QueryCompleted? must be
        /// followed directly by the encoded query and then by the literal that opens with the
        /// closing quote.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 26, true);
            WriteLiteral("<form method=\"post\">\r\n    ");
            EndContext();
            BeginContext(27, 23, false);
#line 3 "/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
// Html.AntiForgeryToken renders a hidden input named __RequestVerificationToken; withdraw reads it
// by that name and sends it in its POST body.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(50, 267, true);
            // The fixed first option has an empty value, so choosing it posts an empty flowid; the
            // ViewData options are written after it inside the same select.
            WriteLiteral("\r\n    <div class=\"querybar\">\r\n        <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\">\r\n            <tr>\r\n                <td>\r\n                    流程：<select class=\"myselect2\" style=\"width:210px;\" id=\"FlowID\" name=\"FlowID\"><option value=\"\">全部</option>");
            EndContext();
            BeginContext(318, 33, false);
#line 8 "/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
                                                                                                                  // Written without encoding, so the value must be
                                                                                                                  // ready-made option markup; a missing key adds no
                                                                                                                  // options beyond the fixed first one.
                                                                                                                  Write(Html.Raw(ViewData["flowOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(351, 767, true);
            WriteLiteral(@"</select>
                    标题：<input type=""text"" class=""mytext"" id=""Title"" name=""Title"" style=""width:200px;"" />
                    接收时间：<input type=""text"" class=""mycalendar"" style=""width:90px;"" id=""Date1"" name=""Date1"" /> 至 <input type=""text"" style=""width:90px;"" class=""mycalendar"" id=""Date2"" name=""Date2"" />
                    <input type=""button"" name=""Search"" onclick=""query(null, 1);"" value=""&nbsp;查&nbsp;&nbsp;询&nbsp;"" class=""mybutton"" />
                </td>
            </tr>
        </table>
    </div>
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>
<script type=""text/javascript"">
    var currentPage, currentNumber;
    $(function ()
    {
        $(""#listtable"").jqGrid({
            url: ""QueryCompleted?");
            EndContext();
            BeginContext(1119, 27, false);
#line 23 "/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
                                // If the value is missing, this writes an empty string and the
                                // grid URL ends in a bare question mark.
                                Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? "")));

#line default
#line hidden
            EndContext();
            BeginContext(1146, 2238, true);
            // A column's index is the sort key sent to the server, and it can differ from the
            // displayed field: FlowName sorts by FlowID, and CompletedTime sorts by
            // CompletedTime1, which is also the default sort in descending order. Note and the
            // unnamed action column cannot be sorted.
            WriteLiteral(@""",
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['标题', '流程', '步骤', '发送人', '接收时间', '完成时间', '备注', ''],
            colModel: [
                { name: 'Title', index: 'Title' },
                { name: 'FlowName', index: 'FlowID', align: ""left"" },
                { name: 'StepName', index: 'StepID', align: ""left"", width: 80 },
                { name: 'SenderName', index: 'SenderName', align: ""left"", width: 50 },
                { name: 'ReceiveTime', index: 'ReceiveTime', align: ""left"", width: 95 },
                { name: 'CompletedTime', index: 'CompletedTime1', align: ""left"", width: 95 },
                { name: 'Note', index: 'Note', sortable: false, align: ""left"", width: 60 },
                { name: 'Opation', index: '', sortable: false, title: false, align: ""left"", width: 135 }
            ],
            sortname: ""CompletedTime1"",
            sortorder: ""desc"",
            height: '100%',
            width: $(window).width(),
            loadComplete: ");
            // loadComplete requires the server response to include userData with total, pagesize
            // and pagenumber. It keeps the last two in currentPage and currentNumber and builds
            // pager links that call query by name. In query, a null or zero argument falls back to
            // those values, so the Search button's query(null, 1) keeps the current page size and
            // jumps to page 1.
            WriteLiteral(@"function ()
            {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                currentPage = records.pagesize;
                currentNumber = records.pagenumber;
                $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
            }
        });
    });
    $(window).resize(function () {
        $(""#listtable"").setGridWidth($(window).width());
    });
    function query(size, number)
    {
        var data = {
            title: $(""#Title"").val(), flowid: $(""#FlowID"").val(),
            sender: $(""#SenderID"").val(), date1: $(""#Date1"").val(), date2: $(""#Date2"").val(),
            pagesize: size || currentPage, pagenumber: number || currentNumber
        };
        $(""#listtable"").setGridParam({ postData: data }).trigger(""reloadGrid"");
    }
    function openTask(url, title, id, openModel, width, height)
    {
        top.openApp(url, openModel, titl");
            // openTask forwards its arguments to top.openApp with false as the last argument.
            // detail opens a 1024 by 510 window on Detail, passing the flow and group ids followed
            // by the encoded query.
            WriteLiteral(@"e, id, width, height, false);
    }
    function detail(flowid, groupid)
    {
        new RoadUI.Window().open({
            url: 'Detail?flowid=' + flowid + ""&groupid="" + groupid + '&");
            EndContext();
            BeginContext(3385, 27, false);
#line 94 "/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
                                                                // The encoded query follows an ampersand; a missing
                                                                // value leaves a trailing ampersand in the Detail
                                                                // URL.
                                                                Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? "")));

#line default
#line hidden
            EndContext();
            BeginContext(3412, 307, true);
            // withdraw asks for confirmation, then sends a synchronous, uncached POST that carries
            // the task and group ids in the URL and only the anti-forgery token in the body. The
            // grid reloads at the current page only when the reply contains 成功; any other reply is
            // just shown in an alert.
            WriteLiteral(@"',
            width: 1024, height: 510, title: ""查看流程处理过程"", opener: window
        });
    }
    function withdraw(taskID, groupID)
    {
        if (confirm(""您真的要收回该任务吗?""))
        {
            $.ajax({
                url: 'Withdraw?withdrawtaskid=' + taskID + '&withdrawgroupid=' + groupID + '&");
            EndContext();
            BeginContext(3720, 27, false);
#line 102 "/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
                                                                                                      // Same encoded query suffix as the grid and Detail
                                                                                                      // URLs, so the Withdraw request carries the page's
                                                                                                      // query string.
                                                                                                      Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? "")));

#line default
#line hidden
            EndContext();
            BeginContext(3747, 652, true);
            // hasten opens a 600 by 300 window on Hasten with the task and group ids and the
            // encoded query.
            WriteLiteral(@"',
                cache: false,
                type: ""post"",
                async: false,
                data: { ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val() },
                success: function (txt)
                {
                    alert(txt);
                    if (txt.indexOf('成功') >= 0) {
                        query(currentPage, currentNumber);
                    }
                }
            });
        }
    }
    function hasten(taskID, groupID)
    {
        new RoadUI.Window().open({
            url: 'Hasten?hastentaskid=' + taskID + '&hastengroupid=' + groupID + '&");
            EndContext();
            BeginContext(4400, 27, false);
#line 121 "/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
                                                                                                  Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? "")));

#line default
#line hidden
            EndContext();
            BeginContext(4427, 125, true);
            WriteLiteral("\',\r\n            width: 600, height: 300, title: \"任务催办\", opener: window, openerid: \"");
            // Write HTML-encodes the value rather than JavaScript-encoding it; a missing tabId
            // writes nothing and leaves openerid empty.
            Write(ViewData["tabId"]);
            WriteLiteral("\"\r\n        });\r\n    }\r\n</script>\r\n");
            EndContext();
        }

        #line default
        #line hidden
        #pragma warning restore 1998
        /// <summary>
        /// The view activator sets these injected properties before ExecuteAsync runs; ExecuteAsync
        /// uses only Html.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
