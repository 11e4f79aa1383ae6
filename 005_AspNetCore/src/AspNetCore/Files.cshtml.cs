/*
 * Emits a fixed HTML table of settings for a file field: a bound-field dropdown, a width box,
 * allowed file types, an option to show the file as an image with its own pixel width and height,
 * and the name of the window that opens dialogs. All output is literal text written in one pass,
 * and neither the model nor the injected helpers are read. Warning 1591 is turned off, so the
 * public members need no XML documentation.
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
    /// Ties this class to the view path it was built from, together with a SHA1 checksum of that
    /// view's source.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c847fe90227c8bec72d2fe9e796deaaabe0db0ad", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Files.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Files : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // Opens one literal span that starts at offset 0 and is 1184 characters long. It
            // covers both WriteLiteral calls up to EndContext.
            BeginContext(0, 1184, true);
            // No element has a name attribute and there is no form, so nothing here gets posted.
            // The fields exist only under their ids, and the bindfiled select starts with no
            // options.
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
            <input type=""checkbox"" id=""fileshow"" value=""1"" style=""vertical-align:middle;"" /><label for=""fileshow"" style=""vertical-align:middle;"">显示为图片</label>
            &nbsp;&nbsp;宽度：<input type=""text"" id=""fileshowwidth"" class=""mytext"" style=""width:80px;"" />px
            &nbsp;&nbsp;高度：<input type=""text"" id=""fileshowheight"" class=""mytext"" style=""width:80px;"" />px
        </td>
    </tr>
    <tr>
        <th>父窗口：</t");
            // The text breaks inside the closing th tag. This is harmless because both calls
            // append to the same output in order, so the browser receives one unbroken tag.
            WriteLiteral("h>\r\n        <td><input type=\"text\" id=\"opener\" class=\"mytext\" style=\"\" /> <span style=\"color:#666;\">打开弹窗的父窗口如:window,parent,top</span></td>\r\n    </tr>\r\n</table>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator sets these properties before ExecuteAsync runs, and the private
        /// setter keeps page code from replacing them.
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
