#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"6fa52ad4f9e9ea156e554af392e5b4b2cf983776", @"/Areas/LorbeRiaCore/Views/Controls/ShowFile1.cshtml")]
    public class Areas_LorbeRiaCore_Views_Controls_ShowFile1 : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<div style=\"height:100%;\">\r\n    <div style=\"height:25px;padding:5px 0 0 8px;\"><a");
            BeginWriteAttribute("href", " href=\"", 80, "\"", 126, 3);
            WriteAttributeValue("", 87, "ShowFile", 87, 8, true);
#line 3 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\ShowFile1.cshtml"
WriteAttributeValue("", 95,                   ViewData["query"], 95, 20, false);

#line default
#line hidden
            WriteAttributeValue("", 115, "&download=1", 115, 11, true);
            EndWriteAttribute();
            WriteLiteral(" target=\"_blank\" class=\"blue\">下载文件</a></div>\r\n    <div>\r\n        <iframe style=\"border:none;width:100%;padding:0;\" frameborder=\"0\"");
            BeginWriteAttribute("src", " src=\"", 257, "\"", 291, 2);
            WriteAttributeValue("", 263, "ShowFile", 263, 8, true);
#line 5 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\ShowFile1.cshtml"
WriteAttributeValue("", 271,                 ViewData["query"], 271, 20, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("></iframe>\r\n    </div>\r\n</div>\r\n<script>\r\n    $(function () {\r\n        $(\"iframe\").height($(window).height() - 34);\r\n    });\r\n</script>");
        }
        #pragma warning restore 1998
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
