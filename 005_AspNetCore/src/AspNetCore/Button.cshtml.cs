/*
 * Renders an editable table of one application's buttons inside a form, with the client script
 * that edits the table and saves it. The server writes one row per model item. Each row's selects
 * carry their stored choice in data-val, and a load handler copies it into the select. Four
 * ViewData values feed the page: two raw option lists, reused for server rows and for rows added
 * in the browser; a JSON array of library buttons, which buttonchange copies into a row; and the
 * query string appended to the SaveButton URL. checkform validates the form, serializes it and
 * posts it with AJAX, then closes the window.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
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
    /// Renders the button list of one application as an editable table. Every row's fields share
    /// one suffix: the stored button Id for existing rows, and for rows added in the browser the row
    /// count plus one, raised past any suffix already in use. The hidden "buttonindex" field carries that suffix so the posted form
    /// can be read row by row.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"e32f70a1b044e8348d435256cc36dca698a64e6b", @"/Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml")]
    public class Areas_LorbeRiaCore_Views_Applibrary_Button : Microsoft.AspNetCore.Mvc.Razor.RazorPage<IEnumerable<LorbeRia.Model.AppLibraryButton>>
    {

/// <summary>
/// Writes the page strictly top to bottom, so the order of the writes below is the order of the
/// HTML. Each BeginContext/EndContext pair brackets one write with the position and length of that
/// span in the Razor view.
/// </summary>
public override async System.Threading.Tasks.Task ExecuteAsync()
{
BeginContext(53, 37, true);
WriteLiteral("<form method=\"post\" id=\"form1\">\r\n    ");
EndContext();
BeginContext(91, 23, false);
#line 4 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
// The token is written inside form1, so it is part of the form that checkform serializes and
// posts.
Write(Html.AntiForgeryToken());

#line default
#line hidden
EndContext();
BeginContext(114, 721, true);
// The header has seven columns, and the sort column is the sixth (index 5). The plus icon calls
// addbutton, defined in the script further down.
WriteLiteral(@"
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" style=""width:100%"" class=""listtable"" id=""button_listtable"">
        <thead>
            <tr>
                <th style=""width:14%"">按钮库</th>
                <th style=""width:20%"">名称</th>
                <th style=""width:20%"">脚本</th>
                <th style=""width:20%"">图标</th>
                <th style=""width:10%"">类型</th>
                <th style=""width:10%"">排序</th>
                <th style=""width:6%; text-align: center;""><span onclick=""addbutton();"" style=""vertical-align:middle; cursor:pointer;"" title=""添加一行""><i style=""font-size: 14px;"" class=""fa fa-plus-square""></i></span></th>
            </tr>
        </thead>
        <tbody>
");
EndContext();
#line 24 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
             // Model must be non-null for the foreach. An empty sequence leaves tbody empty, and
             // addbutton then starts numbering at 1.
             foreach (var b in Model)
            {

#line default
#line hidden
BeginContext(894, 111, true);
WriteLiteral("                <tr>\r\n                    <td>\r\n                        <input type=\"hidden\" name=\"buttonindex\"");
EndContext();
BeginWriteAttribute("value", " value=\"", 1005, "\"", 1023, 1);
#line 27 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
// The value is a dynamic attribute value, so it is HTML-encoded. The same b.Id is written after
// every field prefix in this row, which is what ties the row's posted fields together.
WriteAttributeValue("", 1013, b.Id, 1013, 10, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(1024, 64, true);
WriteLiteral(" />\r\n                        <select class=\"myselect\" data-val=\"");
EndContext();
BeginContext(1089, 15, false);
#line 28 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
                                     // The stored choice goes into data-val, not into the option
                                     // markup. The load script further down reads it back and sets
                                     // the select, so the select shows this value only after that
                                     // script has run.
                                     Write(b.ButtonId);

#line default
#line hidden
EndContext();
BeginContext(1104, 50, true);
WriteLiteral("\" onchange=\"buttonchange(this);\" style=\"width:90%\"");
EndContext();
// The id must start with "button_", because the load script finds this select with
// select[id^='button_'].
BeginWriteAttribute("id", " id=\"", 1154, "\"", 1176, 2);
WriteAttributeValue("", 1159, "button_", 1159, 7, true);
#line 28 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
WriteAttributeValue("", 1166, b.Id, 1166, 10, false);

#line default
#line hidden
EndWriteAttribute();
BeginWriteAttribute("name", " name=\"", 1177, "\"", 1201, 2);
WriteAttributeValue("", 1184, "button_", 1184, 7, true);
#line 28 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
WriteAttributeValue("", 1191, b.Id, 1191, 10, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(1202, 87, true);
WriteLiteral(">\r\n                            <option value=\"\"></option>\r\n                            ");
EndContext();
BeginContext(1290, 35, false);
#line 30 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
                       // The option list is written unencoded, and the same string is inserted
                       // again into the markup that addbutton builds.
                       Write(Html.Raw(ViewData["buttonOptions"]));

#line default
#line hidden
EndContext();
BeginContext(1325, 121, true);
WriteLiteral("\r\n                        </select>\r\n                    </td>\r\n                    <td><input type=\"text\" class=\"mytext\"");
EndContext();
BeginWriteAttribute("value", " value=\"", 1446, "\"", 1466, 1);
#line 33 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
// buttonchange locates this input by the name prefix "buttonname_" within the row, so the prefix
// has to stay.
WriteAttributeValue("", 1454, b.Name, 1454, 12, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(1467, 18, true);
WriteLiteral(" style=\"width:90%\"");
EndContext();
BeginWriteAttribute("name", " name=\"", 1485, "\"", 1513, 2);
WriteAttributeValue("", 1492, "buttonname_", 1492, 11, true);
#line 33 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
WriteAttributeValue("", 1503, b.Id, 1503, 10, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(1514, 93, true);
WriteLiteral(" /></td>\r\n                    <td><textarea class=\"mytextarea\" style=\"width:90%;height:50px;\"");
EndContext();
BeginWriteAttribute("name", " name=\"", 1607, "\"", 1637, 2);
WriteAttributeValue("", 1614, "buttonevents_", 1614, 13, true);
#line 34 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
WriteAttributeValue("", 1627, b.Id, 1627, 10, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(1638, 1, true);
WriteLiteral(">");
EndContext();
BeginContext(1640, 13, false);
#line 34 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
                                                                                                                                                   // Write HTML-encodes the script text. A stored value
                                                                                                                                                   // containing markup therefore shows literally in the
                                                                                                                                                   // textarea and posts back unchanged.
                                                                                                                                                   Write(b.Events);

#line default
#line hidden
EndContext();
BeginContext(1653, 74, true);
WriteLiteral("</textarea></td>\r\n                    <td><input type=\"text\" class=\"myico\"");
EndContext();
BeginWriteAttribute("value", " value=\"", 1727, "\"", 1746, 1);
#line 35 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
// The class "myico" is what the icon selector is attached to in new rows. buttonchange fills this
// input through the name prefix "buttonico_" and then refreshes its icon.
WriteAttributeValue("", 1735, b.Ico, 1735, 11, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(1747, 18, true);
WriteLiteral(" style=\"width:60%\"");
EndContext();
BeginWriteAttribute("id", " id=\"", 1765, "\"", 1790, 2);
WriteAttributeValue("", 1770, "buttonico_", 1770, 10, true);
#line 35 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
WriteAttributeValue("", 1780, b.Id, 1780, 10, false);

#line default
#line hidden
EndWriteAttribute();
BeginWriteAttribute("name", " name=\"", 1791, "\"", 1818, 2);
WriteAttributeValue("", 1798, "buttonico_", 1798, 10, true);
#line 35 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
WriteAttributeValue("", 1808, b.Id, 1808, 10, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(1819, 52, true);
WriteLiteral(" /></td>\r\n                    <td><select data-val=\"");
EndContext();
BeginContext(1872, 15, false);
#line 36 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
                                   // The type select, like the library select, gets its current
                                   // value from data-val when the page loads.
                                   Write(b.ShowType);

#line default
#line hidden
EndContext();
BeginContext(1887, 37, true);
WriteLiteral("\" class=\"myselect\" style=\"width:80px\"");
EndContext();
BeginWriteAttribute("name", " name=\"", 1924, "\"", 1950, 2);
WriteAttributeValue("", 1931, "showtype_", 1931, 9, true);
#line 36 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
// The "showtype_" id prefix is what the load script matches to restore this select's value.
WriteAttributeValue("", 1940, b.Id, 1940, 10, false);

#line default
#line hidden
EndWriteAttribute();
BeginWriteAttribute("id", " id=\"", 1951, "\"", 1975, 2);
WriteAttributeValue("", 1956, "showtype_", 1956, 9, true);
#line 36 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
WriteAttributeValue("", 1965, b.Id, 1965, 10, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(1976, 1, true);
WriteLiteral(">");
EndContext();
BeginContext(1978, 39, false);
#line 36 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
                                                                                                                               // The type option list is inserted raw, here and
                                                                                                                               // again inside addbutton's string.
                                                                                                                               Write(Html.Raw(ViewData["buttonTypeOptions"]));

#line default
#line hidden
EndContext();
BeginContext(2017, 73, true);
WriteLiteral("</select></td>\r\n                    <td><input type=\"text\" class=\"mytext\"");
EndContext();
BeginWriteAttribute("value", " value=\"", 2090, "\"", 2110, 1);
#line 37 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
// This input must stay in the sixth cell, because addbutton reads the last row's sort from
// td:eq(5) to number the next row.
WriteAttributeValue("", 2098, b.Sort, 2098, 12, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(2111, 18, true);
WriteLiteral(" style=\"width:90%\"");
EndContext();
BeginWriteAttribute("name", " name=\"", 2129, "\"", 2157, 2);
WriteAttributeValue("", 2136, "buttonsort_", 2136, 11, true);
#line 37 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
WriteAttributeValue("", 2147, b.Id, 2147, 10, false);

#line default
#line hidden
EndWriteAttribute();
BeginContext(2158, 258, true);
// delbutton climbs two parents from the span (span to td to tr), so the span must stay a direct
// child of the cell. A removed row's fields simply disappear from the posted form.
WriteLiteral(" /></td>\r\n                    <td style=\"text-align: center;\"><span onclick=\"delbutton(this);\" style=\"vertical-align:middle; cursor:pointer;\" title=\"删除\"><i style=\"font-size: 14px;\" class=\"fa fa-remove\"></i><label></label></span></td>\r\n                </tr>\r\n");
EndContext();
#line 39 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
            }

#line default
#line hidden
BeginContext(2431, 655, true);
// The new row's suffix starts at the row count plus one and is raised until no row uses it: with 3
// rows present it is 4 unless 4 is taken. Its sort is the
// last row's sort plus 5: a last sort of 20 gives 25, and an empty table falls back to "5", giving
// 10. The last row's sort field must be the sixth cell (td:eq(5)).
WriteLiteral(@"        </tbody>
    </table>
    <script type=""text/javascript"">
        function addbutton()
        {
            var $table = $(""#button_listtable"");
            var index = $(""tbody tr"", $table).size() + 1;
            while ($(""input[name='buttonindex'][value='"" + index + ""']"", $table).size() > 0) index++;
            var maxsort = parseInt($(""tbody tr:last td:eq(5) input"", $table).val() || ""5"") + 5;
            var tr = '<tr>';
            tr += '<td>';
            tr += '<input type=""hidden"" name=""buttonindex"" value=""' + index + '""/>';
            tr += '<select class=""myselect"" onchange=""buttonchange(this);"" style=""width:90%"" id=""button_' + index + '"" name=""button_' + index + '""><option value=""""></option>';
            tr += '");
EndContext();
BeginContext(3087, 35, false);
#line 51 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
             // The option markup is spliced into a single-quoted JavaScript string literal. A
             // single quote or a line break in it would end the string and stop the script from
             // parsing.
             Write(Html.Raw(ViewData["buttonOptions"]));

#line default
#line hidden
EndContext();
BeginContext(3122, 749, true);
WriteLiteral(@"';
            tr += '</select>';
            tr += '</td>';
            tr += '<td>';
            tr += '<input type=""text"" class=""mytext"" style=""width:90%"" name=""buttonname_' + index + '""/>';
            tr += '</td>';
            tr += '<td>';
            tr += '<textarea class=""mytextarea"" style=""width:90%;height:50px;"" name=""buttonevents_' + index + '""/></textarea>';
            tr += '</td>';
            tr += '<td>';
            tr += '<input type=""text"" class=""myico"" style=""width:60%"" id=""buttonico_' + index + '"" name=""buttonico_' + index + '""/>';
            tr += '</td>';
            tr += '<td>';
            tr += '<select class=""myselect"" style=""width:80px"" name=""showtype_' + index + '"" id=""showtype_' + index + '"">");
EndContext();
BeginContext(3872, 39, false);
#line 58 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
             // The type options go into a single-quoted string as well, so they have to meet the
             // same rule.
             Write(Html.Raw(ViewData["buttonTypeOptions"]));

#line default
#line hidden
EndContext();
BeginContext(3911, 971, true);
// The widget initializers are scoped to the new row $tr, so rows already on the page are not set
// up a second time. New rows get no data-val, and their selects start on the first option.
WriteLiteral(@"</select>';
            tr += '</td>';
            tr += '<td>';
            tr += '<input type=""text"" class=""mytext"" style=""width:90%"" name=""buttonsort_' + index + '"" value=""' + maxsort + '""/>';
            tr += '</td>';
            tr += '<td style=""text-align: center;"">';
            tr += '<span onclick=""delbutton(this);"" style=""vertical-align:middle; cursor:pointer;""><i style=""font-size: 14px;"" class=""fa fa-remove""></i><label></label></span>';
            tr += '</td>';
            tr += '</tr>';
            var $tr = $(tr);
            $(""tbody"", $table).append($tr);

            new RoadUI.Select().init($("".myselect"", $tr));
            new RoadUI.SelectIco({ obj: $("".myico"", $tr) });
            new RoadUI.Button().init($("".mybutton"", $tr));
            new RoadUI.Text().init($("".mytext"", $tr));
        }
        function delbutton(img)
        {
            $(img).parent().parent().remove();
        }
        var buttonJson = ");
EndContext();
BeginContext(4883, 32, false);
#line 78 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
// The value is emitted as a JavaScript expression. buttonchange reads it as an array of objects
// with Id, Name, Events, Ico and Sort.
Write(Html.Raw(ViewData["buttonJSON"]));

#line default
#line hidden
EndContext();
BeginContext(4915, 1607, true);
// buttonchange compares Id with == against the selected value, so a numeric Id matches its string
// form. A match overwrites name, script, icon and sort in that row, including anything typed
// there. Choosing the blank option finds no match, and the fields are left as they are.
WriteLiteral(@";
        function buttonchange(sel)
        {
            var $tr = $(sel).parent().parent();
            for (var j = 0; j < buttonJson.length; j++) {
                if (buttonJson[j].Id == $(sel).val()) {
                    var json = buttonJson[j];
                    $(""input[name^='buttonname_']"", $tr).val(json.Name);
                    $(""textarea[name^='buttonevents_']"", $tr).val(json.Events);
                    $(""input[name^='buttonico_']"", $tr).val(json.Ico);
                    $(""input[name^='buttonsort_']"", $tr).val(json.Sort);
                    new RoadUI.SelectIco().setIco($(""input[name^='buttonico_']"", $tr));
                }
            }
        }
    </script>

    <div class=""buttondiv"">
        <input type=""button"" value=""确定保存"" class=""mybutton"" onclick=""checkform(this);"" />
        <input type=""button"" class=""mybutton"" value=""取消关闭"" style=""margin-left: 5px;"" onclick=""new RoadUI.Window().close();"" />
    </div>
</form>
<script type=""text/javascript"">
    $(fun");
// On document ready, each row's two selects are set from data-val. Rows added later by addbutton
// are not touched by this. checkform posts only when RoadUI.Validate passes, and it does not
// disable the button first. There is no error callback, so a failed request leaves the window
// open.
WriteLiteral(@"ction ()
    {
        $(""#button_listtable tbody tr"").each(function ()
        {
            var $sel = $(""select[id^='button_']"", $(this));
            $sel.val($sel.attr(""data-val""));
            var $showtype = $(""select[id^='showtype_']"", $(this));
            $showtype.val($showtype.attr(""data-val""));
        });
    });
    function checkform(but)
    {
        var f = document.forms[0];
        if (new RoadUI.Validate().validateForm(f))
        {
            var o = RoadUI.Core.serializeForm($(f));
            $.ajax({
                url: ""SaveButton?");
EndContext();
BeginContext(6524, 33, false);
#line 110 "D:\LorbeRia_6.0\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Applibrary\Button.cshtml"
                // JavaScriptEncoder escapes characters that would end the double-quoted URL
                // string. A null queryString gives an empty string, so the URL becomes
                // "SaveButton?".
                Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["queryString"]?.ToString() ?? string.Empty)));

#line default
#line hidden
EndContext();
BeginContext(6558, 520, true);
// The response is alerted when RoadUI.Core.checkLogin(text, false) returns true. Then the button
// is enabled and the window closes without reloading its opener.
WriteLiteral(@""", data: o, type: ""post"", success: function (text)
                {
                    if (RoadUI.Core.checkLogin(text, false))
                    {
                        alert(text);
                    }
                    $(but).prop(""disabled"", false);
                    var win = new RoadUI.Window();
                    //win.reloadOpener(undefined,undefined,""query('${pageSize}','${pageNumber}')"");
                    win.close();
                }
            });
        }
    }
</script>");
EndContext();
}
        /// <summary>
        /// These properties are marked for injection and filled before the page runs. Html is typed
        /// to the button sequence that ExecuteAsync iterates.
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
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<IEnumerable<LorbeRia.Model.AppLibraryButton>> Html { get; private set; }
    }
}
#pragma warning restore 1591
