/*
 * Splits the window into a 200-pixel left cell holding a Tree frame and a right cell holding a
 * List frame. Both frame URLs start with an iframeid parameter naming the frame itself, followed
 * by the same ViewData["query"] text. A jQuery ready handler then sets each frame's height from
 * the window height. Without it, the frames would keep the browser's small default height, and
 * because the body hides overflow, the page could not scroll to show more.
 */
#pragma warning disable 1591
using System.Threading.Tasks;
using LorbeRia.Utility;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Rendering;
namespace AspNetCore
{
    #line 1 "E:\内容管理工作流系统\LorbeRia2017V2.11.5存档\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    using LorbeRia.Utility;
    
    #line default
    #line hidden
    #line 2 "E:\内容管理工作流系统\LorbeRia2017V2.11.5存档\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    using LorbeRia.Business;
    
    #line default
    #line hidden
    #line 3 "E:\内容管理工作流系统\LorbeRia2017V2.11.5存档\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b9fdd113f1593c6f4d26c47b4148b646b948ca1c", @"/Areas/LorbeRiaCore/Views/FlowDesigner/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowDesigner_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            // With zero margin and hidden overflow, the outer page never scrolls, and all
            // scrolling happens inside the frames through scrolling=auto.
            WriteLiteral(@"<style type=""text/css"">
    body { overflow: hidden; margin: 0; padding: 0; }
</style>
<table cellpadding=""0"" cellspacing=""0"" border=""0"" width=""100%"">
    <tr>
        <td style=""width: 200px; vertical-align: top; padding: 5px 5px 0 5px;"">
            <iframe id=""Iframe1"" frameborder=""0"" scrolling=""auto""");
            BeginWriteAttribute("src", " src=\"", 311, "\"", 357, 2);
            // The fixed text already ends in '&', so ViewData["query"] must be bare parameters
            // with no leading '?'. For example, "typeid=3" gives Tree?iframeid=Iframe1&typeid=3,
            // and an empty query leaves only a harmless trailing '&'.
            WriteAttributeValue("", 317, "Tree?iframeid=Iframe1&", 317, 22, true);
            // As a non-literal part this value is HTML-encoded, so an '&' inside it is written as
            // &amp; and decoded back by the browser when it reads the attribute.
            WriteAttributeValue("", 339, ViewData["query"], 339, 18, false);
            EndWriteAttribute();
            WriteLiteral(@" style=""width:100%;margin:0;padding:0;""></iframe>
        </td>
        <td class=""organizesplit"" style=""padding:0;"">
            <iframe id=""WorkFLowManage_Iframe2"" frameborder=""0"" scrolling=""auto""");
            BeginWriteAttribute("src", " src=\"", 559, "\"", 620, 2);
            // The id passed here matches the element's id and the jQuery selector in the script
            // below, so renaming the frame means changing all three together.
            WriteAttributeValue("", 565, "List?iframeid=WorkFLowManage_Iframe2&", 565, 37, true);
            WriteAttributeValue("", 602, ViewData["query"], 602, 18, false);
            EndWriteAttribute();
            // The tree frame gets the window height minus 5 to allow for its cell's 5-pixel top
            // padding, while the list cell has no padding and takes the full height. The height is
            // read once when the DOM is ready and is not recalculated when the window is resized.
            WriteLiteral(@" style=""width:100%;margin:0;padding:0;""></iframe>
        </td>
    </tr>
</table>
<script type=""text/javascript"">
    $(function () {
        var height = $(window).height();
        $('#Iframe1').attr('height', height - 5);
        $('#WorkFLowManage_Iframe2').attr('height', height);
    });
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by property injection before ExecuteAsync runs; the page body does not call any of
        /// them.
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
