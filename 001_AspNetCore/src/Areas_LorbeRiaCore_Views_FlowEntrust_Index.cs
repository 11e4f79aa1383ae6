/*
 * Renders a searchable, paged grid of delegations with buttons to add and delete. The search bar
 * shows a delegator box only when isOneSelf is not "1". A script then loads jqGrid from Query by
 * POST as JSON. After each load, loadComplete reads the total, page size and page number from
 * userData, keeps the last two in curPageSize and curPageNumber, and rebuilds the pager, whose
 * buttons call query. add opens Edit in a dialog with those paging values, and Edit later calls
 * query back through the opener. del posts the selected ids to Delete and reloads the same page.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    #line 1 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Index.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Index.cshtml"
    using LorbeRia.Utility;
    
    #line default
    #line hidden
    
    #line 3 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Index.cshtml"
    using LorbeRia.Model;
    
    #line default
    #line hidden
    
    #line 4 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Index.cshtml"
    using LorbeRia.Business;
    
    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"37db6aeee0506e23750178a578d68f9c811c695a", @"/Areas/LorbeRiaCore/Views/FlowEntrust/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowEntrust_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// ViewData must hold isOneSelf, because calling ToString on a missing entry throws. appId,
        /// tabId and query are written into the script further down.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<form method=\"post\">\r\n    <div class=\"querybar\">\r\n        <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\">\r\n            <tr>\r\n                <td>\r\n");
#nullable restore
#line 9 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Index.cshtml"
                     // When this box is not rendered, query reads S_UserID from an element that
                     // does not exist, and jQuery's val() then returns undefined.
                     if (!"1".Equals(ViewData["isOneSelf"].ToString()))
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <span>委托人：<input type=\"text\" class=\"mymember\" style=\"width:150px;\" id=\"S_UserID\" name=\"S_UserID\"");
            BeginWriteAttribute("value", " value=\"", 376, "\"", 384, 0);
            EndWriteAttribute();
            WriteLiteral(" /></span>\r\n");
#nullable restore
#line 11 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Index.cshtml"
                    }

#line default
#line hidden
#nullable disable
            // The search button calls query(null, 1), which asks for page one without sending a
            // page size from the page.
            WriteLiteral("                    开始时间：<input type=\"text\" class=\"mycalendar\" style=\"width:100px;\" id=\"S_StartTime\" name=\"S_StartTime\" />\r\n                    至 <input type=\"text\" class=\"mycalendar\" style=\"width:100px;\" id=\"S_EndTime\" name=\"S_EndTime\" />\r\n                    <input type=\"button\" onclick=\"query(null, 1);\" name=\"Search\" value=\"&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;\" class=\"mybutton\" />\r\n                    <input type=\"button\" onclick=\"add(); return false;\" value=\"添加委托\" class=\"mybutton\" />\r\n                    <input type=\"button\" onclick=\"return del();\" value=\"删除所选\" class=\"mybutton\" />\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <table id=\"listtable\"></table>\r\n    <div class=\"buttondiv\"></div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var appid = \'");
#nullable restore
#line 21 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Index.cshtml"
            Write(ViewData["appId"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    var iframeid = \'");
#nullable restore
#line 22 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Index.cshtml"
               Write(ViewData["tabId"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    var dialog = null;\r\n    var isOneSelf = \"");
#nullable restore
#line 24 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Index.cshtml"
                // isOneSelf becomes a JavaScript boolean by comparing the written text with "1".
                Write(ViewData["isOneSelf"]);

#line default
#line hidden
#nullable disable
            // Reaching top can throw when the top window belongs to another origin. In that case,
            // or when top has no mainDialog, a new RoadUI.Window is used as the dialog.
            WriteLiteral("\" == \"1\";\r\n    var curPageSize;\r\n    var curPageNumber;\r\n    try {\r\n        if (top && top.mainDialog) {\r\n            dialog = top.mainDialog;\r\n        } else {\r\n            dialog = new RoadUI.Window();\r\n        }\r\n    } catch (e) {\r\n        dialog = new RoadUI.Window();\r\n    }\r\n    $(function () {\r\n        $(\"#listtable\").jqGrid({\r\n            url: \"Query?");
#nullable restore
#line 36 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Index.cshtml"
              // query is escaped for JavaScript and then passed through Html.Raw, so it is not
              // HTML-encoded a second time. It is written directly after the ? of Query.
              Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

#line default
#line hidden
#nullable disable
            // Rows start sorted by WriteTime, newest first. multiselect adds the row checkboxes
            // whose ids del reads later. The Status and Opation columns cannot be sorted.
            // loadComplete expects userData to carry total, pagesize and pagenumber.
            WriteLiteral("\",\r\n            postData: { appid: appid },\r\n            mtype: \'POST\',\r\n            datatype: \"json\",\r\n            colNames: [\'委托人\', \'被委托人\', \'委托流程\', \'委托时间\', \'开始时间\', \'结束时间\', \'备注说明\', \'状态\', \'编辑\'],\r\n            colModel: [\r\n                { name: \'UserID\', index: \'UserID\' },\r\n                { name: \'ToUserID\', index: \'ToUserID\' },\r\n                { name: \'FlowID\', index: \'FlowID\' },\r\n                { name: \'WriteTime\', index: \'WriteTime\', width: 110 },\r\n                { name: \'StartTime\', index: \'StartTime\', width: 110 },\r\n                { name: \'EndTime\', index: \'EndTime\', width: 110 },\r\n                { name: \'Note\', index: \'Note\', width: 110 },\r\n                { name: \'Status\', index: \'Status\', sortable: false, width: 110 },\r\n                { name: \'Opation\', index: \'\', sortable: false, width: 100 }\r\n            ],\r\n            sortname: \"WriteTime\",\r\n            sortorder: \"desc\",\r\n            height: \'100%\',\r\n            multiselect: true,\r\n            loadComplete: function () {\r\n                var ");
            // Search, pager and delete all reload the grid through query, which posts the current
            // search fields with the requested page size and number. The grid width follows the
            // window on every load and resize. The dialog id removes every hyphen from appid, so
            // a-b-c becomes window_abc.
            WriteLiteral(@"gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                curPageSize = records.pagesize;
                curPageNumber = records.pagenumber;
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
            UserID: $(""#S_UserID"").val(), Date1: $(""#S_StartTime"").val(),
            Date2: $(""#S_EndTime"").val(), pagesize: size, pagenumber: number
        };
        $(""#listtable"").setGridParam({ postData: data }).trigger(""reloadGrid"");
    }
    function add(id) {
        dialog.open({
            id: ""window_"" + appid.replaceAll('-', ''),
            title: ");
            // id || "" keeps an undefined id from appearing in the URL as the text undefined. The
            // current page size and number are passed to Edit so that it can bring this page back
            // after a save.
            WriteLiteral("\"添加委托\",\r\n            width: 700,\r\n            height: 420,\r\n            url: \'Edit?entrustid=\' + (id || \"\") + \"&pagesize=\" + curPageSize + \"&pagenumber=\" + curPageNumber + \'&");
#nullable restore
#line 62 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Index.cshtml"
                                                                                                                                                              // query is escaped the same way as in the grid URL.
                                                                                                                                                              // Here it is joined after an & rather than after a
                                                                                                                                                              // ?.
                                                                                                                                                              Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

#line default
#line hidden
#nullable disable
            // del stops with a message when no row is selected and otherwise asks for confirmation
            // first. The ids are sent as one comma-joined string, so rows a and b give "a,b".
            WriteLiteral(@"',
            opener: window,
            openerid: iframeid
        });
    }

    function checkAll(checked) {
        $(""input[name='checkbox_app']"").prop(""checked"", checked);
    }
    function del() {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要删除的项!"");
            return false;
        }
        if (confirm('您真的要删除所选委托吗?')) {
            $.ajax({
                url: ""Delete?");
#nullable restore
#line 82 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Index.cshtml"
                Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

#line default
#line hidden
#nullable disable
            // After the reply is shown, query(curPageSize, curPageNumber) reloads the page the
            // user was on instead of page one.
            WriteLiteral("\",\r\n                type: \"post\",\r\n                data: {\r\n                    \"ids\": rowIds.join(\',\')\r\n                },\r\n                success: function (txt) {\r\n                    alert(txt);\r\n                    query(curPageSize, curPageNumber);\r\n                }\r\n            });\r\n        }\r\n    }\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view engine fills these properties through injection. Html provides the Raw call
        /// that writes query without HTML encoding.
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
