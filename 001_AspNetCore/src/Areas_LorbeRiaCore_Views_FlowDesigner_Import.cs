/*
 * Renders the upload form for a saved process definition: a multipart POST to ImportSave with the
 * current query string appended, one file input and a submit button. The page has no model and
 * takes its only input, the query string, from ViewData. The receiving action has to read the file
 * under the field name FileUpload1, the name set on the input below.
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
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"52533efcb52b16b06d48eaeefc0f6bbc94174c3e", @"/Areas/LorbeRiaCore/Views/FlowDesigner/Import.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowDesigner_Import : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<form id=\"form1\" method=\"post\"");
            // The action value has two parts written back to back with no separator.
            // ViewData["queryString"] must therefore carry its own leading '?', so that "?id=5"
            // gives ImportSave?id=5.
            BeginWriteAttribute("action", " action=\"", 30, "\"", 85, 2);
            WriteAttributeValue("", 39, "ImportSave", 39, 10, true);
            // Marked non-literal, so this part is HTML-encoded as it is written, unlike the fixed
            // ImportSave text.
            WriteAttributeValue("", 49, ViewData["queryString"], 49, 36, false);
            EndWriteAttribute();
            // The multipart enctype is what makes the browser send the file's contents; a plain
            // form post would send only its name.
            WriteLiteral(" enctype=\"multipart/form-data\">\r\n    <div style=\"margin:50px auto 0 auto; width:96%; text-align:center;\">\r\n        <input type=\"file\" id=\"FileUpload1\" name=\"FileUpload1\" />&nbsp;&nbsp;<input type=\"submit\" class=\"mybutton\" value=\"确定导入\" />\r\n    </div>\r\n</form>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are set by the framework's property injection before ExecuteAsync runs;
        /// their private setters leave that activation as the only writer.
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
