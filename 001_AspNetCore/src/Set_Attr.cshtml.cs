/*
 * Renders the attribute form for one program record, the page's model, as HTML plus inline script
 * in a single ExecuteAsync pass that interleaves literal markup with model values and ViewData
 * entries. Hidden inputs carry Id, CreateTime, CreateUserId and InDataNumberFiledName back
 * unchanged on post. Visible fields and selects are filled or preselected from the model, while
 * the application type, data connection and form type lists come from ViewData as ready-made
 * option markup. On DOM ready the script fills the FormId list by a synchronous post and shows or
 * hides the popup size fields by edit mode. Saving validates, serializes and posts the form, then
 * sends the parent window to the program's Edit page.
 */
#pragma checksum "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml" "SHA1" "556c5fadff4aee92cad1506b1f3307fe518bd5b7"

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Abstractions;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Razor.TagHelpers;
    using Microsoft.AspNetCore.Mvc.ViewComponents;

    #line default
    #line hidden
    #line 1 "/Areas/LorbeRiaCore/Views/_ViewImports.cshtml"

#line default
#line hidden
    #line 1 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"556c5fadff4aee92cad1506b1f3307fe518bd5b7", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_Attr : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.Program>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom into the response in one pass and never awaits, which is
        /// why warning 1998 is switched off around it. Its only inputs are Model and the ViewData
        /// keys appTypeOptions, dbconnOptions, formTypeOptions, queryString and query.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    <input type=\"hidden\" name=\"Id\"");
            // Opens a value attribute with one value. The prefix ' value="' starts at view offset
            // 98 and its closing quote at 115. The value starts at 106 = 98 + 8, the length of the
            // prefix, and runs 9 characters, so 106 + 9 = 115 lands on the suffix.
            BeginWriteAttribute("value", " value=\"", 98, "\"", 115, 1);
#line 3 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// Because this attribute has exactly one value, a null Model.Id suppresses the whole value
// attribute rather than writing value="". Any other value is HTML-encoded, since the last
// argument, isLiteral, is false.
WriteAttributeValue("", 106, Model.Id, 106, 9, false);

#line default
#line hidden
            // Writes the closing quote, or nothing if the attribute was suppressed. It has to
            // follow each BeginWriteAttribute before any further literal text is written.
            EndWriteAttribute();
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"CreateTime\"");
            BeginWriteAttribute("value", " value=\"", 163, "\"", 199, 1);
#line 4 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// CreateTime round-trips as whatever text its ToString() call returns, and that text is what the
// hidden field posts back. Offsets 171 + 28 again reach the suffix at 199.
WriteAttributeValue("", 171, Model.CreateTime.ToString(), 171, 28, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"CreateUserId\"");
            BeginWriteAttribute("value", " value=\"", 249, "\"", 276, 1);
#line 5 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
WriteAttributeValue("", 257, Model.CreateUserId, 257, 19, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@" />
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""99%"" class=""formtable"" style=""margin-top:10px;"">
        <tr>
            <th style=""width: 80px;"">应用名称：</th>
            <td><input type=""text"" id=""Name"" name=""Name""");
            BeginWriteAttribute("value", " value=\"", 512, "\"", 531, 1);
#line 9 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// An empty Name is still written as value="", and a null Name drops the attribute. The browser
// shows both as an empty box, which validate="empty" then stops at save time.
WriteAttributeValue("", 520, Model.Name, 520, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            // The Type select starts with a blank option and carries validate="empty", so the user
            // must pick one of the ViewData options before save() will post.
            WriteLiteral(" class=\"mytext\" validate=\"empty\" style=\"width: 85%\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width: 80px;\">应用分类：</th>\r\n            <td>\r\n                <select class=\"myselect\" name=\"Type\" errmsg=\"应用分类不能为空\" validate=\"empty\">\r\n                    <option");
            // With zero attribute values, the prefix and closing quote are written straight out.
            // This gives a literal value="", so the blank option posts an empty Type.
            BeginWriteAttribute("value", " value=\"", 806, "\"", 814, 0);
            EndWriteAttribute();
            WriteLiteral(">");
            WriteLiteral(@"</option>
                    ");
#line 14 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
               // Html.Raw emits the appTypeOptions string without encoding, so the controller must
               // supply complete option markup, including any selected mark. Nothing on this page
               // marks the model's current Type.
               Write(Html.Raw(ViewData["appTypeOptions"]));

#line default
#line hidden
            WriteLiteral(@"
                </select>
                &nbsp;&nbsp;数据连接：<select class=""myselect"" name=""ConnId"" id=""ConnId"">
                    ");
#line 17 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
               // The connection list has no blank option. Unless the supplied markup marks one as
               // selected, the browser shows and posts the first connection as ConnId.
               Write(Html.Raw(ViewData["dbconnOptions"]));

#line default
#line hidden
            WriteLiteral(@"
                </select>
                &nbsp;&nbsp;按钮显示位置：<select class=""myselect"" name=""ButtonLocation"" id=""ButtonLocation"">
                    <option value=""0"" ");
#line 19 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                               // Each ButtonLocation option gets the selected attribute only when
                               // the model value equals its number. For example, 1 marks the
                               // second option, while a value such as 3 marks neither and the
                               // browser falls back to the first, posting 0.
                               Write(Model.ButtonLocation == 0 ? "selected ='selected' " : "");

#line default
#line hidden
            WriteLiteral(">新行</option>\r\n                    <option value=\"1\" ");
#line 20 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                               Write(Model.ButtonLocation == 1 ? "selected ='selected' " : "");

#line default
#line hidden
            WriteLiteral(">查询后面</option>\r\n                </select>\r\n                &nbsp;&nbsp;是否分页：<select class=\"myselect\" name=\"IsPager\">\r\n                    <option value=\"1\" ");
#line 23 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                               // IsPager lists 1 before 0, so a model value outside both leaves
                               // option 1, paging on, as the posted choice.
                               Write(Model.IsPager == 1 ? "selected ='selected' " : "");

#line default
#line hidden
            WriteLiteral(">是</option>\r\n                    <option value=\"0\" ");
#line 24 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                               Write(Model.IsPager == 0 ? "selected ='selected' " : "");

#line default
#line hidden
            WriteLiteral(@">否</option>
                </select>
                &nbsp;&nbsp;选择列：<select class=""myselect"" name=""SelectColumn"">
                    <option value=""0"" ");
#line 26 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                               // SelectColumn uses three codes, 0, 1 and 2, tested one per option
                               // in the same way. Only the option equal to the model value is
                               // marked.
                               Write(Model.SelectColumn == 0 ? "selected ='selected' " : "");

#line default
#line hidden
            WriteLiteral(">无</option>\r\n                    <option value=\"1\" ");
#line 27 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                               Write(Model.SelectColumn == 1 ? "selected ='selected' " : "");

#line default
#line hidden
            WriteLiteral(">单选</option>\r\n                    <option value=\"2\" ");
#line 28 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                               Write(Model.SelectColumn == 2 ? "selected ='selected' " : "");

#line default
#line hidden
            WriteLiteral(">多选</option>\r\n                </select>\r\n                &nbsp;&nbsp;序号列：<select class=\"myselect\" name=\"RowNumber\">\r\n                    <option value=\"0\" ");
#line 30 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                               // RowNumber follows the same pattern with codes 0 and 1. Any other
                               // stored value falls back to the first option, 0.
                               Write(Model.RowNumber == 0 ? "selected ='selected' " : "");

#line default
#line hidden
            WriteLiteral(">不显示</option>\r\n                    <option value=\"1\" ");
#line 31 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                               Write(Model.RowNumber == 1 ? "selected ='selected' " : "");

#line default
#line hidden
            WriteLiteral(@">显示</option>
                </select>
            </td>
        </tr>
        <tr>
            <th>表单：</th>
            <td>
                <select class=""myselect"" style=""width:130px; max-height:200px;"" onchange=""form_types_change(this.value);"" id=""form_types"">
                    <option");
            // The form_types select has no name attribute, so it is never posted. It only drives
            // which options form_types_change loads into FormId.
            BeginWriteAttribute("value", " value=\"", 2754, "\"", 2762, 0);
            EndWriteAttribute();
            WriteLiteral(">");
            WriteLiteral("</option>\r\n                    ");
#line 37 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
               // formTypeOptions is written unencoded, like the other option lists. Its selected
               // option, if any, decides which type the ready handler queries first; with none,
               // the blank option's empty value is sent.
               Write(Html.Raw(ViewData["formTypeOptions"]));

#line default
#line hidden
            // FormId is rendered without options. Its list, including the model's current form,
            // only appears once form_types_change has run in the script below.
            WriteLiteral(@"
                </select>
                <select class=""myselect"" id=""FormId"" name=""FormId""></select>
                &nbsp;&nbsp;编辑方式：<select id=""EditModel"" onchange=""form_editmodel_change(this.value)"" class=""myselect"" name=""EditModel"">
                    <option value=""0"" ");
#line 40 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                               // EditModel codes 0, 1 and 2 are marked as selected the same way.
                               // The chosen code is also read on load by form_editmodel_change to
                               // decide whether the width and height span is visible.
                               Write(Model.EditModel==0 ? "selected ='selected' " : "");

#line default
#line hidden
            WriteLiteral(">当前窗口</option>\r\n                    <option value=\"1\" ");
#line 41 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                               Write(Model.EditModel == 1 ? "selected ='selected' " : "");

#line default
#line hidden
            WriteLiteral(">弹出层</option>\r\n                    <option value=\"2\" ");
#line 42 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                               Write(Model.EditModel == 2 ? "selected ='selected' " : "");

#line default
#line hidden
            WriteLiteral(@">弹出窗口</option>
                </select>
                <span id=""form_editmodel_span"">
                    &nbsp;&nbsp;弹出宽度：<input type=""text"" class=""mytext"" id=""Width"" name=""Width""");
            BeginWriteAttribute("value", " value=\"", 3570, "\"", 3590, 1);
#line 45 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// Width and Height sit inside form_editmodel_span, which the script hides when EditModel is 0.
// Hiding the span leaves these inputs in the form.
WriteAttributeValue("", 3578, Model.Width, 3578, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@" style=""width:60px"" />
                    高度：<input type=""text"" id=""Height"" name=""Height""");
            BeginWriteAttribute("value", " value=\"", 3682, "\"", 3703, 1);
#line 46 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
WriteAttributeValue("", 3690, Model.Height, 3690, 13, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@" class=""mytext"" style=""width:60px"" />
                </span>
                <span>
                    &nbsp;&nbsp;事件：<input type=""text"" placeholder=""新增修改删除数据后执行的方法"" class=""mytext"" id=""EditEvents"" name=""EditEvents"" style=""width:30%;""");
            BeginWriteAttribute("value", " value=\"", 3942, "\"", 3967, 1);
#line 49 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
WriteAttributeValue("", 3950, Model.EditEvents, 3950, 17, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n                </span>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width: 80px;\">查询SQL：</th>\r\n            <td><textarea style=\"width:99%; height:200px; font-family:Verdana; font-size:14px;\" id=\"SqlString\" name=\"SqlString\" validate=\"empty\" class=\"mytextarea\">");
#line 52 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                                                                                                                                                                              // Write HTML-encodes SqlString. Characters such as <
                                                                                                                                                                                                              // or & in the SQL therefore show correctly inside
                                                                                                                                                                                                              // the textarea and come back as typed when the form
                                                                                                                                                                                                              // posts.
                                                                                                                                                                                                              Write(Model.SqlString);

#line default
#line hidden
            WriteLiteral(@"</textarea></td>
        </tr>
        <tr>
            <th style=""width: 80px;"">默认排序：</th>
            <td>
                <input class=""mytext"" style=""width:400px;"" placeholder=""初次加载时的排序字段,例:f1 desc"" name=""DefaultSort"" id=""DefaultSort""");
            BeginWriteAttribute("value", " value=\"", 4519, "\"", 4545, 1);
#line 55 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
WriteAttributeValue("", 4527, Model.DefaultSort, 4527, 18, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@" />
            </td>
        </tr>
        <tr>
            <th style=""width: 80px;"">表头合并：</th>
            <td><textarea style=""width:99%; height:100px; font-family:Verdana; font-size:14px;"" id=""GroupHeaders"" name=""GroupHeaders"" class=""mytextarea"">");
#line 59 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                                                                                                                                      // GroupHeaders, ClientScript and TableHead below are
                                                                                                                                                                      // all written encoded into textareas in the same
                                                                                                                                                                      // way, so their raw text round-trips through the
                                                                                                                                                                      // form.
                                                                                                                                                                      Write(Model.GroupHeaders);

#line default
#line hidden
            WriteLiteral(@"</textarea></td>
        </tr>
        <tr>
            <th style=""width: 80px;"">页面脚本：</th>
            <td><textarea style=""width:99%; height:100px; font-family:Verdana; font-size:14px;"" id=""ClientScript"" name=""ClientScript"" class=""mytextarea"">");
#line 63 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                                                                                                                               Write(Model.ClientScript);

#line default
#line hidden
            // This TableHead row is hidden with display:none but stays inside the form. Its
            // textarea still holds the model's value.
            WriteLiteral(@"</textarea></td>
        </tr>
        <tr style=""display: none"">
            <th style=""width: 80px;"">列表表头：</th>
            <td><textarea style=""width:99%; height:80px; font-family:Verdana; font-size:14px;"" id=""TableHead"" name=""TableHead"" class=""mytextarea"">");
#line 67 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                                                                                                                             Write(Model.TableHead);

#line default
#line hidden
            WriteLiteral(@"</textarea></td>
        </tr>
        <tr>
            <th style=""width: 80px;"">导出表头：</th>
            <td>
                <span style=""display: none"">模板：<input type=""text"" id=""ExportTemplate"" name=""ExportTemplate""");
            BeginWriteAttribute("value", " value=\"", 5589, "\"", 5618, 1);
#line 71 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// ExportTemplate sits in a hidden span, so it is kept in the form with its current value but
// cannot be seen or edited.
WriteAttributeValue("", 5597, Model.ExportTemplate, 5597, 21, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" class=\"myfile\" /></span>\r\n                <input type=\"text\" class=\"mytext\"");
            BeginWriteAttribute("value", " value=\"", 5695, "\"", 5726, 1);
#line 72 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
WriteAttributeValue("", 5703, Model.ExportHeaderText, 5703, 23, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" id=\"ExportHeaderText\" name=\"ExportHeaderText\" style=\"width:400px\" />\r\n                &nbsp;&nbsp;文件名：<input type=\"text\" class=\"mytext\"");
            BeginWriteAttribute("value", " value=\"", 5863, "\"", 5892, 1);
#line 73 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
WriteAttributeValue("", 5871, Model.ExportFileName, 5871, 21, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@" id=""ExportFileName"" name=""ExportFileName"" style=""width:200px"" />
            </td>
        </tr>
    </table>
    <input type=""hidden"" name=""InDataNumberFiledName""");
            BeginWriteAttribute("value", " value=\"", 6061, "\"", 6097, 1);
#line 76 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// InDataNumberFiledName has no visible field. This hidden input is what carries the stored value
// through a save unchanged.
WriteAttributeValue("", 6069, Model.InDataNumberFiledName, 6069, 28, false);

#line default
#line hidden
            EndWriteAttribute();
            // The ready handler first loads FormId options for the selected form type, then
            // applies edit-mode visibility. Because form_types_change posts with async:false, the
            // FormId list is filled before the second call runs.
            WriteLiteral(@" />
    <div class=""buttondiv"">
        <input type=""button"" value="" 保 存 "" onclick=""save(this);"" class=""mybutton"" />
    </div>
</form>
<script type=""text/javascript"">
    $(function () {
        form_types_change($(""#form_types"").val());
        form_editmodel_change($(""#EditModel"").val());
        //loadTables($(""#dbconnId"").val(), '', '');
    });
    function form_types_change(value) {
        $.ajax({
            url: ""../Applibrary/GetOptionsByAppType");
#line 88 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                // queryString is appended directly after the action
                                                // name with no separator, so it must carry its own
                                                // leading "?" or be empty. SaveAttr below reuses it
                                                // the same way.
                                                Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            WriteLiteral("\", data: { type: value, \"value\": \"");
#line 88 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                                                              // The model's FormId is sent as the "value" field
                                                                                              // beside the chosen type. Whatever text comes back
                                                                                              // is placed after a blank option as the whole FormId
                                                                                              // list.
                                                                                              Write(Model.FormId);

#line default
#line hidden
            // form_editmodel_change compares with the strings "1" and "2" because select values
            // are strings. Any other value, including "0", hides the popup width and height
            // fields.
            WriteLiteral("\" }, async: false, type: \"post\", success: function (txt) {\r\n                $(\"#FormId\").html(\'<option value=\"\"></option>\' + txt);\r\n            }\r\n        });\r\n    }\r\n    function form_editmodel_change(value) {\r\n        if (\"1\" === value || \"2\" === value) {\r\n            $(\"#form_editmodel_span\").show();\r\n        }\r\n        else {\r\n            $(\"#form_editmodel_span\").hide();\r\n        }\r\n    }\r\n    function loadTables(connid, tableName, filedName) {\r\n        var tables = \"<option></option>\";\r\n        $.ajax({\r\n            url: \"../Dbconnection/GetTableOptions?connid=\" + connid,\r\n            dataType: \"json\",\r\n            async: false,\r\n            cache: false,\r\n            success: function (json) {\r\n                for (var i = 0; i < json.length; i++) {\r\n                    tables += \'<option value=\"\' + json[i].name + \'\"\' + (json[i].name.toLowerCase() == tableName.toLowerCase() ? \' selected=\"selected\"\' : \'\') + \'>\' + json[i].name + \'</option>\';\r\n                }\r\n                $(\"#DBTable\").html(tables);");
            WriteLiteral(@"
                if (tableName && tableName.length > 0) {
                    getFields(connid, tableName, filedName);
                }
            }
        });
    }
    //得到一个表所有字段
    function getFields(connid, tableName, filedName) {
        var fields1 = '<option></option>';
        $.ajax({
            url: ""../Dbconnection/GetFieldsOptions?connid="" + connid + ""&table="" + tableName,
            dataType: ""json"",
            async: false,
            cache: false,
            success: function (json) {
                for (var i = 0; i < json.length; i++) {
                    fields1 += '<option value=""' + json[i].name + '""' + (json[i].name.toLowerCase() == filedName.toLowerCase() ? ' selected=""selected""' : '') + '>' + json[i].name + '</option>';
                }
                $(""#DBFiled"").html(fields1);
            }
        });
    }

    function save(but) {
        var f = document.forms[0];
        if (new RoadUI.Validate().validateForm(f)) {
            var o = Roa");
            // The serializer call's name is split across this and the previous literal and is
            // joined whole in the output. The save button is disabled before the post, so repeated
            // clicks cannot start a second request while it is pending.
            WriteLiteral("dUI.Core.serializeForm($(f));\r\n            $(but).prop(\"disabled\", true);\r\n            $.ajax({\r\n                url: \"SaveAttr");
#line 143 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                              Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            // On success the server's reply text is shown, the button is re-enabled, and the
            // parent window is sent to Edit for this program's Id.
            WriteLiteral("\", data: o, type: \"post\", success: function (text) {\r\n                    alert(text);\r\n                    $(but).prop(\"disabled\", false);\r\n                    parent.location = \"Edit?programid=");
#line 145 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                Write(Model.Id);

#line default
#line hidden
            WriteLiteral("&");
#line 145 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                            // query, unlike queryString, is joined after an "&"
                                                            // the script writes itself, so it must come without
                                                            // a leading "?".
                                                            Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            WriteLiteral("\";\r\n                }\r\n            });\r\n        }\r\n    }\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Each RazorInject property is set by the view activator before ExecuteAsync runs. Of
        /// these, the page calls Html, for Html.Raw on the ViewData option lists and query strings.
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
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.Program> Html { get; private set; }
    }
}
#pragma warning restore 1591
