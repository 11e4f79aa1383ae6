#pragma warning disable 1591

namespace AspNetCore
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"711625d9067ec87dd345d0f51fd909021cdbf15e", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/PreView1.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_PreView1 : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<script>\r\n    RoadUI.Core.showWait();\r\n</script>\r\n<form>\r\n");
#nullable restore
#line 7 "/Areas/LorbeRiaCore/Views/FormDesignerPlugin/PreView1.cshtml"
 // ViewData["formUrl"] must be set: a missing entry is null, so ToString throws
 // NullReferenceException. A name that matches no view makes RenderPartialAsync throw. Either
 // failure comes after the showWait script is already written.
 await Html.RenderPartialAsync(ViewData["formUrl"].ToString());

#line default
#line hidden
#nullable disable
            WriteLiteral(@"    <br /><br /><br />
</form>
<script type=""text/javascript"">
    $(window).load(function ()
    {
        //关闭弹出的正在加载层
        RoadUI.Core.closeWait();
    });
</script>");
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
