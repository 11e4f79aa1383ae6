/*
 * Renders the HomeSet module list: a POST form with an antiforgery token, name/title/type filters,
 * add and delete buttons, and a jqGrid that loads rows by POST from `Query`. The only server-side
 * values are the token and `ViewData["query"]`, which is spliced into the `Query`, `Edit` and
 * `Delete` URLs. On each grid load, the script copies page size and number from the grid's
 * `userData` into `curPageSize`/`curPageNumber`. `query`, `del` and `edit` reuse that state, so
 * paging survives filtering, deleting and returning from the edit page.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line 1 "/Areas/LorbeRiaCore/Views/HomeSet/Index.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Html;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"38b3070b3e625a40e701f237f247a11f7d4f62c5", @"/Areas/LorbeRiaCore/Views/HomeSet/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_HomeSet_Index : RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 26, true);
            WriteLiteral("<form method=\"post\">\r\n    ");
            EndContext();
            BeginContext(27, 23, false);
#line 2 "/Areas/LorbeRiaCore/Views/HomeSet/Index.cshtml"
// Emits a hidden input named `__RequestVerificationToken`. The script reads it by that name for
// the grid, query and delete POSTs, so it must stay inside this page.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(50, 1394, true);
            // The blank type option sends an empty `Type`; the other options send 0, 1 or 2. The
            // query button calls `query(null, 1)` to jump to page 1 at the current page size.
            WriteLiteral(@"
    <div class=""querybar"">
        <table cellpadding=""0"" cellspacing=""0"" border=""0"" width=""100%"">
            <tr>
                <td>
                    名称：<input type=""text"" class=""mytext"" id=""Name1"" name=""Name1"" value="""" style=""width:150px"" />
                    标题：<input type=""text"" class=""mytext"" id=""Title1"" name=""Title1"" value="""" style=""width:150px"" />
                    类型：<select id=""Type"" name=""Type"" class=""myselect"">
                            <option value=""""></option>
                            <option value=""0"">顶部统计</option>
                            <option value=""1"">左边模块</option>
                            <option value=""2"">右边模块</option>
                        </select>
                    <input type=""button"" class=""mybutton"" onclick=""query(null, 1);"" value=""&nbsp;查&nbsp;询&nbsp;"" />
                    <input type=""button"" onclick=""edit(); return false;"" value=""&nbsp;添&nbsp;加&nbsp;"" class=""mybutton"" />
                    <input type=""button"" class=""mybutton"" name=""d");
            // This literal continues the previous one mid-attribute, and the two join into one
            // `name` value.
            WriteLiteral("eletebut\" value=\"&nbsp;删&nbsp;除&nbsp;\" onclick=\"del();\" />\r\n                </td>\r\n            </tr>\r\n        </table>\r\n    </div>\r\n    <table id=\"listtable\"></table>\r\n    <div class=\"buttondiv\"></div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var curPageSize;\r\n    var curPageNumber;\r\n    $(function () {\r\n        $(\"#listtable\").jqGrid({\r\n            url: \"Query?");
            EndContext();
            BeginContext(1445, 27, false);
#line 37 "/Areas/LorbeRiaCore/Views/HomeSet/Index.cshtml"
             // `JavaScriptEncoder` escapes the text for a JavaScript string literal, and
             // `Html.Raw` stops `Write` from HTML-encoding it a second time. `Convert.ToString` of
             // a missing entry gives an empty string, so the URL becomes just `Query?`.
             Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            EndContext();
            BeginContext(1472, 1975, true);
            // The grid sorts by `Sort` descending and uses `multiselect` so `del` can read the
            // checked rows. `loadComplete` expects the response's `userData` to carry `total`,
            // `pagesize` and `pagenumber`, and fails on a response without it.
            WriteLiteral(@""",
            postData: { ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val() },
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['模块名称', '显示标题', '类型', '数据来源', '使用对象', '备注', ''],
            colModel: [
                { name: 'Name', index: 'Name' },
                { name: 'Title', index: 'Title' },
                { name: 'Type', index: 'Type', align: ""left"" },
                { name: 'DataSourceType', index: 'DataSourceType', align: ""left"" },
                { name: 'UseOrganizes', index: 'UseOrganizes', align: ""left"" },
                { name: 'Note', index: 'Note', align: ""left"", width: 110 },
                { name: 'Opation', index: '', sortable: false, align: ""left"", width: 50 }
            ],
            sortname: ""Sort"",
            sortorder: ""desc"",
            height: '100%',
            multiselect: true,
            width: $(window).width(),
            loadComplete: function () {
                var gridObj = $(");
            // `query` falls back to the stored values with `||`, so `query(null, 1)` sends
            // `curPageSize` with page 1, and `query()` reloads the current page. `edit()` with no
            // id navigates to `Edit?id=&...` for a new item.
            WriteLiteral("\"#listtable\");\r\n                var records = gridObj.getGridParam(\"userData\");\r\n                curPageSize = records.pagesize;\r\n                curPageNumber = records.pagenumber;\r\n                $(\".buttondiv\").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, \"query\"));\r\n            }\r\n        });\r\n\r\n    });\r\n    $(window).resize(function () {\r\n        $(\"#listtable\").setGridWidth($(window).width());\r\n    });\r\n    function query(size, number) {\r\n        var data = {\r\n            __RequestVerificationToken: $(\"input[name='__RequestVerificationToken']\").val(),\r\n            Name1: $(\"#Name1\").val(), Title1: $(\"#Title1\").val(), Type: $(\"#Type\").val(),\r\n            pagesize: size || curPageSize, pagenumber: number || curPageNumber\r\n        };\r\n        $(\"#listtable\").setGridParam({ postData: data }).trigger(\"reloadGrid\");\r\n    }\r\n    function edit(id) {\r\n        window.location = 'Edit?id=' + (id || \"\") + \"&");
            EndContext();
            BeginContext(3448, 27, false);
#line 79 "/Areas/LorbeRiaCore/Views/HomeSet/Index.cshtml"
                        // The same encoded query string keeps the list's context when moving to
                        // the edit page.
                        Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            EndContext();
            BeginContext(3475, 334, true);
            // `selarrrow` holds the ids of the checked rows. With none checked, the user is
            // alerted and nothing is posted; a declined confirm also stops before the request.
            WriteLiteral(@""";
    }
    function del() {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length === 0) {
            alert(""您没有选择要删除的项!"");
            return false;
        }
        if (!confirm('真的要删除吗?')) {
            return false;
        }
        $.ajax({
            url: ""Delete?");
            EndContext();
            BeginContext(3810, 27, false);
#line 95 "/Areas/LorbeRiaCore/Views/HomeSet/Index.cshtml"
                       // The `Delete` URL carries the query string plus the current page size and
                       // number.
                       Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            EndContext();
            BeginContext(3837, 386, true);
            // Ids are posted as one comma-joined string with the token. On success the server's
            // text is shown, and `query()` reloads the same page with the current filters.
            WriteLiteral(@""" + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber,
            data: { ""ids"": rowIds.join("",""), ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val() },
            type: ""post"",
            success: function (txt) {
                alert(txt);
                query();
            }
        });
        return true;
    }
</script>
");
            EndContext();
        }
        #pragma warning restore 1998
        #line 1 "/Areas/LorbeRiaCore/Views/HomeSet/Index.cshtml"
             /// <summary>
             /// Injected by the Razor runtime; `Html` supplies `AntiForgeryToken` and `Raw` above.
             /// </summary>
             [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
            public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } 
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
