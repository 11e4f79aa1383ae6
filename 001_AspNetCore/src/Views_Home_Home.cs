/*
 * Renders the home dashboard for the current user inside a form with id "form1". All dashboard
 * items are loaded once through HomeSet for Current.UserId and split by Type: 0 becomes a coloured
 * tile in the top row, 1 a block in the left column and 2 a block in the right column. For each
 * item, HomeSet.GetDataSourceString supplies the body: tiles HTML-encode it as a count, while the
 * column blocks insert it as raw markup and are skipped when it is blank. Links call top.openApp
 * in the page's top window, with each argument passed through JsString. The body is written inside
 * the form helper's scope and only runs when that form's content is produced near the end of
 * ExecuteAsync.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    using System;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Localization;
    using LorbeRia;
    using LorbeRia.Business;
    using LorbeRia.Model;
    using LorbeRia.Mvc;
    using LorbeRia.Utility;
    
    /// <summary>
    /// Record a SHA1 checksum for each of the two view files this page comes from, which the Razor
    /// runtime can compare to notice when they change.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"20c557ab625da8da9f4977b957a76a68b97961cc", @"/Views/Home/Home.cshtml")]
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"926fc389ce7da8f5eec19e8119ca5ce430cb4d18", @"/Views/_ViewImports.cshtml")]
    public class Views_Home_Home : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Static and shared by every render: the id="form1" attribute that is attached to the form
        /// element in ExecuteAsync.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("form1"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use and kept for the page's lifetime. It links the Start and End
        /// writing-scope methods, so output written inside a Begin/End pair is captured for the tag
        /// helpers and not sent straight to the response.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        /// <summary>
        /// Order matters here: Begin opens the form scope and registers the body delegate, the
        /// helpers and the id attribute are added, RunAsync processes them, and only then is the
        /// body run and the result written before End closes the scope.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // One HomeSet instance serves the whole render: it loads the item list here and later
            // builds every item's data source.
            var homeSet = new LorbeRia.Business.HomeSet();
            // The one list is filtered three times by Type, and each section keeps the list's
            // order. Items with any other Type value are never shown.
            var ItemsList = homeSet.GetListByUserId(Current.UserId);
            // This delegate is the form's inner content. It is not run here, only later when
            // SetOutputContentAsync asks for the content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "20c557ab625da8da9f4977b957a76a68b97961cc3944", async() => {
                WriteLiteral(@"
    <div class=""homemessage"" style=""margin-top:15px;"">
        <table cellpadding=""0"" cellspacing=""0"" border=""0"">
            <tr>
                <td>
                    <!--顶部统计-->
");
                // Every Type 0 item gets a tile, even when its data source is empty.
                foreach (var item in ItemsList.FindAll(p => p.Type == 0))
                {
                    // Defaults: a null or blank BackgroundColor gives "#0081FF", and a null or
                    // empty Ico gives "fa-coffee". Ico is checked with IsNullOrEmpty, so an Ico
                    // made only of spaces is kept. A missing FontColor leaves the style as
                    // "color:;".
                    string background = (item.BackgroundColor ?? "").IsNullOrWhiteSpace() ? "#0081FF" : item.BackgroundColor;
                    string ico = (item.Ico ?? "").IsNullOrEmpty() ? "fa-coffee" : item.Ico;
                    string fontcolor = (item.FontColor ?? "").IsNullOrWhiteSpace() ? "" : item.FontColor;
                    // In a tile this string goes through Write and is HTML-encoded, so markup in
                    // it shows as text. The columns below insert it raw.
                    string dataSource = homeSet.GetDataSourceString(item);
                    WriteLiteral(@"                        <a class=""homemsglink"" ");
                    // With a blank LinkURL nothing is added, and the anchor has no href and cannot
                    // be clicked. Otherwise it becomes top.openApp('filtered url',0,'title','id'),
                    // with each argument JavaScript-encoded so a quote cannot end its literal.
                    // Tiles pass Id.ToString() with no "l_" prefix, which differs from the column
                    // links.
                    Write(Html.Raw((item.LinkURL ?? "").IsNullOrWhiteSpace() ? "" : "href=\"javascript:void(0);\" onclick=\"top.openApp('" + JsString(LorbeRia.Business.Wildcard.Filter(item.LinkURL)) + "',0,'" + JsString(item.Title) + "','" + JsString(item.Id.ToString()) + "');\""));
                    WriteLiteral(">\r\n                            <div class=\"homemessagediv\"");
                    // The three values that follow join into style="background:#0081FF;" for the
                    // default colour. Only the middle one comes from the item, and it is encoded.
                    BeginWriteAttribute("style", " style=\"", 1160, "\"", 1188, 3);
                    WriteAttributeValue("", 1168, "background:", 1168, 11, true);
                    WriteAttributeValue("", 1179, background, 1179, 8, false);
                    WriteAttributeValue("", 1187, ";", 1187, 1, true);
                    EndWriteAttribute();
                    WriteLiteral(">\r\n                                <div>\r\n                                    <div class=\"homemessagenumber\">\r\n");
                    // A font icon becomes a div with the classes "fa" plus the icon name. Any
                    // other Ico is used as an image src, with the count floated to the right in
                    // both cases.
                    if (ico.IsFontIco())
                    {
                        WriteLiteral("                                            <div");
                        BeginWriteAttribute("class", " class=\"", 1454, "\"", 1469, 2);
                        WriteAttributeValue("", 1462, "fa", 1462, 2, true);
                        // The " " prefix separates the two classes, so an Ico of "fa-coffee"
                        // yields class="fa fa-coffee".
                        WriteAttributeValue(" ", 1464, ico, 1465, 4, false);
                        EndWriteAttribute();
                        WriteLiteral(" style=\"font-size:36px;margin-left:20px;float:left; padding-top:10px;\"></div><div style=\"float:right; padding-top:10px; vertical-align:middle;\">");
                        Write(dataSource);
                        WriteLiteral("</div>\r\n");
                    }
                    else
                    {
                        WriteLiteral("                                            <div style=\"margin-left:15px;float:left; padding-top:10px;\"><img");
                        BeginWriteAttribute("src", " src=\"", 1868, "\"", 1878, 1);
                        WriteAttributeValue("", 1874, ico, 1874, 4, false);
                        EndWriteAttribute();
                        WriteLiteral(" border=\"0\" style=\"vertical-align:middle;\" /></div><div style=\"float:right; padding-top:10px; vertical-align:middle;\">");
                        Write(dataSource);
                        WriteLiteral("</div>\r\n");
                    }
                    WriteLiteral("                                    </div>\r\n                                </div>\r\n                                <div class=\"homemessagetext\">\r\n                                    <div class=\"homemessagetextbg\"></div>\r\n                                    <div class=\"homemessagetextword\"");
                    // Produces style="color:VALUE;" with the encoded FontColor, which is empty
                    // when none was set.
                    BeginWriteAttribute("style", " style=\"", 2344, "\"", 2369, 3);
                    WriteAttributeValue("", 2352, "color:", 2352, 6, true);
                    WriteAttributeValue("", 2358, fontcolor, 2358, 10, false);
                    WriteAttributeValue("", 2368, ";", 2368, 1, true);
                    EndWriteAttribute();
                    WriteLiteral(">");
                    // The title is HTML-encoded by Write, unlike the raw attribute string at the
                    // tile's link.
                    Write(item.Title);
                    WriteLiteral("</div>\r\n                                </div>\r\n                            </div>\r\n                        </a>\r\n");
                }
                // Ends the tile row and opens a two-column table: the left cell takes 65% of the
                // width and the right cell the rest.
                WriteLiteral(@"                </td>
            </tr>
        </table>
    </div>
    <div style=""width:98%; margin:15px auto 0 auto;"">
        <table cellpadding=""0"" cellspacing=""0"" border=""0"" style=""width:100%;"">
            <tr>
                <td style=""width:65%; vertical-align:top;"">
                    <!--左边列表-->
");
                // Left column: a Type 1 item whose data source is null or blank is skipped
                // completely, so neither its header nor its link is shown.
                foreach (var item in ItemsList.FindAll(p => p.Type == 1))
                {
                    string dataSource = homeSet.GetDataSourceString(item);
                    if (!dataSource.IsNullOrWhiteSpace())
                    {
                        WriteLiteral(@"                        <div class=""homelistdiv"">
                            <div style=""height:35px; font-size:14px;"">
");
                        // The title is only shown in the header when Ico is set. An item with no
                        // Ico still gets its link and content but no title.
                        if (!item.Ico.IsNullOrWhiteSpace())
                        {
                            // A font icon gets its own floated div before the title. Any other Ico
                            // is drawn as a CSS background of the title div.
                            if (item.Ico.IsFontIco())
                            {
                                WriteLiteral("                                        <div");
                                BeginWriteAttribute("class", " class='", 3481, "'", 3501, 2);
                                WriteAttributeValue("", 3489, "fa", 3489, 2, true);
                                WriteAttributeValue(" ", 3491, item.Ico, 3492, 9, false);
                                EndWriteAttribute();
                                WriteLiteral(" style='font-size:18px;float:left;margin-right:6px;padding-top:12px;'></div>\r\n                                        <div style=\"padding-top:10px; float:left; font-weight:bold;\">");
                                Write(item.Title);
                                WriteLiteral("</div>\r\n");
                            }
                            else
                            {
                                WriteLiteral("                                        <div");
                                // The nine values join into "padding-top:10px; float:left;
                                // font-weight:bold;background:url(/img/a.png) no-repeat left 12px;
                                // padding-left:20px;" for an Ico of "/img/a.png". The padding
                                // leaves room for the image.
                                BeginWriteAttribute("style", " style=\"", 3864, "\"", 3984, 9);
                                WriteAttributeValue("", 3872, "padding-top:10px;", 3872, 17, true);
                                WriteAttributeValue(" ", 3889, "float:left;", 3890, 12, true);
                                WriteAttributeValue(" ", 3901, "font-weight:bold;background:url(", 3902, 33, true);
                                WriteAttributeValue("", 3934, item.Ico, 3934, 9, false);
                                WriteAttributeValue("", 3943, ")", 3943, 1, true);
                                WriteAttributeValue(" ", 3944, "no-repeat", 3945, 10, true);
                                WriteAttributeValue(" ", 3954, "left", 3955, 5, true);
                                WriteAttributeValue(" ", 3959, "12px;", 3960, 6, true);
                                WriteAttributeValue(" ", 3965, "padding-left:20px;", 3966, 19, true);
                                EndWriteAttribute();
                                WriteLiteral(">");
                                Write(item.Title);
                                WriteLiteral("</div>\r\n");
                            }
                        }
                        // The "more" link shows only when LinkURL is set. Its onclick is built
                        // from seven pieces into top.openApp('url',0,'title','l_ID').
                        if (!item.LinkURL.IsNullOrWhiteSpace())
                        {
                            WriteLiteral("                                    <div style=\"padding-top:10px; float:right; margin-right:10px;\">\r\n                                        <a href=\"javascript:void(0);\"");
                            BeginWriteAttribute("onclick", " onclick=\"", 4358, "\"", 4477, 7);
                            WriteAttributeValue("", 4368, "top.openApp(\'", 4368, 13, true);
                            WriteAttributeValue("", 4381, JsString(LorbeRia.Business.Wildcard.Filter(item.LinkURL)), 4381, 50, false);
                            WriteAttributeValue("", 4431, "\',0,\'", 4431, 5, true);
                            WriteAttributeValue("", 4436, JsString(item.Title), 4436, 11, false);
                            WriteAttributeValue("", 4447, "\',\'l_", 4447, 5, true);
                            // The Id is formatted with "N" and placed after the literal "l_", so a
                            // column link sends a different fourth argument than a tile link for
                            // the same item.
                            WriteAttributeValue("", 4452, item.Id.ToString("N"), 4452, 22, false);
                            WriteAttributeValue("", 4474, "\');", 4474, 3, true);
                            EndWriteAttribute();
                            WriteLiteral(">\r\n                                            <i class=\"fa fa-angle-double-right\"></i><span style=\"font-size:12px; margin-left:3px;\">更多...</span>\r\n                                        </a>\r\n                                    </div>\r\n");
                        }
                        WriteLiteral("                            </div>\r\n                            <div>\r\n                                ");
                        // The data source is written as raw markup, with no encoding. Whatever
                        // GetDataSourceString returns becomes part of the page's HTML.
                        Write(Html.Raw(dataSource));
                        WriteLiteral("\r\n                            </div>\r\n                        </div>\r\n");
                    }
                }
                // The right column takes the remaining width, set 30px from the left column.
                WriteLiteral(@"                </td>
                <td style=""vertical-align:top; padding:0 0 0 30px;"">
                    <!--右边列表-->
");
                // Same rules as the left column for Type 2 items. The only differences are an
                // extra line break before the link and that the content is not wrapped in its own
                // div.
                foreach (var item in ItemsList.FindAll(p => p.Type == 2))
                {
                    string dataSource = homeSet.GetDataSourceString(item);
                    if (!dataSource.IsNullOrWhiteSpace())
                    {
                        WriteLiteral(@"                        <div class=""homelistdiv"">
                            <div style=""height:35px; font-size:14px;"">
");
                        if (!item.Ico.IsNullOrWhiteSpace())
                        {
                            if (item.Ico.IsFontIco())
                            {
                                WriteLiteral("                                        <div");
                                BeginWriteAttribute("class", " class='", 5762, "'", 5782, 2);
                                WriteAttributeValue("", 5770, "fa", 5770, 2, true);
                                WriteAttributeValue(" ", 5772, item.Ico, 5773, 9, false);
                                EndWriteAttribute();
                                WriteLiteral(" style='font-size:18px;float:left;margin-right:6px;padding-top:12px;'></div>\r\n                                        <div style=\"padding-top:10px; float:left; font-weight:bold;\">");
                                Write(item.Title);
                                WriteLiteral("</div>\r\n");
                            }
                            else
                            {
                                WriteLiteral("                                        <div");
                                BeginWriteAttribute("style", " style=\"", 6145, "\"", 6265, 9);
                                WriteAttributeValue("", 6153, "padding-top:10px;", 6153, 17, true);
                                WriteAttributeValue(" ", 6170, "float:left;", 6171, 12, true);
                                WriteAttributeValue(" ", 6182, "font-weight:bold;background:url(", 6183, 33, true);
                                WriteAttributeValue("", 6215, item.Ico, 6215, 9, false);
                                WriteAttributeValue("", 6224, ")", 6224, 1, true);
                                WriteAttributeValue(" ", 6225, "no-repeat", 6226, 10, true);
                                WriteAttributeValue(" ", 6235, "left", 6236, 5, true);
                                WriteAttributeValue(" ", 6240, "12px;", 6241, 6, true);
                                WriteAttributeValue(" ", 6246, "padding-left:20px;", 6247, 19, true);
                                EndWriteAttribute();
                                WriteLiteral(">");
                                Write(item.Title);
                                WriteLiteral("</div>\r\n");
                            }
                        }
                        WriteLiteral("\r\n");
                        if (!item.LinkURL.IsNullOrWhiteSpace())
                        {
                            WriteLiteral("                                    <div style=\"padding-top:10px; float:right; margin-right:10px;\">\r\n                                        <a href=\"javascript:void(0);\"");
                            BeginWriteAttribute("onclick", " onclick=\"", 6643, "\"", 6762, 7);
                            WriteAttributeValue("", 6653, "top.openApp(\'", 6653, 13, true);
                            WriteAttributeValue("", 6666, JsString(LorbeRia.Business.Wildcard.Filter(item.LinkURL)), 6666, 50, false);
                            WriteAttributeValue("", 6716, "\',0,\'", 6716, 5, true);
                            WriteAttributeValue("", 6721, JsString(item.Title), 6721, 11, false);
                            WriteAttributeValue("", 6732, "\',\'l_", 6732, 5, true);
                            WriteAttributeValue("", 6737, item.Id.ToString("N"), 6737, 22, false);
                            WriteAttributeValue("", 6759, "\');", 6759, 3, true);
                            EndWriteAttribute();
                            WriteLiteral(">\r\n                                            <i class=\"fa fa-angle-double-right\"></i><span style=\"font-size:12px; margin-left:3px;\">更多...</span>\r\n                                        </a>\r\n                                    </div>\r\n");
                        }
                        WriteLiteral("                            </div>\r\n                            ");
                        // Raw markup, as in the left column, but placed straight inside
                        // homelistdiv after the header div.
                        Write(Html.Raw(dataSource));
                        WriteLiteral("\r\n                        </div>\r\n");
                    }
                }
                // Closes the two-column layout; the form tag itself is written later by the tag
                // helper output.
                WriteLiteral("                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n");
            });
            // Both form helpers are created on every render and get the id attribute below.
            // RenderAtEndOfFormTagHelper lets content that was registered for the end of the form
            // be written there.
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // Runs the helpers on the form element. They can change its attributes or its content
            // before the body has been run.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // The body delegate runs only when no helper has already replaced the content. This is
            // the point where all the dashboard markup above is produced.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // Closes the scope opened by Begin and brings back the previous execution context.
            // Skipping it would leave the scope manager unbalanced.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Maps null to "" before encoding, so a missing title or URL becomes an empty JavaScript
        /// literal (''). The encoder also escapes characters that could end the single-quoted
        /// string or the double-quoted onclick attribute.
        /// </summary>
        private static string JsString(string value)
        {
            return JavaScriptEncoder.Default.Encode(value ?? "");
        }
        /// <summary>
        /// These properties are set on the page before ExecuteAsync runs. Html supplies the Raw
        /// calls used for the tile links and the column contents.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
