/*
 * Renders the draft-mail page: a subject and date search bar, a two-column jqGrid and the script
 * that drives it. The grid POSTs to QueryDraftBox with the escaped page query, and loadComplete
 * saves the returned page size and number for the pager, reloads and action URLs. Opening a draft
 * loads SendMail in a new top-level tab, not in this frame. Deleting posts the selected ids to
 * DeleteDraftMail and then reloads the current page.
 */
namespace AspNetCore
{
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"a0f85b872e03427eec09b54ab3b002c379107464", @"/Areas/LorbeRiaCore/Views/Mail/DraftBox.cshtml")]
    public class Areas_LorbeRiaCore_Views_Mail_DraftBox : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Literal and dynamic writes alternate in document order; each Write fills a gap inside a
        /// string that the next literal closes.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral(@"<form method=""post"" id=""form1"">
    <div class=""querybar"">
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"">
            <tr>
                <td>
                    主题：<input type=""text"" class=""mytext"" id=""Subject"" name=""Subject""");
            // An attribute with no value parts renders as value="", so the subject box starts
            // blank.
            BeginWriteAttribute("value", " value=\"", 258, "\"", 266, 0);
            EndWriteAttribute();
            WriteLiteral(@" style=""width:260px"" />
                    时间：<input type=""text"" class=""mycalendar"" style=""width:90px;"" id=""Date1"" name=""Date1"" /> 至 <input type=""text"" style=""width:90px;"" class=""mycalendar"" id=""Date2"" name=""Date2"" />
                    <input type=""button"" name=""Search"" onclick=""query();"" value=""&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;"" class=""mybutton"" />
                    <input type=""button"" onclick=""del(this); return false;"" value=""删除草稿邮件"" class=""mybutton"" />
                </td>
            </tr>
        </table>
    </div>
    <input type=""hidden"" name=""checkbox_app"" id=""checkbox_app""");
            BeginWriteAttribute("value", " value=\"", 870, "\"", 878, 0);
            EndWriteAttribute();
            WriteLiteral(@" />
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>
<script type=""text/javascript"">
    var appid = '");
            Write(ViewData["appId"]);
            WriteLiteral("\';\r\n    var iframeid = \'");
            // tabId becomes iframeid, which detail passes to the new tab as refreshtabid.
            Write(ViewData["tabId"]);
            WriteLiteral(@"';
    var dialog = new RoadUI.Window();
    var curPageSize;
    var curPageNumber;
    $(function ()
    {
        $(""#listtable"").jqGrid({
            url: ""QueryDraftBox?");
            // The escaped query string follows the question mark, so the grid request keeps the
            // page's own parameters, with appid in the POST body.
            Write(Html.Raw(QueryForScript()));
            // loadComplete depends on userData holding total, pagesize and pagenumber; the saved
            // pagesize and pagenumber feed the pager and every later URL.
            WriteLiteral(@""",
            postData: { ""appid"": appid },
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['主题', '时间'],
            colModel: [
                { name: 'Subject', index: 'Subject', width: 300 },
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
                $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
                gridObj.setGridWidth($(window).width());
            }
        });
    });
    $(window).resize(function ()
    {
        $(""#listtabl");
            // The selector is split across two writes; joined, they give #listtable, the grid that
            // is resized with the window.
            WriteLiteral(@"e"").setGridWidth($(window).width());
    });
    function query(size, number)
    {
        var data = {
            Subject: $(""#Subject"").val(), SendUser: $(""#SendUser"").val(), Date1: $(""#Date1"").val(), Date2: $(""#Date2"").val(),
            pagesize: size, pagenumber: number
        };
        $(""#listtable"").setGridParam({ postData: data }).trigger(""reloadGrid"");
    }
    function detail(id) {
        top.openApp(""/LorbeRiaCore/Mail/SendMail?");
            // top.openApp gets the SendMail URL with the draft id, the current paging and
            // refreshtabid. It also gets the title for the tab and tab_ plus the id as the tab
            // key, so the same draft maps to the same key.
            Write(Html.Raw(QueryForScript()));
            WriteLiteral(@"&id="" + id + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber + ""&refreshtabid="" + iframeid, 0, ""编辑邮件"", ""tab_"" + id);
        //window.location = 'SendMail?");
            Write(Html.Raw(QueryForScript()));
            WriteLiteral(@"&id=' + id + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber;
    }
    function del(but) {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要删除的草稿邮件!"");
            return false;
        }
        if (!confirm('您真的要删除所选草稿邮件吗?')) {
            return false;
        }
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""DeleteDraftMail?"" + """);
            Write(Html.Raw(QueryForScript()));
            // Selected row ids are joined with commas, for example ids=a,b. Once the reply text
            // has been shown, the button is enabled again and query reloads the saved page.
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
