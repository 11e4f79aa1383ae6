/*
 * Renders the settings dialog for a hidden field: a select for the bound field and a default
 * value. The default value can be typed into a textarea or picked from a select. Both selects are
 * written empty. initSelect2 wraps #bindfiled with RoadUI.Select().init2 but is only defined,
 * never called here.
 */
namespace AspNetCore
{
    #line hidden
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    #nullable restore
    #line 1 "E:\项目\LorbeRia\work\LorbeRiaCore2.9.0\Site\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.Razor;

    #line default
    #line hidden
    #nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c0362177e8c0f3af27ae8b67461157cdf3c2c577", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Hidden.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Hidden : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Nothing is awaited, so the markup is written synchronously in one pass.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Changing #defaultvalueselect passes the #defaultvalue textarea and the chosen
            // option's value to parent.insertElementText. The dialog therefore only works inside a
            // frame whose parent window defines that function. The "bindfiled" id must match the
            // selector in initSelect2.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""95%"" class=""formtable"">
    <tr>
        <th style=""width:80px;"">绑定字段：</th>
        <td><select class=""myselect2"" id=""bindfiled"" style=""width:270px""></select></td>
    </tr>
    <tr>
        <th>默认值：</th>
        <td>
            <div style=""margin-bottom: 6px;""><select class=""myselect"" id=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('defaultvalue'), this.value);"" style=""width:290px""></select></div>
            <div><textarea class=""mytextarea"" id=""defaultvalue"" style=""width:98%; height:50px; margin-right:6px;""></textarea></div>
        </td>
    </tr>
</table>
<script type=""text/javascript"">
    function initSelect2() {
        new RoadUI.Select().init2($(""#bindfiled""));
    }
</script>
");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator fills these through dependency injection. This page uses none of
        /// them.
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
