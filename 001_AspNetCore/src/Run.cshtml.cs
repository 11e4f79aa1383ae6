/*
 * Renders the run page for a configured list program from a ProgramRun model plus ViewData
 * entries. The page is a post form with an optional fixed toolbar, an optional query and button
 * area, and an empty listtable table. A script block then turns that table into a jqGrid that
 * loads rows from Run_Query, deletes through Run_Delete, exports through Run_Export, and opens or
 * returns selections to its opener. Model fields holding markup or script are written raw, and the
 * query and backUrl strings go through JsString first. The script's functions share the globals
 * curPageSize, curPageNumber and girdInitLoad, and loadComplete and query update them.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line 1 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
    #line 2 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
    #line 3 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
    #line 4 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
    #line 5 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
    #line 6 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
    #line 7 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
    #line 8 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Http;

#line default
#line hidden
    #line 9 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc;

#line default
#line hidden
    #line 10 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
    #line 11 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
    #line 12 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Model;

#line default
#line hidden
    #line 13 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
    #line 14 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
    #line 15 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Business;

#line default
#line hidden
    #line 16 "F:\git\lorberia\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
#line 1 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
using LorbeRia.Business;

#line default
#line hidden
#line 3 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
using LorbeRia.Model;

#line default
#line hidden
#line 2 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#line 4 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"

#line default
#line hidden
    /// <summary>
    /// Links this page class to the ProgramDesigner/Run.cshtml view through the path and SHA1
    /// checksum given here.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"cf2cca32558543b48d0549732520750d0946914a", @"/Areas/LorbeRiaCore/Views/ProgramDesigner/Run.cshtml")]
    public class Areas_LorbeRiaCore_Views_ProgramDesigner_Run : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<ProgramRun>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole response in document order, with WriteLiteral for fixed text and Write
        /// for values. Nothing in the body is awaited, so it finishes synchronously.
        /// </summary>
        public override async Task ExecuteAsync()
        {
// Opens the post form, which is closed just before the script block begins.
WriteLiteral("<form method=\"post\">\r\n    <!--工具栏按钮-->\r\n");
            #line 7 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
     // The toolbar and its spacer are emitted only when Button_Toolbar has non-whitespace content,
     // so null, "" and "   " all skip both.
     if (!string.IsNullOrWhiteSpace(Model.Button_Toolbar))
    {

#line default
#line hidden
// The toolbar is fixed to the top of the window with z-index 999, so it stays above the grid while
// the page scrolls.
WriteLiteral("        <div class=\"toolbar\" style=\"margin:0 auto 0 auto; border-top:none 0; position:" +
"fixed; top:0; left:0; right:0; z-index:999; width:100%;\">\r\n            ");
            #line 9 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
       // Html.Raw writes the string without HTML encoding, so Button_Toolbar must already be
       // markup.
       Write(Html.Raw(Model.Button_Toolbar));

#line default
#line hidden
// The 35px spacer reserves the height that the fixed toolbar covers. Without it, the first rows of
// content would sit underneath the toolbar.
WriteLiteral("\r\n        </div>\r\n        <div style=\"height: 35px;\"></div>\r\n");
            #line 11 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
    }

#line default
#line hidden
WriteLiteral("    <!--工具栏按钮-->\r\n    <!--查询-->\r\n");
            #line 13 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
     // The query area renders when either part has content. For example, an empty QueryHtml with a
     // non-empty Button_Normal still builds the table so the buttons have a place to appear.
     if (!string.IsNullOrWhiteSpace(Model.QueryHtml) || !string.IsNullOrWhiteSpace(Model.Button_Normal))
    {

#line default
#line hidden
WriteLiteral("        <div style=\"height: 5px;\"></div>\r\n        <div style=\"padding-left:1px;\">" +
"\r\n            <table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" width=\"100%\">\r\n  " +
"              <tr>\r\n                    <td style=\"line-height:35px;\">\r\n       " +
"                 ");
            #line 18 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
               Write(Html.Raw(Model.QueryHtml));

#line default
#line hidden
WriteLiteral("\r\n");
            #line 19 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                         // ButtonLocation 1 places the normal buttons inline, right after the
                         // query markup in the same cell. Value 0 puts them in their own centered
                         // row further down. Any other value renders Button_Normal in neither
                         // place.
                         if (1 == Model.ButtonLocation)
                        {
                            

#line default
#line hidden
            #line 21 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                       Write(Html.Raw(Model.Button_Normal));

#line default
#line hidden
            #line 21 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                                                          
                        }

#line default
#line hidden
WriteLiteral("                    </td>\r\n                </tr>\r\n");
            #line 24 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                 // ButtonLocation 0 adds a second table row, with 10px vertical padding, that
                 // holds the centered buttons.
                 if (Model.ButtonLocation == 0)
                {

#line default
#line hidden
WriteLiteral("                    <tr>\r\n                        <td style=\"text-align: c" +
"enter; padding: 10px 0;\">");
            #line 27 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                                            Write(Html.Raw(Model.Button_Normal));

#line default
#line hidden
WriteLiteral("</td>\r\n                    </tr>\r\n");
            #line 29 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                }

#line default
#line hidden
WriteLiteral("            </table>\r\n");
            #line 31 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
             // The extra 10px gap is added only in the inline layout (ButtonLocation 1), where no
             // button row follows the query cell.
             if (1 == Model.ButtonLocation)
            {

#line default
#line hidden
WriteLiteral("                <div style=\"height: 10px;\"></div>\r\n");
            #line 33 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
            }

#line default
#line hidden
WriteLiteral("        </div>\r\n");
            #line 35 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
    }

#line default
#line hidden
// listtable is the element that every grid call in the script targets by id.
WriteLiteral("    <!--查询-->\r\n    <!--列表-->\r\n    <table id=\"listtable\"></table>\r\n");
            #line 38 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
     // IsPager 1 adds the .buttondiv container that loadComplete fills with pager markup.
     // Otherwise no container is rendered, and isPager keeps loadComplete from building a pager.
     if (1 == Model.IsPager)
    {

#line default
#line hidden
WriteLiteral("        <div class=\"buttondiv\"></div>\r\n");
            #line 40 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
    }

#line default
#line hidden
WriteLiteral(@"    <!--列表-->
</form>
<script type=""text/javascript"">
    var curPageSize = """);
            #line 45 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                 // Write HTML-encodes these ViewData values. They only seed the globals until the
                 // first loadComplete replaces them with the page size and number reported by the
                 // server.
                 Write(ViewData["pagesize"]);

#line default
#line hidden
WriteLiteral("\";\r\n    var curPageNumber = \"");
            #line 46 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                    Write(ViewData["pagenumber"]);

#line default
#line hidden
WriteLiteral("\";\r\n    var isPager = \"1\" == \"");
            #line 47 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                     // isPager becomes true only when IsPager prints exactly as 1.
                     Write(Model.IsPager);

#line default
#line hidden
// girdInitLoad is true only for the first load. Both onSortCol and query set it to false, so
// gridComplete applies the group headers just once.
WriteLiteral("\";//是否分页\r\n    var gridHeight = \"100%\";//grid高度\r\n    var girdInitLoad = tr" +
"ue;//是否初次加载，用于判断二次加载不设置表头\r\n    //自定义的脚本\r\n    ");
            #line 50 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
// The model's ClientScript, after Wildcard.Filter, is written raw at the top level of the script.
// Its functions and variables are therefore global and declared before the load handler runs.
Write(Html.Raw(Wildcard.Filter(Model.ClientScript)));

#line default
#line hidden
// The grid is built on the window load event, so it starts only after the page's resources have
// finished loading.
WriteLiteral(@"
    $(window).load(function () {
        var size, number;
        $(""#listtable"").jqGrid({
            url: ""Run_Query?");
            #line 54 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
           // JsString escapes characters such as quotes, so the query text stays inside the string
           // literal. JavaScript turns the escapes back into the original characters when it
           // builds the request URL.
           Write(Html.Raw(JsString(ViewData["query"])));

#line default
#line hidden
WriteLiteral("\",\r\n            mtype: \'POST\',\r\n            postData:{pkfield:\"");
            #line 56 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                          Write(ViewData["pkfield"]);

#line default
#line hidden
WriteLiteral("\", appid:\"");
            #line 56 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                                                         Write(ViewData["appid"]);

#line default
#line hidden
WriteLiteral("\", ");
            #line 56 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                                                                                   // QueryData is an object literal. Removing every "{"
                                                                                   // and "}" lets its members merge into this postData
                                                                                   // literal after pkfield and appid. For example,
                                                                                   // {name:$('#n').val()} becomes name:$('#n').val(). A
                                                                                   // null QueryData throws when Replace is called.
                                                                                   Write(Html.Raw(Model.QueryData.Replace("{", "").Replace("}", "")));

#line default
#line hidden
WriteLiteral(@"},
            datatype: ""json"",
            colNames: ");
            #line 58 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
// GridColNames and GridColModels are written raw, so each must be a JavaScript array literal that
// jqGrid accepts.
Write(Html.Raw(Model.GridColNames));

#line default
#line hidden
WriteLiteral(",\r\n            colModel: ");
            #line 59 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
Write(Html.Raw(Model.GridColModels));

#line default
#line hidden
WriteLiteral(",\r\n            height: gridHeight,\r\n            multiselect: \"0\"!=\"");
            #line 61 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                         // SelectColumn chooses the selection mode. With "0" there is no checkbox
                         // column. With "1", multiselect, multiboxonly and the beforeSelectRow
                         // handler are all on, and hideSelectAll hides the header checkbox, which
                         // leaves single selection. Any other value, such as "2", gives ordinary
                         // multiselect with select-all.
                         Write(Model.SelectColumn);

#line default
#line hidden
WriteLiteral("\", //是否添加选择列\r\n            multiboxonly: \"1\"==\"");
            #line 62 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                          Write(Model.SelectColumn);

#line default
#line hidden
WriteLiteral("\", //只能选择一行，单选\r\n            beforeSelectRow: \"1\" == \"");
            #line 63 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                               Write(Model.SelectColumn);

#line default
#line hidden
WriteLiteral("\" ? beforeSelectRow : null,\r\n            rownumbers: \"1\" == \"");
            #line 64 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                          // The row-number column is shown only when RowNumber prints as 1.
                          Write(Model.RowNumber);

#line default
#line hidden
WriteLiteral("\",//序号列\r\n            width: $(window).width(),\r\n            sortname: \"");
            #line 66 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                   // The initial sort column comes from DefaultSort, and the sort order is left
                   // empty.
                   Write(Model.DefaultSort);

#line default
#line hidden
// loadComplete reads the server's userData, which is expected to carry pagesize, pagenumber and
// total. It copies size and number into the globals and, when paging, passes these values plus the
// name "query" to RoadUI.Core.getPager1, then puts the returned markup into .buttondiv.
WriteLiteral(@""",
            sortorder: """",
            loadComplete: function () {
                var gridObj = $(""#listtable"");
                var records = gridObj.getGridParam(""userData"");
                curPageSize = records.pagesize;
                curPageNumber = records.pagenumber;
                if (isPager) {
                    $("".buttondiv"").html(RoadUI.Core.getPager1(records.total, records.pagesize, records.pagenumber, ""query""));
                }
                //如果是弹出选择，初始化已选择项
                var values = """);
            #line 76 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                         // values is a comma-separated list of row ids to preselect. For example,
                         // "3,7" calls setSelection for rows 3 and 7. This runs after every load,
                         // so those rows are selected again on each page or sort.
                         Write(ViewData["values"]);

#line default
#line hidden
WriteLiteral(@""";
                if(values.length>0)
                {
                    var valueArray = values.split(',');
                    for(i=0;i<valueArray.length;i++)
                    {
                        $(""#listtable"").jqGrid('setSelection',valueArray[i]);
                    }
                }
            },
            onSortCol: function () {
                girdInitLoad = false;
            },
            gridComplete: function () {
                hideSelectAll();
                //如果有合并表头
                if (girdInitLoad) {
                    ");
            #line 95 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
               // GroupHeaders is raw script that runs inside gridComplete, and only while
               // girdInitLoad is still true.
               Write(Html.Raw(ViewData["GroupHeaders"]));

#line default
#line hidden
// On window resize the grid width is reset to the window width. query clears girdInitLoad,
// rebuilds postData and reloads the grid.
WriteLiteral(@"
                }
            }
        });
    });
    $(window).resize(function () {
        $(""#listtable"").setGridWidth($(window).width());
    });
    //查询
    function query(size, number) {
        girdInitLoad = false;
        data = ");
            #line 105 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
         // QueryData is written whole here, braces included. Its expressions are evaluated each
         // time query runs, so the current values of the query fields are posted.
         Write(Html.Raw(Model.QueryData));

#line default
#line hidden
WriteLiteral(";\r\n        data.pkfield = \"");
            #line 106 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                   Write(ViewData["pkfield"]);

#line default
#line hidden
// beforeSelectRow clears every selection before the clicked row is selected, so at most one row
// stays selected. hideSelectAll acts only when SelectColumn is "1".
WriteLiteral(@""";
        $(""#listtable"").setGridParam({postData: data}).trigger(""reloadGrid"");
    }
    //只能选择一行
    function beforeSelectRow() {
        $(""#listtable"").jqGrid('resetSelection');
        return (true);
    }
    //隐藏全选按钮
    function hideSelectAll() {
        if (""1"" != """);
            #line 114 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
             Write(Model.SelectColumn);

#line default
#line hidden
// getSelectIds returns jqGrid's selarrrow array of selected row ids. add calls edit with no
// arguments, so display becomes "0" and instanceid is empty.
WriteLiteral(@""") {
            return;
        }

        $(""#cb_listtable"").hide();
        return (true);
    }
    //得到选择行的ID
    function getSelectIds() {
        var rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        return rowIds;
    }
    //新增数据
    function add()
    {
        edit();
    }
    //新增编辑数据
    function edit(id, display, query) {
        var edit_url = """);
            #line 130 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                    // The edit_* values and tabid come from ViewData. They decide where the edit
                    // page opens and what size and title it gets.
                    Write(ViewData["edit_url"]);

#line default
#line hidden
WriteLiteral("\";\r\n        var edit_model = \"");
            #line 131 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                     Write(ViewData["edit_model"]);

#line default
#line hidden
WriteLiteral("\";\r\n        var edit_width = \"");
            #line 132 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                     Write(ViewData["edit_width"]);

#line default
#line hidden
WriteLiteral("\";\r\n        var edit_height = \"");
            #line 133 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                      Write(ViewData["edit_height"]);

#line default
#line hidden
WriteLiteral("\";\r\n        var edit_title = \"");
            #line 134 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                     Write(ViewData["edit_title"]);

#line default
#line hidden
WriteLiteral("\";\r\n        var tabId = \"");
            #line 135 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                Write(ViewData["tabid"]);

#line default
#line hidden
WriteLiteral("\";\r\n        var backUrl = encodeURIComponent(\"");
            #line 136 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                                     // The return address is the JsString-encoded backUrl with the
                                     // current page size and number appended, and the whole thing
                                     // is then URI-encoded as one value. For example, Run?appid=5
                                     // with size 20 and number 3 becomes
                                     // Run?appid=5&pagesize=20&pagenumber=3 before encoding.
                                     Write(Html.Raw(JsString(ViewData["backUrl"])));

#line default
#line hidden
// When edit_url already has a "?" after its first character, the parameters are appended with "&".
// Otherwise, including a "?" at index 0, they start with "?".
WriteLiteral("&pagesize=\" + curPageSize + \"&pagenumber=\" + curPageNumber);\r\n        if (ed" +
"it_url.indexOf(\'?\') > 0) {\r\n            edit_url += \"&display=\" + (display || \"" +
"0\") + \"&instanceid=\" + (id || \"\") + \"&");
            #line 138 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                                                                                                                                           Write(Html.Raw(JsString(ViewData["query"])));

#line default
#line hidden
WriteLiteral("\";\r\n        } else {\r\n            edit_url += \"?display=\" + (display || \"0\"" +
") + \"&instanceid=\" + (id || \"\") + \"&");
            #line 140 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                                                                                                                    Write(Html.Raw(JsString(ViewData["query"])));

#line default
#line hidden
// edit_model "0" navigates the current window and passes returnurl. Any other value opens
// top.openApp, with width 800 and height 500 when those are missing or "0". Model "1" maps to open
// mode 2, "2" maps to 3, and any other value is passed through unchanged.
WriteLiteral("\";\r\n        }\r\n        edit_url += (query || \"\");\r\n        if (\"0\" == edit_m" +
"odel) {//当前窗口\r\n            window.location = edit_url + \"&returnurl=\" + backUrl;\r" +
"\n        } else {//弹出层\r\n            if (!edit_width || \"0\" == edit_width) {\r\n    " +
"            edit_width = 800;\r\n            }\r\n            if (!edit_height || " +
"\"0\" == edit_height) {\r\n                edit_height = 500;\r\n            }\r\n     " +
"       if (edit_model == \"1\") {\r\n                openModel = 2;\r\n            }\r\n " +
"           else if (edit_model == \"2\") {\r\n                openModel = 3;\r\n     " +
"       } else {\r\n                openModel = edit_model;\r\n            }\r\n       " +
"     top.openApp(edit_url + \"&isrefresparent=1\", openModel, edit_title, \"");
            #line 154 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                                                                                                             // tabid is passed to openApp in two argument
                                                                                                             // positions, along with the current window.
                                                                                                             Write(ViewData["tabid"]);

#line default
#line hidden
WriteLiteral("\", edit_width, edit_height, true, \"");
            #line 154 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                                                                                                                                                                 Write(ViewData["tabid"]);

#line default
#line hidden
// del asks for confirmation and removes the clicked element's onclick attribute. It then posts
// delid, which is an id, a comma-joined list of ids, or "". The message is always shown, and the
// grid reloads at the current page only when success is 1.
WriteLiteral(@""", window);
            //new RoadUI.Window().open({url:edit_url, showico:false, width:edit_width, height:edit_height, openerid:tabId});
        }
        return true;
    }
    //删除数据
    function del(id, a) {
        if (!confirm('您真的要删除吗?')) {
            return false;
        }
        if (a) {
            $(a).removeAttr(""onclick"", """");
        }
        $.ajax({
            url: ""Run_Delete?");
            #line 167 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
           // Run_Delete receives the same encoded query string as Run_Query.
           Write(Html.Raw(JsString(ViewData["query"])));

#line default
#line hidden
// delSelect stops with an alert when nothing is selected. Otherwise it joins the ids with commas,
// so rows 3 and 7 become "3,7".
WriteLiteral(@""",
            data: { ""delid"": id || """" },
            cache: false, type: ""POST"", dataType: ""json"",
            success: function (json) {
                var msg = json.msg;
                var success = json.success;
                alert(msg + ""!"");
                if (1 == success) {
                    query(curPageSize, curPageNumber);
                }
                //$(but).prop(""disabled"", false);
            }
        });
    }
    //删除所选
    function delSelect(a) {
        var ids = getSelectIds();
        if (!ids || ids.length == 0) {
            alert('您没有选择要删除的行!');
            return;
        }
        del(ids.join(','), a);
    }
    //导出EXCEL
    function exportExcel() {
        var url = ""Run_Export?");
            #line 195 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
           // Export is a plain navigation to Run_Export with the same query string, so the
           // response comes back as a download or page load rather than through an ajax call.
           Write(Html.Raw(JsString(ViewData["query"])));

#line default
#line hidden
// confirmSelect, used when the program is a popup picker, collects the selected ids and their
// titlefield cell values. It writes them comma-joined into the opener's eid and eid_text elements,
// then closes the window.
WriteLiteral(@""";
        window.location = url;
    }
    //确定选择(程序为弹出选择时)
    function confirmSelect() {
        var value = [];
        var title = [];
        var eid = """);
            #line 201 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
             Write(ViewData["eid"]);

#line default
#line hidden
WriteLiteral("\";\r\n        var values = \"");
            #line 202 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                   Write(ViewData["values"]);

#line default
#line hidden
WriteLiteral("\";\r\n        var pkfield = \"");
            #line 203 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                    Write(ViewData["pkfield"]);

#line default
#line hidden
WriteLiteral("\";\r\n        var titlefield = \"");
            #line 204 "F:\git\lorberia\Areas\LorbeRiaCore\Views\ProgramDesigner\Run.cshtml"
                     Write(ViewData["titlefield"]);

#line default
#line hidden
// Change events fire only on elements that have an onchange attribute, and any error they throw is
// swallowed. Because the check on the id element sits inside the eid_text branch, that element's
// change fires only when the text element exists.
WriteLiteral(@""";
        var win = new RoadUI.Window();
        var ele = win.getOpenerElement(eid);
        var ele1 = win.getOpenerElement(eid + ""_text"");
        var idsArray = getSelectIds();
        for (i = 0; i < idsArray.length; i++) {
            var rowData = $(""#listtable"").jqGrid('getRowData', idsArray[i]);
            value.push(idsArray[i]);
            title.push(rowData[titlefield])
        }
        if (ele && ele.size() > 0) {
            ele.val(value.join(','));
        }
        if (ele1 && ele1.size() > 0) {
            ele1.val(title.join(','));
            if (ele1.attr(""onchange"")) {
                try {
                    ele1.change();
                } catch (e) {
                }
            }
            if (ele.attr(""onchange"")) {
                try {
                    ele.change();
                } catch (e) {
                }
            }
        }
        new RoadUI.Window().close();
    }

</script>");
        }
        #pragma warning restore 1998
        private static string JsString(object value)
        {
            return System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Convert.ToString(value) ?? string.Empty);
        }
        /// <summary>
        /// These properties are filled by injection before rendering. Html is typed to ProgramRun,
        /// and every Html.Raw call in ExecuteAsync goes through it.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<ProgramRun> Html { get; private set; }
    }
}
#pragma warning restore 1591
