/*
 * Renders the settings panel for a radio-button form field: the bound field, the default value and
 * a choice of where the options come from. Four data-source sections are written at once:
 * dictionary, custom string, SQL and URL. The custom, SQL and URL sections start hidden. The
 * embedded dsChange script shows exactly one section for a source code from 0 to 3. Empty
 * dropdowns and the datasourcespan placeholder are left for the hosting page to fill. SQL tests
 * and default-value inserts are forwarded to functions on the parent window.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    #line 1 "Areas/LorbeRiaCore/Views/FormDesignerPlugin/Radio.cshtml"

    #line default
    #line hidden
    /// <summary>
    /// Records the SHA1 checksum and path of the view source behind this class, so the runtime can
    /// detect when that source changes.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"fd3cc93c3f89e79169d1669369f03f64a232830c", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Radio.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Radio : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// There is no await, so the warning is muted. All literals are written synchronously and a
        /// completed task is returned.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Marks one literal block of 4911 characters starting at offset 0, closed by
            // EndContext at the end of the method.
            BeginContext(0, 4911, true);
            // The WriteLiteral calls continue one another mid-token, as in the id
            // ds_dict_valuefield_radio split across this call and the next, so edits must keep the
            // pieces contiguous. The default-value dropdown writes into its textarea through
            // parent.insertElementText, which the parent window must provide.
            WriteLiteral(@"<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" class=""formtable"">
    <tr>
        <th style=""width:80px;"">绑定字段：</th>
        <td><select class=""myselect2"" id=""bindfiled"" style=""width:270px""></select></td>
    </tr>
    <tr>
        <th>默认值：</th>
        <td>
            <div style=""margin-bottom: 6px;""><select class=""myselect"" id=""defaultvalueselect"" onchange=""parent.insertElementText(document.getElementById('defaultvalue'), this.value);"" style=""width:290px""></select></div>
            <div><textarea class=""mytextarea"" id=""defaultvalue"" style=""width:98%; height:50px; margin-right:6px;""></textarea></div>
        </td>
    </tr>
    <tr>
        <th>数据源：</th>
        <td><span id=""datasourcespan""></span></td>
    </tr>
    <tr id=""ds_dict"">
        <th>字典项：</th>
        <td>
            <input type=""text"" class=""mydict"" opener=""parent"" style=""width: 200px;"" id=""ds_dict_value_radio"" more=""0"" value="""" />
            &nbsp;&nbsp;值字段：<select class=""myselect"" id=""ds_dict_valuefie");
            // The value-field list picks which dictionary column, such as id, code or title,
            // becomes the stored value. The custom block's hint asks for text,value pairs joined
            // by semicolons. Under that format, Yes,1;No,0 describes two options: Yes with value 1
            // and No with value 0.
            WriteLiteral(@"ld_radio"">
                <option value=""id"">Id</option>
                <option value=""code"">唯一代码</option>
                <option value=""value"">值</option>
                <option value=""title"">标题</option>
                <option value=""note"">备注</option>
                <option value=""other"">其他</option>
            </select>
        </td>
    </tr>
</table>
<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" id=""ds_custom"" style=""display:none; margin-top:5px; margin:0 auto;"" align=""center"">
    <tr>
        <td colspan=""2"">
            <fieldset style=""padding:5px; border:1px solid #ccc;"">
                <legend style=""""> 自定义选项 </legend>
                <div style=""margin:0 auto; padding:0 5px;"">
                    <div style=""height:25px; padding:5px 0; color: #666;"">格式：选项文本1,选项值1;选项文本2,选项值2</div>
                    <textarea class=""mytextarea"" id=""ds_custom_string"" style=""height:142px; width:100%;""></textarea>
                </div>
            </fieldset>
        </td>");
            // The SQL hint asks for two columns, value first and title second. With one column,
            // value and title are the same. The test button passes the textarea text and the
            // selected connection id to the local testSql.
            WriteLiteral(@"
    </tr>
</table>
<table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" id=""ds_sql"" style=""display:none; margin-top:5px;"" align=""center"">
    <tr>
        <td colspan=""2"">
            <fieldset style=""padding:3px; border:1px solid #ccc;"">
                <legend style=""""> SQL语句 </legend>
                <table border=""0"" style=""width:100%;"">
                    <tr>
                        <td style=""width:80%;color: #666;"">
                            <div>1.SQL应返回两个字段的数据源 2.第一个字段为值，第二个字段为标题 3.如果只返回一个字段则值和标题一样</div>
                        </td>
                    </tr>
                    <tr>
                        <td colspan=""2"" style=""padding-top:4px;"">
                            <div>
                                数据连接：<select class=""myselect"" id=""ds_sql_dbconn""></select>
                                <input type=""button"" value=""测试SQL"" onclick=""testSql($('#ds_sql_value').val(), $('#ds_sql_dbconn').val());"" class=""mybutton"" />
                            </div>
     ");
            // The ds_url table is written before the closing tag of the ds_sql table. dsChange
            // still addresses the two sections separately by id.
            WriteLiteral(@"                       <div style=""margin-top:5px;""><textarea cols=""1"" rows=""1"" id=""ds_sql_value"" style=""width:99%; height:125px; font-family:Verdana;"" class=""mytextarea""></textarea></div>
                        </td>
                    </tr>
                </table>
            </fieldset>
        </td>
    </tr>
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" id=""ds_url"" style=""display:none; margin-top:5px;"" align=""center"">
        <tr>
            <td>
                <fieldset style=""padding:3px; border:1px solid #ccc;"">
                    <legend style=""""> URL地址 </legend>
                    <textarea class=""mytextarea"" id=""ds_url_address"" style=""height:80px; width:99%;""></textarea>
                </fieldset>
            </td>
        </tr>
    </table>
</table>
<script type=""text/javascript"">
    $(function () {

    });
    function dsChange(value) {
        if (value == 0) {
            $(""#ds_dict"").show();
            $(""#ds_custom"").hide();
         ");
            // dsChange shows only the dictionary row for 0, custom for 1, SQL for 2 and URL for 3.
            // Any other value matches no branch and leaves visibility unchanged, so before the
            // first call the dictionary row is the one visible. setValue hands the dictionary
            // input to RoadUI.Dict, and testSql relays to parent.testSql so that the parent page
            // runs the check.
            WriteLiteral(@"   $(""#ds_sql"").hide();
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
            $(""#ds_dict"").hide();
            $(""#ds_custom"").hide();
            $(""#ds_sql"").hide();
            $(""#ds_url"").show();
        }
    }
    function setValue() {
        new RoadUI.Dict().setValue($(""#ds_dict_value_radio""));
    }
    function testSql(sql, connId) {
        parent.testSql(sql, connId);
    }
</script>");
            // Closes the literal block opened by BeginContext. It must remain the last step after
            // every WriteLiteral call.
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Each RazorInject property is assigned by the view activator from the request's services
        /// before the page runs. The private setter keeps other code from replacing it.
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
