#pragma warning disable 1591

namespace AspNetCore
{
    #line 1 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    #line 2 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    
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
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"3d5958269c172b70eea7fc306de517f3bfb89d5f", @"/Areas/LorbeRiaCore/Views/FlowTask/Hasten.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_Hasten : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<form method=\"post\">\r\n    <br />\r\n    <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"99%\" class=\"formtable\">\r\n        <tr>\r\n            <th style=\"width: 100px;\">被催办人员：</th>\r\n            <td>\r\n                ");
#nullable restore
#line 8 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\Hasten.cshtml"
           Write(Html.Raw(ViewData["Users"]));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th>催办方式：</th>\r\n            <td>\r\n                <input checked=\"checked\" type=\"checkbox\" style=\"vertical-align:middle;\" value=\"0\" name=\"Model\" id=\"Model_0\" /><label style=\"vertical-align:middle;\" for=\"Model_0\">站内消息</label>\r\n                <input checked=\"checked\" type=\"checkbox\" style=\"vertical-align:middle;\" value=\"1\" name=\"Model\" id=\"Model_1\" /><label style=\"vertical-align:middle;\" for=\"Model_1\">手机短信</label>\r\n                <input checked=\"checked\" type=\"checkbox\" style=\"vertical-align:middle;\" value=\"2\" name=\"Model\" id=\"Model_2\" /><label style=\"vertical-align:middle;\" for=\"Model_2\">微信</label>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th>催办内容：</th>\r\n            <td>\r\n                <textarea class=\"mytextarea\" id=\"Contents\" name=\"Contents\" validate=\"empty\" style=\"width:98%; height:100px;\">");
#nullable restore
#line 19 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\Hasten.cshtml"
                                                                                                                                 Write(ViewData["Contents"]);

#line default
#line hidden
#nullable disable
            WriteLiteral("</textarea>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <div class=\"buttondiv\">\r\n        <input type=\"button\" value=\"确定催办\" class=\"mybutton\" onclick=\"checkform(this);\" />\r\n        <input type=\"button\" class=\"mybutton\" value=\"关闭窗口\" onclick=\"new RoadUI.Window().close();\" />\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    $(function ()\r\n    {\r\n        ");
#nullable restore
#line 31 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\Hasten.cshtml"
       Write(Html.Raw(ViewBag.script));

#line default
#line hidden
#nullable disable
            WriteLiteral("\r\n    });\r\n    function checkform(but) {\r\n        var f = document.forms[0];\r\n        if (new RoadUI.Validate().validateForm(f)) {\r\n            var o = RoadUI.Core.serializeForm($(f));\r\n            $(but).prop(\"disabled\", true);\r\n            $.ajax({\r\n                url: \"HastenSave");
#nullable restore
#line 39 "C:\Users\lanreren\Desktop\完整版 2.12.0\完整版\源码\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\FlowTask\Hasten.cshtml"
                              Write(Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(ViewData["queryString"]))));

#line default
#line hidden
#nullable disable
            WriteLiteral("\", data: o, type: \"post\", cache:false, success: function (text) {\r\n                    if (RoadUI.Core.checkLogin(text, false)) {\r\n                        alert(text);\r\n                    }\r\n                    $(but).prop(\"disabled\", false);\r\n                    new RoadUI.Window().close();\r\n                }\r\n            });\r\n        }\r\n    }\r\n</script>");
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
