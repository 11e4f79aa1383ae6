/*
 * Renders the display-column list for one program. The server supplies the rows as a script value
 * in ViewData "list" and a query-string fragment in ViewData "query", and the page hands the rows
 * to a local jqGrid. The add button and each edit go to Set_ListField_Edit, while bulk delete
 * posts the checked row ids to DeleteSet_ListField and then reloads. The query fragment is
 * appended to both URLs so the program context carries from page to page.
 */
#pragma checksum "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "467cdc0ba83eb23002a5924ca5fa6a31ff4ab535"
namespace AspNetCore
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::System.Text.Encodings.Web;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.Extensions.Localization;
    using Microsoft.AspNetCore.Razor.Hosting;
#line 1 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#line 2 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField.cshtml"

#line default
#line hidden
#line 3 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField.cshtml"

#line default
#line hidden
    #line hidden
    /// <summary>
    /// Untyped page: all the data it uses comes through ViewData rather than a model.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"467cdc0ba83eb23002a5924ca5fa6a31ff4ab535", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_ListField : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    <div>\r\n        <table id=\"listtable\"></table>\r\n    </div>\r\n    <div class=\"buttondiv\">\r\n        <input type=\"button\" class=\"mybutton\" onclick=\"edit(\'\');\" value=\"添加字段\" />\r\n        <input type=\"button\" value=\"删除所选\" name=\"delete\" onclick=\"return del();\" class=\"mybutton\" />\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var rows = ");
            // Written unencoded straight into the script as the value of rows, so ViewData "list"
            // must hold a JavaScript array expression; the grid reads rows.length and uses rows as
            // its data.
            Write(Html.Raw(ViewData["list"]));
            // Local data with rowNum equal to the row count shows every row on one page. sorttype
            // integer orders the sort column numerically, so orders 2 and 10 come out 2, 10 rather
            // than the text order 10, 2. multiselect adds the checkboxes that del reads back
            // through selarrrow.
            WriteLiteral(@";
    $(function () {
        $(""#listtable"").jqGrid({
            datatype: ""local"",
            colNames: ['字段名称', '显示名称', '显示方式', '对齐方式', '显示宽度', '排序', '显示顺序', '操作'],
            colModel: [
                {name: 'fieldName', index: 'fieldName'},
                {name: 'showName', index: 'showName'},
                {name: 'showType', index: 'showType'},
                {name: 'align', index: 'align'},
                {name: 'width', index: 'width'},
                {name: 'isSort', index: 'isSort'},
                {name: 'sort', index: 'sort', sorttype:'integer'},
                {name: 'opation', index: '', sortable: false, align: ""left""}
            ],
            sortname: ""sort"",
            sortorder: ""asc"",
            multiselect: true,
            height:""100%"",
            rowNum: rows.length,
            data: rows,
            loadComplete: function () {
                var gridObj = $(""#listtable"");
                gridObj.setGridWidth($(window).width());
            ");
            WriteLiteral(@"}
        });
    });

    function edit(id) {
        window.location = ""Set_ListField_Edit?fieldid="" + (id || """") + ""&");
            // The fragment follows a literal "&", so it must not start with "?"; encoding it for a
            // JavaScript string keeps quotes from ending the URL literal. An empty id from the add
            // button yields an empty fieldid.
            Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));
            WriteLiteral(@""";
    }
    function del() {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要删除的字段!"");
            return false;
        }
        if (!confirm('您真的要删除所选字段吗?')) {
            return false;
        }
        $.ajax({
            url: ""DeleteSet_ListField?");
            // Delete posts the checked ids as one comma-joined string, so rows 3 and 7 become
            // "3,7". del returns false without a request when nothing is checked or the confirm is
            // cancelled; on success it shows the server's text and reloads the page.
            Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));
            WriteLiteral(@""",
            data: { ""ids"": rowIds.join("","")},
            type: ""post"",
            success: function (txt) {
                alert(txt);
                window.location = window.location;
            }
        });
        return true;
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
        /// <summary>
        /// Supplies Raw used above, which writes ViewData values without HTML encoding.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
