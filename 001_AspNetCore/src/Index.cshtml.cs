/*
 * Builds the two-pane frame page: a fixed 200-pixel left iframe loads the category tree, and a
 * right iframe loads the application list. Both iframes get the same ViewData query string
 * appended after "?". A ready handler then sets both iframes to the window height. The Tree page
 * reaches the list through parent.frames[1], so the list iframe must remain the second frame in
 * this markup.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.IO.Compression;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ModelBinding;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Options;
    using Newtonsoft.Json;
    using LorbeRia.Business;
    using LorbeRia.Model;
    using LorbeRia.Utility;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc.Razor;
    
    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"ba0da8d5c5a6c3e6a72f9622dba0b0ca4b791aac", @"/Areas/LorbeRiaCore/Views/Applibrary/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_Applibrary_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<style type=\"text/css\">\r\n    body { overflow: hidden; margin: 0; padding: 0; }\r\n</style>\r\n<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" width=\"100%\">\r\n    <tr>\r\n        <td style=\"width:200px; vertical-align:top; padding:5px 5px 0 5px;\">\r\n            <iframe id=\"Iframe1\" frameborder=\"0\" scrolling=\"auto\"");
            BeginWriteAttribute("src", " src=\"", 308, "\"", 337, 2);
            WriteAttributeValue("", 314, "Tree?", 314, 5, true);
            // The query value follows "Tree?" directly, so it is expected without a leading "?" or
            // "&". Because it is not literal, it is HTML-encoded as an attribute value. The
            // numeric arguments locate the attribute in the Index.cshtml source.
            WriteAttributeValue("", 319, ViewData["query"], 319, 18, false);
            EndWriteAttribute();
            WriteLiteral(" style=\"width:100%;margin:0;padding:0;\"></iframe>\r\n        </td>\r\n        <td class=\"organizesplit\" style=\"padding:0;\">\r\n            <iframe");
            BeginWriteAttribute("id", " id=\"", 478, "\"", 504, 1);
            // The sizing script below builds its selector from the same iframeid key, so both
            // places must use that key for the height to reach this frame.
            WriteAttributeValue("", 483, ViewData["iframeid"], 483, 21, false);
            EndWriteAttribute();
            WriteLiteral(" frameborder=\"0\" scrolling=\"auto\"");
            BeginWriteAttribute("src", " src=\"", 538, "\"", 567, 2);
            WriteAttributeValue("", 544, "List?", 544, 5, true);
            WriteAttributeValue("", 549, ViewData["query"], 549, 18, false);
            EndWriteAttribute();
            // The tree frame is made 5 pixels shorter to allow for the 5-pixel top padding of its
            // cell. Heights are set once when the page loads and are not updated on resize.
            WriteLiteral(" style=\"width:100%;margin:0;padding:0;\"></iframe>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<script type=\"text/javascript\">\r\n    $(function ()\r\n    {\r\n        var height = $(window).height();\r\n        $('#Iframe1').attr('height', height - 5);\r\n        $('#");
            Write(ViewData["iframeid"]);
            WriteLiteral("').attr('height', height);\r\n    });\r\n</script>");
        }
        #pragma warning restore 1998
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
#pragma warning restore 1591
