/*
 * Renders the list of query definitions for a program as a jqGrid, with buttons to add or edit a
 * query and to delete the checked rows. The rows arrive as script text in ViewData["list"], and
 * ViewData["query"] holds the query string appended to the edit and delete URLs.
 */
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line 1 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;
    
    #line default
    #line hidden
    /// <summary>
    /// Pairs the view path with a SHA1 checksum of its source; the data shown comes from ViewData
    /// rather than the dynamic Model.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"0b4d581454fde4caad30f10a6d878cb558127cd6", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Set_Query : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes four fixed chunks with three raw insertions between them, in source order.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 378, true);
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    <div>\r\n        <table id=\"listtable\"></table>\r\n    </div>\r\n    <div class=\"buttondiv\">\r\n        <input type=\"button\" class=\"mybutton\" onclick=\"edit(\'\');\" value=\"添加查询\" />\r\n        <input type=\"button\" value=\"删除所选\" name=\"delete\" onclick=\"return del();\" class=\"mybutton\" />\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var rows = ");
            EndContext();
            BeginContext(379, 26, false);
#line 13 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query.cshtml"
          // ViewData["list"] is written unencoded as the right side of var rows =, so it has to be
          // a JavaScript array literal of row objects, since rowNum later reads rows.length.
          Write(Html.Raw(ViewData["list"]));

#line default
#line hidden
            EndContext();
            BeginContext(405, 902, true);
            // Local data mode puts all rows on one page because rowNum equals rows.length. Each
            // colModel name has to match a property of the row objects, such as fieldName,
            // including the last column named opation.
            WriteLiteral(";\r\n    $(function () {\r\n        $(\"#listtable\").jqGrid({\r\n            datatype: \"local\",\r\n            colNames: ['字段名称', '显示名称', '操作符', '控件名称', '输入类型', '显示顺序', '操作'],\r\n            colModel: [\r\n                {name: 'fieldName', index: 'fieldName'},\r\n                {name: 'showTitle', index: 'showTitle'},\r\n                {name: 'operator', index: 'operator'},\r\n                {name: 'controlName', index: 'controlName'},\r\n                {name: 'inputType', index: 'inputType'},\r\n                {name: 'sort', index: 'sort'},\r\n                {name: 'opation', index: '', sortable: false, align: \"left\"}\r\n            ],\r\n            multiselect: true,\r\n            height:\"100%\",\r\n            rowNum: rows.length,\r\n            width: $(window).width(),\r\n            data: rows\r\n        });\r\n    });\r\n\r\n    function edit(id) {\r\n        window.location = \"Set_Query_Edit?queryid=\" + (id || \"\") + \"&");
            EndContext();
            BeginContext(1308, 27, false);
#line 39 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query.cshtml"
                                                                            // edit('') yields Set_Query_Edit?queryid=& followed
                                                                            // by the encoded query string, so queryid is empty
                                                                            // when adding.
                                                                            Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            EndContext();
            BeginContext(1335, 349, true);
            // del posts the selected row ids joined by commas, so rows 3 and 7 send ids=3,7, then
            // shows the reply and reloads the page. With nothing selected, or the confirm
            // declined, it returns false before any request.
            WriteLiteral("\";\r\n    }\r\n    function del() {\r\n        var rowIds = $(\"#listtable\").jqGrid('getGridParam', 'selarrrow');\r\n        if (rowIds.length == 0) {\r\n            alert(\"您没有选择要删除的查询!\");\r\n            return false;\r\n        }\r\n        if (!confirm('您真的要删除所选查询吗?')) {\r\n            return false;\r\n        }\r\n        $.ajax({\r\n            url: \"Delete_Set_Query?");
            EndContext();
            BeginContext(1685, 27, false);
#line 55 "/Areas/LorbeRiaCore/Views/ProgramDesigner/Set_Query.cshtml"
Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            EndContext();
            BeginContext(1712, 268, true);
            WriteLiteral("\",\r\n            data: { \"ids\": rowIds.join(\",\")},\r\n            type: \"post\",\r\n            success: function (txt) {\r\n                alert(txt);\r\n                window.location = window.location;\r\n            }\r\n        });\r\n        return true;\r\n    }\r\n</script>\r\n\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed dynamic to match the page's model type.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
