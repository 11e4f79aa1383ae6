/*
 * Renders the property form for a rich text editor field: a bound-field select, a choice of three
 * editor toolbars, and width and height boxes. ExecuteAsync writes one fixed block of HTML and
 * script with no model data, so every request gets the same markup, and the controls are
 * identified only by their element ids and names.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"d44a896e56152ed890bc610801bab8f3d5789f06", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Html.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Html : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Nothing here is awaited, so the returned task is already complete when the single write
        /// returns. Disabling warning 1998 is what lets an async method have no await.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The three toolbar radios share the name toolbar, so at most one can be checked. Each
            // value is a text naming a formLoad member for the full, concise or minimal groups,
            // not the toolbar itself. The select is emitted with no options, and initSelect2 finds
            // it by the id bindfiled, so renaming that id breaks the lookup.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""95%"" class=""formtable"">
    <tr>
        <th style=""width:80px;"">绑定字段：</th>
        <td><select class=""myselect2"" id=""bindfiled"" style=""width:270px""></select></td>
    </tr>
    <tr>
        <th>工具栏：</th>
        <td>
            <input type=""radio"" id=""toolbar_0"" name=""toolbar"" value=""formLoad.ckeditor_toolbarFullGroups"" /><label for=""toolbar_0"">完整</label>
            <input type=""radio"" id=""toolbar_1"" name=""toolbar"" value=""formLoad.ckeditor_toolbarMessageGroups"" /><label for=""toolbar_1"">简洁</label>
            <input type=""radio"" id=""toolbar_2"" name=""toolbar"" value=""formLoad.ckeditor_toolbarMobileGroups"" /><label for=""toolbar_2"">极简</label>
        </td>
    </tr>
    <tr>
        <th>宽度：</th>
        <td><input type=""text"" id=""width"" class=""mytext"" style=""width:270px;"" /> </td>
    </tr>
    <tr>
        <th>高度：</th>
        <td><input type=""text"" id=""height"" class=""mytext"" style=""width:270px"" /> </td>
    </tr>
</table>
<script type=""text/javascript"">
    function initSelect2() {
        new RoadUI.Select().init2($(""#bindfiled""));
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
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
