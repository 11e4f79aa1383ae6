/*
 * Renders the database connection list page. All data reaches the page through ViewData; the
 * dynamic model is not used. A toolbar and an empty table are written, and jqGrid fills the table
 * in the browser from the JSON array in ViewData["json"]. The script holds the actions: add opens
 * the Edit page in a dialog, test posts to TestConn, and del posts the ids of the checked rows to
 * Delete. Every action URL carries ViewData["query"], inserted unencoded, and the dialog is tagged
 * with ViewData["tabId"]. The page reuses top.mainDialog when it can reach it, and otherwise makes
 * its own RoadUI window.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"

#line default
#line hidden
#line 2 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
using System.Data.Common;

#line default
#line hidden
#line 3 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"

#line default
#line hidden
#line 4 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
using LorbeRia.Business;

#line default
#line hidden
#line 5 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
using LorbeRia.Model;

#line default
#line hidden
#line 6 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
using LorbeRia.Mvc;

#line default
#line hidden
#line 7 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#line 8 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
#line 9 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
using Newtonsoft.Json.Linq;

#line default
#line hidden
#line 10 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
using System.Data.SqlClient;

#line default
#line hidden
#line 11 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
using System.Data.OleDb;

#line default
#line hidden
#line 12 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"

#line default
#line hidden
#line 13 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"

#line default
#line hidden
#line 14 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"

#line default
#line hidden
#line 15 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
using Microsoft.Extensions.Localization;

#line default
#line hidden
#line 16 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
using LorbeRia.Platform;

#line default
#line hidden
#line 17 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
using LorbeRia.Data;

#line default
#line hidden
#line 18 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"

#line default
#line hidden
    using Microsoft.AspNetCore.Mvc.Razor;
    /// <summary>
    /// Binds this class to the Index.cshtml source path together with its SHA1 checksum.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"162062adb2ac5d25aad8ae16756457c041b962ac", @"/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_DbConnection_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes literal HTML and script in source order, inserting ViewData values between the
        /// literals.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The toolbar links call add() with no id and del(). The rows variable is completed by
            // the JSON written next.
            WriteLiteral("<form>\r\n    <div class=\"toolbar\" style=\"margin-top:0; border-top:0;\">\r\n        <a href=\"javascript:void(0);\" onclick=\"add();return false;\"><i class=\"fa fa-plus-square\"></i><label>添加连接</label></a>\r\n        <a href=\"javascript:void(0);\" onclick=\"del();return false;\"><i class=\"fa fa-minus-square\"></i><label>删除所选</label></a>\r\n\r\n    </div>\r\n    <table id=\"listtable\"></table>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var dialog = null;\r\n    var rows = ");
#line 33 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
          // Html.Raw writes the value as script source, so ViewData["json"] must be a valid
          // JavaScript array literal, e.g. [{"Name":"a","ConnType":"b"}].
          Write(Html.Raw(ViewData["json"]));

#line default
#line hidden
            // Reading top from a frame of another origin throws, and the catch then falls back to
            // a new RoadUI.Window. The grid keeps its data locally: the colModel names must match
            // the JSON property names (Name, ConnType, ConnString, Note, Opation). multiselect
            // adds the checkboxes that del reads.
            WriteLiteral(";\r\n    try {\r\n        if (top && top.mainDialog) {\r\n            dialog = top.mainDialog;\r\n        }\r\n    } catch (e) {\r\n        dialog = new RoadUI.Window();\r\n    }\r\n    $(function () {\r\n        $(\"#listtable\").jqGrid({\r\n            datatype: \"local\",\r\n            colNames: ['连接名称', '连接类型', '连接字符串', '备注', ''],\r\n            colModel: [\r\n                {name: 'Name', index: 'Name', width: 120},\r\n                { name: 'ConnType', index: 'ConnType', width: 120},\r\n                { name: 'ConnString', index: 'ConnString', width: 300},\r\n                {name: 'Note', index: 'Note', width: 120},\r\n                {name: 'Opation', index: 'Opation', sortable: false, width: 100},\r\n            ],\r\n            multiselect: true,\r\n            height: $(window).height() - 130,\r\n            width: $(window).width(),\r\n            data: rows,\r\n            loadComplete: function () {\r\n                var gridObj = $(\"#listtable\");\r\n                gridObj.setGridWidth($(window).width());\r\n            }\r\n        });\r\n    });");
            // On resize the grid is set to the window width. add uses id only to pick the dialog
            // title, Edit or Add. The toolbar passes no id, so connid is empty, e.g. add() opens
            // 'Edit?connid=&' plus the query.
            WriteLiteral(@"
    $(window).resize(function () {
        $(""#listtable"").setGridWidth($(window).width());
    });

    function add(id) {
        dialog.open({
            title: (id && id.length > 0 ? ""编辑"" : ""添加"") + ""连接"",
            width: 700,
            height: 420,
            url: 'Edit?connid=' + (id || """") + '&");
#line 64 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
                                               // This query follows an '&', so it is expected
                                               // without a leading '?'.
                                               Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            WriteLiteral("\',\r\n            openerid: \"");
#line 65 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
                  // Write HTML-encodes the tab id inside the JavaScript string. The id is passed
                  // to the dialog as openerid.
                  Write(ViewData["tabId"]);

#line default
#line hidden
            // test sends a synchronous POST with caching off and shows the server's reply. The
            // connection to test is named by id in the query string.
            WriteLiteral(@""",
            opener: window
        });
    }
    function test(id)
    {
        var o = {};
        $.ajax({
            url: ""TestConn?connid="" + id + ""&");
#line 73 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
                                // The same query value is appended after the connid parameter
                                // here.
                                Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            // selarrrow holds the ids of the checked rows. With none checked, del alerts and stops
            // before asking for confirmation. checkAll sets every checkbox named checkbox_app.
            WriteLiteral("\",\r\n            data: o,\r\n            cache: false,\r\n            async: false,\r\n            type: \"post\",\r\n            success: function (txt) {\r\n                alert(txt);\r\n            }\r\n        });\r\n    }\r\n    function checkAll(checked) {\r\n        $(\"input[name=\'checkbox_app\']\").prop(\"checked\", checked);\r\n    }\r\n    function del() {\r\n        var rowIds = $(\"#listtable\").jqGrid(\'getGridParam\', \'selarrrow\');\r\n        if (rowIds.length == 0) {\r\n            alert(\"您没有选择要删除的连接!\");\r\n            return false;\r\n        }\r\n        if (!confirm(\'您真的要删除所选连接吗?\')) {\r\n            return false;\r\n        }\r\n        $.ajax({\r\n            url: \"Delete?");
#line 98 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
               // Here the query follows '?' directly, while add and test put it after '&'. One
               // value serves both places only if it has neither a leading '?' nor a leading '&'.
               Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            // Sends the ids as one comma-joined string, e.g. ["a","b"] becomes "a,b". Once the
            // reply is shown, reassigning window.location reloads the page, so the grid is rebuilt
            // from fresh JSON.
            WriteLiteral(@""",
            type: ""post"",
            data: {
                ""ids"": rowIds.join(',')
            },
            success: function (txt) {
                alert(txt);
                window.location = window.location;
            }
        });
        return true;
    }
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These RazorInject properties are set from the service container before ExecuteAsync
        /// runs.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// The Html helper is typed to the dynamic model. It is used only for Html.Raw.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
