/*
 * Renders the signature page: a multipart form with a file field and two submit buttons, and an
 * image of the current signature. The form has no action, so both buttons post back to the URL
 * that served the page. ViewData["signSrc"] gives the image path and ViewData["script"] supplies
 * JavaScript placed after the form, and both are written unencoded. A fresh "ver" token on every
 * render changes the image URL each time, so the browser loads the image again instead of reusing
 * a cached copy after an upload or a reset.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using System.Linq.Expressions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using System.Web;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using System.Collections.Concurrent;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using System.Web;

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Razor;

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Http.Extensions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Html;

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.Extensions.Localization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Model;

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Business;

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Dev.Model;

#line default
#line hidden
#nullable disable
#nullable restore
#line 22 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Dev.Business;

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Data.Jsons;

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Mvc.Areas.LorbeRiaCore.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Mvc.Areas.LorbeRiaCore.ViewModels;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The page is typed as RazorPage&lt;dynamic&gt; with no model, and its two dynamic values come
    /// from ViewData string casts.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"56e8f0aa3166dd15c1157c43c4fde4767782df4e", @"/Areas/LorbeRiaCore/Views/UserSet/Sign.cshtml")]
    public class Areas_LorbeRiaCore_Views_UserSet_Sign : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the form, the signature image and the script block in that order. It contains no
        /// await, so it completes synchronously.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The multipart encoding is what lets file1's content be posted. Of the two submit
            // buttons, only the clicked one is included in the post. The upload button has no
            // name, so it adds no field, while the reset button posts a "reset" field that tells
            // the two actions apart.
            WriteLiteral(@"<form id=""form1"" method=""post"" enctype=""multipart/form-data"">
    <div style=""margin:0 auto; text-align:center; padding-top:100px;"">
        <div>
            <input id=""file1"" name=""file1"" type=""file"" style=""height:25px; margin-right:5px;"" />
            <input id=""Button1"" type=""submit"" class=""mybutton"" value="" 上 传 "" />
            <input type=""submit"" name=""reset"" class=""mybutton"" value=""恢复默认"" />
        </div>
        <div style=""margin-top:80px;"">
            您的签名：
            <img");
            // The alt attribute is written with no content.
            BeginWriteAttribute("alt", " alt=\"", 500, "\"", 506, 0);
            EndWriteAttribute();
            // The src is built from three parts: the signature path, the literal "?ver=", and a
            // fresh token.
            BeginWriteAttribute("src", " src=\"", 507, "\"", 604, 3);
#nullable restore
#line 13 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\UserSet\Sign.cshtml"
// The path is written raw into the attribute and must not carry its own query string, since
// "?ver=" is appended directly after it.
WriteAttributeValue("", 513, Html.Raw((string)ViewData["signSrc"]), 513, 30, false);

#line default
#line hidden
#nullable disable
            // The literal "?ver=" starts the query string that holds the token.
            WriteAttributeValue("", 543, "?ver=", 543, 5, true);
#nullable restore
#line 13 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\UserSet\Sign.cshtml"
// A new value is produced on every render and formatted with "N", so two loads of the page never
// request the same image URL.
WriteAttributeValue("", 548, GuidExtensions.NewGuid().ToString("N"), 548, 56, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // The image gets the id "signimg", by which script can reach it.
            WriteLiteral(" id=\"signimg\" style=\"vertical-align:middle;\" />\r\n        </div>\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    ");
#nullable restore
#line 19 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\UserSet\Sign.cshtml"
// The script text is written raw inside the script element. A missing or null entry leaves the
// block empty.
Write(Html.Raw((string)ViewData["script"]));

#line default
#line hidden
#nullable disable
            // Closes the script element, which ends the page output.
            WriteLiteral("\r\n</script>\r\n\r\n");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is the only injected helper this page uses, and only for its Raw calls.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
