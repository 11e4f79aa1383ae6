/*
 * Renders a dictionary picker dialog with a tree of items on the left, add, delete, confirm and
 * cancel buttons in the middle, and a list of chosen items on the right. ExecuteAsync reads its
 * settings from ViewData. It uses ismobile to pick smaller box sizes, writes any preselected items
 * into the chosen list, and copies the other settings into script variables. The browser script
 * builds a RoadUI.Tree for the chosen data source and records the clicked node in current. add()
 * moves that node into the chosen list after checking the selection rules, and confirm1() writes
 * the chosen values and titles back into fields of the page that opened the window, then closes
 * it.
 */
#pragma checksum "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml" "{807c74cb-f8b8-4fb9-8ade-680f0fe6639b}" "eda3b9a028012816ba279300a3ca236e3ee87043"
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Linq.Expressions;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
    using System.Text.Encodings.Web;
    using LorbeRia.Mvc;
    using LorbeRia.Utility;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"eda3b9a028012816ba279300a3ca236e3ee87043", @"/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_Controls_Dictionary_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        /// <summary>
        /// Writes the page in document order: markup literals, attribute values computed from
        /// ismobile, and ViewData values. Nothing in it is awaited.
        /// </summary>
        public override async System.Threading.Tasks.Task ExecuteAsync()
        {
// Only the exact string "1" turns on the compact sizes; any other value, such as "true", gives the
// desktop sizes. ViewData must hold an ismobile entry, because ToString is called on it directly.
bool ismobile = "1".Equals(ViewData["ismobile"].ToString());

#line default
#line hidden
            WriteLiteral(@"<style type=""text/css"">
    body { overflow: hidden; }
</style>
<script type=""text/javascript"">
        var win = new RoadUI.Window();
</script>
<table border=""0"" cellpadding=""0"" cellspacing=""0"" align=""center"" style=""margin-top:4px;"">
    <tr>
        <td valign=""top"">
            <div id=""dict""");
            // Inline style of the tree box "dict": 210px by 420px normally, or 145px by 308px when
            // ismobile is set, with scrolling for trees taller than the box.
            BeginWriteAttribute("style", " style=\"", 378, "\"", 486, 8);
            WriteAttributeValue("", 386, "width:", 386, 6, true);
#line 11 "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml"
WriteAttributeValue("", 392, ismobile ? "145" : "210", 392, 23, false);

#line default
#line hidden
            WriteAttributeValue("", 415, "px;", 415, 3, true);
            WriteAttributeValue(" ", 418, "height:", 419, 8, true);
#line 11 "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml"
WriteAttributeValue("", 426, ismobile ? "308" : "420", 426, 23, false);

#line default
#line hidden
            WriteAttributeValue("", 449, "px;", 449, 3, true);
            WriteAttributeValue(" ", 452, "overflow:auto;border-radius:", 453, 29, true);
            WriteAttributeValue(" ", 481, "4px;", 482, 5, true);
            EndWriteAttribute();
            WriteLiteral(" class=\"SelectBorder\"></div>\r\n        </td>\r\n        <td align=\"center\" style=\"padding:0px 6px;\" valign=\"middle\">\r\n            <div style=\"margin-bottom:12px;\"><button type=\"button\" class=\"mybutton\" onclick=\"add();\">添加</button></div>\r\n            <div style=\"margin-bottom:12px;\"><button type=\"button\" class=\"mybutton\" onclick=\"del();\">删除</button></div>\r\n            <div style=\"margin-bottom:12px;\"><button type=\"button\" class=\"mybutton\" onclick=\"confirm1();\">确定</button></div>\r\n            <div><button class=\"mybutton\" type=\"button\" onclick=\"win.close();\">取消</button></div>\r\n        </td>\r\n        <td valign=\"top\">\r\n            <div id=\"SelectNote\" class=\"SelectBorder\"");
            // Style of the SelectNote box above the chosen list: 200px wide (120px on mobile) with
            // a fixed 40px height. del() resets its text after an item is removed.
            BeginWriteAttribute("style", " style=\"", 1160, "\"", 1266, 7);
            WriteAttributeValue("", 1168, "width:", 1168, 6, true);
#line 17 "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml"
WriteAttributeValue("", 1174, ismobile ? "120" : "200", 1174, 23, false);

#line default
#line hidden
            WriteAttributeValue("", 1197, "px;", 1197, 3, true);
            WriteAttributeValue(" ", 1200, "height:40px;", 1201, 13, true);
            WriteAttributeValue(" ", 1213, "overflow:auto;", 1214, 15, true);
            WriteAttributeValue(" ", 1228, "margin-bottom:5px;border-radius:", 1229, 33, true);
            WriteAttributeValue(" ", 1261, "4px;", 1262, 5, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                <span style=\"color:#757575;\">单击已选择项可显示该项详细信息</span>\r\n            </div>\r\n            <div id=\"SelectDiv\"");
            // Chosen-items box SelectDiv, 200 by 367px, or 120 by 255px on mobile. add() appends
            // to it and confirm1() reads every div inside it, so its contents are the whole
            // selection state.
            BeginWriteAttribute("style", " style=\"", 1390, "\"", 1498, 8);
            WriteAttributeValue("", 1398, "width:", 1398, 6, true);
#line 20 "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml"
WriteAttributeValue("", 1404, ismobile ? "120" : "200", 1404, 23, false);

#line default
#line hidden
            WriteAttributeValue("", 1427, "px;", 1427, 3, true);
            WriteAttributeValue(" ", 1430, "height:", 1431, 8, true);
#line 20 "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml"
WriteAttributeValue("", 1438, ismobile ? "255" : "367", 1438, 23, false);

#line default
#line hidden
            WriteAttributeValue("", 1461, "px;", 1461, 3, true);
            WriteAttributeValue(" ", 1464, "overflow:auto;border-radius:", 1465, 29, true);
            WriteAttributeValue(" ", 1493, "4px;", 1494, 5, true);
            EndWriteAttribute();
            WriteLiteral(" class=\"SelectBorder\">\r\n                ");
#line 21 "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml"
           // Preselected items are written unencoded so they arrive as markup. For confirm1() to
           // read them and for the single-selection check in add() to count them, each must be a
           // div carrying a value attribute, with its title as text.
           Write(Html.Raw(ViewData["defaults"]));

#line default
#line hidden
            WriteLiteral("\r\n            </div>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<script type=\"text/javascript\">\r\n    var ismore = \'");
#line 26 "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml"
            // Each setting is written inside a single-quoted script string, and a missing entry
            // becomes an empty string. A restriction is switched on only by the literal "0" (or,
            // for ismore, also "false" in any case), so empty values leave multi-selection, parent
            // nodes and the root all allowed.
            Write(ViewData["ismore"]);

#line default
#line hidden
            WriteLiteral("\';//是否可以多选\r\n    var isparent = \'");
#line 27 "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml"
               Write(ViewData["isparent"]);

#line default
#line hidden
            WriteLiteral("\';//是否可以选择有子节点的节点\r\n    var ischild = \'");
#line 28 "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml"
              Write(ViewData["ischild"]);

#line default
#line hidden
            WriteLiteral("\';//是否加载所有下级节点\r\n    var isroot = \'");
#line 29 "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml"
             Write(ViewData["isroot"]);

#line default
#line hidden
            WriteLiteral("\';//是否可以选择根节点\r\n    var root = \'");
#line 30 "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml"
           Write(ViewData["root"]);

#line default
#line hidden
            WriteLiteral("\';\r\n    var eid = \'");
#line 31 "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml"
          // eid names the field in the opener page that receives the comma-joined values; the
          // field named eid + "_text" receives the titles.
          Write(ViewData["eid"]);

#line default
#line hidden
            WriteLiteral("\';\r\n    var datasource = \'\'==\'");
#line 32 "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml"
                     // The datasource value is written twice to form a conditional. With no value
                     // the script reads '' == '' ? '0' : '' and picks "0"; with 3 it reads '' ==
                     // '3' ? '0' : '3' and picks "3".
                     Write(ViewData["datasource"]);

#line default
#line hidden
            WriteLiteral("\'?\'0\':\'");
#line 32 "/Areas/LorbeRiaCore/Views/Controls/Dictionary_Index.cshtml"
                                                   Write(ViewData["datasource"]);

#line default
#line hidden
            // Builds the tree once the DOM is ready. Source "0", and any value not listed, loads
            // ../Dictionary/Tree1 with root and ischild in the query. "1" loads GetJson_SQL, "2"
            // loads from url0 and refreshes from url1, and "3" loads GetJson_Table with the table
            // and field names. Every branch sends single clicks to click() and double clicks to
            // dblclick().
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
            // click() only stores the node. add() then rejects, in this order: no current node, a
            // second item in single-selection mode, a node already in the chosen list, a root node
            // (type "0") when isroot is "0", and a node with children when isparent is "0".
            // Double-clicking a tree node runs click() and then add().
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
            // The new div keeps the node id in its value attribute and the title as its text.
            // Clicking it marks it as currentDel, and double-clicking it removes it at once
            // through del().
            WriteLiteral(@"       return;
        }

        $(""#SelectDiv"").append($('<div onclick=""currentDel=this;showinfo($(this).attr(\'value\'));"" class=""selectorDiv"" ondblclick=""currentDel=this;del();""></div>').attr(""value"", value).text(current.title));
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
            // Worked example for confirm1: chosen items with values 3 and 7 and titles A and B set
            // the eid field to "3,7" and the eid_text field to "A、B". change() is fired on the
            // text field only when it has an onchange attribute, and any error it throws is caught
            // and dropped before the window closes.
            WriteLiteral(@"getOpenerElement(eid);
        var ele1 = win.getOpenerElement(eid + ""_text"");

        if (ele != null && ele.size() > 0) {
            ele.val(value.join(','));
        }
        if (ele1 != null && ele1.size() > 0) {
            ele1.val(title.join('、'));
            if(ele1.attr(""onchange"")){
                try {
                    ele1.change();
                } catch (e) {
                }
            }
        }
        
        win.close();
    }
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are assigned when the page is activated, before
        /// ExecuteAsync runs. Of them, this page uses only Html, for Html.Raw.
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
