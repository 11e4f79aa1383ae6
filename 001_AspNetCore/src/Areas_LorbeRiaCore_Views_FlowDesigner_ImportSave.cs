/*
 * Returns a page holding only a script that reports the result of an import post. When
 * ViewData["errmsg"] is non-empty, it alerts that message and sends the window back to Import with
 * the same query string. Otherwise it alerts success and reloads a frame two levels up. The branch
 * is chosen in the browser, from the length of the embedded message. Both ViewData values pass
 * through JsString so they can sit inside double-quoted JavaScript literals.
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
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"1b83a3d84bfaaffdc40b13302f625f272a82893e", @"/Areas/LorbeRiaCore/Views/FlowDesigner/ImportSave.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowDesigner_ImportSave : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral(@"<script type=""text/javascript"">
    var errmsg = """);
            // Html.Raw keeps the HTML encoder from re-encoding the already JavaScript-escaped
            // text. A missing errmsg becomes an empty string, which takes the success branch.
            Write(Html.Raw(JsString(ViewData["errmsg"])));
            WriteLiteral(@""";
    if (errmsg.length > 0) {
        alert(errmsg);
        window.location = ""Import");
            // This uses the same key the form's action was built from, so the user lands on the
            // form with the original parameters.
            Write(Html.Raw(JsString(ViewData["queryString"])));
            // Assigning a frame's location to itself reloads it. The target is the second frame of
            // the grandparent window, so this page has to be two frame levels deep for the reload
            // to reach anything.
            WriteLiteral(@""";
    } else {
        alert(""导入成功!"");
        parent.parent.frames[1].location = parent.parent.frames[1].location;
        //parent.query();
        //new RoadUI.Window().close();
    }
</script>");
        }
        #pragma warning restore 1998
        private static string JsString(object value)
        {
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
        /// <summary>
        /// Filled in by property injection before ExecuteAsync runs; only the Html helper is called
        /// in this page.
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
