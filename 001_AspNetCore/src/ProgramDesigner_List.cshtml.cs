/*
 * Renders a searchable, paged application list: a name filter with search, add and delete buttons
 * above a multi-select jqGrid that loads its rows by POST from Query. The grid's loadComplete
 * copies the page size and page number the server returns into curPageSize and curPageNumber.
 * query, edit and del all read that shared state, so they rely on at least one load having
 * finished. Every outgoing URL carries the ViewData["query"] string, and both adding and editing
 * navigate away to Edit.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\List.cshtml"
using System.Linq.Expressions;

#line default
#line hidden
#line 2 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\List.cshtml"
using Microsoft.AspNetCore.Html;

#line default
#line hidden
#line 3 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\List.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#line 4 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\List.cshtml"
using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b7d757899f083a63d5e967cee6435c2c466db79d", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/List.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_List : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral(@"<form method=""post"" id=""form1"">
    <div class=""querybar"">
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"">
            <tr>
                <td>
                    应用名称：<input type=""text"" class=""mytext"" id=""Name"" name=""Name""");
            // With zero value parts the attribute is still written, giving value="" so the search
            // box starts empty.
            BeginWriteAttribute("value", " value=\"", 254, "\"", 262, 0);
            EndWriteAttribute();
            // The add button calls edit with an empty id, which becomes programid= on the Edit
            // URL; search calls query with no arguments, which keeps the current page and size.
            WriteLiteral(@" style=""width:250px"" />
                    <input type=""button"" name=""Search"" onclick=""query();"" value=""&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;"" class=""mybutton"" />
                    <input type=""button"" onclick=""edit(''); return false;"" value=""&nbsp;&nbsp;添&nbsp;加&nbsp;&nbsp;"" class=""mybutton"" />
                    <input type=""button"" onclick=""del(); return false;"" value=""&nbsp;&nbsp;删&nbsp;除&nbsp;&nbsp;"" class=""mybutton"" />
                    <!--<input type=""button"" onclick=""publish(); return false;"" value=""&nbsp;&nbsp;发&nbsp;布&nbsp;&nbsp;"" class=""mybutton"" />-->
                </td>
                </tr>
            </table>
        </div>
        <input type=""hidden"" name=""checkbox_app"" id=""checkbox_app""");
            BeginWriteAttribute("value", " value=\"", 990, "\"", 998, 0);
            EndWriteAttribute();
            WriteLiteral(@" />
        <table id=""listtable""></table>
        <div class=""buttondiv""></div>
    </form>

    <script type=""text/javascript"">
        var appid = '");
#line 28 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\List.cshtml"
                // Emits ViewData values as the quoted JavaScript strings appid, iframeid and
                // typeid.
                Write(ViewData["appId"]);

#line default
#line hidden
            WriteLiteral("\';\r\n        var iframeid = \'");
#line 29 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\List.cshtml"
                   Write(ViewData["tabId"]);

#line default
#line hidden
            WriteLiteral("\';\r\n        var typeid = \'");
#line 30 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\List.cshtml"
                  Write(ViewData["typeId"]);

#line default
#line hidden
            // dialog reuses the top window's mainDialog when one exists, otherwise a new
            // RoadUI.Window; curPageSize and curPageNumber stay undefined until the first grid
            // load completes.
            WriteLiteral(@"';
        var dialog = top.mainDialog || new RoadUI.Window();
        var curPageSize;
        var curPageNumber;
        $(function () {
            $(""#listtable"").jqGrid({
                url: ""Query?");
#line 34 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\List.cshtml"
                         Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            // The six column names pair up by position with the six colModel entries, and the
            // operation column cannot be sorted. Rows start sorted by Name ascending, and
            // multiselect adds the checkboxes whose row ids del reads. loadComplete expects
            // userData with pagesize, pagenumber and total, and hands the name "query" to the
            // pager so its links call query(size, number).
            WriteLiteral(@""",
                mtype: 'POST',
                datatype: ""json"",
                colNames: ['应用名称', '分类', '创建时间','创建人', '状态', '操作'],
                colModel: [
                    { name: 'Name', index: 'Name'},
                    { name: 'Type', index: 'Type', align: ""left""},
                    { name: 'CreateTime', index: 'CreateTime', align: ""left"" },
                    { name: 'CreateUserId', index: 'CreateUserId', align: ""left"" },
                    { name: 'Status', index: 'Status', align: ""left""},
                    { name: 'Opation', index: '', sortable: false, align: ""left"", width: 60}
                ],
                sortname: ""Name"",
                sortorder: ""asc"",
                height: '100%',
                multiselect: true,
                loadComplete: function () {
                    var gridObj = $(""#listtable"");
                    var records = gridObj.getGridParam(""userData"");
                    curPageSize = records.pagesize;
                    curP");
            // Continues the previous literal mid-identifier: "curP" plus "ageNumber" form
            // curPageNumber, so the two pieces must change together. query falls back to the
            // stored value whenever an argument is missing or 0, so query(20, 3) posts Name,
            // pagesize 20 and pagenumber 3, while query() reposts the current page. setGridParam
            // replaces postData, and reloadGrid sends a new POST.
            WriteLiteral(@"ageNumber = records.pagenumber;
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
                Name: $(""#Name"").val(), pagesize: size || curPageSize, pagenumber: number || curPageNumber
            };
            $(""#listtable"").setGridParam({postData: data}).trigger(""reloadGrid"");
        }

        function edit(id) {
            var url = 'Edit?programid=' + id + '&pagesize=' + curPageSize + ""&pagenumber="" + curPageNumber + '&");
#line 76 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\List.cshtml"
                                                                                                 // Appended after '&' inside the single-quoted URL
                                                                                                 // with the same encoding as the grid URL, so Edit
                                                                                                 // receives the list's query together with the
                                                                                                 // current page and size.
                                                                                                 Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            // del stops with an alert when no rows are checked, and stops again if the confirm is
            // declined; otherwise it posts the selected ids.
            WriteLiteral(@"';
            window.location = url;
        }

        function del() {
            var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
            if (rowIds.length === 0) {
                alert(""您没有选择要删除的项!"");
                return false;
            }
            if (!confirm('您真的要删除所选应用吗?')) {
                return false;
            }
            $.ajax({
                url: ""Delete?"" + """);
#line 90 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\List.cshtml"
                        // The query string and page values go on the URL. The body carries the ids
                        // joined by commas, e.g. "a1,b2", and the antiforgery token read from the
                        // first input named __RequestVerificationToken on the page.
                        Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            // On success the response text is shown in an alert, and query reloads the same page
            // with the same size.
            WriteLiteral(@""" + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber,
                data: { ""ids"": rowIds.join("",""), ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val() },
                type: ""post"",
                success: function (txt) {
                    alert(txt);
                    query(curPageSize, curPageNumber);
                }
            });
            return true;
        }
    </script>
");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Filled by property injection before ExecuteAsync; Html is the helper whose Raw call the
        /// script URLs use.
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
