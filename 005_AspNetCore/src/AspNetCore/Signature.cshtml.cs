/*
 * Renders a fixed settings table for a signature control: a bound-field select with no options and
 * a yes/no choice of whether a password is required. ExecuteAsync writes the whole table in one
 * literal span and uses no model, ViewData or script, so the markup is the same on every request.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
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
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"d70fe2692ba202daed7fb7b1798cfef7fee56522", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Signature.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Signature : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // The single literal span covers offsets 0–698.
            BeginContext(0, 699, true);
            // The two radios share the name ispassword, so at most one is selected and its value
            // is "1" or "0". Neither is checked at first, and each label's for attribute points to
            // its radio's id.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""98%"" class=""formtable"" style=""margin-top:10px;"">
    <tr>
        <th style=""width:80px;"">绑定字段：</th>
        <td><select class=""myselect2"" id=""bindfiled"" style=""width:290px""></select></td>
    </tr>
    <tr>
        <th>是否需要密码:</th>
        <td>
            <input type=""radio"" value=""1"" name=""ispassword"" id=""ispassword1"" style=""vertical-align:middle;"" /><label for=""ispassword1"" style=""vertical-align:middle;"">是</label>
            <input type=""radio"" value=""0"" name=""ispassword"" id=""ispassword0"" style=""vertical-align:middle;"" /><label for=""ispassword0"" style=""vertical-align:middle;"">否</label>
        </td>
    </tr>
</table>");
            EndContext();
        }
        #pragma warning restore 1998

        /// <summary>
        /// Set by injection before ExecuteAsync runs; the markup above uses none of them.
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
