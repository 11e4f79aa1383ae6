/*
 * Renders the sub-table settings panel: a header table of selects and inputs for the child table,
 * its key, link field, edit mode, width and sort, then an empty column grid and the script that
 * fills and toggles it. Markup is written in order, and only two values come from ViewData: the
 * form-type options, written raw, and the app id used in an AJAX URL. The host calls init with
 * saved settings and table_change when a child table is picked. table_change gets field options
 * from parent.getFields and passes them to addTableFields, which builds one row per field and
 * restores saved column settings. setEdit shows one of two grid columns, depending on whether rows
 * are edited inline or in a pop-up.
 */
#pragma checksum "/Areas/LorbeRiaCore/Views/FormDesignerPlugin/SubTable.cshtml" "{ff1816ec-aa5e-4d10-87f7-6f4963833460}" "677c0f6ba4c6ceb5ef429fdf875a6721452c6240"
namespace AspNetCore {
    #line hidden
    using System;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    /// <summary>
    /// Records the SHA1 of the source view, so the Razor runtime can tell whether the view file has
    /// changed since this class was built.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"677c0f6ba4c6ceb5ef429fdf875a6721452c6240", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/SubTable.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_SubTable : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic> {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom; nothing is awaited, which is why warning 1998 is turned
        /// off around this method.
        /// </summary>
        public override async Task ExecuteAsync() {
            // Choosing a child table runs table_change, which rebuilds the key and relation
            // selects and the whole column grid from that table's fields.
            WriteLiteral("<table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\" class=\"formtable\" style=\"margin-top:6px;\">\r\n    <tr>\r\n        <th style=\"width:118px;\">从表：</th>\r\n        <td style=\"width:24%;\">\r\n            <select class=\"myselect2\" id=\"secondtable\" style=\"width:195px\" onchange=\"table_change(this)\"></select>\r\n            <input type=\"hidden\" id=\"secondtabledbconn\"");
            // Writes value="" on the hidden connection input: the prefix and suffix offsets point
            // into the view source, and the zero means no value parts follow. table_change and
            // filedEditSet later read this input as the connection name.
            BeginWriteAttribute("value", " value=\"", 364, "\"", 372, 0);
            EndWriteAttribute();
            // Radio value 0 (inline) is checked by default and value 1 is pop-up; both call
            // setEdit, and the checked value also decides column visibility inside addTableFields.
            WriteLiteral(@" />
        </td>
        <th style=""width: 118px;"">从表主键：</th>
        <td style=""width:24%;""><select class=""myselect2"" id=""secondtableprimarykey"" style=""width:195px""></select></td>
        <th style=""width: 118px;"">主表字段：</th>
        <td style=""width:24%;""><select class=""myselect2"" id=""primarytablefiled"" style=""width:195px""></select></td>
    </tr>
    <tr>
        <th>关联字段：</th>
        <td><select class=""myselect2"" id=""secondtablerelationfield"" style=""width:195px""></select></td>
        <th>编辑方式：</th>
        <td>
            <input type=""radio"" value=""0"" onclick=""setEdit(0);"" checked=""checked"" id=""secondtableeditmodel_0"" name=""editmodel"" /><label for=""secondtableeditmodel_0"" >常规</label>
            <input type=""radio"" value=""1"" onclick=""setEdit(1);"" id=""secondtableeditmodel_1"" name=""editmodel"" /><label for=""secondtableeditmodel_1"" >弹出</label>
        </td>
        <th>宽度：</th>
        <td><input type=""text"" class=""mytext"" style=""width:80px;"" id=""tablewidth"" /> <input type=""checkbox"" id=""sh");
            // The form picker and its caption start hidden, which matches the default inline mode;
            // setEdit(1) shows them. Changing the form type reloads the form list through
            // form_types_change.
            WriteLiteral("owindex\" name=\"showindex\" value=\"1\" style=\"vertical-align:middle;\" /><label for=\"showindex\" style=\"vertical-align:middle;\">显示序号</label></td>\r\n    </tr>\r\n    <tr>\r\n        <th><span id=\"editmodeltitle\" style=\"display:none;\">编辑表单：</span></th>\r\n        <td colspan=\"3\">\r\n            <div id=\"editmodeldiv\" style=\"display:none;\">\r\n                <select class=\"myselect\" style=\"width:110px;\" onchange=\"form_types_change(this.value);\" id=\"form_types\">\r\n                    <option");
            // An empty leading option means no form type is selected until init or the user picks
            // one.
            BeginWriteAttribute("value", " value=\"", 1873, "\"", 1881, 0);
            EndWriteAttribute();
            // The form-type options that come next are followed by a second select, which
            // form_types_change fills.
            WriteLiteral("></option>\r\n                    ");
            // Written without HTML encoding, so ViewData["formTypes"] must already hold option
            // markup.
            Write(Html.Raw(ViewData["formTypes"]));
            // The grid has eight header cells. Zero-based, index 4 is the edit-mode column and
            // index 5 is the display-mode column, and setEdit and addTableFields hide or show
            // cells by these indexes.
            WriteLiteral("\r\n                </select>\r\n                <select class=\"myselect\" style=\"width:160px;\" id=\"editform\"></select>\r\n                &nbsp;宽度：<input style=\"width:50px;\" type=\"text\" class=\"mytext\" id=\"editmodel_width\" />\r\n                &nbsp;高度：<input style=\"width:50px;\" type=\"text\" class=\"mytext\" id=\"editmodel_height\" />\r\n            </div>\r\n        </td>\r\n        <th>排序：</th>\r\n        <td><input style=\"width:98%;\" type=\"text\" class=\"mytext\" id=\"sortstring\" /></td>\r\n    </tr>\r\n</table>\r\n<div style=\"width:100%; margin:5px auto 0 auto; height: 350px; overflow:auto;\">\r\n    <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\" class=\"listtable\" id=\"listtable\">\r\n        <thead>\r\n            <tr>\r\n                <th style=\"width:18%;\"><input type=\"checkbox\" style=\"vertical-align:middle;\" onclick=\"checkall(this);\" />显示列</th>\r\n                <th style=\"width:10%;\">显示名称</th>\r\n                <th style=\"width:10%;\">对齐方式</th>\r\n                <th style=\"width:5%;\">宽度</th>\r\n                <th style=\"width:25");
            // init clicks the saved edit-mode radio so that setEdit runs, then triggers change on
            // the form type. The AJAX call is synchronous, so #editform already has its options
            // when its value is set on the next line. table_change puts an empty option in front
            // of the field options in both key selects.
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
            // form_types_change posts the chosen type and blocks until the reply arrives, which is
            // what lets init select a form right after calling it.
            WriteLiteral("ey\").html(\'<option></option>\' + opts);\r\n        $(\"#secondtablerelationfield\").html(\'<option></option>\' + opts);\r\n        addTableFields(opts, table, initJSON1);\r\n    }\r\n    function form_types_change(value)\r\n    { \r\n        $.ajax({\r\n            url: \"../Applibrary/GetOptionsByAppType?appid=");
            // Write HTML-encodes the app id as it is placed inside the URL string.
            Write(ViewData["appid"]);
            // On success, the form select is replaced with an empty option plus the returned
            // options. addTableFields keeps the first non-null settings object in initJSON1, so
            // later table switches through table_change restore the same saved columns. Each
            // option becomes one row. Returning false from each on an option with an empty value
            // ends the loop, so no rows are built for options after it.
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
            // A saved column matches when its name equals table and field joined by a dash in
            // upper case, e.g. table "orders" and field "qty" give "ORDERS-QTY". isshow and issum
            // are true only for the string "1", and a missing index, align or width becomes an
            // empty string.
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
            // The edit-mode title goes into the read-only box, and the loop stops at the first
            // matching column. The name input is written empty in the markup and filled after
            // parsing.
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
            // The edit-mode cell pairs a hidden input (set_<field>_hidden, holding the edit mode
            // as JSON) with a read-only title box. The 设置 button opens filedEditSet for this
            // field, and the display select calls setDisplayModel whenever it changes.
            WriteLiteral("ield_width_\' + filed + \'\" value=\"' + width + '\" />' + '</td>';\r\n            tr += '<td style=\"background-color:#ffffff;\"><input type=\"hidden\" value=\"\" id=\"set_' + filed + '_hidden\"/><input type=\"text\" class=\"mytext\" readonly=\"readonly\" style=\"width:100px;mraing-right:0;border-right:none 0;border-radius:4px 0 0 4px;\" name=\"set_' + filed + '\" id=\"set_' + filed + '\" value=\"' + showtype + '\"/><input type=\"button\" class=\"mybutton\" style=\"margin:0;border-radius:0 4px 4px 0;\" value=\"设置\" onclick=\"filedEditSet(\\'' + filed + '\\');\"/>' + '</td>';\r\n            tr += '<td style=\"background-color:#ffffff;\"><select class=\"myselect\" style=\"width:130px;\" onchange=\"setDisplayModel(this);\" id=\"field_display_' + filed + '\">' + getDisplayModelOptions(displaymode) + '</select></td>';\r\n            tr += '<td style=\"background-color:#ffffff;\"><input type=\"checkbox\" name=\"field_count\" value=\"' + filed + '\" id=\"field_count_' + filed + '\" ' + (issum ? 'checked=\"checked\"' : '') + ' style=\"vertical-align:middle;\" /></td>';\r\n            t");
            // showname and editmode are set with val() after the row is parsed instead of being
            // joined into the HTML, so quotes in them cannot break the markup. setDisplayModel is
            // called with the saved format and SQL so the matching extra input appears filled in.
            // The column visibility is applied again on every row because rows added after setEdit
            // ran would otherwise show both columns.
            WriteLiteral("r += \'<td style=\"background-color:#ffffff;\"><input type=\"text\" class=\"mytext\" id=\"field_index_\' + filed + \'\" style=\"width:40px;\" value=\"\' + index + \'\"/></td>\';\r\n            tr += \'</tr>\';\r\n            var $tr = $(tr);\r\n            if (showname) {\r\n                $(\"input[name=\'name_\" + filed + \"\']\", $tr).val(showname);\r\n            }\r\n            if (editmode) {\r\n                $(\"input[id=\'set_\" + filed + \"_hidden\']\", $tr).val(JSON.stringify(editmode));\r\n            }\r\n\r\n            $tbody.append($tr);\r\n            var $sel = $(\"#field_display_\" + filed, $tr);\r\n            $sel.val(displaymode);\r\n            setDisplayModel($sel.get(0), displaymodeformat, displaymodesql);\r\n            new RoadUI.Text().init($(\".mytext\"), $tr);\r\n            new RoadUI.Button().init($(\".mybutton\"), $tr);\r\n            new RoadUI.Select().init($(\".myselect\"), $tr);\r\n            var editmodeval = $(\":checked[name=\'editmodel\']\").val();\r\n            if (\"1\" == editmodeval) {\r\n                $(\"td:eq(4)\", $(\"tr\", $tbody)).hide();");
            // Inline mode: hide the display-mode column (index 5) and show the edit-mode column
            // (index 4).
            WriteLiteral(@"
                $(""th:eq(4)"", $(""tr"", $thead)).hide();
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
        opti");
            // Align codes are 0 left, 1 center and 2 right. An empty align marks no option as
            // selected, so the browser shows the first one. getDisplayModelOptions marks selected
            // the option whose value equals model.
            WriteLiteral(@"onsArray.push({ ""value"": ""dict_id_title"", ""title"": ""数据字典ID显示为标题"" });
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
            options += '<option value=""' + optionsArray[i].value ");
            // filedEditSet passes the id of the first iframe under div[name='rf_subtable_attr'] in
            // the parent document as openerid, and the parent window as opener. The URL carries
            // eid=set_<field>, naming this row's edit-mode input, along with the connection, table
            // and field. checkall copies the header checkbox state to every field checkbox.
            WriteLiteral(@"+ '""' + (optionsArray[i].value == model ? ' selected=""selected""' : '') + '>' + optionsArray[i].title + '</option>';
        }
        return options;
    }
    function filedEditSet(field) {
        var optnerId = $(""div[name='rf_subtable_attr'] iframe"", parent.document).eq(0).attr(""id"");
        new RoadUI.Window().open({
            id: ""from_set_"" + field,
            url: ""../FormDesignerPlugin/SubtableSet?eid=set_"" + field + ""&dbconn="" + $(""#secondtabledbconn"").val() + ""&secondtable="" + $(""#secondtable"").val() + ""&field="" + field,
            title: field + ""-编辑模式设置"", width: 800, height: 590, zindex:99999999, openerid:optnerId, opener:window.parent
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
            $(""#editmodeldiv"").hi");
            // Mode 0 hides the form picker and shows the edit-mode column; mode 1 does the
            // reverse. Any other value changes nothing.
            WriteLiteral(@"de();

            $(""td:eq(5)"", $(""tr"", $tbody)).hide();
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
     ");
            // Format modes add a 格式 input with id <select id>_format, and table_fieldvalue adds a
            // 查询 input with id <select id>_sql. The span after the select is always removed first,
            // so switching modes never leaves two inputs stacked.
            WriteLiteral("           $obj.after(\'<span style=\"margin-left:8px;\">格式：<input style=\"width:130px;\" type=\"text\" id=\"\' + id + \'_format\" value=\"\' + (format || \"\") + \'\" class=\"mytext\"/></span>\');\r\n                new RoadUI.Text().init($(\"#\" + id + \"_format\"));\r\n                break;\r\n            case \"table_fieldvalue\":\r\n                $obj.next(\"span\").remove();\r\n                $obj.after(\'<span style=\"margin-left:8px;\">查询：<input style=\"width:130px;\" type=\"text\" id=\"\' + id + \'_sql\" value=\"\' + (sql || \"\") + \'\" class=\"mytext\"/></span>\');\r\n                new RoadUI.Text().init($(\"#\" + id + \"_sql\"));\r\n                break;\r\n            default:\r\n                $obj.next(\"span\").remove();\r\n                break;\r\n        }\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view engine sets these properties when it activates the page; their setters are
        /// private, so only injection assigns them.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        /// <summary>
        /// URL helper for the page, supplied by injection.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        /// <summary>
        /// View component helper for the page, supplied by injection.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        /// <summary>
        /// JSON helper for the page, supplied by injection.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// The HTML helper whose Raw call writes the form-type options.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
