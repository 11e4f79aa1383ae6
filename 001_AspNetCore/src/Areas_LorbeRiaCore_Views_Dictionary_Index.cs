/*
 * Lays out the dictionary admin screen as two side-by-side iframes. The left one loads Tree with
 * the page's query, and the right one loads Body for the root entry. The frames reach each other
 * by position. Tree's click handler points parent.frames[1] at Body, and Sort calls
 * parent.frames[0].reLoad, so those indexes depend on the iframes keeping this order in the
 * markup. A ready handler then sizes both frames from the window height.
 */
namespace AspNetCore
{
    #line 1 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Index.cshtml"
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line 3 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Index.cshtml"
    using LorbeRia.Model;

#line default
#line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"036d7eb35c58127a7e14de55e1e985630b388973", @"/Areas/LorbeRiaCore/Views/Dictionary/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_Dictionary_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""0"" border=""0"" width=""100%"">
    <tr>
        <td style=""width: 230px; vertical-align: top; padding: 5px 5px 0 5px;"">
            <iframe id=""Iframe1"" frameborder=""0"" scrolling=""auto""");
            // The src is "Tree?" followed by ViewData["query"], so this query is expected without
            // a leading question mark. A query of "a=1&b=2" gives "Tree?a=1&b=2", and an empty one
            // leaves "Tree?".
            BeginWriteAttribute("src", " src=\"", 221, "\"", 260, 2);
            WriteAttributeValue("", 227, "Tree?", 227, 5, true);
#line 6 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Index.cshtml"
WriteAttributeValue("", 232, ViewData["query"], 232, 28, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@" style=""width:100%;margin:0;padding:0;""></iframe>
        </td>
        <td class=""organizesplit"">
            <iframe id=""Iframe2"" frameborder=""0"" scrolling=""auto""");
            // This src is made of four parts: "Body?id=", the root id, "&" and the query. A rootId
            // of 5 with query "a=1" gives "Body?id=5&a=1".
            BeginWriteAttribute("src", " src=\"", 428, "\"", 490, 4);
            WriteAttributeValue("", 434, "Body?id=", 434, 8, true);
#line 9 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Index.cshtml"
// The values are HTML-attribute encoded, so an & inside the query is written as &amp;. The browser
// decodes it back when it reads src.
WriteAttributeValue("", 442, ViewData["rootId"], 442, 19, false);

#line default
#line hidden
            WriteAttributeValue("", 461, "&", 461, 1, true);
#line 9 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Index.cshtml"
WriteAttributeValue("", 462, ViewData["query"], 462, 28, false);

#line default
#line hidden
            EndWriteAttribute();
            // The heights are the window height minus 10 and minus 8 pixels. They are measured
            // once at document ready, so later window resizes leave the frames at their first
            // height.
            WriteLiteral(@" style=""width:100%;margin:0;padding:0;""></iframe>
        </td>
    </tr>
</table>
<script type=""text/javascript"">
    $(function () {
        var height = $(window).height();
        $('#Iframe1').attr('height', height - 10);
        $('#Iframe2').attr('height', height - 8);
    });
</script>");
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
