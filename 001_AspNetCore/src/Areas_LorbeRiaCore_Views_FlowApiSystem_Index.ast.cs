/*
 * Renders the system list page: a search bar, an empty jqGrid table, and a script that fills the
 * grid from a JSON array placed in ViewData["json"]. Name filtering runs in the browser over that
 * array, so searching makes no request. Adding or editing opens the Edit page in a dialog whose
 * opener is this window. Deleting posts the checked row ids and then reloads the page.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    /// <summary>
    /// Links this class to the view at the given path and records a SHA1 checksum of that view's
    /// content.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"7f4ecbf3867277c53541994ed3e676189f71a2c3", @"/Areas/LorbeRiaCore/Views/FlowApiSystem/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowApiSystem_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Nothing here is awaited, so the page is written synchronously.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral(@"<form method=""post"">
    <div class=""querybar"">
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"">
            <tr>
                <td>
                    名称：<input type=""text"" class=""mytext"" style=""width:190px;"" id=""Name"" name=""Name""");
// No values are given, so the search box renders with value="" and starts empty.
BeginWriteAttribute("value", " value=\"", 262, "\"", 270, 0);
EndWriteAttribute();
WriteLiteral(@" />
                    <input type=""button"" name=""Search"" onclick=""loadData();"" value=""&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;"" class=""mybutton"" />
                    <input type=""button"" onclick=""edit(); return false;"" value=""添加系统"" class=""mybutton"" />
                    <input type=""button"" onclick=""return del();"" name=""DeleteBut"" value=""删除所选"" class=""mybutton"" />
                </td>
            </tr>
        </table>
    </div>
    <table id=""listtable""></table>
    <script type=""text/javascript"">
        var appid = '");
#line 15 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowApiSystem\Index.cshtml"
               // Write HTML-encodes appId and tabId into single-quoted script strings. edit() and
               // del() then pass them on in their Edit and Delete URLs.
               Write(ViewData["appId"]);

#line default
#line hidden
WriteLiteral("\';\r\n        var iframeid = \'");
#line 16 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowApiSystem\Index.cshtml"
                   Write(ViewData["tabId"]);

#line default
#line hidden
WriteLiteral("\';\r\n        var dialog = top.mainDialog || new RoadUI.Window();\r\n        var rows = ");
#line 18 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowApiSystem\Index.cshtml"
              // Html.Raw inserts the JSON unencoded so that it parses as a script literal. The
              // script expects an array whose items have id and Name, because loadData reads
              // rows[i].id and rows[i].Name.
              Write(Html.Raw(ViewData["json"]));

#line default
#line hidden
// rowNum is set to the array length, so every matching row fits on one grid page.
WriteLiteral(@";
        $(function () {
            $(""#listtable"").jqGrid({
                datatype: ""local"",
                colNames: ['系统名称', '系统标识', '调用KEY', '系统说明', '排序', ''],
                colModel: [
                    { name: 'Name', index: 'Name' },
                    { name: 'SystemCode', index: 'SystemCode' },
                    { name: 'SystemIP', index: 'SystemIP' },
                    { name: 'Note', index: 'Note' },
                    { name: 'Sort', index: 'Sort', sorttype: 'integer', width: 50 },
                    { name: 'Opation', index: 'Opation', sortable: false, width: 80 },
                ],
                multiselect: true,
                height: $(window).height() - 130,
                rowNum: rows.length
            });
            loadData();
        });
        $(window).resize(function () {
            $(""#listtable"").setGridWidth($(window).width());
        });
        function loadData() {
            var name = $.trim($(""#Name"").val()).toLowerCase();
     ");
// loadData trims and lowercases the search text, clears the grid, and re-adds each row whose
// lowercased Name contains that text. For example, " Flo " becomes "flo", which matches "MyFlow"
// at index 2, and an empty box keeps every row. In edit(), a missing id sends an empty systemid,
// and the dialog id is "window_" plus appid with its dashes removed.
WriteLiteral(@"       $(""#listtable"").jqGrid('clearGridData');
            for (var i = 0; i < rows.length; i++) {
                if (name.length == 0 || rows[i].Name.toLowerCase().indexOf(name) >= 0) {
                    $(""#listtable"").jqGrid('addRowData', rows[i].id, rows[i]);
                }
            }
            $(""#listtable"").setGridWidth($(window).width());
        }
       
        function edit(id) {
            dialog.open({
                id: ""window_"" + appid.replaceAll('-', ''),
                title: ""编辑"",
                width: 700,
                height: 350,
                url: 'Edit?systemid=' + (id || """") + '&appid=' + appid + ""&tabid="" + iframeid,
                opener: window,
                openerid: iframeid
            });
        }
        function checkAll(checked) {
            $(""input[name='checkbox_app']"").prop(""checked"", checked);
        }
        function del() {
            var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
          ");
// del reads the ids checked through multiselect and stops with false if none are checked or the
// confirm is cancelled. Otherwise it posts the ids joined by commas, alerts the reply, and reloads
// by reassigning window.location.
WriteLiteral(@"  if (rowIds.length == 0) {
                alert(""您没有选择要删除的系统!"");
                return false;
            }
            if (!confirm('您真的要删除所选系统吗?')) {
                return false;
            }
            $.ajax({
                url: ""Delete?appid="" + appid + ""&tabid="" + iframeid,
                type: ""post"",
                data: {
                    ""ids"": rowIds.join(',')
                },
                success: function (txt) {
                    alert(txt);
                    window.location = window.location;
                }
            });
            return true;
        }
    </script>
</form>");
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
