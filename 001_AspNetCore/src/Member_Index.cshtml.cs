/*
 * Renders a two-pane picker dialog as HTML plus an inline script. On the left are a search box and
 * a tree of organization or work-group nodes. A middle column holds action buttons, and on the
 * right is a list of chosen items. ExecuteAsync first reads ismobile and ischangetype from
 * ViewData, which set pixel sizes and decide whether the search and view-switch controls are
 * disabled. It then writes the markup in document order. The selection rules reach the script as
 * JavaScript variables taken from ViewData: allowed node types, single or multiple choice, value
 * prefixes and the target element id. The script loads the tree from ../Organize/Tree1, moves
 * nodes into SelectDiv through add, and on confirm writes comma-joined values and titles back into
 * the opener's fields.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line 1 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"

    #line default
    #line hidden
    #line 2 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"

    #line default
    #line hidden
    #line 3 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"

    #line default
    #line hidden
    #line 4 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"

    #line default
    #line hidden
    #line 5 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"

    #line default
    #line hidden
    /// <summary>
    /// Records a SHA1 checksum of the .cshtml file at the given path, which the Razor hosting
    /// runtime can compare against that file.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"4d563f7dd21c9d5390ed226190ad3463ebe13cb5", @"/Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_Controls_Member_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in one synchronous pass with no awaits, which is why warning 1998
        /// is suppressed around this method.
        /// </summary>
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#line 6 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
  
    // ismobile is true only when the entry's string form is exactly "1". Both this key and
    // ischangetype must be present, since ToString on a missing entry throws
    // NullReferenceException.
    var ismobile = ("1".Equals(ViewData["ismobile"].ToString()));
    // ischangetype is true only for "0". When true, the search box, the search button and both
    // view radios are rendered disabled, and the placeholder is left empty.
    var ischangetype = "0".Equals(ViewData["ischangetype"].ToString());

#line default
#line hidden
            // Creates the RoadUI.Window instance win, which confirm1 uses to reach the opener's
            // elements and which the cancel button uses to close the dialog.
            WriteLiteral("<style type=\"text/css\">\r\n    body { overflow: hidden; }\r\n</style>\r\n<script type=\"text/javascript\">\r\n    var win = new RoadUI.Window();\r\n</script>\r\n<table border=\"0\" cellpadding=\"0\" cellspacing=\"0\" align=\"center\" style=\"margin-top:4px;\">\r\n    <tr>\r\n        <td valign=\"top\">\r\n            <div style=\"margin-bottom:4px;\">\r\n                <input type=\"text\" class=\"mytext\" ");
#line 18 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
                                             // The false branch writes a single space so the
                                             // following id attribute stays separated from the
                                             // class attribute.
                                             Write(ischangetype ? "disabled='disabled' " : " ");

#line default
#line hidden
            WriteLiteral(" id=\"searchtext\" placeholder=\"");
#line 18 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
                                                                                                            Write(ischangetype ? "" : "输入关键字可查询");

#line default
#line hidden
            WriteLiteral("\" style=\"width:");
#line 18 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
                                                                                                                                               // Search box width is 123px on mobile and 175px
                                                                                                                                               // otherwise; for example, ismobile "1" yields
                                                                                                                                               // style="width:123px;".
                                                                                                                                               Write(ismobile ? "123" : "175");

#line default
#line hidden
            WriteLiteral("px;\" /><input type=\"button\" class=\"mybutton\" ");
#line 18 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
                                                                                                                                                                                          Write(ischangetype ? "disabled='disabled' " : " ");

#line default
#line hidden
            // Radio 0 is checked by default, matching the showtype=0 tree that the script loads on
            // document ready.
            WriteLiteral(" value=\"查询\" style=\"margin-left:3px;\" onclick=\"search();\" />\r\n            </div>\r\n            <div style=\"margin-bottom:4px;\"> \r\n                <input type=\"radio\" id=\"showtype_0\" value=\"0\" onclick=\"treecng(this.value)\" checked=\"checked\" ");
#line 23 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
                                                                                                                Write(ischangetype ? " disabled='disabled' " : " ");

#line default
#line hidden
            WriteLiteral(" name=\"showtype\"/><label for=\"showtype_0\">组织架构</label><input type=\"radio\" id=\"showtype_1\" value=\"1\" onclick=\"treecng(this.value)\" name=\"showtype\" ");
#line 23 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
                                                                                                                                                                                                                                                                              Write(ischangetype ? " disabled='disabled' " : " ");

#line default
#line hidden
            WriteLiteral(" /><label for=\"showtype_1\">工作组</label>\r\n            </div>\r\n            <div id=\"Organize\"");
            // The style attribute is built from 9 parts, and the last argument equals the number
            // of WriteAttributeValue calls before EndWriteAttribute. The offsets are positions in
            // the .cshtml source. With ismobile false, the result is style="width:210px;
            // height:369px; overflow:auto; border-radius: 4px;".
            BeginWriteAttribute("style", " style=\"", 1321, "\"", 1438, 9);
            WriteAttributeValue("", 1329, "width:", 1329, 6, true);
#line 26 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
// false marks a dynamic value, which is HTML-encoded when written; the parts marked true are
// written as literals.
WriteAttributeValue("", 1335, ismobile ? "159" : "210", 1335, 27, false);

#line default
#line hidden
            WriteAttributeValue("", 1362, "px;", 1362, 3, true);
            WriteAttributeValue(" ", 1365, "height:", 1366, 8, true);
#line 26 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
WriteAttributeValue("", 1373, ismobile ? "266" : "369", 1373, 27, false);

#line default
#line hidden
            WriteAttributeValue("", 1400, "px;", 1400, 3, true);
            WriteAttributeValue(" ", 1403, "overflow:auto;", 1404, 15, true);
            WriteAttributeValue(" ", 1418, "border-radius:", 1419, 15, true);
            WriteAttributeValue(" ", 1433, "4px;", 1434, 5, true);
            EndWriteAttribute();
            // The Organize div written above is the container that RoadUI.Tree fills. The buttons
            // call the script's addAll, delAll, add, del and confirm1, and cancel closes the
            // window without writing anything back.
            WriteLiteral(" class=\"SelectBorder\"></div>\r\n        </td>\r\n        <td align=\"center\" style=\"padding:0px 6px;text-align:center;\" valign=\"middle\">\r\n            <div style=\"margin-bottom:10px;\"><button type=\"button\" class=\"mybutton\" onclick=\"addAll();\">全选</button></div>\r\n            <div style=\"margin-bottom:10px;\"><button type=\"button\" class=\"mybutton\" onclick=\"delAll();\">清空</button></div>\r\n            <div style=\"margin-bottom:10px;\"><button type=\"button\" class=\"mybutton\" onclick=\"add();\">添加</button></div>\r\n            <div style=\"margin-bottom:10px;\"><button type=\"button\" class=\"mybutton\" onclick=\"del();\">删除</button></div>\r\n            <div style=\"margin-bottom:10px;\"><button type=\"button\" class=\"mybutton\" onclick=\"confirm1();\">确定</button></div>\r\n            <div><button type=\"button\" class=\"mybutton\" onclick=\"win.close();\">取消</button></div>\r\n        </td>\r\n        <td valign=\"top\">\r\n            <div id=\"SelectNote\" class=\"SelectBorder\"");
            // Seven parts build the style of the note area, which has a fixed 40px height; only
            // its width depends on ismobile (100px or 200px).
            BeginWriteAttribute("style", " style=\"", 2376, "\"", 2486, 7);
            WriteAttributeValue("", 2384, "width:", 2384, 6, true);
#line 45 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
WriteAttributeValue("", 2390, ismobile ? "100" : "200", 2390, 27, false);

#line default
#line hidden
            WriteAttributeValue("", 2417, "px;", 2417, 3, true);
            WriteAttributeValue(" ", 2420, "height:40px;", 2421, 13, true);
            WriteAttributeValue(" ", 2433, "overflow:auto;", 2434, 15, true);
            WriteAttributeValue(" ", 2448, "margin-bottom:5px;border-radius:", 2449, 33, true);
            WriteAttributeValue(" ", 2481, "4px;", 2482, 5, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                <span style=\"color:#757575;\">单击已选择项可显示该项详细信息</span>\r\n            </div>\r\n            <div id=\"SelectDiv\"");
            // Eight parts build the style of the selected-items list, which is 100x264px on mobile
            // and 200x367px otherwise.
            BeginWriteAttribute("style", " style=\"", 2610, "\"", 2726, 8);
            WriteAttributeValue("", 2618, "width:", 2618, 6, true);
#line 49 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
WriteAttributeValue("", 2624, ismobile ? "100" : "200", 2624, 27, false);

#line default
#line hidden
            WriteAttributeValue("", 2651, "px;", 2651, 3, true);
            WriteAttributeValue(" ", 2654, "height:", 2655, 8, true);
#line 49 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
WriteAttributeValue("", 2662, ismobile ? "264" : "367", 2662, 27, false);

#line default
#line hidden
            WriteAttributeValue("", 2689, "px;", 2689, 3, true);
            WriteAttributeValue(" ", 2692, "overflow:auto;border-radius:", 2693, 29, true);
            WriteAttributeValue(" ", 2721, "4px;", 2722, 5, true);
            EndWriteAttribute();
            WriteLiteral(" class=\"SelectBorder\">\r\n                ");
#line 50 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
           // Pre-selected entries are written as raw markup without encoding. confirm1 reads each
           // child div's value attribute and text, and add checks duplicates against that
           // attribute, so preset items need the same div shape to take part.
           Write(Html.Raw(ViewData["defaultValues"]));

#line default
#line hidden
            WriteLiteral("\r\n            </div>\r\n        </td>\r\n    </tr>\r\n</table>\r\n<script type=\"text/javascript\">\r\n    var isdept = \'");
#line 55 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
             // Convert.ToString turns a missing entry into an empty string. JavaScriptEncoder
             // escapes quotes and backslashes, so the value stays inside the single-quoted
             // literal. WriteLiteral emits it without a further HTML-encoding pass.
             WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["isdept"])));

#line default
#line hidden
            WriteLiteral("\';\r\n    var isunit = \'");
#line 56 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
             WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["isunit"])));

#line default
#line hidden
            WriteLiteral("\';\r\n    var isstation = \'");
#line 57 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
                WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["isstation"])));

#line default
#line hidden
            WriteLiteral("\';\r\n    var isuser = \'");
#line 58 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
             WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["isuser"])));

#line default
#line hidden
            WriteLiteral("\';\r\n    var ismore = \'");
#line 59 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
             // add treats ismore "0" or "false" (any case) as a one-item limit; any other value,
             // including empty, allows many items.
             WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["ismore"])));

#line default
#line hidden
            WriteLiteral("\';\r\n    var isall = \'");
#line 60 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
             WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["isall"])));

#line default
#line hidden
            WriteLiteral("\';\r\n    var isgroup = \'");
#line 61 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
              WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["isgroup"])));

#line default
#line hidden
            WriteLiteral("\';\r\n    var onlyunit = \'\';\r\n    var isselect = \"1\" == \"");
#line 63 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
                      // isselect becomes a JavaScript boolean, true only when the entry is exactly
                      // 1, and is passed to the tree as showselect.
                      WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["isselect"])));

#line default
#line hidden
            WriteLiteral("\";\r\n    var eid = \'");
#line 64 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
          // eid names the opener element: confirm1 writes the joined values to eid and the joined
          // titles to eid + "_text".
          WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["eid"])));

#line default
#line hidden
            WriteLiteral("\';\r\n    var rootid = \'");
#line 65 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
             WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["rootid"])));

#line default
#line hidden
            WriteLiteral("\';\r\n    var values = \'");
#line 66 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
             WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["values"])));

#line default
#line hidden
            WriteLiteral("\';\r\n    var userBefor = \'");
#line 67 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
                // userprefix becomes userBefor, which add prepends to the ids of type 4 nodes.
                WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["userprefix"])));

#line default
#line hidden
            WriteLiteral("\';\r\n    var userBefor1 = \'");
#line 68 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
                 // relationprefix becomes userBefor1, which add prepends to the ids of type 6
                 // nodes.
                 WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["relationprefix"])));

#line default
#line hidden
            WriteLiteral("\';\r\n    var userWorkGroup = \'");
#line 69 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
                    // workgroupprefix becomes userWorkGroup, which add prepends to the ids of type
                    // 5 nodes.
                    WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["workgroupprefix"])));

#line default
#line hidden
            WriteLiteral("\';\r\n    var ismobile = \'1\' == \'");
#line 70 "../Areas/LorbeRiaCore/Views/Controls/Member_Index.cshtml"
                    WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["ismobile"])));

#line default
#line hidden
            // treecng and search build a new RoadUI.Tree in the same Organize div rather than
            // filtering the existing one, and search appends the trimmed keyword through
            // encodeURIComponent. current holds the last clicked node and is reset to null for
            // type -1. isClick and clickCount limit each user action to at most one alert.
            WriteLiteral(@"';
    var orgTree = null;
    var current = null;
    var currentDel = null;
    var isClick = false;
    var clickCount = 0;
    $(function ()
    {
        orgTree = new RoadUI.Tree({
            id: ""Organize"", path: ""../Organize/Tree1?showtype=0&isall="" + isall + ""&onlyunit="" + onlyunit + ""&rootid="" + rootid, refreshpath: ""../Organize/TreeRefresh?showtype=0"",
            onclick: click, ondblclick: dblclick, showselect: isselect
        });
    });

    function treecng(val)
    {
        if (!val)
        {
            val = $(""#showtype"").val();
        }
        orgTree = new RoadUI.Tree({
            id: ""Organize"", path: ""../Organize/Tree1?showtype="" + val + ""&isall="" + isall + ""&onlyunit="" + onlyunit + ""&rootid="" + rootid, refreshpath: ""../Organize/TreeRefresh?showtype="" + val,
            onclick: click, ondblclick: dblclick, showselect: isselect
        });
    }

    function search()
    {
        var value = $.trim($(""#searchtext"").val());
        var val = $(""input[name='sho");
            // The script continues across several WriteLiteral calls that split it at arbitrary
            // points, even inside a selector. Only the joined output matters, so edits must keep
            // the pieces contiguous. addAll resets clickCount once and then calls add(true) per
            // node. Because noAlert skips the reset, the first rejected node alerts and sets
            // clickCount to 1. For example, with three nodes of which two are disallowed, exactly
            // one alert appears.
            WriteLiteral(@"wtype']:checked"").val();
        orgTree = new RoadUI.Tree({
            id: ""Organize"", path: ""../Organize/Tree1?showtype="" + val + ""&isall="" + isall + ""&onlyunit="" + onlyunit + ""&rootid="" + rootid + ""&searchword="" + encodeURIComponent(value), refreshpath: ""../Organize/TreeRefresh?showtype="" + val,
            onclick: click, ondblclick: dblclick, showselect: isselect
        });
    }

    function click(json)
    {
        if (json.type == -1) {
            current = null;
            return;
        }
        current = json;
    }
    function dblclick(json)
    {
        click(json);
        add();
    }
    function addAll()
    {
        isClick = true;
        clickCount = 0;
        $("".tree_div"", $(""#Organize"")).each(function ()
        {
            var jid = $(this).data(""json"");
            if (jid)
            {
                current = jid;
                add(true);
            }
        });
    }
    function delAll()
    {
        $(""#SelectDiv"").html('');
       ");
            // add checks in this order: nothing selected, then the one-item limit, then the
            // per-type permission flags, then duplicates. The first failing check returns and, for
            // a click, shows its alert.
            WriteLiteral(@" $(""input[type='checkbox']"", $(""#Organize"")).prop('checked', false);
    }
    function add(noAlert)
    {
        if (!noAlert)
        {
            isClick = true;
            clickCount = 0;
        }
        if (!current || current.type == -1)
        {
            if (isClick && clickCount == 0)
            {
                alert(""没有选择要添加的项"");
                clickCount = 1;
            }
            return;
        }
        
        if ((""0"" == ismore || ""false"" == ismore.toLowerCase()) && $(""#SelectDiv"").children(""div"").size() >= 1)
        {
            if (isClick && clickCount == 0)
            {
                alert(""当前设置最多只能选择一项!"");
                clickCount = 1;
            }
            return;
        }
        if (current.type == 1 && (""0"" == isunit || ""false"" == isunit.toLowerCase()))
        {
            if (isClick && clickCount == 0)
            {
                alert(""当前设置不允许选择单位!"");
                clickCount = 1;
            }
            return");
            // Each type flag blocks only when it is "0" or "false" in any case. An empty flag (a
            // missing ViewData entry) therefore allows that type.
            WriteLiteral(@";
        }
        if (current.type == 2 && (""0"" == isdept || ""false"" == isdept.toLowerCase()))
        {
            if (isClick && clickCount == 0)
            {
                alert(""当前设置不允许选择部门!"");
                clickCount = 1;
            }
            return;
        }
        if (current.type == 3 && (""0"" == isstation || ""false"" == isstation.toLowerCase()))
        {
            if (isClick && clickCount == 0)
            {
                alert(""当前设置不允许选择岗位!"");
                clickCount = 1;
            }
            return;
        }
        if ((current.type == 4 || current.type == 6) && (""0"" == isuser || ""false"" == isuser.toLowerCase()))
        {
            if (isClick && clickCount == 0)
            {
                alert(""当前设置不允许选择人员!"");
                clickCount = 1;
            }
            return;
        }
        if (current.type == 5 && (""0"" == isgroup || ""false"" == isgroup.toLowerCase()))
        {
            if (isClick && clickCount == 0)
   ");
            // The duplicate check uses a value$= suffix match because stored values may carry a
            // prefix before the id. Each appended div sets currentDel and loads its note on click,
            // and is removed on double-click.
            WriteLiteral(@"     {
                alert(""当前设置不允许选择工作组!"");
                clickCount = 1;
            }
            return;
        }

        if ($(""#SelectDiv div[value$='"" + current.id + ""']"").size() > 0)
        {
            if (isClick && clickCount == 0)
            {
                alert(current.title.removeHtml() + ""已经选择了!"");
                clickCount = 1;
            }
            return;
        }
        var value = current.id;
        if (current.type == 4)
        {
            value = userBefor + value;
        }
        else if (current.type == 6)
        {
            value = userBefor1 + value;
        }
        else if (current.type == 5)
        {
            value = userWorkGroup + value;
        }
        $(""#SelectDiv"").append('<div onclick=""currentDel=this;showinfo(\'' + value + '\');"" class=""selectorDiv"" ondblclick=""currentDel=this;del();"" value=""' + value + '"">' + current.title + '</div>');
    }
    function showinfo(id)
    {
        $.ajax({
            u");
            // showinfo fetches Member_GetNote with the stored value asynchronously and with
            // caching, then puts the returned HTML into SelectNote. del unchecks the tree checkbox
            // whose value equals the stored value with its first 'u_' and first 'w_' removed. It
            // then restores the note text after a 1 ms timeout. confirm1 collects values and texts
            // in list order.
            WriteLiteral(@"rl: 'Member_GetNote?id=' + id, async: true, cache: true, success: function (txt)
            {
                $(""#SelectNote"").html(txt);
            }
        });
    }
    function del()
    {
        if (!currentDel)
        {
            alert(""没有选择要删除的项"");
            return;
        }
        $(currentDel).remove();
        $(""input[type='checkbox'][value='"" + $(currentDel).attr(""value"").replace('u_', """").replace('w_', '') + ""']"", $(""#Organize"")).prop('checked', false);
        window.setTimeout('$(""#SelectNote"").html(\'<span style=""color:#ccc;"">单击已选择项可显示该项详细信息</span>\')', 1);
    }
    function confirm1()
    {
        var value = [];
        var title = [];
        var objs = $(""#SelectDiv div"");
        for (var i = 0; i < objs.size(); i++)
        {
            value.push(objs.eq(i).attr(""value""));
            title.push(objs.eq(i).text());
        }

        var ele = win.getOpenerElement(eid);
        var ele1 = win.getOpenerElement(eid + ""_text"");
        if (ele !=");
            // Each opener element is written only if it exists. The change event fires only when
            // the text field has an onchange attribute, and any exception from it is swallowed so
            // win.close still runs.
            WriteLiteral(@" null && ele.size() > 0) {
            ele.val(value.join(','));
        }
        if (ele1 != null && ele1.size() > 0)
        {
            ele1.val(title.join(','));
            if (ele1.attr(""onchange""))
            {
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
        /// These properties are assigned through RazorInject before ExecuteAsync runs; only Html is
        /// used on this page, for Html.Raw.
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
