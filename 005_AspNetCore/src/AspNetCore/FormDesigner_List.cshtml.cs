/*
 * Renders the form list page: a name filter, buttons to query, create, delete, export and import,
 * an empty jqGrid table, and an inline script that fills the grid by posting to QueryList. Values
 * from ViewData (appId, iframeId, openerId, query) are written into script variables and URLs
 * between fixed text chunks, so the script is only valid if the chunks stay in this order. After
 * each grid load, loadComplete stores the page size and number in currentSize and currnetNumber.
 * query, delform and the pager reuse those to reload the same page. delform reads the anti-forgery
 * token written at the top of the form, so that write must stay inside the form and before the
 * script.
 */
namespace AspNetCore
{
    #line hidden
    using System.Collections.Generic;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using Microsoft.AspNetCore.Mvc.ViewComponents;
#line 1 "/Areas/LorbeRiaCore/Views/_ViewImports.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"add459fc856ba6970e188b5efc6671a1564ae8c4", @"/Areas/LorbeRiaCore/Views/FormDesigner/List.cshtml")]
    public class Areas_LorbeRiaCore_Views_FormDesigner_List : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page strictly in sequence. Each BeginContext/EndContext pair brackets one
        /// chunk with its start offset, its length and whether it is literal text. Literal chunks
        /// only form whole HTML and JavaScript statements together with their neighbouring writes.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 26, true);
            WriteLiteral("<form method=\"post\">\r\n    ");
            EndContext();
            BeginContext(27, 23, false);
#line 3 "/Areas/LorbeRiaCore/Views/FormDesigner/List.cshtml"
// Emits the hidden __RequestVerificationToken input; delform finds it by that name and sends its
// value with the Delete post.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(50, 915, true);
            WriteLiteral(@"
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""99%"" align=""center"">
        <tr>
            <td align=""left"" height=""35"">
                名称：<input type=""text"" class=""mytext"" style=""width:220px;"" id=""form_name"" value="""" name=""form_name"" />
                <input type=""button"" class=""mybutton"" onclick=""query(null, 1);"" value="" 查 询 "" />
                <input type=""button"" class=""mybutton"" onclick=""newform();"" value=""新建表单"" />
                <input type=""button"" class=""mybutton"" onclick=""delform(this);"" value=""删除所选"" />
                <input type=""button"" class=""mybutton"" onclick=""exportForm();"" value=""导出表单"" />
                <input type=""button"" class=""mybutton"" onclick=""importForm();"" value=""导入表单"" />
            </td>
        </tr>
    </table>
    <table id=""listtable""></table>
    <div class=""buttondiv""></div>
</form>
<script type=""text/javascript"">
    var app");
            WriteLiteral("id = \'");
            EndContext();
            BeginContext(966, 17, false);
#line 22 "/Areas/LorbeRiaCore/Views/FormDesigner/List.cshtml"
  // appId lands between single quotes as the appid script variable, which the grid's postData and
  // query send back on every request.
  Write(ViewData["appId"]);

#line default
#line hidden
            EndContext();
            BeginContext(983, 24, true);
            WriteLiteral("\';\r\n    var iframeid = \'");
            EndContext();
            BeginContext(1008, 20, false);
#line 23 "/Areas/LorbeRiaCore/Views/FormDesigner/List.cshtml"
  Write(ViewData["iframeId"]);

#line default
#line hidden
            EndContext();
            BeginContext(1028, 22, true);
            WriteLiteral("\';\r\n    var typeid = \'");
            EndContext();
            BeginContext(1051, 20, false);
#line 24 "/Areas/LorbeRiaCore/Views/FormDesigner/List.cshtml"
  // openerId, not a value named typeid, becomes the script's typeid variable posted with each grid
  // and filter request.
  Write(ViewData["openerId"]);

#line default
#line hidden
            EndContext();
            BeginContext(1071, 129, true);
            WriteLiteral("\';\r\n    var currentSize, currnetNumber;\r\n    $(function ()\r\n    {\r\n        $(\"#listtable\").jqGrid({\r\n            url: \"QueryList?");
            EndContext();
            BeginContext(1202, 27, false);
#line 28 "/Areas/LorbeRiaCore/Views/FormDesigner/List.cshtml"
             Write(Html.Raw(EncodeJsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(1230, 1793, true);
            // CreateTime and LastModifyTime sort by the CreateDate and EditDate indexes.
            // multiselect enables the row selection that delform and exportForm read through
            // selarrrow. loadComplete expects the response's userData to carry total, pagesize and
            // pagenumber, and passes "query" as the name of the pager's callback.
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
            loadComplete: function ()
            {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                currentSize = records.pag");
            // In query, size || currentSize falls back whenever the argument is null or 0, so the
            // search button's query(null, 1) keeps the current page size and jumps to page 1. The
            // form_name filter text replaces the grid's postData together with appid and typeid
            // before reloadGrid fires.
            WriteLiteral("esize;\r\n                currnetNumber = records.pagenumber;\r\n                $(\".buttondiv\").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, \"query\"));\r\n            }\r\n        });\r\n\r\n    });\r\n    $(window).resize(function ()\r\n    {\r\n        $(\"#listtable\").setGridWidth($(window).width());\r\n    });\r\n    function query(size, number)\r\n    {\r\n        var data = {\r\n            form_name: $(\"#form_name\").val(), appid: appid, typeid: typeid,\r\n            pagesize: size || currentSize, pagenumber: number || currnetNumber\r\n        };\r\n        $(\"#listtable\").setGridParam({ postData: data }).trigger(\"reloadGrid\");\r\n    }\r\n    function openform(id, formname)\r\n    {\r\n        top.openApp(\"/LorbeRiaCore/FormDesigner/Index1?formid=\" + id + \"&");
            EndContext();
            BeginContext(3025, 27, false);
#line 62 "/Areas/LorbeRiaCore/Views/FormDesigner/List.cshtml"
                                          // The encoded query follows formid in the editor URL
                                          // opened through top.openApp, and the row's form name
                                          // goes into the window title.
                                          Write(Html.Raw(EncodeJsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(3053, 141, true);
            WriteLiteral("\", 0, \"编辑\" + formname + \"表单\", id);\r\n    }\r\n    function newform()\r\n    {\r\n        top.openApp(\"/LorbeRiaCore/FormDesigner/Index1?isnewform=1&");
            EndContext();
            BeginContext(3196, 27, false);
#line 66 "/Areas/LorbeRiaCore/Views/FormDesigner/List.cshtml"
                             Write(Html.Raw(EncodeJsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(3224, 390, true);
            // delform stops with an alert when no rows are selected, and again if the confirm
            // dialog is cancelled. Only then does it post; async: false blocks the page until
            // Delete answers.
            WriteLiteral("\", 0, \"新建表单\", RoadUI.Core.newid(false));\r\n    }\r\n    function delform()\r\n    {\r\n        rowIds = $(\"#listtable\").jqGrid(\'getGridParam\', \'selarrrow\');\r\n        if (rowIds.length == 0) {\r\n            alert(\"您没有选择要删除的表单!\");\r\n            return false;\r\n        }\r\n        if (!confirm(\"您真的要删除该表单吗?\"))\r\n        {\r\n            return false;\r\n        }\r\n        $.ajax({\r\n            url: \"Delete?");
            EndContext();
            BeginContext(3616, 27, false);
#line 78 "/Areas/LorbeRiaCore/Views/FormDesigner/List.cshtml"
             Write(Html.Raw(EncodeJsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(3644, 664, true);
            // The selected row ids are joined with commas into one formid field, so rows a and b
            // give "a,b". On success the response text is shown and the grid reloads at
            // currentSize and currnetNumber. exportForm navigates the whole window to Export with
            // the same comma list in the query string.
            WriteLiteral(@""",
            type: ""post"",
            data: { ""formid"": rowIds.join(','), ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val()},
            async: false,
            cache: false,
            success: function (txt)
            {
                alert(txt);
                query(currentSize, currnetNumber);
            }
        });
    }
    function exportForm(flowID)
    {
        rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要导出的表单!"");
            return false;
        }
        var url = ""Export?formid="" + rowIds.join(',') + ""&");
            EndContext();
            BeginContext(4309, 27, false);
#line 104 "/Areas/LorbeRiaCore/Views/FormDesigner/List.cshtml"
                                Write(Html.Raw(EncodeJsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(4336, 103, true);
            // importForm opens a 400 by 200 RoadUI window on Import, naming the iframeid value as
            // its opener.
            WriteLiteral("\";\r\n        window.location = url;\r\n    }\r\n    function importForm()\r\n    {\r\n        var url = \"Import?");
            EndContext();
            BeginContext(4440, 27, false);
#line 108 "/Areas/LorbeRiaCore/Views/FormDesigner/List.cshtml"
                    Write(Html.Raw(EncodeJsString(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(4467, 160, true);
            WriteLiteral("\";\r\n        new RoadUI.Window().open({ title: \"导入表单\", width: 400, height: 200, url: url, opener: window, openerid: iframeid, resize: false });\r\n    }\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Turns any ViewData value into text that can sit inside a JavaScript string literal. A
        /// null entry becomes an empty string, and the ?? covers a conversion that returns null, so
        /// Encode always receives a string.
        /// </summary>
        private static string EncodeJsString(object value)
        {
            return JavaScriptEncoder.Default.Encode(System.Convert.ToString(value) ?? string.Empty);
        }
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
