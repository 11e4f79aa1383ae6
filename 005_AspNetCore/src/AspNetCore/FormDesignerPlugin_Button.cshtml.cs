/*
 * Renders the button-control property panel of the form designer as one fixed HTML table. It has
 * inputs for the bound field, the button text and a free-form style textarea, and computes nothing
 * at run time.
 */
namespace AspNetCore
{
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    /// <summary>
    /// The SHA1 checksum ties this class to the Button.cshtml view.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a84062d6411f353eb6d96d34a77ce3b6369253a2", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Button.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Button : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
#line hidden
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // The 545-character literal from offset 0 is the whole view, so one
            // BeginContext/EndContext pair brackets the single write.
            BeginContext(0, 545, true);
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""95%"" class=""formtable"">
    <tr>
        <th style=""width:80px;"">绑定字段：</th>
        <td><select class=""myselect2"" id=""bindfiled"" style=""width:270px""></select></td>
    </tr>
    <tr>
        <th>文本:</th>
        <td><input type=""text"" id=""value"" class=""mytext"" style=""width:270px"" /></td>
    </tr>
    <tr>
        <th>样式:</th>
        <td>
            <textarea class=""mytextarea"" id=""style"" style=""width: 99%; height: 100px;""></textarea>
        </td>
    </tr>
</table>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// These are injected by the framework on page activation, before ExecuteAsync runs.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
