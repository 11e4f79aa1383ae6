/*
 * Renders a tree whose nodes come from ../Dictionary/Tree1 under the rootId root, with one extra
 * item added through the tempitemid and tempitem parameters. Clicking a node loads either
 * ListDelete or List into the parent's second frame. The node id is passed as typeid along with
 * the appId, iframeId and openerId values taken from ViewData. reLoad(id) refreshes one node
 * through RoadUI.Tree.refresh.
 */
namespace AspNetCore
{
    #line hidden
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Mvc.ViewComponents;
#line 1 "/Areas/LorbeRiaCore/Views/_ViewImports.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"321816b0a2566e5ea8d02cb64fd613252a653f20", @"/Areas/LorbeRiaCore/Views/FormDesigner/Tree.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesigner_Tree : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Each literal opens a quoted script variable that the following ViewData write fills.
        /// roadTree is declared globally so reLoad can reach the tree created on DOM ready.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 105, true);
            WriteLiteral("<form id=\"form1\">\r\n    <div id=\"tree\"></div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var AppID = \'");
            EndContext();
            BeginContext(106, 17, false);
#line 5 "/Areas/LorbeRiaCore/Views/FormDesigner/Tree.cshtml"
    Write(ViewData["appId"]);

#line default
#line hidden
            EndContext();
            BeginContext(123, 24, true);
            WriteLiteral("\';\r\n    var iframeid = \'");
            EndContext();
            BeginContext(148, 20, false);
#line 6 "/Areas/LorbeRiaCore/Views/FormDesigner/Tree.cshtml"
    Write(ViewData["iframeId"]);

#line default
#line hidden
            EndContext();
            BeginContext(168, 24, true);
            WriteLiteral("\';\r\n    var openerid = \'");
            EndContext();
            BeginContext(193, 20, false);
#line 7 "/Areas/LorbeRiaCore/Views/FormDesigner/Tree.cshtml"
     Write(ViewData["openerId"]);

#line default
#line hidden
            EndContext();
            BeginContext(213, 147, true);
            WriteLiteral("\';\r\n    var roadTree = null;\r\n    $(function ()\r\n    {\r\n        roadTree = new RoadUI.Tree({ id: \"tree\", path: \"../Dictionary/Tree1?ischild=1&root=");
            EndContext();
            BeginContext(361, 18, false);
#line 11 "/Areas/LorbeRiaCore/Views/FormDesigner/Tree.cshtml"
                                                                                                                                                  // rootId sits in the Tree1 query string right before
                                                                                                                                                  // &tempitemid, so its text becomes the root
                                                                                                                                                  // parameter of that request.
                                                                                                                                                  Write(ViewData["rootId"]);

#line default
#line hidden
            EndContext();
            BeginContext(379, 639, true);
            // openUrl compares the clicked id with the exact value passed as tempitemid, so only
            // that extra item opens ListDelete and every other node opens List. Both URLs carry
            // typeid, appid, iframeid and openerid. parent.frames[1] requires the page to sit in a
            // parent that has at least two frames.
            WriteLiteral("&tempitemid=00000000-0000-0000-0000-000000000000&tempitem=已删除表单\", refreshpath: \"../Dictionary/TreeRefresh\", onclick: openUrl });\r\n    });\r\n    function openUrl(json)\r\n    {\r\n        if (json.id == \"00000000-0000-0000-0000-000000000000\") {\r\n            parent.frames[1].location = \"ListDelete?typeid=\" + json.id + \"&appid=\" + AppID + \"&iframeid=\" + iframeid + \"&openerid=\" + openerid;\r\n        } else {\r\n            parent.frames[1].location = \"List?typeid=\" + json.id + \"&appid=\" + AppID + \"&iframeid=\" + iframeid + \"&openerid=\" + openerid;\r\n        }\r\n    }\r\n    function reLoad(id)\r\n    {\r\n        roadTree.refresh(id);\r\n    }\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the view engine's injection before ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
