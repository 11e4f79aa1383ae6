/*
 * Renders the field validation settings page: a form with two bulk-setting selects, an empty table
 * that jqGrid fills in the browser from the JSON rows in ViewData["list"], and a save button.
 * Saving validates and serializes the whole form, posts it to SaveSet_Validate plus
 * ViewData["queryString"], and reloads Set_Validate when the reply contains 成功!.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewComponents;
    using Microsoft.Extensions.Localization;
    using LorbeRia;
    using LorbeRia.Mvc;

    #line default
    #line hidden
    using Microsoft.AspNetCore.Mvc.Razor;
    using LorbeRia.Model;
    using LorbeRia.Utility;
    #line default

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b4025ad68b0bade24981a846b5751d7e21dafabd", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Validate.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_Validate : RazorPage<dynamic>
    {
        #pragma warning restore 1998
        /// <summary>
        /// Everything the page shows comes from ViewData: list supplies the grid rows and
        /// queryString supplies the URL suffix.
        /// </summary>
        public override async Task ExecuteAsync()
        {

            // Each bulk select copies its choice into every select whose name begins with status_
            // or valdate_. The blank first option also has value 0, so picking it sets all of them
            // to 0, the same as 编辑 or 不检查.
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    <div style=\"margin:5px 0; padding-left:5px;\">\r\n        将所有字段状态设置为：<select class=\"myselect\" onchange=\"$(\'select[name^=\\\'status_\\\']\').val(this.value);\">\r\n            <option value=\"0\"></option>\r\n            <option value=\"0\">编辑</option>\r\n            <option value=\"1\">只读</option>\r\n            <option value=\"2\">隐藏</option>\r\n        </select>\r\n        将所有字段验证类型设置为：<select class=\"myselect\" onchange=\"$(\'select[name^=\\\'valdate_\\\']\').val(this.value);\">\r\n            <option value=\"0\"></option>\r\n            <option value=\"0\">不检查</option>\r\n            <option value=\"1\">允许为空,非空时检查</option>\r\n            <option value=\"2\">不允许为空,并检查</option>\r\n        </select>\r\n    </div>\r\n    <div>\r\n        <table id=\"listtable\"></table>\r\n    </div>\r\n    <div class=\"buttondiv\">\r\n        <input type=\"button\" class=\"mybutton\" onclick=\"save(this);\" value=\"保存设置\" />\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var rows = ");
            // The list is written raw as a JavaScript expression assigned to rows, so it must be a
            // valid array literal. rows.length becomes rowNum, which puts every row on one grid
            // page.
            Write(Html.Raw(ViewData["list"]));
            // With datatype local, the grid uses only rows and fetches nothing. Its height follows
            // the window minus 120 pixels, and its width is set to the window once loading
            // completes.
            WriteLiteral(";\r\n    $(function () {\r\n        $(\"#listtable\").jqGrid({\r\n            datatype: \"local\",\r\n            colNames: ['表名', '字段名', '字段说明', '字段状态', '验证类型'],\r\n            colModel: [\r\n                { name: 'tableName', index: 'tableName' },\r\n                { name: 'fieldName', index: 'fieldName' },\r\n                { name: 'fieldNote', index: 'fieldNote' },\r\n                { name: 'Status', index: 'Status', sortable: false, title: false },\r\n                { name: 'validateType', index: 'validateType', sortable: false, title: false },\r\n            ],\r\n            multiselect: false,\r\n            height: $(window).height() - 120,\r\n            rowNum: rows.length,\r\n            data: rows,\r\n            loadComplete: function () {\r\n                var gridObj = $(\"#listtable\");\r\n                gridObj.setGridWidth($(window).width());\r\n            }\r\n        });\r\n    });\r\n\r\n    function save(but) {\r\n        var f = document.forms[0];\r\n        if (new RoadUI.Validate().validateForm(f)) {\r\n            var o = RoadUI.Core.se");
            WriteLiteral("rializeForm($(f));\r\n            $(but).prop(\"disabled\", true);\r\n            $.ajax({\r\n                url: \"SaveSet_Validate");
            Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(System.Convert.ToString(ViewData["queryString"]))));
            // A reload needs the reply to contain 成功 followed by !; any other reply leaves the
            // form as edited.
            WriteLiteral("\", data: o, type: \"post\", success: function (text) {\r\n                    alert(text);\r\n                    $(but).prop(\"disabled\", false);\r\n                    if (text.indexOf(\'成功!\') >= 0) {\r\n                        window.location = \"Set_Validate");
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
        /// Set by the Razor view activator before ExecuteAsync; Html provides the Html.Raw calls
        /// above.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
