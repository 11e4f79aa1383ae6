#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 2 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"

#line default
#line hidden
#line 3 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"

#line default
#line hidden
#line 4 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"

#line default
#line hidden
#line 5 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
using Microsoft.Extensions.Localization;

#line default
#line hidden
#line 6 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
using Microsoft.AspNetCore.Mvc.ModelBinding;

#line default
#line hidden
#line 7 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
using LorbeRia.Business;

#line default
#line hidden
#line 8 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
using LorbeRia.Client.Model;

#line default
#line hidden
#line 9 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
using LorbeRia.Data.EntityFramework;

#line default
#line hidden
#line 10 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
using LorbeRia.Model;

#line default
#line hidden
#line 11 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
using LorbeRia.Mvc;

#line default
#line hidden
#line 12 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"

#line default
#line hidden
#line 13 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"

#line default
#line hidden
#line 14 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#line 15 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
using LorbeRia.Business.Common;

#line default
#line hidden
#line 16 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"

#line default
#line hidden
#line 17 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
using LorbeRia.Utility.Interface;

#line default
#line hidden
#line 18 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
using System.Data.Common;

#line default
#line hidden
#line 19 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
#line 20 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
using LorbeRia.Business.Filter;

#line default
#line hidden
#line 21 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
using Microsoft.AspNetCore.Http;

#line default
#line hidden

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"31467fa6ec6ef99c14be6e364109d5d779b5b9dd", @"/Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml")]
    public class Areas_LorbeRiaCore_Views_Applibrary_Edit : Microsoft.AspNetCore.Mvc.Razor.RazorPage<AppLibrary>
    {
        #line hidden
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
            WriteLiteral(@"<form id=""form1"" method=""post"">
    <div>
        <div>
            <div style=""height:8px;""></div>
            <input type=""hidden"" name=""Id""");
            BeginWriteAttribute("value", " value=\"", 180, "\"", 197, 1);
#line 9 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
WriteAttributeValue("", 188, Model.Id, 188, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">\r\n            <input type=\"hidden\" name=\"Code\"");
            BeginWriteAttribute("value", " value=\"", 245, "\"", 264, 1);
#line 10 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
WriteAttributeValue("", 253, Model.Code, 253, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@" />
            <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""99%"" class=""formtable"">
                <tr>
                    <th style=""width: 80px;"">应用名称：</th>
                    <td>
                        <input type=""text"" name=""Title"" class=""mytext""");
            BeginWriteAttribute("value", " value=\"", 539, "\"", 559, 1);
#line 14 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
WriteAttributeValue("", 547, Model.Title, 547, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" validate=\"empty\" style=\"width: 75%\" />\r\n                        <input type=\"hidden\" name=\"Title_en\"");
            BeginWriteAttribute("value", " value=\"", 661, "\"", 684, 1);
#line 15 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
WriteAttributeValue("", 669, Model.Title_en, 669, 15, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n                        <input type=\"hidden\" name=\"Title_zh\"");
            BeginWriteAttribute("value", " value=\"", 750, "\"", 773, 1);
#line 16 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
WriteAttributeValue("", 758, Model.Title_zh, 758, 15, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@" />
                    </td>
                </tr>
                <tr>
                    <th>应用地址：</th>
                    <td><textarea class=""mytextarea"" name=""Address"" validate=""empty"" style=""width: 75%;height:80px;"">");
#line 20 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
                                                                                                                                       Write(Model.Address);

#line default
#line hidden
            WriteLiteral("</textarea></td>\r\n                </tr>\r\n                <tr>\r\n                    <th>应用分类：</th>\r\n                    <td>\r\n                        <select name=\"Type\" id=\"Type\" class=\"myselect\" style=\"width:200px;\" validate=\"empty\">\r\n                            <option");
            BeginWriteAttribute("value", " value=\"", 1289, "\"", 1297, 0);
            EndWriteAttribute();
            WriteLiteral("></option>\r\n                            ");
#line 26 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
                       Write(Html.Raw(ViewData["typeOptions"]));

#line default
#line hidden
            WriteLiteral(@"
                        </select>
                        <span style=""msg""></span>
                    </td>
                </tr>
                <tr>
                    <th>打开方式：</th>
                    <td>
                        <select name=""OpenMode"" id=""OpenMode"" class=""myselect"" style=""width:200px;""onchange=""openModelChange(this.value);"">
                            ");
#line 31 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
                       Write(Html.Raw(ViewData["openModelOptions"]));

#line default
#line hidden
            WriteLiteral(@"
                        </select>
                    </td>
                </tr>
                <tr id=""winsizetr"" style=""display: none;"">
                    <th>窗口大小：</th>
                    <td>
                        宽度：<input type=""text"" name=""Width"" class=""mytext""");
            BeginWriteAttribute("value", " value=\"", 2084, "\"", 2104, 1);
#line 37 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
WriteAttributeValue("", 2092, Model.Width, 2092, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" validate=\"int,canempty\" style=\"width: 150px;\" />\r\n                        高度：<input type=\"text\" name=\"Height\" class=\"mytext\"");
            BeginWriteAttribute("value", " value=\"", 2230, "\"", 2251, 1);
#line 38 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
WriteAttributeValue("", 2238, Model.Height, 2238, 13, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@" validate=""int,canempty"" style=""width: 150px;"" />
                    </td>
                </tr>
                <tr>
                    <th>备注说明：</th>
                    <td><textarea class=""mytextarea"" name=""Note"" id=""Note"" cols=""1"" rows=""1"" style=""width: 95%; height: 50px;"">");
#line 42 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
                                                                                                                                                           Write(Model.Note);

#line default
#line hidden
            WriteLiteral(@"</textarea></td>
                </tr>
            </table>
            <div class=""buttondiv"">
                <input type=""button"" value=""确定保存"" class=""mybutton"" onclick=""saveApp(this);"" />
                <input type=""button"" class=""mybutton"" value=""取消关闭"" style=""margin-left: 5px;"" onclick=""closewin();"" />
            </div>
        </div>
    </div>
</form>
<script type=""text/javascript"">
    var win = new RoadUI.Window();
    $(window).load(function () {
        $(""#OpenMode"").change();
    });
    function openModelChange(value) {
        if (""0"" == value || ""5"" == value) {
            $(""#winsizetr"").hide();
        }
        else {
            $(""#winsizetr"").show();
        }
    }
    function closewin() {
        win.close();
        return false;
    }
    function saveApp(but) {
        var f = document.forms[0];
        if (new RoadUI.Validate().validateForm(f)) {
            var o = RoadUI.Core.serializeForm($(f));
            $(but).prop(""disabled"", true);
            $.ajax({
                url: ""Save");
#line 80 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
                                 Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(Convert.ToString(ViewData["queryString"]) ?? string.Empty)));

#line default
#line hidden
            WriteLiteral(@""", data: o, type: ""post"", success: function (text) {
                    if (RoadUI.Core.checkLogin(text, false)) {
                        alert(text);
                    }
                    $(but).prop(""disabled"", false);
                    win.reloadOpener(undefined, undefined, ""query('");
#line 84 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
                                                                                Write(ViewData["pageSize"]);

#line default
#line hidden
            WriteLiteral("','");
#line 84 "Areas/LorbeRiaCore/Views/Applibrary/Edit.cshtml"
                                                                                                                 Write(ViewData["pageNumber"]);

#line default
#line hidden
            WriteLiteral(@"')"");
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
        public IHtmlHelper<AppLibrary> Html { get; private set; }
    }
}
#pragma warning restore 1591
