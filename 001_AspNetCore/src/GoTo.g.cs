#pragma warning disable 1591

namespace AspNetCore
{
    #line 1 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 2 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    using System.Collections.Generic;
    
    #line default
    #line hidden
    #line 3 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 4 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    using System.Threading.Tasks;

#line default
#line hidden
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"78e2f3eb44a3f3e2c3a60aa7dc4e7d2db8f5303e", @"/Areas/LorbeRiaCore/Views/FlowTask/GoTo.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_GoTo : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<form method=\"post\">\r\n    <div>\r\n        <table class=\"listtable\">\r\n            <thead>\r\n                <tr>\r\n                    <th><input type=\"checkbox\" onclick=\"$(\'[name=\\\'step\\\']\').prop(\'checked\', this.checked);\" style=\"vertical-align:middle;\" id=\"checkall\" /><label for=\"checkall\">步骤</label></th>\r\n                    <th>处理人员</th>\r\n                </tr>\r\n            </thead>\r\n            <tbody>\r\n");
            #nullable restore
#line 14 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\GoTo.cshtml"
                 foreach (var item in (List<LorbeRia.Model.FlowRunModel.Step>)ViewData["steps"])
                {

#line default
#line hidden
#nullable disable
            WriteLiteral("                    <tr>\r\n                        <td><input type=\"checkbox\" style=\"vertical-align:middle;\" name=\"step\"");
            BeginWriteAttribute("id", " id=\"", 643, "\"", 661, 2);
            WriteAttributeValue("", 648, "step_", 648, 5, true);
#nullable restore
#line 16 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\GoTo.cshtml"
WriteAttributeValue("", 653, item.Id, 653, 8, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("value", " value=\"", 662, "\"", 678, 1);
#nullable restore
#line 16 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\GoTo.cshtml"
WriteAttributeValue("", 670, item.Id, 670, 8, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" /><label style=\"vertical-align:middle;\"");
            BeginWriteAttribute("for", " for=\"", 719, "\"", 738, 2);
            WriteAttributeValue("", 725, "step_", 725, 5, true);
#nullable restore
#line 16 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\GoTo.cshtml"
WriteAttributeValue("", 730, item.Id, 730, 8, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(">");
#nullable restore
#line 16 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\GoTo.cshtml"
                                                                                                                                                                                      Write(item.Name);

#line default
#line hidden
#nullable disable
            WriteLiteral("</label></td>\r\n                        <td><input type=\"text\"");
            BeginWriteAttribute("value", " value=\"", 811, "\"", 819, 0);
            EndWriteAttribute();
            WriteLiteral(" opener=\"window.parent\" style=\"width:200px;\" class=\"mymember\"");
            BeginWriteAttribute("id", " id=\"", 881, "\"", 901, 2);
            WriteAttributeValue("", 886, "member_", 886, 7, true);
#nullable restore
#line 17 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\GoTo.cshtml"
WriteAttributeValue("", 893, item.Id, 893, 8, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            BeginWriteAttribute("name", " name=\"", 902, "\"", 924, 2);
            WriteAttributeValue("", 909, "member_", 909, 7, true);
#nullable restore
#line 17 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\GoTo.cshtml"
WriteAttributeValue("", 916, item.Id, 916, 8, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            WriteLiteral(" /></td>\r\n                    </tr>\r\n");
#nullable restore
#line 19 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\GoTo.cshtml"
                }

#line default
#line hidden
#nullable disable
            WriteLiteral("            </tbody>\r\n        </table>\r\n        <div class=\"buttondiv\" style=\"margin-top:10px;\">\r\n            <input type=\"button\" class=\"mybutton\" value=\"确定跳转\" onclick=\"goto(this);\" />\r\n            <input type=\"button\" class=\"mybutton\" value=\"关闭窗口\" onclick=\"new RoadUI.Window().close();\" />\r\n        </div>\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var win = new RoadUI.Window();\r\n    function goto(but) {\r\n        var f = document.forms[0];\r\n        var isValidate = true;\r\n        var $checkeds = $(\":checked[name=\'step\']\");\r\n        if ($checkeds.size() == 0) {\r\n            alert(\'未选择要跳转的步骤!\');\r\n            return;\r\n        }\r\n        $checkeds.each(function () {\r\n            var stepId = $(this).val();\r\n            if ($.trim($(\"#member_\" + stepId).val()).length == 0) {\r\n                alert($(this).next(\"label\").text() + \'未选择接收人!\');\r\n                isValidate = false;\r\n                return true;\r\n            }\r\n        });\r\n        if (!isValidate) {\r\n            return;\r\n        }\r\n     ");
            WriteLiteral("   var o = RoadUI.Core.serializeForm($(f));\r\n        $(but).prop(\"disabled\", true);\r\n        $.ajax({\r\n            url: \"SaveGoTo");
#nullable restore
#line 50 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\GoTo.cshtml"
                           Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(ViewData["queryString"]))));

#line default
#line hidden
#nullable disable
            WriteLiteral("\", data: o, type: \"post\", success: function (text) {\r\n                alert(text);\r\n                $(but).prop(\"disabled\", false);\r\n                win.reloadOpener();\r\n                win.close();\r\n            }\r\n        });\r\n    }\r\n</script>");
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
