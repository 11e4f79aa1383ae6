using System; using System.IO; using System.Text; using System.Text.Encodings.Web; using System.Diagnostics; using System.Linq.Expressions; using System.Threading.Tasks; using Microsoft.AspNetCore.Mvc; using Microsoft.AspNetCore.Mvc.Rendering; using Microsoft.AspNetCore.Mvc.ViewFeatures; using Microsoft.AspNetCore.Razor; using Microsoft.AspNetCore.Razor.Runtime.TagHelpers; using Microsoft.AspNetCore.Mvc.Razor; using Microsoft.AspNetCore.Mvc.Razor.Compilation; 

namespace AspNetCore
{
	#line hidden
	[Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"112872abb784b9ff1f13a07ab6492c7baa4ae77b", @"/Areas/LorbeRiaCore/Views/Applibrary/List.cshtml")]
	public class Areas_LorbeRiaCore_Views_Applibrary_List : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
	{
		public override async Task ExecuteAsync()
		{
			BeginContext(0, 37, true);
			WriteLiteral("<form method=\"post\" id=\"form1\">\r\n    ");
			EndContext();
			BeginContext(38, 23, false);
#line 2 "/Areas/LorbeRiaCore/Views/Applibrary/List.cshtml"
// Emits the hidden __RequestVerificationToken input; the grid's initial postData, query() and
// del() all read its value back by that name.
Write(Html.AntiForgeryToken());

#line default
#line hidden
			EndContext();
			BeginContext(61, 1008, true);
			// The Address input's name is lowercase "address" while its id is "Address"; query()
			// reads both search inputs by id, not by name.
			WriteLiteral(@"
    <div class=""querybar"">
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"">
            <tr>
                <td>
                    应用名称：<input type=""text"" class=""mytext"" id=""Title"" name=""Title"" value="""" style=""width:150px"" />
                    应用地址：<input type=""text"" class=""mytext"" id=""Address"" name=""address"" value="""" style=""width:220px"" />
                    <input type=""button"" name=""Search"" onclick=""query();"" value=""&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;"" class=""mybutton"" />
                    <input type=""button"" onclick=""edit(); return false;"" value=""添加应用"" class=""mybutton"" />
                    <input type=""button"" onclick=""del(); return false;"" value=""删除所选"" class=""mybutton"" />
                </td>
            </tr>
        </table>
    </div>
    <input type=""hidden"" name=""checkbox_app"" id=""checkbox_app"" value="""" />
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>

<script type=""text/javascript"">
    var appid = '");
			EndContext();
			BeginContext(1070, 17, false);
#line 23 "/Areas/LorbeRiaCore/Views/Applibrary/List.cshtml"
            // Write HTML-encodes the value before it lands inside the single-quoted script string.
            Write(ViewData["appId"]);

#line default
#line hidden
			EndContext();
			BeginContext(1087, 24, true);
			WriteLiteral("\';\r\n    var iframeid = \'");
			EndContext();
			BeginContext(1112, 17, false);
#line 24 "/Areas/LorbeRiaCore/Views/Applibrary/List.cshtml"
               Write(ViewData["tabId"]);

#line default
#line hidden
			EndContext();
			BeginContext(1129, 22, true);
			WriteLiteral("\';\r\n    var typeid = \'");
			EndContext();
			BeginContext(1152, 18, false);
#line 25 "/Areas/LorbeRiaCore/Views/Applibrary/List.cshtml"
              Write(ViewData["typeId"]);

#line default
#line hidden
			EndContext();
			BeginContext(1170, 173, true);
			WriteLiteral(@"';
    var dialog = new RoadUI.Window();
    var curPageSize;
    var curPageNumber;
    $(function ()
    {
        $(""#listtable"").jqGrid({
            url: ""Query?");
			EndContext();
			BeginContext(1344, 27, false);
#line 37 "/Areas/LorbeRiaCore/Views/Applibrary/List.cshtml"
             Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
			EndContext();
			BeginContext(1371, 1945, true);
			// loadComplete expects the response's userData to carry total, pagesize and
			// pagenumber; those feed the pager and the saved paging variables, and the pager is
			// given the name of the global function "query" to call back.
			WriteLiteral(@""",
            postData: { ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val(), ""appid"": appid, ""typeid"": typeid },
            mtype: 'POST',
            datatype: ""json"",
            colNames: ['应用名称', '应用地址', '应用分类', '操作'],
            colModel: [
                { name: 'Title', index: 'Title' },
                { name: 'Address', index: 'Address', align: ""left"" },
                { name: 'TypeTitle', index: 'Type', align: ""left"", width: 50 },
                { name: 'Opation', index: '', sortable: false, title: false, align: ""left"", width: 50 }
            ],
            sortname: ""Title"",
            sortorder: ""asc"",
            height: '100%',
            multiselect: true,
            autowidth: true,
            loadComplete: function ()
            {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                curPageSize = records.pagesize;
                curPageNumber = records.pa");
			// This literal continues the previous write mid-word ("pa" then "genumber"), and the
			// two go out back-to-back. query(size, number) reloads the grid with a fresh postData:
			// the token, Title, Address, typeid and the given paging values. edit(id) titles its
			// dialog as an edit when id is set and as an add otherwise. Its dialog id strips
			// hyphens from appid, so "ab-cd" gives "window_abcd".
			WriteLiteral(@"genumber;
                $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
            }
        });
    });
    $(window).resize(function ()
    {
        $(""#listtable"").setGridWidth($(window).width());
    });
    function query(size, number)
    {
        var data = {
            __RequestVerificationToken: $(""input[name='__RequestVerificationToken']"").val(),
            Title: $(""#Title"").val(), Address: $(""#Address"").val(), typeid: typeid,
            pagesize: size, pagenumber: number
        };
        $(""#listtable"").setGridParam({ postData: data }).trigger(""reloadGrid"");
    }
    function edit(id)
    {
        dialog.open({ id: ""window_"" + appid.replaceAll('-', ''), title: (id ? ""编辑"" : ""添加"") + ""应用程序"", width: 700, height: 360, url: 'Edit?pagesize=' + curPageSize + ""&pagenumber="" + curPageNumber + '&id=' + (id || """") + '&");
			EndContext();
			BeginContext(3317, 27, false);
#line 80 "/Areas/LorbeRiaCore/Views/Applibrary/List.cshtml"
                                                                                                                                                                                                                                // Same encoding as the grid URL; the query is
                                                                                                                                                                                                                                // appended after "&", so adding with page size 20,
                                                                                                                                                                                                                                // page 2 and query "a=1" gives
                                                                                                                                                                                                                                // Edit?pagesize=20&pagenumber=2&id=&a=1.
                                                                                                                                                                                                                                Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
			EndContext();
			BeginContext(3344, 288, true);
			// editButton opens a wider dialog on the Button action with the same paging, id and
			// query parts. Both dialogs pass parent as opener and iframeid as openerid, linking
			// them back to the hosting frame.
			WriteLiteral(@"', opener: parent, openerid: iframeid });
    }
    function editButton(id)
    {
        dialog.open({ id: ""window_"" + appid.replaceAll('-', ''), title: ""编辑按钮"", width: 900, height: 380, url: 'Button?pagesize=' + curPageSize + ""&pagenumber="" + curPageNumber + '&id=' + (id || """") + '&");
			EndContext();
			BeginContext(3633, 27, false);
#line 85 "/Areas/LorbeRiaCore/Views/Applibrary/List.cshtml"
                                                                                                                                                                                                   Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
			EndContext();
			BeginContext(3660, 516, true);
			// del() reads the selected row ids from jqGrid's selarrrow. It returns false without a
			// request on an empty selection (after an alert) or a declined confirm.
			WriteLiteral(@"', opener: parent, openerid: iframeid });
    }
    function checkAll(checked)
    {
        $(""input[name='checkbox_app']"").prop(""checked"", checked);
    }
    function del()
    {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length==0)
        {
            alert(""您没有选择要删除的项!"");
            return false;
        }
        if (!confirm('您真的要删除所选应用吗?'))
        {
            return false;
        }
        $.ajax({
            url: ""Delete?"" + """);
			EndContext();
			BeginContext(4177, 27, false);
#line 105 "/Areas/LorbeRiaCore/Views/Applibrary/List.cshtml"
                       // The query is followed directly by the paging parameters, so a query of
                       // "a=1" gives Delete?a=1&pagesize=20&pagenumber=2.
                       Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? string.Empty)));

#line default
#line hidden
			EndContext();
			BeginContext(4204, 425, true);
			// The ids go out as one comma-joined string, so rows "a" and "b" give "a,b". On
			// success the server's text is shown and the grid reloads at the saved page size and
			// number.
			WriteLiteral(@""" + ""&pagesize="" + curPageSize + ""&pagenumber="" + curPageNumber,
            data: { ""ids"": rowIds.join("",""), ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val() },
            type: ""post"",
            success: function (txt)
            {
                alert(txt);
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
		[Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IModelExpressionProvider ModelExpressionProvider { get; private set; }
		[Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IUrlHelper Url { get; private set; }
		[Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IViewComponentHelper Component { get; private set; }
		[Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IJsonHelper Json { get; private set; }
		/// <summary>
		/// Html supplies the anti-forgery token and Raw output used above; like the other injected
		/// members it is set by the view activator.
		/// </summary>
		[Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
		public IHtmlHelper<dynamic> Html { get; private set; }
	}
}
#pragma warning restore 1591
