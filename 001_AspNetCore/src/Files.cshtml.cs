/*
 * Renders the settings dialog for a file-upload field. It has a select for the bound field, and
 * text inputs for width, allowed file types, image display width and height, and the parent
 * window. A checkbox switches display as an image. All controls are static markup with fixed ids.
 * The only behaviour is initSelect2, which passes the empty #bindfiled select to
 * RoadUI.Select().init2. It is defined here but never called, so the select stays plain and empty
 * until something invokes it.
 */
namespace AspNetCore
{
    #line hidden
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    #nullable restore
    #line 1 "E:\项目\LorbeRia\work\LorbeRiaCore2.9.0\Site\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    using Microsoft.AspNetCore.Mvc.Razor;

    #line default
    #line hidden
    #nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"0aebf1ed09ca0f5471b7b8ca0d4c30de628f9162", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Files.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Files : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Runs synchronously because nothing is awaited. All markup is written in one pass.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The id "bindfiled" must match the jQuery selector in initSelect2 further down, so
            // rename both together. The fileType input expects a comma-separated list, as its hint
            // shows.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""95%"" class=""formtable"">
    <tr>
        <th style=""width:80px;"">绑定字段：</th>
        <td><select class=""myselect2"" id=""bindfiled"" style=""width:270px""></select></td>
    </tr>
    <tr>
        <th>宽度：</th>
        <td><input type=""text"" id=""width"" class=""mytext"" style=""width:270px;"" /> </td>
    </tr>
    <tr>
        <th>文件类型：</th>
        <td><input type=""text"" id=""fileType"" class=""mytext"" style=""width:270px;"" /> <span style=""color:#666;"">格式：png,jpg,gif</span></td>
    </tr>
    <tr>
        <th>显示：</th>
        <td>
            <input type=""checkbox"" id=""fileshow"" value=""1"" /><label for=""fileshow"">显示为图片</label>
            &nbsp;&nbsp;宽度：<input type=""text"" id=""fileshowwidth"" class=""mytext"" style=""width:80px;"" />px
            &nbsp;&nbsp;高度：<input type=""text"" id=""fileshowheight"" class=""mytext"" style=""width:80px;"" />px
        </td>
    </tr>
    <tr>
        <th>父窗口：</th>
        <td><input type=""text"" id=""opener"" class=""mytext""");
            // This attribute has zero value pieces, so only the prefix and suffix are written and
            // the opener input ends up with style="".
            BeginWriteAttribute("style", " style=\"", 1023, "\"", 1031, 0);
            EndWriteAttribute();
            // The hint names the window objects this input expects: window, parent or top.
            WriteLiteral(" /> <span style=\"color:#666;\">打开弹窗的父窗口如：window,parent,top</span></td>\r\n    </tr>\r\n</table>\r\n<script type=\"text/javascript\">\r\n    function initSelect2() {\r\n        new RoadUI.Select().init2($(\"#bindfiled\"));\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator injects these before rendering. The static markup here uses none of
        /// them.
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
