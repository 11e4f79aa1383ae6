/*
 * Renders a full-window, two-pane frame page. A 200-pixel left iframe loads "Tree?" plus the query
 * string from ViewData["query"]. A right iframe, whose id comes from ViewData["iframeid"], loads
 * "List?" plus the same query string. Markup is written strictly in document order, so the right
 * iframe's id attribute and the closing script's selector both come from that one key. On document
 * ready, the script sets both iframes to the window height, and the hidden body overflow keeps
 * scrolling inside the frames.
 */
using System; using System.IO; using System.Text; using System.Text.Encodings.Web; using System.Diagnostics; using System.Linq.Expressions; using System.Threading.Tasks; using Microsoft.AspNetCore.Mvc; using Microsoft.AspNetCore.Mvc.Rendering; using Microsoft.AspNetCore.Mvc.ViewFeatures; using Microsoft.AspNetCore.Razor; using Microsoft.AspNetCore.Razor.Runtime.TagHelpers; using Microsoft.AspNetCore.Mvc.Razor; using Microsoft.AspNetCore.Mvc.Razor.Compilation; 

namespace AspNetCore
{
	#line hidden
	[Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4ee8f8d5f2a6aafacd635308e032b49d55c5035d", @"/Areas/LorbeRiaCore/Views/Applibrary/Index.cshtml")]
	public class Areas_LorbeRiaCore_Views_Applibrary_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
	{
		public override async Task ExecuteAsync()
		{
			BeginContext(0, 308, true);
			WriteLiteral(@"<style type=""text/css"">
    body { overflow: hidden; margin: 0; padding: 0; }
</style>
<table cellpadding=""0"" cellspacing=""0"" border=""0"" width=""100%"">
    <tr>
        <td style=""width:200px; vertical-align:top; padding:5px 5px 0 5px;"">
            <iframe id=""Iframe1"" frameborder=""0"" scrolling=""auto""");
			EndContext();
			// Opens a src attribute built from two values, the literal "Tree?" and the query
			// value; a null query adds nothing, leaving src="Tree?".
			BeginWriteAttribute("src", " src=\"", 308, "\"", 337, 2);
			WriteAttributeValue("", 314, "Tree?", 314, 5, true);
#line 7 "/Areas/LorbeRiaCore/Views/Applibrary/Index.cshtml"
// Non-literal attribute values are HTML-encoded, so a query of "a=1&b=2" appears as "a=1&amp;b=2"
// in the markup, which the browser reads back as "a=1&b=2".
WriteAttributeValue("", 319, ViewData["query"], 319, 18, false);

			EndWriteAttribute();
			BeginContext(338, 140, true);
			WriteLiteral(" style=\"width:100%;margin:0;padding:0;\"></iframe>\r\n        </td>\r\n        <td class=\"organizesplit\" style=\"padding:0;\">\r\n            <iframe");
			EndContext();
			BeginWriteAttribute("id", " id=\"", 478, "\"", 504, 1);
#line 10 "/Areas/LorbeRiaCore/Views/Applibrary/Index.cshtml"
// This id is the only way the script below can find the right-hand frame, so it must equal the
// value written into the selector there.
WriteAttributeValue("", 483, ViewData["iframeid"], 483, 21, false);

			EndWriteAttribute();
			BeginContext(505, 33, true);
			WriteLiteral(" frameborder=\"0\" scrolling=\"auto\"");
			EndContext();
			BeginWriteAttribute("src", " src=\"", 538, "\"", 567, 2);
			WriteAttributeValue("", 544, "List?", 544, 5, true);
#line 10 "/Areas/LorbeRiaCore/Views/Applibrary/Index.cshtml"
WriteAttributeValue("", 549, ViewData["query"], 549, 18, false);

			EndWriteAttribute();
			BeginContext(568, 247, true);
			WriteLiteral(@" style=""width:100%;margin:0;padding:0;""></iframe>
        </td>
    </tr>
</table>
<script type=""text/javascript"">
    $(function ()
    {
        var height = $(window).height();
        $('#Iframe1').attr('height', height);
        $('#");
			EndContext();
			BeginContext(816, 20, false);
#line 19 "/Areas/LorbeRiaCore/Views/Applibrary/Index.cshtml"
       // The '#' literal written just before makes this an id selector; an id of "tab1" yields
       // $('#tab1').
       Write(ViewData["iframeid"]);

#line default
#line hidden
			EndContext();
			BeginContext(836, 46, true);
			WriteLiteral("').attr(\'height\', height);\r\n    });\r\n</script>");
			EndContext();
		}
		#pragma warning restore 1998
		/// <summary>
		/// Each injected helper is assigned by the view activator before ExecuteAsync runs; the
		/// private setter keeps page code from replacing it.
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
#pragma warning restore 1591
