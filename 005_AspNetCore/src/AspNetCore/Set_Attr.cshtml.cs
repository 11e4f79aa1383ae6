/*
 * Renders the form that edits one Program's display and export settings, and the script that
 * drives it. ExecuteAsync writes the page strictly in order: literal markup alternates with model
 * values, which are encoded into hidden inputs, text boxes, option `selected` marks and textareas,
 * and with option lists taken from ViewData and written raw. When the page loads, the script fills
 * the FormId list by AJAX for the chosen form type and shows or hides the width/height span from
 * EditModel. The save function validates the form, serializes it and posts it to SaveAttr with the
 * queryString text appended, then sends the parent window to the Edit page for this program. The
 * page shares nothing with other code beyond the model and the ViewData keys appTypeOptions,
 * dbconnOptions, formTypeOptions, queryString and query.
 */
#pragma checksum "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml" "SHA1" "3ddc55bf09dc36ceb89143d23de8bf2ef4e0b823"
namespace AspNetCore
{
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line 2 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
    using LorbeRia.Utility;

    #line default
    #line hidden
    #line 1 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
    using LorbeRia.Model;

    #line default
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"3ddc55bf09dc36ceb89143d23de8bf2ef4e0b823", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_Attr : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.Program>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Nothing in this method is awaited, and warning 1998 is switched off around it for that
        /// reason. Output is written in document order. Each BeginContext(position, length,
        /// isLiteral) and EndContext pair ties the text between them to a span of the view; for
        /// example, 31, 37 covers the opening form tag.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(31, 37, true);
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    ");
            EndContext();
            BeginContext(69, 23, false);
#line 3 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// Writes the antiforgery hidden input as the first field inside form1, so it is part of the form
// that save serializes.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(92, 36, true);
            // Id, CreateTime and CreateUserId are written as hidden inputs, so the posted form
            // carries them back without the user seeing or editing them.
            WriteLiteral("\r\n    <input type=\"hidden\" name=\"Id\"");
            EndContext();
            // The value attribute is written in three steps so that the model value can be encoded
            // between a fixed prefix and suffix. The offsets add up: the prefix ' value="' starts
            // at 128 and is 8 characters long, so the value starts at 136 and runs 9 characters to
            // 145, where the closing quote sits. The final 1 is the number of value parts.
            BeginWriteAttribute("value", " value=\"", 128, "\"", 145, 1);
#line 4 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// The false argument marks Model.Id as code rather than view text, so it is HTML-encoded as it is
// written into the attribute.
WriteAttributeValue("", 136, Model.Id, 136, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(146, 47, true);
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"CreateTime\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 193, "\"", 229, 1);
#line 5 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// CreateTime is turned into text with ToString() before it is written. The hidden field therefore
// holds that text, and the post returns the text, not the original value.
WriteAttributeValue("", 201, Model.CreateTime.ToString(), 201, 28, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(230, 49, true);
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"CreateUserId\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 279, "\"", 306, 1);
#line 6 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
WriteAttributeValue("", 287, Model.CreateUserId, 287, 19, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(307, 235, true);
            WriteLiteral(@" />
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""99%"" class=""formtable"" style=""margin-top:10px;"">
        <tr>
            <th style=""width: 80px;"">应用名称：</th>
            <td><input type=""text"" id=""Name"" name=""Name""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 542, "\"", 561, 1);
#line 9 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// The Name value is encoded into the text box. The validate="empty" attribute in the next literal
// marks the field as required for the validateForm check that save runs.
WriteAttributeValue("", 550, Model.Name, 550, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(562, 315, true);
            WriteLiteral(@" class=""mytext"" validate=""empty"" style=""width: 85%"" /></td>
        </tr>
        <tr>
            <th style=""width: 80px;"">应用分类：</th>
            <td>
                <select class=""myselect"" name=""Type"" errmsg=""应用分类不能为空"" validate=""empty"">
                    <option value=""""></option>
                    ");
            EndContext();
            BeginContext(878, 36, false);
#line 15 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
               // appTypeOptions is written raw, so its option markup becomes real elements. It
               // follows a blank option, and the select has validate="empty", so the user must
               // pick a Type before save passes validation.
               Write(Html.Raw(ViewData["appTypeOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(914, 135, true);
            WriteLiteral("\r\n                </select>\r\n                &nbsp;&nbsp;数据连接：<select class=\"myselect\" name=\"ConnId\" id=\"ConnId\">\r\n                    ");
            EndContext();
            BeginContext(1050, 35, false);
#line 18 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
               // dbconnOptions fills ConnId with no blank option before it. If no option is marked
               // selected, the browser shows the first one, and that is the value posted.
               Write(Html.Raw(ViewData["dbconnOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(1085, 171, true);
            WriteLiteral("\r\n                </select>\r\n                &nbsp;&nbsp;按钮显示位置：<select class=\"myselect\" name=\"ButtonLocation\" id=\"ButtonLocation\">\r\n                    <option value=\"0\" ");
            EndContext();
            BeginContext(1258, 56, false);
#line 21 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// An option gets selected='selected' only when the model value equals that option's value.
// ButtonLocation 1 marks the second option. A value other than 0 or 1 marks neither option, so the
// browser shows the first one, which is 0.
Write(Model.ButtonLocation == 0 ? "selected ='selected' " : "");

#line default
#line hidden
            EndContext();
            BeginContext(1315, 52, true);
            WriteLiteral(">新行</option>\r\n                    <option value=\"1\" ");
            EndContext();
            BeginContext(1369, 56, false);
#line 22 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
Write(Model.ButtonLocation == 1 ? "selected ='selected' " : "");

#line default
#line hidden
            EndContext();
            BeginContext(1426, 156, true);
            WriteLiteral(">查询后面</option>\r\n                </select>\r\n                &nbsp;&nbsp;是否分页：<select class=\"myselect\" name=\"IsPager\">\r\n                    <option value=\"1\" ");
            EndContext();
            BeginContext(1584, 49, false);
#line 24 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// IsPager lists 1 before 0. If the value is neither, the first option, 1, appears chosen and is
// posted.
Write(Model.IsPager == 1 ? "selected ='selected' " : "");

#line default
#line hidden
            EndContext();
            BeginContext(1634, 51, true);
            WriteLiteral(">是</option>\r\n                    <option value=\"0\" ");
            EndContext();
            BeginContext(1687, 49, false);
#line 25 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
Write(Model.IsPager == 0 ? "selected ='selected' " : "");

#line default
#line hidden
            EndContext();
            BeginContext(1737, 157, true);
            WriteLiteral(">否</option>\r\n                </select>\r\n                &nbsp;&nbsp;选择列：<select class=\"myselect\" name=\"SelectColumn\">\r\n                    <option value=\"0\" ");
            EndContext();
            BeginContext(1896, 54, false);
#line 27 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// SelectColumn follows the same pattern with three values, 0, 1 and 2. For example, SelectColumn 2
// marks only the third option.
Write(Model.SelectColumn == 0 ? "selected ='selected' " : "");

#line default
#line hidden
            EndContext();
            BeginContext(1951, 51, true);
            WriteLiteral(">无</option>\r\n                    <option value=\"1\" ");
            EndContext();
            BeginContext(2004, 54, false);
#line 28 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
Write(Model.SelectColumn == 1 ? "selected ='selected' " : "");

#line default
#line hidden
            EndContext();
            BeginContext(2059, 52, true);
            WriteLiteral(">单选</option>\r\n                    <option value=\"2\" ");
            EndContext();
            BeginContext(2113, 54, false);
#line 29 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
Write(Model.SelectColumn == 2 ? "selected ='selected' " : "");

#line default
#line hidden
            EndContext();
            BeginContext(2168, 155, true);
            WriteLiteral(">多选</option>\r\n                </select>\r\n                &nbsp;&nbsp;序号列：<select class=\"myselect\" name=\"RowNumber\">\r\n                    <option value=\"0\" ");
            EndContext();
            BeginContext(2325, 51, false);
#line 31 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// RowNumber uses the same match for 0 and 1. Any other value shows the first option, 0.
Write(Model.RowNumber == 0 ? "selected ='selected' " : "");

#line default
#line hidden
            EndContext();
            BeginContext(2377, 53, true);
            WriteLiteral(">不显示</option>\r\n                    <option value=\"1\" ");
            EndContext();
            BeginContext(2432, 51, false);
#line 32 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
Write(Model.RowNumber == 1 ? "selected ='selected' " : "");

#line default
#line hidden
            EndContext();
            BeginContext(2484, 341, true);
            WriteLiteral(@">显示</option>
                </select>
            </td>
        </tr>
        <tr>
            <th>表单：</th>
            <td>
                <select class=""myselect"" style=""width:130px; max-height:200px;"" onchange=""form_types_change(this.value);"" id=""form_types"">
                    <option value=""""></option>
                    ");
            EndContext();
            BeginContext(2826, 37, false);
#line 38 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
               // formTypeOptions goes into form_types, which has no name attribute. Its only
               // effect is through onchange, which reloads the FormId list for the chosen type.
               Write(Html.Raw(ViewData["formTypeOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(2863, 282, true);
            // The FormId select starts empty. Its options come only from form_types_change, both
            // on page load and whenever the form type changes.
            WriteLiteral(@"
                </select>
                <select class=""myselect"" id=""FormId"" name=""FormId""></select>
                &nbsp;&nbsp;编辑方式：<select id=""EditModel"" onchange=""form_editmodel_change(this.value)"" class=""myselect"" name=""EditModel"">
                    <option value=""0"" ");
            EndContext();
            BeginContext(3147, 51, false);
#line 41 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// The EditModel selection also decides, on page load, whether form_editmodel_span is visible. The
// ready handler passes the selected EditModel value to form_editmodel_change.
Write(Model.EditModel == 0 ? "selected ='selected' " : "");

#line default
#line hidden
            EndContext();
            BeginContext(3199, 54, true);
            WriteLiteral(">当前窗口</option>\r\n                    <option value=\"1\" ");
            EndContext();
            BeginContext(3255, 51, false);
#line 42 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
Write(Model.EditModel == 1 ? "selected ='selected' " : "");

#line default
#line hidden
            EndContext();
            BeginContext(3307, 53, true);
            WriteLiteral(">弹出层</option>\r\n                    <option value=\"2\" ");
            EndContext();
            BeginContext(3362, 51, false);
#line 43 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
Write(Model.EditModel == 2 ? "selected ='selected' " : "");

#line default
#line hidden
            EndContext();
            BeginContext(3414, 186, true);
            WriteLiteral(@">弹出窗口</option>
                </select>
                <span id=""form_editmodel_span"">
                    &nbsp;&nbsp;弹出宽度：<input type=""text"" class=""mytext"" id=""Width"" name=""Width""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 3600, "\"", 3620, 1);
#line 46 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// Width and Height sit inside form_editmodel_span. The script shows the span for EditModel 1 or 2
// and hides it for 0. Hiding the span does not remove the inputs, so they stay in the form either
// way.
WriteAttributeValue("", 3608, Model.Width, 3608, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(3621, 91, true);
            WriteLiteral(" style=\"width:60px\" />\r\n                    高度：<input type=\"text\" id=\"Height\" name=\"Height\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 3712, "\"", 3733, 1);
#line 47 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
WriteAttributeValue("", 3720, Model.Height, 3720, 13, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(3734, 326, true);
            WriteLiteral(@" class=""mytext"" style=""width:60px"" />
                </span>
            </td>
        </tr>
        <tr>
            <th style=""width: 80px;"">查询SQL：</th>
            <td><textarea style=""width:99%; height:200px; font-family:Verdana; font-size:14px;"" id=""SqlString"" name=""SqlString"" validate=""empty"" class=""mytextarea"">");
            EndContext();
            BeginContext(4061, 15, false);
#line 53 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                                                                                                                                                // SqlString is written between the textarea tags
                                                                                                                                                                                // with Write, which HTML-encodes it. A < or & in the
                                                                                                                                                                                // SQL therefore shows in the box as typed, instead
                                                                                                                                                                                // of being read as markup.
                                                                                                                                                                                Write(Model.SqlString);

#line default
#line hidden
            EndContext();
            BeginContext(4076, 249, true);
            WriteLiteral(@"</textarea></td>
        </tr>
        <tr>
            <th style=""width: 80px;"">表头合并：</th>
            <td><textarea style=""width:99%; height:100px; font-family:Verdana; font-size:14px;"" id=""GroupHeaders"" name=""GroupHeaders"" class=""mytextarea"">");
            EndContext();
            BeginContext(4326, 18, false);
#line 57 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                                                                                                                               // GroupHeaders is encoded into its textarea the same
                                                                                                                                                               // way. It has no validate attribute, so it may be
                                                                                                                                                               // left empty.
                                                                                                                                                               Write(Model.GroupHeaders);

#line default
#line hidden
            EndContext();
            BeginContext(4344, 249, true);
            WriteLiteral(@"</textarea></td>
        </tr>
        <tr>
            <th style=""width: 80px;"">页面脚本：</th>
            <td><textarea style=""width:99%; height:100px; font-family:Verdana; font-size:14px;"" id=""ClientScript"" name=""ClientScript"" class=""mytextarea"">");
            EndContext();
            BeginContext(4594, 18, false);
#line 61 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                                                                                                                               // ClientScript is also HTML-encoded inside a
                                                                                                                                                               // textarea. Script text stored here is shown as text
                                                                                                                                                               // in the box and is not run on this page.
                                                                                                                                                               Write(Model.ClientScript);

#line default
#line hidden
            EndContext();
            BeginContext(4612, 264, true);
            WriteLiteral(@"</textarea></td>
        </tr>
        <tr style=""display: none"">
            <th style=""width: 80px;"">列表表头：</th>
            <td><textarea style=""width:99%; height:80px; font-family:Verdana; font-size:14px;"" id=""TableHead"" name=""TableHead"" class=""mytextarea"">");
            EndContext();
            BeginContext(4877, 15, false);
#line 65 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                                                                                                                            // The TableHead row is hidden with display:none, but
                                                                                                                                                            // its textarea stays in the form with the model
                                                                                                                                                            // value, so the value is sent back on save.
                                                                                                                                                            Write(Model.TableHead);

#line default
#line hidden
            EndContext();
            BeginContext(4892, 219, true);
            WriteLiteral(@"</textarea></td>
        </tr>
        <tr>
            <th style=""width: 80px;"">导出：</th>
            <td>
                <span style=""display: none"">模板：<input type=""text"" id=""ExportTemplate"" name=""ExportTemplate""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 5111, "\"", 5140, 1);
#line 68 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// ExportTemplate sits in a hidden span. Its input is still in the form, so its model value is
// posted unchanged.
WriteAttributeValue("", 5119, Model.ExportTemplate, 5119, 21, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(5141, 91, true);
            WriteLiteral(" class=\"myfile\" /></span>\r\n                &nbsp;&nbsp;表头：<input type=\"text\" class=\"mytext\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 5232, "\"", 5263, 1);
#line 69 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
WriteAttributeValue("", 5240, Model.ExportHeaderText, 5240, 23, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(5264, 136, true);
            WriteLiteral(" id=\"ExportHeaderText\" name=\"ExportHeaderText\" style=\"width:400px\" />\r\n                &nbsp;&nbsp;文件名：<input type=\"text\" class=\"mytext\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 5400, "\"", 5429, 1);
#line 70 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
WriteAttributeValue("", 5408, Model.ExportFileName, 5408, 21, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(5430, 168, true);
            WriteLiteral(@" id=""ExportFileName"" name=""ExportFileName"" style=""width:200px"" />
            </td>
        </tr>
    </table>
    <input type=""hidden"" name=""InDataNumberFiledName""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 5598, "\"", 5634, 1);
#line 73 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
// InDataNumberFiledName is sent back only through this hidden input; the page has no visible
// control for it.
WriteAttributeValue("", 5606, Model.InDataNumberFiledName, 5606, 28, false);

#line default
#line hidden
            EndWriteAttribute();
            // The ready handler calls form_types_change first and form_editmodel_change second.
            // form_types_change posts with async: false, so the FormId options are in place before
            // the second call runs. Its URL is ../Applibrary/GetOptionsByAppType followed directly
            // by the queryString text, so that text must start with its own '?' if it holds
            // parameters.
            BeginContext(5635, 474, true);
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
            EndContext();
            BeginContext(6111, 33, false);
#line 85 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                              // This lands inside a double-quoted JavaScript
                                                              // string, so it is JavaScript-encoded. Html.Raw
                                                              // avoids a second HTML encoding that would turn &
                                                              // into &amp;. A missing queryString writes nothing.
                                                              Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["queryString"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(6145, 34, true);
            // The request sends the selected form type as type and the model's FormId as value.
            // The response text is appended after a blank option to become the FormId list.
            WriteLiteral("\", data: { type: value, \"value\": \"");
            EndContext();
            BeginContext(6180, 12, false);
#line 85 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                                                               Write(Model.FormId);

#line default
#line hidden
            EndContext();
            // form_editmodel_change compares with the strings "1" and "2", because select values
            // arrive as text. loadTables marks as selected the table whose name equals tableName,
            // ignoring case, and calls getFields only when tableName is non-empty. getFields marks
            // fields against filedName in the same way.
            BeginContext(6192, 2175, true);
            WriteLiteral(@""" }, async: false, type: ""post"", success: function (txt) {
                $(""#FormId"").html('<option value=""""></option>' + txt);
            }
        });
    }
    function form_editmodel_change(value) {
        if (""1"" === value || ""2"" === value) {
            $(""#form_editmodel_span"").show();
        }
        else {
            $(""#form_editmodel_span"").hide();
        }
    }
    function loadTables(connid, tableName, filedName) {
        var tables = ""<option></option>"";
        $.ajax({
            url: ""../Dbconnection/GetTableOptions?connid="" + connid,
            dataType: ""json"",
            async: false,
            cache: false,
            success: function (json) {
                for (var i = 0; i < json.length; i++) {
                    tables += '<option value=""' + json[i].name + '""' + (json[i].name.toLowerCase() == tableName.toLowerCase() ? ' selected=""selected""' : '') + '>' + json[i].name + '</option>';
                }
                $(""#DBTable"").html(tables);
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
            // This literal continues the previous one with nothing written between them, so the
            // two pieces read as one RoadUI.Core.serializeForm call. save does nothing unless
            // validateForm returns true. It disables the button before posting, so a second click
            // cannot send the form again while the request is running.
            WriteLiteral(@"dUI.Core.serializeForm($(f));
            $(but).prop(""disabled"", true);
            $.ajax({
                url: ""SaveAttr");
            EndContext();
            BeginContext(8369, 33, false);
#line 133 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                        // The save URL is SaveAttr followed by the same JavaScript-encoded
                        // queryString, so both AJAX URLs carry identical parameters.
                        Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["queryString"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(8403, 195, true);
            // On success, save shows the server's reply text, enables the button again and sets
            // parent.location. This moves the enclosing window, not this page, to the Edit page.
            WriteLiteral("\", data: o, type: \"post\", success: function (text) {\r\n                    alert(text);\r\n                    $(but).prop(\"disabled\", false);\r\n                    parent.location = \"Edit?programid=");
            EndContext();
            BeginContext(8600, 8, false);
#line 136 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                                            // Model.Id becomes the programid value of the Edit
                                                                            // URL.
                                                                            Write(Model.Id);

#line default
#line hidden
            EndContext();
            BeginContext(8609, 1, true);
            // Writes the & between programid and the query text. With an empty query the URL ends
            // in &; for example, Id 42 gives Edit?programid=42&.
            WriteLiteral("&");
            EndContext();
            BeginContext(8612, 27, false);
#line 136 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Attr.cshtml"
                                                                                 // The query text follows that &, so it has to be
                                                                                 // name=value pairs without a leading '?' for the URL
                                                                                 // to read correctly.
                                                                                 Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(8640, 69, true);
            // Closes the script block; this is the last output of the page.
            WriteLiteral("\";\r\n                }\r\n            });\r\n        }\r\n    }\r\n</script>\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties with RazorInject are set by the page activator from dependency injection
        /// before ExecuteAsync runs. Only Html is used in this page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed for Program, so its helpers work against this page's model type.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<LorbeRia.Model.Program> Html { get; private set; }
    }
}
#pragma warning restore 1591
