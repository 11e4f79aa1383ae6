/*
 * Renders the import form, which posts the chosen file as multipart form data to ImportSave and
 * carries the current query string onto that action URL. The page uses no model and only writes
 * fixed markup plus one ViewData value.
 */
namespace AspNetCore
{
    #line 1 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Import.cshtml"
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line 3 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Import.cshtml"
    using LorbeRia.Model;

#line default
#line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"52533efcb52b16b06d48eaeefc0f6bbc94174c3e", @"/Areas/LorbeRiaCore/Views/Dictionary/Import.cshtml")]
    public class Areas_LorbeRiaCore_Views_Dictionary_Import : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<form id=\"form1\" method=\"post\"");
            // The action is the literal "ImportSave" followed directly by ViewData["queryString"],
            // with no separator added. A value of "?id=3" gives action="ImportSave?id=3", and an
            // empty value gives just "ImportSave".
            BeginWriteAttribute("action", " action=\"", 30, "\"", 85, 2);
            WriteAttributeValue("", 39, "ImportSave", 39, 10, true);
#line 1 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Import.cshtml"
// The dynamic part is HTML-attribute encoded as it is written, and a null entry adds nothing to
// the URL.
WriteAttributeValue("", 49, ViewData["queryString"], 49, 36, false);

#line default
#line hidden
            EndWriteAttribute();
            // The multipart/form-data enctype is what makes the browser send the file's contents.
            // Without it only the file name would be posted. The file field is posted under the
            // name FileUpload1.
            WriteLiteral(" enctype=\"multipart/form-data\">\r\n    <div style=\"margin:50px auto 0 auto; width:96%; text" +
                "-align:center;\">\r\n        <input type=\"file\" id=\"FileUpload1\" name=\"FileUpload1\" />&nbsp;&nb" +
                "sp;<input type=\"submit\" class=\"mybutton\" value=\"确定导入\" />\r\n    </div>\r\n</form>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator fills these RazorInject properties before ExecuteAsync runs.
        /// </summary>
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
