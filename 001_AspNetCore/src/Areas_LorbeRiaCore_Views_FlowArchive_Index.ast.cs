/*
 * Renders the archive search page: filters for flow, step, title and a date range, a jqGrid that
 * loads rows by POST from the query action, and a pager below the grid. The grid's loadComplete
 * stores the page size and number returned in userData. query() reuses those values when called
 * without arguments, so a new search keeps the current page settings. show() opens the print view
 * of one archived item in a RoadUI window.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    /// <summary>
    /// Links this class to the view at the given path and records a SHA1 checksum of that view's
    /// content.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"2bd79a9b33bb5e3260983177f0c38853c7b3121e", @"/Areas/LorbeRiaCore/Views/FlowArchive/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowArchive_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Nothing here is awaited, so the page is written synchronously.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("<form method=\"post\" id=\"form1\">\r\n    <div class=\"querybar\">\r\n        <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\">\r\n            <tr>\r\n                <td>\r\n                    流程：<select class=\"myselect2\" style=\"width:210px;\" id=\"FlowID\" name=\"FlowID\"><option");
// A zero-value attribute renders value="", so the first option, labelled as all, sends an empty
// FlowID.
BeginWriteAttribute("value", " value=\"", 277, "\"", 285, 0);
EndWriteAttribute();
WriteLiteral(">全部</option>");
#line 8 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowArchive\Index.cshtml"
                                                                                                      // flowOptions is written raw after the empty option,
                                                                                                      // so it must already hold ready-made option markup.
                                                                                                      Write(Html.Raw(ViewData["flowOptions"]));

#line default
#line hidden
WriteLiteral("</select>\r\n                    步骤：<input type=\"text\" class=\"mytext\" id=\"stepName\" name=\"stepName\"");
// Each filter input gets an empty value attribute in the same way, so the form opens with no
// filters filled in.
BeginWriteAttribute("value", " value=\"", 429, "\"", 437, 0);
EndWriteAttribute();
WriteLiteral(" style=\"width:150px\" />\r\n                    任务标题：<input type=\"text\" class=\"mytext\" id=\"flowTitle\" name=\"flowTitle\"");
BeginWriteAttribute("value", " value=\"", 553, "\"", 561, 0);
EndWriteAttribute();
WriteLiteral(" style=\"width:150px\" />\r\n                    日期：<input type=\"text\" class=\"mycalendar\" style=\"width:90px;\"");
BeginWriteAttribute("value", " value=\"", 667, "\"", 675, 0);
EndWriteAttribute();
WriteLiteral(" name=\"Date1\" id=\"Date1\" />\r\n                    至 <input type=\"text\"");
BeginWriteAttribute("value", " value=\"", 745, "\"", 753, 0);
EndWriteAttribute();
WriteLiteral(@" style=""width:90px;"" class=""mycalendar"" name=""Date2"" id=""Date2"" />
                    <input type=""button"" name=""Search"" onclick=""query();"" value=""&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;"" class=""mybutton"" />
                </td>
            </tr>
        </table>
    </div>
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>
<script type=""text/javascript"">
    var appid = '");
#line 19 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowArchive\Index.cshtml"
               // Write HTML-encodes appId and tabId into single-quoted script strings, and show()
               // later passes them on to the print URL.
               Write(ViewData["appId"]);

#line default
#line hidden
WriteLiteral("\';\r\n    var iframeid = \'");
#line 20 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowArchive\Index.cshtml"
                   Write(ViewData["tabId"]);

#line default
#line hidden
// curPageSize and curPageNumber stay undefined until the first load completes.
WriteLiteral(@"';
    var dialog = top.mainDialog || new RoadUI.Window();
    var curPageSize;
    var curPageNumber;
    $(function () {
        $(""#listtable"").jqGrid({
            url: ""query");
#line 25 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowArchive\Index.cshtml"
                  // ViewData["queryString"] is appended after "query", escaped for the
                  // double-quoted script string, and kept from being HTML-encoded a second time by
                  // Html.Raw.
                  Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(ViewData["queryString"]) ?? string.Empty)));

#line default
#line hidden
// The first request posts an empty postData, so it carries no filters, and rows are sorted by
// WriteTime descending. loadComplete expects userData to hold total, pagesize and pagenumber.
// getPager1 is given "query" as the name of the function its links call.
WriteLiteral(@""",
            postData: {},
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['标题', '流程', '步骤', '归档时间', '处理人', ''],
            colModel: [
                { name: 'Title', index: 'Title', width: 400 },
                { name: 'FlowName', index: 'FlowID', align: ""left"", width: 110 },
                { name: 'StepName', index: 'StepID', align: ""left"", width: 110 },
                { name: 'WriteTime', index: 'WriteTime', align: ""left"", width: 110 },
                { name: 'UserName', index: 'UserName', align: ""left"", width: 60 },
                { name: 'Opation', index: 'Opation', align: ""left"", width: 60 }
            ],
            sortname: ""WriteTime"",
            sortorder: ""DESC"",
            height: '100%',
            loadComplete: function ()
            {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                curPageSize = records.pagesize;
                curPageNumber = reco");
// In query, size || curPageSize and number || curPageNumber fall back on any falsy argument,
// including 0. For example, if the last load returned pagesize 20 and pagenumber 3, the search
// button calls query() and asks for page 3 with 20 rows. Replacing postData and then triggering
// reloadGrid sends the filters to the query URL.
WriteLiteral(@"rds.pagenumber;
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
            FlowID: $(""#FlowID"").val(),
            stepName: $(""#stepName"").val(),
            flowTitle: $(""#flowTitle"").val(),
            Date1: $(""#Date1"").val(),
            Date2: $(""#Date2"").val(),
            appid: appid,
            pagesize: size || curPageSize,
            pagenumber: number || curPageNumber
        };
        $(""#listtable"").setGridParam({ postData: data }).trigger(""reloadGrid"");
    }
    function show(id, flowId, stepId, taskId, groupId, instanceId) {
        var url = '../FlowRun/Print?archiveid=' + id + '&flowid=' + flowId + ""&stepid="" + stepId + ""&taskid="" + taskId + ""&gro");
// The print URL gets the item's ids plus appid, tabid, display=1 and showarchive=1. It opens in a
// window 250 px narrower and 80 px shorter than the top window.
WriteLiteral(@"upid="" + groupId
            + ""&instanceid="" + instanceId + ""&groupid="" + groupId + '&appid=' + appid + ""&tabid=""
            + iframeid + '&display=1&showarchive=1';
        RoadUI.Core.open(url, $(top).width() - 250, $(top).height() - 80, ""查看归档内容"");
    }
</script>

");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator assigns these injected helpers before ExecuteAsync runs, and only
        /// Html is read in this page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
