/*
 * Renders the page shown after an import is posted. It reads an error message from ViewData, then
 * either shows that message and sends the window back to the Import form, or confirms success and
 * closes the dialog window. Both ViewData values pass through JsStringValue before they are placed
 * inside double-quoted script strings.
 */
#pragma warning disable 1591

namespace AspNetCore
{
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
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b1acfc86693cabb8a3ab5e2657a3a29a5f0002c2", @"/Areas/LorbeRiaCore/Views/Applibrary/ImportSave.cshtml")]
    public class Areas_LorbeRiaCore_Views_Applibrary_ImportSave : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<script type=\"text/javascript\">\r\n    var errmsg = \"");
            // A missing or null errmsg encodes to an empty string, so errmsg.length is 0 and the
            // success branch runs; any non-empty text, even a single space, is treated as a
            // failure.
            Write(Html.Raw(JsStringValue(ViewData["errmsg"])));
            WriteLiteral("\";\r\n    if (errmsg.length > 0) {\r\n        alert(errmsg);\r\n        window.location = \"Import");
            // The value is appended directly after "Import" with no separator, so it must carry
            // its own leading question mark; for example "?appid=3" gives "Import?appid=3".
            Write(Html.Raw(JsStringValue(ViewData["queryString"])));
            WriteLiteral("\";\r\n    } else {\r\n        alert(\"导入成功!\");\r\n        new RoadUI.Window().close();\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        private static string JsStringValue(object value)
        {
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
