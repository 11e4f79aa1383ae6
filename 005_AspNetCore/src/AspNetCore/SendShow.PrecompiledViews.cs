/*
 * Shows one sent message from its Message model: the send type as text, the contents, and a paged
 * jqGrid of recipients from QuerySendRead when ViewData["showreadlist"] is "1". The flag is
 * checked twice, once on the server to emit the grid's table and once in the script to decide
 * whether to build the grid, so the two appear together or not at all. Pages hold ten rows, and
 * loadComplete stores the server's page number for query.
 */
namespace AspNetCore
{
    #pragma warning disable 1591

    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"3acba458ec8c215a53af3b503a49dc372ea31027", @"/Areas/LorbeRiaCore/Views/Message/SendShow.cshtml")]
    public class Areas_LorbeRiaCore_Views_Message_SendShow : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.Message>
    {
        #line hidden
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(57, 174, true);
            WriteLiteral("<table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"99%\" class=\"formtable\" style=\"margin-top:10px;\">\r\n    <tr>\r\n        <th style=\"width: 80px;\">接收方式：</th>\r\n        <td>");
            EndContext();
            BeginContext(233, 65, false);
#line 5 "/Areas/LorbeRiaCore/Views/Message/SendShow.cshtml"
       // Write HTML-encodes the text that a new LorbeRia.Business.Message instance returns for
       // Model.SendType.
       Write(new LorbeRia.Business.Message().GetSendTypeString(Model.SendType));

#line default
#line hidden
            EndContext();
            BeginContext(299, 85, true);
            WriteLiteral("</td>\r\n    </tr>\r\n    <tr>\r\n        <th style=\"width: 80px;\">消息内容：</th>\r\n        <td>");
            EndContext();
            BeginContext(385, 24, false);
#line 9 "/Areas/LorbeRiaCore/Views/Message/SendShow.cshtml"
       // Contents goes through Html.Raw, so it is written as markup rather than as encoded text.
       Write(Html.Raw(Model.Contents));

#line default
#line hidden
            EndContext();
            BeginContext(409, 18, true);
            WriteLiteral("</td>\r\n    </tr>\r\n");
            EndContext();
#line 11 "/Areas/LorbeRiaCore/Views/Message/SendShow.cshtml"
     // ViewData["showreadlist"] must be set, because a missing entry returns null and ToString
     // then throws. Only the exact string "1" adds the read-list row.
     if ("1".Equals(ViewData["showreadlist"].ToString()))
    {

#line default
#line hidden
            BeginContext(493, 182, true);
            WriteLiteral("    <tr>\r\n        <th style=\"width: 80px;\">阅读情况：</th>\r\n        <td>\r\n            <table id=\"listtable\"></table>\r\n            <div class=\"buttondiv\"></div>\r\n        </td>\r\n    </tr>\r\n");
            EndContext();
#line 18 "/Areas/LorbeRiaCore/Views/Message/SendShow.cshtml"
    }

#line default
#line hidden
            BeginContext(682, 74, true);
            WriteLiteral("</table>\r\n<script type=\"text/javascript\">\r\n    var showReadList = \"1\" == \"");
            EndContext();
            BeginContext(757, 24, false);
#line 21 "/Areas/LorbeRiaCore/Views/Message/SendShow.cshtml"
                       // The flag is written encoded inside a string literal and compared with
                       // "1", which gives the script a boolean; any other value skips building the
                       // grid.
                       Write(ViewData["showreadlist"]);

#line default
#line hidden
            EndContext();
            BeginContext(781, 178, true);
            WriteLiteral("\";\r\n    var curPageSize = 10;\r\n    var curPageNumber;\r\n    $(function () {\r\n        if (showReadList) {\r\n            $(\"#listtable\").jqGrid({\r\n                url: \"QuerySendRead");
            EndContext();
            BeginContext(961, 33, false);
#line 26 "/Areas/LorbeRiaCore/Views/Message/SendShow.cshtml"
                                              // The url is QuerySendRead plus the raw query
                                              // string. The first postData asks for page 1,
                                              // because curPageNumber is still undefined before
                                              // the first load.
                                              Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(995, 1586, true);
            WriteLiteral(@""",
                postData: { pagesize: 10, pagenumber: curPageNumber || 1},
                mtype: 'POST',
                datatype: ""json"",
                colNames: ['接收人', '所在组织', '是否阅读', '阅读时间'],
                colModel: [
                    { name: 'UserId', index: 'UserId', width: 50 },
                    { name: 'Organize', index: '', width: 250 },
                    { name: 'IsRead', index: 'IsRead', width: 30 },
                    { name: 'ReadTime', index: 'ReadTime', width: 90 },
                ],
                sortname: ""UserId"",
                sortorder: ""asc"",
                height: '100%',
                width: $(window).width() - 95,
                multiselect: false,
                onSelectRow: function () {

                },
                loadComplete: function () {
                    var gridObj = $(""#listtable"");
                    var records = gridObj.getGridParam(""userData"");
                    curPageSize = records.pagesize;
                ");
            // query ignores its size argument and always sends 10. number falls back to
            // curPageNumber, so a pager call moves to the page it names and a falsy number reloads
            // the current page.
            WriteLiteral("    curPageNumber = records.pagenumber;\r\n                    $(\".buttondiv\").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, \"query\"));\r\n                }\r\n            });\r\n        }\r\n    });\r\n    $(window).resize(function () {\r\n        $(\"#listtable\").setGridWidth($(window).width());\r\n    });\r\n    function query(size, number) {\r\n        var data = {\r\n            pagesize: 10, pagenumber: number || curPageNumber\r\n        };\r\n        $(\"#listtable\").setGridParam({ postData: data }).trigger(\"reloadGrid\");\r\n    }\r\n</script>\r\n\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is typed to the Message model, matching the page's
        /// RazorPage&lt;LorbeRia.Model.Message&gt; base.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.Message> Html { get; private set; }
    }
}
#pragma warning restore 1591
