/*
 * Renders a searchable task list paged on the server, with its rows fetched by POSTs to
 * QueryMyEntrust. loadComplete copies the page size and number from the response's userData into
 * two script globals and draws a pager that calls query(), which re-posts the filter fields with
 * those paging values. ViewData supplies the flow options and a query string that is appended to
 * the grid and Detail URLs. Rows can open a task in the top window's app host, show flow history
 * in a RoadUI window, or be withdrawn with a POST followed by a grid refresh.
 */
namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"e6e1a1894e0fabc7d892982ef565d4b721709c37", @"/Areas/LorbeRiaCore/Views/FlowTask/MyEntrust.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_MyEntrust : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
WriteLiteral("<form method=\"post\">\r\n    <div class=\"querybar\">\r\n        <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\">\r\n            <tr>\r\n                <td>\r\n                    流程：<select class=\"myselect2\" id=\"FlowID\" name=\"FlowID\" style=\"width:210px;\"><option");
// BeginWriteAttribute with zero value parts, followed by EndWriteAttribute, writes only the prefix
// and suffix, so the option gets value=""; the numbers are positions in the view source. That
// empty value is what query sends as flowid when this option is selected.
BeginWriteAttribute("value", " value=\"", 266, "\"", 274, 0);
EndWriteAttribute();
WriteLiteral(">全部</option>");
 Write(Html.Raw(ViewData["flowOptions"]));
WriteLiteral("</select>\r\n                    标题：<input type=\"text\" class=\"mytext\" id=\"Title\" name=\"Title\"");
BeginWriteAttribute("value", " value=\"", 412, "\"", 420, 0);
EndWriteAttribute();
WriteLiteral(" style=\"width:200px;\" />\r\n                    委托时间：<input type=\"text\" class=\"mycalendar\" style=\"width:90px;\"");
BeginWriteAttribute("value", " value=\"", 529, "\"", 537, 0);
EndWriteAttribute();
WriteLiteral(" name=\"Date1\" id=\"Date1\" /> 至 <input type=\"text\"");
BeginWriteAttribute("value", " value=\"", 586, "\"", 594, 0);
EndWriteAttribute();
WriteLiteral(" style=\"width:90px;\" class=\"mycalendar\" name=\"Date2\" id=\"Date2\" />\r\n                    <input type=\"button\" name=\"Search\" onclick=\"query(null, 1);\" value=\"&nbsp;查&nbsp;&nbsp;询&nbsp;\" class=\"mybutton\" />\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <table id=\"listtable\"></table>\r\n    <div class=\"buttondiv\"></div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var currentPage, currentNumber;\r\n    $(function () {\r\n        $(\"#listtable\").jqGrid({\r\n            url: \"QueryMyEntrust?");
 // A null ViewData["query"] becomes an empty string; JavaScript escaping keeps the text inside the
 // double-quoted URL, and Html.Raw stops the escaped text from being HTML-encoded a second time.
 Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(ViewData["query"]))));
// Sorting starts on ReceiveTime descending. loadComplete expects userData carrying total, pagesize
// and pagenumber, and stores pagesize in currentPage and pagenumber in currentNumber for later
// reloads.
WriteLiteral(@""",
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['标题', '流程', '步骤', '发送人', '委托时间', '接收人', '状态', '操作'],
            colModel: [
                { name: 'Title', index: 'Title' },
                { name: 'FlowName', index: 'FlowID', align: ""left"", width: 80 },
                { name: 'StepName', index: 'StepID', align: ""left"", width: 70 },
                { name: 'SenderName', index: 'SenderName', align: ""left"", width: 50 },
                { name: 'ReceiveTime', index: 'ReceiveTime', align: ""left"", width: 100 },
                { name: 'ReceiveName', index: 'ReceiveName', align: ""left"", width: 50 },
                { name: 'Status', index: 'Status', sortable: false, align: ""left"", width: 80 },
                { name: 'Opation', index: '', sortable: false, title: false, align: ""left"", width: 50 }
            ],
            sortname: ""ReceiveTime"",
            sortorder: ""DESC"",
            height: '100%',
            loadComplete: function () {
                ");
// query replaces any falsy argument, 0 included, with the stored value, so the search button's
// query(null, 1) keeps the current page size and loads page 1. postData is set before reloadGrid
// so the reload POSTs the new filters.
WriteLiteral(@"var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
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
    function query(size, number) {
        var data = {
            title: $(""#Title"").val(), flowid: $(""#FlowID"").val(),
            sender: $(""#SenderID"").val(), date1: $(""#Date1"").val(), date2: $(""#Date2"").val(),
            pagesize: size || currentPage, pagenumber: number || currentNumber
        };
        $(""#listtable"").setGridParam({postData: data}).trigger(""reloadGrid"");
    }
    function openTask(url, title, id, openModel, width, height) {
        try {
            top.openApp");
// If the call to top.openApp throws, the task URL loads in this window instead; the tab key is the
// id with tab_ in front.
WriteLiteral(@"(url, openModel, title, ""tab_"" + id, width, height, false);
        } catch (e) {
            window.location = url;
        }
    }
    function detail(flowid, groupid, taskid) {
        new RoadUI.Window().open({
            url: 'Detail?flowid=' + flowid + ""&groupid="" + groupid + ""&taskid="" + taskid + '&");
 // The same escaped query string is appended to the Detail URL, this time inside a single-quoted
 // string.
 Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(ViewData["query"]))));
// withdraw returns unless the user confirms, then POSTs with taskid in the URL and an empty body.
// It refreshes the grid at the stored page size and page only when the reply text passes the
// indexOf check; any other reply is only alerted.
WriteLiteral(@"',
            width: 1024, height: 510, title: ""查看流程处理过程"", opener: window
        });
    }
    function withdraw(taskid) {
        if (!confirm('您真的要收回该任务吗?')) {
            return false;
        }
        $.ajax({
            url: ""EntrustWithdrawTask?taskid="" + taskid,
            type: ""post"",
            cache: false,
            data: {},
            success: function (txt) {
                alert(txt);
                if (txt.indexOf('成功') >= 0) {
                    query(currentPage, currentNumber);
                }
            }
        });
    }
</script>");
        }
        #pragma warning restore 1998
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
