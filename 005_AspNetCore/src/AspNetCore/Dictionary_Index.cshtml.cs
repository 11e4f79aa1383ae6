/*
 * Renders a two-pane picker dialog: a tree of items on the left, add, delete, confirm and cancel
 * buttons in the middle, and a list of chosen items on the right. ExecuteAsync writes the page in
 * one pass, sizing the panes from ViewData["ismobile"] and copying other ViewData entries into
 * script variables. In the browser those variables choose the tree's data source and limit what
 * add() accepts. confirm1() then writes the chosen values and titles into two elements of the
 * window that opened the dialog, and closes it.
 */
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewComponents;
    using Microsoft.AspNetCore.Razor.TagHelpers;
    using Microsoft.AspNetCore.Html;
    using LorbeRia.Mvc;
    using LorbeRia.Utility;
    using LorbeRia.Business;
    using LorbeRia.Model;

    /// <summary>
    /// Records the SHA1 checksum and path of the view template this class renders, which the Razor
    /// hosting layer can compare to detect a changed template.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"5c3f98abc559020e3289d83eec858b140715fba6", @"/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_Controls_Dictionary_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {

    // ViewData["ismobile"] must be present, because calling ToString on null throws. Only the
    // exact string "1" selects the smaller mobile sizes; "true" or "01" do not.
    var ismobile = "1".Equals((ViewData["ismobile"]).ToString());

            BeginContext(73, 381, true);
            WriteLiteral(@"<style type=""text/css"">
    .SelectBorder { border: 1px solid #cccccc; padding: 3px 3px 3px 3px; }
    body { overflow: hidden; }
</style>
<script type=""text/javascript"">
        var win = new RoadUI.Window();
</script>
<table border=""0"" cellpadding=""0"" cellspacing=""0"" align=""center"" style=""margin-top:4px;"">
    <tr>
        <td valign=""top"">
            <div id=""dict""");
            EndContext();
            // Builds the tree pane's style attribute from seven parts, matching the final count
            // argument. A leading " " prefix puts a space before its part. With ismobile true the
            // result is style="width:145px; height:308px; overflow:auto;", and otherwise 210px by
            // 420px.
            BeginWriteAttribute("style", " style=\"", 454, "\"", 543, 7);
            WriteAttributeValue("", 462, "width:", 462, 6, true);
WriteAttributeValue("", 468, ismobile?"145":"210", 468, 23, false);

            WriteAttributeValue("", 491, "px;", 491, 3, true);
            WriteAttributeValue(" ", 494, "height:", 495, 8, true);
WriteAttributeValue("", 502, ismobile?"308":"420", 502, 23, false);

            WriteAttributeValue("", 525, "px;", 525, 3, true);
            WriteAttributeValue(" ", 528, "overflow:auto;", 529, 15, true);
            EndWriteAttribute();
            BeginContext(544, 673, true);
            WriteLiteral(@" class=""SelectBorder""></div>
        </td>
        <td align=""center"" style=""padding:0px 6px;"" valign=""middle"">
            <div style=""margin-bottom:12px;""><button type=""button"" class=""mybutton"" onclick=""add();"">添加</button></div>
            <div style=""margin-bottom:12px;""><button type=""button"" class=""mybutton"" onclick=""del();"">删除</button></div>
            <div style=""margin-bottom:12px;""><button type=""button"" class=""mybutton"" onclick=""confirm1();"">确定</button></div>
            <div><button class=""mybutton"" type=""button"" onclick=""win.close();"">取消</button></div>
        </td>
        <td valign=""top"">
            <div id=""SelectNote"" class=""SelectBorder""");
            EndContext();
            // Six parts make the note box's style. Its width is 120px on mobile and 200px
            // otherwise. Its height is fixed at 40px.
            BeginWriteAttribute("style", " style=\"", 1217, "\"", 1304, 6);
            WriteAttributeValue("", 1225, "width:", 1225, 6, true);
WriteAttributeValue("", 1231, ismobile?"120":"200", 1231, 23, false);

            WriteAttributeValue("", 1254, "px;", 1254, 3, true);
            WriteAttributeValue(" ", 1257, "height:40px;", 1258, 13, true);
            WriteAttributeValue(" ", 1270, "overflow:auto;", 1271, 15, true);
            WriteAttributeValue(" ", 1285, "margin-bottom:5px;", 1286, 19, true);
            EndWriteAttribute();
            BeginContext(1305, 120, true);
            WriteLiteral(@">
                <span style=""color:#ccc;"">单击已选择项可显示该项详细信息</span>
            </div>
            <div id=""SelectDiv""");
            EndContext();
            // The selected-items pane uses the same widths as the note box above it. Its height is
            // 255px on mobile and 367px otherwise, which leaves room for the 40px note box and its
            // margin.
            BeginWriteAttribute("style", " style=\"", 1425, "\"", 1514, 7);
            WriteAttributeValue("", 1433, "width:", 1433, 6, true);
WriteAttributeValue("", 1439, ismobile?"120":"200", 1439, 23, false);

            WriteAttributeValue("", 1462, "px;", 1462, 3, true);
            WriteAttributeValue(" ", 1465, "height:", 1466, 8, true);
WriteAttributeValue("", 1473, ismobile?"255":"367", 1473, 23, false);

            WriteAttributeValue("", 1496, "px;", 1496, 3, true);
            WriteAttributeValue(" ", 1499, "overflow:auto;", 1500, 15, true);
            EndWriteAttribute();
            BeginContext(1515, 40, true);
            WriteLiteral(" class=\"SelectBorder\">\r\n                ");
            EndContext();
            BeginContext(1556, 30, false);
           // Html.Raw writes the defaults markup without HTML encoding, so it must already be
           // valid HTML. confirm1() collects only div children of SelectDiv and reads their value
           // attribute and text. Default items therefore need that shape to be returned.
           Write(Html.Raw(ViewData["defaults"]));

            EndContext();
            BeginContext(1586, 109, true);
            WriteLiteral("\r\n            </div>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<script type=\"text/javascript\">\r\n    var ismore = \'");
            EndContext();
            BeginContext(1696, 18, false);
           // Write(object) HTML-encodes each ViewData value, and the value lands inside a
           // single-quoted script string. A missing entry becomes an empty string.
           Write(ViewData["ismore"]);

            EndContext();
            BeginContext(1714, 32, true);
            WriteLiteral("\';//是否可以多选\r\n    var isparent = \'");
            EndContext();
            BeginContext(1747, 20, false);
              Write(ViewData["isparent"]);

            EndContext();
            BeginContext(1767, 38, true);
            WriteLiteral("\';//是否可以选择有子节点的节点\r\n    var ischild = \'");
            EndContext();
            BeginContext(1806, 19, false);
             Write(ViewData["ischild"]);

            EndContext();
            BeginContext(1825, 34, true);
            WriteLiteral("\';//是否加载所有下级节点\r\n    var isroot = \'");
            EndContext();
            BeginContext(1860, 18, false);
            Write(ViewData["isroot"]);

            EndContext();
            BeginContext(1878, 31, true);
            WriteLiteral("\';//是否可以选择根节点\r\n    var root = \'");
            EndContext();
            BeginContext(1910, 16, false);
          Write(ViewData["root"]);

            EndContext();
            BeginContext(1926, 19, true);
            WriteLiteral("\';\r\n    var eid = \'");
            EndContext();
            BeginContext(1946, 15, false);
         Write(ViewData["eid"]);

            EndContext();
            BeginContext(1961, 30, true);
            // Builds the expression datasource = ''=='X'?'0':'X' from the same ViewData entry
            // written twice. For example, with no entry it becomes ''==''?'0':'', which gives "0".
            // With "3" it becomes ''=='3'?'0':'3', which gives "3".
            WriteLiteral("\';\r\n    var datasource = \'\'==\'");
            EndContext();
            BeginContext(1992, 22, false);
                     Write(ViewData["datasource"]);

            EndContext();
            BeginContext(2014, 7, true);
            WriteLiteral("\'?\'0\':\'");
            EndContext();
            BeginContext(2022, 22, false);
                                              Write(ViewData["datasource"]);

            EndContext();
            BeginContext(2044, 4499, true);
            // Once the page is ready, the switch on datasource creates one RoadUI.Tree in the dict
            // div. Every case wires the same click and dblclick handlers. "0" and any unknown
            // value load from Dictionary/Tree1 with root and ischild in the query string. The
            // other cases build their paths from the ${...} text as it appears in this script.
            WriteLiteral(@"';
    var roadTree = null;
    var current = null;
    var currentDel = null;
    $(function ()
    {
        switch (datasource)
        {
            case ""0"":
            default:
                roadTree = new RoadUI.Tree({
                    id: ""dict"", path: ""../Dictionary/Tree1?root="" + root + ""&ischild="" + ischild,
                    refreshpath: ""../Dictionary/TreeRefresh"", onclick: click, ondblclick: dblclick
                });
                break;
            case ""1"": //SQL
                var dbconn = '${dbconn}';
                var sql = encodeURIComponent(""${sql}"");
                roadTree = new RoadUI.Tree({
                    id: ""dict"", path: ""GetJson_SQL?dbconn="" + dbconn + ""&sql="" + sql,
                    refreshpath: """", onclick: click, ondblclick: dblclick
                });
                break;
            case ""2"": //URL
                var url0 = decodeURI(""${url0}"");
                var url1 = decodeURI(""${url1}"");
                roadTree = new RoadUI.Tree({
                    id: ""dict"", path");
            // Case "2" uses url0 as the load path and url1 as the refresh path. Case "3"
            // URL-encodes each table setting and passes the same query to both the load and the
            // refresh endpoints.
            WriteLiteral(@": url0,
                    refreshpath: url1, onclick: click, ondblclick: dblclick
                });
                break;
            case ""3"": //表
                var dbconn = encodeURIComponent(""${dbconn}"");
                var dbtable = encodeURIComponent(""${dbtable}"");
                var valuefield = encodeURIComponent(""${valuefield}"");
                var titlefield = encodeURIComponent(""${titlefield}"");
                var parentfield = encodeURIComponent(""${parentfield}"");
                var where = encodeURIComponent(""${where}"");
                roadTree = new RoadUI.Tree({
                    id: ""dict"", path: ""GetJson_Table?dbconn="" + dbconn + ""&dbtable="" + dbtable
                    + ""&valuefield="" + valuefield + ""&titlefield="" + titlefield + ""&parentfield="" + parentfield + ""&where="" + where,
                    refreshpath: ""GetJson_TableRefresh?dbconn="" + dbconn + ""&dbtable="" + dbtable
                    + ""&valuefield="" + valuefield + ""&titlefield="" + titlefield + ""&pare");
            // click only records the tree node. A double-click records it and then runs add().
            // add() checks its rules in this order: a node is chosen, the single-select limit, a
            // duplicate, a root node, then a node with children. It stops at the first rule that
            // fails. Selection is single only when ismore is "0" or, ignoring case, "false"; an
            // empty or any other value allows many items.
            WriteLiteral(@"ntfield="" + parentfield + ""&where="" + where, onclick: click, ondblclick: dblclick
                });
                break;
        }
    });

    function click(json) {
        current = json;
    }
    function dblclick(json) {
        click(json);
        add();
    }
    function add() {
        if (!current) {
            alert(""没有选择要添加的项"");
            return;
        }

        if ((""0"" == ismore || ""false"" == ismore.toLowerCase()) && $(""#SelectDiv"").children(""div"").size() >= 1) {
            alert(""当前设置最多只能选择一项!"");
            return;
        }

        if ($(""#SelectDiv div[value$='"" + current.id + ""']"").size() > 0) {
            alert(current.title + ""已经选择了!"");
            return;
        }
        var value = current.id;
        var type = current.type;
        if (""0"" == type && ""0"" == isroot) {
            alert(""当前设置不允许选择根节点!"");
            return;
        }
        if (1 == current.hasChilds && ""0"" == isparent) {
            alert(""当前设置不允许选有下级节点的节点!"");
     ");
            // The id is passed through jsEncode before htmlEncode because it sits in a
            // single-quoted script argument inside a double-quoted onclick attribute. jsEncode
            // escapes backslashes, quotes and line breaks for the script string. htmlEncode then
            // escapes &, <, >, " and ' for the attribute. Clicking an added div sets currentDel,
            // and double-clicking it deletes it.
            WriteLiteral(@"       return;
        }

        $(""#SelectDiv"").append('<div onclick=""currentDel=this;showinfo(\'' + htmlEncode(jsEncode(value)) + '\');"" class=""selectorDiv"" ondblclick=""currentDel=this;del();"" value=""' + htmlEncode(value) + '"">' + htmlEncode(current.title) + '</div>');
    }
    function htmlEncode(s) {
        return String(s).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;').replace(/""/g, '&quot;').replace(/'/g, '&#39;');
    }
    function jsEncode(s) {
        return String(s).replace(/\\/g, '\\\\').replace(/'/g, ""\\'"").replace(/\r/g, '\\r').replace(/\n/g, '\\n');
    }
    function showinfo(id) {
        //$.ajax({
        //    url: 'GetNote.ashx?id=' + id, async: true, cache: true, success: function (txt)
        //    {
        //        $(""#SelectNote"").html(txt);
        //    }
        //});
    }
    function del() {
        if (!currentDel) {
            alert(""没有选择要删除的项"");
            return;
        }
        $(currentDel).remove();
        window.setTimeout('$(""#SelectNote"").html(\'<span style=""color:#ccc;"">单击已选择项可显示该项详细信息</span>\')', 1);
    }
    function confirm1() {
        var value = [];
        var title = [];
        var objs = $(""#SelectDiv div"");
        for (var i = 0; i < objs.size(); i++) {
            value.push(objs.eq(i).attr(""value""));
            title.push(objs.eq(i).text());
        }
        var ele = win.");
            // Values are joined with ',' into the opener element whose id is eid. Titles are
            // joined with '、' into the element eid + "_text". For example, items a/X and b/Y give
            // "a,b" and "X、Y". A change event is raised on the text element only when it has an
            // onchange attribute. Either element may be missing and is then skipped.
            WriteLiteral(@"getOpenerElement(eid);
        var ele1 = win.getOpenerElement(eid + ""_text"");

        if (ele1 != null && ele1.size() > 0) {
            ele1.val(title.join('、'));
            if(ele1.attr(""onchange"")){
                ele1.change();
            }
        }
        if (ele != null && ele.size() > 0) {
            ele.val(value.join(','));
        }
        win.close();
    }
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The view activator fills properties marked RazorInject before ExecuteAsync runs. Html is
        /// the one the page calls, for Html.Raw.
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
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
