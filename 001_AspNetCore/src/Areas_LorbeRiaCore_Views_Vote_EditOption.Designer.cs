namespace AspNetCore
{
    #pragma warning disable 1591

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"27b842537c614ec3271012b80df373f3a7d43187", @"/Areas/LorbeRiaCore/Views/Vote/EditOption.cshtml")]
    public class Areas_LorbeRiaCore_Views_Vote_EditOption : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.VoteItem>
    {
        #pragma warning disable 1998
        public async override global::System.Threading.Tasks.Task ExecuteAsync()
        {
#line 2 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
   System.Collections.Generic.List<LorbeRia.Model.VoteItemOption> options = (System.Collections.Generic.List<LorbeRia.Model.VoteItemOption>)ViewData["voteItemOptions"];

#line default
#line hidden
            WriteLiteral(@"<form id=""form1"" method=""post"">
    <div>
        <div>
            <div style=""height:8px;""></div>
            <input type=""hidden"" name=""Id""");
            BeginWriteAttribute("value", " value=\"", 311, "\"", 328, 1);
#line 8 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 319, Model.Id, 319, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">\r\n            <input type=\"hidden\" name=\"VoteId\"");
            BeginWriteAttribute("value", " value=\"", 378, "\"", 399, 1);
#line 9 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 386, Model.VoteId, 386, 13, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@">
            <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""99%"" class=""formtable"">
                <tr>
                    <th style=""width: 80px;"">标题：</th>
                    <td><input type=""text"" name=""ItemTitle"" class=""mytext""");
            BeginWriteAttribute("value", " value=\"", 648, "\"", 672, 1);
#line 12 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 656, Model.ItemTitle, 656, 16, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" validate=\"empty\" style=\"width: 81%\" /></td>\r\n                </tr>\r\n                <tr>\r\n                    <th>选择方式：</th>\r\n                    <td>\r\n                        <input type=\"radio\" id=\"SelectModel0\" validate=\"radio\" value=\"0\" name=\"SelectModel\" ");
#line 16 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
                                                                                                                       Write(Model.SelectModel == 0 ? "checked='checked'" : "");

#line default
#line hidden
            WriteLiteral(" /><label for=\"SelectModel0\">不能选择</label>\r\n                        <input type=\"radio\" id=\"SelectModel1\" validate=\"radio\" value=\"1\" name=\"SelectModel\" ");
#line 17 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
                                                                                                                       Write(Model.SelectModel == 1 ? "checked='checked'" : "");

#line default
#line hidden
            WriteLiteral(" /><label for=\"SelectModel1\">单选</label>\r\n                        <input type=\"radio\" id=\"SelectModel2\" validate=\"radio\" value=\"2\" name=\"SelectModel\" ");
#line 18 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
                                                                                                                       Write(Model.SelectModel == 2 ? "checked='checked'" : "");

#line default
#line hidden
            WriteLiteral(" /><label for=\"SelectModel2\">多选</label>\r\n                        &nbsp;&nbsp;&nbsp;&nbsp;<label style=\"vertical-align:middle;\">排序：<input type=\"text\" class=\"mytext\" name=\"Sort\" style=\"width:50px;\"");
            BeginWriteAttribute("value", " value=\"", 1585, "\"", 1604, 1);
#line 19 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 1593, Model.Sort, 1593, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" /></label>\r\n                    </td>\r\n                </tr>\r\n                <tr>\r\n                    <td colspan=\"2\">\r\n                        <table border=\"0\" class=\"listtable\" style=\"width:100%;\" cellpadding=\"2\" cellspacing=\"0\" id=\"optionsTable\">\r\n                            <thead>\r\n                                <tr>\r\n                                    <th align=\"left\" style=\"text-align:left; width:46%\">选项标题</th>\r\n                                    <th align=\"left\" style=\"text-align:left; width:24%\">输入</th>\r\n                                    <th align=\"left\" style=\"text-align:left; width:20%\">样式</th>\r\n                                    <th align=\"left\" style=\"text-align:left; width:10%\"><input type=\"button\" class=\"mybutton\" value=\"添加\" onclick=\"addOption();\" /></th>\r\n                                </tr>\r\n                            </thead>\r\n                            <tbody>\r\n");
#line 30 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
                                 foreach (LorbeRia.Model.VoteItemOption option in options)
                                {

#line default
#line hidden
            WriteLiteral("                                   <tr>\r\n                                       <td><input type=\"hidden\" name=\"trindex\"");
            BeginWriteAttribute("value", " value=\"", 2770, "\"", 2796, 1);
#line 32 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 2778, option.Id, 2778, 18, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" /><input type=\"text\" class=\"mytext\"");
            BeginWriteAttribute("name", " name=\"", 2833, "\"", 2864, 2);
            WriteAttributeValue("", 2840, "title_", 2840, 6, true);
#line 32 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 2846, option.Id, 2846, 18, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 2865, "\"", 2900, 1);
#line 32 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 2873, option.OptionTitle, 2873, 27, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" style=\"width:98%;\" /></td>\r\n                                       <td><input type=\"radio\"");
            BeginWriteAttribute("name", " name=\"", 2992, "\"", 3025, 2);
            WriteAttributeValue("", 2999, "isinput_", 2999, 8, true);
#line 33 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 3007, option.Id, 3007, 18, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginWriteAttribute("id", " id=\"", 3026, "\"", 3061, 3);
            WriteAttributeValue("", 3031, "isinput_", 3031, 8, true);
#line 33 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 3039, option.Id, 3039, 20, false);

#line default
#line hidden
            WriteAttributeValue("", 3059, "_0", 3059, 2, true);
            EndWriteAttribute();
            WriteLiteral(" value=\"0\" ");
#line 33 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
                                                                                                                                                                   Write(option.IsInput == 0 ? "checked='checked'" : "");

#line default
#line hidden
            WriteLiteral(" /><label");
            BeginWriteAttribute("for", " for=\"", 3139, "\"", 3175, 3);
            WriteAttributeValue("", 3145, "isinput_", 3145, 8, true);
#line 33 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 3153, option.Id, 3153, 20, false);

#line default
#line hidden
            WriteAttributeValue("", 3173, "_0", 3173, 2, true);
            EndWriteAttribute();
            WriteLiteral(" >无</label><input type=\"radio\"");
            BeginWriteAttribute("name", " name=\"", 3206, "\"", 3239, 2);
            WriteAttributeValue("", 3213, "isinput_", 3213, 8, true);
#line 33 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 3221, option.Id, 3221, 18, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginWriteAttribute("id", " id=\"", 3240, "\"", 3275, 3);
            WriteAttributeValue("", 3245, "isinput_", 3245, 8, true);
#line 33 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 3253, option.Id, 3253, 20, false);

#line default
#line hidden
            WriteAttributeValue("", 3273, "_1", 3273, 2, true);
            EndWriteAttribute();
            WriteLiteral(" value=\"1\" ");
#line 33 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
                                                                                                                                                                                                                   Write(option.IsInput == 1 ? "checked='checked'" : "");

#line default
#line hidden
            WriteLiteral(" /><label");
            BeginWriteAttribute("for", " for=\"", 3353, "\"", 3389, 3);
            WriteAttributeValue("", 3359, "isinput_", 3359, 8, true);
#line 33 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 3367, option.Id, 3367, 20, false);

#line default
#line hidden
            WriteAttributeValue("", 3387, "_1", 3387, 2, true);
            EndWriteAttribute();
            WriteLiteral(" >文本框</label><input type=\"radio\"");
            BeginWriteAttribute("name", " name=\"", 3422, "\"", 3455, 2);
            WriteAttributeValue("", 3429, "isinput_", 3429, 8, true);
#line 33 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 3437, option.Id, 3437, 18, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginWriteAttribute("id", " id=\"", 3456, "\"", 3491, 3);
            WriteAttributeValue("", 3461, "isinput_", 3461, 8, true);
#line 33 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 3469, option.Id, 3469, 20, false);

#line default
#line hidden
            WriteAttributeValue("", 3489, "_2", 3489, 2, true);
            EndWriteAttribute();
            WriteLiteral(" value=\"2\" ");
#line 33 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
                                                                                                                                                                                                                                                 Write(option.IsInput == 2 ? "checked='checked'" : "");

#line default
#line hidden
            WriteLiteral(" /><label");
            BeginWriteAttribute("for", " for=\"", 3569, "\"", 3605, 3);
            WriteAttributeValue("", 3575, "isinput_", 3575, 8, true);
#line 33 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 3583, option.Id, 3583, 20, false);

#line default
#line hidden
            WriteAttributeValue("", 3603, "_2", 3603, 2, true);
            EndWriteAttribute();
            WriteLiteral(" >文本域</label></td>\r\n                                       <td><input type=\"text\" class=\"mytext\" placeholder=\"例:width:100px\"");
            BeginWriteAttribute("name", " name=\"", 3730, "\"", 3761, 2);
            WriteAttributeValue("", 3737, "style_", 3737, 6, true);
#line 34 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 3743, option.Id, 3743, 18, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 3762, "\"", 3796, 1);
#line 34 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
WriteAttributeValue("", 3770, option.InputStyle, 3770, 26, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" style=\"width:98%;\" /></td>\r\n                                       <td><input type=\"button\" class=\"mybutton\" onclick=\"$(this).parent().parent().remove();\" value=\"删除\" /></td>\r\n                                   </tr>\r\n");
#line 36 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
                                }

#line default
#line hidden
            WriteLiteral(@"                            </tbody>
                        </table>
                    </td>
                </tr>
            </table>
            <div class=""buttondiv"">
                <input type=""button"" value=""确定保存"" class=""mybutton"" onclick=""saveApp(this);"" />
                <input type=""button"" class=""mybutton"" value=""  返 回  "" style=""margin-left: 5px;"" onclick=""return1();"" />
            </div>
        </div>
    </div>
</form>
<script type=""text/javascript"">
    var win = new RoadUI.Window();
    function return1() {
        window.location = 'EditItem");
#line 59 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
                    Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(ViewData["queryString"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            WriteLiteral(@"';
    }
    function addOption() {
        var $table = $(""#optionsTable"");
        var trIndex = $(""tbody tr"", $table).size() + 1;
        while ($(""input[name='title_"" + trIndex + ""']"", $table).size() > 0) { trIndex++; }
        var html = '<tr>';
        html += '<td><input type=""hidden"" name=""trindex"" value=""' + trIndex + '""/><input type=""text"" class=""mytext"" name=""title_' + trIndex + '"" style=""width:98%;""/></td>';
        html += '<td><input type=""radio"" name=""isinput_' + trIndex + '"" id=""isinput_' + trIndex + '_0"" value=""0"" checked=""checked""/><label for=""isinput_' + trIndex + '_0"">无</label>';
        html += '<input type=""radio"" name=""isinput_' + trIndex + '"" id=""isinput_' + trIndex + '_1"" value=""1"" /><label for=""isinput_' + trIndex + '_1"">文本框</label>';
        html += '<input type=""radio"" name=""isinput_' + trIndex + '"" id=""isinput_' + trIndex + '_2"" value=""2"" /><label for=""isinput_' + trIndex + '_2"">文本域</label></td>';
        html += '<td><input type=""text"" class=""mytext"" placeholder=""例:width:100px"" name=""style_' + trIndex + '"" style=""width:98%;""/></td>';
        html += '<td><in");
            WriteLiteral(@"put type=""button"" class=""mybutton"" onclick=""$(this).parent().parent().remove();"" value=""删除""/></td>';
        html += '</tr>';
        $(""tbody"", $table).append(html);
    }
    function saveApp(but) {
        var f = document.forms[0];
        if (new RoadUI.Validate().validateForm(f)) {
            var o = RoadUI.Core.serializeForm($(f));
            $(but).prop(""disabled"", true);
            $.ajax({
                url: ""SaveOption");
#line 81 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
                                              Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(ViewData["queryString"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            WriteLiteral(@""", data: o, type: ""post"", success: function (text) {
                    if (RoadUI.Core.checkLogin(text, false)) {
                        alert(text);
                    }
                    $(but).prop(""disabled"", false);
                    window.location = 'EditItem");
#line 87 "E:\project\RoadUIMvc\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Vote\EditOption.cshtml"
                                Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(ViewData["queryString"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            WriteLiteral(@"';
                }
            });
        }
    }
</script>");
        }
        #pragma warning restore 1998
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.VoteItem> Html { get; private set; }
    }
}
#pragma warning restore 1591
