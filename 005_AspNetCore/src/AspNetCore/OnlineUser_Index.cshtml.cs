/*
 * Renders the online-user admin page: a post form with an antiforgery token, a name filter box, a
 * jqGrid table and script that filters rows supplied through ViewData in the browser and posts the
 * selected ids to a Clear endpoint to force those users offline. ExecuteAsync writes literal
 * markup and dynamic values strictly in sequence, so the script's string literals are split around
 * the Write calls that inject appId, tabId, the row JSON and a query string. The injected helper
 * properties are filled by the Razor view activator before ExecuteAsync runs, and Html supplies
 * both the token and the unencoded output.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"3329623e18cadc3fd51f1cf330aa4d5f6c46d4d5", @"/Areas/LorbeRiaCore/Views/OnlineUser/Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_OnlineUser_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
            // Each BeginContext takes the source position, the length and whether the span is
            // literal text, and is closed by the matching EndContext before the next span starts.
            BeginContext(0, 26, true);
            WriteLiteral("<form method=\"post\">\r\n    ");
            EndContext();
            BeginContext(27, 23, false);
#line 2 "E:\Shared\LorbeRia\Mvc\Areas\LorbeRiaCore\Views\OnlineUser\Index.cshtml"
// This emits the hidden __RequestVerificationToken input that clearUser looks up by name and
// copies into its AJAX post data.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(50, 672, true);
            WriteLiteral(@"
    <div class=""querybar"">
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"">
            <tr>
                <td>
                    姓名：<input type=""text"" class=""mytext"" style=""width:190px;"" id=""Name"" name=""Name"" value="""" />
                    <input type=""button"" name=""Search"" onclick=""loadData(this);"" value=""&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;"" class=""mybutton"" />
                    <input type=""button"" onclick=""clearUser(this);"" value=""将所选用户强制离线"" class=""mybutton"" />
                </td>
            </tr>
        </table>
    </div>
    <table id=""listtable""></table>
    <script type=""text/javascript"">
        var appid = '");
            EndContext();
            BeginContext(723, 17, false);
#line 22 "E:\Shared\LorbeRia\Mvc\Areas\LorbeRiaCore\Views\OnlineUser\Index.cshtml"
                // Write HTML-encodes the value before it lands inside the single-quoted script
                // literal.
                Write(ViewData["appId"]);

#line default
#line hidden
            EndContext();
            BeginContext(740, 28, true);
            WriteLiteral("\';\r\n        var iframeid = \'");
            EndContext();
            BeginContext(769, 17, false);
#line 23 "E:\Shared\LorbeRia\Mvc\Areas\LorbeRiaCore\Views\OnlineUser\Index.cshtml"
                  Write(ViewData["tabId"]);

#line default
#line hidden
            EndContext();
            BeginContext(786, 84, true);
            WriteLiteral("\';\r\n        var dialog = top.mainDialog || new RoadUI.Window();\r\n        var rows = ");
            EndContext();
            BeginContext(871, 26, false);
#line 25 "E:\Shared\LorbeRia\Mvc\Areas\LorbeRiaCore\Views\OnlineUser\Index.cshtml"
               // Html.Raw writes the value unencoded so the browser parses it as a script array;
               // loadData expects each element to carry id and Name plus the grid column fields.
               Write(Html.Raw(ViewData["json"]));

#line default
#line hidden
            EndContext();
            BeginContext(897, 2139, true);
            // rowNum is set to rows.length so every row fits on one grid page. On load,
            // loadData(undefined) runs with an empty filter and shows every row.
            WriteLiteral(@";
        $(function ()
        {
            $(""#listtable"").jqGrid({
                datatype: ""local"",
                colNames: ['姓名', '所在组织', '登录时间', '操作时间', '操作地址', 'IP', '客户端信息'],
                colModel: [
                    { name: 'Name', index: 'Name', width:50 },
                    { name: 'Organize', index: 'Organize' },
                    { name: 'LoginTime', index: 'LoginTime', width:80 },
                    { name: 'LastTime', index: 'LastTime', width:80 },
                    { name: 'LastUrl', index: 'LastUrl', },
                    { name: 'IP', index: 'IP', width:40 },
                    { name: 'Agent', index: 'Agent' },
                ],
                multiselect: true,
                height: $(window).height() - 80,
                rowNum: rows.length,
                width: $(window).width()
            });
            loadData(undefined);
        });
        $(window).resize(function ()
        {
            $(""#listtable"").setGridWidth($(window).widt");
            // With an empty name box, the search button reloads the page instead of refiltering.
            // Otherwise the filter is a case-insensitive substring match, so "zh" keeps a row
            // named "Zhang".
            WriteLiteral(@"h());
        });
        function loadData(but)
        {
            var name = $.trim($(""#Name"").val()).toLowerCase();
            if(name.length==0 && but != undefined)
            {
                window.location = window.location;
                return;
            }
            $(""#listtable"").jqGrid('clearGridData');
            for (var i = 0; i < rows.length; i++)
            {
                if (name.length == 0 || rows[i].Name.toLowerCase().indexOf(name) >= 0)
                {
                    $(""#listtable"").jqGrid('addRowData', rows[i].id, rows[i]);
                }
            }
        }
        function clearUser(but)
        {
            var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
            if(rowIds.length==0)
            {
                alert(""您没有选择要强制离线的用户!"");
                return;
            }
            var o = {""ids"":rowIds.join(','), ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val()};
  ");
            // The clicked button stays disabled until the success callback runs.
            WriteLiteral("          $(but).prop(\"disabled\", true);\r\n            $.ajax({\r\n                url: \"Clear");
            EndContext();
            BeginContext(3038, 33, false);
#line 73 "E:\Shared\LorbeRia\Mvc\Areas\LorbeRiaCore\Views\OnlineUser\Index.cshtml"
                     // The value is appended directly after "Clear" with no separator, so a value
                     // of "?appid=1" produces the URL Clear?appid=1.
                     Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(3072, 403, true);
            // The server's reply is shown only when RoadUI.Core.checkLogin returns true, and the
            // page then reloads to show the updated list. There is no error callback, so a failed
            // request leaves the button disabled and the page unchanged.
            WriteLiteral(@""", data: o, type: ""post"", cache:false, success: function (text)
                {
                    if (RoadUI.Core.checkLogin(text))
                    {
                        alert(text);
                    }
                    $(but).prop(""disabled"", false);
                    window.location = window.location;
                }
            });
        }

    </script>
</form>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are set through RazorInject before rendering; only Html is used in this
        /// page.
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
