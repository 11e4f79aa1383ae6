/*
 * Renders the edit form for one display column of a program, filling inputs from a ProgramField
 * model and option lists from ViewData, and posts the changes by Ajax. On load and on every
 * display-type change, showCustomTR decides which extra inputs are visible. save validates the
 * form, serializes it, replaces IsShow with a value taken from the hide checkbox, and posts to
 * SaveSet_ListField. It returns to the list page only when the response reports success. ViewData
 * "queryString" is appended to every URL so the list context survives the round trip.
 */
#pragma checksum "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "4e6ef5c5a5d86d61f29e72f078c730c595afa54b"
namespace AspNetCore
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::System.Text.Encodings.Web;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
    using global::Microsoft.Extensions.Localization;
    using Microsoft.AspNetCore.Razor.Hosting;
#line 1 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#line 2 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"

#line default
#line hidden
#line 3 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml"

#line default
#line hidden
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4e6ef5c5a5d86d61f29e72f078c730c595afa54b", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_ListField_Edit.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_ListField_Edit : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.ProgramField>
    {
        public override async Task ExecuteAsync()
        {
            // The hidden Id and ProgramId travel with the post so the save action can tell which
            // column of which program is being edited; attribute values written this way are
            // HTML-encoded.
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    <div>\r\n        <input type=\"hidden\" name=\"Id\"");
            BeginWriteAttribute("value", " value=\"", 118, "\"", 135, 1);
            WriteAttributeValue("", 126, Model.Id, 126, 9, false);
            EndWriteAttribute();
            WriteLiteral(" />\r\n        <input type=\"hidden\" name=\"ProgramId\"");
            BeginWriteAttribute("value", " value=\"", 186, "\"", 210, 1);
            WriteAttributeValue("", 194, Model.ProgramId, 194, 16, false);
            EndWriteAttribute();
            WriteLiteral(@" />
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""95%"" class=""formtable"" style=""margin-top:10px;"">
            <tr>
                <th style=""width: 80px;"">字段：</th>
                <td>
                    <select class=""myselect2"" style=""width:350px;"" maxheight=""500"" name=""Field"" id=""Field"">
                        <option");
            // A leading empty option lets the select show no field chosen, as for a new column;
            // the real choices arrive as ready-made option markup in ViewData "fieldOptions".
            BeginWriteAttribute("value", " value=\"", 562, "\"", 570, 0);
            EndWriteAttribute();
            WriteLiteral("></option>\r\n                        ");
            Write(Html.Raw(ViewData["fieldOptions"]));
            WriteLiteral("\r\n                    </select>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th style=\"width: 80px;\">显示标题：</th>\r\n                <td><textarea class=\"mytextarea\" style=\"width:80%;height:60px;\" name=\"ShowTitle\" id=\"ShowTitle\">");
            // Razor Write HTML-encodes the title, so any markup in it shows as text inside the
            // textarea.
            Write(Model.ShowTitle);
            WriteLiteral(@"</textarea></td>
            </tr>
            <tr>
                <th style=""width: 80px;"">显示类型：</th>
                <td>
                    <select id=""ShowType"" name=""ShowType"" class=""myselect"" onchange=""showCustomTR(this.value);"">
                        ");
            // The option markup from ViewData "showTypeOptions" sets the starting value that
            // showCustomTR reads on load.
            Write(Html.Raw(ViewData["showTypeOptions"]));
            WriteLiteral("\r\n                    </select>\r\n                    <span id=\"showformatspan\" style=\"margin-left:10px; display:none;\">格式/样式：<input type=\"text\" class=\"mytext\"");
            BeginWriteAttribute("value", " value=\"", 1380, "\"", 1405, 1);
            WriteAttributeValue("", 1388, Model.ShowFormat, 1388, 17, false);
            EndWriteAttribute();
            WriteLiteral(" id=\"ShowFormat\" name=\"ShowFormat\" style=\"width:200px\" /></span>\r\n                    <span style=\"margin-left:10px;\"><input style=\"vertical-align:middle;\" name=\"IsShow\" id=\"IsShow\" type=\"checkbox\" value=\"0\" ");
            // The box is ticked only when IsShow is 0. Its value attribute is not what gets saved,
            // because save overwrites IsShow from the checked state.
            Write(Model.IsShow == 0 ? "checked='checked'" : "");
            WriteLiteral(" /><label for=\"IsShow\" style=\"vertical-align:middle;\">隐藏</label><span style=\"margin-left:8px;\">*用于需要取值又不在列表中显示。</span></span>\r\n                </td>\r\n            </tr>\r\n            <tr id=\"customtr\" style=\"display:none;\">\r\n                <th style=\"width: 80px;\">自定义值：</th>\r\n                <td><textarea class=\"mytextarea\" style=\"width:99%;height:60px;\" id=\"CustomString\" name=\"CustomString\">");
            // Stays in the form even while its row is hidden by showCustomTR.
            Write(Model.CustomString);
            WriteLiteral(@"</textarea></td>
            </tr>
            <tr>
                <th style=""width: 80px;"">对齐方式：</th>
                <td>
                    <select class=""myselect"" id=""Align"" name=""Align"">
                        ");
            Write(Html.Raw(ViewData["alignOptions"]));
            WriteLiteral(@"
                    </select>
                </td>
            </tr>
            <tr>
                <th style=""width: 80px;"">列表宽度：</th>
                <td>
                    <input type=""text"" class=""mytext"" name=""Width"" validate=""canempty,int"" id=""Width""");
            // The validate attribute on this input lists canempty and int; save posts only when
            // RoadUI.Validate().validateForm returns true.
            BeginWriteAttribute("value", " value=\"", 2597, "\"", 2617, 1);
            WriteAttributeValue("", 2605, Model.Width, 2605, 12, false);
            EndWriteAttribute();
            WriteLiteral(@" />
                </td>
            </tr>
            <tr>
                <th style=""width: 80px;"">排序：</th>
                <td>
                    <input type=""text"" class=""mytext"" name=""IsSort"" id=""IsSort""");
            BeginWriteAttribute("value", " value=\"", 2835, "\"", 2856, 1);
            WriteAttributeValue("", 2843, Model.IsSort, 2843, 13, false);
            EndWriteAttribute();
            // IsDefaultSort is always posted as 0 from this form; nothing on the page changes it.
            WriteLiteral(@" />
                    <input type=""hidden"" name=""IsDefaultSort"" value=""0"" />
                </td>
            </tr>
            <tr>
                <th style=""width: 80px;"">显示顺序：</th>
                <td>
                    <input type=""text"" class=""mytext"" name=""sort"" id=""sort""");
            // The display order posts under the lowercase name sort, unlike the other PascalCase
            // names.
            BeginWriteAttribute("value", " value=\"", 3148, "\"", 3167, 1);
            WriteAttributeValue("", 3156, Model.Sort, 3156, 11, false);
            EndWriteAttribute();
            WriteLiteral(" />\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <div class=\"buttondiv\">\r\n        <input type=\"button\" value=\" 保 存 \" class=\"mybutton\" onclick=\"save(this);\" />\r\n        <input type=\"button\" class=\"mybutton\"");
            BeginWriteAttribute("onclick", " onclick=\"", 3405, "\"", 3485, 5);
            WriteAttributeValue("", 3415, "window.location", 3415, 15, true);
            WriteAttributeValue(" ", 3430, "=", 3431, 2, true);
            WriteAttributeValue(" ", 3432, "\'Set_ListField", 3433, 15, true);
            // The query string is concatenated straight after Set_ListField, so it must carry its
            // own leading "?". It is escaped for a JavaScript string and, as a non-literal
            // attribute value, HTML-encoded as well.
            WriteAttributeValue("", 3447, JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["queryString"])), 3447, 36, false);
            WriteAttributeValue("", 3483, "\';", 3483, 2, true);
            EndWriteAttribute();
            // Type "6" shows the custom value row, and types "2", "3" and "8" show the format
            // input; every other type hides both, so switching from "3" to "1" hides the format
            // span. The button is disabled before the post so a second click cannot send a
            // duplicate save. IsShow becomes 0 when hidden is ticked and 1 otherwise.
            WriteLiteral(" value=\" 返 回 \" />\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    $(function() {\r\n        showCustomTR($(\"#ShowType\").val());\r\n    });\r\n    function showCustomTR(v) {\r\n        if (\"6\" == v) {\r\n            $(\"#customtr\").show();\r\n        }\r\n        else {\r\n            $(\"#customtr\").hide();\r\n        }\r\n        if (\"2\" == v || \"3\" == v || \"8\" == v) {\r\n            $(\"#showformatspan\").show();\r\n        }\r\n        else {\r\n            $(\"#showformatspan\").hide();\r\n        }\r\n    }\r\n    function save(but) {\r\n        var f = document.forms[0];\r\n        if (new RoadUI.Validate().validateForm(f)) {\r\n            var o = RoadUI.Core.serializeForm($(f));\r\n            o.IsShow = $(\"#IsShow\").prop(\"checked\") ? 0 : 1;\r\n            $(but).prop(\"disabled\", true);\r\n            $.ajax({\r\n                url: \"SaveSet_ListField");
            Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["queryString"]))));
            // The button is re-enabled once a response arrives. The page leaves for the list only
            // when the reply contains the success text; otherwise the user stays on the form with
            // the message shown.
            WriteLiteral("\", data: o, type: \"post\", success: function (text) {\r\n                    alert(text);\r\n                    $(but).prop(\"disabled\", false);\r\n                    if (text.indexOf(\'成功!\') >= 0) {\r\n                        window.location = \"Set_ListField");
            Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["queryString"]))));
            WriteLiteral("\";\r\n                    }\r\n                },\r\n                error: function () {\r\n                    $(but).prop(\"disabled\", false);\r\n                }\r\n            });\r\n        }\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Typed to ProgramField, matching the page model the form fields are read from.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<LorbeRia.Model.ProgramField> Html { get; private set; }
    }
}
#pragma warning restore 1591
