#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 2 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"

#line default
#line hidden
#line 3 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"

#line default
#line hidden
#line 4 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"

#line default
#line hidden
#line 5 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"
using Microsoft.Extensions.Localization;

#line default
#line hidden
#line 6 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"
using Microsoft.AspNetCore.Mvc.ModelBinding;

#line default
#line hidden
#line 7 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"
using LorbeRia.Business;

#line default
#line hidden
#line 8 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"

#line default
#line hidden
#line 9 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"

#line default
#line hidden
#line 10 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"
using LorbeRia.Model;

#line default
#line hidden
#line 11 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"

#line default
#line hidden
#line 12 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"

#line default
#line hidden
#line 13 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"

#line default
#line hidden
#line 14 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#line 15 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"

#line default
#line hidden
#line 16 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"

#line default
#line hidden
#line 17 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"

#line default
#line hidden
#line 18 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"
using System.Data.Common;

#line default
#line hidden
#line 19 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
#line 20 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"

#line default
#line hidden
#line 21 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"
using Microsoft.AspNetCore.Http;

#line default
#line hidden

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"52533efcb52b16b06d48eaeefc0f6bbc94174c3e", @"/Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml")]
    public class Areas_LorbeRiaCore_Views_Applibrary_Import : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<form id=\"form1\" method=\"post\"");
            BeginWriteAttribute("action", " action=\"", 30, "\"", 85, 2);
            WriteAttributeValue("", 39, "ImportSave", 39, 10, true);
#line 8 "Areas/LorbeRiaCore/Views/Applibrary/Import.cshtml"
WriteAttributeValue("", 49, ViewData["queryString"], 49, 36, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@" enctype=""multipart/form-data"">
    <div style=""margin:50px auto 0 auto; width:96%; text-align:center;"">
        <input type=""file"" id=""FileUpload1"" name=""FileUpload1"" />&nbsp;&nbsp;<input type=""submit"" class=""mybutton"" value=""确定导入"" />
    </div>
</form>");
        }
        #pragma warning restore 1998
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
