/*
 * Renders the category tree for the left frame. When the document is ready, it builds a
 * RoadUI.Tree rooted at ViewData rootId that loads nodes from the Dictionary Tree1 action, and a
 * click on a node reloads the list frame for that category. reLoad refreshes one node by id
 * through the same tree instance, so it works only after the ready handler has created roadTree.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    using System.Collections.Generic;
    using System.Dynamic;
    using System.IO.Compression;
    using System.Text.Encodings.Web;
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
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"28e83253b27f9e453f2488af36194e8bfcefcb8d", @"/Areas/LorbeRiaCore/Views/Applibrary/Tree.cshtml")]
    public class Areas_LorbeRiaCore_Views_Applibrary_Tree : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<form id=\"form1\" style=\"padding-left:8px;\">\r\n    <div id=\"tree\"></div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var roadTree = null;\r\n    $(function ()\r\n    {\r\n        roadTree = new RoadUI.Tree({ id: \"tree\", path: \"../Dictionary/Tree1?ischild=1&root=");
            // ischild=1 is always sent along with the root id, and node refreshes go to the
            // separate TreeRefresh path.
            Write(ViewData["rootId"]);
            WriteLiteral("\", refreshpath: \"../Dictionary/TreeRefresh\", onclick: openUrl });\r\n    });\r\n    function openUrl(json)\r\n    {\r\n        parent.frames[1].location = \"List?typeid=\" + json.id + \"&");
            // parent.frames[1] is the list iframe, the second frame of the Index page. The clicked
            // node's id becomes typeid and the query string follows after "&", so node 7 with
            // query appid=2 loads List?typeid=7&appid=2.
            Write(Html.Raw(JsStringValue(ViewData["query"])));
            WriteLiteral("\";\r\n    }\r\n    function reLoad(id)\r\n    {\r\n        roadTree.refresh(id);\r\n    }\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        private static string JsStringValue(object value)
        {
            // Null yields an empty string, and in that case the list URL ends in a bare "&".
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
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
