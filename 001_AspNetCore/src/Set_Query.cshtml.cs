/*
 * Renders the query-condition list for one program the same way as the display-column list. Rows
 * from ViewData "list" feed a local jqGrid sorted by display order, add and edit go to
 * Set_Query_Edit with a queryid, and bulk delete posts the checked ids to Delete_Set_Query and
 * reloads. ViewData "query" supplies the query-string fragment appended to each URL.
 */
#pragma checksum "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "c4f32224339cd6e264c3d6c23393432ff6a33f59"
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
#line 1 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#line 2 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query.cshtml"

#line default
#line hidden
#line 3 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query.cshtml"

#line default
#line hidden
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c4f32224339cd6e264c3d6c23393432ff6a33f59", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_Query : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    <div>\r\n        <table id=\"listtable\"></table>\r\n    </div>\r\n    <div class=\"buttondiv\">\r\n        <input type=\"button\" class=\"mybutton\" onclick=\"edit(\'\');\" value=\"添加查询\" />\r\n        <input type=\"button\" value=\"删除所选\" name=\"delete\" onclick=\"return del();\" class=\"mybutton\" />\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var rows = ");
            // Inserted unencoded as the rows value, so it must be a JavaScript array expression;
            // its length also sets rowNum so every condition fits on one page.
            Write(Html.Raw(ViewData["list"]));
            // The sort column sorts as integer, so display orders 2 and 10 appear in that order;
            // the operation column has no sort index and cannot be sorted.
            WriteLiteral(@";
    $(function () {
        $(""#listtable"").jqGrid({
            datatype: ""local"",
            colNames: ['字段名称', '显示名称', '操作符', '控件名称', '输入类型', '显示顺序', '操作'],
            colModel: [
                {name: 'fieldName', index: 'fieldName'},
                {name: 'showTitle', index: 'showTitle'},
                {name: 'operator', index: 'operator'},
                {name: 'controlName', index: 'controlName'},
                {name: 'inputType', index: 'inputType'},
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
            }
        });
    });

    functi");
            // This literal continues the word split at the end of the previous one, so the output
            // reads function edit. An empty id from the add button produces an empty queryid.
            WriteLiteral("on edit(id) {\r\n        window.location = \"Set_Query_Edit?queryid=\" + (id || \"\") + \"&");
            // Follows a literal "&", so the fragment carries no leading "?"; JavaScript string
            // encoding keeps its quotes from closing the URL.
            Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));
            WriteLiteral(@""";
    }
    function del() {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要删除的查询!"");
            return false;
        }
        if (!confirm('您真的要删除所选查询吗?')) {
            return false;
        }
        $.ajax({
            url: ""Delete_Set_Query?");
            // The checked ids go as one comma-joined string, such as "4,9". del sends nothing if
            // none are checked or the confirm is declined, and after success it alerts the server
            // text and reloads.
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
</script>

");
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
        /// Supplies Raw used above, which skips HTML encoding.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
