#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 2 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"

#line default
#line hidden
#line 3 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"

#line default
#line hidden
#line 4 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"

#line default
#line hidden
#line 5 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using Microsoft.Extensions.Localization;

#line default
#line hidden
#line 6 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using Microsoft.AspNetCore.Mvc.ModelBinding;

#line default
#line hidden
#line 7 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using LorbeRia.Business;

#line default
#line hidden
#line 8 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using LorbeRia.Client.Model;

#line default
#line hidden
#line 9 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using LorbeRia.Data.EntityFramework;

#line default
#line hidden
#line 10 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using LorbeRia.Model;

#line default
#line hidden
#line 11 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using LorbeRia.Mvc;

#line default
#line hidden
#line 12 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"

#line default
#line hidden
#line 13 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using System.Linq;

#line default
#line hidden
#line 14 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#line 15 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using LorbeRia.Business.Common;

#line default
#line hidden
#line 16 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using System.Data;

#line default
#line hidden
#line 17 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using LorbeRia.Utility.Interface;

#line default
#line hidden
#line 18 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using System.Data.Common;

#line default
#line hidden
#line 19 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
#line 20 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using LorbeRia.Business.Filter;

#line default
#line hidden
#line 21 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
using Microsoft.AspNetCore.Http;

#line default
#line hidden

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"2e5c45c492f775968f1653e36d31954bee9dd280", @"/Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml")]
    public class Areas_LorbeRiaCore_Views_Applibrary_Button : Microsoft.AspNetCore.Mvc.Razor.RazorPage<IEnumerable<AppLibraryButton>>
    {
        #line hidden
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral(@"<form id=""form1"" method=""post"">
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""100%"" style=""width:100%"" class=""listtable"" id=""button_listtable"">
        <thead>
            <tr>
                <th style=""width:14%"">按钮库</th>
                <th style=""width:20%"">名称</th>
                <th style=""width:20%"">脚本</th>
                <th style=""width:20%"">图标</th>
                <th style=""width:10%"">类型</th>
                <th style=""width:10%"">排序</th>
                <th style=""width:6%; text-align: center;""><span onclick=""addbutton();"" style=""vertical-align:middle; cursor:pointer;"" title=""添加一行""><i style=""font-size: 14px;"" class=""fa fa-plus-square""></i></span></th>
            </tr>
        </thead>
        <tbody>
");
#line 16 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
             foreach (var b in Model)
            {

#line default
#line hidden
            WriteLiteral("                <tr>\r\n                    <td>\r\n                        <input type=\"hidden\" name=\"buttonindex\"");
            BeginWriteAttribute("value", " value=\"", 975, "\"", 993, 1);
#line 20 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
WriteAttributeValue("", 983, b.Id, 983, 10, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n                        <select class=\"myselect\" data-val=\"");
#line 21 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
                                                     Write(b.ButtonId);

#line default
#line hidden
            WriteLiteral("\" onchange=\"buttonchange(this);\" style=\"width:90%\"");
            BeginWriteAttribute("id", " id=\"", 1124, "\"", 1146, 2);
            WriteAttributeValue("", 1129, "button_", 1129, 7, true);
#line 21 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
WriteAttributeValue("", 1136, b.Id, 1136, 10, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginWriteAttribute("name", " name=\"", 1147, "\"", 1171, 2);
            WriteAttributeValue("", 1154, "button_", 1154, 7, true);
#line 21 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
WriteAttributeValue("", 1161, b.Id, 1161, 10, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">\r\n                            <option");
            BeginWriteAttribute("value", " value=\"", 1210, "\"", 1218, 0);
            EndWriteAttribute();
            WriteLiteral("></option>\r\n                            ");
#line 23 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
                       Write(Html.Raw(ViewData["buttonOptions"]));

#line default
#line hidden
            WriteLiteral("\r\n                        </select>\r\n                    </td>\r\n                    <td><input type=\"text\" class=\"mytext\"");
            BeginWriteAttribute("value", " value=\"", 1416, "\"", 1436, 1);
#line 25 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
WriteAttributeValue("", 1424, b.Name, 1424, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" style=\"width:90%\"");
            BeginWriteAttribute("name", " name=\"", 1455, "\"", 1483, 2);
            WriteAttributeValue("", 1462, "buttonname_", 1462, 11, true);
#line 25 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
WriteAttributeValue("", 1473, b.Id, 1473, 10, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" /></td>\r\n                    <td><textarea class=\"mytextarea\" style=\"width:90%;height:50px;\"");
            BeginWriteAttribute("name", " name=\"", 1577, "\"", 1607, 2);
            WriteAttributeValue("", 1584, "buttonevents_", 1584, 13, true);
#line 26 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
WriteAttributeValue("", 1597, b.Id, 1597, 10, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">");
#line 26 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
                                                                                                  Write(b.Events);

#line default
#line hidden
            WriteLiteral("</textarea></td>\r\n                    <td><input type=\"text\" class=\"myico\"");
            BeginWriteAttribute("value", " value=\"", 1697, "\"", 1716, 1);
#line 27 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
WriteAttributeValue("", 1705, b.Ico, 1705, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" style=\"width:50%\"");
            BeginWriteAttribute("id", " id=\"", 1735, "\"", 1760, 2);
            WriteAttributeValue("", 1740, "buttonico_", 1740, 10, true);
#line 27 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
WriteAttributeValue("", 1750, b.Id, 1750, 10, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginWriteAttribute("name", " name=\"", 1761, "\"", 1788, 2);
            WriteAttributeValue("", 1768, "buttonico_", 1768, 10, true);
#line 27 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
WriteAttributeValue("", 1778, b.Id, 1778, 10, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" /></td>\r\n                    <td><select data-val=\"");
#line 28 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
                                      Write(b.ShowType);

#line default
#line hidden
            WriteLiteral("\" class=\"myselect\" style=\"width:80px\"");
            BeginWriteAttribute("name", " name=\"", 1894, "\"", 1920, 2);
            WriteAttributeValue("", 1901, "showtype_", 1901, 9, true);
#line 28 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
WriteAttributeValue("", 1910, b.Id, 1910, 10, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginWriteAttribute("id", " id=\"", 1921, "\"", 1945, 2);
            WriteAttributeValue("", 1926, "showtype_", 1926, 9, true);
#line 28 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
WriteAttributeValue("", 1935, b.Id, 1935, 10, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">");
#line 28 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
                                                                                                                                     Write(Html.Raw(ViewData["buttonTypeOptions"]));

#line default
#line hidden
            WriteLiteral("</select></td>\r\n                    <td><input type=\"text\" class=\"mytext\"");
            BeginWriteAttribute("value", " value=\"", 2060, "\"", 2080, 1);
#line 29 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
WriteAttributeValue("", 2068, b.Sort, 2068, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" style=\"width:90%\"");
            BeginWriteAttribute("name", " name=\"", 2099, "\"", 2127, 2);
            WriteAttributeValue("", 2106, "buttonsort_", 2106, 11, true);
#line 29 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
WriteAttributeValue("", 2117, b.Id, 2117, 10, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" /></td>\r\n                    <td style=\"text-align: center;\"><span onclick=\"delbutton(this);\" style=\"vertical-align:middle; cursor:pointer;\" title=\"删除\"><i style=\"font-size: 14px;\" class=\"fa fa-remove\"></i><label></label></span></td>\r\n                </tr>\r\n");
#line 31 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
            }

#line default
#line hidden
            WriteLiteral(@"        </tbody>
    </table>
    <script type=""text/javascript"">
        function addbutton() {
            var $table = $(""#button_listtable"");
            var index = addbutton.seq = (addbutton.seq || $(""tbody tr"", $table).size()) + 1;
            var maxsort = parseInt($(""tbody tr:last td:eq(5) input"", $table).val() || ""5"") + 5;
            var tr = '<tr>';
            tr += '<td>';
            tr += '<input type=""hidden"" name=""buttonindex"" value=""' + index + '""/>';
            tr += '<select class=""myselect"" onchange=""buttonchange(this);"" style=""width:90%"" id=""button_' + index + '"" name=""button_' + index + '""><option value=""""></option>';
            tr += '");
#line 42 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
             Write(Html.Raw(ViewData["buttonOptions"]));

#line default
#line hidden
            WriteLiteral(@"';
            tr += '</select>';
            tr += '</td>';
            tr += '<td>';
            tr += '<input type=""text"" class=""mytext"" style=""width:90%"" name=""buttonname_' + index + '""/>';
            tr += '</td>';
            tr += '<td>';
            tr += '<textarea class=""mytextarea"" style=""width:90%;height:50px;"" name=""buttonevents_' + index + '""/></textarea>';
            tr += '</td>';
            tr += '<td>';
            tr += '<input type=""text"" class=""myico"" style=""width:50%"" id=""buttonico_' + index + '"" name=""buttonico_' + index + '""/>';
            tr += '</td>';
            tr += '<td>';
            tr += '<select class=""myselect"" style=""width:80px"" name=""showtype_' + index + '"" id=""showtype_' + index + '"">");
#line 52 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
                                                                                                                                                     Write(Html.Raw(ViewData["buttonTypeOptions"]));

#line default
#line hidden
            WriteLiteral(@"</select>';
            tr += '</td>';
            tr += '<td>';
            tr += '<input type=""text"" class=""mytext"" style=""width:90%"" name=""buttonsort_' + index + '"" value=""' + maxsort + '""/>';
            tr += '</td>';
            tr += '<td style=""text-align: center;"">';
            tr += '<span onclick=""delbutton(this);"" style=""vertical-align:middle; cursor:pointer;""><i style=""font-size: 14px;"" class=""fa fa-remove""></i><label></label></span>';
            tr += '</td>';
            tr += '</tr>';
            var $tr = $(tr);
            $(""tbody"", $table).append($tr);

            new RoadUI.Select().init($("".myselect"", $tr));
            new RoadUI.SelectIco({ obj: $("".myico"", $tr) });
            new RoadUI.Button().init($("".mybutton"", $tr));
            new RoadUI.Text().init($("".mytext"", $tr));
        }
        function delbutton(img) {
            $(img).parent().parent().remove();
        }
        var buttonJson = ");
#line 73 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
                      Write(Html.Raw(ViewData["buttonJSON"]));

#line default
#line hidden
            WriteLiteral(@";
        function buttonchange(sel) {
            var $tr = $(sel).parent().parent();
            for (var j = 0; j < buttonJson.length; j++) {
                if (buttonJson[j].Id == $(sel).val()) {
                    var json = buttonJson[j];
                    $(""input[name^='buttonname_']"", $tr).val(json.Name);
                    $(""textarea[name^='buttonevents_']"", $tr).val(json.Events);
                    $(""input[name^='buttonico_']"", $tr).val(json.Ico);
                    $(""input[name^='buttonsort_']"", $tr).val(json.Sort);
                    new RoadUI.SelectIco().setIco($(""input[name^='buttonico_']"", $tr));
                }
            }
        }
    </script>

    <div class=""buttondiv"">
        <input type=""button"" value=""确定保存"" class=""mybutton"" onclick=""checkform(this);"" />
        <input type=""button"" class=""mybutton"" value=""取消关闭"" style=""margin-left: 5px;"" onclick=""new RoadUI.Window().close();"" />
    </div>
</form>
<script type=""text/javascript"">
    $(function () {
        $(""#button_listtable tbody tr"").each(function () {
            var $sel = $(""select[id^='button_']"", $(this));
            $sel.val($sel.attr(""data-val""));
            var $showtype = $(""select[id^='showtype_']"", $(this));
            $showtype.val($showtype.attr(""data-val""));
        });
    });
    function checkform(but) {
        var f = document.forms[0];
        if (new RoadUI.Validate().validateForm(f)) {
            var o = RoadUI.Core.serializeForm($(f));
            $.ajax({
                url: ""SaveButton");
#line 105 "Areas/LorbeRiaCore/Views/Applibrary/Button.cshtml"
                                 Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["queryString"]) ?? string.Empty)));

#line default
#line hidden
            WriteLiteral(@""", data: o, type: ""post"", success: function (text) {
                    if (RoadUI.Core.checkLogin(text, false)) {
                        alert(text);
                    }
                    $(but).prop(""disabled"", false);
                    var win = new RoadUI.Window();
                    //win.reloadOpener(undefined,undefined,""query('${pageSize}','${pageNumber}')"");
                    win.close();
                }
            });
        }
    }
</script>");
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<IEnumerable<AppLibraryButton>> Html { get; private set; }
    }
}
#pragma warning restore 1591
