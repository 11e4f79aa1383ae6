/*
 * Renders a filterable list whose rows come from POSTs to QueryMyStarts, paged on the server.
 * loadComplete copies the page size and number from the response's userData into script globals
 * and draws a pager whose clicks call query(), which re-posts the filter fields with those paging
 * values. A status select adds an empty, 0 or 1 value to the flow, title and date filters. Rows
 * can open a task through the top window's openApp or show flow history through Detail, and both
 * carry the ViewData query string.
 */
namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"16caf7c12b74cbb846639bda4cb1fa7fd06cdfb0", @"/Areas/LorbeRiaCore/Views/FlowTask/MyStarts.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_MyStarts : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
WriteLiteral("<form method=\"post\">\r\n    <div class=\"querybar\">\r\n        <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\">\r\n            <tr>\r\n                <td>\r\n                    流程：<select class=\"myselect2\" style=\"width:210px;\" id=\"FlowID\" name=\"FlowID\"><option");
BeginWriteAttribute("value", " value=\"", 266, "\"", 274, 0);
EndWriteAttribute();
WriteLiteral(">全部</option>");
 Write(Html.Raw(ViewData["flowOptions"]));
WriteLiteral("</select>\r\n                    标题：<input type=\"text\" class=\"mytext\" id=\"Title\" name=\"Title\" style=\"width:200px;\" />\r\n                    发起时间：<input type=\"text\" class=\"mycalendar\" style=\"width:90px;\" id=\"Date1\" name=\"Date1\" /> 至 <input type=\"text\" style=\"width:90px;\" class=\"mycalendar\" id=\"Date2\" name=\"Date2\" />\r\n                    状态：<select id=\"status\" name=\"status\" class=\"myselect\"><option");
// With zero value parts only value="" is written, so the first status option posts an empty
// status; 0 and 1 are the other two choices.
BeginWriteAttribute("value", " value=\"", 717, "\"", 725, 0);
EndWriteAttribute();
WriteLiteral(">全部</option><option value=\"0\">未完成</option><option value=\"1\">已完成</option></select>\r\n                    &nbsp;<input type=\"button\" name=\"Search\" onclick=\"query(null, 1);\" value=\"&nbsp;查&nbsp;&nbsp;询&nbsp;\" class=\"mybutton\" />\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <table id=\"listtable\"></table>\r\n    <div class=\"buttondiv\"></div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var currentPage, currentNumber;\r\n    $(function ()\r\n    {\r\n        $(\"#listtable\").jqGrid({\r\n            url: \"QueryMyStarts?");
 // A null ViewData["query"] becomes an empty string; JavaScript escaping keeps the text inside the
 // double-quoted URL, and Html.Raw stops a second HTML-encoding pass.
 Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(ViewData["query"]))));
// FlowName and CurrentStepName both use index FlowID, and CurrentStepName is not sortable, so
// sorting by flow sends FlowID. loadComplete puts pagesize in currentPage and pagenumber in
// currentNumber.
WriteLiteral("\",\r\n            mtype: \'POST\',\r\n            datatype: \"json\",\r\n            colNames: [\'标题\', \'流程\', \'发起时间\', \'所在步骤\', \'\'],\r\n            colModel: [\r\n                { name: \'Title\', index: \'Title\', width: 300 },\r\n                { name: \'FlowName\', index: \'FlowID\', align: \"left\", width: 100 },\r\n                { name: \'ReceiveTime\', index: \'ReceiveTime\', align: \"left\", width: 95 },\r\n                { name: \'CurrentStepName\', index: \'FlowID\', align: \"left\", width: 100, sortable: false },\r\n                { name: \'Opation\', index: \'\', sortable: false, title: false, align: \"left\", width: 80 }\r\n            ],\r\n            sortname: \"ReceiveTime\",\r\n            sortorder: \"desc\",\r\n            height: \'100%\',\r\n            loadComplete: function ()\r\n            {\r\n                var gridObj = $(\"#listtable\");\r\n                var records = gridObj.getGridParam(\"userData\");\r\n                currentPage = records.pagesize;\r\n                currentNumber = records.pagenumber;\r\n                $(\".buttondiv\").html(RoadUI.Co");
// query replaces a falsy size or number with the stored values, so query(null, 1) from the search
// button returns to page 1 at the current page size, and the reload POSTs status along with the
// other filters. openTask passes id to openApp unchanged, and if that call throws it loads the URL
// in this window.
WriteLiteral(@"re.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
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
            sender: $(""#SenderID"").val(), date1: $(""#Date1"").val(), date2: $(""#Date2"").val(), status: $(""#status"").val(),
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
        new RoadUI.Window().ope");
WriteLiteral("n({\r\n            url: \'Detail?flowid=\' + flowid + \"&groupid=\" + groupid + \'&");
 // Appends the escaped query string to the Detail URL after flowid and groupid, inside a
 // single-quoted string.
 Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(ViewData["query"]))));
WriteLiteral("\',\r\n            width: 1024, height: 510, title: \"查看流程处理过程\", opener: window\r\n        });\r\n    }\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view engine assigns these injected properties before rendering; ExecuteAsync uses
        /// Html for its Raw calls.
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
