/*
 * Emits a fixed HTML table for a rich-text field: bound field, toolbar choice, width and height.
 * The content is split across two WriteLiteral calls under a single literal span, and the page
 * reads no model data.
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
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b333f947a1031638d65d43fa5e65d6be2b34ce1c", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Html.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Html : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // One literal span of 1199 characters from offset 0, closed by EndContext after both
            // writes.
            BeginContext(0, 1199, true);
            // The three radios share the name toolbar, so the browser allows only one choice at a
            // time. Each value is the text of a formLoad toolbar property name rather than the
            // toolbar itself, and none is checked at first.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""95%"" class=""formtable"">
    <tr>
        <th style=""width:80px;"">绑定字段：</th>
        <td><select class=""myselect2"" id=""bindfiled"" style=""width:270px""></select></td>
    </tr>
    <tr>
        <th>工具栏：</th>
        <td>
            <input type=""radio"" id=""toolbar_0"" name=""toolbar"" style=""vertical-align:middle;"" value=""formLoad.ckeditor_toolbarFullGroups"" /><label style=""vertical-align:middle;"" for=""toolbar_0"">完整</label>
            <input type=""radio"" id=""toolbar_1"" name=""toolbar"" style=""vertical-align:middle;"" value=""formLoad.ckeditor_toolbarMessageGroups"" /><label style=""vertical-align:middle;"" for=""toolbar_1"">简洁</label>
            <input type=""radio"" id=""toolbar_2"" name=""toolbar"" style=""vertical-align:middle;"" value=""formLoad.ckeditor_toolbarMobileGroups"" /><label style=""vertical-align:middle;"" for=""toolbar_2"">极简</label>
        </td>
    </tr>
    <tr>
        <th>宽度：</th>
        <td><input type=""text"" id=""width"" class=""mytext"" style=");
            // Written with ordinary escapes instead of a verbatim string, so \" gives a quote and
            // \r\n a line break. It continues the style attribute opened at the end of the
            // previous call.
            WriteLiteral("\"width:270px;\" /> </td>\r\n    </tr>\r\n    <tr>\r\n        <th>高度：</th>\r\n        <td><input type=\"text\" id=\"height\" class=\"mytext\" style=\"width:270px\" /> </td>\r\n    </tr>\r\n</table>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// These injected properties are set by the view activator before ExecuteAsync, and this
        /// page uses none of them.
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
