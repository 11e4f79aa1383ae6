/*
 * Renders the completed-task list as a standalone page: a query bar, a jqGrid table and the client
 * script that drives it. The server side only fills in a few ViewData values: ready-made flow
 * option markup, a query string added to every request URL, and a tab id for the reminder window.
 * In the browser, jqGrid posts to QueryCompleted. Its loadComplete handler stores the returned
 * paging values, which the pager, query and withdraw reuse on later reloads. Row actions open the
 * Detail and Hasten windows or post a Withdraw, and each carries the same query string.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"

#line default
#line hidden
#line 2 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"

#line default
#line hidden
#line 3 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"

#line default
#line hidden
#line 4 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#line 5 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
using Microsoft.AspNetCore.Http;

#line default
#line hidden
#line 6 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
#line 7 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
    /// <summary>
    /// Identifies the class by the app-relative view path given, alongside a SHA1 checksum.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"9dfe35ffe8be5e0f3b839427cf5918571e266176", @"/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_Completed : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom in one pass. Each BeginContext/EndContext pair brackets
        /// one write, and the last argument is true for fixed markup and false for expression
        /// output. Nothing is awaited, which is why warning 1998 is silenced around the method.
        /// </summary>
        public override async Task ExecuteAsync()
        {
#pragma warning restore 1998
#line 1 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
  
    // With no layout, this output is the whole response, so the hosting frame must already supply
    // jQuery, jqGrid and the RoadUI scripts and styles that this markup calls.
    Layout = null;

#line default
#line hidden
            BeginContext(67, 2301, true);
            WriteLiteral(@"<form method=""post"">
    <div class=""querybar"">
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"">
            <tr>
                <td>
                    流程：<select class=""myselect2"" style=""width:210px;"" id=""FlowID"" name=""FlowID""><option value="""">全部</option>");
            EndContext();
            BeginContext(2369, 75, false);
#line 9 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
                                                                                               // Written unescaped inside the select, right after
                                                                                               // the empty-valued first option, so
                                                                                               // ViewData["flowOptions"] must already hold
                                                                                               // well-formed option elements. An empty FlowID value
                                                                                               // means no flow filter is chosen.
                                                                                               Write(Html.Raw(ViewData["flowOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(2445, 2321, true);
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
            BeginContext(4767, 47, false);
#line 27 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
          // JavaScriptEncoder escapes the query string so it can sit inside the double-quoted
          // script literal, and Html.Raw stops a second, HTML encoding. A missing
          // ViewData["query"] yields an empty string, which leaves the URL as "QueryCompleted?".
          Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(4814, 2398, true);
            // Column names and column models pair up by position, so both arrays must keep eight
            // entries in the same order. Each index is the sort key jqGrid sends, and it differs
            // from the displayed field for FlowName (FlowID), StepName (StepID) and CompletedTime
            // (CompletedTime1). The initial order is CompletedTime1 descending, so the newest
            // completions come first. The Note column and the last column cannot be sorted.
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
            loadComplete: function ()
            {
                var gridObj = $(""#listtable"");
                var records ");
            // loadComplete expects userData with total, pagesize and pagenumber. currentPage keeps
            // the page size, currentNumber keeps the page number, and the pager markup is rebuilt
            // on every load with "query" as its callback name. In query, size and number fall back
            // to those stored values when they are null, 0 or empty, so query(null, 1) from the
            // search button keeps the page size and returns to page 1. Replacing postData and then
            // triggering reloadGrid refetches with the current filters. openTask falls back to
            // plain navigation whenever top.openApp throws.
            WriteLiteral(@"= gridObj.getGridParam(""userData"");
                currentPage = records.pagesize;
                currentNumber = records.pagenumber;
                $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
                gridObj.setGridWidth($(window).width());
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
        try {
            top.openApp(url, openModel, title, id, width, height, false);
        } catch (e) {
            window.location = url;
        }
    }
    function detail(flowid, groupid)
    {
        new RoadUI.Window().open({
            url: 'Detail?flowid=' + flowid + ""&groupid="" + groupid + '&");
            EndContext();
            BeginContext(7213, 47, false);
#line 70 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
                         // The same encoded query string is added to the Detail URL after flowid
                         // and groupid.
                         Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(7260, 379, true);
            // withdraw does nothing unless the user confirms. It then posts synchronously (async:
            // false), so the page is blocked until the reply arrives.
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
            BeginContext(7640, 47, false);
#line 79 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
                                                                     Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(7687, 859, true);
            // The reply text is always shown. The grid reloads, at the same page size and page
            // number, only when that text contains '成功'; any other reply leaves the list as it is.
            // There is no error callback, so a failed request shows no message.
            WriteLiteral(@"',
                cache: false,
                type: ""post"",
                async: false,
                data: {},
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
            BeginContext(8547, 47, false);
#line 100 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
                               Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(8594, 125, true);
            // The reminder window opens at 600 by 300 and receives the tab id as its openerid.
            WriteLiteral("',\r\n            width: 600, height: 300, title: \"任务催办\", opener: window, openerid: \"");
            EndContext();
            BeginContext(8720, 33, false);
#line 101 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Completed.cshtml"
                                                                                                                    // Write HTML-encodes the tab id before it lands
                                                                                                                    // inside the double-quoted openerid string.
                                                                                                                    Write(ViewData["tabId"]);

#line default
#line hidden
            EndContext();
            BeginContext(8753, 10, true);
            WriteLiteral("\"\r\n        });\r\n    }\r\n</script>\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The framework sets these injected helpers when the page is activated. Only Html is used
        /// here, for Html.Raw.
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
