/*
 * Emits a fixed HTML table for a hidden field's settings: the bound-field dropdown plus a default
 * value that can be typed or picked from a list. The page writes only literal text, so the model
 * and the injected helpers go unused.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Html;
    using System.Text.Encodings.Web;
    /// <summary>
    /// Pairs the view path with a SHA1 checksum of its source.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8256b14a1672098bae73e0e37111942de4952966", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Hidden.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Hidden : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Declared async to match the override even though nothing is awaited, which is why
        /// warning 1998 is suppressed around it.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 673, true);
            // Choosing an option in defaultvalueselect calls insertElementText on the parent
            // window, passing the defaultvalue textarea and the chosen value. The markup therefore
            // works only when it is loaded in a frame whose parent defines that function. Both
            // selects start empty.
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
");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the view activator before rendering, and unused by this page.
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
