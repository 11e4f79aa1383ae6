/*
 * Renders the page for running or viewing one workflow step: a fixed toolbar of flow buttons, an
 * optional opinion and signature bar, a result iframe, the business form and the history of
 * opinions. Every input comes from ViewData string flags and objects that the controller must set,
 * and several keys are read with ToString(), which throws if the key is missing. The markup is
 * written strictly in order, so each branch must close the elements it opens. A trailing script
 * sizes the form area around the fixed bars after the window loads, and setIframeHeight reuses the
 * same toolbarHeight and bodyHeight globals.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    
    #line 2 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
    using LorbeRia.Model;
    
    #line default
    #line hidden
    #line 1 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
    using LorbeRia.Utility;
    
    #line default
    #line hidden
    
    #line 3 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;
    
    #line default
    #line hidden
    /// <summary>
    /// Although the page is typed with a dynamic model, it never reads Model; all data arrives
    /// through ViewData. The injected helpers below are assigned before ExecuteAsync runs.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"24189ba32ed9c0cda0869024ab57ea9584784f7f", @"/Areas/LorbeRiaCore/Views/FlowRun/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowRun_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Holds the tag helper context between a Begin and its matching End on the scope manager.
        /// It is null outside that window and is reassigned by End.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext = null;
        private string __tagHelperStringValueBuffer;
        /// <summary>
        /// Runs every tag helper attached to the current context. Only the final script element
        /// uses it.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first access and bound to this page's Start/EndTagHelperWritingScope, so it
        /// can redirect the writer while tag helper child content is captured.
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
        /// <summary>
        /// Rewrites the "~/" prefix of the common script's src into an application-relative URL
        /// when the last tag helper runs.
        /// </summary>
        private global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper;
        /// <summary>
        /// Static and immutable, so one instance adds type="text/javascript" to the script tag on
        /// every render.
        /// </summary>
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("type", new global::Microsoft.AspNetCore.Html.HtmlString("text/javascript"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom. The order of blocks is the layout order, and the wait
        /// overlay opened by the first script stays up until the window load handler closes it.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            
            #line 8 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
  
    // Only the exact string "1" selects the mobile layout. Any other value, such as "true", gives
    // the desktop toolbar and the wider fields below. A missing key throws here.
    var isMobile = "1".Equals(ViewData["ismobile"].ToString());

            // The form has no action attribute, so it posts back to the current URL. Its target is
            // the iframe named submiter, so the response loads there and the page itself stays
            // put.
            WriteLiteral("<script>\r\n    RoadUI.Core.showWait();\r\n</script>\r\n<style type=\"text/css\">\r\n    body { overflow: hidden; background:#fff; }\r\n</style>\r\n<div>\r\n    <form id=\"mainform\" name=\"mainform\" method=\"post\" target=\"submiter\">\r\n        <input type=\"hidden\" name=\"instanceid\" id=\"instanceid\"");
            // With zero values this writes an empty value attribute. Client script is left to fill
            // instanceid.
            BeginWriteAttribute("value", " value=\"", 375, "\"", 383, 0);
            EndWriteAttribute();
            WriteLiteral(" />\r\n        <!--保存处理参数JSON，提交到form-->\r\n        <input type=\"hidden\" name=\"params\" id=\"params\"");
            // The params field starts empty. Client script puts the step's processing parameters
            // here as JSON before posting.
            BeginWriteAttribute("value", " value=\"", 478, "\"", 486, 0);
            EndWriteAttribute();
            WriteLiteral(" />\r\n        <!--签批按钮-->\r\n");
            
            #line 19 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
            // The cast needs a List<FlowButton> under flowButtons. If the key is missing the cast
            // gives null and Count throws. Any other type throws InvalidCastException. With an
            // empty list no toolbar is written, and the load script then treats the toolbar height
            // as 0.
            var _flowButtons = (List<FlowButton>)ViewData["flowButtons"];
                        if (_flowButtons.Count > 0)
                        {
                            if (isMobile)
                            {
                                // This counter is kept but not read again in this method.
                                var _tabCount = 0;

            
            #line default
            #line hidden
            // Opens the mobile toolbar container, which the closing literal after the loop shuts.
            // The load script measures it by its id, mobiletoolbardiv.
            WriteLiteral("            <div class=\"mobiletoolbar\" id=\"mobiletoolbardiv\">\r\n");
            
            #line 27 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                     foreach (var fb in _flowButtons)
                                    {
                                        // On mobile, a button whose Id.IsEmptyGuid() is true is
                                        // skipped entirely. The desktop loop turns such a button
                                        // into a separator instead.
                                        if (!fb.Id.IsEmptyGuid())
                                        {
                                            _tabCount++;

            
            #line default
            #line hidden
            WriteLiteral("                        <div class=\"mobiletoolbarbut\">\r\n                            <a class=\"mobiletoolbarbuta\" href=\"javascript:void(0);\"");
            // Builds onclick from three pieces, e.g. Id 0f8fe5d2-... with format "N" (32 hex
            // digits, no hyphens) gives onclick="fun_0f8fe5d2...(this);". The same name is
            // declared in the script block written after the anchor, so the pair must stay in
            // step.
            BeginWriteAttribute("onclick", " onclick=\"", 1146, "\"", 1193, 3);
            WriteAttributeValue("", 1156, "fun_", 1156, 4, true);
#line 32 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
WriteAttributeValue("", 1160, fb.Id.ToString("N"), 1160, 26, false);

#line default
#line hidden
            WriteAttributeValue("", 1186, "(this);", 1186, 7, true);
            EndWriteAttribute();
            BeginWriteAttribute("title", " title=\"", 1194, "\"", 1214, 1);
#line 32 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
// As the title's only value, a null Note makes the whole title attribute disappear rather than
// render empty. Non-null text is HTML-encoded.
WriteAttributeValue("", 1202, fb.Note, 1202, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">\r\n");
            
            #line 33 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                     // When fb.Ico.IsFontIco() is true, Ico is treated as icon
                                     // class names. Otherwise it is treated as an image URL.
                                     if (fb.Ico.IsFontIco())
                                    {

            
            #line default
            #line hidden
            WriteLiteral("                                    <p><i");
            BeginWriteAttribute("class", " class='", 1356, "'", 1378, 2);
            WriteAttributeValue("", 1364, "fa", 1364, 2, true);
#line 35 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
// The " " prefix joins the icon after the literal "fa", e.g. Ico "fa-check" gives class='fa
// fa-check'.
WriteAttributeValue(" ", 1366, fb.Ico, 1367, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("></i></p>\r\n                                    <p><label>");
            
            #line 36 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                                 // Write HTML-encodes the title, so markup in it
                                                 // shows as text.
                                                 Write(fb.Title);

            
            #line default
            #line hidden
            WriteLiteral("</label></p>\r\n");
            
            #line 37 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                    }
                                    else
                                    {

            
            #line default
            #line hidden
            WriteLiteral("                                    <p><img");
            BeginWriteAttribute("src", " src=\"", 1614, "\"", 1631, 1);
#line 39 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
// The image src is Ico on its own. A null Ico leaves out the src attribute.
WriteAttributeValue("", 1620, fb.Ico, 1620, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" /></p>\r\n                                    <p");
            BeginWriteAttribute("title", " title=\"", 1679, "\"", 1700, 1);
#line 40 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
WriteAttributeValue("", 1687, fb.Title, 1687, 13, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("><label>");
            
            #line 40 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                                                           Write(fb.Title);

            
            #line default
            #line hidden
            WriteLiteral("</label></p>\r\n");
            
            #line 41 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                    }

            
            #line default
            #line hidden
            // Declares the handler named in the anchor's onclick. Parameter a receives the clicked
            // anchor because onclick passes this.
            WriteLiteral("                            </a>\r\n                            <script type=\"text/javascript\">\r\n                                    function fun_");
            
            #line 44 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                            Write(fb.Id.ToString("N"));

            
            #line default
            #line hidden
            WriteLiteral("(a) { ");
            
            #line 44 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                                                     // Html.Raw writes the button's script without
                                                                     // encoding, so it becomes the literal body of
                                                                     // fun_<id>(a).
                                                                     Write(Html.Raw(fb.Script));

            
            #line default
            #line hidden
            WriteLiteral(" }\r\n                            </script>\r\n                        </div>\r\n");
            
            #line 47 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                        }
                                    }

            
            #line default
            #line hidden
            WriteLiteral("            </div>\r\n");
            
            #line 49 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                           }
                            else
                            {

            
            #line default
            #line hidden
            // The desktop toolbar is fixed at the top with z-index 999, so page content would
            // slide under it. The load script adds a spacer of its measured height after
            // toolbardiv.
            WriteLiteral("            <div class=\"toolbar\" id=\"toolbardiv\" style=\"margin:0 auto; border-top:none 0; position:fixed; top:0; left:0; right:0; z-index:999; width:100%;\">\r\n                <div>\r\n");
            
            #line 52 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                     foreach (var fb in _flowButtons)
                                    {
                                        // Buttons with a non-empty Id become anchors with
                                        // handlers. The rest are drawn as toolbarsplit separators,
                                        // so a button list can group actions.
                                        if (!fb.Id.IsEmptyGuid())
                                        {

            
            #line default
            #line hidden
            WriteLiteral("                            <a href=\"javascript:void(0);\"");
            // Same onclick naming as the mobile branch: "fun_" plus Id in "N" format plus
            // "(this);".
            BeginWriteAttribute("onclick", " onclick=\"", 2558, "\"", 2605, 3);
            WriteAttributeValue("", 2568, "fun_", 2568, 4, true);
#line 56 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
WriteAttributeValue("", 2572, fb.Id.ToString("N"), 2572, 26, false);

#line default
#line hidden
            WriteAttributeValue("", 2598, "(this);", 2598, 7, true);
            EndWriteAttribute();
            BeginWriteAttribute("title", " title=\"", 2606, "\"", 2626, 1);
#line 56 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
WriteAttributeValue("", 2614, fb.Note, 2614, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">\r\n");
            
            #line 57 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                     if (fb.Ico.IsFontIco())
                                    {

            
            #line default
            #line hidden
            WriteLiteral("                                    <i");
            BeginWriteAttribute("class", " class='", 2765, "'", 2787, 2);
            WriteAttributeValue("", 2773, "fa", 2773, 2, true);
#line 59 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
// Produces class='fa <Ico>' on the <i>, followed by a fixed 14px size and a 3px gap before the
// label.
WriteAttributeValue(" ", 2775, fb.Ico, 2776, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" style='font-size:14px;margin-right:3px;'></i><label>");
            
            #line 59 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                                                                                    Write(fb.Title);

            
            #line default
            #line hidden
            WriteLiteral("</label>\r\n");
            
            #line 60 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                    }
                                    else
                                    {

            
            #line default
            #line hidden
            WriteLiteral("                                    <span");
            BeginWriteAttribute("style", " style='", 3013, "'", 3123, 1);
#line 62 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
// Uses a blank-or-missing test on Ico: a blank icon gives an empty style, and "/img/ok.png" gives
// style='background:url(/img/ok.png) no-repeat left center;'. The result is never null, so the
// style attribute is always written, even when empty.
WriteAttributeValue("", 3021, fb.Ico.IsNullOrWhiteSpace() ? "" : ("background:url("+fb.Ico+") no-repeat left center;"), 3021, 102, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">");
            
            #line 62 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                                                                                                     Write(fb.Title);

            
            #line default
            #line hidden
            WriteLiteral("</span>\r\n");
            
            #line 63 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                    }

            
            #line default
            #line hidden
            WriteLiteral("                            </a>\r\n                            <script type=\"text/javascript\">\r\n" +
"                                function fun_");
            
            #line 66 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                        // Declares the desktop handler the same way as on mobile.
                                        // Ids must be unique across the list, or a later
                                        // declaration replaces an earlier function with the same
                                        // name.
                                        Write(fb.Id.ToString("N"));

            
            #line default
            #line hidden
            WriteLiteral("(a) { ");
            
            #line 66 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                                                 Write(Html.Raw(fb.Script));

            
            #line default
            #line hidden
            WriteLiteral(" }\r\n                            </script>\r\n");
            
            #line 68 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                        }
                                        else
                                        {

            
            #line default
            #line hidden
            // The separator has no handler and no title. It only splits groups of buttons
            // visually.
            WriteLiteral("                            <span class=\"toolbarsplit\">&nbsp;</span>\r\n");
            
            #line 71 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                        }
                                    }

            
            #line default
            #line hidden
            WriteLiteral("                </div>\r\n            </div>\r\n");
            
            #line 74 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                           }
                        }

            
            #line default
            #line hidden
            WriteLiteral("        <!--签批按钮-->\r\n        <!--签批意见栏-->\r\n");
            
            #line 77 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
            // The opinion bar shows when signType is not "0" and display is not the string "1", or
            // when IsSolicit is "1". For example, signType "2" with display "0" shows it, and
            // signType "0" shows it only if IsSolicit is "1". Display is compared as an object
            // without ToString(), so it must be the string "1" to count. IsSolicit is read only
            // when the left group is false.
            if ((!"0".Equals(ViewData["signType"].ToString()) && !"1".Equals(ViewData["display"])) || "1".Equals(ViewData["IsSolicit"].ToString()))
            {

            
            #line default
            #line hidden
            WriteLiteral("            <div class=\"toolbar\" id=\"commentDiv\"");
            BeginWriteAttribute("style", " style=\"", 3943, "\"", 4064, 10);
            WriteAttributeValue("", 3951, "margin-top:0;", 3951, 13, true);
            WriteAttributeValue(" ", 3964, "position:fixed;", 3965, 16, true);
            WriteAttributeValue(" ", 3980, "top:", 3981, 5, true);
#line 79 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
// The bar is fixed just below the toolbar: 45px down on mobile and 35px on desktop, matching the
// taller mobile toolbar.
WriteAttributeValue("", 3985, isMobile ? "45" : "35", 3985, 21, false);

#line default
#line hidden
            WriteAttributeValue("", 4006, "px;", 4006, 3, true);
            WriteAttributeValue(" ", 4009, "height:40px;", 4010, 13, true);
            WriteAttributeValue(" ", 4022, "left:0;", 4023, 8, true);
            WriteAttributeValue(" ", 4030, "right:0;", 4031, 9, true);
            WriteAttributeValue(" ", 4039, "z-index:999;", 4040, 13, true);
            WriteAttributeValue(" ", 4052, "width:100%;", 4053, 12, true);
            EndWriteAttribute();
            // A select of preset opinions feeds the free-text comment box that follows.
            WriteLiteral(">\r\n                <div style=\"padding:3px 0 0 5px;\">\r\n                    意见：<select class=\"myselect\" id=\"mycomment\"");
            BeginWriteAttribute("style", " style=\"", 4182, "\"", 4221, 3);
            WriteAttributeValue("", 4190, "width:", 4190, 6, true);
#line 82 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
WriteAttributeValue("", 4196, isMobile ? "60" : "100", 4196, 22, false);

#line default
#line hidden
            WriteAttributeValue("", 4218, "px;", 4218, 3, true);
            EndWriteAttribute();
            // Choosing an option copies its value into #comment, overwriting whatever was typed.
            // The blank first option lets a user clear the box.
            WriteLiteral(" onchange=\"$(\'#comment\').val(this.value);\">\r\n                        <option");
            BeginWriteAttribute("value", " value=\"", 4298, "\"", 4306, 0);
            EndWriteAttribute();
            WriteLiteral("></option>\r\n                        ");
            
            #line 84 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                    // commentOptions must already be <option> markup. It is inserted raw after the
                    // blank option.
                    Write(Html.Raw(ViewData["commentOptions"]));

            
            #line default
            #line hidden
            WriteLiteral("\r\n                    </select>\r\n                    <input type=\"text\" class=\"mytext\" id=\"comment\" name=\"comment\"");
            BeginWriteAttribute("value", " value=\"", 4494, "\"", 4523, 1);
#line 86 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
// Prefills the comment text. A null comments value omits the value attribute, and the box starts
// empty.
WriteAttributeValue("", 4502, ViewData["comments"], 4502, 21, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginWriteAttribute("style", " style=\"", 4524, "\"", 4561, 3);
            WriteAttributeValue("", 4532, "width:", 4532, 6, true);
#line 86 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
// Comment width is a percentage: 20% on mobile, 45% on desktop.
WriteAttributeValue("", 4538, isMobile ? "20" : "45", 4538, 21, false);

#line default
#line hidden
            WriteAttributeValue("", 4559, "%;", 4559, 2, true);
            EndWriteAttribute();
            WriteLiteral(" />\r\n");
            
            #line 87 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                     // The attachment field appears only when attachment is "1". Its current value
                     // comes from uploadAttachment.
                     if ("1".Equals(ViewData["attachment"].ToString()))
                    {

            
            #line default
            #line hidden
            WriteLiteral("                        <input type=\"text\" class=\"myfile\" id=\"attachment\" name=\"attachment\"");
            BeginWriteAttribute("value", " value=\"", 4754, "\"", 4791, 1);
#line 89 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
WriteAttributeValue("", 4762, ViewData["uploadAttachment"], 4762, 29, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginWriteAttribute("style", " style=\"", 4792, "\"", 4831, 3);
            WriteAttributeValue("", 4800, "width:", 4800, 6, true);
#line 89 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
WriteAttributeValue("", 4806, isMobile ? "60" : "120", 4806, 22, false);

#line default
#line hidden
            WriteAttributeValue("", 4828, "px;", 4828, 3, true);
            EndWriteAttribute();
            WriteLiteral(" />\r\n");
            
            #line 90 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                    }

            
            #line default
            #line hidden
            WriteLiteral("                    ");
            
            #line 91 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
               // Signature controls appear only when signType is "2". issign starts empty, the
               // button calls sign(), and the signature image stays hidden (display:none) until
               // script shows it.
               if ("2".Equals(ViewData["signType"].ToString()))
                {

            
            #line default
            #line hidden
            WriteLiteral("                        <input type=\"hidden\"");
            BeginWriteAttribute("value", " value=\"", 4998, "\"", 5006, 0);
            EndWriteAttribute();
            WriteLiteral(" id=\"issign\" name=\"issign\" />\r\n                        <input type=\"button\" class=\"mybutton\" id=\"signbutton\" onclick=\"sign();\" value=\"&nbsp;&nbsp;签&nbsp;&nbsp;章&nbsp;&nbsp;\" />\r\n                        <img");
            BeginWriteAttribute("alt", " alt=\"", 5213, "\"", 5219, 0);
            EndWriteAttribute();
            BeginWriteAttribute("src", " src=\"", 5220, "\"", 5302, 3);
#line 94 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
// signSrc is written raw, then "?v=" and the current time formatted yyyyMMddHHmmssfff (17 digits,
// to the millisecond). The image URL therefore changes on every render, and the browser fetches
// the signature again instead of using a cached copy.
WriteAttributeValue("", 5226, Html.Raw(ViewData["signSrc"]), 5226, 30, false);

#line default
#line hidden
            WriteAttributeValue("", 5256, "?v=", 5256, 3, true);
#line 94 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
WriteAttributeValue("", 5259, DateTime.Now.ToString("yyyyMMddHHmmssfff"), 5259, 43, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" id=\"signimg\" style=\"vertical-align:bottom; display:none; max-height:28px;\" />\r\n");
            
            #line 95 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                }

            
            #line default
            #line hidden
            // This 43px block reserves room in the flow for the fixed opinion bar, which otherwise
            // takes no space.
            WriteLiteral("                </div>\r\n            </div>\r\n            <div style=\"height: 43px;\"></div>\r\n");
            
            #line 98 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
            }

            
            #line default
            #line hidden
            WriteLiteral("        <!--签批意见栏-->\r\n        <!--调试窗口-->\r\n");
            
            #line 101 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
            // The visible 200px submiter iframe, which shows post responses, appears only when
            // display is not "1" and showDebug is "1". Otherwise a hidden 1px iframe with the same
            // name still receives the posts. The script's 200px deduction keys on isDebug instead.
            if (!"1".Equals(ViewData["display"].ToString()) && "1".Equals(ViewData["showDebug"].ToString()))
            {

            
            #line default
            #line hidden
            WriteLiteral("            <iframe name=\"submiter\" style=\"width:98%; height:200px; border:1px dashed #ccc; margin:5px auto 0 10px; overflow:auto;\"></iframe>\r\n");
            
            #line 103 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
            }
            else
            {

            
            #line default
            #line hidden
            WriteLiteral("            <iframe name=\"submiter\" style=\"height:1px; display:none;\"></iframe>\r\n");
            
            #line 106 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
            }

            
            #line default
            #line hidden
            WriteLiteral("        <!--调试窗口-->\r\n        <!--表单主体-->\r\n            <div style=\"overflow:auto;\" id=\"form_body_div\">\r\n                <!--表单-->\r\n");
            
            #line 110 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                 // A blank formUrl writes only the flag input with value 1 and no form body. A
                 // non-blank formUrl is used either as an iframe URL or as a partial view name,
                 // depending on isCustomeForm.
                 if (!string.IsNullOrWhiteSpace(ViewData["formUrl"].ToString()))
                {
                    
            
            #line default
            #line hidden
            
            #line 112 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                     if ("1".Equals(ViewData["isCustomeForm"].ToString()))
                    {

            
            #line default
            #line hidden
            // For an external form, these hidden fields start empty. customformtitle and
            // form_instanceid are for script to fill from the framed form.
            WriteLiteral("                        <input type=\"hidden\" id=\"form_iscustomeform\" name=\"form_iscustomeform\" value=\"1\" />\r\n                        <input type=\"hidden\" name=\"customformtitle\" id=\"customformtitle\"");
            BeginWriteAttribute("value", " value=\"", 6466, "\"", 6474, 0);
            EndWriteAttribute();
            WriteLiteral(" />\r\n                        <input type=\"hidden\" name=\"form_instanceid\" id=\"form_instanceid\"");
            BeginWriteAttribute("value", " value=\"", 6568, "\"", 6576, 0);
            EndWriteAttribute();
            WriteLiteral(" />\r\n                        <iframe");
            BeginWriteAttribute("src", " src=\"", 6613, "\"", 6649, 1);
#line 115 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
// formUrl goes into the iframe src raw. The iframe's height is later set by the load handler or by
// setIframeHeight.
WriteAttributeValue("", 6619, Html.Raw(ViewData["formUrl"]), 6619, 30, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" id=\"customeformiframe\" name=\"customeformiframe\" frameborder=\"0\" border=\"0\" style=\"border:none 0;padding:0;width:100%;margin-top:10px;\"></iframe>\r\n");
            
            #line 116 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                    }
                    else
                    {

            
            #line default
            #line hidden
            WriteLiteral("                        <input type=\"hidden\" id=\"form_iscustomeform\" name=\"form_iscustomeform\" value=\"0\" />\r\n");
            
            #line 119 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                         // Here formUrl names a partial view, which is rendered inline inside
                         // form_body_div. The await keeps its markup in order before the comment
                         // history.
                         await Html.RenderPartialAsync(ViewData["formUrl"].ToString());

            
            #line default
            #line hidden
            
            #line 119 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                                                                    
                    }
                }
                else
                {

            
            #line default
            #line hidden
            WriteLiteral("                    <input type=\"hidden\" id=\"form_iscustomeform\" name=\"form_iscustomeform\" value=\"1\" />\r\n");
            
            #line 124 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                }

            
            #line default
            #line hidden
            WriteLiteral("                <!--表单-->\r\n                <!--如果是加签显示加签说明-->\r\n");
            WriteLiteral("\r\n                <!--历史意见显示-->\r\n");
            
            #line 129 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                // History is shown only when showComment is "1". The Comments.cshtml partial is
                // rendered into form_commentlist_div, and the load handler may copy that HTML for
                // archiving.
                if ("1".Equals(ViewData["showComment"].ToString()))
                {

            
            #line default
            #line hidden
            WriteLiteral("                    <div id=\"form_commentlist_div\" style=\"width:95%; margin:0 auto;\">\r\n");
            
            #line 131 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                     await Html.RenderPartialAsync("Comments.cshtml");

            
            #line default
            #line hidden
            
            #line 131 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                                                    
            WriteLiteral("                    </div>\r\n");
            
            #line 132 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                }

            
            #line default
            #line hidden
            // The two hidden textareas travel with the form post. form_commentlist_div_textarea
            // receives the rendered history HTML at load when isArchives is "1".
            WriteLiteral(@"                <!--历史意见显示-->
                <br />
            </div>
        <!--表单主体-->
        <!--归档内容-->
        <textarea id=""form_body_div_textarea"" name=""form_body_div_textarea"" style=""display:none;""></textarea>
        <textarea id=""form_commentlist_div_textarea"" name=""form_commentlist_div_textarea"" style=""display:none;""></textarea>
        <!--归档内容-->
    </form>
</div>
<script type=""text/javascript"">
    var isDebug = '");
            
            #line 143 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
              // These values are spliced into quoted JavaScript literals through Write, so they
              // are HTML-encoded rather than JavaScript-encoded. isDebug ends up true only when
              // isDebug is '1' and display is not '1'.
              Write(ViewData["isDebug"]);

            
            #line default
            #line hidden
            WriteLiteral("\' === \'1\' && \"");
            
            #line 143 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                      Write(ViewData["display"]);

            
            #line default
            #line hidden
            // isSign is true for any signType other than '0'. signType itself is also passed
            // through for scripts that need the exact kind.
            WriteLiteral("\" !== \'1\';\r\n    var isSign = \'0\' !== \'");
            
            #line 144 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                       Write(ViewData["signType"]);

            
            #line default
            #line hidden
            WriteLiteral("\';\r\n    var signType = \'");
            
            #line 145 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
               Write(ViewData["signType"]);

            
            #line default
            #line hidden
            WriteLiteral("\';\r\n    var iframeid = \'");
            
            #line 146 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
               // iframeid carries the tabId of the hosting tab. isShow is true in view-only mode,
               // when display is "1".
               Write(ViewData["tabId"]);

            
            #line default
            #line hidden
            WriteLiteral("\';\r\n    var isShow = \"1\" === \"");
            
            #line 147 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                      Write(ViewData["display"]);

            
            #line default
            #line hidden
            WriteLiteral("\";//是否是查看模式\r\n    var appid = \'");
            
            #line 148 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
             Write(ViewData["appId"]);

            
            #line default
            #line hidden
            WriteLiteral("\';\r\n    var query = \'");
            
            #line 149 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
              // query is JavaScript-escaped for a string literal, then wrapped in Html.Raw so the
              // escaped text is not HTML-encoded again. A null query becomes '' because
              // Convert.ToString returns an empty string for null.
              Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

            
            #line default
            #line hidden
            WriteLiteral("\';\r\n    var isSystemDetermine = \'0\' === \'");
            
            #line 150 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                  // isSystemDetermine is true when flowType is '0' or '5'. It
                                  // marks that the next transition of this step is decided by the
                                  // system.
                                  Write(ViewData["flowType"]);

            
            #line default
            #line hidden
            WriteLiteral("\' || \'5\' === \'");
            
            #line 150 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                                                                               Write(ViewData["flowType"]);

            
            #line default
            #line hidden
            WriteLiteral("\';//当前步骤的后续流转类型是否是系统判断\r\n    var instanceid = \'");
            
            #line 151 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                 Write(ViewData["instanceId"]);

            
            #line default
            #line hidden
            WriteLiteral("\';\r\n    var isCustomeForm = \'1\' === \'");
            
            #line 152 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                       // isCustomeForm selects which element the load handler resizes: the iframe
                       // when true, form_body_div otherwise.
                       Write(ViewData["isCustomeForm"]);

            
            #line default
            #line hidden
            WriteLiteral("\';\r\n    var isMobile = \"1\" === \"");
            
            #line 153 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
                      Write(ViewData["ismobile"]);

            
            #line default
            #line hidden
            WriteLiteral("\";//是否是移动端\r\n\r\n    if (\"1\" === \"");
            
            #line 155 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
              Write(ViewData["isArchives"]);

            
            #line default
            #line hidden
            WriteLiteral("\") {\r\n        //$(\"#form_body_div_textarea\").val($(\"#form_body_div\").html());\r\n    }" +
"\r\n\r\n    $(window).load(function () {\r\n        if (\"1\" === \"");
            
            #line 158 "E:\LorbeRia_GIT\LorbeRiaOpenSource\LorbeRiaOpenSource.Mvc.Views\Areas\LorbeRiaCore\Views\FlowRun\Index.cshtml"
              Write(ViewData["isArchives"]);

            
            #line default
            #line hidden
            // After the window loads, the handler archives the history HTML if needed. It then
            // measures the toolbar and inserts an equal spacer below it. It sets the content
            // height to window minus toolbar, minus opinion bar, minus 200 in debug, e.g. 800 − 35
            // − 40 − 0 = 725px. Finally it closes the wait overlay. toolbarHeight and bodyHeight
            // are globals that setIframeHeight reuses.
            WriteLiteral("\") {\r\n            $(\"#form_commentlist_div_textarea\").val($(\"#form_commentlist_div\"" +
").html());\r\n        }\r\n        //在工具栏下方插入一个等高的DIV，不然看不到部分表单内容\r\n    " +
"    toolbarHeight = isMobile ? $(\"#mobiletoolbardiv\").outerHeight(true) : $(\"#t" +
@"oolbardiv"").outerHeight(true);
        (isMobile ? $(""#mobiletoolbardiv"") : $(""#toolbardiv"")).after('<div style=""height:' + (toolbarHeight || 0).toString() + 'px;""></div>');
        bodyHeight = $(window).height() - toolbarHeight - $(""#commentDiv"").outerHeight(true) - (isDebug ? 200 : 0);
        if (!isCustomeForm) {
            $(""#form_body_div"").height(bodyHeight);
        } else {
           $(""#customeformiframe"").height(bodyHeight);
        }
        //关闭弹出的正在加载层
        RoadUI.Core.closeWait();
    });
    function setIframeHeight(height) {
        try {
            var iframe = document.getElementById(""customeformiframe"");
            if (!height) {
                if (iframe.attachEvent) {
                    height = iframe.contentWindow.document.documentEle" +
@"ment.scrollHeight + 2;
                } else {
                    height = iframe.contentDocument.body.scrollHeight + 2;
                }
            }
            iframe.height = height;
        } catch (e) {
            
        }
        toolbarHeight = isMobile ? $(""#mobiletoolbardiv"").outerHeight(true) : $(""#toolbardiv"").outerHeight(true);
        bodyHeight = $(window).height() - toolbarHeight - $(""#commentDiv"").outerHeight(true) - (isDebug ? 200 : 0);
        $(""#form_body_div"").height(bodyHeight);
    }
</script>
");
            // Opens a tag helper scope for the common script element. It must be paired with End
            // at the end of the method, or later tag helper output would use the wrong context.
            // The empty delegate means the element has no child content.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "24189ba32ed9c0cda0869024ab57ea9584784f7f36343", async() => {
            }
            );
            // The URL resolution helper is created and added first, so it is present when the
            // runner processes the src below.
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            // Builds src from two parts: the "~/" path ending in "?version=" and the configured
            // system version. A new version value changes the URL and makes browsers fetch the
            // script again.
            BeginAddHtmlAttributeValues(__tagHelperExecutionContext, "src", 2, global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
            AddHtmlAttributeValue("", 10825, "~/LorbeRiaResources/scripts/flowRun/common.js?version=", 10825, 54, true);
            AddHtmlAttributeValue("", 10879, LorbeRia.Utility.Config.SystemVersion, 10879, 38, false);
            EndAddHtmlAttributeValues(__tagHelperExecutionContext);
            // Runs the helpers, which resolve "~/" against the application base path.
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // If no helper replaced the content, the empty child content is run so the output
            // still has a body before it is written.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            // Writes the finished script element after the inline script, so its functions load
            // after the variables above are declared.
            Write(__tagHelperExecutionContext.Output);
            // Pops this context off the scope manager and restores the previous one, or null,
            // balancing the Begin.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Injected helper properties are assigned by the view activator before rendering. Of
        /// these, only Html is used in this view, for Raw and RenderPartialAsync.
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
