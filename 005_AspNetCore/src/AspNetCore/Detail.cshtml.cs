/*
 * Renders a read-only detail page for one `LorbeRia.Model.Log` entry. The page has a fixed
 * print/close toolbar, hidden on printed output, above a two-column table of the entry's fields.
 * `ExecuteAsync` writes static markup with `WriteLiteral` and model values with `Write`, each
 * wrapped in a `BeginContext`/`EndContext` pair that gives an offset, a length and whether the
 * span is literal. The four long-text fields (contents, before, after, others) each get a row only
 * when they are not blank. `Html`, `Url`, `Json`, `Component` and `ModelExpressionProvider` are
 * set by the Razor runtime through `RazorInject` before the page executes.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line 1 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Html;
    /// <summary>
    /// Ties this class to the view at the given path by the SHA1 checksum of that view's content.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"df828a18a092b968f3b6d2c27ee88c65b0d24046", @"/Areas/LorbeRiaCore/Views/Log/Detail.cshtml")]
    public class Areas_LorbeRiaCore_Views_Log_Detail : RazorPage<LorbeRia.Model.Log>
    {
        #line hidden
        #pragma warning disable 1998
        /// <summary>
        /// Nothing is awaited, so warning 1998 is suppressed and the method runs straight through.
        /// The output order is exactly the call order below, so moving a `Write` moves its cell in
        /// the HTML.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Offsets chain from span to span. For example, the `Model.Type` span starts at 1119
            // with length 10 and ends at 1129, which is where the next literal span begins.
            BeginContext(27, 1015, true);
            // The `pre` rules wrap long unbroken log text instead of widening the table. The
            // print-media rule hides the `.Noprint` toolbar, so `window.print()` prints only the
            // table. The close button relies on a `RoadUI.Window` being available on the page.
            WriteLiteral(@"<style type=""text/css"">
    pre { word-break: break-all; font-family: 'Courier New'; word-wrap: break-word; white-space: pre-wrap; }
</style>
<style type=""text/css"" media=""print"">
    .Noprint { display: none; }
</style>
<style>
    table tr td pre { font-size:14px;}
</style>
<div class=""toolbar Noprint"" style=""margin-top:0; border:none 0; position:fixed; top:0px; left:0; right:0; margin-left:auto; z-index:999; width:100%; margin-right:auto; height:30px;"">
    <a href=""javascript:void(0);"" onclick=""window.print();"" title="""">
        <i class='fa fa-print'></i><label>打印</label>
    </a>
    <span class=""toolbarsplit"">&nbsp;</span>
    <a href=""javascript:void(0);"" onclick=""new RoadUI.Window().close();"" title="""">
        <i class='fa fa-remove'></i><label>关闭窗口</label>
    </a>
</div>
<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""99%"" class=""formtable"" style=""margin-top:40px;"">
    <tr>
        <th style=""width:100px;"">日志标题：</th>
     ");
            // Two `WriteLiteral` calls inside one context are written back to back, so the markup
            // joins with no gap.
            WriteLiteral("   <td style=\"word-break:break-all;\">");
            EndContext();
            BeginContext(1043, 11, false);
#line 30 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
                                                      // `Write` HTML-encodes the string, so markup inside
                                                      // a title shows as text.
                                                      Write(Model.Title);

#line default
#line hidden
            EndContext();
            BeginContext(1054, 64, true);
            WriteLiteral("</td>\r\n    </tr>\r\n    <tr>\r\n        <th>日志类型：</th>\r\n        <td>");
            EndContext();
            BeginContext(1119, 10, false);
#line 34 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
                   // `Type` is written through `Write`, so its string form is HTML-encoded like
                   // the other fields.
                   Write(Model.Type);

#line default
#line hidden
            EndContext();
            BeginContext(1129, 64, true);
            WriteLiteral("</td>\r\n    </tr>\r\n    <tr>\r\n        <th>发生时间：</th>\r\n        <td>");
            EndContext();
            BeginContext(1194, 51, false);
#line 38 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
                   // Shows a 24-hour time with millisecond precision, e.g. `14:05:09.042`. In a
                   // custom format the `:` is the current culture's time separator.
                   Write(Model.WriteTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));

#line default
#line hidden
            EndContext();
            BeginContext(1245, 64, true);
            WriteLiteral("</td>\r\n    </tr>\r\n    <tr>\r\n        <th>操作人员：</th>\r\n        <td>");
            EndContext();
            BeginContext(1310, 14, false);
#line 42 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
                   // The user name is followed by a single space and then the organization part
                   // written below.
                   Write(Model.UserName);

#line default
#line hidden
            EndContext();
            BeginContext(1324, 1, true);
            WriteLiteral(" ");
            EndContext();
            BeginContext(1326, 130, false);
#line 42 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
                                        // When `UserId` is null nothing is added after the space.
                                        // Otherwise a new `User` business object is created on
                                        // each render and its HTML result is wrapped in
                                        // `<span>(...)</span>`. `Html.Raw` writes that text
                                        // without encoding.
                                        Write(Html.Raw(Model.UserId.HasValue ? "<span>(" + new LorbeRia.Business.User().GetOrganizeMainShowHtml(Model.UserId.Value, true) + ")</span>" : ""));

#line default
#line hidden
            EndContext();
            BeginContext(1456, 64, true);
            WriteLiteral("</td>\r\n    </tr>\r\n    <tr>\r\n        <th>发生IP：</th>\r\n        <td>");
            EndContext();
            BeginContext(1521, 15, false);
#line 46 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
                   // IP address, HTML-encoded by `Write`.
                   Write(Model.IPAddress);

#line default
#line hidden
            EndContext();
            BeginContext(1536, 94, true);
            WriteLiteral("</td>\r\n    </tr>\r\n    <tr>\r\n        <th>来源地址：</th>\r\n        <td style=\"word-break:break-all;\">");
            EndContext();
            BeginContext(1631, 13, false);
#line 50 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
                                   // The cell uses `word-break:break-all` so a long referer URL
                                   // wraps inside the table width.
                                   Write(Model.Referer);

#line default
#line hidden
            EndContext();
            BeginContext(1644, 94, true);
            WriteLiteral("</td>\r\n    </tr>\r\n    <tr>\r\n        <th>操作地址：</th>\r\n        <td style=\"word-break:break-all;\">");
            EndContext();
            BeginContext(1739, 9, false);
#line 54 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
                                   // Same wrapping rule as the referer, for the requested URL.
                                   Write(Model.URL);

#line default
#line hidden
            EndContext();
            BeginContext(1748, 65, true);
            WriteLiteral("</td>\r\n    </tr>\r\n    <tr>\r\n        <th>客户端信息：</th>\r\n        <td>");
            EndContext();
            BeginContext(1814, 17, false);
#line 58 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
                   // Browser/client string, HTML-encoded.
                   Write(Model.BrowseAgent);

#line default
#line hidden
            EndContext();
            BeginContext(1831, 18, true);
            WriteLiteral("</td>\r\n    </tr>\r\n");
            EndContext();
#line 60 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
     // `IsNullOrWhiteSpace` skips the whole row for null, empty or space-only text, e.g. `"   "`
     // writes nothing. Otherwise the text is encoded inside `pre`, so line breaks in the log
     // survive.
     if (!string.IsNullOrWhiteSpace(Model.Contents))
    {

#line default
#line hidden
            BeginContext(1910, 63, true);
            WriteLiteral("        <tr>\r\n            <th>日志内容：</th>\r\n            <td><pre>");
            EndContext();
            BeginContext(1974, 14, false);
#line 63 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
                Write(Model.Contents);

#line default
#line hidden
            EndContext();
            BeginContext(1988, 28, true);
            WriteLiteral("</pre></td>\r\n        </tr>\r\n");
            EndContext();
#line 65 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
    }

#line default
#line hidden
            BeginContext(2023, 4, true);
            // These four spaces are written whether or not the optional row before them was
            // emitted.
            WriteLiteral("    ");
            EndContext();
#line 66 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
     // The before and after rows are checked independently, so an entry with only new contents
     // shows just the "after" row.
     if (!string.IsNullOrWhiteSpace(Model.OldContents))
    {

#line default
#line hidden
            BeginContext(2087, 62, true);
            WriteLiteral("        <tr>\r\n            <th>修改前：</th>\r\n            <td><pre>");
            EndContext();
            BeginContext(2150, 17, false);
#line 69 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
                Write(Model.OldContents);

#line default
#line hidden
            EndContext();
            BeginContext(2167, 28, true);
            WriteLiteral("</pre></td>\r\n        </tr>\r\n");
            EndContext();
#line 71 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
    }

#line default
#line hidden
            BeginContext(2202, 4, true);
            WriteLiteral("    ");
            EndContext();
#line 72 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
     // "After" contents row; same blank check and `pre` rendering as the "before" row.
     if (!string.IsNullOrWhiteSpace(Model.NewContents))
    {

#line default
#line hidden
            BeginContext(2266, 62, true);
            WriteLiteral("        <tr>\r\n            <th>修改后：</th>\r\n            <td><pre>");
            EndContext();
            BeginContext(2329, 17, false);
#line 75 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
                Write(Model.NewContents);

#line default
#line hidden
            EndContext();
            BeginContext(2346, 28, true);
            WriteLiteral("</pre></td>\r\n        </tr>\r\n");
            EndContext();
#line 77 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
    }

#line default
#line hidden
            BeginContext(2381, 4, true);
            WriteLiteral("    ");
            EndContext();
#line 78 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
     // Last optional row, for any extra text on the entry.
     if (!string.IsNullOrWhiteSpace(Model.Others))
    {

#line default
#line hidden
            BeginContext(2440, 63, true);
            WriteLiteral("        <tr>\r\n            <th>其它内容：</th>\r\n            <td><pre>");
            EndContext();
            BeginContext(2504, 12, false);
#line 81 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
                Write(Model.Others);

#line default
#line hidden
            EndContext();
            BeginContext(2516, 28, true);
            WriteLiteral("</pre></td>\r\n        </tr>\r\n");
            EndContext();
#line 83 "/Areas/LorbeRiaCore/Views/Log/Detail.cshtml"
    }

#line default
#line hidden
            BeginContext(2551, 8, true);
            // The table is always closed, even when all four optional rows were skipped.
            WriteLiteral("</table>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected by the Razor runtime. `Html` is typed to the `Log` model, and the page uses
        /// only its `Raw` method.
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
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.Log> Html { get; private set; }
    }
}
#pragma warning restore 1591
