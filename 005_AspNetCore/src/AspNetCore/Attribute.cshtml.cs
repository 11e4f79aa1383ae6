/*
 * Renders the form-attribute panel of the form designer as an HTML table with an inline script.
 * ExecuteAsync writes the markup in order and splices in two ViewData option lists and a new Guid.
 * On window load the script copies parent.formAttributeJSON into the fields. Its db_change and
 * table_change helpers then fill the table, key and title selects by calling parent.getTables and
 * parent.getFields. db_change must run first, because table_change reads the table selected in
 * #dbtable.
 */
namespace AspNetCore
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"69ecc7b3c9272739fd62892039272370e92cc33f", @"/Areas/LorbeRiaCore/Views/FormDesignerPlugin/Attribute.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesignerPlugin_Attribute : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
#line hidden
        #pragma warning disable 1998
        /// <summary>
        /// ExecuteAsync contains no await, so warning 1998 is disabled around it. Each
        /// BeginContext(offset, length, isLiteral) and its EndContext bracket one write with its
        /// span in the view source. The flag true marks plain text and false a C# expression.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 542, true);
            WriteLiteral("<table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"100%\" class=\"formtable\">\r\n    <tr>\r\n        <th style=\"width:80px;\">表单ID：</th>\r\n        <td><input type=\"text\" class=\"mytext\" readonly=\"readonly\" id=\"id\" style=\"width:80%\" /></td>\r\n    </tr>\r\n    <tr>\r\n        <th style=\"width:80px;\">表单名称：</th>\r\n        <td><input type=\"text\" class=\"mytext\" id=\"name\" style=\"width:80%\" /></td>\r\n    </tr>\r\n    <tr>\r\n        <th>数据连接：</th>\r\n        <td><select class=\"myselect\" id=\"dbconn\" onchange=\"db_change(\'\')\" style=\"width:227px\"><option></option>");
            EndContext();
            // The expression span starts at 543 and is 35 characters long, so the next literal
            // begins at 543 + 35 = 578, as the following BeginContext shows.
            BeginContext(543, 35, false);
#line 13 "F:\项目\RF3\RF3\作品\Areas\LorbeRiaCore\Views\FormDesignerPlugin\Attribute.cshtml"
            // Html.Raw writes the ViewData string without HTML encoding, so dbconnOptions must
            // already be option markup; it follows the empty first option of #dbconn.
            Write(Html.Raw(ViewData["dbconnOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(578, 924, true);
            // Choosing a table calls table_change with empty preselections, so the key and title
            // lists are rebuilt with nothing selected.
            WriteLiteral(@"</select></td>
    </tr>
    <tr>
        <th>数据表：</th>
        <td><select class=""myselect2"" id=""dbtable"" onchange=""table_change('','')"" style=""width:80%""></select></td>
    </tr>
    <tr>
        <th>主键：</th>
        <td><select class=""myselect2"" id=""dbpk"" style=""width:80%""></select></td>
    </tr>
    <tr>
        <th>标题字段：</th>
        <td>
            <select class=""myselect2"" id=""dbtitle"" style=""width:80%""></select>
            <div style=""color:#666;"">提示：如果下面设置了标题表达式，任务标题会取标题表达式</div>
        </td>
    </tr>
    <tr>
        <th>标题表达式：</th>
        <td>
            <textarea class=""mytextarea"" id=""dbtitle1"" style=""width:96%;height:50px""></textarea>
            <div style=""color:#666;"">例：综合测试流程-{字段名} （{字段名}将被当前业务数据对应的字段值替换）</div>
        </td>
    </tr>
    <tr>
        <th>表单分类：</th>
        <td>
            <select class=""myselect"" id=""type"" style=""""><option value=""""></option>");
            EndContext();
            BeginContext(1503, 37, false);
#line 48 "F:\项目\RF3\RF3\作品\Areas\LorbeRiaCore\Views\FormDesignerPlugin\Attribute.cshtml"
            // formTypeOptions is also written raw after an empty option, so the category may stay
            // blank.
            Write(Html.Raw(ViewData["formTypeOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(1540, 1052, true);
            // The load handler fills the fields only when the parent provides formAttributeJSON;
            // otherwise every input stays empty. It checks the radio whose value equals
            // json.validatePromptType (0, 1 or 2); any other value matches no radio.
            WriteLiteral(@"</select>
        </td>
    </tr>
    <tr>
        <th>验证提示：</th>
        <td>
            <input type=""radio"" value=""0"" style=""vertical-align:middle;"" id=""validatePromptType_0"" name=""validatePromptType"" /><label style=""vertical-align:middle;"" for=""validatePromptType_0"">图标信息</label>
            <input type=""radio"" value=""1"" style=""vertical-align:middle;"" id=""validatePromptType_1"" name=""validatePromptType"" /><label style=""vertical-align:middle;"" for=""validatePromptType_1"">图标</label>
            <input type=""radio"" value=""2"" style=""vertical-align:middle;"" id=""validatePromptType_2"" name=""validatePromptType"" /><label style=""vertical-align:middle;"" for=""validatePromptType_2"">弹出(alert)</label>
        </td>
    </tr>
    <tr>
        <td colspan=""2"" style=""height:23px; text-align:center; color:blue;"">提示：属性设置完成点击确定后即可在编辑器区域设计表单</td>
    </tr>
</table>
<script type=""text/javascript"">
    $(window).load(function () {
        var json = parent.formAttributeJSON;
        if (json)
        {
            $(""#id"").val(json.id || """);
            EndContext();
            BeginContext(2593, 14, false);
#line 63 "F:\项目\RF3\RF3\作品\Areas\LorbeRiaCore\Views\FormDesignerPlugin\Attribute.cshtml"
                  // A new Guid is written into the JavaScript string as the fallback id, so a form
                  // whose json.id is empty gets a fresh id and an existing id is kept.
                  Write(Guid.NewGuid());

#line default
#line hidden
            EndContext();
            BeginContext(2607, 1012, true);
            // Passing dbTable to db_change preselects it in the rebuilt list, and only after that
            // can table_change read it to preselect the stored key and title field. #type falls
            // back to parent.typeId when json.formType is empty.
            WriteLiteral(@""");
            $(""#name"").val(json.name);
            $(""#dbconn"").val(json.dbConn);
            $(""#dbtitle1"").val(json.dbTableTitleExpression);
            $(""#type"").val(json.formType || parent.typeId);
            $(""[name='validatePromptType'][value='"" + json.validatePromptType + ""']"").prop(""checked"", true);
            db_change(json.dbTable);
            table_change(json.dbTablePrimaryKey, json.dbTableTitle);
        }
    });
    function db_change(table) {
        var conn = $(""#dbconn"").val();
        if (!conn) return;
        $(""#dbtable"").html('<option></option>' + parent.getTables(conn, table));
    }
    function table_change(field, field1) {
        var conn = $(""#dbconn"").val();
        var table = $(""#dbtable"").val();
        var opts = parent.getFields(conn, table, field);
        $(""#dbpk"").html('<option></option>' + opts);
        var opts1 = parent.getFields(conn, table, field1);
        $(""#dbtitle"").html('<option></option>' + opts1);
    }
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties tagged RazorInject are assigned by the framework on page activation, before
        /// ExecuteAsync runs; the private setters keep page code from replacing them.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
