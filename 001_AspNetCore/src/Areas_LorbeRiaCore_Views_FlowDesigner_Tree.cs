/*
 * Renders a category tree of workflows and sends each click to a list page in a sibling frame.
 * ExecuteAsync writes a form holding an empty tree container. It then writes a script that copies
 * the app, tab and opener ids from ViewData into JavaScript variables and builds a RoadUI.Tree
 * from the Dictionary/Tree1 endpoint. The tree is asked to add one extra item with a fixed id.
 * openUrl sends that item to ListDelete and every other node to List, passing the same three ids
 * along. All state lives in the script's global variables.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    #line 1 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowDesigner\Tree.cshtml"
    
    #line default
    #line hidden
    using LorbeRia.Utility;
    
    #line default
    #line hidden
    #line 2 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowDesigner\Tree.cshtml"
    using LorbeRia.Business;
    
    #line default
    #line hidden
    #line 3 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowDesigner\Tree.cshtml"
    using LorbeRia.Model;
    
    #line default
    #line hidden
    
    #line 4 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowDesigner\Tree.cshtml"
    
    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"fb6f1d70fff3698998dc20d49dfa2ff1c59fdac8", @"/Areas/LorbeRiaCore/Views/FlowDesigner/Tree.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowDesigner_Tree : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// No await occurs, so the body runs synchronously and its warning is silenced. The page
        /// text comes out in exactly the order of the Write calls.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<form id=\"form1\" style=\"padding-left:8px;\">\r\n    <div id=\"tree\"></div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var AppID = \'");
#nullable restore
#line 9 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowDesigner\Tree.cshtml"
            // Each ViewData value is written inside a single-quoted JavaScript string and gets
            // only Write's HTML encoding. A missing key writes nothing between the quotes.
            Write(ViewData["appId"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    var iframeid = \'");
#nullable restore
#line 10 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowDesigner\Tree.cshtml"
               Write(ViewData["tabId"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    var openerid = \'");
#nullable restore
#line 11 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowDesigner\Tree.cshtml"
                Write(ViewData["openerid"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    var roadTree = null;\r\n    $(function ()\r\n    {\r\n        roadTree = new RoadUI.Tree({ id: \"tree\", path: \"../Dictionary/Tree1?ischild=1&root=");
#nullable restore
#line 14 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowDesigner\Tree.cshtml"
                                                                                                                                          // rootId picks the node the tree starts from.
                                                                                                                                          // ischild=1 is passed to the endpoint as it stands.
                                                                                                                                          Write(ViewData["rootId"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("&tempitemid=00000000-0000-0000-0000-000000000000&tempitem=");
#nullable restore
#line 14 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowDesigner\Tree.cshtml"
                                                                                                                                                                                       // The label for the extra item is non-ASCII text
                                                                                                                                                                                       // going into a URL, so it is passed through
                                                                                                                                                                                       // UrlEncode before it is written after tempitem=.
                                                                                                                                                                                       Write("已删除流程".UrlEncode());

#line default
#line hidden
#nullable disable
            // openUrl compares the clicked id with the same fixed id given as tempitemid above. If
            // one is changed without the other, the extra item opens List instead of ListDelete.
            // parent.frames[1] means this page must sit in a parent that has at least two frames,
            // and the list loads into the second. reLoad is a global function wrapping
            // roadTree.refresh. roadTree stays null until the ready handler has run.
            WriteLiteral("\", refreshpath: \"../Dictionary/TreeRefresh\", onclick: openUrl });\r\n    });\r\n    function openUrl(json)\r\n    {\r\n        if (json.id == \"00000000-0000-0000-0000-000000000000\") {\r\n            parent.frames[1].location = \"ListDelete?typeid=\" + json.id + \"&appid=\" + AppID + \"&iframeid=\" + iframeid + \"&openerid=\" + openerid;\r\n        } else {\r\n            parent.frames[1].location = \"List?typeid=\" + json.id + \"&appid=\" + AppID + \"&iframeid=\" + iframeid + \"&openerid=\" + openerid;\r\n        }\r\n    }\r\n    function reLoad(id)\r\n    {\r\n        roadTree.refresh(id);\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view engine fills these properties through injection before ExecuteAsync runs. This
        /// page uses none of them.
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
