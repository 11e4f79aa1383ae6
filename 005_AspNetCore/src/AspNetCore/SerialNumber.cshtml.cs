/*
 * Renders one static block of settings for a serial-number control, followed by a short script.
 * The table holds the bound field, format string, digit count, a field to hold the current number,
 * width, placeholder text and an SQL condition. ExecuteAsync writes it as two literal writes
 * inside one context span and reads no model or ViewData, so every request gets identical markup.
 * Both selects are emitted with no options.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Linq;
    using System.Threading.Tasks;
    using LorbeRia.Utility;
    using LorbeRia.Business;
    using LorbeRia.Model;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

    /// <summary>
    /// Registers the page under the view path named here with a SHA1 checksum of that view's
    /// content.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"ca0c6dd23bce652eb6a422829426d6f58df54c33", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/SerialNumber.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_SerialNumber : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // One literal span covers offsets 0–1931, the full length of both writes that follow.
            BeginContext(0, 1932, true);
            WriteLiteral(@"<div id=""text_attr"">
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
        <tr>
            <th style=""width:120px;"">绑定字段：</th>
            <td>
                <select class=""myselect2"" id=""bindfiled"" style=""width:290px""></select>
            </td>
        </tr>
        <tr>
            <th>格式：</th>
            <td>
                <input type=""text"" id=""formatstring"" class=""mytext"" style=""width:95%"" />
            </td>
        </tr>
        <tr>
            <th>位数：</th>
            <td>
                <input type=""text"" id=""length"" class=""mytext"" style=""width:150px"" />
            </td>
        </tr>
        <tr>
            <th>保存当前编号字段：</th>
            <td>
                <select class=""myselect2"" id=""maxfiled"" style=""width:290px""></select>
            </td>
        </tr>
        <tr>
            <th>宽度：</th>
            <td>
                <input type=""text"" id=""width"" class=""mytext"" style=""width:150px"" />
            </td>
     ");
            // Resumes the same literal between two tags; writes are appended in order, so the
            // split does not show in the output. The borderless textarea further down has no id,
            // so it only shows the format help text and holds no setting.
            WriteLiteral(@"   </tr>
        <tr>
            <th>背景文字：</th>
            <td>
                <input type=""text"" id=""placeholdertext"" class=""mytext"" style=""width:95%"" />
            </td>
        </tr>
        <tr>
            <th>SQL条件：</th>
            <td>
                <textarea id=""sqlwhere"" class=""mytextarea"" style=""width:95%;height:70px;""></textarea>
            </td>
        </tr>
        <tr>
            <th>说明：</th>
            <td>
                <textarea style=""width:95%;height:60px; padding-top: 5px; border:none; color: #666;"">格式示例：ROAD-{Date<yyyyMMdd>}-{SerialNumber}-ABC，{Date<yyyyMMdd>}为取当前日期通配符，{SerialNumber}为当前序列号，生成后编号：ROAD-20180525-0001-ABC</textarea>
            </td>
        </tr>
    </table>
</div>
<script type=""text/javascript"">
    $(function () {

    });
    function initSelect2() {
        new RoadUI.Select().init2($(""#bindfiled""));
    }
</script>");
            // initSelect2 is not called in this markup, and it applies RoadUI.Select().init2 only
            // to #bindfiled, not #maxfiled; the ready handler above it has an empty body.
            EndContext();
        }
        #pragma warning restore 1998

        /// <summary>
        /// Set by injection before ExecuteAsync runs; the rendering above reads none of them.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }

        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }

        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }

        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }

        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
