/*
 * Emits a fixed HTML table for a label field: bound field, a default value that can be typed or
 * picked from a list, and a free-text style box. The output is one literal written in a single
 * call, with no use of the model or helpers.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Html;
    using System.Text.Encodings.Web;
    /// <summary>
    /// Pairs the view path with a SHA1 checksum of that view's source.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"5b13bb52e458c54f4bbb0172efb2e55ff4e1c080", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Label.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Label : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // Marks offset 0 to length 840 as literal content for diagnostic listeners, and
            // EndContext closes the span.
            BeginContext(0, 840, true);
            // Changing defaultvalueselect depends on insertElementText existing on the parent
            // window and passes it the defaultvalue textarea. Like every other field here, the
            // style textarea has an id but no name.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""95%"" class=""formtable"">
    <tr>
        <th style=""width:80px;"">绑定字段：</th>
        <td><select class=""myselect2"" id=""bindfiled"" style=""width:270px""></select></td>
    </tr>
    <tr>
        <th>默认值：</th>
        <td>
            <div style=""margin-bottom: 6px;""><select class=""myselect"" id=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('defaultvalue'), this.value);"" style=""width:290px""></select></div>
            <div><textarea class=""mytextarea"" id=""defaultvalue"" style=""width:98%; height:50px; margin-right:6px;""></textarea></div>
        </td>
    </tr>
    <tr>
        <th style=""width:80px;"">显示样式：</th>
        <td><textarea class=""mytextarea"" style=""width: 99%;height: 150px;"" id=""style""></textarea></td>
    </tr>
</table>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected before rendering and assigned only through the private setter; nothing on this
        /// page reads them.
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
