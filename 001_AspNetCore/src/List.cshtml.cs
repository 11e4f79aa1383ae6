/*
 * Renders the application list: a search bar, a jqGrid table loaded by POSTs to Query, and a pager
 * row. Script functions open the add, edit and button dialogs and call Delete, Export and Import
 * for the selected rows. loadComplete stores the page size and number the server reports, and
 * every later dialog URL and the reload after a delete reuse them, so the grid must load once
 * before those actions carry real paging values. The ViewData query string is passed unchanged
 * into each server URL through JsStringValue.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.IO.Compression;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ModelBinding;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Configuration;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Options;
    using Newtonsoft.Json;
    using LorbeRia.Business;
    using LorbeRia.Model;
    using LorbeRia.Utility;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc.Razor;
    
    #line default
    #line hidden
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"d3fba8ca761acfe83dc9c4dc112967de2a479c93", @"/Areas/LorbeRiaCore/Views/Applibrary/List.cshtml")]
    public class Areas_LorbeRiaCore_Views_Applibrary_List : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral(@"<form method=""post"" id=""form1"">
    <div class=""querybar"">
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"">
            <tr>
                <td>
                    应用名称：<input type=""text"" class=""mytext"" id=""Title"" name=""Title""");
            // With zero values the attribute is written as an empty value="", so both search boxes
            // always start blank.
            BeginWriteAttribute("value", " value=\"", 256, "\"", 264, 0);
            EndWriteAttribute();
            WriteLiteral(@" style=""width:150px"" />
                    应用地址：<input type=""text"" class=""mytext"" id=""Address"" name=""address""");
            BeginWriteAttribute("value", " value=\"", 376, "\"", 384, 0);
            EndWriteAttribute();
            // The buttons call the script functions defined below by name; del receives the button
            // itself so it can disable it while the request runs.
            WriteLiteral(@" style=""width:220px"" />
                    <input type=""button"" name=""Search"" onclick=""query();"" value=""&nbsp;&nbsp;查&nbsp;询&nbsp;&nbsp;"" class=""mybutton"" />
                    <input type=""button"" onclick=""edit();"" value=""添加应用"" class=""mybutton"" />
                    <input type=""button"" onclick=""del(this);"" value=""删除所选"" class=""mybutton"" />
                    <input type=""button"" onclick=""exportApplibrary(this);"" value=""&nbsp;&nbsp导&nbsp;出&nbsp;&nbsp"" class=""mybutton"" />
                    <input type=""button"" onclick=""importApplibrary(this);"" value=""&nbsp;&nbsp导&nbsp;入&nbsp;&nbsp"" class=""mybutton"" />
                </td>
            </tr>
        </table>
    </div>
    <input type=""hidden"" name=""checkbox_app"" id=""checkbox_app""");
            BeginWriteAttribute("value", " value=\"", 1139, "\"", 1147, 0);
            EndWriteAttribute();
            WriteLiteral(@" />
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>
<script type=""text/javascript"">
    var appid = '");
            // appId builds the dialog window id, tabId becomes the openerid passed to dialogs, and
            // typeId is the category sent with every grid query.
            Write(ViewData["appId"]);
            WriteLiteral("\';\r\n    var iframeid = \'");
            Write(ViewData["tabId"]);
            WriteLiteral("\';\r\n    var typeid = \'");
            Write(ViewData["typeId"]);
            WriteLiteral(@"';
    var dialog = new RoadUI.Window();
    var curPageSize;
    var curPageNumber;
    $(function () {
        $(""#listtable"").jqGrid({
            url: ""Query?");
            // The query string follows "Query?", and the first request also posts the value of any
            // __RequestVerificationToken input, plus appid and typeid. The grid sorts by Title
            // ascending and allows multi-select, and del and exportApplibrary read the ids of the
            // checked rows.
            Write(Html.Raw(JsStringValue(ViewData["query"])));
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
            loadComplete: function () {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                curPageSize = records.pagesize;
                curPageNumber = records.pagenumber;
                $("".buttondiv"").");
            // The server's userData must contain total, pagesize and pagenumber. The string
            // "query" passed to the pager matches the query(size, number) function below, so
            // renaming one means renaming the other. After each load the grid is widened to the
            // window, as the resize handler also does.
            WriteLiteral(@"html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
                gridObj.setGridWidth($(window).width());
            }
        });
    });
    $(window).resize(function () {
        $(""#listtable"").setGridWidth($(window).width());
    });
    function query(size, number) {
        var data = {
            Title: $(""#Title"").val(), Address: $(""#Address"").val(), typeid: typeid,
            pagesize: size, pagenumber: number
        };
        $(""#listtable"").setGridParam({ postData: data }).trigger(""reloadGrid"");
    }
    function edit(id) {
        dialog.open({ id: ""window_"" + appid.replaceAll('-', ''), title: (id ? ""编辑"" : ""添加"") + ""应用程序"", width: 700, height: 390, url: 'Edit?pagesize=' + curPageSize + ""&pagenumber="" + curPageNumber + '&id=' + (id || """") + '&");
            // id is optional: edit() with no argument sends an empty id and uses the add title,
            // while edit(5) sends id=5 and uses the edit title. The add, edit and button dialogs
            // share one window id built from appid with its hyphens removed, so "a-b-c" gives
            // window_abc. Before the first grid load, curPageSize and curPageNumber are undefined
            // and the URL carries the text undefined.
            Write(Html.Raw(JsStringValue(ViewData["query"])));
            WriteLiteral(@"', opener: parent, openerid: iframeid });
    }
    function editButton(id) {
        dialog.open({ id: ""window_"" + appid.replaceAll('-', ''), title: ""编辑按钮"", width: 900, height: 380, url: 'Button?pagesize=' + curPageSize + ""&pagenumber="" + curPageNumber + '&id=' + (id || """") + '&");
            Write(Html.Raw(JsStringValue(ViewData["query"])));
            WriteLiteral(@"', opener: parent, openerid: iframeid });
    }
    function checkAll(checked) {
        $(""input[name='checkbox_app']"").prop(""checked"", checked);
    }
    function del(but) {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要删除的应用!"");
            return false;
        }
        if (!confirm('您真的要删除所选应用吗?')) {
            return false;
        }
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""Delete?"" + """);
            // Selected ids are sent comma-joined in the request body, so rows 4 and 9 give
            // ids=4,9, while paging goes in the URL. The button stays disabled until success; then
            // the response text is shown and the same page reloads through query.
            Write(Html.Raw(JsStringValue(ViewData["query"])));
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
    function exportApplibrary() {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要导出的应用!"");
            return false;
        }
        var url = ""Export?");
            Write(Html.Raw(JsStringValue(ViewData["query"])));
            // Export opens no dialog: this frame navigates to Export with the comma-joined ids,
            // and the browser handles the response directly.
            WriteLiteral("&ids=\" + rowIds.join(\",\");\r\n        window.location = url;\r\n    }\r\n    function importApplibrary() {\r\n        var url = \"Import?");
            Write(Html.Raw(JsStringValue(ViewData["query"])));
            // Import opens in a RoadUI window with this frame as its opener; the import result
            // page closes that window on success or returns to Import on error.
            WriteLiteral("\";\r\n        new RoadUI.Window().open({ title: \"导入应用程序库\", width: 400, height: 200, url: url, opener: window, resize: false });\r\n    }\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        private static string JsStringValue(object value)
        {
            // This works like the other pages' encoder: null becomes an empty string, and the text
            // is escaped for use inside a double-quoted script string.
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
