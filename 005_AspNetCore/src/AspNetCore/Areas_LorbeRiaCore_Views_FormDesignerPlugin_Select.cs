/*
 * Renders the settings panel for a dropdown form field: the bound field, the default value, the
 * width, an optional empty first option with its title, Select2 search, the data source and
 * linkage to another field. As in the radio panel, all four data-source sections are written up
 * front and dsChange shows one of them by code. Here the sections are table rows of a single table
 * rather than separate tables. Linkage radios toggle a connection row for SQL sources. SQL tests
 * go to parent.testSql, and initSelect2 turns the bound-field dropdown into a searchable one
 * through RoadUI.Select.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    #line 1 "Areas/LorbeRiaCore/Views/FormDesignerPlugin/Select.cshtml"

    #line default
    #line hidden
    /// <summary>
    /// Records the SHA1 checksum and path of the view source so the runtime can spot a changed
    /// source.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"580c791bd2abc67e482e1507045614f4c1103621", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Select.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Select : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The method contains no await, so CS1998 is muted, and the output is written before the
        /// returned task completes.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Begins one literal block of 6588 characters at offset 0. EndContext at the end of
            // the method closes it.
            BeginContext(0, 6588, true);
            // The default-value dropdown inserts the chosen value into the textarea through
            // parent.insertElementText, so the page needs a parent window that defines it. The
            // markup continues into the next WriteLiteral call mid-tag (the input is split as inp
            // and ut), so only the joined pieces form valid HTML.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
    <tr>
        <th style=""width:80px;"">绑定字段：</th>
        <td><select class=""myselect2"" id=""bindfiled"" style=""width:290px""></select></td>
    </tr>
    <tr>
        <th>默认值：</th>
        <td>
            <div style=""margin-bottom: 6px;""><select class=""myselect"" id=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('defaultvalue'), this.value);"" style=""width:290px""></select></div>
            <div><textarea class=""mytextarea"" id=""defaultvalue"" style=""width:98%; height:50px; margin-right:6px;""></textarea></div>
        </td>
    </tr>
    <tr>
        <th>宽度：</th>
        <td>
            <input type=""text"" class=""mytext"" id=""width"" value="""" style=""width:80px;"" />
            <input type=""checkbox"" name=""hasempty"" id=""hasempty"" value=""1"" style=""vertical-align:middle; margin-left:10px;"" />
            <label style=""vertical-align:middle;"" for=""hasempty"">添加空选项</label>
            <inp");
            // The hasempty and hasselect2 boxes carry value 1 and report only whether they are
            // ticked. emptytitle holds the text for the empty option. On the dictionary row,
            // ds_dict_ischild (load child items) sits beside the value-field list, which selects
            // the dictionary column stored as each option's value.
            WriteLiteral(@"ut type=""checkbox"" name=""hasselect2"" id=""hasselect2"" value=""1"" style=""vertical-align:middle; margin-left:10px;"" />
            <label style=""vertical-align:middle;"" for=""hasselect2"">可搜索(Select2)</label>
            空选项标题：<input type=""text"" class=""mytext"" id=""emptytitle"" value="""" style=""width:120px;"" />
        </td>
    </tr>
    <tr>
        <th>数据源：</th>
        <td><span id=""datasourcespan""></span></td>
    </tr>
    <tr id=""ds_dict"">
        <th>字典项：</th>
        <td>
            <input type=""text"" class=""mydict"" id=""ds_dict_value_select"" opener=""parent"" name=""ds_dict_value_select"" more=""0"" value="""" />
            <input type=""checkbox"" style=""vertical-align:middle; margin-left:15px;"" id=""ds_dict_ischild"" value=""1"" /><label style=""vertical-align:middle;"" for=""ds_dict_ischild"">加载下级</label>
            <span style=""margin-left:15px;"">值字段：</span><select class=""myselect"" id=""ds_dict_valuefield"">
                <option value=""id"">ID</option>
                <option value=""code"">唯一代码</option>
");
            // The custom row's hint asks for text,value pairs split by semicolons. Under it,
            // Red,r;Blue,b describes two options: Red with value r and Blue with value b. The
            // custom, SQL and URL rows start with display:none, so only the dictionary row shows
            // until dsChange runs.
            WriteLiteral(@"                <option value=""value"">值</option>
                <option value=""title"">标题</option>
                <option value=""note"">备注</option>
                <option value=""other"">其他</option>
            </select>
        </td>
    </tr>
    <tr id=""ds_custom"" style=""display:none;"">
        <th>字符串选项：</th>
        <td>
            <div style=""margin:0 auto; padding:0 5px;"">
                <div style=""height:25px; padding:2px 0; color: #666;"">格式：选项文本1,选项值1;选项文本2,选项值2</div>
                <textarea class=""mytextarea"" id=""ds_custom_string"" style=""height:100px; width:99%;""></textarea>
            </div>
        </td>
    </tr>
    <tr id=""ds_sql"" style=""display:none;"">
        <th>SQL语句：</th>
        <td>
            <table border=""0"" style=""width:100%;"">
                <tr>
                    <td colspan=""2"" style=""padding-top:4px;"">
                        <div>
                            数据连接：<select class=""myselect"" id=""ds_sql_dbconn""></select>
                            <i");
            // The test button sends the SQL textarea text and the chosen connection id to the
            // local testSql. The hint below asks for value then title columns, and a single column
            // serves as both.
            WriteLiteral(@"nput type=""button"" value=""测试SQL"" onclick=""testSql($('#ds_sql_value').val(), $('#ds_sql_dbconn').val());"" class=""mybutton"" />
                        </div>
                        <div style=""margin-top:5px;""><textarea cols=""1"" rows=""1"" id=""ds_sql_value"" style=""width:99%; height:65px; font-family:Verdana;"" class=""mytextarea""></textarea></div>
                    </td>
                </tr>
                <tr>
                    <td style=""width:80%"">
                        <div style=""color: #666"">1、SQL应返回两个字段的数据源 2、第一个字段为值，第二个字段为标题 3、如果只返回一个字段则值和标题一样</div>
                    </td>
                </tr>
            </table>
        </td>
    </tr>
    <tr id=""ds_url"" style=""display:none;"">
        <th>URL地址：</th>
        <td><textarea class=""mytextarea"" id=""ds_url_address"" style=""height:50px; width:99%;""></textarea></td>
    </tr>
    <tr>
        <th>联动：</th>
        <td>
            字段：<select id=""linkage_field"" class=""myselect"" style=""width:180px;""></select>
            <span style");
            // The three linkage_source radios share one name, so one of sql, url or dict
            // (dictionary children) is chosen. Clicking SQL shows linkage_source_sql_link, and the
            // other two hide it. The link starts hidden, so a preset SQL choice shows no
            // connection row until clicked again.
            WriteLiteral(@"=""margin-left:8px;"">
                选项来源：<input style=""vertical-align:middle;"" type=""radio"" onclick=""$('#linkage_source_sql_link').show();"" value=""sql"" id=""linkage_source_sql"" name=""linkage_source"" /><label style=""vertical-align:middle;"" for=""linkage_source_sql"">SQL</label>
                <input style=""vertical-align:middle;"" type=""radio"" value=""url"" id=""linkage_source_url"" onclick=""$('#linkage_source_sql_link').hide();"" name=""linkage_source"" /><label style=""vertical-align:middle;"" for=""linkage_source_url"">URL</label>
                <input style=""vertical-align:middle;"" type=""radio"" value=""dict"" id=""linkage_source_dict"" onclick=""$('#linkage_source_sql_link').hide();"" name=""linkage_source"" /><label style=""vertical-align:middle;"" for=""linkage_source_dict"">数据字典下级</label>
            </span>
            <div style=""margin-top:6px; display:none;"" id=""linkage_source_sql_link"">
                数据连接：<select class=""myselect"" id=""linkage_source_sql_conn""></select>
                <input type=""button"" value=""测");
            // The linkage test button reuses testSql, but with the linkage textarea and linkage
            // connection instead of the data-source ones.
            WriteLiteral(@"试SQL"" onclick=""testSql($('#linkage_source_text').val(), $('#linkage_source_sql_conn').val());"" class=""mybutton"" />
            </div>
            <div style=""margin-top:6px;"">
                <textarea class=""mytextarea"" id=""linkage_source_text"" style=""height:62px; width:99%;""></textarea>
            </div>
        </td>
    </tr>
</table>
<script type=""text/javascript"">
    $(function () {

    });
    function dsChange (value) {
        if (value == 0) {
            $(""#ds_dict"").show();
            $(""#ds_custom"").hide();
            $(""#ds_sql"").hide();
            $(""#ds_url"").hide();
        }
        else if (value == 1) {
            $(""#ds_dict"").hide();
            $(""#ds_sql"").hide();
            $(""#ds_url"").hide();
            $(""#ds_custom"").show();
        }
        else if (value == 2) {
            $(""#ds_dict"").hide();
            $(""#ds_custom"").hide();
            $(""#ds_url"").hide();
            $(""#ds_sql"").show();
        }
        else if (value == 3) {
");
            // Code 3 shows only the URL row. Codes 0 to 2 show dictionary, custom or SQL alone,
            // and other values change nothing. setValue hands the dictionary input to RoadUI.Dict.
            // initSelect2 applies RoadUI.Select's init2 to the bound-field dropdown. testSql
            // passes its arguments unchanged to parent.testSql.
            WriteLiteral(@"            $(""#ds_dict"").hide();
            $(""#ds_custom"").hide();
            $(""#ds_url"").show();
            $(""#ds_sql"").hide();
        }
    }

    function setValue() {
        new RoadUI.Dict().setValue($(""#ds_dict_value_select""));
    }

    function initSelect2() {
        new RoadUI.Select().init2($(""#bindfiled""));
    }

    function testSql(sql, connId) {
        parent.testSql(sql, connId);
    }
</script>");
            // Closes the literal block begun by BeginContext. Keep it after the last WriteLiteral
            // call.
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Because of RazorInject, the view activator fills each of these properties from the
        /// request's services before ExecuteAsync, and the private setter leaves assignment to it
        /// alone.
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
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
