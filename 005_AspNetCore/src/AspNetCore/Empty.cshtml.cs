/*
 * A Razor page typed on object that writes no markup: its ExecuteAsync body is empty, so rendering
 * it adds nothing of its own to the response. The helpers below are injected like those on any
 * Razor page, but nothing here reads them.
 */
namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
#nullable restore
#line 1 "D:\Projects\SampleOA\src\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Organize\Empty.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Links the class to the Empty template by SHA1 checksum so Razor's hosting can detect changes
    /// to that template.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"57218c316b6921e2cd61027a2387edc31a2d9471", @"/Areas/LorbeRiaCore/Views/Organize/Empty.cshtml")]
    public class Areas_LorbeRiaCore_Views_Organize_Empty : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Empty body: no await and no writes, so the call returns an already completed task.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; } = default!;
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<object> Html { get; private set; } = default!;
    }
}
#nullable restore
