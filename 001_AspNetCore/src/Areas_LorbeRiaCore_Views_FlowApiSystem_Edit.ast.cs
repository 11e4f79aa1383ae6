/*
 * Renders the edit form for one FlowApiSystem record and a script that validates the form and
 * posts it by AJAX. Each input is filled from the Model, and every dynamic value is HTML-encoded
 * as it is written. Markup is written strictly top to bottom, so each BeginWriteAttribute is
 * closed by its EndWriteAttribute before the next literal. After a save, the script reloads the
 * window that opened it and then closes itself.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    /// <summary>
    /// Links this class to the view at the given path and records a SHA1 checksum of that view's
    /// content.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a3c58cc405428768a4a63f1aaeadaf420538fc6a", @"/Areas/LorbeRiaCore/Views/FlowApiSystem/Edit.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowApiSystem_Edit : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.FlowApiSystem>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Nothing here is awaited, so all output is written synchronously and the returned task is
        /// already complete.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
WriteLiteral("<form method=\"post\">\r\n    <br />\r\n    <input type=\"hidden\" name=\"id\"");
// This attribute has one value, so if Model.Id is null the whole value attribute is left out
// rather than rendered empty.
BeginWriteAttribute("value", " value=\"", 105, "\"", 122, 1);
#line 3 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowApiSystem\Edit.cshtml"
// The false flag marks a dynamic value, which is HTML-encoded on output.
WriteAttributeValue("", 113, Model.Id, 113, 9, false);

#line default
#line hidden
EndWriteAttribute();
WriteLiteral(" />\r\n    <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"99%\" class=\"formtable\">\r\n        <tr>\r\n            <th style=\"width: 80px;\">系统名称：</th>\r\n            <td>\r\n                <input type=\"text\" name=\"Name\" id=\"Name\" class=\"mytext\"");
BeginWriteAttribute("value", " value=\"", 366, "\"", 385, 1);
#line 8 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowApiSystem\Edit.cshtml"
WriteAttributeValue("", 374, Model.Name, 374, 11, false);

#line default
#line hidden
EndWriteAttribute();
// The validate attributes sit on the inputs that checkform passes to
// RoadUI.Validate().validateForm; SystemCode's "ajax" rule goes with the validate_url built next.
WriteLiteral(@" validate=""empty"" style=""width: 75%"" />
            </td>
        </tr>
        <tr>
            <th style=""width: 80px;"">系统标识：</th>
            <td>
                <input type=""text"" name=""SystemCode"" id=""SystemCode"" validate=""empty,ajax""");
// This attribute has two values, a literal and Model.Id, so it is always written. An Id of 5 gives
// validate_url="CheckCode?id=5", and a null Id gives "CheckCode?id=".
BeginWriteAttribute("validate_url", " validate_url=\"", 632, "\"", 669, 2);
// The true flag marks a literal part, which is written as is.
WriteAttributeValue("", 647, "CheckCode?id=", 647, 13, true);
#line 14 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowApiSystem\Edit.cshtml"
WriteAttributeValue("", 660, Model.Id, 660, 9, false);

#line default
#line hidden
EndWriteAttribute();
WriteLiteral(" class=\"mytext\"");
BeginWriteAttribute("value", " value=\"", 685, "\"", 710, 1);
#line 14 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowApiSystem\Edit.cshtml"
WriteAttributeValue("", 693, Model.SystemCode, 693, 17, false);

#line default
#line hidden
EndWriteAttribute();
// The field named SystemIP is labelled as the call key. The button after it overwrites the field's
// value with an uppercased id from RoadUI.Core.newid(false).
WriteLiteral(" style=\"width: 75%\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width: 80px;\">调用KEY：</th>\r\n            <td>\r\n                <input type=\"text\" name=\"SystemIP\" id=\"SystemIP\" validate=\"empty\" class=\"mytext\"");
BeginWriteAttribute("value", " value=\"", 947, "\"", 970, 1);
#line 20 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowApiSystem\Edit.cshtml"
WriteAttributeValue("", 955, Model.SystemIP, 955, 15, false);

#line default
#line hidden
EndWriteAttribute();
WriteLiteral(" style=\"width: 75%\" />\r\n                <input type=\"button\" class=\"mybutton\" onclick=\"$(\'#SystemIP\').val(RoadUI.Core.newid(false).toUpperCase());\" value=\"生成\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th>系统说明：</th>\r\n            <td>\r\n                <textarea class=\"mytext\" id=\"Note\" name=\"Note\" rows=\"1\" cols=\"1\" style=\"width:90%; height:50px;\">");
#line 26 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowApiSystem\Edit.cshtml"
                                                                                                                                                                          // Write HTML-encodes Note, so any markup in it
                                                                                                                                                                          // appears as text inside the textarea.
                                                                                                                                                                          Write(Model.Note);

#line default
#line hidden
WriteLiteral("</textarea>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th>排序：</th>\r\n            <td>\r\n                <input type=\"text\" name=\"Sort\" id=\"Sort\" class=\"mytext\"");
BeginWriteAttribute("value", " value=\"", 1528, "\"", 1547, 1);
#line 32 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowApiSystem\Edit.cshtml"
WriteAttributeValue("", 1536, Model.Sort, 1536, 11, false);

#line default
#line hidden
EndWriteAttribute();
// checkform posts only after validation passes. It disables the button before the request and
// re-enables it only in the success callback. It shows the reply only when
// RoadUI.Core.checkLogin(text) is truthy, then reloads the opener and closes.
WriteLiteral(" />\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <div class=\"buttondiv\">\r\n        <input type=\"button\" value=\"确定保存\" class=\"mybutton\" onclick=\"checkform(this);\" />\r\n        <input type=\"button\" class=\"mybutton\" value=\"取消关闭\" style=\"margin-left: 5px;\" onclick=\"new RoadUI.Window().close();\" />\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    $(window).load(function () {\r\n\r\n    });\r\n    function checkform(but) {\r\n        var f = document.forms[0];\r\n        if (new RoadUI.Validate().validateForm(f))\r\n        {\r\n            var o = RoadUI.Core.serializeForm($(f));\r\n            $(but).prop(\"disabled\", true);\r\n            $.ajax({\r\n                url: \"Save");
#line 50 "D:\文件\工作文件\LorbeRia.Core_V3_Cnblog\LorbeRia.Mvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowApiSystem\Edit.cshtml"
                   // ViewData["queryString"] is appended right after "Save" inside a double-quoted
                   // script string. JavaScriptEncoder escapes it for that literal, and Html.Raw
                   // keeps the escaped text from being HTML-encoded a second time.
                   Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(ViewData["queryString"]) ?? string.Empty)));

#line default
#line hidden
WriteLiteral(@""", data: o, type: ""post"", success: function (text)
                {
                    if (RoadUI.Core.checkLogin(text))
                    {
                        alert(text);
                    }
                    $(but).prop(""disabled"", false);
                    new RoadUI.Window().reloadOpener();
                    new RoadUI.Window().close();
                }
            });
        }
    }
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator assigns these injected helpers before ExecuteAsync runs. In this page
        /// only Html is read, and it is typed to the FlowApiSystem model.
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.FlowApiSystem> Html { get; private set; }
    }
}
#pragma warning restore 1591
