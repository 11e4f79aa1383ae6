/*
 * Renders only a script that reports the result of an import inside the dialog opened by Body's
 * importDict. A non-empty ViewData["errmsg"] is shown in an alert, and the dialog then reloads
 * Import with the same queryString so the user can try again. Otherwise the script announces
 * success and closes the dialog window.
 */
namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b1acfc86693cabb8a3ab5e2657a3a29a5f0002c2", @"/Areas/LorbeRiaCore/Views/Dictionary/ImportSave.cshtml")]
    public class Areas_LorbeRiaCore_Views_Dictionary_ImportSave : Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 51, true);
            WriteLiteral("<script type=\"text/javascript\">\r\n    var errmsg = \"");
            EndContext();
            BeginContext(52, 28, false);
#line 2 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\ImportSave.cshtml"
             // errmsg is JavaScript-escaped by Js and written raw inside a double-quoted literal.
             // A missing or null key becomes "", which the script treats as success.
             Write(Html.Raw(Js(ViewData["errmsg"])));

#line default
#line hidden
            EndContext();
            BeginContext(80, 91, true);
            WriteLiteral("\";\r\n    if (errmsg.length > 0) {\r\n        alert(errmsg);\r\n        window.location = \"Import");
            EndContext();
            BeginContext(173, 33, false);
#line 5 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\ImportSave.cshtml"
                               // queryString is JavaScript-escaped here, while Import writes it
                               // HTML-encoded into its action attribute.
                               Write(Html.Raw(Js(ViewData["queryString"])));

#line default
#line hidden
            EndContext();
            BeginContext(207, 97, true);
            // "导入成功!" announces a successful import. close() then shuts the window that importDict
            // opened.
            WriteLiteral("\";\r\n    } else {\r\n        alert(\"导入成功!\");\r\n        new RoadUI.Window().close();\r\n    }\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        private static string Js(object value)
        {
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
        /// <summary>
        /// Razor's page activator fills these injected helpers before ExecuteAsync runs. Html is
        /// the only one used here.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<object> Html { get; private set; }
    }
}
#pragma warning restore 1591
