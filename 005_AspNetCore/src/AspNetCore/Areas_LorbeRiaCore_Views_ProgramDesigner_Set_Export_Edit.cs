/*
 * Renders the edit form for one ProgramExport record as HTML with an embedded page script.
 * ExecuteAsync writes fixed markup and model values strictly in page order. Hidden Id and
 * ProgramId fields carry the record's identity through the form, while the option lists for the
 * select boxes come prebuilt from ViewData and are inserted unencoded. The script shows or hides
 * the custom-value row and the format box from the show-type choice, validates and posts the form
 * by AJAX to Save_Export, and then returns to Set_Export. Both URLs carry ViewData["queryString"],
 * escaped by JsString.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
#line 1 "Areas/LorbeRiaCore/Views/_ViewImports.cshtml"
using LorbeRia.Model;

#line default
#line hidden
#line 2 "Areas/LorbeRiaCore/Views/_ViewImports.cshtml"
using LorbeRia.Business;

#line default
#line hidden
#line 3 "Areas/LorbeRiaCore/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 4 "Areas/LorbeRiaCore/Views/_ViewImports.cshtml"

#line default
#line hidden
#line 1 "Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Export_Edit.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
    /// <summary>
    /// Ties the class to the view path with a SHA1 checksum; the page is typed to ProgramExport, so
    /// Model exposes that record's fields.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c421f43c5651f3a5c79fb305f43095ecbf6ac702", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Export_Edit.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_Export_Edit : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.ProgramExport>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Each chunk is bracketed by BeginContext/EndContext, whose arguments are a position, a
        /// length and whether the chunk is literal text. Every write appends to the output in
        /// sequence, so reordering them would move values into the wrong tags.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(37, 37, true);
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    ");
            EndContext();
            BeginContext(75, 23, false);
            // Emits the anti-forgery hidden input inside the form, so it becomes part of the
            // form's fields.
            Write(Html.AntiForgeryToken());
            EndContext();
            BeginContext(98, 51, true);
            WriteLiteral("\r\n    <div>\r\n        <input type=\"hidden\" name=\"Id\"");
            EndContext();
            // Opens a value attribute with one part; WriteAttributeValue with false as its last
            // argument HTML-encodes Model.Id, so a quote in the value cannot end the attribute
            // early.
            BeginWriteAttribute("value", " value=\"", 149, "\"", 166, 1);
#line 5 "Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Export_Edit.cshtml"
WriteAttributeValue("", 157, Model.Id, 157, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(167, 50, true);
            WriteLiteral(" />\r\n        <input type=\"hidden\" name=\"ProgramId\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 217, "\"", 241, 1);
#line 6 "Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Export_Edit.cshtml"
WriteAttributeValue("", 225, Model.ProgramId, 225, 16, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(242, 413, true);
            WriteLiteral(@" />
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""99%"" class=""formtable"" style=""margin-top:10px;"">
            <tr>
                <th style=""width: 80px;"">字段：</th>
                <td>
                    <select class=""myselect2"" style=""width:350px;"" validate=""empty"" maxheight=""500"" name=""Field"" id=""Field"">
                        <option value=""""></option>
                        ");
            EndContext();
            BeginContext(656, 34, false);
            // Html.Raw inserts ViewData["fieldOptions"] unencoded, so it must already be finished
            // option markup; the empty option written just before lets the select start with no
            // field chosen.
            Write(Html.Raw(ViewData["fieldOptions"]));
            EndContext();
            BeginContext(690, 258, true);
            WriteLiteral(@"
                    </select>
                </td>
            </tr>
            <tr>
                <th style=""width: 80px;"">显示标题：</th>
                <td><textarea class=""mytextarea"" style=""width:80%;height:60px;"" name=""ShowTitle"" id=""ShowTitle"">");
            EndContext();
            BeginContext(949, 15, false);
            // Write HTML-encodes the title, so markup inside ShowTitle shows as text in the
            // textarea instead of closing it.
            Write(Model.ShowTitle);
            EndContext();
            BeginContext(964, 231, true);
            WriteLiteral("</textarea></td>\r\n            </tr>\r\n            <tr>\r\n                <th style=\"width: 80px;\">数据类型：</th>\r\n                <td>\r\n                    <select class=\"myselect\" name=\"DataType\" id=\"DataType\">\r\n                        ");
            EndContext();
            BeginContext(1196, 37, false);
            Write(Html.Raw(ViewData["dataTypeOptions"]));
            EndContext();
            BeginContext(1233, 306, true);
            WriteLiteral(@"
                    </select>
                </td>
            </tr>
            <tr>
                <th style=""width: 80px;"">显示类型：</th>
                <td>
                    <select id=""ShowType"" name=""ShowType"" class=""myselect"" onchange=""showCustomTR(this.value);"">
                        ");
            EndContext();
            BeginContext(1540, 37, false);
            // The chosen ShowType drives showCustomTR in the page script: value 8 shows the
            // custom-value row, and 2 or 3 shows the format box.
            Write(Html.Raw(ViewData["showTypeOptions"]));
            EndContext();
            BeginContext(1577, 155, true);
            // The format span starts hidden; the load handler in the script decides whether to
            // show it from the current ShowType.
            WriteLiteral("\r\n                    </select>\r\n                    <span id=\"showformatspan\" style=\"margin-left:10px; display:none;\">格式：<input type=\"text\" class=\"mytext\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 1732, "\"", 1757, 1);
#line 37 "Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Export_Edit.cshtml"
WriteAttributeValue("", 1740, Model.ShowFormat, 1740, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1758, 333, true);
            // The custom-value row also starts hidden and appears only for show type 8, but its
            // textarea is still in the form and is submitted either way.
            WriteLiteral(" id=\"ShowFormat\" name=\"ShowFormat\" style=\"width:200px\" /></span>\r\n                </td>\r\n            </tr>\r\n            <tr id=\"customtr\" style=\"display:none;\">\r\n                <th style=\"width: 80px;\">自定义值：</th>\r\n                <td><textarea class=\"mytextarea\" style=\"width:99%;height:60px;\" id=\"CustomString\" name=\"CustomString\">");
            EndContext();
            BeginContext(2092, 18, false);
            Write(Model.CustomString);
            EndContext();
            BeginContext(2110, 225, true);
            WriteLiteral("</textarea></td>\r\n            </tr>\r\n            <tr>\r\n                <th style=\"width: 80px;\">对齐方式：</th>\r\n                <td>\r\n                    <select class=\"myselect\" id=\"Align\" name=\"Align\">\r\n                        ");
            EndContext();
            BeginContext(2336, 34, false);
            Write(Html.Raw(ViewData["alignOptions"]));
            EndContext();
            BeginContext(2370, 269, true);
            WriteLiteral(@"
                    </select>
                </td>
            </tr>
            <tr>
                <th style=""width: 80px;"">列表宽度：</th>
                <td>
                    <input type=""text"" class=""mytext"" name=""Width"" validate=""canempty,int"" id=""Width""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 2639, "\"", 2659, 1);
#line 50 "Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Export_Edit.cshtml"
// The Width input carries the validate rule canempty,int, which the RoadUI validator in save
// reads; Sort below carries no validate rule.
WriteAttributeValue("", 2647, Model.Width, 2647, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(2660, 215, true);
            WriteLiteral(@" />
                </td>
            </tr>
            <tr>
                <th style=""width: 80px;"">显示顺序：</th>
                <td>
                    <input type=""text"" class=""mytext"" name=""Sort"" id=""Sort""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 2875, "\"", 2894, 1);
#line 56 "Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Export_Edit.cshtml"
WriteAttributeValue("", 2883, Model.Sort, 2883, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(2895, 237, true);
            WriteLiteral(@" />
                </td>
            </tr>
        </table>
    </div>
    <div class=""buttondiv"">
        <input type=""button"" value="" 保 存 "" class=""mybutton"" onclick=""save(this);"" />
        <input type=""button"" class=""mybutton""");
            EndContext();
            // Builds the back button's onclick from five parts; the "=" and quote parts carry a
            // leading space, so the result reads window.location = 'Set_Export…'; with the query
            // between.
            BeginWriteAttribute("onclick", " onclick=\"", 3132, "\"", 3209, 5);
            WriteAttributeValue("", 3142, "window.location", 3142, 15, true);
            WriteAttributeValue(" ", 3157, "=", 3158, 2, true);
            WriteAttributeValue(" ", 3159, "\'Set_Export", 3160, 12, true);
#line 62 "Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Export_Edit.cshtml"
WriteAttributeValue("", 3171, JsString(ViewData["queryString"]), 3171, 36, false);

#line default
#line hidden
            WriteAttributeValue("", 3207, "\';", 3207, 2, true);
            EndWriteAttribute();
            BeginContext(3210, 728, true);
            // On load showCustomTR runs with the current ShowType so an existing record opens with
            // matching rows visible. Save disables the button while the post is pending,
            // re-enables it on success or error, and redirects only when the response text
            // contains the fixed success marker.
            WriteLiteral(@" value="" 返 回 "" />
    </div>
</form>
<script type=""text/javascript"">
    $(function() {
        showCustomTR($(""#ShowType"").val());
    });
    function showCustomTR(v) {
        if (""8"" == v) {
            $(""#customtr"").show();
        }
        else {
            $(""#customtr"").hide();
        }
        if (""2"" == v || ""3"" == v) {
            $(""#showformatspan"").show();
        }
        else {
            $(""#showformatspan"").hide();
        }
    }
    function save(but) {
        var f = document.forms[0];
        if(new RoadUI.Validate().validateForm(f)){
            var o = RoadUI.Core.serializeForm($(f));
            $(but).prop(""disabled"", true);
            $.ajax({url:""Save_Export");
            EndContext();
            BeginContext(3940, 33, false);
            // Inside the script block the value must not be HTML-encoded, so Html.Raw wraps the
            // JS-escaped string; the save URL and the redirect URL below receive the same query.
            Write(Html.Raw(JsString(ViewData["queryString"])));
            EndContext();
            BeginContext(3974, 223, true);
            WriteLiteral(@""", data:o, type:""post"", success:function (text) {
                alert(text);
                $(but).prop(""disabled"", false);
                if(text.indexOf('成功!')>=0) {
                    window.location=""Set_Export");
            EndContext();
            BeginContext(4199, 33, false);
            Write(Html.Raw(JsString(ViewData["queryString"])));
            EndContext();
            BeginContext(4233, 68, true);
            WriteLiteral("\";\r\n                }\r\n            }, error:function () {\r\n                alert(\"保存失败!\");\r\n                $(but).prop(\"disabled\", false);\r\n            }});\r\n        }\r\n    }\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Turns any value into text fit for a JavaScript string literal: null becomes an empty
        /// string, anything else goes through ToString, and the default JavaScriptEncoder then
        /// escapes quotes, backslashes and HTML-sensitive characters.
        /// </summary>
        private static string JsString(object value)
        {
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Set by the view infrastructure through RazorInject before ExecuteAsync runs; this page
        /// uses Html for the anti-forgery token and the raw inserts.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.ProgramExport> Html { get; private set; }
    }
}
#pragma warning restore 1591
