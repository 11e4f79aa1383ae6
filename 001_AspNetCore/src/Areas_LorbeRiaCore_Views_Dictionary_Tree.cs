/*
 * Renders the dictionary tree with RoadUI.Tree, which is given Tree1 as its load path and
 * TreeRefresh as its refresh path. Clicking a node sends the sibling frame parent.frames[1] to
 * Body for that node's id, with the page's query appended. reLoad lets another frame, such as
 * Sort, refresh part of the tree after a change. reLoad depends on roadTree, which is set only
 * once the document-ready handler has run.
 */
namespace AspNetCore
{
    #line 1 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Tree.cshtml"
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line 3 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Tree.cshtml"
    using LorbeRia.Model;

#line default
#line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"f2cea49610c6404ce8f9e7b4951d4dbdc8259b86", @"/Areas/LorbeRiaCore/Views/Dictionary/Tree.cshtml")]
    public class Areas_LorbeRiaCore_Views_Dictionary_Tree : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // Tree1 and TreeRefresh are relative paths, so they resolve against this page's own
            // URL.
            WriteLiteral(@"<form id=""form1"" style=""padding-left:8px;"">
    <div id=""tree""></div>
</form>
<script type=""text/javascript"">
    var roadTree = null;
    $(function () {
        roadTree = new RoadUI.Tree({ id: ""tree"", path: ""Tree1"", refreshpath: ""TreeRefresh"", onclick: openUrl });
    });
    function openUrl(json) {
        parent.frames[1].location = ""Body?id="" + json.id + ""&");
#line 9 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Tree.cshtml"
                                                                  // The query is JS-escaped and written raw into the
                                                                  // location string. A node id of 7 with query "a=1"
                                                                  // gives "Body?id=7&a=1", and an empty query leaves a
                                                                  // trailing "&".
                                                                  Write(Html.Raw(JsString(ViewData["query"])));

#line default
#line hidden
            // reLoad hands the id straight to roadTree.refresh. This is the function the Sort page
            // reaches through parent.frames[0].
            WriteLiteral(@""";
    }
    function reLoad(id) {
        roadTree.refresh(id);
    }
</script>
");
        }
        #pragma warning restore 1998
        /// <summary>
        /// null becomes empty, and the text is escaped so it cannot end the surrounding
        /// double-quoted JS string.
        /// </summary>
        private static string JsString(object value)
        {
            return System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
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
