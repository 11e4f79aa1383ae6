/*
 * Renders the survey result list page: a filter bar (topic plus a creation date range) and a
 * jqGrid table that posts to QueryResultList and loads its rows as JSON, sorted newest first.
 * Paging lives in the browser: after each load, the grid's userData supplies the page size, page
 * number and total. The script keeps those values and builds the pager from them. query() re-posts
 * the filters with a page size and number to reload the grid. view(id) opens ResultView in a new
 * app tab and passes on the page's query string and the current paging values.
 */
namespace AspNetCore
{
    using System.Dynamic;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Runtime.CompilerServices;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Primitives;
    using Microsoft.Extensions.Options;
    using LorbeRia.Utility;
    using LorbeRia.Model;
    using LorbeRia.Business;
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"86023af00d112662c3b59106040bf5d90c6d95a4", @"/Areas/LorbeRiaCore/Views/Vote/ResultList.cshtml")]
    public class Areas_LorbeRiaCore_Views_Vote_ResultList : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // The ids Topic, Date1 and Date2 are what query() reads, so renaming an input here
            // also means changing the script below.
            WriteLiteral("<form method=\"post\" id=\"form1\">\r\n    <div class=\"querybar\">\r\n        <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\">\r\n            <tr>\r\n                <td>\r\n                    主题：<input type=\"text\" class=\"mytext\" id=\"Topic\" name=\"Topic\"");
            // The value attribute is written with no parts, so every render starts with value=""
            // and filters typed earlier are not refilled by the server.
            BeginWriteAttribute("value", " value=\"", 254, "\"", 262, 0);
            EndWriteAttribute();
            WriteLiteral(" style=\"width:200px\" />\r\n                    创建时间：<input type=\"text\" class=\"mycalendar\" id=\"Date1\" name=\"Date1\" style=\"width:90px;\"");
            BeginWriteAttribute("value", " value=\"", 394, "\"", 402, 0);
            EndWriteAttribute();
            WriteLiteral(" /> 至 <input type=\"text\" class=\"mycalendar\" id=\"Date2\" name=\"Date2\" style=\"width:90px;\"");
            BeginWriteAttribute("value", " value=\"", 490, "\"", 498, 0);
            EndWriteAttribute();
            WriteLiteral(" />\r\n                    <input type=\"button\" name=\"Search\" onclick=\"query();\" value=\"&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;\" class=\"mybutton\" />\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <input type=\"hidden\" name=\"checkbox_app\" id=\"checkbox_app\"");
            BeginWriteAttribute("value", " value=\"", 774, "\"", 782, 0);
            EndWriteAttribute();
            // curPageSize and curPageNumber stay undefined until the first loadComplete runs, and
            // view() copies whatever they hold at that moment.
            WriteLiteral(" />\r\n    <table id=\"listtable\"></table>\r\n    <div class=\"buttondiv\"></div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var dialog = new RoadUI.Window();\r\n    var curPageSize;\r\n    var curPageNumber;\r\n    $(function ()\r\n    {\r\n        $(\"#listtable\").jqGrid({\r\n            url: \"QueryResultList?");
            // The request's query string goes inside a JavaScript string literal, so it is
            // JavaScript-encoded, and Html.Raw stops Razor from HTML-encoding it a second time.
            Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? "")));
            // loadComplete needs the server's userData to carry pagesize, pagenumber and total; if
            // userData is missing, reading records.pagesize throws and no pager is drawn.
            WriteLiteral("\",\r\n            postData: { },\r\n            mtype: \'POST\',\r\n            datatype: \"json\",\r\n            colNames: [\'主题\', \'创建人\', \'创建时间\', \'结束时间\', \'状态\', \'查看\'],\r\n            colModel: [\r\n                { name: \'Topic\', index: \'Topic\'},\r\n                { name: \'CreateUserId\', index: \'CreateUserId\', align: \"left\", width: 80 },\r\n                { name: \'CreateTime\', index: \'CreateTime\', align: \"left\", width: 120 },\r\n                { name: \'EndTime\', index: \'EndTime\', align: \"left\", width: 120 },\r\n                { name: \'Status\', index: \'Status\', width: 80 },\r\n                { name: \'Opation\', index: \'\', sortable: false, title: false, align: \"left\", width: 50 }\r\n            ],\r\n            sortname: \"CreateTime\",\r\n            sortorder: \"DESC\",\r\n            height: \'100%\',\r\n            multiselect: false,\r\n            loadComplete: function ()\r\n            {\r\n                var gridObj = $(\"#listtable\");\r\n                var records = gridObj.getGridParam(\"userData\");\r\n                curPageSize = records.pages");
            // The pager gets the name "query" as its callback, which ties page changes to
            // query(size, number). The Search button calls query() with no arguments, so pagesize
            // and pagenumber go out undefined.
            WriteLiteral("ize;\r\n                curPageNumber = records.pagenumber;\r\n                $(\".buttondiv\").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, \"query\"));\r\n                gridObj.setGridWidth($(window).width());\r\n            }\r\n        });\r\n    });\r\n    $(window).resize(function () {\r\n        $(\"#listtable\").setGridWidth($(window).width());\r\n    });\r\n    function query(size, number) {\r\n        var data = {\r\n            Topic: $(\"#Topic\").val(), Date1: $(\"#Date1\").val(), Date2: $(\"#Date2\").val(),\r\n            pagesize: size, pagenumber: number\r\n        };\r\n        $(\"#listtable\").setGridParam({ postData: data }).trigger(\"reloadGrid\");\r\n    }\r\n    function view(id) {\r\n        var url = \'/LorbeRiaCore/Vote/ResultView?id=\' + id + \'&");
            // The same encoded query string is reused in the view URL, followed by the current
            // paging, e.g. pagesize=20&pagenumber=3 after the grid has loaded page 3 of size 20.
            Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? "")));
            WriteLiteral("&pagesize=\' + curPageSize + \"&pagenumber=\" + curPageNumber;\r\n        top.openApp(url, 0, \'查看问卷结果\', id);\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The properties below are filled by injection before ExecuteAsync runs, and Html is the
        /// one this page uses.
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
