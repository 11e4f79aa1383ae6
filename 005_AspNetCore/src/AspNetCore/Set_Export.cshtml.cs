/*
 * Renders a program's export field list as a jqGrid table, built in the browser from a JSON array
 * in ViewData["list"]. Buttons copy the list fields, add a field, or delete the selected fields.
 * Every action URL gets ViewData["query"] appended, so that entry must carry whatever context the
 * controller needs on each request. Copy and delete post by AJAX, show the reply text and reload
 * the page. Adding a field navigates to Set_Export_Edit.
 */
#pragma checksum "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Export.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "bee2a58a9b820afe03c06372c357bf0a97c95315"
namespace AspNetCore {
    using System.Dynamic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"bee2a58a9b820afe03c06372c357bf0a97c95315", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Export.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_Export : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 475, true);
            WriteLiteral(@"<form id=""form1"" method=""post"">
    <div>
        <table id=""listtable""></table>
    </div>
    <div class=""buttondiv"">
        <input type=""button"" class=""mybutton"" onclick=""copyListFields(this);"" value=""复制列表字段"" />
        <input type=""button"" class=""mybutton"" onclick=""edit('');"" value=""添加字段"" />
        <input type=""button"" value=""删除所选"" name=""delete"" onclick=""return del();"" class=""mybutton"" />
    </div>
</form>
<script type=""text/javascript"">
    var rows = ");
            EndContext();
            BeginContext(476, 26, false);
#line 14 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Export.cshtml"
          // Html.Raw inserts "list" unencoded as a script expression, so it must be a JavaScript
          // array literal of row objects. rowNum is set to rows.length, so every row appears on
          // one page. Values for the 'opation' column come from the row objects themselves,
          // because the grid does not build them.
          Write(Html.Raw(ViewData["list"]));

#line default
#line hidden
            EndContext();
            BeginContext(502, 1069, true);
            WriteLiteral(@";
    $(function () {
        $(""#listtable"").jqGrid({
            datatype: ""local"",
            colNames: ['字段名称', '显示名称', '显示方式', '数据类型', '对齐方式', '显示宽度', '显示顺序', '操作'],
            colModel: [
                {name: 'fieldName', index: 'fieldName'},
                {name: 'showName', index: 'showName'},
                {name: 'showType', index: 'showType'},
                {name: 'dataType', index: 'dataType'},
                {name: 'align', index: 'align'},
                {name: 'width', index: 'width'},
                {name: 'sort', index: 'sort'},
                {name: 'opation', index: '', sortable: false, align: ""left"", width: 60}
            ],
            multiselect: true,
            height:""100%"",
            rowNum: rows.length,
            width: $(window).width(),
            data: rows
        });
    });

    function copyListFields(but) {
        if(!confirm(""此操作将清空现有字段,确定要复制吗?"")){
            return false;
        }
        $(but).prop(""disabled"", true);
    ");
            // copyListFields asks for confirmation because copying clears the existing fields. It
            // disables the button and reloads the page after the reply. The query here follows a
            // literal "?", so ViewData["query"] must not start with one.
            WriteLiteral("    $.ajax({\r\n            url: \"Copy_Export?");
            EndContext();
            BeginContext(1572, 27, false);
#line 45 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Export.cshtml"
                            Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            EndContext();
            BeginContext(1599, 307, true);
            WriteLiteral(@""",
            data: {},
            type: ""post"",
            success: function (txt) {
                alert(txt);
                window.location = window.location;
            }
        });
    }

    function edit(id) {
        window.location = ""Set_Export_Edit?exportid="" + (id || """") + ""&");
            EndContext();
            BeginContext(1907, 27, false);
#line 58 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Export.cshtml"
                                                                                           // id || "" turns a missing id into an empty
                                                                                           // exportid, which is how the add button's edit('')
                                                                                           // opens a blank editor. The query is joined with "&"
                                                                                           // after exportid.
                                                                                           Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            EndContext();
            BeginContext(1934, 347, true);
            WriteLiteral(@""";
    }
    function del() {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length === 0) {
            alert(""您没有选择要删除的字段!"");
            return false;
        }
        if (!confirm('您真的要删除所选字段吗?')) {
            return false;
        }
        $.ajax({
            url: ""Delete_Export?");
            EndContext();
            BeginContext(2282, 27, false);
#line 67 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Export.cshtml"
                              // del() reads the checked row ids from selarrrow. With none checked
                              // it alerts and returns false without posting. Otherwise it posts
                              // them comma-joined, so ["3","7"] is sent as ids=3,7.
                              Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            EndContext();
            BeginContext(2309, 264, true);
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
        /// Set by the Razor runtime before ExecuteAsync runs. Html is IHtmlHelper&lt;dynamic&gt; to
        /// match the page's model type.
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
