/*
 * Renders an icon picker dialog with two tabs. The font tab is built on the server from dictionary
 * entries, and the image tab is filled in the browser. ExecuteAsync reads the icon groups under
 * the "system_fontawesome" key and writes, for each group, a heading and a table that lays its
 * child entries out four per row. Each cell's onclick records the entry title as the current
 * selection. The embedded script keeps that selection in page-level variables shared by both tabs
 * and loads image files over AJAX from SelectIco_File using the "source" view data. OK_Click then
 * writes the chosen value into the opener's element named by the "id" view data and closes the
 * window.
 */
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    /// <summary>
    /// Ties the page class to its view path with a SHA1 checksum of that source.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"0ff4c927d9e418ad30b87953567ceb35b436abe5", @"/Areas/LorbeRiaCore/Views/Controls/SelectIco_Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_Controls_SelectIco_Index : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        /// <summary>
        /// Writes the page in document order. Each BeginContext/EndContext pair brackets one
        /// literal or expression write with its offset and length in the view source, and the
        /// boolean flag marks literal text.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 4, true);
            WriteLiteral("    ");
            EndContext();

            // One Dictionary service instance handles both the group lookup here and the per-group
            // child lookups in the loop below, so a render makes one GetChilds call plus one per
            // group.
            LorbeRia.Business.Dictionary service = new LorbeRia.Business.Dictionary();
            List<LorbeRia.Model.Dictionary> fonds = service.GetChilds("system_fontawesome");
            BeginContext(160, 992, true);
            WriteLiteral(@"    <style type=""text/css"">
        .fileItem1 { text-align: center; float: left; display: inline-block; margin: 5px 7px 5px 7px; cursor: pointer; width: 93px; height: 40px; overflow: hidden; }
            .fileItem1 span { line-height: 25px; padding: 2px 2px 2px 2px; -moz-user-select: none; color: #555; }
        .fileItem2 { text-align: center; }
            .fileItem2 span { background: #ccc; padding: 2px 2px 2px 2px; color: #fff; }
        .fontItem1 { }
            .fontItem1 span { color: #333; }
        .fontItem2 { text-align: left; }
            .fontItem2 span { background: #3499f0; padding: 2px 2px 2px 2px; color: #fff; }
            .fontItem2 i { color: red; }
    </style>
    <div id=""tabdiv"">
        <div id=""div_font"" title=""字体图标"">
            <div style=""height:374px;overflow:auto; padding:10px;"">
                <table width=""100%"" cellpadding=""0"" cellspacing=""0"" border=""0"" align=""center"">
                    <tr>
                        <td>
");
            EndContext();
#line 36 "SelectIco_Index.cshtml"
                       // Each group becomes a bold heading followed by its own table of tiles; a
                       // group with no children still gets a heading and an empty table.
                       foreach (LorbeRia.Model.Dictionary font in fonds)
                        {
                            // Children are sorted by Title so the tiles appear alphabetically;
                            // OrderBy is stable, so equal titles keep the order GetChilds
                            // returned.
                            List<LorbeRia.Model.Dictionary> items = service.GetChilds(font.Id).OrderBy(p => p.Title).ToList();

#line default
#line hidden
            BeginContext(1346, 138, true);
            WriteLiteral("                                <div>\r\n                                    <div style=\"font-size:14px; font-weight:bold; margin-top:6px;\">");
            EndContext();
            BeginContext(1485, 10, false);
#line 41 "SelectIco_Index.cshtml"
                                                                                         // Write HTML-encodes the group title, so markup
                                                                                         // inside a title is shown as text.
                                                                                         Write(font.Title);

#line default
#line hidden
            EndContext();
            BeginContext(1495, 250, true);
            WriteLiteral("</div>\r\n                                    <div style=\"border:0px solid #ccc; padding-top:6px; overflow:auto; width:100%; text-align:center;\">\r\n                                        <table width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\">\r\n");
            EndContext();
#line 44 "SelectIco_Index.cshtml"
                                         // The outer loop starts one table row per pass, but i is
                                         // also advanced inside the row, so each pass consumes up
                                         // to four items rather than one.
                                         for (int i = 0; i < items.Count; i++)
                                        {

#line default
#line hidden
            BeginContext(1876, 63, true);
            WriteLiteral("                                                <tr style=\"\">\r\n");
            EndContext();
#line 46 "SelectIco_Index.cshtml"
                                              
                                                for (int j = 0; j < 4; j++)
                                                {
                                                    // At j equal to 0 the outer loop has already placed
                                                    // i on the row's first item. Later cells step i
                                                    // forward themselves, and the outer i++ after the
                                                    // row moves past the row's last item.
                                                    if (j > 0) i++;
                                                    // With 6 items, the first row takes i 0 to 3 and the
                                                    // outer step makes i 4. The second row takes 4 and
                                                    // 5, reaches i 6 at j 2, writes 4 minus 2 = 2 empty
                                                    // cells and breaks. The outer loop then ends at i 7,
                                                    // so every row has four cells.
                                                    if (i >= items.Count)
                                                    {
                                                        if (j > 0)
                                                        {
                                                            for (int n = 0; n < 4 - j; n++)
                                                            {

#line default
#line hidden
            BeginContext(2575, 98, true);
            WriteLiteral("                                                                    <td style='width:20%;'></td>\r\n");
            EndContext();
#line 58 "SelectIco_Index.cshtml"
                                                            }
                                                        }
                                                        break;
                                                    }
                                                    LorbeRia.Model.Dictionary item = items[i];

#line default
#line hidden
            BeginContext(3010, 251, true);
            // Each tile carries data-type icon so the click handler can find and unhighlight every
            // tile in the font tab at once.
            WriteLiteral("                                                        <td style=\"text-align:left; width:20%; height:26px; overflow:hidden;\">\r\n                                                            <div class=\"fontItem1\" data-type=\"icon\" style=\"cursor:pointer;\"");
            EndContext();
            // The onclick handler removes the highlight class from every icon tile under div_font
            // and highlights the clicked one. It sets curSelectName and curSelectPath both to the
            // item title and curType to 1, so OK_Click treats the choice as a font icon.
            BeginWriteAttribute("onclick", " onclick=\"", 3261, "\"", 3433, 5);
            WriteAttributeValue("", 3271, "$(\'[data-type=\\\'icon\\\']\',$(\'#div_font\')).removeClass(\'fontItem2\');$(this).addClass(\'fontItem2\');curSelectName=\'", 3271, 111, true);
#line 67 "SelectIco_Index.cshtml"
// The title is JavaScript-encoded because it lands inside a single-quoted script string within the
// attribute; a null title becomes an empty string.
WriteAttributeValue("", 3382, JavaScriptEncoder.Default.Encode(item.Title ?? ""), 3382, 11, false);

#line default
#line hidden
            WriteAttributeValue("", 3393, "\';curSelectPath=\'", 3393, 17, true);
#line 67 "SelectIco_Index.cshtml"
WriteAttributeValue("", 3410, JavaScriptEncoder.Default.Encode(item.Title ?? ""), 3410, 11, false);

#line default
#line hidden
            WriteAttributeValue("", 3421, "\';curType=1;", 3421, 12, true);
            EndWriteAttribute();
            BeginContext(3434, 69, true);
            WriteLiteral(">\r\n                                                                <i");
            EndContext();
            // The class attribute joins fa and the title with a space, so the title itself serves
            // as the icon's class name; WriteAttributeValue HTML-encodes it.
            BeginWriteAttribute("class", " class=\"", 3503, "\"", 3525, 2);
            WriteAttributeValue("", 3511, "fa", 3511, 2, true);
#line 68 "SelectIco_Index.cshtml"
WriteAttributeValue(" ", 3513, item.Title, 3514, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(3526, 119, true);
            WriteLiteral(" style=\"font-size:20px; margin-right:4px;\"></i>\r\n                                                                <span>");
            EndContext();
            BeginContext(3646, 10, false);
#line 69 "SelectIco_Index.cshtml"
                                                                             // The visible label is the same title, HTML-encoded
                                                                             // by Write.
                                                                             Write(item.Title);

#line default
#line hidden
            EndContext();
            BeginContext(3656, 140, true);
            WriteLiteral("</span>\r\n                                                            </div>\r\n                                                        </td>\r\n");
            EndContext();
#line 72 "SelectIco_Index.cshtml"
                                                }

#line default
#line hidden
            BeginContext(3851, 55, true);
            WriteLiteral("                                                </tr>\r\n");
            EndContext();
#line 74 "SelectIco_Index.cshtml"
                                        }

#line default
#line hidden
            BeginContext(3953, 134, true);
            WriteLiteral("                                        </table>\r\n                                    </div>\r\n                                </div>\r\n");
            EndContext();
#line 77 "SelectIco_Index.cshtml"
                        }

#line default
#line hidden
            BeginContext(4118, 849, true);
            WriteLiteral(@"                        </td>
                    </tr>
                </table>
            </div>
        </div>
        <div id=""div_img"" title=""图片图标"">
            <table width=""100%"" cellpadding=""0"" cellspacing=""0"" border=""0"" align=""center"">
                <tr>
                    <td>
                        <div id=""selectList"" style=""padding-top:6px; overflow:auto; height: 388px; width:100%; text-align:center;""></div>
                    </td>
                </tr>
            </table>
        </div>
    </div>
    <div class=""buttondiv"">
        <input type=""button"" id=""btnOK"" onclick=""OK_Click();"" value="" 确 定 "" class=""mybutton"" />
        <input type=""button"" id=""btnCancel"" onclick=""new RoadUI.Window().close();"" value="" 取 消 "" class=""mybutton"" />
    </div>
    <script type=""text/javascript"">
    var path = '");
            EndContext();
            BeginContext(4968, 18, false);
#line 107 "SelectIco_Index.cshtml"
           // The source value is JavaScript-encoded and written raw into a single-quoted script
           // string. Convert.ToString turns a missing view-data entry into an empty string, so
           // getFiles then requests an empty path.
           WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["source"])));

#line default
#line hidden
            EndContext();
            BeginContext(4986, 18, true);
            WriteLiteral("\';\r\n    var id = \'");
            EndContext();
            BeginContext(5005, 14, false);
#line 108 "SelectIco_Index.cshtml"
         // The id names the element in the opener window that OK_Click fills; it is encoded the
         // same way as the source value.
         WriteLiteral(JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["id"])));

#line default
#line hidden
            EndContext();
            BeginContext(5019, 2441, true);
            // curSelectName, curSelectPath and curType are the selection state written by both
            // tabs' click handlers and read by OK_Click. curType starts at 0, and only the font
            // tiles set it to 1. OK_Click writes curSelectPath into the opener element only when
            // that element exists, resets its padding and background image only for curType 1, and
            // closes the window in every case.
            WriteLiteral(@"';
    var curSelectName = '';
    var curSelectPath = '';
    var curType = 0;
    var icoTree = null;
    $(function ()
    {
        new RoadUI.Tab({ id: ""tabdiv"", replace: true, contextmenu: false, dblclickclose: false });
        getFiles(path);
    });
    function OK_Click()
    {
        var win = new RoadUI.Window();
        var ele = win.getOpenerElement(id);
        if (ele != null && ele.size() > 0)
        {
            $(ele).val(curSelectPath);
            if (1 == curType)
            {
                $(ele).css({ ""padding-left"": ""3px"", ""background-image"": """" });
                //$(ele).text('<i class=""fa ' + curSelectPath + '""></i>');
                //$(ele).before();
            }
            else
            {
                //$(ele).css({ ""background-image"": ""url("" + RoadUI.Core.rooturl() + curSelectPath + "")"", ""padding-left"": ""23px"" });
            }
        }
        win.close();
    }

    function getFiles(folderValue)
    {
        $.ajax({
      ");
            // getFiles asks SelectIco_File for an XML listing with caching off and passes the
            // result to showFiles. showFiles empties the image list and returns on a null or
            // childless document. Otherwise it builds one tile per node whose path attribute is
            // non-empty: a click stores the title and path1 as the selection, and a double click
            // confirms it.
            WriteLiteral("      type: \"get\", url: \"SelectIco_File?path=\" + folderValue, dataType: \"xml\", async: true, cache: false,\r\n            success: function (xml) { showFiles(xml); }\r\n        });\r\n    }\r\n    var showFiles = function (xmlDom)\r\n    {\r\n        $element = $(\"#selectList\");\r\n        $element.children().remove();\r\n        if (xmlDom == null || xmlDom.documentElement.childNodes.length == 0)\r\n        {\r\n            return;\r\n        }\r\n        nodeList = xmlDom.documentElement.childNodes;\r\n        for (var i = 0; i < nodeList.length; i++)\r\n        {\r\n            var title = getNodeAtt(nodeList[i], \"title\");\r\n            var path = getNodeAtt(nodeList[i], \"path\");\r\n            var path1 = getNodeAtt(nodeList[i], \"path1\");\r\n            if (path == \"\") { continue; }\r\n\r\n            var $item = $('<div class=\"fileItem1\" ondblclick=\"OK_Click();\"></div>').attr('title', title).data('title', title).data('path1', path1);\r\n            $item.on('click', function ()\r\n            {\r\n                $('#selectList').children().removeClass('fileItem2'); $(this).addClass('fileItem2'); curSelectName = $(this).data('title'); curSelectPath = $(this).data('path1');\r\n            });\r\n            $item.append($('<img border=\"0\" />').attr('src', path)).append('<br/>').append($('<span onselectstart=\"return false\" ></span>').text(title));\r\n            $element.append($item);\r\n");
            // getNodeAtt trims the attribute value and returns an empty string when the attribute
            // is missing, so a node without a path is skipped by showFiles.
            WriteLiteral("        }\r\n    }\r\n    var getNodeAtt = function (node, att)\r\n    {\r\n        try { return $.trim(node.attributes.getNamedItem(att).nodeValue); } catch (e) { return ''; }\r\n    }\r\n    </script>\r\n\r\n");
            EndContext();
#line 170 "SelectIco_Index.cshtml"
  
    

#line default
#line hidden
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked with RazorInject are assigned when the page is activated, before
        /// ExecuteAsync runs.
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
