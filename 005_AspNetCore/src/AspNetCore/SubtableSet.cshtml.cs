/*
 * Renders the settings dialog for one subtable column: a selector for the edit mode, one hidden
 * property panel per mode, and the client script that loads and saves the column's settings as
 * JSON. ExecuteAsync writes the markup in a fixed order. It mixes literal HTML with an events
 * partial for every mode except files, a list of connection options, and three ViewData values
 * (eid, dbconn, secondtable) that the script needs. In the browser, the script reads JSON from the
 * opener's `<eid>_hidden` element and fills the panel of the saved mode. On confirm it rebuilds
 * the JSON from only the selected mode's fields, writes it and a display title back to the opener,
 * and closes the window.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Mvc;

#line default
#line hidden
#line 2 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#line 3 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Business;

#line default
#line hidden
#line 4 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Model;

#line default
#line hidden
    /// <summary>
    /// Records a SHA1 checksum and the app-relative path of the Razor view this class renders, so
    /// the runtime can compare the class against the view file and detect a changed view.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"fac61b84cd93ffb467cf8019e3fc870c5bd09744", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/SubtableSet.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_SubtableSet : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page to the response in document order. Each BeginContext/EndContext
        /// pair brackets one piece of output and carries its character offset and length in the
        /// view, plus a flag that is true for literal text and false for an expression. The
        /// partials are awaited in place, so their output lands exactly between the literals around
        /// them. Moving a call moves that piece of HTML.
        /// </summary>
        public override async Task ExecuteAsync()
        {
#line 2 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
  
    // ViewData is shared with the layout chosen below, so a page caption for the layout is set
    // here before any content is written.
    ViewData["Title"] = "设置";
    // With Layout set, everything this page writes becomes the body of the form layout rather than
    // a standalone document.
    Layout = "~/Areas/LorbeRiaCore/Views/_LayoutForm.cshtml";

#line default
#line hidden
            // The first literal block starts at offset 0 and spans 2963 characters. It runs across
            // the three WriteLiteral calls that follow, which split one long literal into pieces,
            // and the EndContext after them closes it.
            BeginContext(0, 2963, true);
            // Opens the main table (id maintable) and the edit-mode select, whose onchange passes
            // the chosen value to editmode_change. The empty first option matches no mode_ row, so
            // choosing it leaves every panel hidden. Every other option value is the suffix of one
            // mode_ row below, the key of one case in the load switch, and the editmode value that
            // confirm1 saves. All four must stay in step.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""98%"" style=""margin-top:6px;"" class=""formtable"" id=""maintable"">
    <tr>
        <th style=""width:100px;"">编辑模式：</th>
        <td>
            <select class=""myselect"" id=""editmode"" style=""width:227px"" onchange=""editmode_change(this.value);"">
                <option value=""""></option>
                <option value=""text"">文本框</option>
                <option value=""textarea"">文本域</option>
                <option value=""select"">下拉选择</option>
                <option value=""checkbox"">复选框</option>
                <option value=""radio"">单选框</option>
                <option value=""datetime"">日期时间</option>
                <option value=""org"">组织架构选择</option>
                <option value=""dict"">数据字典选择</option>
                <option value=""files"">附件</option>
            </select>
        </td>
    </tr>
    <tr id=""mode_text"" style=""display:none;"">
        <td colspan=""2"">
            <div id=""tabdiv_text"" style=""width:100%;"">
                <d");
            // Base tab of the text-box panel: a default-value select plus a free text box, a
            // value-type select, a read-only flag, maximum length and width. The select's onchange
            // hands its value to the parent window's insertElementText for the text box. The
            // select is filled on load through its shared name defaultvalueselect. Every id
            // carries the text_ prefix that the load switch and confirm1 look up.
            WriteLiteral("iv id=\"tabdiv_text_base\" style=\"padding-bottom:8px; padding-top:8px;\" title=\"&nbsp;&nbsp;属性&nbsp;&nbsp;\">\r\n                    <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\" class=\"formtable\">\r\n                        <tr>\r\n                            <th style=\"width:100px;\">默认值：</th>\r\n                            <td>\r\n                                <select class=\"myselect\" id=\"text_defaultvalueselect\" name=\"defaultvalueselect\" onchange=\"parent.insertElementText(document.getElementById('text_defaultvalue'), this.value);\" style=\"width:190px\"></select>\r\n                                <input type=\"text\" class=\"mytext\" id=\"text_defaultvalue\" style=\"width:380px; margin-right:6px;\" />\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <th>值类型：</th>\r\n                            <td>\r\n                                <select class=\"myselect\" id=\"text_valuetype\" name=\"valuetype\"></select>\r\n                                <input");
            // The read-only checkbox has value 1. confirm1 stores it as the string "1" or "0", and
            // on load only the string "1" checks it again. The events tab div opened at the end of
            // this literal is closed only after the partial written next, so the partial's output
            // goes inside it.
            WriteLiteral(" type=\"checkbox\" name=\"hasselect2\" id=\"text_readonly\" value=\"1\" style=\"vertical-align:middle; margin-left:15px;\" />\r\n                                <label style=\"vertical-align:middle;\" for=\"text_readonly\">只读</label>\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <th>最大字符数：</th>\r\n                            <td><input type=\"text\" id=\"text_maxlength\" class=\"mytext\" style=\"width:150px\" /></td>\r\n                        </tr>\r\n                        <tr>\r\n                            <th>宽度：</th>\r\n                            <td><input type=\"text\" id=\"text_width\" class=\"mytext\" style=\"width:150px\" /></td>\r\n                        </tr>\r\n                    </table>\r\n                </div>\r\n                <div id=\"tabdiv_text_event\" style=\"overflow:auto; padding-top:8px;\" title=\"&nbsp;&nbsp;事件&nbsp;&nbsp;\">\r\n                    ");
            EndContext();
            // Offset 2965 plus length 57 ends at 3022, and the next literal begins at 3023. The
            // false flag marks this range as a Razor expression rather than literal text.
            BeginContext(2965, 57, false);
#line 42 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
               // The events partial receives the mode name as its model. The script addresses
               // event controls by ids of the form event_name_<mode>_<eid> and
               // event_script_<mode>_<eid>, so this string has to equal the editmode option value
               // of the same panel.
               Write(await Html.PartialAsync("Events_SubTable.cshtml", "text"));

#line default
#line hidden
            EndContext();
            // This literal spans 2261 characters, from offset 3023.
            BeginContext(3023, 2261, true);
            // Closes the text panel's events tab. RoadUI.Tab is created on tabdiv_text right after
            // the markup, so both child divs already exist when it runs. The textarea panel then
            // repeats the same structure with the textarea_ prefix.
            WriteLiteral(@"
                </div>
            </div>
            <script type=""text/javascript"">
                    new RoadUI.Tab({ id: ""tabdiv_text"", replace: true, contextmenu: false });
            </script>
        </td>
    </tr>

    <tr id=""mode_textarea"" style=""display:none;"">
        <td colspan=""2"">
            <div id=""tabdiv_textarea"" style=""width:100%;"">
                <div id=""tabdiv_textarea_base"" style=""padding-bottom:8px; padding-top:8px;"" title=""&nbsp;&nbsp;属性&nbsp;&nbsp;"">
                    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
                        <tr>
                            <th style=""width:100px;"">默认值：</th>
                            <td>
                                <select class=""myselect"" id=""textarea_defaultvalueselect"" name=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('textarea_defaultvalue'), this.value);"" style=""width:190px""></select>
                                <input type=");
            // The textarea panel has the text panel's fields without the read-only flag, plus a
            // height. Its value-type select is filled on load together with the text one, because
            // both share the name valuetype.
            WriteLiteral("\"text\" class=\"mytext\" id=\"textarea_defaultvalue\" style=\"width:380px; margin-right:6px;\" />\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <th>值类型：</th>\r\n                            <td><select class=\"myselect\" id=\"textarea_valuetype\" name=\"valuetype\"></select></td>\r\n                        </tr>\r\n                        <tr>\r\n                            <th>最大字符数：</th>\r\n                            <td><input type=\"text\" id=\"textarea_maxlength\" class=\"mytext\" style=\"width:150px\" /></td>\r\n                        </tr>\r\n                        <tr>\r\n                            <th>宽度：</th>\r\n                            <td><input type=\"text\" id=\"textarea_width\" class=\"mytext\" style=\"width:150px\" /></td>\r\n                        </tr>\r\n                        <tr>\r\n                            <th>高度：</th>\r\n                            <td><input type=\"text\" id=\"textarea_height\" class=\"mytext\" style=\"width:150px\" /></td>\r\n                 ");
            // Ends the textarea property table and opens the textarea events tab, which the next
            // partial fills.
            WriteLiteral(@"       </tr>
                    </table>
                </div>
                <div id=""tabdiv_textarea_event"" style=""overflow:auto; padding-top:8px;"" title=""&nbsp;&nbsp;事件&nbsp;&nbsp;"">
                    ");
            EndContext();
            BeginContext(5286, 61, false);
#line 79 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
               // Same events partial, keyed by "textarea" so its controls do not clash with the
               // text panel's.
               Write(await Html.PartialAsync("Events_SubTable.cshtml", "textarea"));

#line default
#line hidden
            EndContext();
            // The longest literal in the view: 5890 characters from offset 5348, covering most of
            // the select panel.
            BeginContext(5348, 5890, true);
            // Closes the textarea panel and initialises its tabs. Then opens the select
            // (drop-down) panel, which again starts with the default-value pair whose select is
            // filled on load by name.
            WriteLiteral(@"
                </div>
            </div>
            <script type=""text/javascript"">
                    new RoadUI.Tab({ id: ""tabdiv_textarea"", replace: true, contextmenu: false });
            </script>
        </td>
    </tr>

    <tr id=""mode_select"" style=""display:none;"">
        <td colspan=""2"" style=""padding:0; margin:0;"">
            <div id=""tabdiv_select"" style=""width:100%;"">
                <div id=""tabdiv_select_base"" style=""padding-bottom:8px; padding-top:8px;"" title=""&nbsp;&nbsp;属性&nbsp;&nbsp;"">
                    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""98%"" class=""formtable"" style=""margin:0 auto;"">
                        <tr>
                            <th style=""width:100px;"">默认值：</th>
                            <td>
                                <select class=""myselect"" id=""select_defaultvalueselect"" name=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('select_defaultvalue'), this.value);"" style=""width:190px""></select>
");
            // Besides width, the select panel has a "has empty option" checkbox saved as "1"/"0".
            // The radio group select_ds chooses the data source, and its values select_dsdict,
            // select_dssql and select_dsstring are exactly what confirm1 saves. Loading checks the
            // radio by matching that saved value in an attribute selector.
            WriteLiteral("                                <input type=\"text\" class=\"mytext\" id=\"select_defaultvalue\" style=\"width:380px; margin-right:6px;\" />\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <th style=\"width:110px;\">宽度：</th>\r\n                            <td>\r\n                                <input type=\"text\" id=\"select_width\" class=\"mytext\" style=\"width:150px\" />\r\n                                <input type=\"checkbox\" name=\"select_hasempty\" id=\"select_hasempty\" value=\"1\" style=\"vertical-align:middle; margin-left:15px;\" />\r\n                                <label style=\"vertical-align:middle;\" for=\"select_hasempty\">是否添加空选项</label>\r\n                            </td>\r\n                        </tr>\r\n                        <tr>\r\n                            <th><input type=\"radio\" value=\"select_dsdict\" name=\"select_ds\" style=\"vertical-align:middle;\" id=\"select_ds1\" /><label style=\"vertical-align:middle;\" for=\"select_ds1\">数据源(字典):</label></th>\r\n   ");
            // Dictionary source: a dictionary picker input, a "load children" checkbox, and a
            // value-field select. When the saved value field is missing, load and save both fall
            // back to id.
            WriteLiteral(@"                         <td>
                                <input type=""text"" class=""mydict"" id=""select_ds_dict"" more=""0"" value="""" style=""width:200px;"" />
                                &nbsp;&nbsp;<input type=""checkbox"" id=""select_ds_dict_ischild"" value=""1"" style=""vertical-align:middle;"" /><label for=""select_ds_dict_ischild"" style=""vertical-align:middle;"">是否加载下级</label>
                                &nbsp;&nbsp;值字段：<select class=""myselect"" id=""select_ds_dict_valuefield"">
                                    <option value=""id"">Id</option>
                                    <option value=""code"">唯一代码</option>
                                    <option value=""value"">值</option>
                                    <option value=""title"">标题</option>
                                    <option value=""note"">备注</option>
                                    <option value=""other"">其他</option>
                                </select>
                            </td>
                        </tr>
      ");
            // SQL source: the hint asks for a query whose first column is the value and whose
            // second is the title. The text is escaped with RoadUI.Core.escape before it is stored
            // and unescaped on load.
            WriteLiteral(@"                  <tr>
                            <th><input type=""radio"" value=""select_dssql"" name=""select_ds"" style=""vertical-align:middle;"" id=""select_ds2"" /><label style=""vertical-align:middle;"" for=""select_ds2"">数据源(SQL):</label></th>
                            <td>
                                <div><textarea cols=""1"" rows=""1"" class=""mytextarea"" id=""select_ds_sql"" style=""width:99%; height:65px;""></textarea></div>
                                <div style=""margin:3px 0;"">格式：SELECT 值字段,标题字段 FROM 表名 WHERE 条件</div>
                            </td>
                        </tr>
                        <tr>
                            <th><input type=""radio"" value=""select_dsstring"" name=""select_ds"" style=""vertical-align:middle;"" id=""select_ds3"" /><label style=""vertical-align:middle;"" for=""select_ds3"">数据源(表达式):</label></th>
                            <td>
                                <div><textarea cols=""1"" rows=""1"" class=""mytextarea"" id=""select_ds_string"" style=""width:99%; height:65px;""></t");
            // Expression source format: text and value are separated by a comma, and pairs by a
            // semicolon. For example, "A,1;B,2" gives two options. Linkage section: the field
            // select is filled on load from editorWin.getFields with a leading empty option. The
            // source radios pick sql, url or dict, and each radio's onclick shows the connection
            // row only for sql.
            WriteLiteral(@"extarea></div>
                                <div>
                                    <div style=""margin:3px 0; float:left; "">格式：选项文本1,选项值1;选项文本2,选项值2</div>
                                </div>
                            </td>
                        </tr>
                        <tr>
                            <th>联动：</th>
                            <td>
                                字段：<select id=""select_Linkage_Field"" class=""myselect"" style=""width:180px;""></select>
                                <span style=""margin-left:8px;"">
                                    <label style=""vertical-align:middle;"">选项来源：</label><input style=""vertical-align:middle;"" type=""radio"" onclick=""$('#select_Linkage_Source_sql_link').show();"" value=""sql"" id=""select_Linkage_Source_sql"" name=""select_Linkage_Source"" /><label style=""vertical-align:middle;"" for=""select_Linkage_Source_sql"">SQL</label>
                                    <input style=""vertical-align:middle;"" type=""radio"" value=""url"" id=""select_Linkag");
            // The connection row starts hidden. Load shows it again when the saved linkage source
            // is "sql". The connection select begins with an empty option, and the server-supplied
            // options are appended right after it.
            WriteLiteral("e_Source_url\" onclick=\"$('#select_Linkage_Source_sql_link').hide();\" name=\"select_Linkage_Source\" /><label style=\"vertical-align:middle;\" for=\"select_Linkage_Source_url\">URL</label>\r\n                                    <input style=\"vertical-align:middle;\" type=\"radio\" value=\"dict\" id=\"select_Linkage_Source_dict\" onclick=\"$('#select_Linkage_Source_sql_link').hide();\" name=\"select_Linkage_Source\" /><label style=\"vertical-align:middle;\" for=\"select_Linkage_Source_dict\">数据字典下级</label>\r\n                                </span>\r\n                                <div style=\"margin-top:6px; display:none;\" id=\"select_Linkage_Source_sql_link\">\r\n                                    数据连接：<select class=\"myselect\" id=\"select_Linkage_Source_sql_conn\"><option value=\"\"></option>");
            EndContext();
            BeginContext(11239, 33, false);
#line 174 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
                                                                                                                                                                                                                                                                                                                                   // Html.Raw writes ViewData["connOptions"] without
                                                                                                                                                                                                                                                                                                                                   // HTML encoding, so the value has to already be
                                                                                                                                                                                                                                                                                                                                   // option markup. This expression runs from offset
                                                                                                                                                                                                                                                                                                                                   // 11239 for 33 characters, and the next literal
                                                                                                                                                                                                                                                                                                                                   // starts immediately at 11272.
                                                                                                                                                                                                                                                                                                                                   Write(Html.Raw(ViewData["connOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(11272, 754, true);
            // The test button takes the SQL from the linkage textarea and the chosen connection id
            // and passes them to testSql, which forwards them to the editor window.
            WriteLiteral(@"</select>
                                    <input type=""button"" value=""测试SQL"" onclick=""testSql($('#select_Linkage_Source_text').val(), $('#select_Linkage_Source_sql_conn').val());"" class=""mybutton"" />
                                </div>
                                <div style=""margin-top:6px;"">
                                    <textarea class=""mytextarea"" id=""select_Linkage_Source_text"" style=""height:60px; width:99%;""></textarea>
                                </div>
                            </td>
                        </tr>
                    </table>
                </div>
                <div id=""tabdiv_select_event"" style=""overflow:auto; padding-top:8px;"" title=""&nbsp;&nbsp;事件&nbsp;&nbsp;"">
                    ");
            EndContext();
            BeginContext(12028, 59, false);
#line 187 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
               // The events partial for the select panel.
               Write(await Html.PartialAsync("Events_SubTable.cshtml", "select"));

#line default
#line hidden
            EndContext();
            BeginContext(12088, 3821, true);
            // Closes the select panel and its tabs, then opens the checkbox panel. It repeats the
            // default-value pair and the three data sources of the select panel, without width,
            // the empty option or linkage.
            WriteLiteral(@"
                </div>
            </div>
            <script type=""text/javascript"">
                    new RoadUI.Tab({ id: ""tabdiv_select"", replace: true, contextmenu: false });
            </script>
        </td>
    </tr>

    <tr id=""mode_checkbox"" style=""display:none;"">
        <td colspan=""2"" style=""padding:0; margin:0;"">
            <div id=""tabdiv_checkbox"" style=""width:100%;"">
                <div id=""tabdiv_checkbox_base"" style=""padding-bottom:8px; padding-top:8px;"" title=""&nbsp;&nbsp;属性&nbsp;&nbsp;"">
                    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""98%"" class=""formtable"" style=""margin:0 auto;"">
                        <tr>
                            <th style=""width:100px;"">默认值：</th>
                            <td>
                                <select class=""myselect"" id=""checkbox_defaultvalueselect"" name=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('checkbox_defaultvalue'), this.value);"" style=""width:190px""></");
            // The checkbox dictionary source has no "load children" option, only the picker and
            // the value field.
            WriteLiteral(@"select>
                                <input type=""text"" class=""mytext"" id=""checkbox_defaultvalue"" style=""width:380px; margin-right:6px;"" />
                            </td>
                        </tr>
                        <tr>
                            <th style=""width:110px;""><input type=""radio"" value=""checkbox_dsdict"" name=""checkbox_ds"" style=""vertical-align:middle;"" id=""checkbox_ds1"" /><label style=""vertical-align:middle;"" for=""checkbox_ds1"">数据源(字典):</label></th>
                            <td>
                                <input type=""text"" class=""mydict"" id=""checkbox_ds_dict"" more=""0"" value="""" style=""width:200px;"" />
                                &nbsp;&nbsp;值字段：<select class=""myselect"" id=""checkbox_ds_dict_valuefield"">
                                    <option value=""id"">Id</option>
                                    <option value=""code"">唯一代码</option>
                                    <option value=""value"">值</option>
                                    <option value=""ti");
            // The value-field options match those of the select panel, so the same saved keys (id,
            // code, value, title, note, other) mean the same thing in both.
            WriteLiteral(@"tle"">标题</option>
                                    <option value=""note"">备注</option>
                                    <option value=""other"">其他</option>
                                </select>
                            </td>
                        </tr>
                        <tr>
                            <th><input type=""radio"" value=""checkbox_dssql"" name=""checkbox_ds"" style=""vertical-align:middle;"" id=""checkbox_ds2"" /><label style=""vertical-align:middle;"" for=""checkbox_ds2"">数据源(SQL):</label></th>
                            <td>
                                <div><textarea cols=""1"" rows=""1"" class=""mytextarea"" id=""checkbox_ds_sql"" style=""width:99%; height:70px;""></textarea></div>
                                <div style=""margin:3px 0;"">格式：SELECT 值字段,标题字段 FROM 表名 WHERE 条件</div>
                            </td>
                        </tr>
                        <tr>
                            <th><input type=""radio"" value=""checkbox_dsstring"" name=""checkbox_ds"" style=""vertical");
            // Expression source for checkboxes, with the same "text,value;text,value" format as
            // the select panel.
            WriteLiteral(@"-align:middle;"" id=""checkbox_ds3"" /><label style=""vertical-align:middle;"" for=""checkbox_ds3"">数据源(表达式):</label></th>
                            <td>
                                <div><textarea cols=""1"" rows=""1"" class=""mytextarea"" id=""checkbox_ds_string"" style=""width:99%; height:70px;""></textarea></div>
                                <div>
                                    <div style=""margin:3px 0;"">格式：选项文本1,选项值1;选项文本2,选项值2</div>
                                </div>
                            </td>
                        </tr>
                    </table>
                </div>
                <div id=""tabdiv_checkbox_event"" style=""overflow:auto; padding-top:8px;"" title=""&nbsp;&nbsp;事件&nbsp;&nbsp;"">
                    ");
            EndContext();
            BeginContext(15911, 61, false);
#line 251 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
               // The events partial for the checkbox panel.
               Write(await Html.PartialAsync("Events_SubTable.cshtml", "checkbox"));

#line default
#line hidden
            EndContext();
            BeginContext(15973, 3754, true);
            // Closes the checkbox panel, then opens the radio panel, whose fields mirror the
            // checkbox panel one for one under the radio_ prefix.
            WriteLiteral(@"
                </div>
            </div>
            <script type=""text/javascript"">
                    new RoadUI.Tab({ id: ""tabdiv_checkbox"", replace: true, contextmenu: false });
            </script>
        </td>
    </tr>

    <tr id=""mode_radio"" style=""display:none;"">
        <td colspan=""2"" style=""padding:0; margin:0;"">
            <div id=""tabdiv_radio"" style=""width:100%;"">
                <div id=""tabdiv_radio_base"" style=""padding-bottom:8px; padding-top:8px;"" title=""&nbsp;&nbsp;属性&nbsp;&nbsp;"">
                    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""98%"" class=""formtable"" style=""margin:0 auto;"">
                        <tr>
                            <th style=""width:100px;"">默认值：</th>
                            <td>
                                <select class=""myselect"" id=""radio_defaultvalueselect"" name=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('radio_defaultvalue'), this.value);"" style=""width:190px""></select>
    ");
            // Radio data sources: the radio group radio_ds holds radio_dsdict, radio_dssql or
            // radio_dsstring, and that value is saved and restored as it stands.
            WriteLiteral(@"                            <input type=""text"" class=""mytext"" id=""radio_defaultvalue"" style=""width:380px; margin-right:6px;"" />
                            </td>
                        </tr>
                        <tr>
                            <th style=""width:110px;""><input type=""radio"" value=""radio_dsdict"" name=""radio_ds"" style=""vertical-align:middle;"" id=""radio_ds1"" /><label style=""vertical-align:middle;"" for=""radio_ds1"">数据源(字典):</label></th>
                            <td>
                                <input type=""text"" class=""mydict"" id=""radio_ds_dict"" more=""0"" value="""" style=""width:200px;"" />
                                &nbsp;&nbsp;值字段：<select class=""myselect"" id=""radio_ds_dict_valuefield"">
                                    <option value=""id"">Id</option>
                                    <option value=""code"">唯一代码</option>
                                    <option value=""value"">值</option>
                                    <option value=""title"">标题</option>
                ");
            // Radio SQL source with the same column-order hint as the other panels.
            WriteLiteral(@"                    <option value=""note"">备注</option>
                                    <option value=""other"">其他</option>
                                </select>
                            </td>
                        </tr>
                        <tr>
                            <th><input type=""radio"" value=""radio_dssql"" name=""radio_ds"" style=""vertical-align:middle;"" id=""radio_ds2"" /><label style=""vertical-align:middle;"" for=""radio_ds2"">数据源(SQL):</label></th>
                            <td>
                                <div><textarea cols=""1"" rows=""1"" class=""mytextarea"" id=""radio_ds_sql"" style=""width:99%; height:70px;""></textarea></div>
                                <div style=""margin:3px 0;"">格式：SELECT 值字段,标题字段 FROM 表名 WHERE 条件</div>
                            </td>
                        </tr>
                        <tr>
                            <th><input type=""radio"" value=""radio_dsstring"" name=""radio_ds"" style=""vertical-align:middle;"" id=""radio_ds3"" /><label style=""vertical");
            // The events tab div of the radio panel, filled by the partial written next.
            WriteLiteral("-align:middle;\" for=\"radio_ds3\">数据源(表达式):</label></th>\r\n                            <td>\r\n                                <div><textarea cols=\"1\" rows=\"1\" class=\"mytextarea\" id=\"radio_ds_string\" style=\"width:99%; height:70px;\"></textarea></div>\r\n                                <div>\r\n                                    <div style=\"margin:3px 0;\">格式：选项文本1,选项值1;选项文本2,选项值2</div>\r\n                                </div>\r\n                            </td>\r\n                        </tr>\r\n                    </table>\r\n                </div>\r\n                <div id=\"tabdiv_radio_vents\" style=\"overflow:auto; padding-top:8px;\" title=\"&nbsp;&nbsp;事件&nbsp;&nbsp;\">\r\n                    ");
            EndContext();
            BeginContext(19729, 58, false);
#line 307 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
               // The events partial for the radio panel.
               Write(await Html.PartialAsync("Events_SubTable.cshtml", "radio"));

#line default
#line hidden
            EndContext();
            BeginContext(19788, 2572, true);
            // Closes the radio panel, then opens the date-time panel with the default-value pair.
            WriteLiteral(@"
                </div>
            </div>
            <script type=""text/javascript"">
                    new RoadUI.Tab({ id: ""tabdiv_radio"", replace: true, contextmenu: false });
            </script>
        </td>
    </tr>

    <tr id=""mode_datetime"" style=""display:none;"">
        <td colspan=""2"" style=""padding:0; margin:0;"">
            <div id=""tabdiv_datetime"" style=""width:100%;"">
                <div id=""tabdiv_datetime_base"" style=""padding-bottom:8px; padding-top:8px;"" title=""&nbsp;&nbsp;属性&nbsp;&nbsp;"">
                    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
                        <tr>
                            <th style=""width:100px;"">默认值：</th>
                            <td>
                                <select class=""myselect"" id=""datetime_defaultvalueselect"" name=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('datetime_defaultvalue'), this.value);"" style=""width:190px""></select>
              ");
            // Date-time properties: width, a selectable range whose min and max inputs use the
            // mycalendar class, an allow-time checkbox saved as "1"/"0", and a free-form format
            // string. All are stored without escaping.
            WriteLiteral(@"                  <input type=""text"" class=""mytext"" id=""datetime_defaultvalue"" style=""width:380px; margin-right:6px;"" />
                            </td>
                        </tr>

                        <tr>
                            <th>宽度：</th>
                            <td><input type=""text"" id=""datetime_width"" class=""mytext"" style=""width:150px"" /></td>
                        </tr>
                        <tr>
                            <th>选择范围：</th>
                            <td>
                                <input type=""text"" id=""datetime_min"" class=""mycalendar"" style=""width:100px;"" />
                                &nbsp;至&nbsp;<input type=""text"" id=""datetime_max"" class=""mycalendar"" style=""width:100px;"" />
                            </td>
                        </tr>
                        <tr>
                            <th>是否选时间：</th>
                            <td><input type=""checkbox"" id=""datetime_istime"" value=""1"" style=""vertical-align:middle;"" /><label fo");
            // The events tab div of the date-time panel.
            WriteLiteral("r=\"datetime_istime\" style=\"vertical-align:middle;\">是否允许选择时间</label></td>\r\n                        </tr>\r\n                        <tr>\r\n                            <th>格式：</th>\r\n                            <td><input type=\"text\" id=\"datetime_format\" class=\"mytext\" style=\"width:180px\" /></td>\r\n                        </tr>\r\n                    </table>\r\n                </div>\r\n                <div id=\"tabdiv_datetime_events\" style=\"overflow:auto; padding-top:8px;\" title=\"&nbsp;&nbsp;事件&nbsp;&nbsp;\">\r\n                    ");
            EndContext();
            BeginContext(22362, 61, false);
#line 379 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
               // The events partial for the date-time panel.
               Write(await Html.PartialAsync("Events_SubTable.cshtml", "datetime"));

#line default
#line hidden
            EndContext();
            BeginContext(22424, 4058, true);
            // Closes the date-time panel, then opens the organisation-picker panel.
            WriteLiteral(@"
                </div>
            </div>
            <script type=""text/javascript"">
                    new RoadUI.Tab({ id: ""tabdiv_datetime"", replace: true, contextmenu: false });
            </script>
        </td>
    </tr>

    <tr id=""mode_org"" style=""display:none;"">
        <td colspan=""2"" style=""padding:0; margin:0;"">
            <div id=""tabdiv_org"" style=""width:100%;"">
                <div id=""tabdiv_org_base"" style=""padding-bottom:8px; padding-top:8px;"" title=""&nbsp;&nbsp;属性&nbsp;&nbsp;"">
                    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
                        <tr>
                            <th style=""width:100px;"">默认值：</th>
                            <td>
                                <select class=""myselect"" id=""org_defaultvalueselect"" name=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('org_defaultvalue'), this.value);"" style=""width:190px""></select>
                                <inp");
            // The range radio group org_rang saves 0, 1 or 2. Value 2 pairs with the member picker
            // org_rang1 for a custom range, and load runs RoadUI.Member().setValue on that picker
            // after restoring its value.
            WriteLiteral(@"ut type=""text"" class=""mytext"" id=""org_defaultvalue"" style=""width:380px; margin-right:6px;"" />
                            </td>
                        </tr>
                        <tr>
                            <th>宽度：</th>
                            <td><input type=""text"" id=""org_width"" class=""mytext"" style=""width:150px"" /></td>
                        </tr>
                        <tr>
                            <th>选择范围：</th>
                            <td>
                                <div>
                                    <input type=""radio"" value=""0"" name=""org_rang"" id=""org_rang_0"" style=""vertical-align: middle;"" /><label for=""org_rang_0"" style=""vertical-align: middle;"">发起者部门</label>
                                    <input type=""radio"" value=""1"" name=""org_rang"" id=""org_rang_1"" style=""vertical-align: middle;"" /><label for=""org_rang_1"" style=""vertical-align: middle;"">处理者部门</label>


                                    <input type=""radio"" name=""org_rang"" value=""2"" id=""org_ran");
            // The selectable types are checkboxes sharing the name org_type, with values unit,
            // dept, station, wrokgroup and user. confirm1 joins the checked ones into a
            // comma-wrapped string. Load checks a box when ",value," occurs in that string.
            WriteLiteral(@"g_3"" style=""vertical-align:middle;"" /><label for=""org_rang_3"" style=""vertical-align:middle;"">自定义</label>：<input type=""text"" id=""org_rang1"" class=""mymember"" style=""width:150px;"" />
                                </div>
                            </td>
                        </tr>
                        <tr>
                            <th>选择类型：</th>
                            <td>
                                <input type=""checkbox"" value=""unit"" id=""org_type_unit"" name=""org_type"" style=""vertical-align: middle;"" /><label style=""vertical-align: middle;"" for=""org_type_unit"">单位</label>
                                <input type=""checkbox"" value=""dept"" id=""org_type_dept"" name=""org_type"" style=""vertical-align: middle;"" /><label style=""vertical-align: middle;"" for=""org_type_dept"">部门</label>
                                <input type=""checkbox"" value=""station"" id=""org_type_station"" name=""org_type"" style=""vertical-align: middle;"" /><label style=""vertical-align: middle;"" for=""org_type_station"">岗位</labe");
            // The multi-select checkbox is saved as "1"/"0".
            WriteLiteral(@"l>
                                <input type=""checkbox"" value=""wrokgroup"" id=""org_type_wrokgroup"" name=""org_type"" style=""vertical-align: middle;"" /><label style=""vertical-align: middle;"" for=""org_type_wrokgroup"">角色组</label>
                                <input type=""checkbox"" value=""user"" id=""org_type_user"" name=""org_type"" style=""vertical-align: middle;"" /><label style=""vertical-align: middle;"" for=""org_type_user"">人员</label>
                            </td>
                        </tr>
                        <tr>
                            <th>多选：</th>
                            <td><input type=""checkbox"" value=""1"" id=""org_more"" style=""vertical-align:middle;"" /><label for=""org_more"" style=""vertical-align:middle;"">是否可以多选</label></td>
                        </tr>
                    </table>
                </div>
                <div id=""tabdiv_org_events"" style=""overflow:auto; padding-top:8px;"" title=""&nbsp;&nbsp;事件&nbsp;&nbsp;"">
                    ");
            EndContext();
            BeginContext(26484, 56, false);
#line 448 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
               // The events partial for the organisation panel.
               Write(await Html.PartialAsync("Events_SubTable.cshtml", "org"));

#line default
#line hidden
            EndContext();
            BeginContext(26541, 2226, true);
            // Closes the organisation panel, then opens the dictionary-picker panel.
            WriteLiteral(@"
                </div>
            </div>
            <script type=""text/javascript"">
                    new RoadUI.Tab({ id: ""tabdiv_org"", replace: true, contextmenu: false });
            </script>
        </td>
    </tr>

    <tr id=""mode_dict"" style=""display:none;"">
        <td colspan=""2"" style=""padding:0; margin:0;"">
            <div id=""tabdiv_dict"" style=""width:100%;"">
                <div id=""tabdiv_dict_base"" style=""padding-bottom:8px; padding-top:8px;"" title=""&nbsp;&nbsp;属性&nbsp;&nbsp;"">
                    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
                        <tr>
                            <th style=""width:100px;"">默认值：</th>
                            <td>
                                <select class=""myselect"" id=""dict_defaultvalueselect"" name=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('dict_defaultvalue'), this.value);"" style=""width:190px""></select>
                                <inp");
            // Dictionary properties: width, a range chosen with a dictionary picker (dict_rang),
            // and a multi-select flag. Load restores the range and then calls
            // RoadUI.Dict().setValue on it.
            WriteLiteral(@"ut type=""text"" class=""mytext"" id=""dict_defaultvalue"" style=""width:380px; margin-right:6px;"" />
                            </td>
                        </tr>
                        <tr>
                            <th style=""width:100px;"">宽度：</th>
                            <td><input type=""text"" id=""dict_width"" class=""mytext"" style=""width:150px"" /></td>
                        </tr>
                        <tr>
                            <th>选择范围：</th>
                            <td>
                                <div style=""padding-top:5px;""><input type=""text"" id=""dict_rang"" class=""mydict"" style=""width:200px;"" /></div>
                            </td>
                        </tr>
                        <tr>
                            <th>是否多选：</th>
                            <td><input type=""checkbox"" id=""dict_more"" value=""1"" style=""vertical-align:middle;"" /><label for=""dict_more"" style=""vertical-align:middle;"">是否允许多选</label></td>
                        </tr>
                  ");
            WriteLiteral(@"  </table>
                </div>
                <div id=""tabdiv_dict_events"" style=""overflow:auto; padding-top:8px;"" title=""&nbsp;&nbsp;事件&nbsp;&nbsp;"">
                    ");
            EndContext();
            BeginContext(28769, 57, false);
#line 509 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
               // The events partial for the dictionary panel, the last one. The files panel that
               // follows has no events tab.
               Write(await Html.PartialAsync("Events_SubTable.cshtml", "dict"));

#line default
#line hidden
            EndContext();
            BeginContext(28827, 1330, true);
            // Closes the dictionary panel. The files panel is a plain table with width and an
            // allowed file-type list, comma separated as the hint shows, and without tabs. Then
            // the main table closes.
            WriteLiteral(@"
                </div>
            </div>
            <script type=""text/javascript"">
                    new RoadUI.Tab({ id: ""tabdiv_dict"", replace: true, contextmenu: false });
            </script>
        </td>
    </tr>

    <tr id=""mode_files"" style=""display:none;"">
        <td colspan=""2"">
            <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
                <tr>
                    <th style=""width:100px;"">宽度：</th>
                    <td><input type=""text"" id=""files_width"" class=""mytext"" style=""width:150px"" /></td>
                </tr>
                <tr>
                    <th>文件类型：</th>
                    <td>
                        <div style=""margin-top:3px;""><input type=""text"" id=""files_filetype"" class=""mytext"" style=""width:97%"" /></div>
                        <div style=""margin-top:3px;"">格式：jpg,png,gif,doc,docx</div>
                    </td>
                </tr>
            </table>
        </td>
    </tr>

</table>
<");
            // OK runs confirm1, which writes back to the opener and closes. Cancel runs closewin,
            // which closes without touching the opener. The script opens with a RoadUI.Window
            // handle, which gives access to the opener's elements and window.
            WriteLiteral(@"div class=""buttondiv"">
    <input type=""submit"" value="" 确 定 "" onclick=""confirm1();"" class=""mybutton"" />
    <input type=""button"" class=""mybutton"" value="" 取 消 "" style=""margin-left: 5px;"" onclick=""closewin();"" />
</div>
<script type=""text/javascript"">
    var win = new RoadUI.Window();
    var eid = '");
            EndContext();
            BeginContext(30158, 15, false);
#line 589 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
          // Write HTML-encodes ViewData["eid"] before it lands inside the quoted script string.
          // This eid names the opener's field element, and the saved event scripts are matched
          // against it.
          Write(ViewData["eid"]);

#line default
#line hidden
            EndContext();
            BeginContext(30173, 124, true);
            // ele is the opener element that shows the mode title, and elehidden is
            // `<eid>_hidden`, which stores the JSON. Both are jQuery sets, so size() returns 0
            // when the element is missing, and the code then skips it.
            WriteLiteral("\';\r\n    var ele = win.getOpenerElement(eid);\r\n    var elehidden = win.getOpenerElement(eid + \"_hidden\");\r\n    var dbconn = \'");
            EndContext();
            BeginContext(30298, 18, false);
#line 591 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
             // dbconn is used only to ask the editor window for the fields of secondtable when
             // filling the linkage field select.
             Write(ViewData["dbconn"]);

#line default
#line hidden
            EndContext();
            BeginContext(30316, 27, true);
            WriteLiteral("\';\r\n    var secondtable = \'");
            EndContext();
            BeginContext(30344, 23, false);
#line 592 "D:\Projects\LorbeRiaCore2.0\DotNetCore\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
                 // secondtable also goes into every saved JSON, next to editmode and scripts.
                 Write(ViewData["secondtable"]);

#line default
#line hidden
            EndContext();
            BeginContext(30367, 17613, true);
            // scripts holds the event script entries ({id, name, elementName, script}) that the
            // load code, loadEvent, setEvent and confirm1 share. Save writes the array as it
            // stands. The opener window is the subtable settings window, and its parent is the
            // editor window, which supplies option lists and helpers. All defaultvalueselect and
            // valuetype selects are filled at once by name and then reset to the empty value.
            // Saved JSON is read only when the hidden element exists and is not empty.
            WriteLiteral(@"';
    var editjsonpublic = {};
    var scripts = [];
    var editorWin = null;//编辑器窗口
    var subtableWin = null;//子表设置窗口
    $(function () {
        subtableWin = win.getOpenerWindow();
        if (subtableWin) {
            editorWin = subtableWin.parent;
        }
        $(""[name='defaultvalueselect']"").html(editorWin.getDefaultValueOptions()).val('');
        $(""[name='valuetype']"").html(editorWin.getValueTypeOptions()).val('');
        $(""#select_Linkage_Field"").html('<option value=""""></option>' + editorWin.getFields(dbconn, secondtable, ''));

        //加载事件下拉选项
        if ($(""[id^='event_name'"").size() > 0) {
            $(""[id^='event_name'"").html(editorWin.getEventsOptions());
        }
        if (elehidden.size() > 0) {
            var jsonstr = elehidden.val();
            if (jsonstr.length > 0) {
                var editjson = JSON.parse(jsonstr);
                var editmode = editjson.editmode;
                editjsonpublic = editjson;
                $(""#editmode"").");
            // Restoring starts by selecting the saved mode and showing only its row. scripts falls
            // back to an empty array. The loop puts into the mode's event controls the first entry
            // whose elementName equals eid and whose script is not blank, then stops. For example,
            // with editmode "text" and eid f1, that entry fills #event_name_text_f1 and
            // #event_script_text_f1.
            WriteLiteral(@"val(editmode);
                $(""#mode_"" + editmode).show();
                scripts = editjson.scripts || [];
                //初始加载事件脚本
                for (var i = 0; i < scripts.length; i++)
                {
                    if (scripts[i].elementName == eid && scripts[i].script && $.trim(scripts[i].script).length > 0) {
                        $(""#event_name_"" + editmode + ""_"" + eid).val(scripts[i].name);
                        $(""#event_script_"" + editmode + ""_"" + eid).val(RoadUI.Core.unescape(scripts[i].script));
                        break;
                    }
                }
                switch (editmode) {
                    case ""text"":
                        $(""#text_defaultvalue"").val(RoadUI.Core.unescape(editjson.text_defaultvalue));
                        $(""#text_defaultvalueselect"").val(RoadUI.Core.unescape(editjson.text_defaultvalue));
                        $(""#text_valuetype"").val(editjson.text_valuetype);
                        $(""#text_maxlength"").val");
            // Text mode: the default value goes into both the text box and its preset select,
            // unescaped. The read-only box is checked only when the stored value is the string
            // "1".
            WriteLiteral(@"(editjson.text_maxlength);
                        $(""#text_width"").val(editjson.text_width);
                        $(""#text_readonly"").prop(""checked"", editjson.text_readonly && ""1"" == editjson.text_readonly)
                        break;
                    case ""textarea"":
                        $(""#textarea_defaultvalue"").val(RoadUI.Core.unescape(editjson.textarea_defaultvalue));
                        $(""#textarea_defaultvalueselect"").val(RoadUI.Core.unescape(editjson.textarea_defaultvalue));
                        $(""#textarea_valuetype"").val(editjson.textarea_valuetype);
                        $(""#textarea_maxlength"").val(editjson.textarea_maxlength);
                        $(""#textarea_width"").val(editjson.textarea_width);
                        $(""#textarea_height"").val(editjson.textarea_height);
                        break;
                    case ""select"":
                        $(""#select_defaultvalue"").val(RoadUI.Core.unescape(editjson.select_defaultvalue));
            ");
            // Select mode: the data-source radio is found by its saved value. The SQL and
            // expression texts are unescaped, the checkboxes are checked only when the value is
            // "1", and the value field falls back to id.
            WriteLiteral(@"            $(""#select_defaultvalueselect"").val(RoadUI.Core.unescape(editjson.select_defaultvalue));
                        $(""#select_width"").val(editjson.select_width);
                        $(""input[name='select_ds'][value='"" + editjson.select_ds + ""']"").prop(""checked"", true);
                        $(""#select_ds_dict"").val(editjson.select_ds_dict);
                        $(""#select_ds_sql"").val(RoadUI.Core.unescape(editjson.select_ds_sql));
                        $(""#select_ds_string"").val(RoadUI.Core.unescape(editjson.select_ds_string));
                        $(""#select_hasempty"").prop(""checked"", ""1"" == editjson.select_hasempty);
                        $(""#select_ds_dict_ischild"").prop(""checked"", ""1"" == editjson.select_ds_dict_ischild);
                        $(""#select_ds_dict_valuefield"").val(editjson.select_ds_dict_valuefield || 'id');
                        $(""#select_Linkage_Field"").val(editjson.select_Linkage_Field);
                        $(""input[name='select_Linkage_Source");
            // The linkage source radio is also found by value, and the connection row is shown
            // only for "sql". The dictionary picker is given its value through
            // RoadUI.Dict().setValue after the input's value has been set.
            WriteLiteral(@"'][value='"" + editjson.select_Linkage_Source + ""']"").prop(""checked"", true);
                        $(""#select_Linkage_Source_sql_conn"").val(editjson.select_Linkage_Source_sql_conn);
                        $(""#select_Linkage_Source_text"").val(RoadUI.Core.unescape(editjson.select_Linkage_Source_text));
                        
                        if (""sql"" == editjson.select_Linkage_Source)
                        { 
                            $(""#select_Linkage_Source_sql_link"").show();
                        }
                        new RoadUI.Dict().setValue($(""#select_ds_dict""));
                        new RoadUI.Dict().setValue($(""#select_ds_dict""));
                        break;
                    case ""checkbox"":
                        $(""#checkbox_defaultvalue"").val(RoadUI.Core.unescape(editjson.checkbox_defaultvalue));
                        $(""#checkbox_defaultvalueselect"").val(RoadUI.Core.unescape(editjson.checkbox_defaultvalue));
                        $(""input[name='chec");
            // Checkbox mode mirrors select mode without linkage. Here the value field is restored
            // after the dictionary picker is set up.
            WriteLiteral(@"kbox_ds'][value='"" + editjson.checkbox_ds + ""']"").prop(""checked"", true);
                        $(""#checkbox_ds_dict"").val(editjson.checkbox_ds_dict);
                        $(""#checkbox_ds_sql"").val(RoadUI.Core.unescape(editjson.checkbox_ds_sql));
                        $(""#checkbox_ds_string"").val(RoadUI.Core.unescape(editjson.checkbox_ds_string));
                        new RoadUI.Dict().setValue($(""#checkbox_ds_dict""));
                        $(""#checkbox_ds_dict_valuefield"").val(editjson.checkbox_ds_dict_valuefield || 'id');
                        break;
                    case ""radio"":
                        $(""#radio_defaultvalue"").val(RoadUI.Core.unescape(editjson.radio_defaultvalue));
                        $(""#radio_defaultvalueselect"").val(RoadUI.Core.unescape(editjson.radio_defaultvalue));
                        $(""input[name='radio_ds'][value='"" + editjson.radio_ds + ""']"").prop(""checked"", true);
                        $(""#radio_ds_dict"").val(editjson.radio_ds_dict);
       ");
            // Radio mode reads the SQL and expression texts without unescape. confirm1 also saves
            // these two radio fields without escape, so load and save agree only while both stay
            // that way.
            WriteLiteral(@"                 $(""#radio_ds_sql"").val(editjson.radio_ds_sql);
                        $(""#radio_ds_string"").val(editjson.radio_ds_string);
                        new RoadUI.Dict().setValue($(""#radio_ds_dict""));
                        $(""#radio_ds_dict_valuefield"").val(editjson.radio_ds_dict_valuefield || 'id');
                        break;
                    case ""datetime"":
                        $(""#datetime_defaultvalue"").val(RoadUI.Core.unescape(editjson.datetime_defaultvalue));
                        $(""#datetime_defaultvalueselect"").val(RoadUI.Core.unescape(editjson.datetime_defaultvalue));
                        $(""#datetime_width"").val(editjson.datetime_width);
                        $(""#datetime_min"").val(editjson.datetime_min);
                        $(""#datetime_max"").val(editjson.datetime_max);
                        $(""#datetime_istime"").prop(""checked"", ""1"" == editjson.datetime_istime);
                        $(""#datetime_format"").val(editjson.datetime_format);
        ");
            // Date-time values are restored as stored, apart from the unescaped default value. In
            // org mode the range radio is found by its saved value.
            WriteLiteral(@"                break;
                    case ""org"":
                        $(""#org_defaultvalue"").val(RoadUI.Core.unescape(editjson.org_defaultvalue));
                        $(""#org_defaultvalueselect"").val(RoadUI.Core.unescape(editjson.org_defaultvalue));
                        $(""#org_width"").val(editjson.org_width);
                        $(""input[name='org_rang'][value='"" + editjson.org_rang + ""']"").prop(""checked"", true);
                        $(""#org_rang1"").val(editjson.org_rang1);
                        new RoadUI.Member().setValue($(""#org_rang1""));
                        var org_type = editjson.org_type;
                        if (org_type) {
                            $(""input[name='org_type']"").each(function () {
                                if (org_type.indexOf(',' + $(this).val() + ',') >= 0) {
                                    $(this).prop('checked', true);
                                }
                            });
                        }
              ");
            // Org types are matched against the comma-wrapped saved string. For example,
            // ",dept,user," checks dept and user, and because the commas are part of the match,
            // one type name never matches inside another. The dict and files modes then restore
            // their few fields.
            WriteLiteral(@"          $(""#org_more"").prop(""checked"", ""1"" == editjson.org_more);
                        break;
                    case ""dict"":
                        $(""#dict_defaultvalue"").val(RoadUI.Core.unescape(editjson.dict_defaultvalue));
                        $(""#dict_defaultvalueselect"").val(RoadUI.Core.unescape(editjson.dict_defaultvalue));
                        $(""#dict_width"").val(editjson.dict_width);
                        $(""#dict_rang"").val(editjson.dict_rang);
                        new RoadUI.Dict().setValue($(""#dict_rang""));
                        $(""#dict_more"").prop(""checked"", ""1"" == editjson.dict_more);
                        break;
                    case ""files"":
                        $(""#files_width"").val(editjson.files_width);
                        $(""#files_filetype"").val(editjson.files_filetype);
                        break;
                }
            }
        }
    });
    function insertElementText(e, value) {
        editorWin.insertElementText(e, valu");
            // loadEvent returns whether a script entry was found. It returns false at once when
            // the event name is empty or scripts is not an array. It looks for an entry whose name
            // matches and whose elementName equals the page's eid. The script goes, unescaped,
            // into event_script_<model>_<eid1>, and that textarea is cleared when nothing matches.
            WriteLiteral(@"e);
    }
    function loadEvent(eventName, eid1, model) {
        var isIn = false;
        if (!eventName || eventName.length == 0) {
            return isIn;
        }
        if (!$.isArray(scripts)) {
            return isIn;
        }
        for (var i = 0; i < scripts.length; i++) {
            if (scripts[i].name == eventName && scripts[i].elementName == eid)
            {
                $(""#event_script_"" + model + ""_"" + eid1).val(scripts[i].script && scripts[i].script.length > 0 ?
                    RoadUI.Core.unescape(scripts[i].script) : """");
                isIn = true;
                break;
            }
        }
        if (!isIn)
        {
            $(""#event_script_"" + model + ""_"" + eid1).val("""");
        }
        return isIn;
    }
    function setEvent(value, eid1, model) {
        var isEmpty = !value || $.trim(value).length == 0;
        var eventName = $(""#event_name_"" + model + ""_"" + eid1).val() || """";
        if(!eventName || $.trim(eventName).lengt");
            // setEvent shows an alert and stops when no event is selected. If a blank value meets
            // an existing entry, it calls scripts.remove on that entry and returns. Otherwise the
            // matching entry gets the escaped script and an upper-cased new id if it has none. A
            // new entry is pushed only when none matched and the value is not blank, so a blank
            // value with no match changes nothing.
            WriteLiteral(@"h==0){
            alert('请选择事件!');
            return;
        }
        var js = value;
        var isIn = false;
        for (var i = 0; i < scripts.length; i++) {
            if (scripts[i].name == eventName && scripts[i].elementName == eid) {
                if(isEmpty){
                    scripts.remove(scripts[i]);
                    return;
                }
                scripts[i].script = RoadUI.Core.escape(js);
                if (!scripts[i].id) {
                    scripts[i].id = RoadUI.Core.newid(false).toUpperCase();
                }
                isIn = true;
                break;
            }
        }

        if (!isIn && !isEmpty) {
            scripts.push({
                ""id"": RoadUI.Core.newid(false).toUpperCase(),
                ""name"": eventName,
                ""elementName"": eid,
                ""script"": RoadUI.Core.escape(js)
            });
        }
    }

    function editmode_change(mode) {
        $(""#maintable tr[id^='mode_']"").");
            // editmode_change hides every row in maintable whose id starts with mode_ and then
            // shows the chosen one. An empty mode shows nothing, because no row has the id
            // "mode_".
            WriteLiteral(@"hide();
        $(""#mode_"" + mode).show();
    }

    function confirm1() {
        var mode = $(""#editmode"").val();
        var editjson = {};
        var edittxt = """";
        editjson.editmode = mode;
        editjson.secondtable = secondtable;
        editjson.scripts = scripts;
        switch (mode) {
            case ""text"":
                edittxt = ""文本框"";
                editjson.text_defaultvalue = RoadUI.Core.escape($(""#text_defaultvalue"").val() || '');
                editjson.text_valuetype = $(""#text_valuetype"").val() || '';
                editjson.text_maxlength = $(""#text_maxlength"").val() || '';
                editjson.text_width = $(""#text_width"").val() || '';
                editjson.text_readonly = $(""#text_readonly"").prop(""checked"") ? ""1"" : ""0"";
                break;
            case ""textarea"":
                edittxt = ""文本域"";
                editjson.textarea_defaultvalue = RoadUI.Core.escape($(""#textarea_defaultvalue"").val() || '');
                editjson.tex");
            // confirm1 builds a new object holding editmode, secondtable, scripts and only the
            // chosen mode's keys, so switching modes and saving drops the old mode's settings.
            // Free-text fields are escaped. Flags become "1"/"0", and missing values mostly become
            // empty strings. edittxt is the display title written to the visible opener element.
            // With an empty mode no case runs, and the title stays empty.
            WriteLiteral(@"tarea_valuetype = $(""#textarea_valuetype"").val() || '';
                editjson.textarea_maxlength = $(""#textarea_maxlength"").val() || '';
                editjson.textarea_width = $(""#textarea_width"").val() || '';
                editjson.textarea_height = $(""#textarea_height"").val() || '';
                break;
            case ""select"":
                edittxt = ""下拉选择"";
                editjson.select_width = $(""#select_width"").val() || '';
                editjson.select_ds = $("":checked[name='select_ds']"").val() || '';
                editjson.select_ds_dict = $(""#select_ds_dict"").val() || '';
                editjson.select_ds_sql = RoadUI.Core.escape($(""#select_ds_sql"").val() || '');
                editjson.select_ds_string = RoadUI.Core.escape($(""#select_ds_string"").val() || '');
                editjson.select_hasempty = $(""#select_hasempty"").prop(""checked"") ? ""1"" : ""0"";
                editjson.select_defaultvalue = RoadUI.Core.escape($(""#select_defaultvalue"").val() || """");
        ");
            // The select mode's value field falls back to id, the same default that load uses, so
            // an untouched select saves id.
            WriteLiteral(@"        editjson.select_ds_dict_ischild = $(""#select_ds_dict_ischild"").prop(""checked"") ? ""1"" : ""0"";
                editjson.select_ds_dict_valuefield = $(""#select_ds_dict_valuefield"").val() || 'id';
                editjson.select_Linkage_Field = $(""#select_Linkage_Field"").val() || '';
                editjson.select_Linkage_Source = $("":checked[name='select_Linkage_Source']"").val() || '';
                editjson.select_Linkage_Source_sql_conn = $(""#select_Linkage_Source_sql_conn"").val() || '';
                editjson.select_Linkage_Source_text = RoadUI.Core.escape($(""#select_Linkage_Source_text"").val() || '');
                break;
            case ""checkbox"":
                edittxt = ""复选框"";
                editjson.checkbox_defaultvalue = RoadUI.Core.escape($(""#checkbox_defaultvalue"").val() || """");
                editjson.checkbox_ds = $("":checked[name='checkbox_ds']"").val();
                editjson.checkbox_ds_dict = $(""#checkbox_ds_dict"").val();
                editjson.checkbox_ds_dict");
            // Checkbox mode escapes its SQL and expression texts, while radio mode stores its SQL
            // and expression texts as typed. This matches how each mode reads them back.
            WriteLiteral(@"_valuefield = $(""#checkbox_ds_dict_valuefield"").val() || ""id"";
                editjson.checkbox_ds_sql = RoadUI.Core.escape($(""#checkbox_ds_sql"").val() || """");
                editjson.checkbox_ds_string = RoadUI.Core.escape($(""#checkbox_ds_string"").val() || """");
                break;
            case ""radio"":
                edittxt = ""单选框"";
                editjson.radio_defaultvalue = RoadUI.Core.escape($(""#radio_defaultvalue"").val() || """");
                editjson.radio_ds = $("":checked[name='radio_ds']"").val() || """";
                editjson.radio_ds_dict = $(""#radio_ds_dict"").val() || """";
                editjson.radio_ds_dict_valuefield = $(""#radio_ds_dict_valuefield"").val() || ""id"";
                editjson.radio_ds_sql = $(""#radio_ds_sql"").val() || """";
                editjson.radio_ds_string = $(""#radio_ds_string"").val() || """";
                break;
            case ""datetime"":
                edittxt = ""日期时间"";
                editjson.datetime_defaultvalue = RoadUI.Core.escape($(");
            // Date-time fields are stored as typed. For org types, the string starts as "," and
            // gets each checked value plus a comma. For example, checking unit and user gives
            // ",unit,user,", and checking none leaves ",", which load then matches against
            // nothing.
            WriteLiteral(@"""#datetime_defaultvalue"").val() || """");
                editjson.datetime_width = $(""#datetime_width"").val() || """";
                editjson.datetime_min = $(""#datetime_min"").val() || """";
                editjson.datetime_max = $(""#datetime_max"").val() || """";
                editjson.datetime_istime = $(""#datetime_istime"").prop(""checked"") ? ""1"" : ""0"";
                editjson.datetime_format = $(""#datetime_format"").val() || """";
                break;
            case ""org"":
                edittxt = ""组织架构"";
                editjson.org_defaultvalue = RoadUI.Core.escape($(""#org_defaultvalue"").val() || """");
                editjson.org_width = $(""#org_width"").val() || """";
                editjson.org_rang = $("":checked[name='org_rang']"").val() || """";
                editjson.org_rang1 = $(""#org_rang1"").val() || """";
                var org_type = "","";
                $("":checked[name='org_type']"").each(function () {
                    org_type += $(this).val() + "","";
                });
       ");
            // After the switch, the title is copied into the JSON and into the visible opener
            // element. The JSON string replaces the hidden element's value, and the window closes.
            // The opener therefore sees both values only after OK.
            WriteLiteral(@"         editjson.org_type = org_type;
                editjson.org_more = $(""#org_more"").prop(""checked"") ? ""1"" : ""0"";
                break;
            case ""dict"":
                edittxt = ""数据字典"";
                editjson.dict_defaultvalue = RoadUI.Core.escape($(""#dict_defaultvalue"").val() || """");
                editjson.dict_width = $(""#dict_width"").val() || """";
                editjson.dict_rang = $(""#dict_rang"").val() || """";
                editjson.dict_more = $(""#dict_more"").prop(""checked"") ? ""1"" : ""0"";
                break;
            case ""files"":
                edittxt = ""附件"";
                editjson.files_width = $(""#files_width"").val();
                editjson.files_filetype = $(""#files_filetype"").val();
                break;
        }

        editjson.title = edittxt;
        if (ele.size() > 0) {
            ele.val(edittxt);
        }
        if (elehidden.size() > 0) {
            elehidden.val(JSON.stringify(editjson));
        }
        win.close();
       ");
            // testSql only forwards to the editor window, which holds the logic for testing a
            // query against a connection.
            WriteLiteral(@" return false;
    }

    function closewin() {
        win.close();
        return false;
    }

    function testSql(sql, connId)
    {
        editorWin.testSql(sql, connId);
    }
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The framework fills these properties through RazorInject before ExecuteAsync runs. Their
        /// setters are private, so page code cannot replace them.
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
        /// Html is the helper the page body uses, for PartialAsync on the event panels and for Raw
        /// on the connection options.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
