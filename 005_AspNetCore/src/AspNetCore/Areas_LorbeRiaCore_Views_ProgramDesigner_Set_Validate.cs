/*
 * Renders a grid of a program's fields in which each field's status and validation type can be
 * set, with two bulk selectors and an AJAX save. The rows arrive from ViewData["list"] as a
 * JavaScript array, and jqGrid shows them when the page loads. Saving posts the form to
 * SaveSet_Validate with ViewData["queryString"] appended, then reloads Set_Validate when the reply
 * contains 成功!. JsString escapes the query string for use inside script literals.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.Routing;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Extensions.Localization;
using System.Text.Encodings.Web;
using System.Threading.Tasks;

namespace AspNetCore
{
    #line hidden
    /// <summary>
    /// The model is dynamic and the page reads nothing from it; all data comes through ViewData.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"2bc812c18a3d5a27865218d989394f16213aab41", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Validate.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_Validate : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 37, true);
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    ");
            EndContext();
            BeginContext(38, 23, false);
#line 2 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Validate.cshtml"
// Emits the antiforgery hidden input inside form1.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(61, 918, true);
            // Each bulk selector sets every select whose name starts with status_ or valdate_. No
            // such selects appear in this literal, so they can only come from cell content in
            // rows. The blank first option also has value 0, so picking it sets every field to 0,
            // the same as the second option. onchange fires only when the choice actually changes.
            WriteLiteral(@"
    <div style=""margin:5px 0; padding-left:5px;"">
        将所有字段状态设置为：<select class=""myselect"" onchange=""$('select[name^=\'status_\']').val(this.value);"">
            <option value=""0""></option>
            <option value=""0"">编辑</option>
            <option value=""1"">只读</option>
            <option value=""2"">隐藏</option>
        </select>
        将所有字段验证类型设置为：<select class=""myselect"" onchange=""$('select[name^=\'valdate_\']').val(this.value);"">
            <option value=""0""></option>
            <option value=""0"">不检查</option>
            <option value=""1"">允许为空,非空时检查</option>
            <option value=""2"">不允许为空,并检查</option>
        </select>
    </div>
    <div>
        <table id=""listtable""></table>
    </div>
    <div class=""buttondiv"">
        <input type=""button"" class=""mybutton"" onclick=""save(this);"" value=""保存设置"" />
    </div>
</form>
<script type=""text/javascript"">
    var rows = ");
            EndContext();
            BeginContext(980, 26, false);
#line 28 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Validate.cshtml"
          // Html.Raw writes ViewData["list"] unencoded, so it must be a valid JavaScript array
          // literal. The grid reads rows.length and passes rows as its data.
          Write(Html.Raw(ViewData["list"]));

#line default
#line hidden
            EndContext();
            BeginContext(1006, 1030, true);
            // rowNum is set to rows.length so every row fits on one page. The grid height is the
            // window height minus 120 pixels. Status and validateType are not sortable, and title:
            // false turns off their cell tooltips.
            WriteLiteral(@";
    $(function () {
        $(""#listtable"").jqGrid({
            datatype: ""local"",
            colNames: ['表名', '字段名', '字段说明', '字段状态', '验证类型'],
            colModel: [
                { name: 'tableName', index: 'tableName' },
                { name: 'fieldName', index: 'fieldName' },
                { name: 'fieldNote', index: 'fieldNote' },
                { name: 'Status', index: 'Status', sortable: false, title: false },
                { name: 'validateType', index: 'validateType', sortable: false, title: false },
            ],
            multiselect: false,
            height: $(window).height() - 120,
            rowNum: rows.length,
            width: $(window).width(),
            data: rows
        });
    });

    function save(but) {
        var f = document.forms[0];
        if (new RoadUI.Validate().validateForm(f)) {
            var o = RoadUI.Core.serializeForm($(f));
            $(but).prop(""disabled"", true);
            $.ajax({
                url: ""SaveSet_Va");
            // The URL literal continues across two writes, joining into "SaveSet_Validate".
            WriteLiteral("lidate");
            EndContext();
            BeginContext(2038, 33, false);
#line 52 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Validate.cshtml"
                              Write(Html.Raw(JsString(ViewData["queryString"])));

#line default
#line hidden
            EndContext();
            BeginContext(2072, 249, true);
            // Success here requires 成功! with the exclamation mark. Any other reply is alerted and
            // leaves the page in place with the button enabled again.
            WriteLiteral(@""", data: o, type: ""post"", success: function (text) {
                    alert(text);
                    $(but).prop(""disabled"", false);
                    if (text.indexOf('成功!') >= 0) {
                        window.location = ""Set_Validate");
            EndContext();
            BeginContext(2323, 33, false);
#line 56 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Validate.cshtml"
                                        Write(Html.Raw(JsString(ViewData["queryString"])));

#line default
#line hidden
            EndContext();
            BeginContext(2357, 90, true);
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
        /// Set by the view activator before ExecuteAsync; only Html is read here.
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

        private static string JsString(object value)
        {
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
    }
}
#pragma warning restore 1591
