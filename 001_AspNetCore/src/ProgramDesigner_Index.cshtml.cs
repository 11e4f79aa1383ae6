/*
 * Renders a two-pane admin page. A 220px-wide left cell holds an iframe that loads Tree, and the
 * right cell holds an iframe that loads List. Both frame requests carry the same query string,
 * taken from ViewData["query"]. Body scrolling is switched off so each iframe scrolls on its own,
 * and a ready handler sizes both frames from the window height.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\Index.cshtml"
using System.Linq.Expressions;

#line default
#line hidden
#line 2 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\Index.cshtml"
using Microsoft.AspNetCore.Html;

#line default
#line hidden
#line 3 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\Index.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#line 4 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\Index.cshtml"
using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
    /// <summary>
    /// Ties the class to its view source by a SHA1 checksum and an app-relative path, which the
    /// hosting layer can use to tell whether the view has changed.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"7c1ea7a04d2e3db1feb95cb2998985f93e6464de", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral(@"<style type=""text/css"">
    body { overflow: hidden; margin: 0; padding: 0; }
</style>
<table cellpadding=""0"" cellspacing=""0"" border=""0"" width=""100%"">
    <tr>
        <td style=""width: 220px; vertical-align: top; padding: 5px 5px 0 5px;"">
            <iframe id=""Iframe1"" frameborder=""0"" scrolling=""auto""");
            // Starts the src attribute of the tree frame; the last argument says two value parts
            // follow: the fixed "Tree?" and the query.
            BeginWriteAttribute("src", " src=\"", 311, "\"", 350, 2);
            WriteAttributeValue("", 317, "Tree?", 317, 5, true);
#line 17 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\Index.cshtml"
// Passed as non-literal, so the query is HTML-encoded inside the attribute: for the query
// "a=1&b=2" the markup holds src="Tree?a=1&amp;b=2", which the browser reads back as Tree?a=1&b=2.
WriteAttributeValue("", 322, ViewData["query"], 322, 28, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@" style=""width:100%;margin:0;padding:0;""></iframe>
        </td>
        <td class=""organizesplit"" style=""margin: 0; padding: 0;"">
            <iframe id=""Iframe2_ProgramDesigner"" frameborder=""0"" scrolling=""auto""");
            // Built the same way as the tree frame, so the list frame receives an identical query
            // string after "List?".
            BeginWriteAttribute("src", " src=\"", 565, "\"", 604, 2);
            WriteAttributeValue("", 571, "List?", 571, 5, true);
#line 20 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\Index.cshtml"
WriteAttributeValue("", 576, ViewData["query"], 576, 28, false);

#line default
#line hidden
            EndWriteAttribute();
            // Runs once on DOM ready. The left frame gets the window height minus 5, matching its
            // cell's 5px top padding, while the unpadded right frame takes the full height; a
            // 700px window gives 695 and 700.
            WriteLiteral(@" style=""width:100%;margin:0;padding:0;""></iframe>
        </td>
    </tr>
</table>
<script type=""text/javascript"">
    $(function () {
        var height = $(window).height();
        $('#Iframe1').attr('height', height - 5);
        $('#Iframe2_ProgramDesigner').attr('height', height);
    });
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These helpers are assigned by the view activator through property injection before
        /// ExecuteAsync runs.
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
