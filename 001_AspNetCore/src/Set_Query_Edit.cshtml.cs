/*
 * Renders the HTML form for editing one ProgramQuery entry, writing model values into inputs and
 * splicing option markup from five ViewData entries into its select lists. An inline script then
 * runs the form in the browser. inptyTypeChange shows one of three data-source rows according to
 * InputType, and dataSourceChange switches the inputs inside the first of those rows. The
 * page-load handler restores the organization or dictionary-field settings stored in OrgAttribute.
 * Saving validates and serializes the form, posts it to SaveSet_Query plus
 * ViewData["queryString"], and returns to Set_Query when the reply text contains 成功.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewComponents;
    using Microsoft.Extensions.Localization;
    using LorbeRia;

    #line default
    #line hidden
    using Microsoft.AspNetCore.Mvc.Razor;
    using LorbeRia.Model;
    using LorbeRia.Utility;
    #line default

    /// <summary>
    /// Links this class to the template at the given path, together with a SHA1 hash of that
    /// template's text, so the hosting layer can tell which template the class renders.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"10c1dedd43305914371da53200e4335d457ea947", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query_Edit.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_Query_Edit : RazorPage<ProgramQuery>
    {
        #pragma warning restore 1998
        /// <summary>
        /// Writes the page top to bottom into the response without awaiting anything; values are
        /// read from Model and ViewData as they are reached, so a null Model throws at the first
        /// Model.Id access.
        /// </summary>
        public override async Task ExecuteAsync()
        {

            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    <input type=\"hidden\" name=\"Id\"");

            // The numeric arguments are positions and lengths in the template text, used by the
            // Razor attribute API and never written out. Because there is a single value, Razor
            // omits the whole value attribute when that value is null instead of writing value="".
            BeginWriteAttribute("value", " value=\"", 103, "\"", 120, 1);
            WriteAttributeValue("", 111, Model.Id, 111, 9, false);
            EndWriteAttribute();
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"ProgramId\"");

            BeginWriteAttribute("value", " value=\"", 167, "\"", 191, 1);
            WriteAttributeValue("", 175, Model.ProgramId, 175, 16, false);
            EndWriteAttribute();
            WriteLiteral(" />\r\n    <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"99%\" class=\"formtable\" style=\"margin-top:10px;\">\r\n        <tr>\r\n            <th style=\"width: 80px;\">字段：</th>\r\n            <td>\r\n                <select class=\"myselect2\" name=\"Field\" style=\"width: 350px;\" validate=\"empty\" dropdownheight=\"600px\" id=\"Field\">\r\n                    <option");

            // An attribute with zero values renders as an empty value="", giving the list a blank
            // first option so no field is preselected unless the injected options mark one.
            BeginWriteAttribute("value", " value=\"", 544, "\"", 552, 0);
            EndWriteAttribute();
            WriteLiteral("></option>\r\n                    ");
            // Html.Raw writes the string unencoded, so fieldOptions must already be <option>
            // markup; a missing entry writes nothing and leaves only the blank option.
            Write(Html.Raw(ViewData["fieldOptions"]));
            WriteLiteral("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width: 80px;\">显示标题：</th>\r\n            <td><textarea class=\"mytextarea\" style=\"width:80%;height:60px;\" name=\"ShowTitle\" id=\"ShowTitle\">");
            // Write HTML-encodes the title, so text containing < or & shows literally inside the
            // textarea instead of ending it.
            Write(Model.ShowTitle);
            WriteLiteral("</textarea></td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width: 80px;\">控件名称：</th>\r\n            <td>\r\n                <input type=\"text\" class=\"mytext\" style=\"width:500px;\" id=\"ControlName\" name=\"ControlName\"");

            BeginWriteAttribute("value", " value=\"", 1090, "\"", 1116, 1);
            WriteAttributeValue("", 1098, Model.ControlName, 1098, 18, false);
            EndWriteAttribute();
            WriteLiteral(" />\r\n                *不填则随机生成\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width: 80px;\">匹配类型：</th>\r\n            <td>\r\n                <select class=\"myselect\" id=\"Operators\" name=\"Operators\">\r\n                    ");
            Write(Html.Raw(ViewData["operatorOptions"]));
            WriteLiteral("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width: 80px;\">输入类型：</th>\r\n            <td>\r\n                <select class=\"myselect\" id=\"InputType\" name=\"InputType\" onchange=\"inptyTypeChange(this.value);\">\r\n                    ");
            // The chosen InputType decides which data-source row the script reveals: 5 shows the
            // list-source row, 6 the organization row and 7 the dictionary row, while any other
            // value hides all three.
            Write(Html.Raw(ViewData["controlTypeOptions"]));
            WriteLiteral("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr id=\"ds_select\" style=\"display:none;\">\r\n            <th>数据来源：</th>\r\n            <td>\r\n                <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" width=\"100%\">\r\n                    <tr>\r\n                        <td style=\"text-align:left; height:40px;\">\r\n                            <select id=\"DataSource\" name=\"DataSource\" class=\"myselect\" onchange=\"dataSourceChange(this.value);\">\r\n                                <option");

            BeginWriteAttribute("value", " value=\"", 2220, "\"", 2228, 0);
            EndWriteAttribute();
            WriteLiteral("></option>\r\n                                ");
            // These options feed dataSourceChange: 0 shows the text box, 2 shows the text box plus
            // the connection list, and 1 shows the dictionary picker.
            Write(Html.Raw(ViewData["dataSourceOptions"]));
            WriteLiteral("\r\n                            </select>\r\n                            <span id=\"DataSource_String_SQL_Link\" style=\"display:none; margin-left: 10px; vertical-align:middle;\">\r\n                                数据连接：<select class=\"myselect\" name=\"ConnId\"><option");

            BeginWriteAttribute("value", " value=\"", 2569, "\"", 2577, 0);
            EndWriteAttribute();
            WriteLiteral("></option>");
            // The connection list is only made visible when DataSource is 2.
            Write(Html.Raw(ViewData["dbconnOptions"]));
            WriteLiteral("</select>\r\n                            </span>\r\n                        </td>\r\n                    </tr>\r\n                    <tr>\r\n                        <td style=\"text-align:left;\">\r\n                            <span id=\"DataSource_String_Span\" style=\"display:none;\"><textarea class=\"mytextarea\" id=\"DataSourceString\" name=\"DataSourceString\" style=\"width:99%;height:80px;\">");
            Write(Model.DataSourceString);
            WriteLiteral("</textarea></span>\r\n                            <span id=\"DataSource_Dict_Span\" style=\"display:none;\">\r\n                                <input type=\"text\" class=\"mydict\" id=\"DataSourceString_dict\" name=\"DataSourceString_dict\"");

            BeginWriteAttribute("value", " value=\"", 3249, "\"", 3298, 1);
            // This dictionary input is prefilled only when DataSource equals 1. For example, with
            // DataSource 2 it renders value="", and the saved DictValue reaches the page only
            // through the InputType 7 row below.
            WriteAttributeValue("", 3257, 1==Model.DataSource?Model.DictValue: "", 3257, 41, false);
            EndWriteAttribute();
            // The radios carry values 0 to 5 and ID is checked in the markup; for InputType 5 the
            // load script re-checks the stored choice.
            WriteLiteral(" style=\"width:280px;\" />\r\n                                <span style=\"margin-left:6px;vertical-align:middle;\">值字段：</span>\r\n                                <input type=\"radio\" checked=\"checked\" style=\"vertical-align:middle;\" value=\"0\" id=\"DictValueField_0\" name=\"DictValueField\" /><label style=\"vertical-align:middle;\" for=\"DictValueField_0\">ID</label>\r\n                                <input type=\"radio\" style=\"vertical-align:middle;\" value=\"1\" id=\"DictValueField_1\" name=\"DictValueField\" /><label style=\"vertical-align:middle;\" for=\"DictValueField_1\">标题</label>\r\n                                <input type=\"radio\" style=\"vertical-align:middle;\" value=\"2\" id=\"DictValueField_2\" name=\"DictValueField\" /><label style=\"vertical-align:middle;\" for=\"DictValueField_2\">唯一代码</label>\r\n                                <input type=\"radio\" style=\"vertical-align:middle;\" value=\"3\" id=\"DictValueField_3\" name=\"DictValueField\" /><label style=\"vertical-align:middle;\" for=\"DictValueField_3\">值</label>\r\n                                <");
            WriteLiteral("input type=\"radio\" style=\"vertical-align:middle;\" value=\"4\" id=\"DictValueField_4\" name=\"DictValueField\" /><label style=\"vertical-align:middle;\" for=\"DictValueField_4\">备注</label>\r\n                                <input type=\"radio\" style=\"vertical-align:middle;\" value=\"5\" id=\"DictValueField_5\" name=\"DictValueField\" /><label style=\"vertical-align:middle;\" for=\"DictValueField_5\">其它</label>\r\n                            </span>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        <tr id=\"ds_organize\" style=\"display:none;\">\r\n            <th>数据来源：</th>\r\n            <td>\r\n                <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" width=\"100%\">\r\n                    <tr>\r\n                        <td style=\"text-align:left;\">\r\n                            选择范围：<input type=\"text\" class=\"mymember\" id=\"DataSource_Organize_Range\" name=\"DataSource_Organize_Range\" style=\"width:180px;\" />\r\n                            选择类型：<input type=\"checkbox\" val");
            WriteLiteral("ue=\"1\" name=\"DataSource_Organize_Type_Unit\" id=\"DataSource_Organize_Type_Unit\" style=\"vertical-align:middle;\" /><label style=\"vertical-align:middle;\" for=\"DataSource_Organize_Type_Unit\">单位</label>\r\n                            <input type=\"checkbox\" value=\"1\" name=\"DataSource_Organize_Type_Dept\" id=\"DataSource_Organize_Type_Dept\" style=\"vertical-align:middle;\" /><label style=\"vertical-align:middle;\" for=\"DataSource_Organize_Type_Dept\">部门</label>\r\n                            <input type=\"checkbox\" value=\"1\" name=\"DataSource_Organize_Type_Station\" id=\"DataSource_Organize_Type_Station\" style=\"vertical-align:middle;\" /><label style=\"vertical-align:middle;\" for=\"DataSource_Organize_Type_Station\">岗位</label>\r\n                            <input type=\"checkbox\" value=\"1\" name=\"DataSource_Organize_Type_Role\" id=\"DataSource_Organize_Type_Role\" style=\"vertical-align:middle;\" /><label style=\"vertical-align:middle;\" for=\"DataSource_Organize_Type_Role\">工作组</label>\r\n                            <input type=\"checkbox\" value=\"1\"");
            WriteLiteral(" name=\"DataSource_Organize_Type_User\" id=\"DataSource_Organize_Type_User\" style=\"vertical-align:middle;\" /><label style=\"vertical-align:middle;\" for=\"DataSource_Organize_Type_User\">人员</label>\r\n                            <input type=\"checkbox\" value=\"1\" name=\"DataSource_Organize_Type_More\" id=\"DataSource_Organize_Type_More\" style=\"vertical-align:middle;\" /><label style=\"vertical-align:middle;\" for=\"DataSource_Organize_Type_More\">多选</label>\r\n                            <input type=\"checkbox\" value=\"1\" name=\"IsQueryUsers\" id=\"IsQueryUsers\" style=\"vertical-align:middle;\" /><label style=\"vertical-align:middle;\" for=\"IsQueryUsers\">查询时转换为人员ID</label>\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        <tr id=\"ds_dict\" style=\"display:none;\">\r\n            <th>数据来源：</th>\r\n            <td>\r\n                <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" width=\"100%\">\r\n                    <tr>\r\n                        <td style=\"text-align:left;");
            WriteLiteral("\">\r\n                            <input type=\"text\" class=\"mydict\"");

            BeginWriteAttribute("value", " value=\"", 7460, "\"", 7484, 1);
            // DictValue is written here unconditionally, so a saved dictionary value can sit both
            // in this input and in DataSourceString_dict, under two different field names.
            WriteAttributeValue("", 7468, Model.DictValue, 7468, 16, false);
            EndWriteAttribute();
            WriteLiteral(" id=\"DictValue\" name=\"DictValue\" style=\"width:280px;\" />\r\n                        </td>\r\n                    </tr>\r\n                </table>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width: 80px;\">显示样式：</th>\r\n            <td><input type=\"text\" class=\"mytext\" id=\"ShowStyle\" name=\"ShowStyle\" style=\"width:80%;\"");

            BeginWriteAttribute("value", " value=\"", 7824, "\"", 7848, 1);
            WriteAttributeValue("", 7832, Model.ShowStyle, 7832, 16, false);
            EndWriteAttribute();
            WriteLiteral(" /></td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width: 80px;\">显示顺序：</th>\r\n            <td><input type=\"text\" class=\"mytext\" id=\"Sort\" name=\"Sort\"");

            BeginWriteAttribute("value", " value=\"", 8008, "\"", 8027, 1);
            WriteAttributeValue("", 8016, Model.Sort, 8016, 11, false);
            EndWriteAttribute();
            WriteLiteral(" /></td>\r\n        </tr>\r\n    </table>\r\n    <div class=\"buttondiv\">\r\n        <input type=\"button\" value=\" 保 存 \" class=\"mybutton\" onclick=\"save(this);\" />\r\n        <input type=\"button\" class=\"mybutton\"");

            // Builds the return button's onclick from five pieces, for example window.location =
            // 'Set_Query?x=1';. Convert.ToString turns a missing queryString entry into an empty
            // string, so the button then goes to plain Set_Query.
            BeginWriteAttribute("onclick", " onclick=\"", 8227, "\"", 8303, 5);
            WriteAttributeValue("", 8237, "window.location", 8237, 15, true);
            WriteAttributeValue(" ", 8252, "=", 8253, 2, true);
            WriteAttributeValue(" ", 8254, "'Set_Query", 8255, 11, true);
            // The query string is JavaScript-encoded because it lands inside a single-quoted
            // script literal, and it is then HTML-encoded by the attribute writer because
            // isLiteral is false. A quote in it is therefore escaped rather than ending the
            // literal.
            WriteAttributeValue("", 8265, System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(System.Convert.ToString(ViewData["queryString"])), 8265, 36, false);
            WriteAttributeValue("", 8301, "';", 8301, 2, true);
            EndWriteAttribute();
            // On load, the visible rows are first matched to whatever InputType and DataSource the
            // injected option markup preselected, and only then are the saved settings restored.
            WriteLiteral(" value=\" 返 回 \" />\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    $(function () {\r\n        inptyTypeChange($(\"#InputType\").val());\r\n        dataSourceChange($(\"#DataSource\").val());\r\n        if (\"6\" === \"");
            // InputType is HTML-encoded into a script string and compared with "6"; only the
            // organization type restores OrgAttribute as a settings object.
            Write(Model.InputType);
            WriteLiteral("\") {\r\n            try {\r\n                var orgJSON = ");
            // OrgAttribute is emitted raw as a JavaScript expression, so it must have valid
            // syntax: a syntax error stops the whole script, while runtime errors are swallowed by
            // the empty catch. A blank value becomes {}, which leaves rootid undefined and every
            // checkbox unchecked.
            Write(Html.Raw(string.IsNullOrWhiteSpace(Model.OrgAttribute) ? "{}" : Model.OrgAttribute));
            WriteLiteral(";\r\n                $(\"#DataSource_Organize_Range\").val(orgJSON.rootid);\r\n                new RoadUI.Member().setValue($(\"#DataSource_Organize_Range\"));\r\n                $(\"#DataSource_Organize_Type_Unit\").prop(\"checked\", \"1\" == orgJSON.unit);\r\n                $(\"#DataSource_Organize_Type_Dept\").prop(\"checked\", \"1\" == orgJSON.dept);\r\n                $(\"#DataSource_Organize_Type_Station\").prop(\"checked\", \"1\" == orgJSON.station);\r\n                $(\"#DataSource_Organize_Type_Role\").prop(\"checked\", \"1\" == orgJSON.role);\r\n                $(\"#DataSource_Organize_Type_User\").prop(\"checked\", \"1\" == orgJSON.user);\r\n                $(\"#DataSource_Organize_Type_More\").prop(\"checked\", \"1\" == orgJSON.more);\r\n                $(\"#IsQueryUsers\").prop(\"checked\", \"1\" == \"");
            // The box is checked only when IsQueryUsers renders as the text 1.
            Write(Model.IsQueryUsers);
            WriteLiteral("\");\r\n            } catch (e) { }\r\n        } else if (\"5\" === \"");
            Write(Model.InputType);
            WriteLiteral("\") {\r\n            $(\"input[name='DictValueField'][value='\" + ('");
            // For InputType 5, OrgAttribute holds the dictionary value field. An empty value falls
            // through '' || '0' to '0' and checks the ID radio, while '3' checks the radio with
            // value 3.
            Write(Model.OrgAttribute);
            // inptyTypeChange hides all three rows before showing one, and for 5 it reruns
            // dataSourceChange so the inner spans match the current DataSource. In
            // dataSourceChange, a blank or unknown value only hides the connection list and leaves
            // both spans as they were.
            WriteLiteral("' || '0') + \"']\").prop(\"checked\", true);\r\n        }\r\n    });\r\n\r\n    function inptyTypeChange(v) {\r\n        $(\"#ds_select\").hide();\r\n        $(\"#ds_organize\").hide();\r\n        $(\"#ds_dict\").hide();\r\n        switch (v) {\r\n            case \"5\":\r\n                $(\"#ds_select\").show();\r\n                dataSourceChange($(\"#DataSource\").val());\r\n                break;\r\n            case \"6\":\r\n                $(\"#ds_organize\").show();\r\n                break;\r\n            case \"7\":\r\n                $(\"#ds_dict\").show();\r\n                break;\r\n        }\r\n    }\r\n    function dataSourceChange(v) {\r\n        $(\"#DataSource_String_SQL_Link\").hide();\r\n        if (\"0\" === v) {\r\n            $(\"#DataSource_String_Span\").show();\r\n            $(\"#DataSource_Dict_Span\").hide();\r\n        }\r\n        else if (\"2\" === v) {\r\n            $(\"#DataSource_String_Span\").show();\r\n            $(\"#DataSource_Dict_Span\").hide();\r\n            $(\"#DataSource_String_SQL_Link\").show();\r\n        }\r\n        else if (\"1\" === v) {\r\n ");
            // The button is disabled as soon as the request starts, and the success callback
            // enables it again.
            WriteLiteral("           $(\"#DataSource_String_Span\").hide();\r\n            $(\"#DataSource_Dict_Span\").show();\r\n        }\r\n    }\r\n    function save(but) {\r\n        var f = document.forms[0];\r\n        if (new RoadUI.Validate().validateForm(f)) {\r\n            var o = RoadUI.Core.serializeForm($(f));\r\n            $(but).prop(\"disabled\", true);\r\n            $.ajax({\r\n                url: \"SaveSet_Query");
            // Inside the script block the query string is only JavaScript-encoded, because
            // Html.Raw skips HTML encoding.
            Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(System.Convert.ToString(ViewData["queryString"]))));
            // Any reply containing 成功 anywhere redirects back to the list; any other reply stays
            // on the page with the inputs as entered.
            WriteLiteral("\", data: o, type: \"post\", success: function (text) {\r\n                    alert(text);\r\n                    $(but).prop(\"disabled\", false);\r\n                    if (text.indexOf(\'成功\') >= 0) {\r\n                        window.location = \"Set_Query");
            Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(System.Convert.ToString(ViewData["queryString"]))));
            WriteLiteral("\";\r\n                    }\r\n                }\r\n            });\r\n        }\r\n    }\r\n</script>");
        }

        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Set by the Razor view activator before ExecuteAsync runs; Html supplies the Html.Raw
        /// calls used for the unencoded writes above.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<ProgramQuery> Html { get; private set; }
    }
}
#pragma warning restore 1591
