/*
 * Renders a list of database connections: a toolbar with add and delete links and a jqGrid filled
 * in the browser from the JSON in ViewData["json"]. add opens Edit in a RoadUI dialog, reusing
 * top.mainDialog when it exists; test posts to TestConn, and del posts the selected row ids to
 * Delete. Each request appends the JavaScript-encoded ViewData["query"] to its URL. The
 * anti-forgery token is written into the form, so test and del can read it from its hidden input
 * and send it with their posts.
 */
namespace AspNetCore
{
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"fb8f7844436ab86d2d7e119d3951431c520560e8", @"/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_DbConnection_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page as a single pass of literal and value writes with nothing awaited, hence
        /// the suppressed 1998 warning.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral("<form>\r\n    ");
            Write(Html.AntiForgeryToken());
            WriteLiteral(@"
    <div class=""toolbar"" style=""margin-top:0; border-top:0;"">
        <a href=""javascript:void(0);"" onclick=""add();return false;""><i class=""fa fa-plus-square""></i><label>添加连接</label></a>
        <a href=""javascript:void(0);"" onclick=""del();return false;""><i class=""fa fa-minus-square""></i><label>删除所选</label></a>

    </div>
    <table id=""listtable""></table>
</form>
<script type=""text/javascript"">
    var dialog = top.mainDialog || new RoadUI.Window();
    var rows = ");
#line 11 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
// ViewData["json"] is written raw after "var rows = ", so it must be a JavaScript array literal
// whose objects use the keys Name, ConnType, ConnString, Note and Opation; otherwise the script
// fails to parse and no grid is built.
Write(Html.Raw(ViewData["json"]));

#line default
#line hidden
            // With datatype "local" the grid sorts its rows in the browser, and multiselect
            // supplies the selarrrow list that del reads.
            WriteLiteral(@";
    $(function () {
        $(""#listtable"").jqGrid({
            datatype: ""local"",
            colNames: ['连接名称', '连接类型', '连接字符串', '备注', ''],
            colModel: [
                {name: 'Name', index: 'Name', width: 120},
                { name: 'ConnType', index: 'ConnType', width: 120},
                { name: 'ConnString', index: 'ConnString', width: 300},
                {name: 'Note', index: 'Note', width: 120},
                {name: 'Opation', index: 'Opation', sortable: false, width: 100},
            ],
            multiselect: true,
            height: ""100%"",
            width: $(window).width(),
            data: rows
        });
    });
    $(window).resize(function () {
        $(""#listtable"").setGridWidth($(window).width());
    });

    function add(id) {
        dialog.open({
            title: (id && id.length > 0 ? ""编辑"" : ""添加"") + ""连接"",
            width: 700,
            height: 420,
            url: 'Edit?connid=' + (id || """") + '&");
#line 41 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
// Called without an id, add requests Edit?connid=&… and shows the add title; with id "5" it
// requests Edit?connid=5&… and shows the edit title. The query is JavaScript-encoded because it
// sits inside a single-quoted string.
Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(System.Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            WriteLiteral("\',\r\n            openerid: \"");
#line 42 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
                  // ViewData["tabId"] goes through Write, so it is HTML-encoded rather than
                  // JavaScript-encoded inside the double-quoted openerid string.
                  Write(ViewData["tabId"]);

#line default
#line hidden
            WriteLiteral(@""",
            opener: window
        });
    }
    function test(id)
    {
        var o = { ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val() };
        $.ajax({
            url: ""TestConn?connid="" + id + ""&");
#line 53 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
                                  // test posts with async false and cache false, so the browser
                                  // blocks until the TestConn reply arrives and then alerts it.
                                  Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(System.Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            WriteLiteral(@""",
            data: o,
            cache: false,
            async: false,
            type: ""post"",
            success: function (txt) {
                alert(txt);
            }
        });
    }
    function checkAll(checked) {
        $(""input[name='checkbox_app']"").prop(""checked"", checked);
    }
    function del() {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要删除的连接!"");
            return false;
        }
        if (!confirm('您真的要删除所选连接吗?')) {
            return false;
        }
        $.ajax({
            url: ""Delete?");
#line 76 "/Areas/LorbeRiaCore/Views/DbConnection/Index.cshtml"
                     // del stops with an alert when no rows are selected, or when the user
                     // declines the confirm. Otherwise it posts the ids comma-joined, so
                     // selections "3" and "7" are sent as ids=3,7.
                     Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(System.Convert.ToString(ViewData["query"]))));

#line default
#line hidden
            // After the reply is alerted, assigning window.location to itself reloads the page, so
            // the grid is rebuilt from fresh JSON.
            WriteLiteral(@""",
            type: ""post"",
            data: {
                ""ids"": rowIds.join(','),
                ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val()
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
        /// The view engine sets these RazorInject properties before ExecuteAsync; the page uses
        /// only Html.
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
    }
}
#pragma warning restore 1591
