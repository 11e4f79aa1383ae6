/*
 * Renders the edit form for one ProgramQuery and the browser script that drives it. ExecuteAsync
 * writes the markup top to bottom. Model values go into inputs and textareas. Option lists are
 * taken as ready-made HTML from ViewData. On load, the script shows only the data-source block
 * that matches the chosen input type, and it restores the organisation settings from
 * Model.OrgAttribute when that type is "6". Saving posts the form by AJAX to SaveSet_Query with
 * ViewData["queryString"] appended, then returns to Set_Query. JsString escapes every server value
 * that lands inside a JavaScript string literal.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.Localization;
using LorbeRia.Model;
using System;
using System.Text.Encodings.Web;
using System.Threading.Tasks;

namespace AspNetCore
{
    #line hidden
    /// <summary>
    /// Razor page whose Model is a ProgramQuery, so each Model.* read below is typed. The checksum
    /// attribute ties the page to Set_Query_Edit.cshtml by SHA1.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"e7eee37280ccf1a293c3c9aab78729803a6ff492", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_Query_Edit : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.ProgramQuery>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page with no awaits, which is why warning 1998 (async without await) is
        /// disabled around it. Each write continues the text of the one before. A literal often
        /// ends inside an open tag (e.g. `name="Id"`), and the following attribute write and
        /// literal close it. Moving any write breaks the HTML.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // BeginContext/EndContext bracket each chunk with its position and length in the
            // template and whether it is literal text, for instrumentation. They write nothing
            // themselves.
            BeginContext(36, 37, true);
            WriteLiteral(@"<form id=""form1"" method=""post"">
    ");
            EndContext();
            BeginContext(74, 23, false);
#line 2 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
// Emits a hidden input holding the antiforgery request token, placing it among the fields of
// form1.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(97, 36, true);
            WriteLiteral(@"
    <input type=""hidden"" name=""Id""");
            EndContext();
            // With a single attribute value, Razor leaves out the whole value attribute when that
            // value is null (or false). Otherwise it HTML-encodes the value, because the last
            // argument false marks it as not literal.
            BeginWriteAttribute("value", " value=\"", 133, "\"", 150, 1);
#line 3 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
WriteAttributeValue("", 141, Model.Id, 141, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(151, 46, true);
            WriteLiteral(@" />
    <input type=""hidden"" name=""ProgramId""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 197, "\"", 221, 1);
#line 4 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
// Hidden like Id, so the ProgramId travels with the post without being shown or edited.
WriteAttributeValue("", 205, Model.ProgramId, 205, 16, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(222, 393, true);
            WriteLiteral(@" />
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""99%"" class=""formtable"" style=""margin-top:10px;"">
        <tr>
            <th style=""width: 80px;"">字段：</th>
            <td>
                <select class=""myselect2"" name=""Field"" style=""width: 350px;"" validate=""empty"" dropdownheight=""600px"" id=""Field"">
                    <option value=""""></option>
                    ");
            EndContext();
            BeginContext(616, 34, false);
#line 9 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
               // Html.Raw writes fieldOptions unencoded, so the controller must supply complete
               // option elements. Nothing here selects an option from Model.Field, so the stored
               // field has to be marked selected inside that markup; otherwise the blank option
               // shows.
               Write(Html.Raw(ViewData["fieldOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(650, 234, true);
            WriteLiteral(@"
                </select>
            </td>
        </tr>
        <tr>
            <th style=""width: 80px;"">显示标题：</th>
            <td><textarea class=""mytextarea"" style=""width:80%;height:60px;"" name=""ShowTitle"" id=""ShowTitle"">");
            EndContext();
            BeginContext(885, 15, false);
#line 14 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
                                                                                                           // Written as the textarea's content and
                                                                                                           // HTML-encoded. A title containing `<b>` appears as
                                                                                                           // typed text instead of forming a tag.
                                                                                                           Write(Model.ShowTitle);

#line default
#line hidden
            EndContext();
            BeginContext(900, 220, true);
            WriteLiteral(@"</textarea></td>
        </tr>
        <tr>
            <th style=""width: 80px;"">控件名称：</th>
            <td>
                <input type=""text"" class=""mytext"" style=""width:500px;"" id=""ControlName"" name=""ControlName""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 1120, "\"", 1146, 1);
#line 18 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
// A null ControlName drops the value attribute, leaving the box empty.
WriteAttributeValue("", 1128, Model.ControlName, 1128, 18, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1147, 241, true);
            WriteLiteral(@" />
                *不填则随机生成
            </td>
        </tr>
        <tr>
            <th style=""width: 80px;"">匹配类型：</th>
            <td>
                <select class=""myselect"" id=""Operators"" name=""Operators"">
                    ");
            EndContext();
            BeginContext(1389, 37, false);
#line 25 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
               // Raw option markup for the operator select. As with the field list, any
               // preselection has to come from that markup.
               Write(Html.Raw(ViewData["operatorOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(1426, 279, true);
            WriteLiteral(@"
                </select>
            </td>
        </tr>
        <tr>
            <th style=""width: 80px;"">输入类型：</th>
            <td>
                <select class=""myselect"" id=""InputType"" name=""InputType"" onchange=""inptyTypeChange(this.value);"">
                    ");
            EndContext();
            BeginContext(1706, 40, false);
#line 31 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
               // The option values here must match the cases "5", "6" and "7" in inptyTypeChange
               // to reveal a data-source row. Any other value leaves all three rows hidden.
               Write(Html.Raw(ViewData["controlTypeOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(1746, 557, true);
            WriteLiteral(@"
                </select>
            </td>
        </tr>
        <tr id=""ds_select"" style=""display:none;"">
            <th>数据来源：</th>
            <td>
                <table cellpadding=""0"" cellspacing=""0"" border=""0"" width=""100%"">
                    <tr>
                        <td style=""text-align:left; height:40px;"">
                            <select id=""DataSource"" name=""DataSource"" class=""myselect"" onchange=""dataSourceChange(this.value);"">
                                <option value=""""></option>
                                ");
            EndContext();
            BeginContext(2304, 39, false);
#line 40 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
                           // The values of these options drive dataSourceChange: "0" shows the
                           // text box, "2" shows the text box plus the connection select, and "1"
                           // shows the dictionary picker.
                           Write(Html.Raw(ViewData["dataSourceOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(2343, 275, true);
            WriteLiteral(@"
                            </select>
                            <span id=""DataSource_String_SQL_Link"" style=""display:none; margin-left: 10px; vertical-align:middle;"">
                                数据连接：<select class=""myselect"" name=""ConnId""><option value=""""></option>");
            EndContext();
            BeginContext(2619, 35, false);
#line 43 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
                                                                                             // Connection options for ConnId. They sit in a span
                                                                                             // that dataSourceChange shows only for data source
                                                                                             // "2".
                                                                                             Write(Html.Raw(ViewData["dbconnOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(2654, 377, true);
            WriteLiteral(@"</select>
                            </span>
                        </td>
                    </tr>
                    <tr>
                        <td style=""text-align:left;"">
                            <span id=""DataSource_String_Span"" style=""display:none;""><textarea class=""mytextarea"" id=""DataSourceString"" name=""DataSourceString"" style=""width:99%;height:80px;"">");
            EndContext();
            BeginContext(3032, 22, false);
#line 48 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
                                                                                                                                                                                           // Stored source text goes inside the textarea,
                                                                                                                                                                                           // HTML-encoded.
                                                                                                                                                                                           Write(Model.DataSourceString);

#line default
#line hidden
            EndContext();
            BeginContext(3054, 191, true);
            WriteLiteral("</textarea></span>\r\n                            <span id=\"DataSource_Dict_Span\" style=\"display:none;\"><input type=\"text\" class=\"mydict\" id=\"DataSourceString_dict\" name=\"DataSourceString_dict\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 3245, "\"", 3294, 1);
#line 49 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
// Fills the dictionary picker only when the stored source is the dictionary. DataSource 1 with
// DictValue "abc" gives value="abc". DataSource 0 gives value="", an empty string rather than
// null, so the attribute is still written. The result of the conditional expression is what gets
// encoded.
WriteAttributeValue("", 3253, 1 == Model.DataSource ? Model.DictValue : "", 3253, 41, false);

#line default
#line hidden
            EndWriteAttribute();
            // The organisation block takes no model values here. Its range and checkboxes are
            // filled by the load script when InputType is "6".
            BeginContext(3295, 2711, true);
            WriteLiteral(@" style=""width:280px;"" /></span>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
        <tr id=""ds_organize"" style=""display:none;"">
            <th>数据来源：</th>
            <td>
                <table cellpadding=""0"" cellspacing=""0"" border=""0"" width=""100%"">
                    <tr>
                        <td style=""text-align:left;"">
                            选择范围：<input type=""text"" class=""mymember"" id=""DataSource_Organize_Range"" name=""DataSource_Organize_Range"" style=""width:180px;"" />
                            选择类型：<input type=""checkbox"" value=""1"" name=""DataSource_Organize_Type_Unit"" id=""DataSource_Organize_Type_Unit"" style=""vertical-align:middle;"" /><label style=""vertical-align:middle;"" for=""DataSource_Organize_Type_Unit"">单位</label>
                            <input type=""checkbox"" value=""1"" name=""DataSource_Organize_Type_Dept"" id=""DataSource_Organize_Type_Dept"" style=""vertical-align:middle;"" /><label style=""vertical-align:mi");
            // Same literal continued; the split falls inside a style attribute, which is harmless
            // because the writes are joined in order.
            WriteLiteral(@"ddle;"" for=""DataSource_Organize_Type_Dept"">部门</label>
                            <input type=""checkbox"" value=""1"" name=""DataSource_Organize_Type_Station"" id=""DataSource_Organize_Type_Station"" style=""vertical-align:middle;"" /><label style=""vertical-align:middle;"" for=""DataSource_Organize_Type_Station"">岗位</label>
                            <input type=""checkbox"" value=""1"" name=""DataSource_Organize_Type_Role"" id=""DataSource_Organize_Type_Role"" style=""vertical-align:middle;"" /><label style=""vertical-align:middle;"" for=""DataSource_Organize_Type_Role"">角色</label>
                            <input type=""checkbox"" value=""1"" name=""DataSource_Organize_Type_User"" id=""DataSource_Organize_Type_User"" style=""vertical-align:middle;"" /><label style=""vertical-align:middle;"" for=""DataSource_Organize_Type_User"">人员</label>
                            <input type=""checkbox"" value=""1"" name=""DataSource_Organize_Type_More"" id=""DataSource_Organize_Type_More"" style=""vertical-align:middle;"" /><label style=""vertical-align:middle;"" ");
            WriteLiteral(@"for=""DataSource_Organize_Type_More"">多选</label>
                            <input type=""checkbox"" value=""1"" name=""IsQueryUsers"" id=""IsQueryUsers"" style=""vertical-align:middle;"" /><label style=""vertical-align:middle;"" for=""IsQueryUsers"">查询时转换为人员ID</label>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
        <tr id=""ds_dict"" style=""display:none;"">
            <th>数据来源：</th>
            <td>
                <table cellpadding=""0"" cellspacing=""0"" border=""0"" width=""100%"">
                    <tr>
                        <td style=""text-align:left;""><input type=""text"" class=""mydict""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 6006, "\"", 6030, 1);
#line 76 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
// The DictValue input for input type "7" always gets Model.DictValue. It is separate from
// DataSourceString_dict above, which is filled only for DataSource 1.
WriteAttributeValue("", 6014, Model.DictValue, 6014, 16, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(6031, 313, true);
            WriteLiteral(@" id=""DictValue"" name=""DictValue"" style=""width:280px;"" /></td>
                    </tr>
                </table>
            </td>
        </tr>
        <tr>
            <th style=""width: 80px;"">显示样式：</th>
            <td><input type=""text"" class=""mytext"" id=""ShowStyle"" name=""ShowStyle"" style=""width:80%;""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 6344, "\"", 6368, 1);
#line 88 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
// Display style, written the same way; a null value leaves the box empty.
WriteAttributeValue("", 6352, Model.ShowStyle, 6352, 16, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(6369, 159, true);
            WriteLiteral(@" /></td>
        </tr>
        <tr>
            <th style=""width: 80px;"">显示顺序：</th>
            <td><input type=""text"" class=""mytext"" id=""Sort"" name=""Sort""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 6528, "\"", 6547, 1);
#line 92 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
// Sort is written through its ToString, HTML-encoded.
WriteAttributeValue("", 6536, Model.Sort, 6536, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(6548, 199, true);
            WriteLiteral(@" /></td>
        </tr>
    </table>
    <div class=""buttondiv"">
        <input type=""button"" value="" 保 存 "" class=""mybutton"" onclick=""save(this);"" />
        <input type=""button"" class=""mybutton""");
            EndContext();
            BeginWriteAttribute("onclick", " onclick=\"", 6747, "\"", 6823, 5);
            WriteAttributeValue("", 6757, "window.location", 6757, 15, true);
            WriteAttributeValue(" ", 6772, "=", 6773, 2, true);
            WriteAttributeValue(" ", 6774, "\'Set_Query", 6775, 11, true);
#line 95 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
WriteAttributeValue("", 6785, JsString(ViewData["queryString"]), 6785, 36, false);

#line default
#line hidden
            WriteAttributeValue("", 6821, "\';", 6821, 2, true);
            EndWriteAttribute();
            BeginContext(6824, 215, true);
            // On load, inptyTypeChange runs first and hides every block before showing one.
            // dataSourceChange then sets the spans from the stored source value. Together they
            // make the form match the saved values before any user change.
            WriteLiteral(" value=\" 返 回 \" />\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    $(function () {\r\n        inptyTypeChange($(\"#InputType\").val());\r\n        dataSourceChange($(\"#DataSource\").val());\r\n        if (\"6\" === \"");
            EndContext();
            BeginContext(7040, 15, false);
#line 102 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
                // Model.InputType is written HTML-encoded into the compared literal. InputType 6
                // gives `if ("6" === "6")`, which restores the organisation fields; any other
                // value skips them.
                Write(Model.InputType);

#line default
#line hidden
            EndContext();
            BeginContext(7055, 55, true);
            WriteLiteral(@""") {
            try {
                var orgJSON = JSON.parse(""");
            EndContext();
            BeginContext(7111, 83, false);
#line 104 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
                         Write(Html.Raw(JsString(string.IsNullOrWhiteSpace(Model.OrgAttribute) ? "{}" : Model.OrgAttribute)));

#line default
#line hidden
            EndContext();
            BeginContext(7194, 763, true);
            WriteLiteral(@""");
                $(""#DataSource_Organize_Range"").val(orgJSON.range);
                new RoadUI.Member().setValue($(""#DataSource_Organize_Range""));
                $(""#DataSource_Organize_Type_Unit"").prop(""checked"", ""1"" == orgJSON.unit);
                $(""#DataSource_Organize_Type_Dept"").prop(""checked"", ""1"" == orgJSON.dept);
                $(""#DataSource_Organize_Type_Station"").prop(""checked"", ""1"" == orgJSON.station);
                $(""#DataSource_Organize_Type_Role"").prop(""checked"", ""1"" == orgJSON.role);
                $(""#DataSource_Organize_Type_User"").prop(""checked"", ""1"" == orgJSON.user);
                $(""#DataSource_Organize_Type_More"").prop(""checked"", ""1"" == orgJSON.more);
                $(""#IsQueryUsers"").prop(""checked"", ""1"" == """);
            EndContext();
            BeginContext(7981, 18, false);
#line 113 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
                                                                                 // IsQueryUsers is written into `"1" == "..."`, so a
                                                                                 // stored 1 checks the box and anything else leaves
                                                                                 // it clear. If JSON.parse throws on malformed
                                                                                 // OrgAttribute, the empty catch leaves all
                                                                                 // organisation fields as rendered.
                                                                                 Write(Model.IsQueryUsers);

#line default
#line hidden
            EndContext();
            BeginContext(7999, 1402, true);
            // inptyTypeChange hides the select, organisation and dictionary rows before showing
            // one, so switching from "5" to "7" never leaves two visible. dataSourceChange always
            // hides the connection span first. For a value other than "0", "1" or "2", including
            // the blank option, it leaves the string and dictionary spans in whatever state they
            // were.
            WriteLiteral(@""");
            } catch (e) { }
        }
    });

    function inptyTypeChange(v) {
        $(""#ds_select"").hide();
        $(""#ds_organize"").hide();
        $(""#ds_dict"").hide();
        switch (v) {
            case ""5"":
                $(""#ds_select"").show();
                dataSourceChange($("":checked[name='DataSource']"").val());
                break;
            case ""6"":
                $(""#ds_organize"").show();
                break;
            case ""7"":
                $(""#ds_dict"").show();
                break;
        }
    }
    function dataSourceChange(v) {
        $(""#DataSource_String_SQL_Link"").hide();
        if (""0"" === v) {
            $(""#DataSource_String_Span"").show();
            $(""#DataSource_Dict_Span"").hide();
        }
        else if (""2"" === v) {
            $(""#DataSource_String_Span"").show();
            $(""#DataSource_Dict_Span"").hide();
            $(""#DataSource_String_SQL_Link"").show();
        }
        else if (""1"" === v) {
         ");
            // Continues the same script literal.
            WriteLiteral(@"   $(""#DataSource_String_Span"").hide();
            $(""#DataSource_Dict_Span"").show();
        }
    }
    function save(but) {
        var f = document.forms[0];
        if (new RoadUI.Validate().validateForm(f)) {
            var o = RoadUI.Core.serializeForm($(f));
            $(but).prop(""disabled"", true);
            $.ajax({
                url: ""SaveSet_Query");
            EndContext();
            BeginContext(9403, 33, false);
#line 174 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
                              Write(Html.Raw(JsString(ViewData["queryString"])));

#line default
#line hidden
            EndContext();
            BeginContext(9437, 245, true);
            // The button is re-enabled before the check. A reply without 成功 therefore leaves the
            // user on the form and able to save again. Only a reply containing it navigates away.
            WriteLiteral(@""", data: o, type: ""post"", success: function (text) {
                    alert(text);
                    $(but).prop(""disabled"", false);
                    if (text.indexOf('成功') >= 0) {
                        window.location = ""Set_Query");
            EndContext();
            BeginContext(9684, 33, false);
#line 178 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml"
                                        // Returns to the list with the same escaped query string
                                        // used for the save.
                                        Write(Html.Raw(JsString(ViewData["queryString"])));

#line default
#line hidden
            EndContext();
            BeginContext(9718, 90, true);
            WriteLiteral(@""";
                    }
                }
            });
        }
    }
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are set by the view activator before ExecuteAsync runs. Of
        /// these, only Html (typed to ProgramQuery) is read in this page.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<LorbeRia.Model.ProgramQuery> Html { get; private set; }

        private static string JsString(object value)
        {
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
    }
}
#pragma warning restore 1591
