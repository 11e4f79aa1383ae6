/*
 * Renders a directory tree and, when a node is clicked, points the parent window's second frame at
 * the list action for that node. The appid and tabid values are read from ViewData once, at render
 * time, into script variables. openUrl carries them into every list URL it builds. roadTree is
 * created on document ready and is the object reLoad refreshes.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line 2 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    
    #line default
    #line hidden
    #line 3 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    
    #line default
    #line hidden
    #line 4 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    
    #line default
    #line hidden
    #line 5 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    
    #line default
    #line hidden
    #line 6 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    
    #line default
    #line hidden
    #line 7 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    using System.Threading.Tasks;
    
    #line default
    #line hidden
    #line 8 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    using Microsoft.AspNetCore.Authorization;
    
    #line default
    #line hidden
    #line 9 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    using Microsoft.AspNetCore.Mvc;
    
    #line default
    #line hidden
    #line 10 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;
    
    #line default
    #line hidden
    #line 11 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    using Microsoft.Extensions.Localization;
    
    #line default
    #line hidden
    #line 12 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    
    #line default
    #line hidden
    #line 13 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    using LorbeRia.Model;
    
    #line default
    #line hidden
    #line 14 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    using LorbeRia.Business;
    
    #line default
    #line hidden
    #line 15 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    using LorbeRia.Utility;
    
    #line default
    #line hidden
    #line 16 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    
    #line default
    #line hidden
    #line 17 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
    
    #line default
    #line hidden
    /// <summary>
    /// Ties this class to /Areas/LorbeRiaCore/Views/Doc/Tree.cshtml with a SHA1 checksum of that
    /// source, which the Razor runtime can compare to detect a changed view.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"7e56076b823bc4ad08a5e8d6bac7aa80f14d5d86", @"/Areas/LorbeRiaCore/Views/Doc/Tree.cshtml")]
    public class Areas_LorbeRiaCore_Views_Doc_Tree : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The page has no model and reads only ViewData. Nothing is awaited, so warning 1998 is
        /// disabled.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<form id=\"form1\" style=\"padding-left:8px;\">\r\n    <div id=\"tree\"></div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var appID = \'");
#nullable restore
#line 22 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
         // Write HTML-encodes the value but does not escape it for JavaScript. A null or missing
         // entry writes nothing, leaving appID as ''.
         Write(ViewData["appid"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    var tabID = \'");
#nullable restore
#line 23 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Tree.cshtml"
            // tabid follows the same rule as appid: it is HTML-encoded only, and a missing entry
            // yields ''.
            Write(ViewData["tabid"]);

#line default
#line hidden
#nullable disable
            // The tree loads from Tree1, refreshes through TreeRefresh and passes each clicked
            // node's json to openUrl. isnoread is "1" only for the all-zero id and empty
            // otherwise. For example, node abc gives list?dirid=abc&appid=…&tabid=…&isnoread=.
            // parent.frames[1] must exist. roadTree is null until document ready, so calling
            // reLoad before then fails.
            WriteLiteral(@"';
    var roadTree = null;
    $(function () {
        roadTree = new RoadUI.Tree({ id: ""tree"", path: ""Tree1"", refreshpath: ""TreeRefresh"", onclick: openUrl });
    });
    function openUrl(json) {
        var isNoRead = json.id == ""00000000000000000000000000000000"" ? ""1"" : """";
        parent.frames[1].location = ""list?dirid="" + json.id + ""&appid="" + appID + ""&tabid="" + tabID + ""&isnoread="" + isNoRead;
    }
    function reLoad(id) {
        roadTree.refresh(id);
    }
</script>

");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The RazorInject properties are filled by the framework on activation, before
        /// ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
