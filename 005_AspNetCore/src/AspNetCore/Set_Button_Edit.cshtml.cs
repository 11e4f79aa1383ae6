/*
 * Renders the edit form for one program button from a ProgramButton model. The form has hidden Id
 * and ProgramId fields, a button picker, text fields for name, script, icon and sort order, and
 * two selects whose current option is taken from the model. Three ViewData entries feed the page:
 * "buttonOptions" supplies the picker's option markup, "queryString" is appended to the save and
 * back URLs, and "buttonJson" is a JavaScript array that buttonChange reads. The inline script
 * validates the form and posts it by AJAX to SaveSet_Button. It then shows the reply text and
 * returns to Set_Button when that text reports success.
 */
#pragma checksum "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "526d90b8002d3315c43e377521b18bfa86861fb7"
namespace AspNetCore {
    using System;
    using System.Dynamic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    /// <summary>
    /// Holds the SHA1 of the .cshtml this class renders, so the runtime can detect when the view
    /// file on disk no longer matches it.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"526d90b8002d3315c43e377521b18bfa86861fb7", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Button_Edit.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_Button_Edit : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.ProgramButton>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Contains no await, which is why warning 1998 is suppressed around it. Output is written
        /// in markup order, so moving any Write call moves the matching HTML.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair brackets one write with its span in the .cshtml.
            // The last argument is true for literal markup and false for C# expressions.
            BeginContext(37, 37, true);
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    ");
            EndContext();
            BeginContext(75, 23, false);
#line 5 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
// Places the antiforgery hidden input inside form1, so RoadUI.Core.serializeForm includes it in
// the AJAX post along with the other fields.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(98, 51, true);
            WriteLiteral("\r\n    <div>\r\n        <input type=\"hidden\" name=\"Id\"");
            EndContext();
            // The attribute is written as value="…" with the model value HTML-encoded. The final
            // argument says one value part follows.
            BeginWriteAttribute("value", " value=\"", 149, "\"", 166, 1);
#line 7 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
// Id and ProgramId are carried in hidden inputs so that the posted form returns them to the save
// action together with the edited fields.
WriteAttributeValue("", 157, Model.Id, 157, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(167, 50, true);
            WriteLiteral(" />\r\n        <input type=\"hidden\" name=\"ProgramId\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 217, "\"", 241, 1);
#line 8 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
WriteAttributeValue("", 225, Model.ProgramId, 225, 16, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(242, 398, true);
            // Changing the ButtonId select calls buttonChange, which copies the chosen button's
            // name, script and icon into the fields below. For the empty first option nothing is
            // copied unless some entry's Id is also empty.
            WriteLiteral(@" />
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""99%"" class=""formtable"" style=""margin-top:10px;"">
            <tr>
                <th style=""width: 80px;"">选择按钮：</th>
                <td><select class=""myselect"" style=""min-width:135px;"" id=""ButtonId"" name=""ButtonId"" onchange=""buttonChange(this.value);"">
                    <option value=""""></option>
                    ");
            EndContext();
            BeginContext(641, 35, false);
#line 13 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
               // Html.Raw writes the ViewData value without encoding, so "buttonOptions" must
               // already be <option> markup.
               Write(Html.Raw(ViewData["buttonOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(676, 232, true);
            WriteLiteral(@"
                    </select></td>
            </tr>
            <tr>
                <th style=""width: 80px;"">按钮名称：</th>
                <td><input type=""text"" validate=""empty"" class=""mytext"" name=""ButtonName"" id=""ButtonName""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 908, "\"", 933, 1);
#line 17 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
// ButtonName and ClientScript carry validate="empty", which RoadUI.Validate checks in save()
// before anything is posted.
WriteAttributeValue("", 916, Model.ButtonName, 916, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(934, 260, true);
            WriteLiteral(@" /></td>
            </tr>
            <tr>
                <th style=""width: 80px;"">执行脚本：</th>
                <td>
                    <textarea class=""mytextarea"" validate=""empty"" style=""width: 80%; height: 60px;"" id=""ClientScript"" name=""ClientScript"">");
            EndContext();
            BeginContext(1195, 18, false);
#line 21 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
                                                                                                                                                          // Write HTML-encodes ClientScript, so characters
                                                                                                                                                          // such as < or & in the script appear literally
                                                                                                                                                          // inside the textarea instead of ending it early.
                                                                                                                                                          Write(Model.ClientScript);

#line default
#line hidden
            EndContext();
            BeginContext(1213, 218, true);
            WriteLiteral("</textarea>\r\n                </td>\r\n            </tr>\r\n            <tr>\r\n                <th style=\"width: 80px;\">图标：</th>\r\n                <td>\r\n                    <input type=\"text\" class=\"myico\" name=\"Ico\" id=\"Ico\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 1431, "\"", 1449, 1);
#line 26 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
WriteAttributeValue("", 1439, Model.Ico, 1439, 10, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1450, 259, true);
            WriteLiteral(@" />
                </td>
            </tr>
            <tr>
                <th style=""width: 80px;"">按钮类型：</th>
                <td>
                    <select class=""myselect"" id=""ShowType"" name=""ShowType"">
                        <option value=""1"" ");
            EndContext();
            BeginContext(1711, 50, false);
#line 32 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
// Each ShowType option is marked selected only when the model value equals that option's value (1
// normal, 0 toolbar, 2 list). For example, ShowType 2 marks the third option. For any other value
// no option is marked and the browser shows the first.
Write(Model.ShowType == 1 ? "selected=\"selected\"" : "");

#line default
#line hidden
            EndContext();
            BeginContext(1762, 58, true);
            WriteLiteral(">普通按钮</option>\r\n                        <option value=\"0\" ");
            EndContext();
            BeginContext(1822, 50, false);
#line 33 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
Write(Model.ShowType == 0 ? "selected=\"selected\"" : "");

#line default
#line hidden
            EndContext();
            BeginContext(1873, 59, true);
            WriteLiteral(">工具栏按钮</option>\r\n                        <option value=\"2\" ");
            EndContext();
            BeginContext(1934, 50, false);
#line 34 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
Write(Model.ShowType == 2 ? "selected=\"selected\"" : "");

#line default
#line hidden
            EndContext();
            BeginContext(1985, 313, true);
            WriteLiteral(@">列表按键</option>
                    </select>
                </td>
            </tr>
            <tr>
                <th style=""width: 80px;"">权限控制：</th>
                <td>
                    <select class=""myselect"" id=""IsValidateShow"" name=""IsValidateShow"">
                        <option value=""1"" ");
            EndContext();
            BeginContext(2300, 56, false);
#line 40 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
// IsValidateShow works the same way: 1 selects "control" and 0 selects "no control". According to
// the note after the select, a button with no control needs no authorization and anyone can use
// it.
Write(Model.IsValidateShow == 1 ? "selected=\"selected\"" : "");

#line default
#line hidden
            EndContext();
            BeginContext(2357, 56, true);
            WriteLiteral(">控制</option>\r\n                        <option value=\"0\" ");
            EndContext();
            BeginContext(2415, 56, false);
#line 41 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
Write(Model.IsValidateShow == 0 ? "selected=\"selected\"" : "");

#line default
#line hidden
            EndContext();
            BeginContext(2472, 258, true);
            WriteLiteral(@">不控制</option>
                    </select> *如果不控制则不需要授权,每个人都能操作此按钮
                </td>
            </tr>
            <tr>
                <th style=""width: 80px;"">显示顺序：</th>
                <td><input type=""text"" class=""mytext"" id=""Sort"" name=""Sort""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 2730, "\"", 2749, 1);
#line 46 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
// Sort has no validate attribute, so an empty value passes client-side validation and is posted
// as-is.
WriteAttributeValue("", 2738, Model.Sort, 2738, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(2750, 219, true);
            WriteLiteral(@" /></td>
            </tr>
        </table>
    </div>
    <div class=""buttondiv"">
        <input type=""button"" value="" 保 存 "" class=""mybutton"" onclick=""save(this);"" />
        <input type=""button"" class=""mybutton""");
            EndContext();
            // The back button's onclick is built from five parts: window.location = 'Set_Button,
            // the raw queryString, and ';. Because the query string is appended directly after the
            // action name, it must carry its own leading '?' (or be empty). For example, "?id=5"
            // yields window.location = 'Set_Button?id=5';.
            BeginWriteAttribute("onclick", " onclick=\"", 2969, "\"", 3046, 5);
            WriteAttributeValue("", 2979, "window.location", 2979, 15, true);
            WriteAttributeValue(" ", 2994, "=", 2995, 2, true);
            WriteAttributeValue(" ", 2996, "\'Set_Button", 2997, 12, true);
#line 50 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
// Html.Raw keeps queryString unencoded inside the attribute, so characters such as & reach the
// browser as written.
WriteAttributeValue("", 3008, Html.Raw(ViewData["queryString"]), 3008, 36, false);

#line default
#line hidden
            WriteAttributeValue("", 3044, "\';", 3044, 2, true);
            EndWriteAttribute();
            // save() serializes the form only after validateForm passes. It disables the clicked
            // button until the reply arrives, which blocks a second submit.
            BeginContext(3047, 324, true);
            WriteLiteral(@" value="" 返 回 "" />
    </div>
</form>
<script type=""text/javascript"">
    function save(but) {
        var f = document.forms[0];
        if(new RoadUI.Validate().validateForm(f)){
            var o = RoadUI.Core.serializeForm($(f));
            $(but).prop(""disabled"", true);
            $.ajax({url:""SaveSet_Button");
            EndContext();
            BeginContext(3373, 33, false);
#line 56 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
// The same raw queryString is appended to SaveSet_Button, so the save request carries the same
// context as the back link.
Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(3407, 222, true);
            // The reply text is always shown and the button re-enabled. The page returns to
            // Set_Button only if the text contains 成功 ("success"); otherwise the form stays open
            // for correction.
            WriteLiteral("\", data:o, type:\"post\", success:function (text) {\r\n                alert(text);\r\n                $(but).prop(\"disabled\", false);\r\n                if(text.indexOf(\'成功\')>=0) {\r\n                    window.location=\"Set_Button");
            EndContext();
            BeginContext(3631, 33, false);
#line 59 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(3665, 116, true);
            WriteLiteral("\";\r\n                }\r\n            }});\r\n        }\r\n    }\r\n    function buttonChange(value) {\r\n        buttonJson = ");
            EndContext();
            BeginContext(3782, 32, false);
#line 64 "D:\虚拟机\WorkFlowProduct_DOTNET\WebUI\Areas\LorbeRiaCore\Views\ProgramDesigner\Set_Button_Edit.cshtml"
// buttonJson must be a JavaScript array literal of objects with Id, Name, Events and Ico. It is
// assigned without var, so it becomes a global. Ids are compared case-insensitively, so value
// "ab12" matches Id "AB12", and break stops at the first match.
Write(Html.Raw(ViewData["buttonJson"]));

#line default
#line hidden
            EndContext();
            BeginContext(3814, 394, true);
            WriteLiteral(@";
        for (i = 0; i < buttonJson.length; i++) {
            if (value.toUpperCase() == buttonJson[i][""Id""].toUpperCase())
            {
                $(""#ButtonName"").val(buttonJson[i][""Name""]);
                $(""#ClientScript"").val(buttonJson[i][""Events""]);
                $(""#Ico"").val(buttonJson[i][""Ico""]);
                break;
            }
        }
    }
</script>
");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are filled by the Razor runtime through RazorInject before ExecuteAsync
        /// runs. Html is typed on ProgramButton to match the model.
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
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.ProgramButton> Html { get; private set; }
    }
}
#pragma warning restore 1591
