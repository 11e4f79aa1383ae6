/*
 * Renders the recycle-bin list of removed applications: a name filter with search, restore and
 * permanent-delete buttons over a multi-select jqGrid that loads by POST from QueryDelete, newest
 * CreateTime first. As on the main list, loadComplete stores the server's page size and page
 * number in curPageSize and curPageNumber, which query, recovery and del reuse. recovery posts the
 * checked ids to Recovery without asking. del asks for confirmation and then posts them to
 * Delete1, and both reload the same page afterwards.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\ListDelete.cshtml"
using System.Linq.Expressions;

#line default
#line hidden
#line 2 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\ListDelete.cshtml"
using Microsoft.AspNetCore.Html;

#line default
#line hidden
#line 3 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\ListDelete.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#line 4 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\ListDelete.cshtml"
using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"07a77348fbb072506d5d9a5510296a07ea8caf30", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/ListDelete.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_ListDelete : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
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
            // No value parts, so the name box renders with value="" and starts empty.
            BeginWriteAttribute("value", " value=\"", 254, "\"", 262, 0);
            EndWriteAttribute();
            // Only the buttons differ from the main list: restore calls recovery, the
            // permanent-delete button calls del, and search calls query with no arguments to keep
            // the current page.
            WriteLiteral(@" style=""width:250px"" />
                    <input type=""button"" name=""Search"" onclick=""query();"" value=""&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;"" class=""mybutton"" />
                    <input type=""button"" onclick=""recovery(); return false;"" value=""&nbsp;&nbsp;恢&nbsp;复&nbsp;&nbsp;"" class=""mybutton"" />
                    <input type=""button"" onclick=""del(); return false;"" value=""彻底删除"" class=""mybutton"" />
                    <!--<input type=""button"" onclick=""publish(); return false;"" value=""&nbsp;&nbsp;发&nbsp;布&nbsp;&nbsp;"" class=""mybutton"" />-->
                </td>
            </tr>
        </table>
    </div>
    <input type=""hidden"" name=""checkbox_app"" id=""checkbox_app""");
            BeginWriteAttribute("value", " value=\"", 948, "\"", 956, 0);
            EndWriteAttribute();
            WriteLiteral(@" />
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>

<script type=""text/javascript"">
        var appid = '");
#line 27 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\ListDelete.cshtml"
                // Writes ViewData values into the quoted JavaScript strings appid, iframeid and
                // typeid.
                Write(ViewData["appId"]);

#line default
#line hidden
            WriteLiteral("\';\r\n        var iframeid = \'");
#line 28 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\ListDelete.cshtml"
                   Write(ViewData["tabId"]);

#line default
#line hidden
            WriteLiteral("\';\r\n        var typeid = \'");
#line 29 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\ListDelete.cshtml"
                  Write(ViewData["typeId"]);

#line default
#line hidden
            // dialog takes the top window's mainDialog when present; the page variables stay
            // undefined until the first load completes.
            WriteLiteral(@"';
        var dialog = top.mainDialog || new RoadUI.Window();
        var curPageSize;
        var curPageNumber;
        $(function () {
            $(""#listtable"").jqGrid({
                url: ""QueryDelete?");
#line 33 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\ListDelete.cshtml"
                               Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            // Four names and four colModel entries pair up by position, with no status or
            // operation column, and sorting starts on CreateTime descending. loadComplete needs
            // userData carrying pagesize, pagenumber and total, and gives the pager the callback
            // name "query".
            WriteLiteral(@""",
                mtype: 'POST',
                datatype: ""json"",
                colNames: ['应用名称', '分类', '创建时间','创建人'],
                colModel: [
                    { name: 'Name', index: 'Name'},
                    { name: 'Type', index: 'Type', align: ""left""},
                    { name: 'CreateTime', index: 'CreateTime', align: ""left"" },
                    { name: 'CreateUserId', index: 'CreateUserId', align: ""left"" }
                ],
                sortname: ""CreateTime"",
                sortorder: ""desc"",
                height: '100%',
                multiselect: true,
                loadComplete: function () {
                    var gridObj = $(""#listtable"");
                    var records = gridObj.getGridParam(""userData"");
                    curPageSize = records.pagesize;
                    curPageNumber = records.pagenumber;
                    $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
           ");
            // Continues loadComplete by widening the grid to the window, which the resize handler
            // repeats. query uses a passed size or number unless it is missing or 0, in which case
            // it uses the stored one, so query(10, 2) posts pagesize 10 and pagenumber 2.
            // setGridParam replaces postData, and reloadGrid re-posts to QueryDelete.
            WriteLiteral(@"         gridObj.setGridWidth($(window).width());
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

    function recovery() {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length === 0) {
            alert(""您没有选择要恢复的项!"");
            return false;
        }
        $.ajax({
            url: ""Recovery?"" + """);
#line 75 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\ListDelete.cshtml"
                    // recovery returns after an alert when nothing is checked and asks for no
                    // confirmation; the query string and page values go on the Recovery URL with
                    // the same encoding as the grid URL.
                    Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            // Only the checked row ids travel in the body, comma-joined, e.g. "a1,b2"; on success
            // the reply is alerted and the same page reloads. del then repeats the empty-selection
            // check with its own message and adds a confirm before posting.
            WriteLiteral(@""" + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber,
            data: { ""ids"": rowIds.join("","") },
            type: ""post"",
            success: function (txt) {
                alert(txt);
                query(curPageSize, curPageNumber);
            }
        });
        return true;
    }
    function del() {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length === 0) {
            alert(""您没有选择要彻底删除的项!"");
            return false;
        }
        if (!confirm('您真的要彻底删除所选应用吗?')) {
            return false;
        }
        $.ajax({
            url: ""Delete1?"" + """);
#line 96 "F:\LorbeRia\LorbeRia-Core\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\ProgramDesigner\ListDelete.cshtml"
                    // The query string goes after "Delete1?", followed by the current page size
                    // and number.
                    Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            // Sends the same comma-joined ids as recovery and, on success, shows the reply and
            // reloads the current page with the same size.
            WriteLiteral(@""" + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber,
            data: { ""ids"": rowIds.join("","") },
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
        /// Filled by property injection before ExecuteAsync; the script URLs depend on Html.Raw.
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
