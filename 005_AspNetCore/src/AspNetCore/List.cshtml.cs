/*
 * Renders a flow list page: a post form holding an antiforgery token, a name search box and action
 * buttons, then a script that fills a jqGrid by POSTing to "Query" and defines the button
 * handlers. ViewData supplies appId, tabId and typeId as JavaScript string variables, and "query"
 * as an extra query-string fragment added to the Index1, Export and Import URLs. The form must be
 * written before the script, because delflow reads the token's hidden input by name. loadComplete
 * keeps the grid's paging values so that query can reload the same page after a delete.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    /// <summary>
    /// Names the view source this class renders and its SHA1 checksum, which the hosting layer can
    /// compare against the view file to detect a change.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b81010629f8313e61b303ea023b56fa6033015e2", @"/Areas/LorbeRiaCore/Views/FlowDesigner/List.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowDesigner_List : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes every chunk in one fixed order with no awaits, so the output order is the text
        /// order below.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair brackets one write with its offset and length in
            // the view source and a flag for whether the chunk is literal markup; here that is 26
            // characters starting at offset 0.
            BeginContext(0, 26, true);
            WriteLiteral("<form method=\"post\">\r\n    ");
            EndContext();
            BeginContext(27, 23, false);
#line 2 "Areas\LorbeRiaCore\Views\FlowDesigner\List.cshtml"
// Emits a hidden input named __RequestVerificationToken inside the form; delflow reads it with a
// name selector, so without it the UnInstall post carries an empty token.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(50, 907, true);
            // The flow_name box is read by query, and listtable and buttondiv are where the grid
            // and the pager are rendered; the buttons call functions defined later in the script.
            WriteLiteral(@"
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""99%"" align=""center"">
        <tr>
            <td align=""left"" height=""35"">
                名称：<input type=""text"" class=""mytext"" style=""width:260px;"" id=""flow_name"" value="""" name=""flow_name"" />
                <input type=""button"" class=""mybutton"" onclick=""query()"" value="" 查 询 "" />
                <input type=""button"" class=""mybutton"" onclick=""newflow();"" value=""新建流程"" />
                <input type=""button"" class=""mybutton"" onclick=""delflow(this);"" value=""删除所选"" />
                <input type=""button"" class=""mybutton"" onclick=""exportFlow();"" value=""导出流程"" />
                <input type=""button"" class=""mybutton"" onclick=""importFlow();"" value=""导入流程"" />
            </td>
        </tr>
    </table>
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>
<script type=""text/javascript"">
    var appid = '");
            EndContext();
            BeginContext(958, 17, false);
#line 15 "Areas\LorbeRiaCore\Views\FlowDesigner\List.cshtml"
            // Write HTML-encodes the value and writes nothing for null, so a missing appId gives
            // appid = ''.
            Write(ViewData["appId"]);

#line default
#line hidden
            EndContext();
            BeginContext(975, 24, true);
            WriteLiteral("\';\r\n    var iframeid = \'");
            EndContext();
            BeginContext(1000, 17, false);
#line 16 "Areas\LorbeRiaCore\Views\FlowDesigner\List.cshtml"
                // Becomes iframeid, which importFlow passes as openerid to the import window.
                Write(ViewData["tabId"]);

#line default
#line hidden
            EndContext();
            BeginContext(1017, 22, true);
            WriteLiteral("\';\r\n    var typeid = \'");
            EndContext();
            BeginContext(1040, 18, false);
#line 17 "Areas\LorbeRiaCore\Views\FlowDesigner\List.cshtml"
               // Sent as typeid with the first grid request and again on every query call.
               Write(ViewData["typeId"]);

#line default
#line hidden
            EndContext();
            BeginContext(1058, 1852, true);
            // Multiselect supplies the selarrrow list that delflow and exportFlow read;
            // loadComplete expects userData with total, pagesize and pagenumber, and currentPage
            // keeps the page size, not a page index.
            WriteLiteral(@"';
    var currentPage, currentNumber;
    $(function ()
    {
        $(""#listtable"").jqGrid({
            url: ""Query"",
            postData: {appid: appid, typeid: typeid },
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['流程名称', '创建时间', '创建人', '状态', '备注','操作'],
            colModel: [
                { name: 'Name', index: 'Name', width: 310 },
                { name: 'CreateDate', index: 'CreateDate', width: 110 },
                { name: 'CreateUser', index: 'CreateUser', width: 80 },
                { name: 'Status', index: 'Status', width: 50 },
                { name: 'Note', index: 'Note', sortable: false},
                { name: 'Opation', index: '', sortable: false, width: 70 }
            ],
            sortname: ""CreateDate"",
            sortorder: ""asc"",
            height: '100%',
            width: $(window).width(),
            multiselect: true,
            loadComplete: function () {
                var gridObj = $(""#listtable"");
  ");
            // query replaces postData entirely, so it has to resend appid and typeid along with
            // the name filter; the pager is built with the function name "query" so that paging
            // goes back through it.
            WriteLiteral("              var records = gridObj.getGridParam(\"userData\");\r\n                currentPage = records.pagesize;\r\n                currentNumber = records.pagenumber;\r\n                $(\".buttondiv\").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, \"query\"));\r\n            }\r\n        });\r\n\r\n    });\r\n    $(window).resize(function ()\r\n    {\r\n        $(\"#listtable\").setGridWidth($(window).width());\r\n    });\r\n    function query(size, number)\r\n    {\r\n        var data = {\r\n            flow_name: $(\"#flow_name\").val(), appid: appid, typeid: typeid, pagesize: size, pagenumber: number\r\n        };\r\n        $(\"#listtable\").setGridParam({ postData: data }).trigger(\"reloadGrid\");\r\n    }\r\n    function openflow(id, flowName)\r\n    {\r\n        top.openApp(\"/LorbeRiaCore/FlowDesigner/Index1?flowid=\" + id + \"&");
            EndContext();
            BeginContext(2911, 27, false);
#line 109 "Areas\LorbeRiaCore\Views\FlowDesigner\List.cshtml"
                   Write(Html.Raw(JsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(2938, 141, true);
            // A new flow opens the same editor with isnewflow=1 and a fresh id from
            // RoadUI.Core.newid instead of an existing flow id.
            WriteLiteral("\", 0, \"编辑\" + flowName + \"流程\", id);\r\n    }\r\n    function newflow()\r\n    {\r\n        top.openApp(\"/LorbeRiaCore/FlowDesigner/Index1?isnewflow=1&");
            EndContext();
            BeginContext(3080, 27, false);
#line 116 "Areas\LorbeRiaCore\Views\FlowDesigner\List.cshtml"
                                            Write(Html.Raw(JsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(3107, 1151, true);
            // delflow sends the selected ids joined with commas, status 3 and the token in a
            // synchronous post, and reloads the current page only when the response is exactly
            // "1".
            WriteLiteral(@""", 0, ""新建流程"", RoadUI.Core.newid(false));
    }
    function delflow(but)
    {
        rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要删除的流程!"");
            return false;
        }
        if (!confirm('您真的要删除流程吗?'))
        {
            return false;
        }
        var url = ""UnInstall?appid="" + appid;
        $.ajax({
            url: url, async: false, cache: false,
            data: { flowid: rowIds.join(','), status: 3, ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val() },
            type: ""post"", success: function (txt)
            {
                if (""1"" == txt)
                {
                    alert(""删除成功!"");
                    query(currentPage, currentNumber);
                }
            }
        });
    }
    function exportFlow(flowID)
    {
        rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
     ");
            WriteLiteral("       alert(\"您没有选择要导出的流程!\");\r\n            return false;\r\n        }\r\n        var url = \"Export?flowid=\" + rowIds.join(\',\') + \"&");
            EndContext();
            BeginContext(4259, 27, false);
#line 158 "Areas\LorbeRiaCore\Views\FlowDesigner\List.cshtml"
                                                      // Export is reached by navigating the window with
                                                      // the selected ids, with no confirmation step.
                                                      Write(Html.Raw(JsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(4286, 103, true);
            WriteLiteral("\";\r\n        window.location = url;\r\n    }\r\n    function importFlow()\r\n    {\r\n        var url = \"Import?");
            EndContext();
            BeginContext(4390, 27, false);
#line 164 "Areas\LorbeRiaCore\Views\FlowDesigner\List.cshtml"
                                // The import page opens in a fixed 400 by 200 window that cannot
                                // be resized, with this page as its opener.
                                Write(Html.Raw(JsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(4417, 160, true);
            WriteLiteral("\";\r\n        new RoadUI.Window().open({ title: \"导入流程\", width: 400, height: 200, url: url, opener: window, openerid: iframeid, resize: false });\r\n    }\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        private static string JsString(object value)
        {
            // Returns an empty string for null; otherwise it encodes ToString() with the default
            // JavaScript encoder so the text can sit inside a quoted JS string.
            return value == null ? string.Empty : System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(value.ToString());
        }
        /// <summary>
        /// These injected properties are set before ExecuteAsync runs; only Html is used here, for
        /// the token and for Raw.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
