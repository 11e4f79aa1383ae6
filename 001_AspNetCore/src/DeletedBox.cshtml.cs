/*
 * Renders the deleted-mail page: a search bar, an empty jqGrid table with a pager area, and the
 * script that fills and drives them. ExecuteAsync writes markup and script in one pass, splicing
 * in ViewData values and, wherever the script builds a URL, the escaped query string from
 * QueryForScript. In the browser the grid POSTs to QueryDeletedBox. loadComplete keeps the page
 * size and number the server returned, and query, detail, recovery and del reuse them, so each
 * reload after an action lands on the same page.
 */
namespace AspNetCore
{
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"9b6bdc4cbb7c209e99c4a7ddb9ed20c22c3f5eb9", @"/Areas/LorbeRiaCore/Views/Mail/DeletedBox.cshtml")]
    public class Areas_LorbeRiaCore_Views_Mail_DeletedBox : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Output is written strictly in order, and several literals stop partway through a string,
        /// so moving a Write would split an HTML attribute or a JavaScript string literal.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral(@"<form method=""post"" id=""form1"">
    <div class=""querybar"">
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"">
            <tr>
                <td>
                    主题：<input type=""text"" class=""mytext"" id=""Subject"" name=""Subject""");
            // With zero value parts, only the prefix and the closing quote are written, giving
            // value="", so the subject box starts empty on every load.
            BeginWriteAttribute("value", " value=\"", 258, "\"", 266, 0);
            EndWriteAttribute();
            WriteLiteral(@" style=""width:260px"" />
                    发件人：<input type=""text"" class=""mymember"" id=""SendUser"" name=""SendUser""");
            BeginWriteAttribute("value", " value=\"", 381, "\"", 389, 0);
            EndWriteAttribute();
            WriteLiteral(@" unit=""0"" dept=""0"" workgroup=""0"" station=""0"" user=""1"" />
                    接收时间：<input type=""text"" class=""mycalendar"" style=""width:90px;"" id=""Date1"" name=""Date1"" /> 至 <input type=""text"" style=""width:90px;"" class=""mycalendar"" id=""Date2"" name=""Date2"" />
                    <input type=""button"" name=""Search"" onclick=""query();"" value=""&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;"" class=""mybutton"" />
                    <input type=""button"" onclick=""recovery(this); return false;"" value=""恢复所选邮件"" class=""mybutton"" />
                    <input type=""button"" onclick=""del(this); return false;"" value=""彻底删除"" class=""mybutton"" />

                </td>
            </tr>
        </table>
    </div>
    <input type=""hidden"" name=""checkbox_app"" id=""checkbox_app""");
            BeginWriteAttribute("value", " value=\"", 1145, "\"", 1153, 0);
            EndWriteAttribute();
            WriteLiteral(@" />
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>

<script type=""text/javascript"">
    var appid = '");
            // appId ends up inside a single-quoted script string and is sent as appid in the
            // grid's first postData.
            Write(ViewData["appId"]);
            WriteLiteral("\';\r\n    var iframeid = \'");
            Write(ViewData["tabId"]);
            WriteLiteral(@"';
    var dialog = new RoadUI.Window();
    var curPageSize;
    var curPageNumber;
    $(function () {
        $(""#listtable"").jqGrid({
            url: ""QueryDeletedBox?");
            // Html.Raw stops the query, which QueryForScript has already escaped, from being
            // HTML-encoded a second time; it sits right after the question mark in a double-quoted
            // string.
            Write(Html.Raw(QueryForScript()));
            // The reply must carry userData with total, pagesize and pagenumber. loadComplete
            // stores the last two, passes the name of query to the pager builder and stretches the
            // grid to the window. Multi-select fills selarrrow, which the actions read.
            WriteLiteral(@""",
            postData: { ""appid"": appid },
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['主题', '发件人', '收件时间'],
            colModel: [
                { name: 'Subject', index: 'Subject', width: 300 },
                { name: 'SendUserId', index: 'SendUserId', align: ""left"", width: 120 },
                { name: 'SendDateTime', index: 'SendDateTime', align: ""left"", width: 80 }
            ],
            sortname: ""SendDateTime"",
            sortorder: ""desc"",
            height: '100%',
            multiselect: true,
            loadComplete: function () {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                curPageSize = records.pagesize;
                curPageNumber = records.pagenumber;
                $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
                gridObj.setGridWidth($(window).width());
            }");
            // query puts the search fields and the paging into postData and reloads the same URL.
            // The search button calls it with no arguments, so jQuery posts pagesize and
            // pagenumber as empty values.
            WriteLiteral(@"
        });
    });
    $(window).resize(function () {
        $(""#listtable"").setGridWidth($(window).width());
    });
    function query(size, number) {
        var data = {
            Subject: $(""#Subject"").val(), SendUser: $(""#SendUser"").val(), Date1: $(""#Date1"").val(), Date2: $(""#Date2"").val(),
            pagesize: size, pagenumber: number
        };
        $(""#listtable"").setGridParam({ postData: data }).trigger(""reloadGrid"");
    }
    function detail(id) {
        window.location = 'ShowMail?");
            // detail moves this frame to ShowMail, adding the mail id and the current paging after
            // the page's own query string.
            Write(Html.Raw(QueryForScript()));
            WriteLiteral(@"&mailid=' + id + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber;
    }
    function recovery(but) {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要恢复的邮件!"");
            return false;
        }
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""Recovery?"" + """);
            Write(Html.Raw(QueryForScript()));
            // The ids are joined with commas, so selecting rows a and b posts ids=a,b. On success
            // the reply text is shown, the button is enabled again and the grid reloads at the
            // saved page.
            WriteLiteral(@""" + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber,
            data: { ""ids"": rowIds.join("","") },
            type: ""post"",
            success: function (txt) {
                alert(txt);
                $(but).prop(""disabled"", false);
                query(curPageSize, curPageNumber);
            }
        });
        return true;
    }
    function del(but) {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要彻底删除的邮件!"");
            return false;
        }
        if (!confirm('您真的要彻底删除所选邮件吗?')) {
            return false;
        }
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""DeleteDeletedMail?"" + """);
            Write(Html.Raw(QueryForScript()));
            // del returns false before sending anything if nothing is selected or the confirm is
            // declined; unlike recovery, it also posts status set to 1.
            WriteLiteral(@""" + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber,
            data: { ""ids"": rowIds.join("",""), ""status"":""1"" },
            type: ""post"",
            success: function (txt) {
                alert(txt);
                $(but).prop(""disabled"", false);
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
        /// These RazorInject properties are set from the request's services when the page is
        /// activated, before ExecuteAsync runs.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
        private string QueryForScript()
        {
            return System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(System.Convert.ToString(ViewData["query"]) ?? string.Empty);
        }
    }
}
#pragma warning restore 1591
