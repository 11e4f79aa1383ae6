#pragma warning disable 1591

namespace AspNetCore
{
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"007a6d7ee7dac1832d50960cca22369f9f532ffc", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Label.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Label : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Nothing is awaited, so the task is already complete when the single literal write
        /// returns.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The form holds a bound-field select, a default value editor and a free-text style
            // box. Choosing an entry in defaultvalueselect calls insertElementText on the parent
            // window, passing the defaultvalue textarea and the chosen value. The page therefore
            // only works when its parent window defines that function. Both selects are emitted
            // empty, and initSelect2 finds the bound-field select by the id bindfiled.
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
        <td><textarea class=""mytextarea"" style=""width: 98%;height: 150px;"" id=""style""></textarea></td>
    </tr>
</table>
<script type=""text/javascript"">
    function initSelect2() {
        new RoadUI.Select().init2($(""#bindfiled""));
    }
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
