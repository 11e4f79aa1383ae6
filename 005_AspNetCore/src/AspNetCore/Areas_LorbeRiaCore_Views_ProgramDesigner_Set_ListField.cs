/*
 * Renders the list-field settings page: an empty table that jqGrid fills on the client from rows
 * written into the script out of ViewData["list"]. The add button and the per-row edit links go to
 * Set_ListField_Edit. The delete button posts the selected row ids to DeleteSet_ListField and
 * reloads the page. Both URLs append ViewData["query"], escaped by JsString.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    /// <summary>
    /// Typed to object, so the page reads nothing from Model and takes all its data from ViewData.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4c6232545ced7f1a5ebd186425ceb8815cd19397", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_ListField : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 378, true);
            WriteLiteral(@"<form id=""form1"" method=""post"">
    <div>
        <table id=""listtable""></table>
    </div>
    <div class=""buttondiv"">
        <input type=""button"" class=""mybutton"" onclick=""edit('');"" value=""添加字段"" />
        <input type=""button"" value=""删除所选"" name=""delete"" onclick=""return del();"" class=""mybutton"" />
    </div>
</form>
<script type=""text/javascript"">
    var rows = ");
            EndContext();
            BeginContext(379, 26, false);
            // The list is inserted raw as a JavaScript expression, so ViewData["list"] must
            // already be an array literal whose objects use the column names declared below.
            Write(Html.Raw(ViewData["list"]));
            EndContext();
            BeginContext(405, 1019, true);
            // The grid works on local data only; rowNum is set to rows.length so every row shows
            // on one page, and multiselect provides the selarrrow list that del reads.
            WriteLiteral(@";
    $(function () {
        $(""#listtable"").jqGrid({
            datatype: ""local"",
            colNames: ['字段名称', '显示名称', '显示方式', '对齐方式', '显示宽度', '是否排序', '默认排序', '显示顺序', '操作'],
            colModel: [
                {name: 'fieldName', index: 'fieldName'},
                {name: 'showName', index: 'showName'},
                {name: 'showType', index: 'showType'},
                {name: 'align', index: 'align'},
                {name: 'width', index: 'width'},
                {name: 'isSort', index: 'isSort'},
                {name: 'isDefaultSort', index: 'isDefaultSort'},
                {name: 'sort', index: 'sort'},
                {name: 'opation', index: '', sortable: false, align: ""left""}
            ],
            multiselect: true,
            height:""100%"",
            rowNum: rows.length,
            width: $(window).width(),
            data: rows
        });
    });

    function edit(id) {
        window.location = ""Set_ListField_Edit?fieldid="" + (id || """") + ""&");
            EndContext();
            BeginContext(1425, 27, false);
            // Appended after the "&" in the edit URL; for example edit('') gives
            // Set_ListField_Edit?fieldid=& followed by the query, and edit('7') gives fieldid=7&.
            Write(Html.Raw(JsString(ViewData["query"])));
            EndContext();
            BeginContext(1452, 352, true);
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
            EndContext();
            BeginContext(1805, 27, false);
            // The query forms the delete URL's whole query string, while the ids travel in the
            // post body joined by commas, so selecting rows 3 and 7 sends ids=3,7.
            Write(Html.Raw(JsString(ViewData["query"])));
            EndContext();
            BeginContext(1832, 264, true);
            // After any successful response the page reloads by assigning window.location to
            // itself, so the grid is rebuilt from fresh list data.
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
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Makes any value usable inside a JavaScript string literal: null becomes an empty string,
        /// otherwise ToString is escaped by the default JavaScriptEncoder.
        /// </summary>
        private static string JsString(object value)
        {
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Set through RazorInject before ExecuteAsync runs; Html supplies the Raw calls that
        /// insert the list and the query.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<object> Html { get; private set; }
    }
}
#pragma warning restore 1591
