/*
 * Renders the button list for a program: an empty table that jqGrid fills in the browser from an
 * array ViewData["list"] supplies, plus add and delete buttons. Adding or editing navigates to
 * Set_Button_Edit with a button id, empty for a new button. Deleting posts the checked row ids,
 * comma-joined, to Delete_Set_Button and then reloads the page. Both URLs carry ViewData["query"]
 * appended as-is.
 */
#pragma checksum "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Button.cshtml" "SHA1" "b8e2560e02e64e8aa69d0d6cab3b2995ce8a95ae"

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Abstractions;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Razor.TagHelpers;
    using Microsoft.AspNetCore.Mvc.ViewComponents;

    #line default
    #line hidden
    #line 1 "/Areas/LorbeRiaCore/Views/_ViewImports.cshtml"
using LorbeRia.Mvc.Application;

#line default
#line hidden
    #line 1 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Button.cshtml"
using LorbeRia.Data;

#line default
#line hidden
    /// <summary>
    /// Based on RazorPage&lt;dynamic&gt;, so this page has no typed model and draws everything from
    /// ViewData.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b8e2560e02e64e8aa69d0d6cab3b2995ce8a95ae", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Button.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_Button : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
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
#line 6 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Button.cshtml"
          // ViewData["list"] is emitted unencoded as a script expression, so it must be a
          // JavaScript array literal. rows.length then sets rowNum so every row shows on one page;
          // for example, 12 rows give rowNum 12.
          Write(Html.Raw(ViewData["list"]));

#line default
#line hidden
            // Each colModel name must match a property of the row objects, such as buttonName or
            // sort, or that column stays blank. multiselect adds the checkboxes whose ids del()
            // reads.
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
            data: rows,
            loadComplete: function () {
                var gridObj = $(""#listtable"");
                gridObj.setGridWidth($(window).width());
            }
        });
    });

    function checkAll(checked) {
        $(""input[name='checkbox_app']"").prop(""checked"", checked);
    }
    function edit(id) {
        window.location = ""Set_B");
            // The split literal joins to Set_Button_Edit. The expression id || "" turns a missing
            // id into an empty buttonid, and the add button passes an empty string explicitly to
            // get the same result.
            WriteLiteral("utton_Edit?buttonid=\" + (id || \"\") + \"&");
#line 33 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Button.cshtml"
                                                                             Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            // selarrrow holds the ids of the checked rows. With none checked, the function stops
            // before the confirm prompt and posts nothing.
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
#line 44 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Button.cshtml"
                             Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            // Ids travel as one comma-joined string, for example "a,b". Assigning window.location
            // to itself reloads the page so the grid is rebuilt from fresh list data.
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
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator fills these RazorInject properties before ExecuteAsync runs. Html is
        /// the one this page calls, to emit list and query unencoded.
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
