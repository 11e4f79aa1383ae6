using System; using System.IO; using System.Text; using System.Text.Encodings.Web; using System.Diagnostics; using System.Linq.Expressions; using System.Threading.Tasks; using Microsoft.AspNetCore.Mvc; using Microsoft.AspNetCore.Mvc.Rendering; using Microsoft.AspNetCore.Mvc.ViewFeatures; using Microsoft.AspNetCore.Razor; using Microsoft.AspNetCore.Razor.Runtime.TagHelpers; using Microsoft.AspNetCore.Mvc.Razor; using Microsoft.AspNetCore.Mvc.Razor.Compilation; 

namespace AspNetCore
{
	#line hidden
	[Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"7fbca1c9a98930c3a1bc198fdfc17c17811eb06f", @"/Areas/LorbeRiaCore/Views/Applibrary/Tree.cshtml")]
	public class Areas_LorbeRiaCore_Views_Applibrary_Tree : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
	{
		public override async Task ExecuteAsync()
		{
			BeginContext(0, 246, true);
			WriteLiteral(@"<form id=""form1"" runat=""server"">
    <div id=""tree""></div>
</form>
<script type=""text/javascript"">
    var roadTree = null;
    $(function ()
    {
        roadTree = new RoadUI.Tree({ id: ""tree"", path: ""../Dictionary/Tree1?ischild=1&root=");
			EndContext();
			BeginContext(247, 18, false);
#line 9 "/Areas/LorbeRiaCore/Views/Applibrary/Tree.cshtml"
                                                                                 // Write HTML-encodes the root id before it lands
                                                                                 // inside the quoted path string.
                                                                                 Write(ViewData["rootId"]);

#line default
#line hidden
			EndContext();
			BeginContext(265, 176, true);
			// parent.frames[1] is the second frame of the hosting page; in the Index layout, with
			// this tree in the left frame, that is the list frame. A node id "t1" with query "a=1"
			// gives List?typeid=t1&a=1.
			WriteLiteral("\", refreshpath: \"../Dictionary/TreeRefresh\", onclick: openUrl });\r\n    });\r\n    function openUrl(json)\r\n    {\r\n        parent.frames[1].location = \"List?typeid=\" + json.id + \"&");
			EndContext();
			BeginContext(442, 27, false);
#line 13 "/Areas/LorbeRiaCore/Views/Applibrary/Tree.cshtml"
                                                                 // The query is JavaScript-encoded, then emitted raw
                                                                 // so no HTML encoding is layered on top; a null
                                                                 // query becomes an empty string.
                                                                 Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
			EndContext();
			BeginContext(469, 92, true);
			// reLoad needs roadTree, so it only works after the ready handler has built the tree;
			// before that roadTree is still null.
			WriteLiteral("\";\r\n    }\r\n    function reLoad(id)\r\n    {\r\n        roadTree.refresh(id);\r\n    }\r\n</script>\r\n");
			EndContext();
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
