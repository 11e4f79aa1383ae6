/*
 * Renders a second flow list, fed by posting to "QueryDelete", whose script offers two server
 * actions: reply posts one flow id to "Reply", and delform posts the selected ids to "UnInstall"
 * with thoroughdelete set to 1. It shares the first page's layout, its ViewData inputs (appId,
 * tabId, typeId and the "query" fragment) and its antiforgery pattern, and both posting functions
 * read the form's hidden token. Unlike the first page, query here falls back to the stored page
 * size and number when called with no arguments, so a search keeps the current page.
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
    /// Names the view source and its SHA1 checksum so a changed view file can be told apart from
    /// this class.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"e6c8a0268fb48e4015cf235de134533fbbe804ba", @"/Areas/LorbeRiaCore/Views/FlowDesigner/ListDelete.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowDesigner_ListDelete : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 26, true);
            WriteLiteral("<form method=\"post\">\r\n    ");
            EndContext();
            BeginContext(27, 23, false);
#line 2 "Areas\LorbeRiaCore\Views\FlowDesigner\ListDelete.cshtml"
// The hidden __RequestVerificationToken input that both reply and delform read by name; it has to
// stay inside the form and be written before the script runs.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(50, 625, true);
            // A single action button calls delform; reply has no button here, and the script never
            // calls it.
            WriteLiteral(@"
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""99%"" align=""center"">
        <tr>
            <td align=""left"" height=""35"">
                名称：<input type=""text"" class=""mytext"" style=""width:260px;"" id=""flow_name"" value="""" name=""flow_name"" />
                <input type=""button"" class=""mybutton"" onclick=""query()"" value="" 查 询 "" />
                <input type=""button"" class=""mybutton"" onclick=""delform(this);"" value=""彻底删除"" />
            </td>
        </tr>
    </table>
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>
<script type=""text/javascript"">
    var appid = '");
            EndContext();
            BeginContext(676, 17, false);
#line 15 "Areas\LorbeRiaCore\Views\FlowDesigner\ListDelete.cshtml"
            // HTML-encoded into a single-quoted JS literal; null writes nothing and leaves appid
            // as ''.
            Write(ViewData["appId"]);

#line default
#line hidden
            EndContext();
            BeginContext(693, 24, true);
            WriteLiteral("\';\r\n    var iframeid = \'");
            EndContext();
            BeginContext(718, 17, false);
#line 16 "Areas\LorbeRiaCore\Views\FlowDesigner\ListDelete.cshtml"
                // Assigned to iframeid; no function on this page reads it.
                Write(ViewData["tabId"]);

#line default
#line hidden
            EndContext();
            BeginContext(735, 22, true);
            WriteLiteral("\';\r\n    var typeid = \'");
            EndContext();
            BeginContext(758, 18, false);
#line 17 "Areas\LorbeRiaCore\Views\FlowDesigner\ListDelete.cshtml"
               // Posted as typeid with the first grid load and with every query call.
               Write(ViewData["typeId"]);

#line default
#line hidden
            EndContext();
            BeginContext(776, 1933, true);
            // The grid matches the first list page except for its data URL, QueryDelete;
            // multiselect supplies the selarrrow list that delform reads.
            WriteLiteral(@"';
    var currentPage, currentNumber;
    $(function ()
    {
        $(""#listtable"").jqGrid({
            url: ""QueryDelete"",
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
                var gridObj = $(""#listtable""");
            // When called with no arguments, query uses the stored values: after a load whose
            // userData held pagesize 20 and pagenumber 3, query() sends 20 and 3. A stored 0 is
            // falsy and falls through to the stored value as well.
            WriteLiteral(");\r\n                var records = gridObj.getGridParam(\"userData\");\r\n                currentPage = records.pagesize;\r\n                currentNumber = records.pagenumber;\r\n                $(\".buttondiv\").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, \"query\"));\r\n            }\r\n        });\r\n\r\n    });\r\n    $(window).resize(function ()\r\n    {\r\n        $(\"#listtable\").setGridWidth($(window).width());\r\n    });\r\n    function query(size, number)\r\n    {\r\n        var data = {\r\n            flow_name: $(\"#flow_name\").val(), appid: appid, typeid: typeid, pagesize: size || currentPage, pagenumber: number || currentNumber\r\n        };\r\n        $(\"#listtable\").setGridParam({ postData: data }).trigger(\"reloadGrid\");\r\n    }\r\n    function reply(id, flowname)\r\n    {\r\n        if (!confirm(\"您真的还原该流程吗?\")) {\r\n            return false;\r\n        }\r\n        $.ajax({\r\n            url: \"Reply?");
            EndContext();
            BeginContext(2711, 27, false);
#line 85 "Areas\LorbeRiaCore\Views\FlowDesigner\ListDelete.cshtml"
                // Appends the JavaScript-encoded "query" fragment, written raw so its escapes
                // reach the script unchanged.
                Write(Html.Raw(JsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(2739, 753, true);
            // The post is synchronous; it shows either a fixed message for "1" or the raw response
            // text, then reloads the current page whatever the result.
            WriteLiteral(@""",
            type: ""post"",
            data: { ""flowid"": id, ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val()},
            async: false,
            cache: false,
            success: function (txt)
            {
                alert(""1"" == txt ? ""删除成功!"" : txt);
                query(currentPage, currentNumber);
            }
        });
    }
    function delform()
    {
        rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要彻底删除的流程!"");
            return false;
        }
        if (!confirm(""此操作会彻底删除所选流程及数据，确认要删除吗?""))
        {
            return false;
        }
        $.ajax({
            url: ""UnInstall?");
            EndContext();
            BeginContext(3494, 27, false);
#line 119 "Areas\LorbeRiaCore\Views\FlowDesigner\ListDelete.cshtml"
                // The same encoded fragment, this time added to the UnInstall URL.
                Write(Html.Raw(JsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(3522, 416, true);
            // Sends the comma-joined selected ids with thoroughdelete 1, then alerts the raw
            // response and reloads whether or not the call succeeded.
            WriteLiteral(@""",
            type: ""post"",
            data: { ""flowid"": rowIds.join(','), ""thoroughdelete"": 1, ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val()},
            async: false,
            cache: false,
            success: function (txt)
            {
                alert(txt);
                query(currentPage, currentNumber);
            }
        });
    }
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        private static string JsString(object value)
        {
            // Null gives an empty string; any other value is turned into text and
            // JavaScript-encoded before Html.Raw writes it.
            return value == null ? string.Empty : System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(value.ToString());
        }
        /// <summary>
        /// Injected before the page runs; only Html is used, for the antiforgery token and raw
        /// output.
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
