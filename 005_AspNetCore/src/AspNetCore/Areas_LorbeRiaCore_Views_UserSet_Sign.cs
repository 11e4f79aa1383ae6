/*
 * Renders a multipart upload form for the user's signature image and shows the current image below
 * it. Both buttons submit the same form. The one named "reset" identifies itself in the posted
 * fields, so the handler can tell a reset from an upload. Any follow-up script comes from
 * ViewData["script"].
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"067afca5e0cb4ce204738fa25f5e31384f14f8c7", @"/Areas/LorbeRiaCore/Views/UserSet/Sign.cshtml")]
    public class Areas_LorbeRiaCore_Views_UserSet_Sign : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 0169

        #pragma warning disable 1998
        /// <summary>
        /// Builds the image tag from three parts: the raw signSrc path, a literal "?ver=", and a
        /// fresh GUID.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 507, true);
            WriteLiteral("<form id=\"form1\" method=\"post\" enctype=\"multipart/form-data\">\r\n    <div style=\"margin:0 auto; text-align:center; padding-top:100px;\">\r\n        <div>\r\n            <input id=\"file1\" name=\"file1\" type=\"file\" style=\"height:25px; margin-right:5px;\" />\r\n            <input id=\"Button1\" type=\"submit\" class=\"mybutton\" value=\" 上 传 \" />\r\n            <input type=\"submit\" name=\"reset\" class=\"mybutton\" value=\"恢复默认\" />\r\n        </div>\r\n        <div style=\"margin-top:80px;\">\r\n            您的签名：\r\n            <img alt=\"\"");
            EndContext();
            BeginWriteAttribute("src", " src=\"", 507, "\"", 577, 3);
            WriteAttributeValue("", 513, Html.Raw(ViewData["signSrc"]), 513, 30, false);
            WriteAttributeValue("", 543, "?ver=", 543, 5, true);
            // Format "N" gives 32 hex digits with no hyphens. Every render therefore yields a new
            // URL, which forces the browser to refetch the signature after an upload instead of
            // showing a cached copy.
            WriteAttributeValue("", 548, Guid.NewGuid().ToString("N"), 548, 29, false);
            EndWriteAttribute();
            BeginContext(578, 123, true);
            WriteLiteral(" id=\"signimg\" style=\"vertical-align:middle;\" />\r\n        </div>\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    ");
            EndContext();
            BeginContext(702, 28, false);
            // Inserted unencoded inside the script block, so it must be valid JavaScript. When the
            // entry is absent, the block is simply empty.
            Write(Html.Raw(ViewData["script"]));

#line default
#line hidden
            EndContext();
            BeginContext(730, 15, true);
            WriteLiteral("\r\n</script>\r\n\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Filled in by the framework. The page itself only uses Html.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
