/*
 * Renders the edit form for one application record and the script that saves it. Id and Code
 * travel as hidden fields, so they post back unchanged. Title, Address and Type are marked
 * validate="empty", while Width and Height accept empty or integer input. The open-mode select
 * shows or hides the window-size row, and the window's load event fires that toggle once. saveApp
 * validates, serializes and posts the form to Save with the forwarded query string. It then
 * reloads the opener's list at the page size and page number held in ViewData and closes the
 * window.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Edit.cshtml"
using LorbeRia.Data;

#line default
#line hidden
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Hosting;
    using Microsoft.AspNetCore.Razor.Runtime;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.Razor;

    /// <summary>
    /// The page's model is a single application record, which the form fields read from directly.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"55e97b091f48e4e3086c59c571cb660e27e212ba", @"/Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml")]
    public class Areas_LorbeRiaCore_Views_Applibrary_Edit : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.AppLibrary>
    {

/// <summary>
/// Writes the form, then the script. The script's handlers depend on element ids written earlier,
/// such as OpenMode, winsizetr and Note.
/// </summary>
public override async System.Threading.Tasks.Task ExecuteAsync()
{
BeginContext(34, 37, true);
WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    ");
EndContext();
BeginContext(72, 23, false);
#line 4 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Edit.cshtml"
// The token is inside the form that saveApp serializes and posts.
Write(Html.AntiForgeryToken());

#line default
#line hidden
EndContext();
BeginContext(95, 115, true);
WriteLiteral("\r\n    <div>\r\n        <div>\r\n            <div style=\"height:8px;\"></div>\r\n            <input type=\"hidden\" name=\"Id\"");
EndContext();
BeginWriteAttribute("value", " value=\"", 210, "\"", 227, 1);
#line 7 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Edit.cshtml"
// The record's Id is posted back hidden alongside Code, so the server receives both without the
// user seeing or editing them.
WriteAttributeValue("", 218, Model.Id, 218, 9, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(228, 47, true);
WriteLiteral(">\r\n            <input type=\"hidden\" name=\"Code\"");
EndContext();
BeginWriteAttribute("value", " value=\"", 275, "\"", 294, 1);
#line 8 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Edit.cshtml"
WriteAttributeValue("", 283, Model.Code, 283, 11, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(295, 248, true);
WriteLiteral(" />\r\n            <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"99%\" class=\"formtable\">\r\n                <tr>\r\n                    <th style=\"width: 80px;\">应用名称：</th>\r\n                    <td><input type=\"text\" name=\"Title\" class=\"mytext\"");
EndContext();
BeginWriteAttribute("value", " value=\"", 543, "\"", 563, 1);
#line 12 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Edit.cshtml"
// validate="empty" makes RoadUI.Validate reject the form when the title is blank.
WriteAttributeValue("", 551, Model.Title, 551, 12, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(564, 244, true);
WriteLiteral(" validate=\"empty\" style=\"width: 75%\" /></td>\r\n                </tr>\r\n                <tr>\r\n                    <th>应用地址：</th>\r\n                    <td><textarea class=\"mytextarea\" name=\"Address\" validate=\"empty\" style=\"width: 75%;height:80px;\">");
EndContext();
BeginContext(809, 13, false);
#line 17 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Edit.cshtml"
                                                                                                                                                    // Write HTML-encodes the address, so it appears as
                                                                                                                                                    // text inside the textarea.
                                                                                                                                                    Write(Model.Address);

#line default
#line hidden
EndContext();
BeginContext(822, 299, true);
WriteLiteral("</textarea></td>\r\n                </tr>\r\n                <tr>\r\n                    <th>应用分类：</th>\r\n                    <td>\r\n                        <select name=\"Type\" id=\"Type\" class=\"myselect\" validate=\"empty\">\r\n                            <option value=\"\"></option>\r\n                            ");
EndContext();
BeginContext(1122, 33, false);
#line 22 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Edit.cshtml"
                       // The raw options follow an empty first option. With nothing chosen the
                       // value is empty, and the validate="empty" check rejects it.
                       Write(Html.Raw(ViewData["typeOptions"]));

#line default
#line hidden
EndContext();
BeginContext(1155, 371, true);
WriteLiteral("\r\n                        </select>\r\n                        <span style=\"msg\"></span>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <th>打开方式：</th>\r\n                    <td>\r\n                        <select name=\"OpenMode\" id=\"OpenMode\" class=\"myselect\" onchange=\"openModelChange(this.value);\">\r\n                            ");
EndContext();
BeginContext(1527, 38, false);
#line 30 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Edit.cshtml"
                       // The open-mode options come without a blank entry. openModelChange hides
                       // the size row only for the value "0" and shows it for any other value.
                       Write(Html.Raw(ViewData["openModelOptions"]));

#line default
#line hidden
EndContext();
BeginContext(1565, 282, true);
WriteLiteral("\r\n                        </select>\r\n                    </td>\r\n                </tr>\r\n                <tr id=\"winsizetr\" style=\"display: none;\">\r\n                    <th>窗口大小：</th>\r\n                    <td>\r\n                        宽度：<input type=\"text\" name=\"Width\" class=\"mytext\"");
EndContext();
BeginWriteAttribute("value", " value=\"", 1847, "\"", 1867, 1);
#line 36 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Edit.cshtml"
// The size row is rendered hidden and only becomes visible through openModelChange. Its values are
// posted either way, because hiding a row does not remove its inputs from the form.
WriteAttributeValue("", 1855, Model.Width, 1855, 12, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(1868, 125, true);
WriteLiteral(" validate=\"int,canempty\" style=\"width: 150px;\" />\r\n                        高度：<input type=\"text\" name=\"Height\" class=\"mytext\"");
EndContext();
BeginWriteAttribute("value", " value=\"", 1993, "\"", 2014, 1);
#line 37 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Edit.cshtml"
WriteAttributeValue("", 2001, Model.Height, 2001, 13, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(2015, 286, true);
WriteLiteral(" validate=\"int,canempty\" style=\"width: 150px;\" />\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <th>备注说明：</th>\r\n                    <td><textarea class=\"mytextarea\" name=\"Note\" id=\"Note\" cols=\"1\" rows=\"1\" style=\"width: 95%; height: 50px;\">");
EndContext();
BeginContext(2302, 10, false);
#line 41 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Edit.cshtml"
                                                                                                                                                                                                Write(Model.Note);

#line default
#line hidden
EndContext();
BeginContext(2312, 1114, true);
// The load handler triggers change on OpenMode so the size row matches the stored mode: "0" hides
// it, and any other value shows it. saveApp disables the button before posting, and the success
// callback enables it again. Without an error callback, a failed post leaves it disabled.
WriteLiteral("</textarea></td>\r\n                </tr>\r\n            </table>\r\n            <div class=\"buttondiv\">\r\n                <input type=\"button\" value=\"确定保存\" class=\"mybutton\" onclick=\"saveApp(this);\" />\r\n                <input type=\"button\" class=\"mybutton\" value=\"取消关闭\" style=\"margin-left: 5px;\" onclick=\"closewin();\" />\r\n            </div>\r\n        </div>\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n        var win = new RoadUI.Window();\r\n        $(window).load(function () {\r\n            $(\"#OpenMode\").change();\r\n        });\r\n        function openModelChange(value) {\r\n            if (\"0\" == value) {\r\n                $(\"#winsizetr\").hide();\r\n            }\r\n            else {\r\n                $(\"#winsizetr\").show();\r\n            }\r\n        }\r\n        function closewin() {\r\n            win.close();\r\n            return false;\r\n        }\r\n        function saveApp(but) {\r\n            var f=document.forms[0];\r\n            if(new RoadUI.Validate().validateForm(f)){\r\n                var o = RoadUI.Core.serializeForm");
WriteLiteral("($(f));\r\n                $(but).prop(\"disabled\", true);\r\n                $.ajax({url:\"Save");
EndContext();
BeginContext(3428, 33, false);
#line 70 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Edit.cshtml"
                             // JavaScriptEncoder escapes the query string so it cannot end the
                             // double-quoted URL. A missing value gives "Save?" with nothing after
                             // it.
                             Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["queryString"]?.ToString() ?? string.Empty)));

#line default
#line hidden
EndContext();
BeginContext(3462, 292, true);
WriteLiteral("\",data:o, type:\"post\",success:function (text) {\r\n                    if(RoadUI.Core.checkLogin(text, false)) {\r\n                        alert(text);\r\n                    }\r\n                    $(but).prop(\"disabled\",false);\r\n                    win.reloadOpener(undefined, undefined, \"query('");
EndContext();
BeginContext(3755, 20, false);
#line 75 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Edit.cshtml"
                                                                                                                                                                 // Both values are HTML-encoded into a JavaScript
                                                                                                                                                                 // string handed to reloadOpener. pageSize 20 and
                                                                                                                                                                 // pageNumber 3 give "query('20','3')", and missing
                                                                                                                                                                 // values give "query('','')".
                                                                                                                                                                 Write(ViewData["pageSize"]);

#line default
#line hidden
EndContext();
BeginContext(3775, 3, true);
WriteLiteral("','");
EndContext();
BeginContext(3779, 22, false);
#line 75 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Edit.cshtml"
                                                                                                                                                                                           Write(ViewData["pageNumber"]);

#line default
#line hidden
EndContext();
BeginContext(3801, 98, true);
WriteLiteral("')\");\r\n                    win.close();\r\n                }});\r\n            }\r\n        }\r\n</script>");
EndContext();
}
        /// <summary>
        /// These properties are marked for injection before ExecuteAsync runs. Html is typed to the
        /// single record this page edits.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.AppLibrary> Html { get; private set; }
    }
}
#pragma warning restore 1591
