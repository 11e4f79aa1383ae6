/*
 * Renders a page with an empty tree container and a script that builds a RoadUI.Tree inside it.
 * The ViewData values appId, iframeId and openerId become JavaScript string variables, and rootId
 * goes into the tree's data URL. Clicking a node sends the parent window's second frame to a list
 * page for that node and passes the same three ids along. reLoad(id) refreshes one node of that
 * tree by its id.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using TModel = object;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
#line 14 "E:\新建文件夹 (8)\rdm3.260\rdm3.260\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\FormDesigner\Tree.cshtml"
using Microsoft.Extensions.Localization;

#line default
#line hidden
#line 1 "E:\新建文件夹 (8)\rdm3.260\rdm3.260\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\FormDesigner\Tree.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#line 2 "E:\新建文件夹 (8)\rdm3.260\rdm3.260\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\FormDesigner\Tree.cshtml"
using LorbeRia.Business;

#line default
#line hidden
#line 3 "E:\新建文件夹 (8)\rdm3.260\rdm3.260\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\FormDesigner\Tree.cshtml"
using LorbeRia.Mvc.ViewTagHelpers;

#line default
#line hidden
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Razor.Internal;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"3c3a8344004e51d1a4737c86d23a65263b653a30", @"/Areas/LorbeRiaCore/Views/FormDesigner/Tree.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesigner_Tree : Microsoft.AspNetCore.Mvc.Razor.RazorPage<TModel>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<form id=\"form1\" style=\"padding-left:8px;\">\r\n    <div id=\"tree\"></div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var AppID = \'");
            // Each ViewData value is written between single quotes, so the script gets string
            // literals; a missing entry leaves the string empty.
            Write(ViewData["appId"]);
            WriteLiteral("\';\r\n    var iframeid = \'");
            Write(ViewData["iframeId"]);
            WriteLiteral("\';\r\n    var openerid = \'");
            Write(ViewData["openerId"]);
            WriteLiteral(@"';
    var roadTree = null;
    $(function ()
    {
        roadTree = new RoadUI.Tree({ id: ""tree"", path: ""../Dictionary/Tree1?ischild=1&root=");
            // rootId becomes the root query parameter, which picks the node the tree is built
            // from.
            Write(ViewData["rootId"]);
            WriteLiteral("&tempitemid=00000000-0000-0000-0000-000000000000&tempitem=");
            // The fixed label goes through the UrlEncode extension so it fits in the query string
            // as tempitem; it is sent with tempitemid to the tree data URL.
            Write("已删除表单".UrlEncode());
            // openUrl compares the clicked id with the same value sent as tempitemid, so that item
            // opens ListDelete and any other node opens List with its id as typeid;
            // parent.frames[1] requires the parent page to hold at least two frames.
            WriteLiteral("\", refreshpath: \"../Dictionary/TreeRefresh\", onclick: openUrl });\r\n    });\r\n    function openUrl(json)\r\n    {\r\n        if (json.id == \"00000000-0000-0000-0000-000000000000\") {\r\n            parent.frames[1].location = \"ListDelete?typeid=\" + json.id + \"&appid=\" + AppID + \"&iframeid=\" + iframeid + \"&openerid=\" + openerid;\r\n        } else {\r\n            parent.frames[1].location = \"List?typeid=\" + json.id + \"&appid=\" + AppID + \"&iframeid=\" + iframeid + \"&openerid=\" + openerid;\r\n        }\r\n    }\r\n    function reLoad(id)\r\n    {\r\n        roadTree.refresh(id);\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The page activator fills the RazorInject properties before ExecuteAsync runs.
        /// </summary>
        [RazorInject]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [RazorInject]
        public IUrlHelper Url { get; private set; }
        [RazorInject]
        public IViewComponentHelper Component { get; private set; }
        [RazorInject]
        public IJsonHelper Json { get; private set; }
        [RazorInject]
        public IHtmlHelper<TModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
