/*
 * Shows the button list for a program in a jqGrid table that the browser builds from the ViewData
 * list, with one button to add a button and one to delete the checked rows. edit sends the window
 * to Set_Button_Edit with the button id and the query text. del posts the checked row ids to
 * Delete_Set_Button and reloads the page on success. The dynamic model is never read; the page
 * depends only on the ViewData keys list and query.
 */
#pragma checksum "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Button.cshtml" "SHA1" "eb60fa3720e92207f189f537c834156c74673905"
namespace AspNetCore
{
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"eb60fa3720e92207f189f537c834156c74673905", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Button.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_Button : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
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
        <input type=""button"" class=""mybutton"" onclick=""edit('');"" value=""添加按钮"" />
        <input type=""button"" value=""删除所选"" name=""delete"" onclick=""return del();"" class=""mybutton"" />
    </div>
</form>
<script type=""text/javascript"">
    var rows = ");
            EndContext();
            BeginContext(379, 26, false);
#line 11 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Button.cshtml"
       // The list value is written raw as the right-hand side of var rows, so it must be a
       // JavaScript array literal. Its items need the keys named in colModel, and rows.length sets
       // rowNum, so every row appears on one page.
       Write(Html.Raw(ViewData["list"]));

#line default
#line hidden
            EndContext();
            BeginContext(405, 939, true);
            // multiselect adds a checkbox to each row. del reads the checked row ids through
            // selarrrow.
            WriteLiteral(@";
    $(function () {
        $(""#listtable"").jqGrid({
            datatype: ""local"",
            colNames: ['按钮名称', '图标', '类型', '权限控制', '排序', '操作'],
            colModel: [
                { name: 'buttonName', index: 'ButtonName'},
                { name: 'ico', index: 'Ico'},
                { name: 'showType', index: 'ShowType'},
                { name: 'isValidate', index: 'IsValidateShow'},
                { name: 'sort', index: 'Sort'},
                { name: 'opation', index: '', sortable: false, align: ""left""}
            ],
            multiselect: true,
            height:""100%"",
            rowNum: rows.length,
            width: $(window).width(),
            data: rows
        });
    });

    function checkAll(checked) {
        $(""input[name='checkbox_app']"").prop(""checked"", checked);
    }
    function edit(id) {
        window.location = ""Set_Button_Edit?buttonid="" + (id || """") + ""&");
            EndContext();
            BeginContext(1345, 27, false);
#line 36 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Button.cshtml"
                                                                // edit('') produces Set_Button_Edit?buttonid=&query
                                                                // for a new button. Any falsy id becomes an empty
                                                                // buttonid.
                                                                Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(1372, 350, true);
            // del returns false without posting when no row is checked or the confirm dialog is
            // cancelled. Otherwise it posts the ids joined with commas; for example, rows 3 and 7
            // give "3,7".
            WriteLiteral(@""";
    }
    function del() {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要删除的按钮!"");
            return false;
        }
        if (!confirm('您真的要删除所选按钮吗?')) {
            return false;
        }
        $.ajax({
            url: ""Delete_Set_Button?");
            EndContext();
            BeginContext(1723, 27, false);
#line 50 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Button.cshtml"
                                 // The query text follows a '?' here but an & in edit, so the same
                                 // text must work in both places: pairs with no leading ? or &.
                                 Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(1750, 265, true);
            WriteLiteral(@""",
            data: { ""ids"": rowIds.join("","") },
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
        /// These properties are set by the page activator before ExecuteAsync runs. Only Html is
        /// used in this page.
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
