/*
 * Renders a search form and a jqGrid of the forms returned by QueryDeleteList, with buttons to
 * restore one form or delete the checked forms for good. The grid posts appid and typeid, and
 * typeid is taken from ViewData["openerId"]. After each load it reads the paging figures from
 * userData, keeps the page size and number, and draws a pager that calls query. Reply and Delete
 * both re-run query with the kept size and number, so the grid stays on the page the user was
 * viewing. The ViewData "query" string is added after the "?" of all three server URLs.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using TModel = object;
    using System;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
#line 16 "E:\新建文件夹 (8)\rdm3.260\rdm3.260\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\FormDesigner\ListDelete.cshtml"
using Microsoft.Extensions.Localization;

#line default
#line hidden
#line 1 "E:\新建文件夹 (8)\rdm3.260\rdm3.260\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\FormDesigner\ListDelete.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#line 2 "E:\新建文件夹 (8)\rdm3.260\rdm3.260\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\FormDesigner\ListDelete.cshtml"
using LorbeRia.Business;

#line default
#line hidden
#line 3 "E:\新建文件夹 (8)\rdm3.260\rdm3.260\LorbeRia.Mvc.Views\Areas\LorbeRiaCore\Views\FormDesigner\ListDelete.cshtml"
using LorbeRia.Mvc.ViewTagHelpers;

#line default
#line hidden
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Razor.Internal;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"39491aefb6b953422f2fdefef099bef6e01d39b6", @"/Areas/LorbeRiaCore/Views/FormDesigner/ListDelete.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesigner_ListDelete : Microsoft.AspNetCore.Mvc.Razor.RazorPage<TModel>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<form method=\"post\">\r\n    <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"99%\" align=\"center\">\r\n        <tr>\r\n            <td align=\"left\" height=\"35\">\r\n                名称：<input type=\"text\" class=\"mytext\" style=\"width:220px;\" id=\"form_name\"");
            // A value attribute with zero parts is written as value="", so the name filter always
            // starts empty.
            BeginWriteAttribute("value", " value=\"", 250, "\"", 258, 0);
            EndWriteAttribute();
            WriteLiteral(" name=\"form_name\" />\r\n                <input type=\"button\" class=\"mybutton\" onclick=\"query(null, 1);\" value=\" 查 询 \" />\r\n                <input type=\"button\" class=\"mybutton\" onclick=\"delform(this);\" value=\"彻底删除\" />\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <table id=\"listtable\"></table>\r\n    <div class=\"buttondiv\"></div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var appid = \'");
            Write(ViewData["appId"]);
            WriteLiteral("\';\r\n    var iframeid = \'");
            Write(ViewData["iframeId"]);
            WriteLiteral("\';\r\n    var typeid = \'");
            // typeid is filled from openerId rather than from a key of its own; the server
            // receives it under the name typeid.
            Write(ViewData["openerId"]);
            WriteLiteral(@"';
    var currentSize, currnetNumber;
    $(function () {
        $(""#listtable"").jqGrid({
            url: ""QueryDeleteList?");
            // The query string is JavaScript-encoded and then written raw, so it is not
            // HTML-encoded a second time. Convert.ToString turns a missing entry into an empty
            // string, which gives the URL "QueryDeleteList?".
            Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));
            // The index values are the sort keys sent to the server, so the time columns sort by
            // CreateDate and EditDate and not by their display names. loadComplete expects
            // userData to carry pagesize, pagenumber and total.
            WriteLiteral(@""",
            postData: {
                appid: appid,
                typeid: typeid
            },
            mtype: 'post',
            datatype: ""json"",
            colNames: ['表单名称', '创建人', '创建时间', '修改时间', '操作'],
            colModel: [
                { name: 'Name', index: 'Name', width: 310 },
                { name: 'CreateUserName', index: 'CreateUserName', width: 90 },
                { name: 'CreateTime', index: 'CreateDate', width: 90 },
                { name: 'LastModifyTime', index: 'EditDate', width: 90 },
                { name: 'Edit', index: '', sortable: false, title: false, width: 70 }
            ],
            multiselect: true,
            sortname: ""CreateDate"",
            sortorder: ""ASC"",
            height: '100%',
            width: $(window).width(),
            loadComplete: function () {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                currentSize = records.pagesize;
     ");
            // getPager1 is given the name "query" as its callback, so each pager link reloads
            // through query(size, number). query replaces postData as a whole, which means a page
            // change also sends the current name filter again. The search button calls query(null,
            // 1), which sends no page size and asks for the first page.
            WriteLiteral(@"           currnetNumber = records.pagenumber;
                $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
            }
        });

    });
    $(window).resize(function () {
        $(""#listtable"").setGridWidth($(window).width());
    });
    function query(size, number) {
        var data = {
            form_name: $(""#form_name"").val(), appid: appid, typeid: typeid,
            pagesize: size, pagenumber: number
        };
        $(""#listtable"").setGridParam({ postData: data }).trigger(""reloadGrid"");
    }
    function reply(id, formname) {
        if (!confirm(""您真的还原该表单吗?"")) {
            return false;
        }
        $.ajax({
            url: ""Reply?");
            // reply confirms first and then posts a single formid. Because async is false the
            // request blocks the page. It alerts the server's text reply and reloads the page that
            // was showing.
            Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));
            WriteLiteral(@""",
            type: ""post"",
            data: { ""formid"": id },
            async: false,
            cache: false,
            success: function (txt) {
                alert(txt);
                query(currentSize, currnetNumber);
            }
        });
    }
    function delform() {
        rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要彻底删除的表单!"");
            return false;
        }
        if (!confirm(""此操作会彻底删除所选表单，确认要删除吗?"")) {
            return false;
        }
        $.ajax({
            url: ""Delete?");
            // delform reads the ids of the checked rows and stops with an alert if none are
            // checked.
            Write(Html.Raw(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["query"]))));
            // The ids are joined with commas, so two checked rows "a" and "b" post formid "a,b".
            // thoroughdelete 1 is sent with them, and the grid then reloads the same page.
            WriteLiteral(@""",
            type: ""post"",
            data: { ""formid"": rowIds.join(','), ""thoroughdelete"": 1 },
            async: false,
            cache: false,
            success: function (txt) {
                alert(txt);
                query(currentSize, currnetNumber);
            }
        });
    }
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These helpers are set through RazorInject when the page is activated.
        /// </summary>
        [RazorInject]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [RazorInject]
        public IUrlHelper Url { get; private set; }
        [RazorInject]
        public IViewComponentHelper Component { get; private set; }
        [RazorInject]
        public IJsonHelper Json { get; private set; }
        [RazorInject]
        public IHtmlHelper<TModel> Html { get; private set; }
    }
}
#pragma warning restore 1591
