#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"447b49da6c132fdf15fdee6187e13a8abcb776bc", @"/Areas/LorbeRiaCore/Views/Controls/SelectIco_Index.cshtml")]
    public class Areas_LorbeRiaCore_Views_Controls_SelectIco_Index : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#line 2 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
  
    var dictionary = new LorbeRia.Business.Dictionary();
    List<LorbeRia.Model.Dictionary> ico = dictionary.GetChilds("system_fontawesome");

#line default
#line hidden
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
");
#line 17 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
         if ("1".Equals(ViewData["isfont"].ToString()))
        {

#line default
#line hidden
            WriteLiteral(@"            <div id=""div_font"" title=""字体图标"">
                <div style=""height:364px;overflow:auto; padding:10px;"">
                    <table width=""100%"" cellpadding=""0"" cellspacing=""0"" border=""0"" align=""center"">
                        <tr>
                            <td>
");
#line 25 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
                                 foreach (LorbeRia.Model.Dictionary d1 in ico)
                                {
                                    List<LorbeRia.Model.Dictionary> d2s = dictionary.GetChilds(d1.Id).OrderBy(p => p.Title).ToList();

#line default
#line hidden
            WriteLiteral("                                    <div>\r\n                                        <div style=\"font-size:14px; font-weight:bold; margin-top:6px;\">");
#line 27 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
                                                                                                 Write(d1.Title);

#line default
#line hidden
            WriteLiteral("</div>\r\n                                        <div style=\"border:0px solid #ccc; padding-top:6px; overflow:auto; width:100%; text-align:center;\">\r\n                                            <table width=\"100%\" cellpadding=\"0\" cellspacing=\"0\" border=\"0\">\r\n");
#line 29 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
                                                 for (int i = 0; i < d2s.Count; i += 4)
                                                {

#line default
#line hidden
            WriteLiteral("                                                    <tr");
            BeginWriteAttribute("style", " style=\"", 2051, "\"", 2059, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n");
#line 31 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
                                                         for (int j = 0; j < 4; j++)
                                                        {
                                                            if (i + j >= d2s.Count)
                                                            {
                                                                for (int k = 0; k < 4 - j; k++)
                                                                {
                                                                    WriteLiteral("                                                                        <td style='width:20%;'></td>\r\n");
                                                                }
                                                                break;
                                                            }
                                                            LorbeRia.Model.Dictionary d2 = d2s[i + j];

#line default
#line hidden
            WriteLiteral("                                                            <td style=\"text-align:left; width:20%; height:36px; overflow:hidden;\">\r\n                                                                <div class=\"fontItem1\" data-type=\"icon\" style=\"cursor:pointer;\"");
            BeginWriteAttribute("onclick", " onclick=\"", 3389, "\"", 3561, 5);
            WriteAttributeValue("", 3399, "$(\'[data-type=\\\'icon\\\']\',$(\'#div_font\')).removeClass(\'fontItem2\');$(this).addClass(\'fontItem2\');curSelectName=\'", 3399, 111, true);
#line 34 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
WriteAttributeValue("", 3510,              JavaScriptEncoder.Default.Encode(d2.Title ?? string.Empty), 3510, 11, false);

#line default
#line hidden
            WriteAttributeValue("", 3521, "\';curSelectPath=\'", 3521, 17, true);
#line 34 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
WriteAttributeValue("", 3538,                                                                                                                                                                                                                   JavaScriptEncoder.Default.Encode(d2.Title ?? string.Empty), 3538, 11, false);

#line default
#line hidden
            WriteAttributeValue("", 3549, "\';curType=1;", 3549, 12, true);
            EndWriteAttribute();
            WriteLiteral(">\r\n                                                                    <i");
            BeginWriteAttribute("class", " class=\"", 3635, "\"", 3657, 2);
            WriteAttributeValue("", 3643, "fa", 3643, 2, true);
#line 35 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
WriteAttributeValue(" ", 3645,    d2.Title, 3646, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" style=\"font-size:20px; margin-right:4px;\"></i>\r\n                                                                    <span>");
#line 36 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
                                                                     Write(d2.Title);

#line default
#line hidden
            WriteLiteral("</span>\r\n                                                                </div>\r\n                                                            </td>\r\n");
#line 39 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
                                                        }

#line default
#line hidden
            WriteLiteral("                                                    </tr>\r\n");
#line 41 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
                                                }

#line default
#line hidden
            WriteLiteral("                                            </table>\r\n                                        </div>\r\n                                    </div>\r\n");
#line 45 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
                                }

#line default
#line hidden
            WriteLiteral("                            </td>\r\n                        </tr>\r\n                    </table>\r\n                </div>\r\n            </div>\r\n");
#line 50 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
        }

#line default
#line hidden
#line 51 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
         if ("1".Equals(ViewData["isimg"].ToString()))
        {

#line default
#line hidden
            WriteLiteral(@"            <div id=""div_img"" title=""图片图标"">
                <table width=""100%"" cellpadding=""0"" cellspacing=""0"" border=""0"" align=""center"">
                    <tr>
                        <td>
                            <div id=""selectList"" style=""padding-top: 6px; overflow: auto; height: 378px; width: 100%; text-align: center;""></div>
                        </td>
                    </tr>
                </table>
            </div>
");
#line 60 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
        }

#line default
#line hidden
            WriteLiteral("    </div>\r\n    <div class=\"buttondiv\">\r\n        <input type=\"button\" id=\"btnOK\" onclick=\"OK_Click();\" value=\" 确 定 \" class=\"mybutton\" />\r\n        <input type=\"button\" id=\"btnCancel\" onclick=\"new RoadUI.Window().close();\" value=\" 取 消 \" class=\"mybutton\" />\r\n    </div>\r\n    <script type=\"text/javascript\">\r\n    var path = \'");
#line 66 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
          WriteLiteral(JavaScriptEncoder.Default.Encode(ViewData["source"]?.ToString() ?? string.Empty));

#line default
#line hidden
            WriteLiteral("\';\r\n    var id = \'");
#line 67 "E:\utf8\LorbeRia_Core\LorbeRia_Core\Areas\LorbeRiaCore\Views\Controls\SelectIco_Index.cshtml"
         WriteLiteral(JavaScriptEncoder.Default.Encode(ViewData["id"]?.ToString() ?? string.Empty));

#line default
#line hidden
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
    function OK_Click() {
        var win = new RoadUI.Window();
        var ele = win.getOpenerElement(id);
        if (ele != null && ele.size() > 0) {
            $(ele).val(curSelectPath);
            var $button = $(ele).prev();
            if (1 == curType) {
                $button.html('').append($('<i style=""font-size:14px;""></i>').attr('class', 'fa ' + curSelectPath));
            }
            else {
                $button.html('').append($('<img />').attr('src', curSelectPath));
            }
        }
        win.close();
    }

    function getFiles(folderValue)
    {
        $.ajax({
            type: ""get"", url: ""SelectIco_File?path="" + folderValue, dataType: ""xml"", async: true, cache: false,
            success: function (xml) { showFiles(xml); }
        });
    }
    var showFiles = function (xmlDom)
    {
        $element = $(""#selectList"");
        $element.children().remove();
        if (xmlDom == null || xmlDom.documentElement.childNodes.length == 0)
        {
            return;
        }
        nodeList = xmlDom.documentElement.childNodes;
        for (var i = 0; i < nodeList.length; i++)
        {
            var title = getNodeAtt(nodeList[i], ""title"");
            var path = getNodeAtt(nodeList[i], ""path"");
            var path1 = getNodeAtt(nodeList[i], ""path1"");
            if (path == """") { continue; }

            var $item = $('<div class=""fileItem1"" ondblclick=""OK_Click();""></div>').attr('title', title).data('name', title).data('path', path1);
            $item.on('click', function () {
                $('#selectList').children().removeClass('fileItem2');
                $(this).addClass('fileItem2');
                curSelectName = $(this).data('name');
                curSelectPath = $(this).data('path');
            });
            $item.append($('<img border=""0"" />').attr('src', path)).append('<br/>').append($('<span onselectstart=""return false""></span>').text(title));
            $element.append($item);
        }
    }
    var getNodeAtt = function (node, att)
    {
        try { return $.trim(node.attributes.getNamedItem(att).nodeValue); } catch (e) { return ''; }
    }
    </script>

");
        }
        #pragma warning restore 1998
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
