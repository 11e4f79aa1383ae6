/*
 * Writes one HTML page that runs a configured list program: a form holding an anti-forgery token,
 * an optional fixed toolbar, an optional query area with buttons, an empty table that jqGrid
 * fills, and a script block that drives the grid. ExecuteAsync writes every piece in page order,
 * so moving a write moves it in the output. The ProgramRun model decides which blocks appear and
 * supplies raw HTML and script fragments. ViewData supplies paging, the query string, edit-window
 * settings and popup-selection settings. JsStringContent prepares the ViewData values that sit
 * inside script string literals.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Razor.TagHelpers;
    using System.Text.Encodings.Web;
    #nullable restore
#line 5 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// Links this class to the view path shown, with a SHA1 checksum of that view's content, so a
    /// changed view can be told apart from this one.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"2ef4cb75ff25c032aee4b44c75b6061121ea9568", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Run.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Run : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.ProgramRun>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(34, 26, true);
            WriteLiteral("<form method=\"post\">\r\n    ");
            EndContext();
            BeginContext(61, 23, false);
            // Emits the hidden __RequestVerificationToken input; del() reads this input by name
            // and posts its value, so deletion loses its token if the call is removed.
            Write(Html.AntiForgeryToken());
            EndContext();
            BeginContext(84, 20, true);
            WriteLiteral("\r\n    <!--工具栏按钮-->\r\n");
            EndContext();
#line 7 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
     // The toolbar is written only when Button_Toolbar holds non-whitespace text; null, "" and "
     // " all skip the whole block.
     if (!string.IsNullOrWhiteSpace(Model.Button_Toolbar))
    {

#line default
#line hidden
            BeginContext(171, 186, true);
            // The toolbar is fixed to the top of the window above other content (z-index 999), so
            // it stays visible while the grid scrolls.
            WriteLiteral("        <div class=\"toolbar\" style=\"margin-top:0; border-top:none 0; position:fixed; top:0; left:0; right:0; margin-left:auto; z-index:999; width:100%; margin-right:auto;\">\r\n            ");
            EndContext();
            BeginContext(358, 30, false);
#line 10 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
       // Html.Raw writes the toolbar markup unencoded, so Button_Toolbar must already be HTML.
       Write(Html.Raw(Model.Button_Toolbar));

#line default
#line hidden
            EndContext();
            BeginContext(388, 61, true);
            // The 35px spacer reserves the height the fixed toolbar covers, so the content below
            // starts beneath it instead of under it.
            WriteLiteral("\r\n        </div>\r\n        <div style=\"height: 35px;\"></div>\r\n");
            EndContext();
#line 13 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
    }

#line default
#line hidden
            BeginContext(456, 33, true);
            WriteLiteral("    <!--工具栏按钮-->\r\n    <!--查询-->\r\n");
            EndContext();
#line 17 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
     // The query area appears only when QueryHtml is non-blank; Button_Normal is written only
     // inside this block, so a blank QueryHtml also drops the normal buttons.
     if (!string.IsNullOrWhiteSpace(Model.QueryHtml))
    {

#line default
#line hidden
            BeginContext(551, 207, true);
            WriteLiteral("        <div style=\"height: 10px;\"></div>\r\n        <div>\r\n            <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" width=\"100%\">\r\n                <tr>\r\n                    <td>\r\n                        ");
            EndContext();
            BeginContext(759, 25, false);
#line 22 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                   Write(Html.Raw(Model.QueryHtml));

#line default
#line hidden
            EndContext();
            BeginContext(784, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 23 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                         // ButtonLocation 1 puts the buttons in the same cell, right after the
                         // query fields.
                         if (1 == Model.ButtonLocation)
                        {

#line default
#line hidden
            BeginContext(899, 29, false);
#line 25 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                       Write(Html.Raw(Model.Button_Normal));

#line default
#line hidden
            EndContext();
#line 25 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                                                        
                        }

#line default
#line hidden
            BeginContext(957, 50, true);
            WriteLiteral("                    </td>\r\n                </tr>\r\n");
            EndContext();
#line 28 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                 // ButtonLocation 0 gives the buttons their own centred row below the fields. Any
                 // other value, such as 2, writes Button_Normal nowhere in this block.
                 if (Model.ButtonLocation == 0)
                {

#line default
#line hidden
            BeginContext(1075, 99, true);
            WriteLiteral("                    <tr>\r\n                        <td style=\"text-align: center; padding: 10px 0;\">");
            EndContext();
            BeginContext(1175, 29, false);
#line 31 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                                                   Write(Html.Raw(Model.Button_Normal));

#line default
#line hidden
            EndContext();
            BeginContext(1204, 34, true);
            WriteLiteral("</td>\r\n                    </tr>\r\n");
            EndContext();
#line 33 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                }

#line default
#line hidden
            BeginContext(1257, 22, true);
            WriteLiteral("            </table>\r\n");
            EndContext();
#line 34 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
             // Only the inline layout (ButtonLocation 1) adds a 10px gap under the table, since
             // the separate button row already has padding.
             if (1 == Model.ButtonLocation)
            {

#line default
#line hidden
            BeginContext(1339, 51, true);
            WriteLiteral("                <div style=\"height: 10px;\"></div>\r\n");
            EndContext();
#line 36 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
            }

#line default
#line hidden
            BeginContext(1405, 16, true);
            WriteLiteral("        </div>\r\n");
            EndContext();
#line 37 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
    }

#line default
#line hidden
            BeginContext(1428, 66, true);
            // listtable starts empty; the jqGrid call in the script builds its headers and rows
            // from the Run_Query response.
            WriteLiteral("    <!--查询-->\r\n    <!--列表-->\r\n    <table id=\"listtable\"></table>\r\n");
            EndContext();
#line 41 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
     // buttondiv exists only when IsPager is 1; loadComplete fills it with pager markup, and with
     // no such div its jQuery selector matches nothing.
     if (1 == Model.IsPager)
    {

#line default
#line hidden
            BeginContext(1531, 39, true);
            WriteLiteral("        <div class=\"buttondiv\"></div>\r\n");
            EndContext();
#line 43 "K:\LorbeRia\代码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
    }

#line default
#line hidden
            BeginContext(1577, 80, true);
            WriteLiteral("    <!--列表-->\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var curPageSize = \"");
            EndContext();
            BeginContext(1658, 20, false);
            // Write HTML-encodes the value; a missing ViewData entry writes nothing, leaving
            // curPageSize as "", and the pagenumber post value then falls back to 1 through
            // curPageNumber || 1.
            Write(ViewData["pagesize"]);
            EndContext();
            BeginContext(1678, 29, true);
            WriteLiteral("\";\r\n    var curPageNumber = \"");
            EndContext();
            BeginContext(1708, 22, false);
            Write(ViewData["pagenumber"]);
            EndContext();
            BeginContext(1730, 30, true);
            WriteLiteral("\";\r\n    var isPager = \"1\" == \"");
            EndContext();
            BeginContext(1761, 13, false);
            // Becomes a script boolean by comparing the text of IsPager with "1": IsPager 1 gives
            // "1" == "1", true; 0 gives false.
            Write(Model.IsPager);
            EndContext();
            BeginContext(1774, 183, true);
            WriteLiteral("\";//是否分页\r\n    var gridHeight = \"100%\";//grid高度\r\n    var girdInitLoad = true;//是否初次加载，用于判断二次加载不设置表头\r\n    $(function () {\r\n        $(\"#listtable\").jqGrid({\r\n            url: \"Run_Query?");
            EndContext();
            BeginContext(1958, 27, false);
            // The query string is escaped for a script string by JsStringContent, then passed
            // through Html.Raw so the escaped text is not HTML-encoded a second time.
            Write(Html.Raw(JsStringContent(ViewData["query"])));
            EndContext();
            BeginContext(1985, 162, true);
            WriteLiteral("\",\r\n            mtype: 'POST',\r\n            postData:{pagesize:curPageSize, pagenumber:curPageNumber || 1},\r\n            datatype: \"json\",\r\n            colNames: ");
            EndContext();
            BeginContext(2148, 28, false);
            // GridColNames is inserted as raw script and must be a script array literal of header
            // titles, in the same order as GridColModels.
            Write(Html.Raw(Model.GridColNames));
            EndContext();
            BeginContext(2176, 25, true);
            WriteLiteral(",\r\n            colModel: ");
            EndContext();
            BeginContext(2202, 29, false);
            // GridColModels is inserted as raw script and must be an array of jqGrid column
            // objects.
            Write(Html.Raw(Model.GridColModels));
            EndContext();
            BeginContext(2231, 67, true);
            WriteLiteral(",\r\n            height: gridHeight,\r\n            multiselect: \"0\"!=\"");
            EndContext();
            BeginContext(2299, 18, false);
            // SelectColumn picks the selection mode: "0" gives no checkbox column; "1" gives
            // checkboxes where beforeSelectRow clears earlier picks, so one row at a time; any
            // other value, such as "2", gives multiselect with multiboxonly false and no
            // beforeSelectRow, so several rows.
            Write(Model.SelectColumn);
            EndContext();
            BeginContext(2317, 46, true);
            WriteLiteral("\", //是否添加选择列\r\n            multiboxonly: \"1\"==\"");
            EndContext();
            BeginContext(2364, 18, false);
            Write(Model.SelectColumn);
            EndContext();
            BeginContext(2382, 103, true);
            WriteLiteral("\", //只能选择一行，单选\r\n            gridComplete: hideSelectAll,//隐藏全选按钮\r\n            beforeSelectRow: \"1\" == \"");
            EndContext();
            BeginContext(2486, 18, false);
            Write(Model.SelectColumn);
            EndContext();
            BeginContext(2504, 61, true);
            WriteLiteral("\" ? beforeSelectRow : null,\r\n            rownumbers: \"1\" == \"");
            EndContext();
            BeginContext(2566, 15, false);
            // RowNumber "1" adds jqGrid's row-number column; any other value hides it.
            Write(Model.RowNumber);
            EndContext();
            BeginContext(2581, 71, true);
            WriteLiteral("\",//序号列\r\n            width: $(window).width(),\r\n            sortname: \"");
            EndContext();
            BeginContext(2653, 17, false);
            // DefaultSort names the first sort column; the order is always DESC until the user
            // clicks a header.
            Write(Model.DefaultSort);
            EndContext();
            BeginContext(2670, 536, true);
            // loadComplete reads pagesize, pagenumber and total from the response's userData, so
            // the server must return them there; they update the current page values and, when
            // paging is on, redraw the pager, whose links call query().
            WriteLiteral("\",\r\n            sortorder: \"DESC\",\r\n            loadComplete: function () {\r\n                var gridObj = $(\"#listtable\");\r\n                var records = gridObj.getGridParam(\"userData\");\r\n                curPageSize = records.pagesize;\r\n                curPageNumber = records.pagenumber;\r\n                if (isPager) {\r\n                    $(\".buttondiv\").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, \"query\"));\r\n                }\r\n                //如果是弹出选择，初始化已选择项\r\n                var values = \"");
            EndContext();
            BeginContext(3207, 18, false);
            // values is a comma-separated list of row ids that are selected again after each load;
            // for example "3,7" selects rows 3 and 7, and an empty string selects nothing.
            Write(ViewData["values"]);
            EndContext();
            BeginContext(3225, 549, true);
            // This gridComplete key comes later in the same object literal than gridComplete:
            // hideSelectAll, so it is the one jqGrid keeps, which is why it calls hideSelectAll
            // itself.
            WriteLiteral("\";\r\n                if(values.length>0)\r\n                {\r\n                    var valueArray = values.split(',');\r\n                    for(i=0;i<valueArray.length;i++)\r\n                    {\r\n                        $(\"#listtable\").jqGrid('setSelection',valueArray[i]);\r\n                    }\r\n                }\r\n            },\r\n            onSortCol: function () {\r\n                girdInitLoad = false;\r\n            },\r\n            gridComplete: function () {\r\n                hideSelectAll();\r\n                //如果有合并表头\r\n                if (girdInitLoad) {\r\n                    ");
            EndContext();
            BeginContext(3775, 34, false);
            // GroupHeaders is raw script that merges header cells; it runs only while girdInitLoad
            // is true, and sorting or query() set it false so reloads do not merge the headers
            // again.
            Write(Html.Raw(ViewData["GroupHeaders"]));

            EndContext();
            BeginContext(3809, 253, true);
            WriteLiteral("\r\n                }\r\n            }\r\n        });\r\n    });\r\n    $(window).resize(function () {\r\n        $(\"#listtable\").setGridWidth($(window).width());\r\n    });\r\n    //查询\r\n    function query(size, number) {\r\n        girdInitLoad = false;\r\n        data = ");
            EndContext();
            BeginContext(4063, 25, false);
            // QueryData must be a script expression, usually an object literal read from the query
            // fields; query() sends it as the grid's postData and reloads.
            Write(Html.Raw(Model.QueryData));

            EndContext();
            BeginContext(4088, 285, true);
            WriteLiteral(";\r\n        $(\"#listtable\").setGridParam({postData: data}).trigger(\"reloadGrid\");\r\n    }\r\n    //只能选择一行\r\n    function beforeSelectRow() {\r\n        $(\"#listtable\").jqGrid('resetSelection');\r\n        return (true);\r\n    }\r\n    //隐藏全选按钮\r\n    function hideSelectAll() {\r\n        if (\"1\" != \"");
            EndContext();
            BeginContext(4374, 18, false);
            // hideSelectAll hides the header select-all checkbox (cb_listtable) only in
            // single-select mode, SelectColumn "1"; in other modes it returns early.
            Write(Model.SelectColumn);
            EndContext();
            BeginContext(4392, 393, true);
            WriteLiteral("\") {\r\n            return;\r\n        }\r\n        $(\"#cb_listtable\").hide();\r\n        return (true);\r\n    }\r\n    //得到选择行的ID\r\n    function getSelectIds() {\r\n        var rowIds = $(\"#listtable\").jqGrid('getGridParam', 'selarrrow');\r\n        return rowIds;\r\n    }\r\n    //新增数据\r\n    function add()\r\n    {\r\n        edit();\r\n    }\r\n    //新增编辑数据\r\n    function edit(id, display) {\r\n        var edit_url = \"");
            EndContext();
            BeginContext(4786, 20, false);
            // edit_url is escaped like the query string because it sits inside a script string and
            // may contain quotes or its own query part.
            Write(Html.Raw(JsStringContent(ViewData["edit_url"])));
            EndContext();
            BeginContext(4806, 30, true);
            WriteLiteral("\";\r\n        var edit_model = \"");
            EndContext();
            BeginContext(4837, 22, false);
            // edit_model chooses how edit() opens the form: "0" for the current window, any other
            // value for a popup.
            Write(ViewData["edit_model"]);
            EndContext();
            BeginContext(4859, 30, true);
            WriteLiteral("\";\r\n        var edit_width = \"");
            EndContext();
            BeginContext(4890, 22, false);
            // An empty or "0" width or height is replaced in the script by 800 and 500.
            Write(ViewData["edit_width"]);
            EndContext();
            BeginContext(4912, 31, true);
            WriteLiteral("\";\r\n        var edit_height = \"");
            EndContext();
            BeginContext(4944, 23, false);
            Write(ViewData["edit_height"]);
            EndContext();
            BeginContext(4967, 30, true);
            WriteLiteral("\";\r\n        var edit_title = \"");
            EndContext();
            BeginContext(4998, 22, false);
            Write(ViewData["edit_title"]);
            EndContext();
            BeginContext(5020, 25, true);
            WriteLiteral("\";\r\n        var tabId = \"");
            EndContext();
            BeginContext(5046, 17, false);
            Write(ViewData["tabid"]);
            EndContext();
            BeginContext(5063, 46, true);
            WriteLiteral("\";\r\n        var backUrl = encodeURIComponent(\"");
            EndContext();
            BeginContext(5110, 29, false);
            // The back URL gets the current page size and number appended, then is URI-encoded as
            // a whole, so returning from the edit page can restore the same page.
            Write(Html.Raw(JsStringContent(ViewData["backUrl"])));
            EndContext();
            BeginContext(5139, 193, true);
            // edit() joins its parameters with & when edit_url already holds '?' after its first
            // character, else with '?'. For example "Edit?t=1" with id 5 becomes
            // "Edit?t=1&display=0&instanceid=5&" plus the query; add() passes no id, so instanceid
            // is empty.
            WriteLiteral("&pagesize=\" + curPageSize + \"&pagenumber=\" + curPageNumber);\r\n        if (edit_url.indexOf('?') > 0) {\r\n            edit_url += \"&display=\" + (display || \"0\") + \"&instanceid=\" + (id || \"\") + \"&");
            EndContext();
            BeginContext(5333, 27, false);
            Write(Html.Raw(JsStringContent(ViewData["query"])));
            EndContext();
            BeginContext(5360, 110, true);
            WriteLiteral("\";\r\n        } else {\r\n            edit_url += \"?display=\" + (display || \"0\") + \"&instanceid=\" + (id || \"\") + \"&");
            EndContext();
            BeginContext(5471, 27, false);
            Write(Html.Raw(JsStringContent(ViewData["query"])));
            EndContext();
            BeginContext(5498, 556, true);
            // Popup mode "2" is passed as 3 and other values go through unchanged; top.openApp is
            // looked up on the top window, so the page must run inside a host frame that defines
            // it, and isrefresparent=1 is added to the popup URL.
            WriteLiteral("\";\r\n        }\r\n        if (\"0\" == edit_model) {//当前窗口\r\n            window.location = edit_url + \"&returnurl=\" + backUrl;\r\n        } else {//弹出层\r\n            if (!edit_width || \"0\" == edit_width) {\r\n                edit_width = 800;\r\n            }\r\n            if (!edit_height || \"0\" == edit_height) {\r\n                edit_height = 500;\r\n            }\r\n            openModel = edit_model;\r\n            if (edit_model == \"2\") {\r\n                openModel = 3;\r\n            }\r\n            top.openApp(edit_url + \"&isrefresparent=1\", openModel, edit_title, \"");
            EndContext();
            BeginContext(6055, 17, false);
            // The tab id is written twice into the openApp call, at the two positions shown.
            Write(ViewData["tabid"]);
            EndContext();
            BeginContext(6072, 35, true);
            WriteLiteral("\", edit_width, edit_height, true, \"");
            EndContext();
            BeginContext(6108, 17, false);
            Write(ViewData["tabid"]);
            EndContext();
            BeginContext(6125, 414, true);
            // del() stops if the user cancels the confirm, and removes the clicked element's
            // onclick attribute before posting, so the same link cannot start a second request.
            WriteLiteral("\", window);\r\n            //new RoadUI.Window().open({url:edit_url, showico:false, width:edit_width, height:edit_height, openerid:tabId});\r\n        }\r\n        return true;\r\n    }\r\n    //删除数据\r\n    function del(id, a) {\r\n        if (!confirm('您真的要删除吗?')) {\r\n            return false;\r\n        }\r\n        if (a) {\r\n            $(a).removeAttr(\"onclick\", \"\");\r\n        }\r\n        $.ajax({\r\n            url: \"Run_Delete?");
            EndContext();
            BeginContext(6540, 27, false);
            // The delete request posts delid (empty when no id is given) together with the
            // anti-forgery token; a response with success 1 reloads the grid, and any other value
            // only shows the message.
            Write(Html.Raw(JsStringContent(ViewData["query"])));
            EndContext();
            BeginContext(6567, 618, true);
            WriteLiteral("\",\r\n            data: { \"delid\": id || \"\", \"__RequestVerificationToken\": $(\"input[name='__RequestVerificationToken']\").val() },\r\n            cache: false, type: \"POST\", dataType: \"json\",\r\n            success: function (json) {\r\n                var msg = json.msg;\r\n                var success = json.success;\r\n                alert(msg + \"!\");\r\n                if (1 == success) {\r\n                    query(curPageSize, curPageNumber);\r\n                }\r\n                //$(but).prop(\"disabled\", false);\r\n            }\r\n        });\r\n    }\r\n    //导出EXCEL\r\n    function exportExcel() {\r\n        var url = \"Run_Export?");
            EndContext();
            BeginContext(7186, 27, false);
            // exportExcel navigates the window to Run_Export with the same query string, so the
            // export follows the page's query parameters.
            Write(Html.Raw(JsStringContent(ViewData["query"])));
            EndContext();
            BeginContext(7213, 171, true);
            WriteLiteral("\";\r\n        window.location = url;\r\n    }\r\n    //确定选择(程序为弹出选择时)\r\n    function confirmSelect()\r\n    {\r\n        var value = [];\r\n        var title = [];\r\n        var eid = \"");
            EndContext();
            BeginContext(7385, 15, false);
            // eid names the opener's field that receives the chosen ids; the field named eid +
            // "_text" receives the matching titles.
            Write(ViewData["eid"]);
            EndContext();
            BeginContext(7400, 26, true);
            WriteLiteral("\";\r\n        var values = \"");
            EndContext();
            BeginContext(7427, 18, false);
            Write(ViewData["values"]);
            EndContext();
            BeginContext(7445, 27, true);
            WriteLiteral("\";\r\n        var pkfield = \"");
            EndContext();
            BeginContext(7473, 19, false);
            Write(ViewData["pkfield"]);
            EndContext();
            BeginContext(7492, 30, true);
            WriteLiteral("\";\r\n        var titlefield = \"");
            EndContext();
            BeginContext(7523, 22, false);
            // titlefield names the grid column whose cell text is collected for each selected row,
            // so it must match a column name in GridColModels.
            Write(ViewData["titlefield"]);
            EndContext();
            BeginContext(7545, 878, true);
            // confirmSelect writes comma-joined ids and titles into the opener fields, fires
            // change on the text field only when it has an onchange attribute, ignores errors from
            // that handler, and then closes the popup.
            WriteLiteral("\";\r\n        var win = new RoadUI.Window();\r\n        var ele = win.getOpenerElement(eid);\r\n        var ele1 = win.getOpenerElement(eid + \"_text\");\r\n        var idsArray = getSelectIds();\r\n        for(i=0;i<idsArray.length;i++)\r\n        {\r\n            var rowData = $(\"#listtable\").jqGrid('getRowData',idsArray[i]);\r\n            value.push(idsArray[i]);\r\n            title.push(rowData[titlefield])\r\n        }\r\n        if(ele && ele.size()>0)\r\n        {\r\n            ele.val(value.join(','));\r\n        }\r\n        if(ele1 && ele1.size()>0)\r\n        {\r\n            ele1.val(title.join(','));\r\n            if (ele1.attr(\"onchange\"))\r\n            {\r\n                try\r\n                {\r\n                    ele1.change();\r\n                } catch (e)\r\n                {\r\n                }\r\n            }\r\n        }\r\n        new RoadUI.Window().close();\r\n    }\r\n\r\n    //自定义的脚本\r\n    ");
            EndContext();
            BeginContext(8424, 28, false);
            // ClientScript is appended raw at the end of the script block, after every function
            // above, so custom code can call query(), edit(), del() and the rest.
            Write(Html.Raw(Model.ClientScript));
            EndContext();
            BeginContext(8452, 11, true);
            WriteLiteral("\r\n</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Turns any value into text safe to place inside a script string literal: null becomes an
        /// empty string, otherwise ToString() is escaped by the default JavaScriptEncoder, so
        /// quotes, backslashes and HTML-sensitive characters become escape sequences. Callers wrap
        /// the result in Html.Raw to keep it from being HTML-encoded again.
        /// </summary>
        private static string JsStringContent(object value)
        {
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
        /// <summary>
        /// These properties are filled by property injection when the page is activated, before
        /// ExecuteAsync runs; their setters are private for that reason.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        /// <summary>
        /// The helper typed to ProgramRun that supplies Html.Raw and Html.AntiForgeryToken in
        /// ExecuteAsync.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<LorbeRia.Model.ProgramRun> Html { get; private set; }
    }
}
#pragma warning restore 1591
