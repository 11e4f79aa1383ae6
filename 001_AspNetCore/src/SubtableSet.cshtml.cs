/*
 * Renders the settings dialog for one column of a sub-table in a form designer: a mode picker, one
 * hidden panel of inputs per edit mode, and a page script that reads and writes a JSON string held
 * in the opener's hidden field. On the server, the page writes its markup in order, awaits an
 * events partial for each tabbed mode, and inserts five ViewData values: raw option markup for
 * connections and form types, and eid, dbconn and secondtable inside script string literals. In
 * the browser, the ready handler finds the editor window as the parent of the opener window and
 * fills the shared dropdowns from it. It then parses the saved JSON, shows the saved mode's row
 * and restores that mode's fields. setEvent and loadEvent keep the shared scripts array in step
 * with the event inputs. confirm1 builds a new object from the active mode's fields plus scripts,
 * writes it back to the opener and closes the dialog.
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
#line 1 "D:\开发\内部系统\RF2.12\LorbeRiaCoreMVC\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
    /// <summary>
    /// Ties this page class to the view path and records a SHA1 checksum of its source, so the
    /// hosting runtime can match the class to that view file.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"d2b4bbe97fea6178977585a3a02052874a9ce8ab", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/SubtableSet.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_SubtableSet : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole dialog in one pass: literal markup, empty attributes, raw ViewData
        /// option lists, encoded ViewData values and the awaited events partials, in document
        /// order. Each awaited partial must finish before the next literal is written, or its
        /// output would land in the wrong panel.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The outer table's id, maintable, is what editmode_change searches for rows whose id
            // begins with mode_. The editmode select calls editmode_change on every change, so
            // each option value must equal the suffix of a mode_ row id; for example, choosing
            // "select" shows tr#mode_select and hides the rest.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""98%"" style=""margin-top:6px;"" class=""formtable"" id=""maintable"">
    <tr>
        <th style=""width:100px;"">编辑模式：</th>
        <td>
            <select class=""myselect"" id=""editmode"" style=""width:227px"" onchange=""editmode_change(this.value);"">
                <option");
            // Emits the first option with a value attribute that has zero value parts, so the
            // option renders with an empty value. With no saved JSON this blank option stays
            // selected, no mode row is visible, and confirm1 would store an empty editmode and an
            // empty title.
            BeginWriteAttribute("value", " value=\"", 326, "\"", 334, 0);
            // Closes the empty value attribute opened just above; each BeginWriteAttribute in this
            // page is paired with an EndWriteAttribute.
            EndWriteAttribute();
            // Every mode row starts with display:none, and only the ready handler (for the saved
            // mode) or editmode_change reveals one. Field ids in the text row carry the text_
            // prefix, and the script's "text" cases read and write those same ids.
            WriteLiteral(@"></option>
                <option value=""text"">文本框</option>
                <option value=""textarea"">文本域</option>
                <option value=""select"">下拉选择</option>
                <option value=""checkbox"">复选框</option>
                <option value=""radio"">单选框</option>
                <option value=""datetime"">日期时间</option>
                <option value=""org"">组织架构选择</option>
                <option value=""dict"">数据字典选择</option>
                <option value=""popdiv"">弹出层选择</option>
                <option value=""files"">附件</option>
                <option value=""hidden"">隐藏域</option>
            </select>
        </td>
    </tr>
    <tr id=""mode_text"" style=""display:none;"">
        <td colspan=""2"">
            <div id=""tabdiv_text"" style=""width:100%;"">
                <div id=""tabdiv_text_base"" style=""padding-bottom:8px; padding-top:8px;"" title=""&nbsp;&nbsp;属性&nbsp;&nbsp;"">
                    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
                 ");
            // Each mode's defaultvalueselect shares the name defaultvalueselect, so the ready
            // handler fills all of them at once from editorWin.getDefaultValueOptions(). Picking
            // an option passes its value to insertElementText for the matching text input. Only
            // the text input is read on save; the select is just an entry aid.
            WriteLiteral(@"       <tr>
                            <th style=""width:100px;"">默认值：</th>
                            <td>
                                <select class=""myselect"" id=""text_defaultvalueselect"" name=""defaultvalueselect"" onchange=""insertElementText(document.getElementById('text_defaultvalue'), this.value);"" style=""width:190px""></select>
                                <input type=""text"" class=""mytext"" id=""text_defaultvalue"" style=""width:380px; margin-right:6px;"" />
                            </td>
                        </tr>
                        <tr>
                            <th>值类型：</th>
                            <td>
                                <select style=""margin-right:10px;"" class=""myselect"" id=""text_valuetype"" name=""valuetype""></select>
                                格式：<input type=""text"" style=""width:150px"" id=""text_format"" name=""text_format"" class=""mytext"" />
                                <input type=""checkbox"" name=""hasselect2"" id=""text_readonly"" value=""1"" style=""");
            // text_readonly is saved as "1" or "0" and restored as checked only when the stored
            // value equals "1". text_maxlength, text_width and text_format are stored as the
            // strings typed, with an empty string when blank, and are not checked as numbers.
            WriteLiteral(@"margin-left:15px;"" />
                                <label for=""text_readonly"">只读</label>
                            </td>
                        </tr>
                        <tr>
                            <th>最大字符数：</th>
                            <td><input type=""text"" id=""text_maxlength"" class=""mytext"" style=""width:150px"" /></td>
                        </tr>
                        <tr>
                            <th>宽度：</th>
                            <td><input type=""text"" id=""text_width"" class=""mytext"" style=""width:150px"" /></td>
                        </tr>
                    </table>
                </div>
                <div id=""tabdiv_text_event"" style=""overflow:auto; padding-top:8px;"" title=""&nbsp;&nbsp;事件&nbsp;&nbsp;"">
                    ");
            // Renders the events partial with the mode string as its model. The page script looks
            // up elements with ids event_name_<mode>_<eid> and event_script_<mode>_<eid>, so the
            // string passed here must match that mode segment; with eid F1, "text" gives
            // event_script_text_F1.
            Write(await Html.PartialAsync("Events_SubTable.cshtml", @"text"));
            // Closes the text mode's tab container; the script right after it passes the container
            // id tabdiv_text to RoadUI.Tab, with its two child divs each carrying a title.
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
                                <select class=""myselect"" id=""textarea_defaultvalueselect"" name=""defaultvalueselect"" onchange=""insertElementText(document.getElementById('textarea_defaultvalue'), this.value);"" style=""width:190px""></select>
                                <input type=""tex");
            // The textarea mode mirrors the text mode without the format and read-only inputs, and
            // adds a height input. Its valuetype select is named valuetype, so the ready handler
            // fills it together with the text mode's list from editorWin.getValueTypeOptions().
            WriteLiteral(@"t"" class=""mytext"" id=""textarea_defaultvalue"" style=""width:380px; margin-right:6px;"" />
                            </td>
                        </tr>
                        <tr>
                            <th>值类型：</th>
                            <td><select class=""myselect"" id=""textarea_valuetype"" name=""valuetype""></select></td>
                        </tr>
                        <tr>
                            <th>最大字符数：</th>
                            <td><input type=""text"" id=""textarea_maxlength"" class=""mytext"" style=""width:150px"" /></td>
                        </tr>
                        <tr>
                            <th>宽度：</th>
                            <td><input type=""text"" id=""textarea_width"" class=""mytext"" style=""width:150px"" /></td>
                        </tr>
                        <tr>
                            <th>高度：</th>
                            <td><input type=""text"" id=""textarea_height"" class=""mytext"" style=""width:150px"" /></td>
                     ");
            // Ends the textarea property table. textarea_width and textarea_height are saved as
            // raw strings, with an empty string when blank.
            WriteLiteral(@"   </tr>
                    </table>
                </div>
                <div id=""tabdiv_textarea_event"" style=""overflow:auto; padding-top:8px;"" title=""&nbsp;&nbsp;事件&nbsp;&nbsp;"">
                    ");
            // Events partial for the textarea mode; the model "textarea" becomes the mode segment
            // of its event element ids.
            Write(await Html.PartialAsync("Events_SubTable.cshtml", @"textarea"));
            // The textarea tab container is passed to RoadUI.Tab by id right after it closes, the
            // same way as the text mode's container.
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
                                <select class=""myselect"" id=""select_defaultvalueselect"" name=""defaultvalueselect"" onchange=""insertElementText(document.getElementById('select_defaultvalue'), this.value);"" style=""width:190px""></select>
   ");
            // select_hasempty and select_select2 are each saved as "1" or "0", and on load each is
            // checked only when the stored value equals "1".
            WriteLiteral(@"                             <input type=""text"" class=""mytext"" id=""select_defaultvalue"" style=""width:380px; margin-right:6px;"" />
                            </td>
                        </tr>
                        <tr>
                            <th style=""width:110px;"">宽度：</th>
                            <td>
                                <input type=""text"" id=""select_width"" class=""mytext"" style=""width:150px"" />
                                <input type=""checkbox"" name=""select_hasempty"" id=""select_hasempty"" value=""1"" style=""margin-left:15px;"" />
                                <label for=""select_hasempty"">是否添加空选项</label>
                                <input type=""checkbox"" name=""select_select2"" id=""select_select2"" value=""1"" style=""margin-left:15px;"" />
                                <label for=""select_select2"">可搜索(select2)</label>
                            </td>
                        </tr>
                        <tr>
                            <th><input type=""radio"" value=""s");
            // The three radios named select_ds choose the data source. confirm1 saves only the
            // checked radio's value (select_dsdict, select_dssql or select_dsstring) as select_ds,
            // but it also saves the contents of all three source inputs. On load, the radio whose
            // value equals the stored select_ds is checked.
            WriteLiteral(@"elect_dsdict"" name=""select_ds"" id=""select_ds1"" /><label for=""select_ds1"">数据源(字典):</label></th>
                            <td>
                                <input type=""text"" class=""mydict"" id=""select_ds_dict"" more=""0""");
            // The dictionary picker input starts with an empty value attribute. On load, the saved
            // dictionary value is put into it and RoadUI.Dict().setValue is called on the element.
            BeginWriteAttribute("value", " value=\"", 7826, "\"", 7834, 0);
            // Closes the empty value attribute of select_ds_dict.
            EndWriteAttribute();
            // select_ds_dict_ischild is saved as "1" or "0". select_ds_dict_valuefield falls back
            // to "id" both on save and on restore, so an entry saved without this key reopens with
            // "id" selected.
            WriteLiteral(@" style=""width:200px;"" />
                                &nbsp;&nbsp;<input type=""checkbox"" id=""select_ds_dict_ischild"" value=""1"" /><label for=""select_ds_dict_ischild"" >是否加载下级</label>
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
                        <tr>
                            <th><input type=""radio"" value=""select_dssql"" name=""select_ds"" id=""select_ds2"" /><label for=""select_ds2"">数据源(SQL):</label></th>
               ");
            // The SQL and expression texts are passed through RoadUI.Core.escape on save and
            // RoadUI.Core.unescape on load, so what is stored in the hidden JSON is the escaped
            // form, not the typed text. The expression format pairs text with value by commas and
            // separates pairs by semicolons.
            WriteLiteral(@"             <td>
                                <div><textarea cols=""1"" rows=""1"" class=""mytextarea"" id=""select_ds_sql"" style=""width:99%; height:65px;""></textarea></div>
                                <div style=""margin:3px 0;"">格式：SELECT 值字段,标题字段 FROM 表名 WHERE 条件</div>
                            </td>
                        </tr>
                        <tr>
                            <th><input type=""radio"" value=""select_dsstring"" name=""select_ds"" id=""select_ds3"" /><label for=""select_ds3"">数据源(表达式):</label></th>
                            <td>
                                <div><textarea cols=""1"" rows=""1"" class=""mytextarea"" id=""select_ds_string"" style=""width:99%; height:65px;""></textarea></div>
                                <div>
                                    <div style=""margin:3px 0; float:left; "">格式：选项文本1,选项值1;选项文本2,选项值2</div>
                                </div>
                            </td>
                        </tr>
                        <tr>
                    ");
            // select_Linkage_Field gets a blank option plus editorWin.getFields(dbconn,
            // secondtable, '') on load, so its choices come from the same sub-table. Clicking the
            // sql source radio shows the connection row, and clicking url or dict hides it; only
            // the checked source value is saved.
            WriteLiteral(@"        <th>联动：</th>
                            <td>
                                字段：<select id=""select_Linkage_Field"" class=""myselect"" style=""width:180px;""></select>
                                <span style=""margin-left:8px;"">
                                    <label>选项来源：</label><input type=""radio"" onclick=""$('#select_Linkage_Source_sql_link').show();"" value=""sql"" id=""select_Linkage_Source_sql"" name=""select_Linkage_Source"" /><label for=""select_Linkage_Source_sql"">SQL</label>
                                    <input type=""radio"" value=""url"" id=""select_Linkage_Source_url"" onclick=""$('#select_Linkage_Source_sql_link').hide();"" name=""select_Linkage_Source"" /><label for=""select_Linkage_Source_url"">URL</label>
                                    <input type=""radio"" value=""dict"" id=""select_Linkage_Source_dict"" onclick=""$('#select_Linkage_Source_sql_link').hide();"" name=""select_Linkage_Source"" /><label for=""select_Linkage_Source_dict"">数据字典下级</label>
                                </span>
       ");
            // This connection row starts hidden. It becomes visible only through a click on the
            // sql radio or when the ready handler restores a saved source of "sql".
            WriteLiteral(@"                         <div style=""margin-top:6px; display:none;"" id=""select_Linkage_Source_sql_link"">
                                    数据连接：<select class=""myselect"" id=""select_Linkage_Source_sql_conn""><option");
            // The connection select opens with an option whose value is empty, so no connection is
            // chosen unless a saved id matches one of the options that follow.
            BeginWriteAttribute("value", " value=\"", 11122, "\"", 11130, 0);
            // Closes the empty value attribute of the blank connection option.
            EndWriteAttribute();
            // Closes the blank option before the connection options are inserted.
            WriteLiteral("></option>");
#nullable restore
#line 127 "D:\开发\内部系统\RF2.12\LorbeRiaCoreMVC\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
                                                                                                                              // connOptions is written through Html.Raw, so the
                                                                                                                              // ViewData string goes into the select as markup
                                                                                                                              // without HTML encoding and has to be option
                                                                                                                              // elements already for the list to work.
                                                                                                                              Write(Html.Raw(ViewData["connOptions"]));

#line default
#line hidden
#nullable disable
            // The test button reads the linkage textarea and the selected connection id when
            // clicked and hands both to testSql, which forwards them to editorWin.testSql. The
            // textarea is saved escaped as select_Linkage_Source_text and unescaped on load.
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
            // Events partial for the select mode; "select" is the mode segment of its event
            // element ids.
            Write(await Html.PartialAsync("Events_SubTable.cshtml", @"select"));
            // The select mode's tab container is passed to RoadUI.Tab by id right after it closes.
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
                                <select class=""myselect"" id=""checkbox_defaultvalueselect"" name=""defaultvalueselect"" onchange=""insertElementText(document.getElementById('checkbox_defaultvalue'), this.value);"" style=""width:190px""></sele");
            // The checkbox mode has the same three data source kinds as the select mode, with
            // radios named checkbox_ds, but has no child-loading, empty-option, searchable or
            // linkage settings.
            WriteLiteral(@"ct>
                                <input type=""text"" class=""mytext"" id=""checkbox_defaultvalue"" style=""width:380px; margin-right:6px;"" />
                            </td>
                        </tr>
                        <tr>
                            <th style=""width:110px;""><input type=""radio"" value=""checkbox_dsdict"" name=""checkbox_ds"" id=""checkbox_ds1"" /><label for=""checkbox_ds1"">数据源(字典):</label></th>
                            <td>
                                <input type=""text"" class=""mydict"" id=""checkbox_ds_dict"" more=""0""");
            // Empty starting value for the checkbox dictionary picker; on load the saved value is
            // set and RoadUI.Dict().setValue is called on it.
            BeginWriteAttribute("value", " value=\"", 13567, "\"", 13575, 0);
            // Closes the empty value attribute of checkbox_ds_dict.
            EndWriteAttribute();
            // The value field falls back to "id" on save and on restore.
            WriteLiteral(@" style=""width:200px;"" />
                                &nbsp;&nbsp;值字段：<select class=""myselect"" id=""checkbox_ds_dict_valuefield"">
                                    <option value=""id"">Id</option>
                                    <option value=""code"">唯一代码</option>
                                    <option value=""value"">值</option>
                                    <option value=""title"">标题</option>
                                    <option value=""note"">备注</option>
                                    <option value=""other"">其他</option>
                                </select>
                            </td>
                        </tr>
                        <tr>
                            <th><input type=""radio"" value=""checkbox_dssql"" name=""checkbox_ds"" id=""checkbox_ds2"" /><label for=""checkbox_ds2"">数据源(SQL):</label></th>
                            <td>
                                <div><textarea cols=""1"" rows=""1"" class=""mytextarea"" id=""checkbox_ds_sql"" style=""width:99%; height:7");
            // Like the select mode, the checkbox SQL and expression texts are escaped on save and
            // unescaped on load.
            WriteLiteral(@"0px;""></textarea></div>
                                <div style=""margin:3px 0;"">格式：SELECT 值字段,标题字段 FROM 表名 WHERE 条件</div>
                            </td>
                        </tr>
                        <tr>
                            <th><input type=""radio"" value=""checkbox_dsstring"" name=""checkbox_ds"" style=""vertical-align:middle;"" id=""checkbox_ds3"" /><label style=""vertical-align:middle;"" for=""checkbox_ds3"">数据源(表达式):</label></th>
                            <td>
                                <div><textarea cols=""1"" rows=""1"" class=""mytextarea"" id=""checkbox_ds_string"" style=""width:99%; height:70px;""></textarea></div>
                                <div>
                                    <div style=""margin:3px 0;"">格式：选项文本1,选项值1;选项文本2,选项值2</div>
                                </div>
                            </td>
                        </tr>
                    </table>
                </div>
                <div id=""tabdiv_checkbox_event"" style=""overflow:auto; padding-top:8px");
            // checkbox_ds and checkbox_ds_dict are saved with no empty-string fallback. When no
            // radio is checked, jQuery's val() on an empty set gives undefined, and JSON.stringify
            // leaves that key out of the stored text.
            WriteLiteral(@";"" title=""&nbsp;&nbsp;事件&nbsp;&nbsp;"">
                    ");
            // Events partial for the checkbox mode; "checkbox" is the mode segment of its event
            // element ids.
            Write(await Html.PartialAsync("Events_SubTable.cshtml", @"checkbox"));
            // The checkbox tab container is passed to RoadUI.Tab by id right after it closes.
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
                                <select class=""myselect"" id=""radio_defaultvalueselect"" name=""defaultvalueselect"" onchange=""insertElementText(document.getElementById('radio_defaultvalue'), this.value);"" style=""width:190px""></select>
        ");
            // The radio mode repeats the checkbox layout under the radio_ prefix. Its default
            // value is escaped, but radio_ds_sql and radio_ds_string are saved as typed and
            // restored without unescaping, so they round-trip unchanged.
            WriteLiteral(@"                        <input type=""text"" class=""mytext"" id=""radio_defaultvalue"" style=""width:380px; margin-right:6px;"" />
                            </td>
                        </tr>
                        <tr>
                            <th style=""width:110px;""><input type=""radio"" value=""radio_dsdict"" name=""radio_ds"" id=""radio_ds1"" /><label for=""radio_ds1"">数据源(字典):</label></th>
                            <td>
                                <input type=""text"" class=""mydict"" id=""radio_ds_dict"" more=""0""");
            // Empty starting value for the radio dictionary picker, set from saved data and passed
            // to RoadUI.Dict().setValue on load.
            BeginWriteAttribute("value", " value=\"", 17293, "\"", 17301, 0);
            // Closes the empty value attribute of radio_ds_dict.
            EndWriteAttribute();
            // The radio value field falls back to "id" on save and on restore, as in the other
            // dictionary sources.
            WriteLiteral(@" style=""width:200px;"" />
                                &nbsp;&nbsp;值字段：<select class=""myselect"" id=""radio_ds_dict_valuefield"">
                                    <option value=""id"">Id</option>
                                    <option value=""code"">唯一代码</option>
                                    <option value=""value"">值</option>
                                    <option value=""title"">标题</option>
                                    <option value=""note"">备注</option>
                                    <option value=""other"">其他</option>
                                </select>
                            </td>
                        </tr>
                        <tr>
                            <th><input type=""radio"" value=""radio_dssql"" name=""radio_ds"" id=""radio_ds2"" /><label for=""radio_ds2"">数据源(SQL):</label></th>
                            <td>
                                <div><textarea cols=""1"" rows=""1"" class=""mytextarea"" id=""radio_ds_sql"" style=""width:99%; height:70px;""></textarea><");
            // The radio_ds_sql textarea content is stored exactly as typed; the expression
            // textarea below follows the same text,value;text,value format as the other modes.
            WriteLiteral(@"/div>
                                <div style=""margin:3px 0;"">格式：SELECT 值字段,标题字段 FROM 表名 WHERE 条件</div>
                            </td>
                        </tr>
                        <tr>
                            <th><input type=""radio"" value=""radio_dsstring"" name=""radio_ds"" id=""radio_ds3"" /><label for=""radio_ds3"">数据源(表达式):</label></th>
                            <td>
                                <div><textarea cols=""1"" rows=""1"" class=""mytextarea"" id=""radio_ds_string"" style=""width:99%; height:70px;""></textarea></div>
                                <div>
                                    <div style=""margin:3px 0;"">格式：选项文本1,选项值1;选项文本2,选项值2</div>
                                </div>
                            </td>
                        </tr>
                    </table>
                </div>
                <div id=""tabdiv_radio_vents"" style=""overflow:auto; padding-top:8px;"" title=""&nbsp;&nbsp;事件&nbsp;&nbsp;"">
                    ");
            // Events partial for the radio mode; "radio" is the mode segment of its event element
            // ids.
            Write(await Html.PartialAsync("Events_SubTable.cshtml", @"radio"));
            // The radio tab container is passed to RoadUI.Tab by id, tabdiv_radio, right after it
            // closes.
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
                                <select class=""myselect"" id=""datetime_defaultvalueselect"" name=""defaultvalueselect"" onchange=""insertElementText(document.getElementById('datetime_defaultvalue'), this.value);"" style=""width:190px""></select>
                  ");
            // The datetime default value is escaped on save and unescaped on load; datetime_width
            // is stored as typed.
            WriteLiteral(@"              <input type=""text"" class=""mytext"" id=""datetime_defaultvalue"" style=""width:380px; margin-right:6px;"" />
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
                            <td><input type=""checkbox"" id=""datetime_istime"" value=""1"" style=""vertical-align:middle;"" /><label for=""d");
            // datetime_min and datetime_max are saved as the strings in the calendar inputs.
            // datetime_istime is saved as "1" or "0", and datetime_format is free text with an
            // empty string when blank.
            WriteLiteral(@"atetime_istime"" style=""vertical-align:middle;"">是否允许选择时间</label></td>
                        </tr>
                        <tr>
                            <th>格式：</th>
                            <td><input type=""text"" id=""datetime_format"" class=""mytext"" style=""width:180px"" /></td>
                        </tr>
                    </table>
                </div>
                <div id=""tabdiv_datetime_events"" style=""overflow:auto; padding-top:8px;"" title=""&nbsp;&nbsp;事件&nbsp;&nbsp;"">
                    ");
            // Events partial for the datetime mode; "datetime" is the mode segment of its event
            // element ids.
            Write(await Html.PartialAsync("Events_SubTable.cshtml", @"datetime"));
            // The datetime tab container is passed to RoadUI.Tab by id right after it closes.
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
                                <select class=""myselect"" id=""org_defaultvalueselect"" name=""defaultvalueselect"" onchange=""insertElementText(document.getElementById('org_defaultvalue'), this.value);"" style=""width:190px""></select>
                                <input t");
            // org_rang radios carry the values 0, 1 and 3, and only the checked one is saved. The
            // org_rang1 member input beside the value-3 radio is saved on its own, whichever radio
            // is checked. On load, RoadUI.Member().setValue is called on org_rang1 after its value
            // is set.
            WriteLiteral(@"ype=""text"" class=""mytext"" id=""org_defaultvalue"" style=""width:380px; margin-right:6px;"" />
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
                                    <input type=""radio"" value=""0"" name=""org_rang"" id=""org_rang_0"" /><label for=""org_rang_0"" >发起者部门</label>
                                    <input type=""radio"" value=""1"" name=""org_rang"" id=""org_rang_1"" /><label for=""org_rang_1"" >处理者部门</label>
                                    <input type=""radio"" name=""org_rang"" value=""3"" id=""org_rang_3"" /><label for=""org_rang_3"" >自定义</label>：<input type=""text"" id=""org_rang1"" class=""mymember"" style=""width:150px;"" />
              ");
            // Closes the range block; the org_type checkboxes that follow all share the name
            // org_type, which is how confirm1 and the ready handler collect them.
            WriteLiteral(@"                  </div>
                            </td>
                        </tr>
                        <tr>
                            <th>选择类型：</th>
                            <td>
                                <input type=""checkbox"" value=""unit"" id=""org_type_unit"" name=""org_type"" /><label for=""org_type_unit"">单位</label>
                                <input type=""checkbox"" value=""dept"" id=""org_type_dept"" name=""org_type"" /><label for=""org_type_dept"">部门</label>
                                <input type=""checkbox"" value=""station"" id=""org_type_station"" name=""org_type"" /><label for=""org_type_station"">岗位</label>
                                <input type=""checkbox"" value=""wrokgroup"" id=""org_type_wrokgroup"" name=""org_type"" /><label for=""org_type_wrokgroup"">角色组</label>
                                <input type=""checkbox"" value=""user"" id=""org_type_user"" name=""org_type"" /><label for=""org_type_user"">人员</label>
                            </td>
                        </tr>
             ");
            // confirm1 joins the checked org_type values into one comma-wrapped string, and
            // org_more is saved as "1" or "0". Checking unit and user gives ",unit,user,", and
            // checking none gives ",". The leading and trailing commas let the ready handler test
            // each box with indexOf(",value,") without partial matches.
            WriteLiteral(@"           <tr>
                            <th>多选：</th>
                            <td><input type=""checkbox"" value=""1"" id=""org_more"" /><label for=""org_more"">是否可以多选</label></td>
                        </tr>
                    </table>
                </div>
                <div id=""tabdiv_org_events"" style=""overflow:auto; padding-top:8px;"" title=""&nbsp;&nbsp;事件&nbsp;&nbsp;"">
                    ");
            // Events partial for the org mode; "org" is the mode segment of its event element ids.
            Write(await Html.PartialAsync("Events_SubTable.cshtml", @"org"));
            // After the org tab script, the dict mode's range is a single dictionary picker,
            // dict_rang, restored through RoadUI.Dict().setValue.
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
                                <select class=""myselect"" id=""dict_defaultvalueselect"" name=""defaultvalueselect"" onchange=""insertElementText(document.getElementById('dict_defaultvalue'), this.value);"" style=""width:190px""></select>
                                <input t");
            // The dict default value is escaped on save; dict_width and dict_rang are stored as
            // typed, and dict_more as "1" or "0".
            WriteLiteral(@"ype=""text"" class=""mytext"" id=""dict_defaultvalue"" style=""width:380px; margin-right:6px;"" />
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
                            <td><input type=""checkbox"" id=""dict_more"" value=""1"" /><label for=""dict_more"" >是否允许多选</label></td>
                        </tr>
                    </table>
                </div>
                <div id=""t");
            // Event tab of the dict mode, holding the partial rendered next.
            WriteLiteral(@"abdiv_dict_events"" style=""overflow:auto; padding-top:8px;"" title=""&nbsp;&nbsp;事件&nbsp;&nbsp;"">
                    ");
            // Events partial for the dict mode; "dict" is the mode segment of its event element
            // ids.
            Write(await Html.PartialAsync("Events_SubTable.cshtml", @"dict"));
            // The files mode that follows has no tab container, no events partial and no default
            // value. Its width and file type list are saved as typed, with no empty-string
            // fallback, and the type list is comma-separated extensions.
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

    <tr id=""mod");
            // The popdiv mode configures a pop-up picker: default value, window title and sizes,
            // the page to open, the key and title fields, and the parameters.
            WriteLiteral(@"e_popdiv"" style=""display:none;"">
        <td colspan=""2"">
            <div id=""tabdiv_popdiv"" style=""width:100%;"">
                <div id=""tabdiv_popdiv_base"" style=""padding-bottom:8px; padding-top:8px;"" title=""&nbsp;&nbsp;属性&nbsp;&nbsp;"">
                    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
                        <tr>
                            <th style=""width:100px;"">默认值：</th>
                            <td>
                                <select class=""myselect"" id=""popdiv_defaultvalueselect"" name=""defaultvalueselect"" onchange=""insertElementText(document.getElementById('popdiv_defaultvalue'), this.value);"" style=""width:190px""></select>
                                <input type=""text"" class=""mytext"" id=""popdiv_defaultvalue"" style=""width:380px; margin-right:6px;"" />
                            </td>
                        </tr>
                        <tr>
                            <th>窗口标题：</th>
                            <td>");
            // popdiv_windowtitle, popdiv_width, popdiv_windowwidth and popdiv_windowheight are
            // saved exactly as typed, with no fallback, so a blank input is stored as an empty
            // string.
            WriteLiteral(@"
                                <input type=""text"" class=""mytext"" style=""width:90%;"" id=""popdiv_windowtitle"" />
                            </td>
                        </tr>
                        <tr>
                            <th>控件宽度：</th>
                            <td>
                                <input type=""text"" id=""popdiv_width"" class=""mytext"" style=""width:150px"" />
                                &nbsp;&nbsp;弹出宽度：<input type=""text"" id=""popdiv_windowwidth"" class=""mytext"" style=""width:80px"" />&nbsp;px
                                &nbsp;&nbsp;弹出高度：<input type=""text"" id=""popdiv_windowheight"" class=""mytext"" style=""width:80px"" />&nbsp;px
                            </td>
                        </tr>
                        <tr>
                            <th>弹出页面：</th>
                            <td colspan=""3"">
                                <select class=""myselect"" style=""width:130px; max-height:200px;"" onchange=""form_types_change(this.value);"" id=""popdiv_form_types"">
 ");
            // Choosing a form type calls form_types_change, which reloads the forms list beside
            // it.
            WriteLiteral("                                   <option");
            // Writes an option with an empty value first, so the form type list starts unselected.
            BeginWriteAttribute("value", " value=\"", 30880, "\"", 30888, 0);
            // Closes the empty value attribute of the blank form type option.
            EndWriteAttribute();
            // Closes the blank option before the form type options are inserted.
            WriteLiteral("></option>\r\n                                    ");
#nullable restore
#line 502 "D:\开发\内部系统\RF2.12\LorbeRiaCoreMVC\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
                                                                                                                             // formTypes is written through Html.Raw, so the
                                                                                                                             // ViewData string is inserted as option markup
                                                                                                                             // without HTML encoding.
                                                                                                                             Write(Html.Raw(ViewData["formTypes"]));

#line default
#line hidden
#nullable disable
            // form_types_change returns at once for an empty value, so clearing the type leaves
            // the previous forms list in place. Otherwise it posts the type with an empty value
            // and replaces popdiv_form_forms with a blank option plus the response. The request is
            // synchronous (async:false), so the new options exist by the time the call returns.
            WriteLiteral(@"
                                </select>
                                <select class=""myselect"" style=""width:290px;"" id=""popdiv_form_forms"" onchange=""loadFields(this.value);""></select>
                                <script type=""text/javascript"">
                                    function form_types_change(value) {
                                        if (!value) {
                                            return;
                                        }
                                        $.ajax({
                                            url: ""../Applibrary/GetOptionsByAppType"",
                                            type: ""post"",
                                            data: { ""type"": value, ""value"": """" },
                                            async: false,
                                            type: ""post"",
                                            success: function (txt) {
                                                $(""#popdiv_form_forms"").htm");
            // loadFields posts the chosen form id as applibaryid, also synchronously, and fills
            // popdiv_pkfield and popdiv_titlefield with the same option list, each prefixed by a
            // blank option. An empty id returns early and leaves both lists unchanged.
            WriteLiteral(@"l('<option value=""""></option>' + txt);
                                            }
                                        })
                                    }
                                    function loadFields(value) {
                                        if (!value) {
                                            return;
                                        }
                                        $.ajax({
                                            url: ""../ProgramDesigner/Set_ListField_Options"", data: { applibaryid: value }, async: false, type: ""post"", success: function (txt) {
                                                $(""#popdiv_pkfield"").html('<option value=""""></option>' + txt);
                                                $(""#popdiv_titlefield"").html('<option value=""""></option>' + txt);
                                            }
                                        });
                                    }
                                </script>
        ");
            // The key and title field selects start empty and get options only from loadFields.
            // popdiv_onlybutton is saved as "1" or "0".
            WriteLiteral(@"                    </td>
                        </tr>
                        <tr>
                            <th>获取标题：</th>
                            <td>
                                关键字段：<select class=""myselect"" id=""popdiv_pkfield""></select>
                                &nbsp;&nbsp;标题字段：<select class=""myselect"" id=""popdiv_titlefield""></select>
                                &nbsp;&nbsp;<input type=""checkbox"" value=""1"" id=""popdiv_onlybutton"" style=""vertical-align:middle;"" /><label style=""vertical-align:middle;"" for=""popdiv_onlybutton"">只显示按钮</label>
                            </td>
                        </tr>
                        <tr>
                            <th>参数名称：</th>
                            <td>
                                <input type=""text"" class=""mytext"" style=""width:90%;"" id=""popdiv_paramsname"" />
                            </td>
                        </tr>
                        <tr>
                            <th>参数值：</th>
                      ");
            // popdiv_paramsname and popdiv_paramsvalue are stored as typed, without escaping, and
            // restored the same way.
            WriteLiteral(@"      <td>
                                <textarea class=""mytextarea"" style=""width:99%;height:60px;"" id=""popdiv_paramsvalue""></textarea>
                                <div><span style=""color:#666;"">这里写JS脚本，例 $(""#RF_TEST-F1"").val() 获取表单中某个控件值</span></div>
                            </td>
                        </tr>
                        <tr>
                            <th>父窗口：</th>
                            <td><input type=""text"" id=""popdiv_opener"" class=""mytext""");
            // popdiv_opener is written with an empty style attribute (zero value parts).
            BeginWriteAttribute("style", " style=\"", 34526, "\"", 34534, 0);
            // Closes the empty style attribute of popdiv_opener.
            EndWriteAttribute();
            // The opener input is saved as typed; the hint beside it names window as the default.
            WriteLiteral(@" /> <span style=""color:#666;"">打开弹窗的父窗口如：window,parent,top，默认window</span></td>
                        </tr>
                    </table>
                </div>
                <div id=""tabdiv_popdiv_events"" style=""overflow:auto; padding-top:8px;"" title=""&nbsp;&nbsp;事件&nbsp;&nbsp;"">
                    ");
            // Events partial for the popdiv mode; "popdiv" is the mode segment of its event
            // element ids.
            Write(await Html.PartialAsync("Events_SubTable.cshtml", @"popdiv"));
            // The hidden mode after the popdiv tab has only a default value pair, escaped on save
            // and unescaped on load, with no tab container or events partial.
            WriteLiteral(@"
                </div>
            </div>
            <script type=""text/javascript"">
                new RoadUI.Tab({ id: ""tabdiv_popdiv"", replace: true, contextmenu: false });
            </script>
        </td>
    </tr>

    <tr id=""mode_hidden"" style=""display:none;"">
        <td colspan=""2"">
            <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
                <tr>
                    <th style=""width:100px;"">默认值：</th>
                    <td>
                        <select class=""myselect"" id=""hidden_defaultvalueselect"" name=""defaultvalueselect"" onchange=""insertElementText(document.getElementById('hidden_defaultvalue'), this.value);"" style=""width:190px""></select>
                        <input type=""text"" class=""mytext"" id=""hidden_defaultvalue"" style=""width:380px; margin-right:6px;"" />
                    </td>
                </tr>
            </table>
        </td>
    </tr>

</table>
<div class=""buttondiv"">
    <input type=""sub");
            // The confirm button runs confirm1, which writes back to the opener and closes the
            // dialog. The cancel button runs closewin, which closes the dialog without touching
            // the opener's elements or the scripts they hold.
            WriteLiteral(@"mit"" value="" 确 定 "" onclick=""confirm1();"" class=""mybutton"" />
    <input type=""button"" class=""mybutton"" value="" 取 消 "" style=""margin-left: 5px;"" onclick=""closewin();"" />
</div>
<script type=""text/javascript"">
    var win = new RoadUI.Window();
    var eid = '");
#nullable restore
#line 666 "D:\开发\内部系统\RF2.12\LorbeRiaCoreMVC\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
          // eid is written with Write, which HTML-encodes it, into a single-quoted script literal.
          // The script uses it as the id of the opener element, with "_hidden" appended for the
          // JSON field, and as the elementName that ties event scripts to this column.
          Write(ViewData["eid"]);

#line default
#line hidden
#nullable disable
            // ele receives the mode label and elehidden the JSON text. Both are checked with
            // size() > 0 before use, so a missing opener element just skips that read or write.
            WriteLiteral("\';\r\n    var ele = win.getOpenerElement(eid);\r\n    var elehidden = win.getOpenerElement(eid + \"_hidden\");\r\n    var dbconn = \'");
#nullable restore
#line 669 "D:\开发\内部系统\RF2.12\LorbeRiaCoreMVC\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
            // dbconn is written HTML-encoded into a string literal and passed, with secondtable,
            // to editorWin.getFields to fill the linkage field list.
            Write(ViewData["dbconn"]);

#line default
#line hidden
#nullable disable
            // secondtable is written into a script string literal the same way as dbconn.
            WriteLiteral("\';\r\n    var secondtable = \'");
#nullable restore
#line 670 "D:\开发\内部系统\RF2.12\LorbeRiaCoreMVC\Areas\LorbeRiaCore\Views\FormDesignerPlugin\SubtableSet.cshtml"
                 // secondtable is copied into every saved object by confirm1, whatever mode is
                 // chosen.
                 Write(ViewData["secondtable"]);

#line default
#line hidden
#nullable disable
            // The ready handler must resolve editorWin before anything else, because each shared
            // dropdown is filled from it. The val('') calls reset those dropdowns so the restore
            // code that follows decides their selection. Event name lists are filled only when at
            // least one element with an id starting with event_name exists. Restoring starts only
            // when the hidden field holds non-empty text; a saved empty editmode falls back to
            // "text".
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
                var editmode = editjson.editmode || 'text';
                editjsonpublic = editjson;
                $(""#e");
            // Restores the saved mode's selection and row. The event loop fills the event inputs
            // for the first entry whose elementName equals eid and whose script is not blank, then
            // stops. For mode "text" and eid F1, that entry's name goes into event_name_text_F1
            // and its unescaped script into event_script_text_F1.
            WriteLiteral(@"ditmode"").val(editmode);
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
                        $(""#text_form");
            // text_readonly is checked only when the stored value is present and equal to "1", so
            // a missing key or "0" leaves it unchecked.
            WriteLiteral(@"at"").val(editjson.text_format);
                        $(""#text_maxlength"").val(editjson.text_maxlength);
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
                        $(""#select_defa");
            // The data source radio is chosen by a value selector built from the stored string, so
            // a missing select_ds checks nothing. Escaped texts are unescaped before they are
            // shown.
            WriteLiteral(@"ultvalue"").val(RoadUI.Core.unescape(editjson.select_defaultvalue));
                        $(""#select_defaultvalueselect"").val(RoadUI.Core.unescape(editjson.select_defaultvalue));
                        $(""#select_width"").val(editjson.select_width);
                        $(""input[name='select_ds'][value='"" + editjson.select_ds + ""']"").prop(""checked"", true);
                        $(""#select_ds_dict"").val(editjson.select_ds_dict);
                        $(""#select_ds_sql"").val(RoadUI.Core.unescape(editjson.select_ds_sql));
                        $(""#select_ds_string"").val(RoadUI.Core.unescape(editjson.select_ds_string));
                        $(""#select_hasempty"").prop(""checked"", ""1"" == editjson.select_hasempty);
                        $(""#select_ds_dict_ischild"").prop(""checked"", ""1"" == editjson.select_ds_dict_ischild);
                        $(""#select_ds_dict_valuefield"").val(editjson.select_ds_dict_valuefield || 'id');
                        $(""#select_Linkage_Field"").val(editjson.sele");
            // The connection row is shown only when the stored source is exactly "sql", matching
            // the click behaviour of the radios.
            WriteLiteral(@"ct_Linkage_Field);
                        $(""input[name='select_Linkage_Source'][value='"" + editjson.select_Linkage_Source + ""']"").prop(""checked"", true);
                        $(""#select_Linkage_Source_sql_conn"").val(editjson.select_Linkage_Source_sql_conn);
                        $(""#select_Linkage_Source_text"").val(RoadUI.Core.unescape(editjson.select_Linkage_Source_text));
                        $(""#select_select2"").prop(""checked"", ""1"" == editjson.select_select2);
                        if (""sql"" == editjson.select_Linkage_Source) {
                            $(""#select_Linkage_Source_sql_link"").show();
                        }
                        new RoadUI.Dict().setValue($(""#select_ds_dict""));
                        new RoadUI.Dict().setValue($(""#select_ds_dict""));
                        break;
                    case ""checkbox"":
                        $(""#checkbox_defaultvalue"").val(RoadUI.Core.unescape(editjson.checkbox_defaultvalue));
                        $(""#checkbox_");
            // The checkbox restore escapes nothing on the way in: the default value and the SQL
            // and expression texts are unescaped, the dictionary value is set first and then
            // passed to RoadUI.Dict().setValue.
            WriteLiteral(@"defaultvalueselect"").val(RoadUI.Core.unescape(editjson.checkbox_defaultvalue));
                        $(""input[name='checkbox_ds'][value='"" + editjson.checkbox_ds + ""']"").prop(""checked"", true);
                        $(""#checkbox_ds_dict"").val(editjson.checkbox_ds_dict);
                        $(""#checkbox_ds_sql"").val(RoadUI.Core.unescape(editjson.checkbox_ds_sql));
                        $(""#checkbox_ds_string"").val(RoadUI.Core.unescape(editjson.checkbox_ds_string));
                        new RoadUI.Dict().setValue($(""#checkbox_ds_dict""));
                        $(""#checkbox_ds_dict_valuefield"").val(editjson.checkbox_ds_dict_valuefield || 'id');
                        break;
                    case ""radio"":
                        $(""#radio_defaultvalue"").val(RoadUI.Core.unescape(editjson.radio_defaultvalue));
                        $(""#radio_defaultvalueselect"").val(RoadUI.Core.unescape(editjson.radio_defaultvalue));
                        $(""input[name='radio_ds'][value='"" + editjso");
            // The radio restore reads the SQL and expression texts as stored, matching the
            // unescaped save in confirm1.
            WriteLiteral(@"n.radio_ds + ""']"").prop(""checked"", true);
                        $(""#radio_ds_dict"").val(editjson.radio_ds_dict);
                        $(""#radio_ds_sql"").val(editjson.radio_ds_sql);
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
                        $(""#datetime_istime"").prop(""checked");
            // datetime_istime is checked when the stored value is "1". In the org case, the range
            // radio is picked by value and the member input is set before RoadUI.Member().setValue
            // runs on it.
            WriteLiteral(@""", ""1"" == editjson.datetime_istime);
                        $(""#datetime_format"").val(editjson.datetime_format);
                        break;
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
                                    $(this).prop('che");
            // Each org_type box is checked when ",<its value>," occurs in the stored string. With
            // ",dept,user,", the dept and user boxes are checked and the others are not.
            WriteLiteral(@"cked', true);
                                }
                            });
                        }
                        $(""#org_more"").prop(""checked"", ""1"" == editjson.org_more);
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
                 ");
            // The popdiv restore order depends on the synchronous requests: the form type is set
            // and its forms list loaded before the saved form is selected, then fields are loaded
            // before the key and title fields are selected. If these requests returned later,
            // those val() calls would find no matching option.
            WriteLiteral(@"   case ""popdiv"":
                        $(""#popdiv_defaultvalue"").val(RoadUI.Core.unescape(editjson.popdiv_defaultvalue));
                        $(""#popdiv_windowtitle"").val(editjson.popdiv_windowtitle);
                        $(""#popdiv_width"").val(editjson.popdiv_width);
                        $(""#popdiv_windowwidth"").val(editjson.popdiv_windowwidth);
                        $(""#popdiv_windowheight"").val(editjson.popdiv_windowheight);
                        $(""#popdiv_form_types"").val(editjson.popdiv_form_types);
                        form_types_change(editjson.popdiv_form_types);
                        $(""#popdiv_form_forms"").val(editjson.popdiv_form_forms);
                        loadFields(editjson.popdiv_form_forms)
                        $(""#popdiv_pkfield"").val(editjson.popdiv_pkfield);
                        $(""#popdiv_titlefield"").val(editjson.popdiv_titlefield);
                        $(""#popdiv_paramsname"").val(editjson.popdiv_paramsname);
                        $(""#pop");
            // insertElementText and testSql only forward to the editor window. loadEvent fills or
            // clears one event textarea from the scripts array and reports whether it found a
            // match.
            WriteLiteral(@"div_paramsvalue"").val(editjson.popdiv_paramsvalue);
                        $(""#popdiv_opener"").val(editjson.popdiv_opener);
                        $(""#popdiv_onlybutton"").prop(""checked"", ""1"" == editjson.popdiv_onlybutton);
                        break;
                    case ""hidden"":
                        $(""#hidden_defaultvalue"").val(RoadUI.Core.unescape(editjson.hidden_defaultvalue));
                        $(""#hidden_defaultvalueselect"").val(RoadUI.Core.unescape(editjson.hidden_defaultvalue));
                        break;
                }
            }
        }
    });
    function insertElementText(e, value) {
        editorWin.insertElementText(e, value);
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
            if (scripts[i].nam");
            // loadEvent matches on the event name and the page-level eid but writes into the
            // textarea named from model and eid1. It returns false early for an empty name or when
            // scripts is not an array, and clears the textarea when no entry matches.
            WriteLiteral(@"e == eventName && scripts[i].elementName == eid)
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
        if(!eventName || $.trim(eventName).length==0){
            alert('请选择事件!');
            return;
        }
        var js = value;
        var isIn = false;
        for (var i = 0; i < scripts.length; i++) {
            if (scripts[i].name == eventName && scripts[i].elementName == eid) {
                if(isEmpty){
                    scripts.remove(scripts[i]);");
            // setEvent alerts and stops when no event is selected. It matches on event name and
            // the page-level eid. A blank value for an existing entry removes it and returns;
            // otherwise the entry's script is replaced with the escaped text and it gets a new
            // uppercase id if it has none. A new entry is pushed only when no match exists and the
            // value is not blank, so a blank value with no entry changes nothing.
            WriteLiteral(@"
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
        $(""#maintable tr[id^='mode_']"").hide();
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
            c");
            // confirm1 starts from an empty object, so only the active mode's keys, plus editmode,
            // secondtable, scripts and title, are kept; values left over from other modes are
            // dropped. With the blank mode chosen, no case matches and both editmode and title are
            // empty.
            WriteLiteral(@"ase ""text"":
                edittxt = ""文本框"";
                editjson.text_defaultvalue = RoadUI.Core.escape($(""#text_defaultvalue"").val() || '');
                editjson.text_valuetype = $(""#text_valuetype"").val() || '';
                editjson.text_maxlength = $(""#text_maxlength"").val() || '';
                editjson.text_width = $(""#text_width"").val() || '';
                editjson.text_readonly = $(""#text_readonly"").prop(""checked"") ? ""1"" : ""0"";
                editjson.text_format = $(""#text_format"").val() || '';
                break;
            case ""textarea"":
                edittxt = ""文本域"";
                editjson.textarea_defaultvalue = RoadUI.Core.escape($(""#textarea_defaultvalue"").val() || '');
                editjson.textarea_valuetype = $(""#textarea_valuetype"").val() || '';
                editjson.textarea_maxlength = $(""#textarea_maxlength"").val() || '';
                editjson.textarea_width = $(""#textarea_width"").val() || '';
                editjson.textarea_height = ");
            // The select case gives each plain field an empty-string fallback and escapes the
            // default value and the two source texts; the dictionary value field falls back to
            // "id".
            WriteLiteral(@"$(""#textarea_height"").val() || '';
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
                editjson.select_ds_dict_ischild = $(""#select_ds_dict_ischild"").prop(""checked"") ? ""1"" : ""0"";
                editjson.select_ds_dict_valuefield = $(""#select_ds_dict_valuefield"").val() || 'id';
                editjson.select_Linkage_Field = $(""#select_L");
            // The linkage source is read from whichever select_Linkage_Source radio is checked,
            // with an empty string when none is. Only the linkage text is escaped, and
            // select_select2 is saved as "1" or "0".
            WriteLiteral(@"inkage_Field"").val() || '';
                editjson.select_Linkage_Source = $("":checked[name='select_Linkage_Source']"").val() || '';
                editjson.select_Linkage_Source_sql_conn = $(""#select_Linkage_Source_sql_conn"").val() || '';
                editjson.select_Linkage_Source_text = RoadUI.Core.escape($(""#select_Linkage_Source_text"").val() || '');
                editjson.select_select2 = $(""#select_select2"").prop(""checked"") ? ""1"" : ""0"";
                break;
            case ""checkbox"":
                edittxt = ""复选框"";
                editjson.checkbox_defaultvalue = RoadUI.Core.escape($(""#checkbox_defaultvalue"").val() || """");
                editjson.checkbox_ds = $("":checked[name='checkbox_ds']"").val();
                editjson.checkbox_ds_dict = $(""#checkbox_ds_dict"").val();
                editjson.checkbox_ds_dict_valuefield = $(""#checkbox_ds_dict_valuefield"").val() || ""id"";
                editjson.checkbox_ds_sql = RoadUI.Core.escape($(""#checkbox_ds_sql"").val() || """");
      ");
            // The radio case escapes only the default value, keeping the SQL and expression texts
            // as typed.
            WriteLiteral(@"          editjson.checkbox_ds_string = RoadUI.Core.escape($(""#checkbox_ds_string"").val() || """");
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
                editjson.datetime_defaultvalue = RoadUI.Core.escape($(""#datetime_defaultvalue"").val() || """");
                editjson.datetime_width = $(""#datetime_width"").val() || """";
                editjson.datetime_min = $(""#datetim");
            // org_type starts as "," and each checked box appends its value and a comma, giving
            // the wrapped list the ready handler tests against.
            WriteLiteral(@"e_min"").val() || """";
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
                editjson.org_type = org_type;
                editjson.org_more = $(""#org_more"").prop(""checked"") ? ""1"" : ""0"";
                break;
            case ""dict"":");
            // The dict case escapes only its default value. The files and popdiv cases store most
            // inputs as typed, with no fallback, and popdiv escapes only its default value.
            WriteLiteral(@"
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
            case ""popdiv"":
                edittxt = ""弹出选择"";
                editjson.popdiv_defaultvalue = RoadUI.Core.escape($(""#popdiv_defaultvalue"").val() || """");
                editjson.popdiv_windowtitle = $(""#popdiv_windowtitle"").val();
                editjson.popdiv_width = $(""#popdiv_width"").val();
                editjson.popdiv_windowwidth = $(""#popdiv_windowwidth"").val();
                editjson.pop");
            // The popdiv case saves the form type, form and field selections as their current
            // option values, so restoring them needs the synchronous reloads in the ready handler.
            WriteLiteral(@"div_windowheight = $(""#popdiv_windowheight"").val();
                editjson.popdiv_form_types = $(""#popdiv_form_types"").val();
                editjson.popdiv_form_forms = $(""#popdiv_form_forms"").val();
                editjson.popdiv_pkfield = $(""#popdiv_pkfield"").val();
                editjson.popdiv_titlefield = $(""#popdiv_titlefield"").val();
                editjson.popdiv_paramsname = $(""#popdiv_paramsname"").val();
                editjson.popdiv_paramsvalue = $(""#popdiv_paramsvalue"").val();
                editjson.popdiv_opener = $(""#popdiv_opener"").val();
                editjson.popdiv_onlybutton = $(""#popdiv_onlybutton"").prop(""checked"") ? ""1"" : ""0"";
                break;
             case ""hidden"":
                edittxt = ""隐藏域"";
                editjson.hidden_defaultvalue = RoadUI.Core.escape($(""#hidden_defaultvalue"").val() || '');
                editjson.hidden_valuetype = $(""#hidden_valuetype"").val() || '';
                break;
        }

        editjson.title = edittxt;");
            // The visible opener element gets the mode label and the hidden one the JSON text,
            // each only when found. Returning false after closing the dialog lets callers cancel
            // the default action.
            WriteLiteral(@"
        if (ele.size() > 0) {
            ele.val(edittxt);
        }
        if (elehidden.size() > 0) {
            elehidden.val(JSON.stringify(editjson));
        }
        win.close();
        return false;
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
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by Razor's property injection when the page is activated; it provides model
        /// expressions.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// URL helper injected into the page when it is activated.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        /// <summary>
        /// View component helper injected into the page when it is activated.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// JSON helper injected into the page when it is activated.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// HTML helper injected when the page is activated; ExecuteAsync uses it for PartialAsync
        /// and for Raw on the two ViewData option lists.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
