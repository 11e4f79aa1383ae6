/*
 * Renders the page where a user answers, or reviews an answer to, a solicited opinion, with a
 * FlowSolicitOpinion as the model. Two flags decide the layout. ViewData["isreturn"] equal to "0"
 * adds a save button and its save() script, and Model.IsReturn equal to 0 shows the comment input
 * that save() reads; any other IsReturn shows the stored explanation, reply and files read-only.
 * Below that, ViewData["formUrl"] selects an iframe, an inline partial view or no form, and the
 * Comments.cshtml partial always follows. The page ends with script variables, a load handler that
 * closes the wait overlay opened at the top, and a script tag whose ~ path is resolved by a tag
 * helper.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using LorbeRia.Mvc;
    using LorbeRia.Model;
    using LorbeRia.Utility;
    using Microsoft.AspNetCore.Html;
    using Newtonsoft.Json;
    using Microsoft.Extensions.Localization;
    using System.Data.Common;
    #nullable restore
    #line default
    #line hidden
    #nullable disable
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"7e93a6036dff7446d82c5b233dc43f5ad3a446bf", @"/Areas/LorbeRiaCore/Views/FlowRun/MySolicitOpinionsReturn.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowRun_MySolicitOpinionsReturn : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.FlowSolicitOpinion>
    {
        /// <summary>
        /// Holds the context of the tag helper element currently being written; Begin sets it and
        /// End puts back the enclosing one.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private string __tagHelperStringValueBuffer;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        /// <summary>
        /// Created on first use, because the scope manager needs delegates bound to this page's
        /// StartTagHelperWritingScope and EndTagHelperWritingScope.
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
        private global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper;
        /// <summary>
        /// Runs the tag helpers added to an execution context; the one runner serves the page's
        /// single tag helper element.
        /// </summary>
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #line hidden
        public Areas_LorbeRiaCore_Views_FlowRun_MySolicitOpinionsReturn()
        {
        }

        #pragma warning disable 1998
        /// <summary>
        /// Writes the page in document order. The two C# conditions and the formUrl branch choose
        /// which blocks of markup appear, and the partial views render straight into the same
        /// output at their position.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // showWait opens a loading overlay as soon as this markup arrives, and the window load
            // handler near the end closes it; removing either call leaves the overlay never shown
            // or never closed.
            WriteLiteral("<script>\r\n    RoadUI.Core.showWait();\r\n</script>\r\n<style type=\"text/css\">\r\n    body {\r\n        overflow:hidden;\r\n        margin: 0;\r\n        padding: 0;\r\n    }\r\n</style>\r\n<div>\r\n    <form id=\"mainform\" method=\"post\">\r\n        <!--签批按钮-->\r\n        <div class=\"toolbar\" id=\"toolbardiv\" style=\"margin:0 auto; border-top:none 0; position:fixed; top:0; left:0; right:0; z-index:999; width:100%;\">\r\n            <div>\r\n");
#nullable restore
#line 18 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                 // ToString is called on the entry directly, so the controller must set isreturn;
                 // a missing entry throws NullReferenceException and the page fails. Only the
                 // exact string "0" shows the save button and its script.
                 if (ViewData["isreturn"].ToString().Equals("0"))
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <a href=\"javascript:void(0);\" onclick=\"save(this);\"");
            BeginWriteAttribute("title", " title=\"", 637, "\"", 645, 0);
            EndWriteAttribute();
            // save() stops with an alert when the trimmed comment is empty, before the button is
            // disabled, so the user can correct it and retry. It sends the page's
            // __RequestVerificationToken value, the comment, the attachment and the solicit id. A
            // reply whose success equals 1 refreshes the previous tab and closes the window; any
            // other reply shows its message and re-enables the button.
            WriteLiteral(">\r\n                        <i class=\'fa fa-floppy-o\' style=\'font-size:14px;margin-right:3px;\'></i><label>确定回复</label>\r\n                    </a>\r\n                    <script type=\"text/javascript\">\r\n                    function save(a) {\r\n                        if ($.trim($(\"#comment\").val()).length == 0) {\r\n                            alert(\'意见不能为空!\');\r\n                            return;\r\n                        }\r\n                        RoadUI.Core.disableda(a);\r\n                        var data = { \"__RequestVerificationToken\": $(\"input[name=\'__RequestVerificationToken\']\").val(), \"comment\": $(\"#comment\").val(), \"attachment\": $(\"#attachment\").val(), \"id\": \"");
#nullable restore
#line 33 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                                                                                                                                                                                          // Write HTML-encodes solicitId inside the
                                                                                                                                                                                          // double-quoted JSON value.
                                                                                                                                                                                          Write(ViewData["solicitId"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\" };\r\n                        $.ajax({\r\n                            url: \"MySolicitOpinionsReturnSave\", data: data, type: \"POST\", dataType: \"json\", success: function (json) {\r\n                                if (1 == json.success) {\r\n                                    alert(json.msg);\r\n                                     try {\r\n                                         top.mainTab.refresh(\'");
#nullable restore
#line 38 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                                                          // The refresh call sits in try/catch, so a missing
                                                          // top.mainTab does not stop the window from closing.
                                                          Write(ViewData["prevtabid"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\')\r\n                                    } catch (e) {}\r\n                                    closeWindw(");
#nullable restore
#line 40 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                                          // rf_appopenmodel is written without quotes, so it must
                                          // be a JavaScript literal, such as a number, for
                                          // closeWindw to receive it.
                                          Write(ViewData["rf_appopenmodel"]);

#line default
#line hidden
#nullable disable
            WriteLiteral(");\r\n                                } else {\r\n                                    alert(json.msg);\r\n                                    RoadUI.Core.enableda(a, \'save(this)\');\r\n                                }\r\n                            }\r\n                        });\r\n                    }\r\n                    </script>\r\n");
#nullable restore
#line 50 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                }

#line default
#line hidden
#nullable disable
            WriteLiteral("                <a href=\"javascript:void(0);\"");
            // The onclick value is built from three parts: the literal closeWindw(, the encoded
            // rf_appopenmodel value and the literal );. A value of 1 gives
            // onclick="closeWindw(1);".
            BeginWriteAttribute("onclick", " onclick=\"", 2273, "\"", 2324, 3);
            WriteAttributeValue("", 2283, "closeWindw(", 2283, 11, true);
#nullable restore
#line 51 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
WriteAttributeValue("", 2294, ViewData["rf_appopenmodel"], 2294, 28, false);

#line default
#line hidden
#nullable disable
            WriteAttributeValue("", 2322, ");", 2322, 2, true);
            EndWriteAttribute();
            BeginWriteAttribute("title", " title=\"", 2325, "\"", 2333, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n                    <i class=\'fa fa-remove\' style=\'font-size:14px;margin-right:3px;\'></i><label>关闭窗口</label>\r\n                </a>\r\n            </div>\r\n        </div>\r\n        <!--签批按钮-->\r\n        <!--签批意见栏-->\r\n");
#nullable restore
#line 58 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
         // Model.IsReturn is checked separately from ViewData["isreturn"]; #comment and
         // #attachment, which save() reads, exist only in this branch.
         if (Model.IsReturn == 0)
        {

#line default
#line hidden
#nullable disable
            // Picking a preset option copies its value into #comment, and the empty first option
            // clears it.
            WriteLiteral("            <div class=\"toolbar\" id=\"commentDiv\" style=\"margin-top:0; position:fixed; top:35px; height:40px; left:0; right:0; z-index:999; width:100%;\">\r\n                <div style=\"padding:3px 0 0 5px;\">\r\n                    意见：<select class=\"myselect\" id=\"mycomment\" style=\"width:100px;\" onchange=\"$(\'#comment\').val(this.value);\">\r\n                        <option");
            BeginWriteAttribute("value", " value=\"", 2959, "\"", 2967, 0);
            EndWriteAttribute();
            WriteLiteral("></option>\r\n                        ");
#nullable restore
#line 64 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                      // commentOptions is written raw, so it must already be complete option
                      // markup.
                      Write(Html.Raw(ViewData["commentOptions"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n                    </select>\r\n                    <input type=\"text\" class=\"mytext\" id=\"comment\" name=\"comment\"");
            BeginWriteAttribute("value", " value=\"", 3155, "\"", 3163, 0);
            EndWriteAttribute();
            // The 43px spacer reserves room in the flow so the following content starts below the
            // fixed comment bar.
            WriteLiteral(" style=\"width:45%;\" />\r\n                    <input type=\"text\" class=\"myfile\" id=\"attachment\" name=\"attachment\" style=\"width:120px;\" />\r\n                </div>\r\n            </div>\r\n            <div style=\"height: 43px;\"></div>\r\n");
#nullable restore
#line 70 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
        }
        else
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            <div id=\"commentDiv\" style=\"margin:48px auto 5px auto; width:95%;\">\r\n                <div>\r\n");
#nullable restore
#line 74 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                     // The explanation line is left out when SendContents fails the
                     // IsNullOrWhiteSpace check.
                     if (!Model.SendContents.IsNullOrWhiteSpace())
                    {

#line default
#line hidden
#nullable disable
#nullable restore
#line 76 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                  // Html.Encode escapes the stored text, and Html.Raw then keeps the label and the
                  // &nbsp; entities from being escaped a second time.
                  Write(Html.Raw("征求说明：" + Html.Encode(Model.SendContents) + "&nbsp;&nbsp;"));

#line default
#line hidden
#nullable disable
#nullable restore
#line 76 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                                                                                 
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                    回复意见：");
#nullable restore
#line 77 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                       // The reply line is written even when ReturnContents is empty, which leaves
                       // just the label and the spacing.
                       Write(Html.Raw(Html.Encode(Model.ReturnContents) + "&nbsp;&nbsp;"));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n");
#nullable restore
#line 78 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                     if (!Model.ReturnFiles.IsNullOrWhiteSpace())
                    {

#line default
#line hidden
#nullable disable
#nullable restore
#line 80 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                  // The output of ToFilesShowString is written raw after the label, so it goes
                  // into the page as markup.
                  Write(Html.Raw("附件：" + Model.ReturnFiles.ToFilesShowString(false, true)));

#line default
#line hidden
#nullable disable
#nullable restore
#line 80 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                                                                               
                    }

#line default
#line hidden
#nullable disable
            WriteLiteral("                </div>\r\n            </div>\r\n");
#nullable restore
#line 83 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
        }

#line default
#line hidden
#nullable disable
            WriteLiteral("        <!--签批意见栏-->\r\n        <!--表单主体-->\r\n        <div style=\"overflow:auto;\" id=\"form_body_div\">\r\n            <!--表单-->\r\n");
#nullable restore
#line 87 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
             // ToString on formUrl throws if the entry is missing; a blank value skips the form
             // and takes the else branch.
             if (!string.IsNullOrWhiteSpace(ViewData["formUrl"].ToString()))
            {
                // The hidden form_iscustomeform field records which kind of form is shown: 1 here,
                // 0 for the inline partial, and 1 again when there is no form.
                if ("1".Equals(ViewData["isCustomeForm"].ToString()))
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <input type=\"hidden\" id=\"form_iscustomeform\" name=\"form_iscustomeform\" value=\"1\" />\r\n                    <input type=\"hidden\" name=\"customformtitle\" id=\"customformtitle\"");
            BeginWriteAttribute("value", " value=\"", 4552, "\"", 4560, 0);
            EndWriteAttribute();
            WriteLiteral(" />\r\n                    <iframe");
            BeginWriteAttribute("src", " src=\"", 4593, "\"", 4629, 1);
#nullable restore
#line 95 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
// Html.Raw makes the attribute writer emit formUrl unencoded, so characters such as & stay as
// written in the iframe src.
WriteAttributeValue("", 4599, Html.Raw(ViewData["formUrl"]), 4599, 30, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // setIframeHeight runs each time the iframe finishes loading, so the frame resizes to
            // its content after navigation inside it as well.
            WriteLiteral(" onload=\"setIframeHeight();\" id=\"customeformiframe\" name=\"customeformiframe\" frameborder=\"0\" border=\"0\" style=\"border:none 0;padding:0;width:100%;margin-top:10px;\"></iframe>\r\n");
#nullable restore
#line 96 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                }
                else
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <input type=\"hidden\" id=\"form_iscustomeform\" name=\"form_iscustomeform\" value=\"0\" />\r\n");
#nullable restore
#line 100 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                   // formUrl is used here as a partial view name and rendered inline; a name the
                   // view engine cannot find throws and stops the page.
                   await Html.RenderPartialAsync(ViewData["formUrl"].ToString());

#line default
#line hidden
#nullable disable
#nullable restore
#line 100 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                                                                               ;
                }

#line default
#line hidden
#nullable disable
#nullable restore
#line 101 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
            }
            else
            {

#line default
#line hidden
#nullable disable
            WriteLiteral("                <input type=\"hidden\" id=\"form_iscustomeform\" name=\"form_iscustomeform\" value=\"1\" />\r\n");
#nullable restore
#line 105 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
            }

#line default
#line hidden
#nullable disable
            WriteLiteral("            <!--表单-->\r\n            <!--历史意见显示-->\r\n            <div id=\"form_commentlist_div\" style=\"width:95%; margin:0 auto;\">\r\n");
#nullable restore
#line 108 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                 // The history partial is rendered in every case, after whichever form branch ran.
                 await Html.RenderPartialAsync("Comments.cshtml");

#line default
#line hidden
#nullable disable
            WriteLiteral("            </div>\r\n            <!--历史意见显示-->\r\n        </div>\r\n\r\n        <!--表单主体-->\r\n\r\n    </form>\r\n</div>\r\n<br />\r\n<br />\r\n<br />\r\n<script type=\"text/javascript\">\r\n    var iframeid = \'");
#nullable restore
#line 119 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
               // tabId, appId and instanceId are HTML-encoded by Write inside single-quoted
               // strings; query is written raw instead, so its text reaches the script unchanged.
               Write(ViewData["tabId"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    var isShow = true;//是否是查看模式\r\n    var appid = \'");
#nullable restore
#line 121 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
           Write(ViewData["appId"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    var query = \'");
#nullable restore
#line 122 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
            Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    var instanceid = \'");
#nullable restore
#line 123 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                Write(ViewData["instanceId"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    var isCustomeForm = \'1\' === \'");
#nullable restore
#line 124 "D:\git\LorbeRia\Areas\LorbeRiaCore\Views\FlowRun\MySolicitOpinionsReturn.cshtml"
                            // The comparison turns the flag into a boolean: "1" makes
                            // isCustomeForm true, and "0" or an empty value makes it false.
                            Write(ViewData["isCustomeForm"]);

#line default
#line hidden
#nullable disable
            // Without a custom form, the form body is sized to the window height minus 45 pixels,
            // so it scrolls on its own while the body's overflow stays hidden. setIframeHeight
            // sets the frame to its content's scroll height plus 2, using contentWindow where
            // attachEvent exists and contentDocument otherwise. Any error, such as a frame whose
            // document the page may not read, is swallowed and the height stays as it was.
            WriteLiteral("\';\r\n    $(window).load(function ()\r\n    {\r\n        if (!isCustomeForm) {\r\n            $(\"#form_body_div\").height($(window).height() - 45);\r\n        }\r\n        //关闭弹出的正在加载层\r\n        RoadUI.Core.closeWait();\r\n    });\r\n    function setIframeHeight() {\r\n        try {\r\n            var iframe = document.getElementById(\"customeformiframe\");\r\n            if (iframe.attachEvent) {\r\n                iframe.height = iframe.contentWindow.document.documentElement.scrollHeight + 2;\r\n                return;\r\n            } else {\r\n                iframe.height = iframe.contentDocument.body.scrollHeight + 2;\r\n                return;\r\n            }\r\n        } catch (e) {\r\n\r\n        }\r\n    }\r\n</script>\r\n");
            // Begin opens a tag helper scope for the script element, whose body is empty; the
            // string argument is this element's unique identifier and is used as is.
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("script", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7e93a6036dff7446d82c5b233dc43f5ad3a446bf18015", async() => {
            }
            );
            // UrlResolutionTagHelper rewrites the leading ~ of the src path into the application's
            // base path.
            __Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.Razor.TagHelpers.UrlResolutionTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_Razor_TagHelpers_UrlResolutionTagHelper);
            // The src attribute comes from the static __tagHelperAttribute_0, which every render
            // of the page shares.
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            // When no helper has replaced the content, SetOutputContentAsync fills it from the
            // element's own empty body.
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            // End must pair with the Begin above; it closes the scope and hands back the enclosing
            // context, of which there is none here.
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The injected helpers are set by the view activator before ExecuteAsync runs; Html here
        /// is typed to the FlowSolicitOpinion model.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.FlowSolicitOpinion> Html { get; private set; }
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("src", new global::Microsoft.AspNetCore.Html.HtmlString("~/LorbeRiaResources/scripts/flowRun/common.js"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
    }
}
#pragma warning restore 1591
