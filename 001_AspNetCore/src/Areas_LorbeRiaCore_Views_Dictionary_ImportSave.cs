/*
 * Renders the outcome of an import as one script. The server's error text is embedded in a
 * JavaScript string. If that text is not empty, the browser alerts it and returns to the Import
 * form with the same query string. Otherwise it alerts success and closes the surrounding RoadUI
 * window. Only this script is written, so the response exists to drive that client-side branch.
 */
namespace AspNetCore
{
    #line 1 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\ImportSave.cshtml"
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line 3 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\ImportSave.cshtml"
    using LorbeRia.Model;

#line default
#line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b1acfc86693cabb8a3ab5e2657a3a29a5f0002c2", @"/Areas/LorbeRiaCore/Views/Dictionary/ImportSave.cshtml")]
    public class Areas_LorbeRiaCore_Views_Dictionary_ImportSave : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // The literal opens a double-quoted JS string, so whatever is written next must not be
            // able to end it early.
            WriteLiteral("<script type=\"text/javascript\">\r\n    var errmsg = \"");
#line 1 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\ImportSave.cshtml"
              Write(Html.Raw(JsString(ViewData["errmsg"])));

#line default
#line hidden
            // A non-empty message sends the browser to "Import" plus the query string, the same
            // way the form builds its action.
            WriteLiteral("\";\r\n    if (errmsg.length > 0) {\r\n        alert(errmsg);\r\n        window.locatio" +
                "n = \"Import");
#line 4 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\ImportSave.cshtml"
                                         // This uses the same JS escaping, so the query string
                                         // cannot break out of the location string.
                                         Write(Html.Raw(JsString(ViewData["queryString"])));

#line default
#line hidden
            // The output of these two calls joins into one statement, close();, which runs only on
            // the success branch.
            WriteLiteral("\";\r\n    } else {\r\n        alert(\"导入成功!\");\r\n        new RoadUI.Window().close");
                 WriteLiteral("();\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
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
