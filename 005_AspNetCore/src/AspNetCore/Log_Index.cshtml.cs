/*
 * Renders the log search page. It has filters for title, a type list whose options come ready-made
 * from `ViewData["typeOptions"]`, a user picker and a date range, above a jqGrid that POSTs to
 * `Query`. `ViewData["appId"]` and `ViewData["tabId"]` become the script variables `appid` and
 * `iframeid`. These are sent with the grid, query and detail requests and also name the dialog
 * that opens `Detail`.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line 1 "/Areas/LorbeRiaCore/Views/Log/Index.cshtml"
    using System;
    
    #line default
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Html;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"f43673df4308607f5eaade84ade00c30a60dfcee", @"/Areas/LorbeRiaCore/Views/Log/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_Log_Index : RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 355, true);
            WriteLiteral(@"<form method=""post"">
    <div class=""querybar"">
        <table cellpadding=""0"" cellspacing=""0"" border=""0"" width=""100%"">
            <tr>
                <td>
                    标题：<input type=""text"" class=""mytext"" id=""Title"" name=""Title"" value="""" />
                    分类：<select class=""myselect"" id=""Type"" name=""Type""><option value="""">全部</option>");
            EndContext();
            BeginContext(356, 33, false);
#line 7 "/Areas/LorbeRiaCore/Views/Log/Index.cshtml"
                                                                                              // `Html.Raw` inserts the prepared options as markup
                                                                                              // without encoding, after the fixed empty "all"
                                                                                              // option.
                                                                                              Write(Html.Raw(ViewData["typeOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(389, 751, true);
            WriteLiteral(@"</select>
                    人员：<input type=""text"" user=""true"" dept=""false"" value="""" station=""false"" unit=""false"" more=""false"" group=""false"" id=""UserID"" name=""UserID"" class=""mymember"" />
                    发生日期：<input type=""text"" class=""mycalendar"" id=""Date1"" name=""Date1"" style=""width:90px;"" value="""" /> 至 <input type=""text"" class=""mycalendar"" id=""Date2"" name=""Date2"" style=""width:90px;"" value="""" />
                    <input type=""button"" name=""Search"" onclick=""query(null, 1);"" value=""&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;"" class=""mybutton"" />
                </td>
            </tr>
        </table>
    </div>
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>
<script type=""text/javascript"">
    var appid = '");
            EndContext();
            BeginContext(1141, 17, false);
#line 19 "/Areas/LorbeRiaCore/Views/Log/Index.cshtml"
            // `Write` HTML-encodes the value before it lands inside a single-quoted JavaScript
            // string.
            Write(ViewData["appId"]);

#line default
#line hidden
            EndContext();
            BeginContext(1158, 24, true);
            WriteLiteral("\';\r\n    var iframeid = \'");
            EndContext();
            BeginContext(1183, 17, false);
#line 20 "/Areas/LorbeRiaCore/Views/Log/Index.cshtml"
               // Tab id, written the same way as `appid`; it becomes the dialog's opener id.
               Write(ViewData["tabId"]);

#line default
#line hidden
            EndContext();
            BeginContext(1200, 2116, true);
            // Uses the top window's shared `mainDialog` when present, else a new `RoadUI.Window`.
            // The grid sorts by `WriteTime` descending, and `loadComplete` builds the pager from
            // `userData` `total`, `pagesize` and `pagenumber`.
            WriteLiteral(@"';
    var dialog = top.mainDialog || new RoadUI.Window();
    $(function ()
    {
        $(""#listtable"").jqGrid({
            url: ""Query?appid="" + appid + ""&tabid="" + iframeid,
            postData: { ""appid"": appid },
            mtype: 'post',
            datatype: ""json"",
            colNames: ['标题', '分类', '发生时间', '操作员', '发生IP', '详细'],
            colModel: [
                { name: 'Title', index: 'Title', width: 400 },
                { name: 'Type', index: 'Type', align: ""left"", width: 60 },
                { name: 'WriteTime', index: 'WriteTime', align: ""left"", width: 80 },
                { name: 'UserName', index: 'UserName', align: ""left"", width: 60 },
                { name: 'IPAddress', index: 'IPAddress', align: ""left"", width: 80 },
                { name: 'Opation', index: '', sortable: false, title: false, align: ""left"", width: 50 }
            ],
            sortname: ""WriteTime"",
            sortorder: ""DESC"",
            height: '100%',
            width: $(window).wi");
            // `query` passes `size` and `number` unchanged, so `query(null, 1)` posts a null page
            // size with page 1. `detail` names its dialog `window_` plus `appid` with every hyphen
            // removed, and the `Detail` URL carries `logid`, `appid` and `tabid`.
            WriteLiteral(@"dth(),
            loadComplete: function ()
            {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
            }
        });
    });
    function query(size, number)
    {
        var data = {
            Title: $(""#Title"").val(), Type: $(""#Type"").val(), appid: appid,
            UserID: $(""#UserID"").val(), Date1: $(""#Date1"").val(), Date2: $(""#Date2"").val(),
            pagesize: size, pagenumber: number
        };
        $(""#listtable"").setGridParam({ postData: data }).trigger(""reloadGrid"");
    }
    $(window).resize(function ()
    {
        $(""#listtable"").setGridWidth($(window).width());
    });
    function detail(id)
    {
        dialog.open({ id: ""window_"" + appid.replaceAll('-', ''), title: ""查看日志详细信息"", width: 950, height: 480, url: ""Detail?logid="" + id + '&appid=' + appid + '&tabid=' "); 
            // Finishes the `dialog.open` options, passing this window and `iframeid` as the
            // opener.
            WriteLiteral("+ iframeid, opener: window, openerid: iframeid });\r\n    }\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        #line 1 "/Areas/LorbeRiaCore/Views/Log/Index.cshtml"
             /// <summary>
             /// Injected by the Razor runtime; `Html` supplies `Raw` for the type options.
             /// </summary>
             [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
            public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; } 
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
