/*
 * Renders the dialog page that Body's importDict opens. It is a file-upload form posted as
 * multipart/form-data to ImportSave with ViewData["queryString"] appended, and it carries an
 * anti-forgery token so the post passes token validation.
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

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"d149fe3e9aba54b140b8c5b20e47a6dcafa2052c", @"/Areas/LorbeRiaCore/Views/Dictionary/Import.cshtml")]
    public class Areas_LorbeRiaCore_Views_Dictionary_Import : Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 30, true);
            WriteLiteral("<form id=\"form1\" method=\"post\"");
            EndContext();
            // The action attribute combines the literal "ImportSave" with the HTML-encoded
            // ViewData object. A null queryString part is skipped, which leaves
            // action="ImportSave".
            BeginWriteAttribute("action", " action=\"", 30, "\"", 85, 2);
            WriteAttributeValue("", 39, "ImportSave", 39, 10, true);
#line 2 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Import.cshtml"
WriteAttributeValue("", 49, ViewData["queryString"], 49, 36, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(86, 37, true);
            // The multipart encoding makes the browser send the file's contents. The file arrives
            // under the field name FileUpload1.
            WriteLiteral(" enctype=\"multipart/form-data\">\r\n    ");
            EndContext();
            BeginContext(124, 23, false);
#line 3 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Import.cshtml"
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(147, 227, true);
            WriteLiteral("\r\n    <div style=\"margin:50px auto 0 auto; width:96%; text-align:center;\">\r\n        <input type=\"file\" id=\"FileUpload1\" name=\"FileUpload1\" />&nbsp;&nbsp;<input type=\"submit\" class=\"mybutton\" value=\"确定导入\" />\r\n    </div>\r\n</form>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Razor's page activator sets these injected helpers before ExecuteAsync runs. Html
        /// supplies the anti-forgery token here.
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
