/*
 * Renders one Doc model: its title, a metadata line, the body and optional attachments, with a
 * fixed toolbar above them whose links all reuse ViewData["queryString"]. Two ViewData flags gate
 * the toolbar. isread equal to "1" hides it entirely, and isPublish equal to "1" adds read-status,
 * edit and delete actions. del posts to DocDelete and then returns to List with the same query
 * string. showRead asks the top window to open ShowRead with it, so the query string is the state
 * shared by these pages.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line 2 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    using System;
    
    #line default
    #line hidden
    #line 3 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    #line 4 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    
    #line default
    #line hidden
    #line 5 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    
    #line default
    #line hidden
    #line 6 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    
    #line default
    #line hidden
    #line 7 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    
    #line default
    #line hidden
    #line 8 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    using Microsoft.AspNetCore.Authorization;
    
    #line default
    #line hidden
    #line 9 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    using Microsoft.AspNetCore.Mvc;
    
    #line default
    #line hidden
    #line 10 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;
    
    #line default
    #line hidden
    #line 11 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    using Microsoft.Extensions.Localization;
    
    #line default
    #line hidden
    #line 12 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    
    #line default
    #line hidden
    #line 13 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    using LorbeRia.Model;
    
    #line default
    #line hidden
    #line 14 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    using LorbeRia.Business;
    
    #line default
    #line hidden
    #line 15 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    using LorbeRia.Utility;
    
    #line default
    #line hidden
    #line 16 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    
    #line default
    #line hidden
    #line 17 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    
    #line default
    #line hidden
    /// <summary>
    /// The page is typed to the Doc model and tied to /Areas/LorbeRiaCore/Views/Doc/Show.cshtml by
    /// a SHA1 checksum of that source.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"1f3e9ab49d526f7c035aee76bba7b9b6bb487aee", @"/Areas/LorbeRiaCore/Views/Doc/Show.cshtml")]
    public class Areas_LorbeRiaCore_Views_Doc_Show : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.Doc>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Model must not be null, because Title, DirName and the other members are read directly
        /// and a null model throws NullReferenceException. Nothing is awaited, so warning 1998 is
        /// disabled.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n");
#nullable restore
#line 21 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
     // ViewData["isread"] must exist, or ToString() throws. Any value other than "1" shows the
     // toolbar.
     if (!"1".Equals(ViewData["isread"].ToString()))
    {

#line default
#line hidden
#nullable disable
            WriteLiteral("    <div class=\"toolbar\" style=\"margin-top:0; border-top:none 0; position:fixed; top:0; left:0; right:0; margin-left:auto; z-index:99999; width:100%; margin-right:auto;\">\r\n        <a href=\"javascript:void(0);\" onclick=\"window.location=\'List");
#nullable restore
#line 23 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
                                                              // queryString is appended straight after List with
                                                              // no separator, so it must carry its own leading
                                                              // '?'. For example, ?docid=1 gives List?docid=1.
                                                              Write(JsString(ViewData["queryString"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';return false;\"><i class=\"fa fa-reply\"></i><label>返回列表</label></a>\r\n        <span class=\"toolbarsplit\">&nbsp;</span>\r\n");
#nullable restore
#line 25 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
         // This check runs only inside the toolbar branch, so isread "1" hides the publish actions
         // too. isPublish is read only in that case.
         if ("1".Equals(ViewData["isPublish"].ToString()))
        {

#line default
#line hidden
#nullable disable
            // Each link's onclick returns false so the javascript:void(0) href does nothing beyond
            // the handler.
            WriteLiteral("            <a href=\"javascript:void(0);\" onclick=\"showRead(this);return false;\"><i class=\"fa fa-eye\"></i><label>阅读情况</label></a>\r\n            <span class=\"toolbarsplit\">&nbsp;</span>\r\n            <a href=\"javascript:void(0);\" onclick=\"window.location=\'DocEdit");
#nullable restore
#line 28 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
                                                                 Write(JsString(ViewData["queryString"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\"><i class=\"fa fa-pencil-square-o\"></i><label>编辑文档</label></a>\r\n            <a href=\"javascript:void(0);\" onclick=\"del(this);return false;\"><i class=\"fa fa-times\"></i><label>删除文档</label></a>\r\n");
#nullable restore
#line 30 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
        }

#line default
#line hidden
#nullable disable
            // The toolbar is position:fixed and out of the page flow, so this 30px spacer pushes
            // the table below it.
            WriteLiteral("    </div>\r\n    <div style=\"height:30px;\"></div>\r\n");
#nullable restore
#line 32 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
    }

#line default
#line hidden
#nullable disable
            WriteLiteral(@"    <table cellpadding=""0"" cellspacing=""0"" border=""0"" width=""98%;"" class=""formtable"" style=""margin-top:10px;"">
        <tr>
            <td style=""height:28px; font-weight:bold; font-size:16px; text-align:left;"">
                ");
#nullable restore
#line 36 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
           // Write HTML-encodes Title, so any markup in it shows as text.
           Write(Model.Title);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"
            </td>
        </tr>
        <tr>
            <td style=""height:28px; color:#666; text-align:left;"">
                <span style=""margin-right:12px;"">所属栏目：");
#nullable restore
#line 40 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
                                              Write(Model.DirName);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                <span style=\"margin-right:12px;\">来源：");
#nullable restore
#line 41 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
                                              Write(Model.Source);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                <span style=\"margin-right:12px;\">发布时间：");
#nullable restore
#line 42 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
                                                  Write(Model.WriteTime.ToShortDateTimeString());

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                <span style=\"margin-right:12px;\">发布人：");
#nullable restore
#line 43 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
                                              Write(Model.WriteUserName);

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                <span style=\"margin-right:12px;\">等级：");
#nullable restore
#line 44 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
                                              // A new Dictionary is created on each render.
                                              // DocRank is turned into a string and looked up
                                              // under system_documentrank.
                                              Write(new LorbeRia.Business.Dictionary().GetTitle("system_documentrank", Model.DocRank.ToString(), ""));

#line default
#line hidden
#nullable disable
            WriteLiteral("</span>\r\n                <span>阅读次数：");
#nullable restore
#line 45 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
                             // The count shown is the value in the model at render time.
                             Write(Model.ReadCount);

#line default
#line hidden
#nullable disable
            WriteLiteral(@"</span>
            </td>
        </tr>
        <tr>
            <td style=""border-bottom:1px solid #ccc;""></td>
        </tr>
        <tr>
            <td style=""padding:8px 10px;text-align:left; line-height:21px;"">
                ");
#nullable restore
#line 51 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
           // Html.Raw writes Contents without HTML encoding, so its markup renders as-is instead
           // of appearing as text.
           Write(Html.Raw(Model.Contents));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </td>\r\n        </tr>\r\n");
#nullable restore
#line 54 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
         // The attachment row is written only when IsNullOrWhiteSpace returns false for Files.
         if (!Model.Files.IsNullOrWhiteSpace())
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            <tr>\r\n                <td style=\"height:28px;padding:8px 10px;\">\r\n                    相关附件：");
#nullable restore
#line 57 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
                          // The string from ToFilesShowString is also written raw, so its markup
                          // renders.
                          Write(Html.Raw(Model.Files.ToFilesShowString(true, true)));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                </td>\r\n            </tr>\r\n");
#nullable restore
#line 59 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
        }

#line default
#line hidden
#nullable disable
            // Only a success callback is set, so a failed request shows no message and leaves the
            // page as it is.
            WriteLiteral(@"    </table>
    <br />
</form>
<script type=""text/javascript"">
    function del(a) {
        if (confirm('您真的要删除该文档吗?')) {
            $.ajax({
                url: ""DocDelete");
#nullable restore
#line 66 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
                          // The delete URL needs queryString to start with '?', just as the List
                          // link does.
                          Write(JsString(ViewData["queryString"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("\", type: \"post\",\r\n                data: {},\r\n                success: function (txt) {\r\n                    alert(txt);\r\n                    window.location = \'List");
#nullable restore
#line 69 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
                                            // On any successful response the server text is
                                            // alerted and the page returns to List, whatever that
                                            // text says.
                                            Write(JsString(ViewData["queryString"]));

#line default
#line hidden
#nullable disable
            WriteLiteral(@"';
                }
            });
        }
    }
    function showRead(a) {
        top.openApp(""/LorbeRiaCore/Doc/ShowRead");
#nullable restore
#line 74 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
                                              // The top window must define openApp, otherwise
                                              // showRead throws. ShowRead receives the same
                                              // queryString.
                                              Write(JsString(ViewData["queryString"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("\", 2,\r\n            \"查看文档阅读情况\", \"\", 900, 480, true, \"");
#nullable restore
#line 75 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\Show.cshtml"
                                                     // tabId is written through Write only, so it is
                                                     // HTML-encoded but not JavaScript-escaped.
                                                     Write(ViewData["tabId"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\");\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// RazorInject properties are set on activation. Html is typed to Doc and supplies the Raw
        /// calls above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.Doc> Html { get; private set; }
        /// <summary>
        /// Returns '' for null. Otherwise it escapes ToString() with JavaScriptEncoder.Default so
        /// the result stays inside a quoted JS string.
        /// </summary>
        private static string JsString(object value)
        {
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
    }
}
#pragma warning restore 1591
