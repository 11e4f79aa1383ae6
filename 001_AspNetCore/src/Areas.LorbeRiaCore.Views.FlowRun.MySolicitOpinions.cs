/*
 * Renders a search page for solicited-opinion requests: a filter bar, an empty table and a script
 * that turns the table into a jqGrid. The grid loads its rows by POSTing to
 * QueryMySolicitOpinions, with a query string taken from ViewData appended to that URL. The search
 * button runs query(), which copies the five filter fields into the grid's postData and reloads
 * it. Each load rebuilds the pager from the paging figures the server returns in userData.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"6a90f9250b045e0f70aaf3e69b91162b638699e4", @"/Areas/LorbeRiaCore/Views/FlowRun/MySolicitOpinions.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowRun_MySolicitOpinions : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        #line hidden
        public Areas_LorbeRiaCore_Views_FlowRun_MySolicitOpinions()
        {
        }

        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom as literal markup and splices in three ViewData entries;
        /// nothing here awaits, so the whole page is written in one synchronous pass.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<div class=\"querybar\">\r\n    <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\">\r\n        <tr>\r\n            <td>\r\n                任务标题：<input type=\"text\" class=\"mytext\" style=\"width:190px;\" id=\"FlowTitle\" name=\"FlowTitle\"");
            // No attribute values are passed, so the title box starts out with value="".
            BeginWriteAttribute("value", " value=\"", 232, "\"", 240, 0);
            EndWriteAttribute();
            WriteLiteral(" />\r\n                发送人：<input type=\"text\" class=\"mymember\" unit=\"0\" dept=\"0\" station=\"0\" workgroup=\"0\" user=\"1\" id=\"SenderId\" name=\"SenderId\" />\r\n                时间：<input type=\"text\" class=\"mycalendar\" id=\"Date1\" name=\"Date1\" runat=\"server\" style=\"width:80px\" />\r\n                至 <input type=\"text\" class=\"mycalendar\" id=\"Date2\" name=\"Date2\" runat=\"server\" style=\"width:80px\" />\r\n                状态：<select class=\"myselect\" id=\"IsReturn\" name=\"IsReturn\">\r\n                        <option");
            // The "全部" option likewise gets an empty value, so choosing it sends IsReturn as an
            // empty string, while the other two options send 0 or 1.
            BeginWriteAttribute("value", " value=\"", 733, "\"", 741, 0);
            EndWriteAttribute();
            WriteLiteral(">全部</option>\r\n                        <option value=\"0\">未回复</option>\r\n                        <option value=\"1\">已回复</option>\r\n                    </select>\r\n                <input type=\"button\" name=\"Search\" onclick=\"query();\" value=\"&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;\" class=\"mybutton\" />\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</div>\r\n<table id=\"listtable\"></table>\r\n<div class=\"buttondiv\"></div>\r\n<script>\r\n    var curPageSize, curPageNumber;\r\n    var dirid = \"");
            // Write HTML-encodes dirId before it lands inside the double-quoted JavaScript string;
            // isNoRead below is handled the same way, inside single quotes.
            Write(ViewData["dirId"]);
            WriteLiteral("\";\r\n    var isNoRead = \'");
            Write(ViewData["isNoRead"]);
            WriteLiteral("\';\r\n    $(function ()\r\n    {\r\n        $(\"#listtable\").jqGrid({\r\n            url: \"QueryMySolicitOpinions");
#nullable restore
#line 37 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinions.cshtml"
                 // Html.Raw writes the query string without encoding, so it is appended to the
                 // action name exactly as stored: a value such as "?a=1" yields the URL
                 // QueryMySolicitOpinions?a=1.
                 Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
#nullable disable
            // The grid sorts by IsReturn, then SendTime, ascending, and tracks the window width,
            // including on resize. loadComplete reads total, pagesize and pagenumber from
            // userData, keeps the last two in curPageSize and curPageNumber, and passes "query" to
            // getPager1 as the name of the paging callback. query() builds a fresh postData
            // object, so each search replaces the earlier filters instead of merging with them.
            // edit() opens the URL as a tab named "tab_" plus the id in the top window, and
            // navigates this window instead when that call throws.
            WriteLiteral("\",\r\n            postData: {},\r\n            mtype: \'POST\',\r\n            datatype: \"json\",\r\n            colNames: [\'任务标题\', \'流程\', \'步骤\', \'发送人\', \'时间\', \'备注\', \'状态\', \'操作\'],\r\n            colModel: [\r\n                { name: \'FlowTitle\', index: \'FlowTitle\', width: 350 },\r\n                { name: \'FlowName\', index: \'FlowName\', align: \"left\", width: 110 },\r\n                { name: \'StepName\', index: \'StepName\', align: \"left\", width: 90 },\r\n                { name: \'SenderName\', index: \'SenderName\', align: \"left\", width: 70 },\r\n                { name: \'SendTime\', index: \'SendTime\', align: \"left\", width: 60 },\r\n                { name: \'SendContents\', index: \'SendContents\', align: \"left\", width: 40 },\r\n                { name: \'IsReturn\', index: \'IsReturn\', align: \"left\", width: 40 },\r\n                { name: \'Opation\', index: \'\', align: \"left\", width: 60 }\r\n            ],\r\n            //rownumbers: true,//显示序号列\r\n            sortname: \"IsReturn,SendTime\",\r\n            sortorder: \"ASC\",\r\n            height: \'100%\',\r\n           " +
                " width: $(window).width(),\r\n            loadComplete: function ()\r\n            {\r\n                var gridObj = $(\"#listtable\");\r\n                var records = gridObj.getGridParam(\"userData\");\r\n                curPageSize = records.pagesize;\r\n                curPageNumber = records.pagenumber;\r\n                $(\".buttondiv\").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, \"query\"));\r\n            }\r\n        });\r\n    });\r\n    $(window).resize(function ()\r\n    {\r\n        $(\"#listtable\").setGridWidth($(window).width());\r\n    });\r\n    function query()\r\n    {\r\n        var data = {\r\n            FlowTitle: $(\"#FlowTitle\").val(), SenderId: $(\"#SenderId\").val(),\r\n            Date1: $(\"#Date1\").val(), Date2: $(\"#Date2\").val(), IsReturn: $(\"#IsReturn\").val()\r\n        };\r\n        $(\"#listtable\").setGridParam({ postData: data }).trigger(\"reloadGrid\");\r\n    }\r\n    function edit(url, title, id) {\r\n        try {\r\n            top.openApp(url, 0, title, \"tab_\" + id);\r\n        } catch (e) {\r\n            window.location = url;\r\n        }\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are set by the MVC view activator before ExecuteAsync
        /// runs; this page uses only Html.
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<object> Html { get; private set; }
    }
}
#pragma warning restore 1591
