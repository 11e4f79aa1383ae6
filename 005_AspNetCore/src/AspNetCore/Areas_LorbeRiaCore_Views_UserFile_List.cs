/*
 * Renders a user's file-list page: a toolbar, a search box, a path bar and an empty table that
 * jqGrid fills by POSTing to QueryList. Four ViewData values drive the client script. "isselect"
 * turns the page into a picker that hides the editing toolbar and passes row selections to the
 * grandparent window's addFile/delUserFile. "ismobile" removes the date column and hides Size.
 * "queryString" is appended to every action URL, and "id" is the folder that the first parent
 * frame reloads after a change. Each toolbar action reads the grid's selected row ids and POSTs
 * them with the antiforgery token.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"6374c7df19c3f0d9538c671f762103ade7f675d2", @"/Areas/LorbeRiaCore/Views/UserFile/List.cshtml")]
    public class Areas_LorbeRiaCore_Views_UserFile_List : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
#line 1 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
  
    // isSelect is true only when ViewData["isselect"] converts to exactly "1", so "0", "true" or
    // "" give false. The key must be present, since ToString is called directly on the lookup
    // result.
    bool isSelect = "1".Equals(ViewData["isselect"].ToString());

#line default
#line hidden
            BeginContext(74, 128, true);
            WriteLiteral("<style type=\"text/css\">\r\n    .querybar div i { margin: 0 5px; font-size: 14px; color: #999; }\r\n</style>\r\n<form id=\"form1\">\r\n    ");
            EndContext();
            BeginContext(203, 23, false);
#line 7 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
// Writes the hidden __RequestVerificationToken input. Every grid load and AJAX call below reads it
// with the selector input[name='__RequestVerificationToken'], so it has to be rendered before the
// script runs.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(226, 29, true);
            WriteLiteral("\r\n    <div class=\"toolbar\">\r\n");
            EndContext();
#line 9 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
        // In picker mode the new-folder, upload, delete, rename, move and share links are not
        // rendered at all, leaving only search and row selection.
        if (!isSelect) {

#line default
#line hidden
            BeginContext(291, 542, true);
            // Each onclick passes its anchor to a function in the closing script block, which uses
            // it with RoadUI.Core.disableda/enableda while a request is running.
            WriteLiteral(@"            <a href=""javascript:void(0);"" onclick=""addDir(this);""><i class='fa fa-folder' style='font-size:14px;margin-right:3px;'></i><label>新建文件夹</label></a>
            <a href=""javascript:void(0);"" onclick=""addFile(this);""><i class='fa fa-file-word-o' style='font-size:14px;margin-right:3px;'></i><label>添加文件</label></a>
            <span class=""toolbarsplit"">&nbsp;</span>
            <a href=""javascript:void(0);"" onclick=""delSelect(this);""><i class='fa fa-remove' style='font-size:14px;margin-right:3px;'></i><label>删除</label></a>
");
            EndContext();
            BeginContext(835, 497, true);
            WriteLiteral(@"            <a href=""javascript:void(0);"" id=""renamea"" onclick=""rename(this);""><i class='fa fa-pencil-square' style='font-size:14px;margin-right:3px;'></i><label>重命名</label></a>
            <a href=""javascript:void(0);"" onclick=""move(this);""><i class='fa fa-sign-in' style='font-size:14px;margin-right:3px;'></i><label>移动到</label></a>
            <a href=""javascript:void(0);"" onclick=""share(this);""><i class='fa fa-share-alt' style='font-size:14px;margin-right:3px;'></i><label>分享</label></a>
");
            EndContext();
#line 15 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
        }

#line default
#line hidden
            BeginContext(1357, 12, true);
            WriteLiteral("        <div");
            EndContext();
            BeginWriteAttribute("style", " style=\"", 1369, "\"", 1428, 1);
#line 16 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
// In picker mode the search box gets an empty style and stays in normal flow; otherwise it floats
// right with a 30px margin.
WriteAttributeValue("", 1377, isSelect ? "" : "float:right; margin-right:30px;", 1377, 51, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1429, 356, true);
            WriteLiteral(@">
            <input type=""text"" class=""mytext"" placeholder=""输入关键字搜索"" style=""width:150px; border-right:none 0;"" id=""searchword"" name=""searchword"" /><input style="""" type=""button"" value=""搜索"" class=""mybutton"" onclick=""query();"" />
        </div>
    </div>
    <div class=""querybar"" style=""height:20px;padding:0px 0 8px 6px;"">
        <div>
            ");
            EndContext();
            BeginContext(1786, 26, false);
#line 21 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
       // The path bar is written with Html.Raw, so ViewData["path"] is expected to already be HTML
       // markup.
       Write(Html.Raw(ViewData["path"]));

#line default
#line hidden
            EndContext();
            BeginContext(1812, 125, true);
            WriteLiteral("\r\n        </div>\r\n    </div>\r\n    <table id=\"listtable\"></table>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var appid = \"");
            EndContext();
            BeginContext(1938, 17, false);
#line 26 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
            // appid is sent in the grid's initial postData and again by every query() call.
            Write(ViewData["appid"]);

#line default
#line hidden
            EndContext();
            BeginContext(1955, 32, true);
            WriteLiteral("\";\r\n    var isSelect = \"1\" === \"");
            EndContext();
            BeginContext(1988, 20, false);
#line 27 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
                   // The script-side isSelect uses the same exact "1" test as the server flag, so
                   // the toolbar that is rendered and the selection handlers agree.
                   Write(ViewData["isselect"]);

#line default
#line hidden
            EndContext();
            BeginContext(2008, 32, true);
            WriteLiteral("\";\r\n    var isMobile = \"1\" === \"");
            EndContext();
            BeginContext(2041, 20, false);
#line 28 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
                   // isMobile picks the four-column layout with no date column, and loadComplete
                   // also hides Size, so on mobile only Name and Type stay visible.
                   Write(ViewData["ismobile"]);

#line default
#line hidden
            EndContext();
            BeginContext(2061, 748, true);
            // colNames and colModel must match in length and order: five entries on desktop, four
            // on mobile. Name1 is always hidden in loadComplete but is read by the selection
            // handlers as the file name for the extension check and for addFile.
            WriteLiteral(@""";
    var colNames = isMobile ? ['名称', '', '类型', '大小'] : ['名称', '', '修改日期', '类型', '大小']
    var colModel = [
        { name: 'Name', index: 'Name', width: 330 },
        { name: 'Name1', index: 'Name1' },
        { name: 'Date', index: 'Date', width: 140 },
        { name: 'Type', index: 'Type', width: 90 },
        { name: 'Size', index: 'Size', width: 100 }
    ];
    if (isMobile) {
        colModel = [
            { name: 'Name', index: 'Name', width: 330 },
            { name: 'Name1', index: 'Name1' },
            { name: 'Type', index: 'Type', width: 90 },
            { name: 'Size', index: 'Size', width: 100 }
        ];
    }
    $(function ()
    {
        $(""#listtable"").jqGrid({
            url: ""QueryList");
            EndContext();
            BeginContext(2811, 33, false);
#line 52 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
                            // queryString is JavaScript-encoded and placed directly after
                            // "QueryList", and the same value follows AddDir, Delete, ReName,
                            // MoveTo, Share and the upload URL. It must therefore be empty or
                            // start with "?". For example, "?x=1" gives "QueryList?x=1", and
                            // addFile then appends "&filepath=" after it.
                            Write(JsString(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            // The grid is POSTed once with rowNum -1, so all rows come in one response. It is
            // sorted by Type ascending and shows multiselect checkboxes. Its height is the window
            // height minus 105 px, and its width follows the window on load and on every resize.
            BeginContext(2845, 4259, true);
            // In picker mode, folder rows are deselected on a single click and skipped by
            // select-all. A file's extension is the text after its last dot, lower-cased, and it
            // is matched inside the comma-wrapped filetype list. For example, filetype "jpg,png"
            // becomes ",jpg,png,". For "a.PNG" it finds ",png," and the file is added. For "a.gif"
            // it finds nothing: a single click alerts and returns, while select-all skips the row.
            // A name with no dot uses the whole name as its extension.
            WriteLiteral(@""",
            postData: { ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val(), ""appid"": appid },
            mtype: 'POST',
            datatype: ""json"",
            colNames: colNames,
            colModel: colModel,
            sortname: ""Type"",
            sortorder: ""ASC"",
            height: $(window).height() - 105,
            multiselect: true,
            width: $(window).width(),
            rowNum: -1,
            loadComplete: function ()
            {
                var grid = $(""#listtable"");
                grid.setGridParam().hideCol(""Name1"");
                if (isMobile) {
                    grid.setGridParam().hideCol(""Size"");
                }
                grid.setGridWidth($(window).width());
                
            },
            onSelectRow: function (rowid, status) {
                //选择文件时，选中行要触发事件
                if (isSelect) {
                    var rowData = $(""#listtable"").jqGrid('getRowData', rowid);
                    if (rowData.Type != ""文件夹"") {
                        var fileName = rowData.Name1;
                        var fileType = parent.parent.filetype;
                        if (status) {
                            if (fileType) {
                                var extName = fileName.substring(fileName.lastIndexOf('.') + 1, fileName.length).toLowerCase();
                                if ((',' + fileType.toLowerCase() + ',').indexOf(',' + extName + "","") < 0) {
                                    alert('当前设置只能选择' + fileType + ""文件!"");
                                    return;
                                }
                            }
                            parent.parent.addFile({ id: rowid, name: fileName, size: rowData.Size }, true);
                        }
                        else {
                            parent.parent.delUserFile(rowid);
                        }
                    }
                    else {
                        $(""#listtable"").jqGrid('setSelection', rowid, false);
                    }
                }
            },
            onSelectAll: function (aRowids, status) {
                //选择文件时，全选要触发事件
                if (isSelect) {
                    for (i = 0; i < aRowids.length; i++) {
                        var rowData = $(""#listtable"").jqGrid('getRowData', aRowids[i]);
                        if (rowData.Type === ""文件夹"") {
                            continue;
                        }
                        var fileName = rowData.Name1;
                        var fileType = parent.parent.filetype;
                        if (status) {
                            if (fileType) {
                                var extName = fileName.substring(fileName.lastIndexOf('.') + 1, fileName.length).toLowerCase();
                                if ((',' + fileType.toLowerCase() + ',').indexOf(',' + extName + "","") < 0) {
                                    continue;
                                }
                            }
                            parent.parent.addFile({ id: aRowids[i], name: rowData.Name1, size: rowData.Size }, true);
                        } else {
                            parent.parent.delUserFile(aRowids[i]);
                        }
                    }
                }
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
            searchword: $(""#searchword"").val(), appid: appid
        };
        $(""#listtable"").setGridParam({ postData: data }).trigger(""reloadGrid"");
    }

    function addDir(a) {
        var newName = prompt(""请输入文件夹名称："", """");
        if (!newName || $.trim(newName).length == 0) {
            //alert(""文件夹名称不能为空！"");
            return false;
        }
        var click = RoadUI.Core.disableda(a);
        var o = { ""DirName"": newName, ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val()};
        $.ajax({
            url: ""AddDir");
            EndContext();
            BeginContext(7106, 33, false);
#line 159 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
              // AddDir receives DirName and the token. A reply of "1" means success; any other
              // text is shown as the message, but only when RoadUI.Core.checkLogin accepts the
              // reply. The link is re-enabled either way.
              Write(JsString(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(7140, 324, true);
            WriteLiteral(@""", data: o, type: ""post"", success: function (text) {
                if (RoadUI.Core.checkLogin(text, false)) {
                    alert(""1"" == text ? ""文件夹创建成功!"" : text);
                }
                RoadUI.Core.enableda(a, click);
                if (""1"" == text) {
                    parent.frames[0].reLoad('");
            EndContext();
            BeginContext(7465, 14, false);
#line 166 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
                                       // After a successful create, the first frame of the parent
                                       // window is reloaded for the current folder id, and query()
                                       // then refreshes the grid.
                                       Write(ViewData["id"]);

#line default
#line hidden
            EndContext();
            BeginContext(7479, 174, true);
            WriteLiteral("\');\r\n                    query();\r\n                }\r\n            }\r\n        });\r\n    }\r\n    function addFile() {\r\n        var url = \'/LorbeRiaCore/Controls/UploadFiles_Index");
            EndContext();
            BeginContext(7655, 33, false);
#line 177 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
                                                 // For queryString "?x=1" and id D, the upload window
                                                 // opens
                                                 // /LorbeRiaCore/Controls/UploadFiles_Index?x=1&filepath=D,
                                                 // with this window passed as its opener.
                                                 Write(JsString(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(7689, 10, true);
            WriteLiteral("&filepath=");
            EndContext();
            BeginContext(7700, 14, false);
#line 177 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
                                                                                 Write(ViewData["id"]);

#line default
#line hidden
            EndContext();
            BeginContext(7714, 499, true);
            // delSelect needs at least one checked row and a confirmation. The request is
            // synchronous (async false) and posts the row ids joined by commas as "files", for
            // example "3,7,9".
            WriteLiteral(@"';
        new RoadUI.Window().open({ url: url, width: 790, height: 500, opener: window, title:""添加文件"" })
    }
    function delSelect(a) {
        rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要删除的文件夹或文件!"");
            return false;
        }
        if (!confirm(""删除文件夹或文件后将不可恢复，确定要删除吗?"")) {
            return;
        }
        var click = RoadUI.Core.disableda(a);
        $.ajax({
            url: ""Delete");
            EndContext();
            BeginContext(8215, 33, false);
#line 193 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
              Write(JsString(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(8249, 371, true);
            WriteLiteral(@""", cache: false, async: false, type: ""post"",
            data: {
                ""files"": rowIds.join(','),
                ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val()
            }, success: function (txt) {
                alert(txt);
                RoadUI.Core.enableda(a, click);
                parent.frames[0].reLoad('");
            EndContext();
            BeginContext(8621, 14, false);
#line 200 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
                                       // After a delete, whatever text the server returns is
                                       // alerted, and the parent frame and grid are reloaded
                                       // without checking that text.
                                       Write(ViewData["id"]);

#line default
#line hidden
            EndContext();
            BeginContext(8635, 700, true);
            // Rename always targets rowIds[0]. With several rows checked it first asks the user to
            // confirm, and a cancelled or blank prompt stops before any request is sent.
            WriteLiteral(@"');
                query();
            }
        });
    }
    function rename(a) {
        rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要重命名的文件夹或文件!"");
            return false;
        }
        if (rowIds.length > 1) {
            if (!confirm(""您选择了多个文件夹或文件，默认重命名第一个，确定要重命名吗?"")) {
                return false;
            }
        }
        var newName = prompt(""请输入新的名称："", """");
        if (!newName || $.trim(newName).length == 0) {
            //alert(""文件夹或文件名称不能为空！"");
            return false;
        }
        var click = RoadUI.Core.disableda(a);
        $.ajax({
            url: ""ReName");
            EndContext();
            BeginContext(9337, 33, false);
#line 224 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
              Write(JsString(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(9371, 958, true);
            // Only a reply of "1" counts as success and triggers query(); any other text is
            // alerted. The error handler also re-enables the link, so a failed call does not leave
            // it disabled.
            WriteLiteral(@""", cache: false, async: false, type: ""post"",
            data: {
                ""file"": rowIds[0], ""newname"": newName,
                ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val()
            }, success: function (txt) {
                RoadUI.Core.enableda(a, click);
                if (txt == '1') {
                    alert('重命名成功!');
                    query();
                } else {
                    alert(txt);
                }
            },
            error: function (XMLHttpRequest, textStatus, errorThrown) {
                alert(textStatus);
                RoadUI.Core.enableda(a, click);
            }
        });
    }
    function move(a) {
        rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要移动的文件夹或文件!"");
            return false;
        }
        new RoadUI.Window().open({ url: ""MoveTo");
            EndContext();
            BeginContext(10331, 33, false);
#line 247 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
                                              // move() puts the selected ids in the MoveTo window
                                              // URL as "&movedir=" plus the comma-joined ids,
                                              // added after queryString.
                                              Write(JsString(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(10365, 341, true);
            WriteLiteral(@"&movedir="" + rowIds.join(','), width: 400, height: 400, title: ""移到到"" });
    }
    function share(a)
    {
        rowIds = $(""#listtable"").jqGrid('getGridParam', 'selarrrow');
        if (rowIds.length == 0) {
            alert(""您没有选择要分享的文件夹或文件!"");
            return false;
        }
        new RoadUI.Window().open({ url: ""Share");
            EndContext();
            BeginContext(10708, 33, false);
#line 258 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\List.cshtml"
                                    // share() passes the comma-joined ids as "sharedir" in the
                                    // window's data option rather than in the URL.
                                    Write(JsString(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(10742, 100, true);
            WriteLiteral(@""", data: { ""sharedir"": rowIds.join(',')}, width: 430, height: 420, title: ""分享"" });
    }
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Converts the value with Convert.ToString, using an empty string for null. It
        /// JavaScript-encodes the result and wraps it in Html.Raw, so Razor does not HTML-encode it
        /// again. Quotes and similar characters are written as escape sequences that the browser
        /// turns back into the original text when it parses the string literal.
        /// </summary>
        private global::Microsoft.AspNetCore.Html.IHtmlContent JsString(object value)
        {
            return Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(value) ?? string.Empty));
        }
        /// <summary>
        /// Razor sets these [RazorInject] properties when it activates the page; of them, only Html
        /// is used in this page.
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
