/*
 * Renders the edit form for one list column of a program's listing, bound to a ProgramField model,
 * together with the script that saves it. ExecuteAsync writes the page strictly in source order,
 * interleaving fixed markup with model values, option lists from ViewData and the query string, so
 * moving a call moves that piece of the page. The hidden Id and ProgramId inputs carry the record
 * identity back when the form is saved. The inline script shows or hides the custom-value row and
 * the format box from the ShowType choice. It then posts the form by AJAX to SaveSet_ListField
 * with the same query string and returns to Set_ListField on success.
 */
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line 1 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;
    
    #line default
    #line hidden
    #line 2 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
    using LorbeRia.Business;
    
    #line default
    #line hidden
    #line 3 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
    using LorbeRia.Model;
    
    #line default
    #line hidden
    #line 4 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
    using LorbeRia.Mvc;
    
    #line default
    #line hidden
    #line 5 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
    using LorbeRia.Utility;
    
    #line default
    #line hidden
    #line 6 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    
    #line default
    #line hidden
    /// <summary>
    /// The page class pairs the view path with a SHA1 checksum of its source, which lets the Razor
    /// hosting layer match this class to that .cshtml file. Its Model is the ProgramField being
    /// edited, and the injected helper properties at the bottom are filled in before ExecuteAsync
    /// runs.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"8c3bfdb2dc62e57910f5b71993453a54671e6af6", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_ListField_Edit : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.ProgramField>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Each BeginContext/EndContext pair brackets one chunk of output and records its offset
        /// and length in the .cshtml source, plus whether it is fixed text. The chunks join into
        /// the response in call order, and the literal strings split HTML tags across calls, so
        /// they must stay adjacent.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(36, 37, true);
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    ");
            EndContext();
            BeginContext(74, 23, false);
#line 8 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
// Writes the antiforgery hidden input as the first element inside form1, alongside the named
// fields below.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(97, 51, true);
            WriteLiteral("\r\n    <div>\r\n        <input type=\"hidden\" name=\"Id\"");
            EndContext();
            // Opens the value attribute with the prefix ' value="', the suffix '"' and one value
            // part. When that single part is null, the Razor page base drops the whole attribute
            // instead of writing value="".
            BeginWriteAttribute("value", " value=\"", 148, "\"", 165, 1);
#line 10 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
// Non-literal parts are HTML-encoded, so Model.Id is escaped before it lands in the attribute.
WriteAttributeValue("", 156, Model.Id, 156, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(166, 50, true);
            WriteLiteral(" />\r\n        <input type=\"hidden\" name=\"ProgramId\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 216, "\"", 240, 1);
#line 11 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
WriteAttributeValue("", 224, Model.ProgramId, 224, 16, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(241, 396, true);
            WriteLiteral(" />\r\n        <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"95%\" class=\"formtable\" style=\"margin-top:10px;\">\r\n            <tr>\r\n                <th style=\"width: 80px;\">字段：</th>\r\n                <td>\r\n                    <select class=\"myselect2\" style=\"width:350px;\" maxheight=\"500\" name=\"Field\" id=\"Field\">\r\n                        <option value=\"\"></option>\r\n                        ");
            EndContext();
            BeginContext(638, 34, false);
#line 17 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
                   // Html.Raw writes ViewData["fieldOptions"] unencoded, so the entry has to hold
                   // finished <option> markup. A missing key gives Raw a null and nothing is
                   // written, which leaves only the empty option above.
                   Write(Html.Raw(ViewData["fieldOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(672, 258, true);
            WriteLiteral("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th style=\"width: 80px;\">显示标题：</th>\r\n                <td><textarea class=\"mytextarea\" style=\"width:80%;height:60px;\" name=\"ShowTitle\" id=\"ShowTitle\">");
            EndContext();
            BeginContext(931, 15, false);
#line 23 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
                                                                                                                                                             // Write HTML-encodes ShowTitle, so a title like a<b
                                                                                                                                                             // is emitted as a&lt;b and appears as typed inside
                                                                                                                                                             // the textarea.
                                                                                                                                                             Write(Model.ShowTitle);

#line default
#line hidden
            EndContext();
            BeginContext(946, 268, true);
            WriteLiteral("</textarea></td>\r\n            </tr>\r\n            <tr>\r\n                <th style=\"width: 80px;\">显示类型：</th>\r\n                <td>\r\n                    <select id=\"ShowType\" name=\"ShowType\" class=\"myselect\" onchange=\"showCustomTR(this.value);\">\r\n                        ");
            EndContext();
            BeginContext(1215, 37, false);
#line 28 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
                   // The option values from showTypeOptions drive showCustomTR below: "6" reveals
                   // the custom-value row, and "2" or "3" reveals the format box.
                   Write(Html.Raw(ViewData["showTypeOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(1252, 155, true);
            WriteLiteral("\r\n                    </select>\r\n                    <span id=\"showformatspan\" style=\"margin-left:10px; display:none;\">格式：<input type=\"text\" class=\"mytext\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 1407, "\"", 1432, 1);
#line 30 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
// The format box starts hidden through display:none on showformatspan. The value is still
// rendered, so a saved ShowFormat is present when the box becomes visible.
WriteAttributeValue("", 1415, Model.ShowFormat, 1415, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1433, 333, true);
            // The custom-value row also starts hidden, but its textarea stays inside the form
            // whatever ShowType is chosen.
            WriteLiteral(" id=\"ShowFormat\" name=\"ShowFormat\" style=\"width:200px\" /></span>\r\n                </td>\r\n            </tr>\r\n            <tr id=\"customtr\" style=\"display:none;\">\r\n                <th style=\"width: 80px;\">自定义值：</th>\r\n                <td><textarea class=\"mytextarea\" style=\"width:99%;height:60px;\" id=\"CustomString\" name=\"CustomString\">");
            EndContext();
            BeginContext(1767, 18, false);
#line 35 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
                                                                                                                                             Write(Model.CustomString);

#line default
#line hidden
            EndContext();
            BeginContext(1785, 225, true);
            WriteLiteral("</textarea></td>\r\n            </tr>\r\n            <tr>\r\n                <th style=\"width: 80px;\">对齐方式：</th>\r\n                <td>\r\n                    <select class=\"myselect\" id=\"Align\" name=\"Align\">\r\n                        ");
            EndContext();
            BeginContext(2011, 34, false);
#line 40 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
                   // Alignment options come from ViewData the same way as the field list, written
                   // unencoded.
                   Write(Html.Raw(ViewData["alignOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(2045, 269, true);
            WriteLiteral("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th style=\"width: 80px;\">列表宽度：</th>\r\n                <td>\r\n                    <input type=\"text\" class=\"mytext\" name=\"Width\" validate=\"canempty,int\" id=\"Width\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 2314, "\"", 2334, 1);
#line 46 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
WriteAttributeValue("", 2322, Model.Width, 2322, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(2335, 204, true);
            WriteLiteral(" />\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th style=\"width: 80px;\">是否排序：</th>\r\n                <td>\r\n                    <input type=\"radio\" value=\"1\" name=\"IsSort\" ");
            EndContext();
            BeginContext(2541, 45, false);
#line 51 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
                                                             // One radio of the pair gets the checked text when
                                                             // IsSort is 1 or 0. With IsSort equal to 2, both
                                                             // conditions are false and neither radio is checked.
                                                             Write(1 == Model.IsSort ? "checked ='checked'" : "");

#line default
#line hidden
            EndContext();
            BeginContext(2587, 174, true);
            WriteLiteral(" id=\"IsSort_1\" style=\"vertical-align:middle\" /><label style=\"vertical-align:middle\" for=\"IsSort_1\">是</label>\r\n                    <input type=\"radio\" value=\"0\" name=\"IsSort\" ");
            EndContext();
            BeginContext(2763, 45, false);
#line 52 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
                                                              Write(Model.IsSort == 0 ? "checked ='checked'" : "");

#line default
#line hidden
            EndContext();
            BeginContext(2809, 316, true);
            WriteLiteral(" id=\"IsSort_0\" style=\"vertical-align:middle\" /><label style=\"vertical-align:middle\" for=\"IsSort_0\">否</label>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th style=\"width: 80px;\">默认排序：</th>\r\n                <td>\r\n                    <input type=\"radio\" value=\"1\" name=\"IsDefaultSort\" ");
            EndContext();
            BeginContext(3127, 52, false);
#line 57 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
                                                                    // Same pattern for IsDefaultSort: 1 checks
                                                                    // IsDefaultSort_1, 0 checks IsDefaultSort_0, and any
                                                                    // other value leaves the pair unchecked.
                                                                    Write(1 == Model.IsDefaultSort ? "checked ='checked'" : "");

#line default
#line hidden
            EndContext();
            BeginContext(3180, 195, true);
            WriteLiteral(" id=\"IsDefaultSort_1\" style=\"vertical-align:middle\" /><label style=\"vertical-align:middle\" for=\"IsDefaultSort_1\">是</label>\r\n                    <input type=\"radio\" value=\"0\" name=\"IsDefaultSort\" ");
            EndContext();
            BeginContext(3377, 52, false);
#line 58 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
                                                                     Write(Model.IsDefaultSort == 0 ? "checked ='checked'" : "");

#line default
#line hidden
            EndContext();
            BeginContext(3430, 334, true);
            WriteLiteral(" id=\"IsDefaultSort_0\" style=\"vertical-align:middle\" /><label style=\"vertical-align:middle\" for=\"IsDefaultSort_0\">否</label>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th style=\"width: 80px;\">显示顺序：</th>\r\n                <td>\r\n                    <input type=\"text\" class=\"mytext\" name=\"sort\" id=\"sort\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 3764, "\"", 3783, 1);
#line 63 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
WriteAttributeValue("", 3772, Model.Sort, 3772, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(3784, 237, true);
            WriteLiteral(" />\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <div class=\"buttondiv\">\r\n        <input type=\"button\" value=\" 保 存 \" class=\"mybutton\" onclick=\"save(this);\" />\r\n        <input type=\"button\" class=\"mybutton\"");
            EndContext();
            // Builds the back button's onclick from five parts whose prefixes supply the spaces. A
            // missing queryString becomes an empty string through Convert.ToString, giving
            // window.location = 'Set_ListField';.
            BeginWriteAttribute("onclick", " onclick=\"", 4021, "\"", 4101, 5);
            WriteAttributeValue("", 4031, "window.location", 4031, 15, true);
            WriteAttributeValue(" ", 4046, "=", 4047, 2, true);
            WriteAttributeValue(" ", 4048, "\'Set_ListField", 4049, 15, true);
#line 71 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
WriteAttributeValue("", 4063, JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["queryString"])), 4063, 36, false);

#line default
#line hidden
            WriteAttributeValue("", 4099, "\';", 4099, 2, true);
            EndWriteAttribute();
            BeginContext(4102, 755, true);
            // On page load the script calls showCustomTR with the current ShowType, so the hidden
            // row and box match the saved type. save() validates the form, serializes it and
            // disables the button until a reply arrives.
            WriteLiteral(" value=\" 返 回 \" />\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    $(function() {\r\n        showCustomTR($(\"#ShowType\").val());\r\n    });\r\n    function showCustomTR(v) {\r\n        if (\"6\" == v) {\r\n            $(\"#customtr\").show();\r\n        }\r\n        else {\r\n            $(\"#customtr\").hide();\r\n        }\r\n        if (\"2\" == v || \"3\" == v) {\r\n            $(\"#showformatspan\").show();\r\n        }\r\n        else {\r\n            $(\"#showformatspan\").hide();\r\n        }\r\n    }\r\n    function save(but) {\r\n        var f = document.forms[0];\r\n        if (new RoadUI.Validate().validateForm(f)) {\r\n            var o = RoadUI.Core.serializeForm($(f));\r\n            $(but).prop(\"disabled\", true);\r\n            $.ajax({\r\n                url: \"SaveSet_ListField");
            EndContext();
            BeginContext(4859, 33, false);
#line 106 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
// Html.Raw stops Write from HTML-encoding the already JavaScript-encoded text, because entities
// are not decoded inside a script block.
Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["queryString"]))));

#line default
#line hidden
            EndContext();
            BeginContext(4893, 250, true);
            // The button is re-enabled after any reply. The page returns to Set_ListField only
            // when the reply text contains '成功!'; any other reply leaves the form in place for
            // another try.
            WriteLiteral("\", data: o, type: \"post\", success: function (text) {\r\n                    alert(text);\r\n                    $(but).prop(\"disabled\", false);\r\n                    if (text.indexOf(\'成功!\') >= 0) {\r\n                        window.location = \"Set_ListField");
            EndContext();
            BeginContext(5145, 33, false);
#line 110 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["queryString"]))));

#line default
#line hidden
            EndContext();
            BeginContext(5179, 90, true);
            WriteLiteral("\";\r\n                    }\r\n                }\r\n            });\r\n        }\r\n    }\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// These helpers carry RazorInject, so the view activator sets them through the private
        /// setters before ExecuteAsync runs. Html serves the token and Raw calls above.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to ProgramField so that helper expressions match the page Model.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<LorbeRia.Model.ProgramField> Html { get; private set; }
    }
}
#pragma warning restore 1591
