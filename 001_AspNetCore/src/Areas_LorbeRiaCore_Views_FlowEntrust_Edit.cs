/*
 * Renders the add or edit form for one delegation, bound to a FlowEntrust model, and saves it by
 * Ajax. Hidden fields carry Id and WriteTime back with the form. ViewData["isOneSelf"] decides
 * whether the delegator is a member picker or a hidden field; the two branches are exact
 * opposites, so the form always posts exactly one UserId. Start and end times use one text format,
 * and the flow list arrives as ready-made option markup. checkform validates, serializes and posts
 * to Save. It then reloads the opener's list at the page size and number held in ViewData and
 * closes the window.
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
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    #line 1 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
    
    #line default
    #line hidden
    
    #line 2 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
    using LorbeRia.Business;
    
    #line default
    #line hidden
    
    #line 3 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
    using LorbeRia.Model;
    
    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"2ce7a0d8d6cacfcee1d10f7f3d66565086ffdb80", @"/Areas/LorbeRiaCore/Views/FlowEntrust/Edit.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowEntrust_Edit : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.FlowEntrust>
    {
        #pragma warning disable 1998
        /// <summary>
        /// ViewData must hold isOneSelf and isAdd. isOneSelf is read with ToString and isAdd with a
        /// bool cast, and both throw if the entry is missing. isAdd must also be a boxed bool.
        /// flowOptions, queryString, pageSize and pageNumber are written into the page as well.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<form method=\"post\">\r\n    <br />\r\n    <input type=\"hidden\" name=\"id\"");
            // Id and WriteTime are not shown to the user. They go back as hidden inputs so that
            // they are posted with the rest of the form.
            BeginWriteAttribute("value", " value=\"", 103, "\"", 120, 1);
#nullable restore
#line 7 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
WriteAttributeValue("", 111, Model.Id, 111, 9, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"WriteTime\"");
            BeginWriteAttribute("value", " value=\"", 167, "\"", 191, 1);
#nullable restore
#line 8 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
WriteAttributeValue("", 175, Model.WriteTime, 175, 16, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral("/>\r\n    <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"97%\" class=\"formtable\">\r\n");
#nullable restore
#line 10 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
         // The delegator row with its member picker is shown only when isOneSelf is not "1".
         if (!"1".Equals(ViewData["isOneSelf"].ToString()))
        {

#line default
#line hidden
#nullable disable
            WriteLiteral("            <tr>\r\n                <th style=\"width:100px;\">委托人：</th>\r\n                <td><input type=\"text\" opener=\"parent\" name=\"UserId\" dept=\"0\" station=\"0\" unit=\"0\" user=\"1\" group=\"0\" id=\"UserId\" class=\"mymember\" validate=\"empty\"");
            // The value is built from two parts, the literal u_ followed by Model.UserId. A UserId
            // of 42 is written as u_42, and the hidden field further down uses the same form.
            BeginWriteAttribute("value", " value=\"", 587, "\"", 610, 2);
            WriteAttributeValue("", 595, "u_", 595, 2, true);
#nullable restore
#line 13 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
WriteAttributeValue("", 597, Model.UserId, 597, 13, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" /></td>\r\n            </tr>\r\n");
#nullable restore
#line 15 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
        }

#line default
#line hidden
#nullable disable
            WriteLiteral("        <tr>\r\n            <th>被委托人：</th>\r\n            <td>\r\n                <input type=\"text\" opener=\"parent\" name=\"ToUserId\" dept=\"0\" station=\"0\" unit=\"0\" user=\"1\" group=\"0\" id=\"ToUserId\" class=\"mymember\" validate=\"empty\"");
            BeginWriteAttribute("value", " value=\"", 874, "\"", 897, 1);
#nullable restore
#line 18 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
// ToUserId is written as stored, with no u_ added in front.
WriteAttributeValue("", 882, Model.ToUserId, 882, 15, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" />\r\n");
#nullable restore
#line 19 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
                 // This check is the exact opposite of the earlier one. When isOneSelf is "1", the
                 // delegator cannot be picked and is carried as a hidden input inside the
                 // delegatee cell.
                 if ("1".Equals(ViewData["isOneSelf"].ToString()))
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <input type=\"hidden\" name=\"UserId\"");
            BeginWriteAttribute("value", " value=\"", 1044, "\"", 1067, 2);
            WriteAttributeValue("", 1052, "u_", 1052, 2, true);
#nullable restore
#line 21 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
WriteAttributeValue("", 1054, Model.UserId, 1054, 13, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" />\r\n");
#nullable restore
#line 22 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
                }

#line default
#line hidden
#nullable disable
            WriteLiteral("            </td>\r\n        </tr>\r\n        <tr>\r\n            <th>开始时间：</th>\r\n            <td><input type=\"text\" name=\"StartTime\" id=\"StartTime\" class=\"mycalendar\" istime=\"1\" validate=\"empty\"");
            BeginWriteAttribute("value", " value=\"", 1281, "\"", 1334, 1);
#nullable restore
#line 25 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
// The format yyyy-MM-dd HH:mm gives a four-digit year and a 24-hour time with no seconds. Any
// seconds in the stored time are neither shown nor posted back.
WriteAttributeValue("", 1289, Model.StartTime.ToString("yyyy-MM-dd HH:mm"), 1289, 45, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" /></td>\r\n        </tr>\r\n        <tr>\r\n            <th>结束时间：</th>\r\n            <td><input type=\"text\" name=\"EndTime\" id=\"EndTime\" class=\"mycalendar\" istime=\"1\" validate=\"empty\"");
            BeginWriteAttribute("value", " value=\"", 1511, "\"", 1591, 1);
#nullable restore
#line 28 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
// When isAdd is true, the end time field starts blank for the user to fill in. Otherwise the
// stored end time is shown in the same format as the start time.
WriteAttributeValue("", 1519, (bool)ViewData["isAdd"] ? "" : Model.EndTime.ToString("yyyy-MM-dd HH:mm"), 1519, 72, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" /></td>\r\n        </tr>\r\n        <tr>\r\n            <th>委托流程：</th>\r\n            <td><select class=\"myselect2\" id=\"flowId\" name=\"flowId\" style=\"width:210px;\"><option");
            // A blank first option is placed ahead of the options supplied from ViewData.
            BeginWriteAttribute("value", " value=\"", 1755, "\"", 1763, 0);
            EndWriteAttribute();
            WriteLiteral("></option>");
#nullable restore
#line 32 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
                                                                                                                                      // flowOptions is inserted through Html.Raw, so it
                                                                                                                                      // must already be well-formed option markup with its
                                                                                                                                      // text encoded. The page makes no selection itself,
                                                                                                                                      // so any option to preselect must be marked inside
                                                                                                                                      // that markup.
                                                                                                                                      Write(Html.Raw(ViewData["flowOptions"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("</select> *为空表示全部流程</td>\r\n        </tr>\r\n        <tr>\r\n            <th>备注说明：</th>\r\n            <td><textarea class=\"mytextarea\" id=\"Note\" name=\"Note\" cols=\"1\" rows=\"1\" style=\"width:95%;height:50px;\">");
#nullable restore
#line 36 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
                                                                                                                                                     // Write HTML-encodes Note, so markup typed into the
                                                                                                                                                     // note shows as plain text inside the textarea.
                                                                                                                                                     Write(Model.Note);

#line default
#line hidden
#nullable disable
            // checkform posts only when RoadUI.Validate accepts the form. It disables the button
            // before the request, so a second click cannot send another save while the first is
            // running.
            WriteLiteral("</textarea></td>\r\n        </tr>\r\n\r\n    </table>\r\n    <div class=\"buttondiv\">\r\n        <input type=\"button\" value=\"确定保存\" class=\"mybutton\" onclick=\"checkform(this);\" />\r\n        <input type=\"button\" class=\"mybutton\" value=\"取消关闭\" style=\"margin-left: 5px;\" onclick=\"new RoadUI.Window().close();\" />\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var win = new RoadUI.Window();\r\n    $(window).load(function () {\r\n\r\n    });\r\n    function checkform(but) {\r\n        var f = document.forms[0];\r\n        if (new RoadUI.Validate().validateForm(f)) {\r\n            var o = RoadUI.Core.serializeForm($(f));\r\n            $(but).prop(\"disabled\", true);\r\n            $.ajax({\r\n                url: \"Save");
#nullable restore
#line 53 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
                   // queryString is escaped for JavaScript and then wrapped in Html.Raw, so the
                   // escaped text is not HTML-encoded a second time. It is appended straight after
                   // Save, so any leading ? must come from the value itself.
                   Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["queryString"]))));

#line default
#line hidden
#nullable disable
            // The reply text is alerted only when checkLogin returns true. After that the button
            // is enabled again, the opener is told to run query with the saved paging, and this
            // window closes.
            WriteLiteral("\", data: o, type: \"post\", success: function (text) {\r\n                    if (RoadUI.Core.checkLogin(text, false)) {\r\n                        alert(text);\r\n                    }\r\n                    $(but).prop(\"disabled\", false);\r\n                    win.reloadOpener(undefined, undefined, \"query(\'");
#nullable restore
#line 57 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
                                                                                                            // pageSize and pageNumber go inside single quotes in
                                                                                                            // a call string that the opener runs. Values of 20
                                                                                                            // and 3 give query('20','3'), which brings back page
                                                                                                            // 3 with 20 rows.
                                                                                                            Write(ViewData["pageSize"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\',\'");
#nullable restore
#line 57 "C:\VS2017Project\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowEntrust\Edit.cshtml"
                                                                                                                                          Write(ViewData["pageNumber"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\')\");\r\n                    win.close();\r\n                }\r\n            });\r\n        }\r\n    }\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view engine fills these properties through injection. Html is the helper whose Raw
        /// call writes flowOptions and queryString without encoding.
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.FlowEntrust> Html { get; private set; }
    }
}
#pragma warning restore 1591
