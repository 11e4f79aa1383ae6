/*
 * Renders the list of messages the user has sent: a filter form with an antiforgery token, a
 * jqGrid that posts to QuerySendList, and a pager rebuilt after each load. loadComplete copies
 * curPageSize and curPageNumber from the grid's userData, and query reuses them. Searching, paging
 * and the refresh after a delete all reload the grid through query with the current filters. show
 * opens a message in SendShow with its read list turned on, and del removes the selected row.
 */
namespace AspNetCore
{
    #pragma warning disable 1591

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"0ef48bf6fd002887ebb84e7576ddcdca017739b9", @"/Areas/LorbeRiaCore/Views/Message/SendList.cshtml")]
    public class Areas_LorbeRiaCore_Views_Message_SendList : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(0, 37, true);
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    ");
            EndContext();
            BeginContext(38, 23, false);
#line 3 "/Areas/LorbeRiaCore/Views/Message/SendList.cshtml"
// Emits the hidden __RequestVerificationToken input; the grid's first post and every later query
// read the token back from this field by name.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(61, 1041, true);
            WriteLiteral(@"
    <div class=""querybar"">
        <table cellpadding=""0"" cellspacing=""0"" border=""0"" width=""100%"">
            <tr>
                <td>
                    消息内容：<input type=""text"" class=""mytext"" id=""Contents"" name=""Contents"" style=""width:150px"" value="""" />
                    发送时间：<input type=""text"" class=""mycalendar"" style=""width:90px;"" value="""" name=""Date1"" id=""Date1"" /> 至 <input type=""text"" style=""width:90px;"" class=""mycalendar"" name=""Date2"" value="""" id=""Date2"" />
                    <input type=""button"" class=""mybutton"" onclick=""query(null, 1);"" value=""&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;"" />
                    <input type=""button"" class=""mybutton"" name=""delete1"" value=""删除所选"" onclick=""return del();"" />
                </td>
            </tr>
        </table>
    </div>
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>
<script type=""text/javascript"">
    var curPageSize;
    var curPageNumber;
    $(function () {
        $(""#listtable"").jqGrid({
            ur");
            WriteLiteral("l: \"QuerySendList");
            EndContext();
            BeginContext(1104, 33, false);
#line 28 "/Areas/LorbeRiaCore/Views/Message/SendList.cshtml"
// The grid url is the relative path QuerySendList with ViewData["queryString"] appended unencoded;
// show appends the same value to its own URL.
Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(1138, 2452, true);
            // The first postData sends only the token and status "0". query later replaces
            // postData as a whole, so it repeats both fields next to the filters and paging. Rows
            // start sorted by SendTime, newest first.
            WriteLiteral(@""",
            postData: { ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val(), status: ""0"" },
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['内容', '发送人', '发送时间', '发送类型', '附件', ''],
            colModel: [
                { name: 'Contents', index: 'Contents', width: 300 },
                { name: 'SenderName', index: 'SenderName', width: 60 },
                { name: 'SendTime', index: 'SendTime', width: 90 },
                { name: 'SendType', index: 'SendType', width: 60 },
                { name: 'Files', index: 'Files' },
                { name: 'Opation', index: '', title: false, width: 60 }
            ],
            sortname: ""SendTime"",
            sortorder: ""desc"",
            height: '100%',
            width: $(window).width(),
            multiselect: false,
            onSelectRow: function () {

            },
            loadComplete: function () {
                var gridObj = $(""#listtable"");
            ");
            // The server's userData must carry pagesize, pagenumber and total. They are saved for
            // query and passed to getPager1 with the callback name "query", so the pager's links
            // call query.
            WriteLiteral(@"    var records = gridObj.getGridParam(""userData"");
                curPageSize = records.pagesize;
                curPageNumber = records.pagenumber;
                $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
                //$(""#listtable tbody tr"").each(function () {
                //    var trid = $(this).attr(""id"");
                //    if (!trid) {
                //        return true;
                //    }
                //    var status = $(""#Status_"" + trid, $(this)).val();
                //    if (""0"" != status) {
                //        $("".cbox"", $(this)).attr(""id"", ""t_"" + trid).prop(""disabled"", true);
                //    }
                //});
            }
        });
    });
    $(window).resize(function () {
        $(""#listtable"").setGridWidth($(window).width());
    });
    function query(size, number) {
        var data = {
            __RequestVerificationToken: $(""input[name='__RequestVerif");
            // Arguments fall back with ||, so null, undefined or 0 use the saved values. The
            // search button's query(null, 1) keeps the current page size and jumps to page 1,
            // while query(curPageSize, curPageNumber) reloads the page now shown.
            WriteLiteral("icationToken']\").val(),\r\n            Contents: $(\"#Contents\").val(), status: \"0\",\r\n            Date1: $(\"#Date1\").val(), Date2: $(\"#Date2\").val(),\r\n            pagesize: size || curPageSize, pagenumber: number || curPageNumber\r\n        };\r\n        $(\"#listtable\").setGridParam({ postData: data }).trigger(\"reloadGrid\");\r\n    }\r\n    function show(id) {\r\n        top.openApp(\"/LorbeRiaCore/Message/SendShow");
            EndContext();
            BeginContext(3592, 33, false);
#line 73 "/Areas/LorbeRiaCore/Views/Message/SendList.cshtml"
                                                 // show appends its own parameters starting with &,
                                                 // so the SendShow URL relies on
                                                 // ViewData["queryString"] having already opened a
                                                 // query string; showreadlist=1 makes SendShow render
                                                 // the read list.
                                                 Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(3626, 77, true);
            WriteLiteral("&showreadlist=1&messageid=\" + (id || \"\"), 2, \"查看已发送消息\", \"\", 950, 480, true, \"");
            EndContext();
            BeginContext(3704, 17, false);
#line 73 "/Areas/LorbeRiaCore/Views/Message/SendList.cshtml"
                                                                                                                                                                        // Write HTML-encodes the tab id before it lands
                                                                                                                                                                        // inside the JavaScript string passed to
                                                                                                                                                                        // top.openApp.
                                                                                                                                                                        Write(ViewData["tabId"]);

#line default
#line hidden
            EndContext();
            BeginContext(3721, 23, true);
            // del reads the single selected row, because multiselect is off. It returns false if
            // no row is selected or the confirm is declined. After the post, checkLogin decides
            // whether the reply's msg is shown, and query reruns with the saved size and number so
            // the grid stays on the same page.
            WriteLiteral("\");\r\n    }\r\n");
            // 删除所选：删除选中的消息（接口Message/Delete删除自己发送的消息及其接收记录）
            WriteLiteral(@"    function del() {
        var id = $(""#listtable"").jqGrid('getGridParam', 'selrow');
        if (!id) {
            alert(""您没有选择要删除的消息!"");
            return false;
        }
        if (!confirm('您真的要删除所选消息吗?')) {
            return false;
        }
        $.ajax({
            url: ""/LorbeRiaApi/Message/Delete"", data: { ids: id }, type: ""post"", dataType: ""text"", success: function (text) {
                if (RoadUI.Core.checkLogin(text, false)) {
                    alert($.parseJSON(text).msg);
                }
                query(curPageSize, curPageNumber);
            }
        });
        return true;
    }
</script>
");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Razor fills these injected properties when it activates the page; this view uses Html
        /// for the token and the raw query strings.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
