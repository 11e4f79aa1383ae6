/*
 * Renders a paged, read-only grid of a document's recipients, loading rows by POST from QueryRead
 * with ViewData["queryString"] appended to the URL. The page size is fixed at 10 in both the first
 * post data and query(), so the pager can change only the page number. loadComplete copies the
 * server's paging values from userData into curPageSize and curPageNumber and rebuilds the pager.
 * Pager clicks call query() to reload the grid.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line 2 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    
    #line default
    #line hidden
    #line 3 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    
    #line default
    #line hidden
    #line 4 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    
    #line default
    #line hidden
    #line 5 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    
    #line default
    #line hidden
    #line 6 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    
    #line default
    #line hidden
    #line 7 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    
    #line default
    #line hidden
    #line 8 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    using Microsoft.AspNetCore.Authorization;
    
    #line default
    #line hidden
    #line 9 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    using Microsoft.AspNetCore.Mvc;
    
    #line default
    #line hidden
    #line 10 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;
    
    #line default
    #line hidden
    #line 11 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    using Microsoft.Extensions.Localization;
    
    #line default
    #line hidden
    #line 12 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    
    #line default
    #line hidden
    #line 13 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    using LorbeRia.Model;
    
    #line default
    #line hidden
    #line 14 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    using LorbeRia.Business;
    
    #line default
    #line hidden
    #line 15 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    using LorbeRia.Utility;
    
    #line default
    #line hidden
    #line 16 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    
    #line default
    #line hidden
    #line 17 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
    
    #line default
    #line hidden
    /// <summary>
    /// Ties this class to /Areas/LorbeRiaCore/Views/Doc/ShowRead.cshtml with a SHA1 checksum of
    /// that source.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a7f5004ee5f78a862aa9f5b31a5e5d66b57f5f6a", @"/Areas/LorbeRiaCore/Views/Doc/ShowRead.cshtml")]
    public class Areas_LorbeRiaCore_Views_Doc_ShowRead : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// The page has no model and reads only ViewData["queryString"].
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral(@"<table id=""listtable""></table>
<div class=""buttondiv""></div>
<script type=""text/javascript"">
    var curPageSize;
    var curPageNumber;
    $(function () {
        $(""#listtable"").jqGrid({
            url: ""QueryRead");
#nullable restore
#line 30 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\ShowRead.cshtml"
                  // The query string follows QueryRead directly, so it must begin with '?'.
                  Write(JsString(ViewData["queryString"]));

#line default
#line hidden
#nullable disable
            // curPageNumber is still undefined when the grid is created, so the first load posts
            // no page number set by this script. Organize has an empty index and sortable false,
            // so its header never requests a sort. loadComplete needs userData, or reading
            // records.pagesize throws. In query, number || curPageNumber keeps the current page
            // for 0, null or undefined. For example, query(20, 3) posts pagesize 10 and pagenumber
            // 3.
            WriteLiteral(@""",
            postData: { pagesize: 10, pagenumber: curPageNumber},
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['接收人', '所在组织', '是否阅读', '阅读时间'],
            colModel: [
                { name: 'UserId', index: 'UserId', width: 50 },
                { name: 'Organize', index: '', sortable: false, width: 250 },
                { name: 'IsRead', index: 'IsRead', width: 30 },
                { name: 'ReadTime', index: 'ReadTime', width: 90 },
            ],
            sortname: ""UserId"",
            sortorder: ""asc"",
            height: '100%',
            multiselect: false,
            onSelectRow: function () {

            },
            loadComplete: function () {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                curPageSize = records.pagesize;
                curPageNumber = records.pagenumber;
                $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
                gridObj.setGridWidth($(window).width());
            }
        });
    });
    $(window).resize(function () {
        $(""#listtable"").setGridWidth($(window).width());
    });
    function query(size, number) {
        var data = {
            pagesize: 10, pagenumber: number || curPageNumber
        };
        $(""#listtable"").setGridParam({ postData: data }).trigger(""reloadGrid"");
    }
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// RazorInject properties are filled by the framework before ExecuteAsync runs.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
        /// <summary>
        /// Maps null to ''. Otherwise it escapes ToString() with JavaScriptEncoder.Default so the
        /// value cannot end the quoted URL string.
        /// </summary>
        private static string JsString(object value)
        {
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
    }
}
#pragma warning restore 1591
