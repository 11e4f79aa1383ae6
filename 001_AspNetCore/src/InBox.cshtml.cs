/*
 * Renders the inbox page: search by subject, sender and receive date over a four-column jqGrid
 * that includes a read-status column. The grid POSTs to QueryInBox with the escaped page query,
 * and loadComplete keeps the server's page size and number for the pager and later requests.
 * Marking selected mail as read posts the ids to ChangeStatus; deleting asks for confirmation and
 * posts them to DeleteMail1. Both then show the server's reply and reload the same page.
 */
namespace AspNetCore
{
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c3ceb7203eed09fe8ea4e80e4c6344325f6acf62", @"/Areas/LorbeRiaCore/Views/Mail/InBox.cshtml")]
    public class Areas_LorbeRiaCore_Views_Mail_InBox : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Writes the page in document order; the literals and the dynamic values they surround
        /// must stay in sequence, or the script strings break.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral(@"<form method=""post"" id=""form1"">
    <div class=""querybar"">
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"">
            <tr>
                <td>
                    主题：<input type=""text"" class=""mytext"" id=""Subject"" name=""Subject""");
            // Zero value parts render an empty value attribute, so the subject and sender inputs
            // always start blank.
            BeginWriteAttribute("value", " value=\"", 258, "\"", 266, 0);
            EndWriteAttribute();
            WriteLiteral(@" style=""width:260px"" />
                    发件人：<input type=""text"" class=""mymember"" id=""SendUser"" name=""SendUser""");
            BeginWriteAttribute("value", " value=\"", 381, "\"", 389, 0);
            EndWriteAttribute();
            WriteLiteral(@" unit=""0"" dept=""0"" workgroup=""0"" station=""0"" user=""1"" />
                    接收时间：<input type=""text"" class=""mycalendar"" style=""width:90px;"" id=""Date1"" name=""Date1"" /> 至 <input type=""text"" style=""width:90px;"" class=""mycalendar"" id=""Date2"" name=""Date2"" />
                    <input type=""button"" name=""Search"" onclick=""query();"" value=""&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;"" class=""mybutton"" />
                    <input type=""button"" onclick=""changeStatus(this); return false;"" value=""标记为已读"" class=""mybutton"" />
                    <input type=""button"" onclick=""del(this); return false;"" value=""删除所选邮件"" class=""mybutton"" />
                </td>
            </tr>
        </table>
    </div>
    <input type=""hidden"" name=""checkbox_app"" id=""checkbox_app""");
            BeginWriteAttribute("value", " value=\"", 1148, "\"", 1156, 0);
            EndWriteAttribute();
            WriteLiteral(@" />
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>

<script type=""text/javascript"">
    var appid = '");
            // appId is embedded in a single-quoted script string and posted as appid with the
            // first grid request.
            Write(ViewData["appId"]);
            WriteLiteral("\';\r\n    var iframeid = \'");
            Write(ViewData["tabId"]);
            WriteLiteral(@"';
    var dialog = new RoadUI.Window();
    var curPageSize;
    var curPageNumber;
    $(function ()
    {
        $(""#listtable"").jqGrid({
            url: ""QueryInBox?");
            // The JavaScript-escaped query string follows the question mark, and Html.Raw keeps it
            // from being HTML-encoded again.
            Write(Html.Raw(QueryForScript()));
            // IsRead is shown exactly as the server sends it. The grid sorts on SendDateTime
            // descending, and multi-select fills selarrrow, which both actions read.
            WriteLiteral(@""",
            postData: { ""appid"": appid },
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['主题', '状态', '发件人', '收件时间'],
            colModel: [
                { name: 'Subject', index: 'Subject', width: 300 },
                { name: 'IsRead', index: 'IsRead', width: 40 },
                { name: 'SendUserId', index: 'SendUserId', align: ""left"", width: 120 },
                { name: 'SendDateTime', index: 'SendDateTime', align: ""left"", width: 80 }
            ],
            sortname: ""SendDateTime"",
            sortorder: ""desc"",
            height: '100%',
            multiselect: true,
            loadComplete: function ()
            {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                curPageSize = records.pagesize;
                curPageNumber = records.pagenumber;
                $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber,");
            // This block finishes loadComplete with query as the pager callback, keeps the grid as
            // wide as the window, and defines query. When the search button calls query with no
            // arguments, pagesize and pagenumber are posted empty. detail opens ShowMail in this
            // frame with the current paging.
            WriteLiteral(" \"query\"));\r\n                gridObj.setGridWidth($(window).width());\r\n            }\r\n        });\r\n    });\r\n    $(window).resize(function ()\r\n    {\r\n        $(\"#listtable\").setGridWidth($(window).width());\r\n    });\r\n    function query(size, number)\r\n    {\r\n        var data = {\r\n            Subject: $(\"#Subject\").val(), SendUser: $(\"#SendUser\").val(), Date1: $(\"#Date1\").val(), Date2: $(\"#Date2\").val(),\r\n            pagesize: size, pagenumber: number\r\n        };\r\n        $(\"#listtable\").setGridParam({ postData: data }).trigger(\"reloadGrid\");\r\n    }\r\n    function detail(id) {\r\n        window.location = \'ShowMail?");
            Write(Html.Raw(QueryForScript()));
            WriteLiteral(@"&mailid=' + id + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber;
    }
    function changeStatus(but) {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要标记的邮件!"");
            return false;
        }
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""ChangeStatus?"" + """);
            Write(Html.Raw(QueryForScript()));
            // ChangeStatus gets the same query and paging in its URL and the ids in the body, for
            // example ids=a,b for two rows. No confirmation is asked, and the grid reloads once
            // the reply is shown.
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
            alert(""您没有选择要删除的邮件!"");
            return false;
        }
        if (!confirm('您真的要删除所选邮件吗?')) {
            return false;
        }
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""DeleteMail1?"" + """);
            Write(Html.Raw(QueryForScript()));
            // An empty selection or a declined confirm returns false before the request; otherwise
            // the ids go to DeleteMail1 and the grid reloads at the saved page.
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
</script>
");
        }
        #pragma warning restore 1998
        /// <summary>
        /// RazorInject properties are set from request services before ExecuteAsync runs; the
        /// script blocks use Html for Raw.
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
