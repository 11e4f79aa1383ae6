/*
 * Renders the sub-table settings panel of a form designer: a header form for choosing the
 * sub-table, its keys, edit mode, width and sort order, a per-field column grid, and the browser
 * script that fills and drives them. ExecuteAsync streams fixed markup and script, with two
 * ViewData values spliced in: raw option markup for form types, and an app id placed inside an
 * AJAX URL. In the browser, init applies saved settings. table_change fills the key selects and
 * calls addTableFields to build one grid row per field, and setEdit and setDisplayModel toggle
 * grid columns and extra inputs. The script relies on the parent window for getFields and on the
 * RoadUI widgets.
 */
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 2 "_ViewImports.cshtml"
using System.Linq.Expressions;

#nullable disable
#nullable restore
#line 3 "_ViewImports.cshtml"
using System.Threading.Tasks;

#nullable disable
#nullable restore
#line 4 "_ViewImports.cshtml"
using LorbeRia.Model;

#nullable disable
#nullable restore
#line 5 "_ViewImports.cshtml"
using LorbeRia.Business;

#nullable disable
#nullable restore
#line 6 "_ViewImports.cshtml"
using LorbeRia.Mvc;

#nullable disable
#nullable restore
#line 7 "_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#nullable disable
#nullable restore
#line 8 "_ViewImports.cshtml"
using LorbeRia.Mvc.HtmlHelpers;

#nullable disable
#nullable restore
#line 9 "_ViewImports.cshtml"
using System;

#nullable disable
    /// <summary>
    /// Records the SHA1 checksum of the view file at the given path, so the page class can be
    /// matched against that file.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"434ca3ead1651d3246ed0d9d45381bf28185e5ec", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/SubTable.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_SubTable : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 219
        private void __RazorDirectiveTokenHelpers__() {
        }
        #pragma warning restore 219
        #pragma warning disable 0414
        private static object __o = null;
        #pragma warning restore 0414
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in order, alternating literal chunks with two ViewData values. It
        /// contains no await, so it finishes synchronously and returns a completed task. The Html
        /// helper must be injected before this runs, because Html.Raw is used below.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair brackets one write with the start, length and
            // literal flag of the template span it covers. For example, this span is 0 to 2032,
            // and the expression after it starts at 2033 with length 31.
            BeginContext(0, 2032, true);
            // The header table wires its controls to the script below. Changing secondtable calls
            // table_change, which reads the connection from the hidden secondtabledbconn input.
            // The editmodel radios call setEdit with 0 or 1. The chunk stops inside the form_types
            // select, right after its empty option, so the next write lands inside that select.
            WriteLiteral("<table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\" class=\"formtable\" style=\"margin-top:6px;\">\r\n    <tr>\r\n        <th style=\"width:118px;\">从表：</th>\r\n        <td style=\"width:25%;\">\r\n            <select class=\"myselect2\" id=\"secondtable\" style=\"width:195px\" onchange=\"table_change(this)\"></select>\r\n            <input type=\"hidden\" id=\"secondtabledbconn\" value=\"\" />\r\n        </td>\r\n        <th style=\"width:80px;\">从表主键：</th>\r\n        <td style=\"width:25%;\"><select class=\"myselect2\" id=\"secondtableprimarykey\" style=\"width:195px\"></select></td>\r\n        <th style=\"width:80px;\">主表字段：</th>\r\n        <td style=\"width:25%;\"><select class=\"myselect2\" id=\"primarytablefiled\" style=\"width:195px\"></select></td>\r\n    </tr>\r\n    <tr>\r\n        <th>关联字段：</th>\r\n        <td><select class=\"myselect2\" id=\"secondtablerelationfield\" style=\"width:195px\"></select></td>\r\n        <th>编辑方式：</th>\r\n        <td>\r\n            <input type=\"radio\" value=\"0\" onclick=\"setEdit(0);\" checked=\"checked\" id=\"secondtableeditmodel_0\" name=\"editmodel\" style=\"vertical-align:middle;\" /><label for=\"secondtableeditmodel_0\" style=\"vertical-align:middle;\">常规</label>\r\n            <input type=\"radio\" value=\"1\" onclick=\"setEdit(1);\" id=\"secondtableeditmodel_1\" name=\"editmodel\" style=\"vertical-align:middle;\" /><label for=\"secondtableeditmodel_1\" style=\"vertical-align:middle;\">弹出</label>\r\n        </td>\r\n        <th>宽度：</th>\r\n        <td><input type=\"text\" class=\"mytext\" style=\"width:80px;\" id=\"tablewidth\" /> <input type=\"checkbox\" id=\"showindex\" name=\"showindex\" value=\"1\" style=\"vertical-align:middle;\" /><label for=\"showindex\" style=\"vertical-align:middle;\">显示序号</label></td>\r\n    </tr>\r\n    <tr>\r\n        <th><span id=\"editmodeltitle\" style=\"display:none;\">编辑表单：</span></th>\r\n        <td colspan=\"3\">\r\n            <div id=\"editmodeldiv\" style=\"display:none;\">\r\n                <select class=\"myselect\" style=\"width:110px;\" onchange=\"form_types_change(this.value);\" id=\"form_types\">\r\n                    <option value=\"\"></option>\r\n                    ");
            EndContext();
            BeginContext(2033, 31, false);
#nullable restore
#line 26 "Areas/LorbeRiaCore/Views/FormDesignerPlugin/SubTable.cshtml"
               // Html.Raw writes the entry without encoding, so ViewData["formTypes"] must already
               // hold option markup for the form_types select.
               Write(Html.Raw(ViewData["formTypes"]));

#line default
#line hidden
#nullable disable
            EndContext();
            // Offsets chain on: 2033 + 31 = 2064, where this literal chunk begins.
            BeginContext(2064, 2341, true);
            // Closes the form type select and adds the editform select, which form_types_change
            // fills. It then adds the popup width, height and sort inputs and the grid header.
            // Grid columns are indexed from 0, and the script relies on their order: 4 is the
            // edit-mode settings column and 5 is the display-mode column.
            WriteLiteral(@"
                </select>
                <select class=""myselect"" style=""width:160px;"" id=""editform""></select>
                &nbsp;宽度：<input style=""width:50px;"" type=""text"" class=""mytext"" id=""editmodel_width"" />
                &nbsp;高度：<input style=""width:50px;"" type=""text"" class=""mytext"" id=""editmodel_height"" />
            </div>
        </td>
        <th>排序：</th>
        <td><input style=""width:98%;"" type=""text"" class=""mytext"" id=""sortstring"" /></td>
    </tr>
</table>
<div style=""width:100%; margin:5px auto 0 auto; height: 335px; overflow:auto;"">
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""listtable"" id=""listtable"">
        <thead>
            <tr>
                <th style=""width:18%;""><input type=""checkbox"" style=""vertical-align:middle;"" onclick=""checkall(this);"" />显示列</th>
                <th style=""width:10%;"">显示名称</th>
                <th style=""width:10%;"">对齐方式</th>
                <th style=""width:5%;"">宽度</th>
                <th style=""width:25");
            // init reapplies saved settings. Checking the radio and calling click() runs setEdit.
            // Calling change() on form_types runs form_types_change, whose request is synchronous,
            // so editform already has its options when its saved value is set on the next line.
            WriteLiteral(@"%;"">编辑模式</th>
                <th style=""width:35%;"">显示模式</th>
                <th style=""width:5%;"">合计</th>
                <th style=""width:8%;"">显示顺序</th>
            </tr>
        </thead>
        <tbody></tbody>
    </table>
</div>
<script type=""text/javascript"">
    var initJSON1 = null;
    function init(initJSON) {
        if (null != initJSON) {
            var editmodel = initJSON.editmodel;
            $(""input[name='editmodel'][value='"" + editmodel + ""']"").prop(""checked"", true).click();
            $(""#form_types"").val(initJSON.editformtype).change();
            $(""#editform"").val(initJSON.editform);
            $(""#editmodel_width"").val(initJSON.displaymodewidth);
            $(""#editmodel_height"").val(initJSON.displaymodeheight);
        }
    }
    function table_change(obj) {
        if (!obj) return;
        var conn = $(""#secondtabledbconn"").val();
        var table = $(obj).val();
        var opts = parent.getFields(conn, table, """");
        $(""#secondtableprimaryk");
            // Continues straight on from the previous chunk. table_change gives both key selects a
            // blank first option, then rebuilds the grid from the same field options using the
            // cached initJSON1.
            WriteLiteral("ey\").html(\'<option></option>\' + opts);\r\n        $(\"#secondtablerelationfield\").html(\'<option></option>\' + opts);\r\n        addTableFields(opts, table, initJSON1);\r\n    }\r\n    function form_types_change(value)\r\n    { \r\n        $.ajax({\r\n            url: \"../Applibrary/GetOptionsByAppType?appid=");
            EndContext();
            BeginContext(4406, 17, false);
#nullable restore
#line 57 "Areas/LorbeRiaCore/Views/FormDesignerPlugin/SubTable.cshtml"
                                             // Write HTML-encodes the app id. The value ends up
                                             // inside a JavaScript string literal that forms the
                                             // request URL's query string.
                                             Write(ViewData["appid"]);

#line default
#line hidden
#nullable disable
            EndContext();
            BeginContext(4423, 9899, true);
            // async:false blocks until the editform options arrive; init depends on this ordering.
            // addTableFields keeps only the first non-null initJSON in initJSON1, so later table
            // changes reuse those saved settings. It clears the grid body, then makes one row per
            // option. Returning false from each stops the loop at the first option with an empty
            // value, so options after it get no row.
            WriteLiteral(@""",
            type: ""post"",
            data: { ""type"": value, ""value"": """" },
            async: false,
            type: ""post"",
            success: function (txt)
            {
                $(""#editform"").html('<option value=""""></option>' + txt);
            }
        });
    }
    function addTableFields(opts, table, initJSON) {
        if(null == initJSON1){
            initJSON1 = initJSON;
        }
        var $tbody = $(""#listtable tbody"");
        var $thead = $(""#listtable thead"");
        $tbody.html('');
        $(opts).each(function (index) {
            var filed = $(this).val();
            var filedNoNote = $(this).text();
            if (filed.length == 0) {
                return false;
            }
            var isshow = false;
            var issum = false;
            var showname = """";
            var showtype = """";
            var index = """";
            var editmode = {};
            var displaymode = """";
            var displaymodeformat = """";
 ");
            // A saved column matches when its name equals the table and field joined by a hyphen
            // and upper-cased. For example, table "orders" and field "price" match "ORDERS-PRICE".
            // The flags count only when they are the string "1", and a missing index, align or
            // width becomes an empty string.
            WriteLiteral(@"           var displaymodesql = """";
            var align = """";
            var width = """";
            if (initJSON && initJSON.colnums) {
                for (var i = 0; i < initJSON.colnums.length; i++) {
                    if (initJSON.colnums[i].name == (table + ""-"" + filed).toUpperCase()) {
                        var colnumjson = initJSON.colnums[i];
                        isshow = ""1"" == colnumjson.isshow;
                        issum = ""1"" == colnumjson.issum;
                        showname = colnumjson.showname;
                        editmode = colnumjson.editmode;
                        displaymode = colnumjson.displaymode;
                        displaymodeformat = colnumjson.displaymodeformat;
                        displaymodesql = colnumjson.displaymodesql;
                        index = colnumjson.index || """";
                        align = colnumjson.align || """";
                        width = colnumjson.width || """";
                        if (editmode && editmo");
            // The edit-mode text box shows editmode.title when it is present. The loop breaks at
            // the first matching column, so any later duplicate name is ignored.
            WriteLiteral(@"de.title) {
                            showtype = editmode.title;
                        }
                        break;
                    }
                }
            }

            var tr = '<tr>';
            tr += '<td style=""background-color:#ffffff; height:28px; word-break:normal; white-space:normal;""><input type=""checkbox"" name=""field"" value=""' + filed + '"" id=""field_' + filed + '"" ' + (isshow ? 'checked=""checked""' : '') + ' style=""vertical-align:middle;"" /><label style=""vertical-align:middle;"" for=""field_' + filed + '"">' + filedNoNote + '</label></td>';
            tr += '<td style=""background-color:#ffffff;""><input type=""text"" class=""mytext"" name=""name_' + filed + '"" value="""" />' + '</td>';
            tr += '<td style=""background-color:#ffffff;""><select class=""myselect"" style=""width:70px;"" id=""field_align_' + filed + '"">' + getAlignOptions(align) + '</select></td>'
            tr += '<td style=""background-color:#ffffff;""><input type=""text"" class=""mytext"" style=""width:40px;"" id=""f");
            // Each row's element ids are built from the field value. The read-only set_<field> box
            // shows the edit-mode title, and set_<field>_hidden holds its JSON. filedEditSet
            // passes eid=set_<field> so the settings window can target these elements.
            WriteLiteral(@"ield_width_' + filed + '"" value=""' + width + '"" />' + '</td>';
            tr += '<td style=""background-color:#ffffff;""><input type=""hidden"" value="""" id=""set_' + filed + '_hidden""/><input type=""text"" class=""mytext"" readonly=""readonly"" style=""width:100px;mraing-right:0;border-right:none 0;"" name=""set_' + filed + '"" id=""set_' + filed + '"" value=""' + showtype + '""/><input type=""button"" class=""mybutton"" style=""margin:0;"" value=""设置"" onclick=""filedEditSet(\'' + filed + '\');""/>' + '</td>';
            tr += '<td style=""background-color:#ffffff;""><select class=""myselect"" style=""width:130px;"" onchange=""setDisplayModel(this);"" id=""field_display_' + filed + '"">' + getDisplayModelOptions(displaymode) + '</select></td>';
            tr += '<td style=""background-color:#ffffff;""><input type=""checkbox"" name=""field_count"" value=""' + filed + '"" id=""field_count_' + filed + '"" ' + (issum ? 'checked=""checked""' : '') + ' style=""vertical-align:middle;"" /></td>';
            tr += '<td style=""background-color:#ffffff;""><input t");
            // The show name and the edit-mode JSON are set with val() after the row is parsed, not
            // placed inside the markup string. The display select gets its value before
            // setDisplayModel runs, so the matching format or query input is added. Column
            // visibility is applied again after every row, because setEdit only affects rows that
            // already exist.
            WriteLiteral(@"ype=""text"" class=""mytext"" id=""field_index_' + filed + '"" style=""width:40px;"" value=""' + index + '""/></td>';
            tr += '</tr>';
            var $tr = $(tr);
            if (showname) {
                $(""input[name='name_"" + filed + ""']"", $tr).val(showname);
            }
            if (editmode) {
                $(""input[id='set_"" + filed + ""_hidden']"", $tr).val(JSON.stringify(editmode));
            }

            $tbody.append($tr);
            var $sel = $(""#field_display_"" + filed, $tr);
            $sel.val(displaymode);
            setDisplayModel($sel.get(0), displaymodeformat, displaymodesql);
            new RoadUI.Text().init($("".mytext""), $tr);
            new RoadUI.Button().init($("".mybutton""), $tr);
            new RoadUI.Select().init($("".myselect""), $tr);
            var editmodeval = $("":checked[name='editmodel']"").val();
            if (""1"" == editmodeval) {
                $(""td:eq(4)"", $(""tr"", $tbody)).hide();
                $(""th:eq(4)"", $(""tr"", $thead)).hid");
            // In normal mode (0), the display-mode column is hidden and the edit-mode column is
            // shown; popup mode (1) does the reverse.
            WriteLiteral(@"e();
                $(""td:eq(5)"", $(""tr"", $tbody)).show();
                $(""th:eq(5)"", $(""tr"", $thead)).show();
            }
            else {
                $(""td:eq(5)"", $(""tr"", $tbody)).hide();
                $(""th:eq(5)"", $(""tr"", $thead)).hide();
                $(""td:eq(4)"", $(""tr"", $tbody)).show();
                $(""th:eq(4)"", $(""tr"", $thead)).show();
            }

        });
    }
    function getAlignOptions(align)
    {
        var options = '<option value=""0""' + (""0"" == align ? 'selected=""selected""' : '') + '>左对齐</option>';
        options += '<option value=""1""' + (""1"" == align ? 'selected=""selected""' : '') + '>居中</option>';
        options += '<option value=""2""' + (""2"" == align ? 'selected=""selected""' : '') + '>右对齐</option>';
        return options;
    }
    function getDisplayModelOptions(model) {
        var optionsArray = new Array();
        optionsArray.push({ ""value"": ""normal"", ""title"": ""常规"" });
        optionsArray.push({ ""value"": ""dict_id_title"", ""title"": """);
            // getAlignOptions marks the option equal to align as selected: 0 left, 1 center, 2
            // right. If align matches none of these, nothing is marked and the browser selects the
            // first option. getDisplayModelOptions builds eleven value/title pairs and selects the
            // one equal to model.
            WriteLiteral(@"数据字典ID显示为标题"" });
        optionsArray.push({ ""value"": ""dict_code_title"", ""title"": ""数据字典代码显示为标题"" });
        optionsArray.push({ ""value"": ""dict_value_title"", ""title"": ""数据字典值显示为标题"" });
        optionsArray.push({ ""value"": ""dict_note_title"", ""title"": ""数据字典备注显示为标题"" });
        optionsArray.push({ ""value"": ""dict_other_title"", ""title"": ""数据字典其它显示为标题"" });
        optionsArray.push({ ""value"": ""organize_id_name"", ""title"": ""组织机构ID显示为名称"" });
        optionsArray.push({ ""value"": ""files_link"", ""title"": ""附件显示为连接"" });
        optionsArray.push({ ""value"": ""files_img"", ""title"": ""附件显示为图片"" });
        optionsArray.push({ ""value"": ""datetime_format"", ""title"": ""日期时间显示为指定格式"" });
        optionsArray.push({ ""value"": ""number_format"", ""title"": ""数字显示为指定格式"" });
        optionsArray.push({ ""value"": ""custom"", ""title"": ""自定义"" });
        var options = """";
        for (var i = 0; i < optionsArray.length; i++) {
            options += '<option value=""' + optionsArray[i].value + '""' + (optionsArray[i].value == model ? ' selected=""s");
            // filedEditSet takes the id of the first iframe inside the parent document's
            // rf_subtable_attr div and passes it as openerid. It opens a settings window whose URL
            // carries the current connection, sub-table and field. checkall toggles only the
            // show-column checkboxes; the sum checkboxes are left unchanged. setEdit(0) hides the
            // popup form chooser.
            WriteLiteral(@"elected""' : '') + '>' + optionsArray[i].title + '</option>';
        }
        return options;
    }
    function filedEditSet(field) {
        var optnerId = $(""div[name='rf_subtable_attr'] iframe"", parent.document).eq(0).attr(""id"");
        new RoadUI.Window().open({
            id: ""from_set_"" + field,
            url: ""../FormDesignerPlugin/SubtableSet?eid=set_"" + field + ""&dbconn="" + $(""#secondtabledbconn"").val() + ""&secondtable="" + $(""#secondtable"").val() + ""&field="" + field,
            title: field + ""-编辑模式设置"", width: 800, height: 580, zindex:99999999, openerid:optnerId, opener:window.parent
        });
    }
    function checkall(obj) {
        $(""input[name='field']"").prop('checked', $(obj).prop('checked'));
    }
    function setEdit(model) {
        var $tbody = $(""#listtable tbody"");
        var $thead = $(""#listtable thead"");
        if (model == 0) {
            $(""#editmodeltitle"").hide();
            $(""#editmodeldiv"").hide();

            $(""td:eq(5)"", $(""tr"", $tbody)).");
            // setEdit(1) shows the popup form chooser and the display-mode column, and hides the
            // edit-mode column. Any other value changes nothing.
            WriteLiteral(@"hide();
            $(""th:eq(5)"", $(""tr"", $thead)).hide();

            $(""td:eq(4)"", $(""tr"", $tbody)).show();
            $(""th:eq(4)"", $(""tr"", $thead)).show();
        }
        else if (model == 1) {
            $(""#editmodeltitle"").show();
            $(""#editmodeldiv"").show();

            $(""td:eq(4)"", $(""tr"", $tbody)).hide();
            $(""th:eq(4)"", $(""tr"", $thead)).hide();

            $(""td:eq(5)"", $(""tr"", $tbody)).show();
            $(""th:eq(5)"", $(""tr"", $thead)).show();
        }
    }
    function setDisplayModel(selObj, format, sql) {
        var model = selObj.value;
        var $obj = $(selObj);
        var id = $obj.attr(""id"");
        switch (model) {
            case ""datetime_format"":
            case ""number_format"":
            case ""string_format"":
            case ""dict_value_title"":
            case ""dict_note_title"":
            case ""dict_other_title"":
                $obj.next(""span"").remove();
                $obj.after('<span style=""margin-left:8px;");
            // setDisplayModel first removes any span right after the select, so switching modes
            // repeatedly never stacks inputs. Format-type modes add <selectId>_format, and
            // table_fieldvalue adds <selectId>_sql. For example, field_display_price gets
            // field_display_price_format. All other modes just remove the span.
            WriteLiteral(@""">格式：<input style=""width:130px;"" type=""text"" id=""' + id + '_format"" value=""' + (format || """") + '"" class=""mytext""/></span>');
                new RoadUI.Text().init($(""#"" + id + ""_format""));
                break;
            case ""table_fieldvalue"":
                $obj.next(""span"").remove();
                $obj.after('<span style=""margin-left:8px;"">查询：<input style=""width:130px;"" type=""text"" id=""' + id + '_sql"" value=""' + (sql || """") + '"" class=""mytext""/></span>');
                new RoadUI.Text().init($(""#"" + id + ""_sql""));
                break;
            default:
                $obj.next(""span"").remove();
                break;
        }
    }
</script>");
            // Closes the final literal span, which runs from 4423 for 9899 characters.
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled from the request's services when the page is
        /// activated, before ExecuteAsync runs.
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
        /// The only injected helper this page uses; ExecuteAsync calls its Raw method for the form
        /// type options.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
