/*
 * Renders a document list page for one directory: a query bar with title and date-range inputs,
 * buttons that appear only when ViewData flags allow them, and a jqGrid that posts to the Query
 * action and builds its pager from the returned userData. The shared query string travels in
 * ViewData["query"] and is escaped by JsString before it is placed inside JavaScript string
 * literals. The grid's loadComplete stores the page size and number that showDoc later appends to
 * the Show link. The search button and the pager both go through query(), which resends the search
 * inputs with a page and reloads the grid.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line 2 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    using System;
    
    #line default
    #line hidden
    #line 3 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    #line 4 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    
    #line default
    #line hidden
    #line 5 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    
    #line default
    #line hidden
    #line 6 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    
    #line default
    #line hidden
    #line 7 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    
    #line default
    #line hidden
    #line 8 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    using Microsoft.AspNetCore.Authorization;
    
    #line default
    #line hidden
    #line 9 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    using Microsoft.AspNetCore.Mvc;
    
    #line default
    #line hidden
    #line 10 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    using Microsoft.AspNetCore.Mvc.Rendering;
    
    #line default
    #line hidden
    #line 11 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    using Microsoft.Extensions.Localization;
    
    #line default
    #line hidden
    #line 12 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    
    #line default
    #line hidden
    #line 13 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    using LorbeRia.Model;
    
    #line default
    #line hidden
    #line 14 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    using LorbeRia.Business;
    
    #line default
    #line hidden
    #line 15 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    using LorbeRia.Utility;
    
    #line default
    #line hidden
    #line 16 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    
    #line default
    #line hidden
    #line 17 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
    
    #line default
    #line hidden
    /// <summary>
    /// Ties this class to the view path /Areas/LorbeRiaCore/Views/Doc/List.cshtml with a SHA1
    /// checksum of that view's source, which the Razor runtime can compare to tell whether the view
    /// file changed.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"d3cd60de3c7ea1831c69cb76147f786c6aec2f9d", @"/Areas/LorbeRiaCore/Views/Doc/List.cshtml")]
    public class Areas_LorbeRiaCore_Views_Doc_List : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in one pass. WriteLiteral emits markup unchanged, while Write
        /// HTML-encodes each value. A value placed in a script or onclick is therefore escaped
        /// twice: first by JsString for JavaScript, then by Write for HTML. Nothing here awaits,
        /// which is why warning 1998 is disabled around it.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The search button calls query(null, 1), which posts a null page size and page 1, so
            // every new search starts again at the first page.
            WriteLiteral("<form method=\"post\">\r\n    <div class=\"querybar\">\r\n        <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" width=\"100%\">\r\n            <tr>\r\n                <td>\r\n                    标题：<input type=\"text\" class=\"mytext\" id=\"Title1\" name=\"Title1\" style=\"width:200px\" />\r\n                    发布时间：<input type=\"text\" class=\"mycalendar\" id=\"Date1\" name=\"Date1\" runat=\"server\" style=\"width:80px\" />\r\n                    至 <input type=\"text\" class=\"mycalendar\" id=\"Date2\" name=\"Date2\" runat=\"server\" style=\"width:80px\" />\r\n                    <input type=\"button\" class=\"mybutton\" onclick=\"query(null, 1);\" value=\"&nbsp;查询&nbsp;\" />\r\n");
#nullable restore
#line 27 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
                     // ViewData["isPublish"] must be present, because ToString() on a missing
                     // entry throws NullReferenceException and the page fails. Only the text "1"
                     // shows the button. For example, an int 1 becomes "1" and shows it, while a
                     // bool true becomes "True" and hides it.
                     if ("1".Equals(ViewData["isPublish"].ToString()))
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <input type=\"button\" class=\"mybutton\" onclick=\"window.location = \'DocEdit?");
#nullable restore
#line 29 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
                                                                                                     Write(JsString(ViewData["query"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\" value=\"发布文档\" />\r\n");
#nullable restore
#line 30 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
                    }

#line default
#line hidden
#nullable disable
#nullable restore
#line 31 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
                     // This has the same precondition as isPublish: ViewData["isManage"] must
                     // exist or ToString() throws. Both directory buttons are written only when it
                     // equals "1".
                     if ("1".Equals(ViewData["isManage"].ToString()))
                    {

#line default
#line hidden
#nullable disable
            WriteLiteral("                        <input type=\"button\" class=\"mybutton\" value=\"编辑栏目\" onclick=\"window.location=\'DirEdit?");
#nullable restore
#line 33 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
                                                                                                      Write(JsString(ViewData["query"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("&currentdirid=");
#nullable restore
#line 33 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
                                                                                                                                                              // ViewData["dirId"] goes through Write alone, so it
                                                                                                                                                              // is HTML-encoded but not JavaScript-escaped. It
                                                                                                                                                              // adds currentdirid only to the edit-directory link.
                                                                                                                                                              Write(ViewData["dirId"]);

#line default
#line hidden
#nullable disable
            // The add-child button goes to the same DirEdit action with the query string only. The
            // missing currentdirid is the only difference from the edit link just before it.
            WriteLiteral("\';\" />\r\n                        <input type=\"button\" class=\"mybutton\" value=\"添加子栏目\" onclick=\"window.location=\'DirEdit?");
#nullable restore
#line 34 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
                                                                                                      Write(JsString(ViewData["query"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\" />\r\n");
#nullable restore
#line 35 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
                    }

#line default
#line hidden
#nullable disable
            // listtable and buttondiv start empty, and loadComplete fills them. curPageSize and
            // curPageNumber are page globals that stay undefined until the first load completes.
            WriteLiteral(@"                </td>
            </tr>
        </table>
    </div>
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>
<script type=""text/javascript"">
    var curPageSize, curPageNumber;
    var dirid = """);
#nullable restore
#line 45 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
        // dirid is written inside a double-quoted JS string and is compared in loadComplete to
        // decide whether to redirect.
        Write(ViewData["dirId"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\";\r\n    var isNoRead = \'");
#nullable restore
#line 46 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
              // isNoRead stays a string and is compared only to "1". A null ViewData entry writes
              // nothing and leaves it as ''.
              Write(ViewData["isNoRead"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("\';\r\n    $(function () {\r\n        $(\"#listtable\").jqGrid({\r\n            url: \"Query?");
#nullable restore
#line 49 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
                  Write(JsString(ViewData["query"]));

#line default
#line hidden
#nullable disable
            // colModel names must match the property names of each row in the Query response.
            // jqGrid posts the whole sortname string as the sort index, with DESC as the order.
            // loadComplete needs userData with total, pagesize and pagenumber, otherwise records
            // is undefined and reading it throws. It redirects only when isNoRead is "1", dirid
            // differs from the all-zero string and total is 0.
            WriteLiteral(@""",
            postData: {},
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['标题', '栏目', '发布人', '发布时间', '等级', '阅读次数'],
            colModel: [
                { name: 'Title', index: 'Title', width: 350 },
                { name: 'DirName', index: 'DirName', align: ""left"", width: 110 },
                { name: 'WriteUserName', index: 'WriteUserName', align: ""left"", width: 90 },
                { name: 'WriteTime', index: 'WriteTime', align: ""left"", width: 110 },
                { name: 'DocRank', index: 'DocRank', align: ""left"", width: 60 },
                { name: 'ReadCount', index: 'ReadCount', align: ""left"", width: 40 }
            ],
            //rownumbers: true,//显示序号列
            sortname: ""IsRead ASC,DocRank DESC,WriteTime"",
            sortorder: ""DESC"",
            height: '100%',
            loadComplete: function () {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                //如果是未读文档并且没有未读则转向文档列表
                if (""1"" == isNoRead && ""00000000000000000000000000000000"" != dirid && records.total == 0) {
                    window.location = 'List?");
#nullable restore
#line 71 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
                                      // The redirect back to List carries the same query string as
                                      // this page's other links.
                                      Write(JsString(ViewData["query"]));

#line default
#line hidden
#nullable disable
            // Assigning window.location does not stop the script, so the pager is still built
            // before navigation. The pager receives the function name "query" to call.
            // setGridParam replaces postData, so each reload posts only these five fields. For
            // example, query(20, 3) posts Title1, Date1, Date2, pagesize 20 and pagenumber 3.
            WriteLiteral(@"';
                }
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
            Title1: $(""#Title1"").val(),
            Date1: $(""#Date1"").val(), Date2: $(""#Date2"").val(),
            pagesize: size, pagenumber: number
        };
        $(""#listtable"").setGridParam({ postData: data }).trigger(""reloadGrid"");
    }
    function showDoc(id) {
        window.location = 'Show?");
#nullable restore
#line 89 "E:\Git\Project\LorbeRia\LorbeRiaV2\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\Doc\List.cshtml"
                                // showDoc appends the row id and the paging captured in
                                // loadComplete. For id abc, size 20 and page 2 it adds
                                // &docid=abc&pagesize=20&pagenumber=2, letting Show carry the list
                                // position.
                                Write(JsString(ViewData["query"]));

#line default
#line hidden
#nullable disable
            // checkdel returns false, which cancels the action, when no input named docbox is
            // checked or the confirm is declined. Otherwise it returns undefined.
            WriteLiteral(@"&docid=' + id + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber;
    }
    function checkdel() {
        if ($("":checked[name='docbox']"").size() == 0) {
            alert('您没有选择要删除的文档!');
            return false;
        }
        if (!confirm('您真的删除所选的文档吗?')) {
            return false;
        }
    }
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The RazorInject properties are set by the framework when the page is activated, before
        /// ExecuteAsync runs. The private setters keep page code from replacing them.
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
        /// A null value becomes an empty string through ?. and ??. Any other value is converted
        /// with ToString() and then passed through JavaScriptEncoder.Default. That encoder turns
        /// quotes, backslashes, HTML-sensitive characters and non-ASCII characters into escape
        /// sequences, so the result cannot end the quoted JS string it is placed in.
        /// </summary>
        private static string JsString(object value)
        {
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
    }
}
#pragma warning restore 1591
