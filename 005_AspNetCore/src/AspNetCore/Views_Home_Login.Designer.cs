#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;
    using Microsoft.AspNetCore.Mvc.TagHelpers;
#line 2 "e:\Projects\LorbeRia\LorbeRia\Views\_ViewImports.cshtml"
using LorbeRia.Business;

#line default
#line hidden
#line 3 "e:\Projects\LorbeRia\LorbeRia\Views\_ViewImports.cshtml"
using LorbeRia.Model;

#line default
#line hidden
#line 4 "e:\Projects\LorbeRia\LorbeRia\Views\_ViewImports.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"372bc8eb9353896d42d484431baaf251a83f078d", @"/Views/Home/Login.cshtml")]
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"926fc389ce7da8f5eec19e8119ca5ce430cb4d18", @"/Views/_ViewImports.cshtml")]
    public class Views_Home_Login : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_0 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("id", new global::Microsoft.AspNetCore.Html.HtmlString("form1"), global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        private static readonly global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute __tagHelperAttribute_1 = new global::Microsoft.AspNetCore.Razor.TagHelpers.TagHelperAttribute("method", "post", global::Microsoft.AspNetCore.Razor.TagHelpers.HtmlAttributeValueStyle.DoubleQuotes);
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __backed__tagHelperScopeManager = null;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager __tagHelperScopeManager
        {
            get
            {
                if (__backed__tagHelperScopeManager == null)
                {
                    __backed__tagHelperScopeManager = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperScopeManager(StartTagHelperWritingScope, EndTagHelperWritingScope);
                }
                return __backed__tagHelperScopeManager;
            }
        }
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper;
        private global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper;
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
#line 1 "E:\Projects\LorbeRia\LorbeRia\Views\Home\Login.cshtml"
  
    ViewData["Title"] = "登录-LorbeRia工作流-.NET CORE工作流引擎";

#line default
#line hidden
            BeginContext(66, 95, true);
            WriteLiteral("<style>\r\n    body {\r\n        background: #f3f7f9;\r\n        overflow: hidden;\r\n    }\r\n</style>\r\n");
            EndContext();
            BeginContext(161, 1960, false);
            __tagHelperExecutionContext = __tagHelperScopeManager.Begin("form", global::Microsoft.AspNetCore.Razor.TagHelpers.TagMode.StartTagAndEndTag, "7d6689ab36da421fb7e40b22ef1bd9bf", async() => {
                BeginContext(192, 6, true);
                WriteLiteral("\r\n    ");
                EndContext();
                BeginContext(199, 23, false);
#line 8 "E:\Projects\LorbeRia\LorbeRia\Views\Home\Login.cshtml"
Write(Html.AntiForgeryToken());

#line default
#line hidden
                EndContext();
                BeginContext(222, 1058, true);
                WriteLiteral(@"
    <div id=""bgdiv"" class=""loginbgdiv""></div>
    <div id=""logindiv"" style=""display:none; margin-top:8px;"">
        <input type=""hidden"" id=""Force"" name=""Force"" value=""0"" />
        <table cellpadding=""0"" cellspacing=""1"" border=""0"" style=""width:95%; margin:0 auto;"">
            <tr>
                <td style=""width:70px; height:45px; text-align:right;"">帐号：</td>
                <td><input type=""text"" class=""mytext"" id=""Account"" name=""Account"" value="""" maxlength=""50"" style=""width:170px;"" /></td>
            </tr>
            <tr>
                <td style=""height:45px; text-align:right;"">密码：</td>
                <td><input type=""password"" class=""mytext"" id=""Password"" name=""Password"" maxlength=""50"" style=""width:170px;"" /></td>
            </tr>
            <tr id=""novcode"" style=""display:none;"">
                <td style=""height:45px; text-align:right;"">验证码：</td>
                <td>
                    <input type=""text"" class=""mytext"" id=""VCode"" name=""VCode"" maxlength=""4"" style=""width:80px;"" />
                    <img alt=""""");
                EndContext();
                BeginWriteAttribute("src", " src=\"", 1280, "\"", 1327, 1);
#line 28 "E:\Projects\LorbeRia\LorbeRia\Views\Home\Login.cshtml"
WriteAttributeValue("", 1286, Url.Content("VCode?" + DateTime.Now.Ticks), 1286, 41, false);

#line default
#line hidden
                EndWriteAttribute();
                BeginContext(1328, 335, true);
                WriteLiteral(@" onclick=""cngimg();"" style=""vertical-align:middle;"" id=""VcodeImg"" />
                </td>
            </tr>
            <tr>
                <td>&nbsp;</td>
                <td><input type=""button"" id=""loginbutton"" value="" 登 录 "" class=""mybutton"" style=""width:100px;"" onclick=""return checkForm(this);"" /></td>
            </tr>
");
                EndContext();
#line 35 "E:\Projects\LorbeRia\LorbeRia\Views\Home\Login.cshtml"
                if (!"1".Equals(ViewData["isSession"]))
                {

#line default
#line hidden
                    BeginContext(1732, 337, true);
                    WriteLiteral(@"                <tr>
                    <td>&nbsp;</td>
                    <td style=""text-align:left; vertical-align:bottom; height:23px;""><div style=""color:blue; margin-right:10px;"">用户名:demo 密码:YOUR_PASSWORD</div><a href=""http://www.workflow-vendor.example"" target=""_blank""><div style=""color:blue;"">官网:workflow-vendor.example</div></a></td>
                </tr>
");
                    EndContext();
#line 39 "E:\Projects\LorbeRia\LorbeRia\Views\Home\Login.cshtml"
                }

#line default
#line hidden
                BeginContext(2084, 30, true);
                WriteLiteral("        </table>\r\n    </div>\r\n");
                EndContext();
            }
            );
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.FormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper);
            __Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper = CreateTagHelper<global::Microsoft.AspNetCore.Mvc.TagHelpers.RenderAtEndOfFormTagHelper>();
            __tagHelperExecutionContext.Add(__Microsoft_AspNetCore_Mvc_TagHelpers_RenderAtEndOfFormTagHelper);
            __tagHelperExecutionContext.AddHtmlAttribute(__tagHelperAttribute_0);
            __Microsoft_AspNetCore_Mvc_TagHelpers_FormTagHelper.Method = (string)__tagHelperAttribute_1.Value;
            __tagHelperExecutionContext.AddTagHelperAttribute(__tagHelperAttribute_1);
            await __tagHelperRunner.RunAsync(__tagHelperExecutionContext);
            if (!__tagHelperExecutionContext.Output.IsContentModified)
            {
                await __tagHelperExecutionContext.SetOutputContentAsync();
            }
            Write(__tagHelperExecutionContext.Output);
            __tagHelperExecutionContext = __tagHelperScopeManager.End();
            EndContext();
            BeginContext(2121, 97, true);
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n    var win = new RoadUI.Window();\r\n    var isVCode = \"1\" == \"");
            EndContext();
            BeginContext(2219, 19, false);
#line 51 "E:\Projects\LorbeRia\LorbeRia\Views\Home\Login.cshtml"
                 Write(ViewData["isVcode"]);

#line default
#line hidden
            EndContext();
            BeginContext(2238, 2910, true);
            WriteLiteral(@""";
    $(function () {
        $(document.body).bind(""keydown"", KeyDown);
        var left = $(window).width() / 2 - 150;
        var top = $(window).height() / 2 - 125;
        win.open({ elementid: ""logindiv"", width: 300, height: isVCode ? 250 : 210, top: top, left: left, showico: false, title: ""用户登录"", resize: false, ismodal: false, showclose: false });
        if (isVCode) {
            showVCode();
        }
    });

    function KeyDown() {
        var e = document.all ? window.event : arguments[0] ? arguments[0] : event;
        if (e && e.keyCode == 13) {
            e.returnValue = false;
            e.cancel = true;
            $(""#loginbutton"").click();
        }
    }

    function cngimg() {
        $('#VcodeImg').attr('src', 'VCode?' + new Date().getTime());
    }
    function showVCode() {
        //win.resize(300, 250);
        $(""#novcode"").show();
    }

    function checkForm() {
        var form1 = document.forms[0];
        if ($.trim(form1.Account.value).lengt");
            WriteLiteral(@"h == 0) {
            alert(""帐号不能为空!"");
            form1.Account.focus();
            return false;
        }
        if ($.trim(form1.Password.value).length == 0) {
            alert(""密码不能为空!"");
            form1.Password.focus();
            return false;
        }
        if (isVCode && form1.VCode && $.trim(form1.VCode.value).length == 0) {
            alert(""验证码不能为空!"");
            form1.VCode.focus();
            return false;
        }
        var $but = $(""#loginbutton"");
        $but.val(""登录中..."").prop(""disabled"", true);
        var token = $('input[name=""__RequestVerificationToken""]', form1).val();
        $.ajax({
            url: ""CheckLogin"",
            type: ""POST"",
            dataType: ""json"",
            async: true,
            data: { ""__RequestVerificationToken"": token, Account: form1.Account.value, Password: form1.Password.value, VCode: form1.VCode.value, Force: form1.Force.value },
            success: function (json) {
                switch (json.status) {
");
            WriteLiteral(@"                    case 0:
                        alert(json.msg);
                        win.resize(300, 250);
                        showVCode();
                        isVCode = true;
                        cngimg();
                        $but.val(""登录"").prop(""disabled"", false);
                        break;
                    case 1:
                        window.location = ""/"";
                        break;
                    case 2:
                        if (confirm(json.msg)) {
                            $('#Force').val(""1"");
                            checkForm();
                        }
                        else {
                            $but.val(""登录"").prop(""disabled"", false);
                        }
                        break;
                }
            }
        });
    }
</script>
");
            EndContext();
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
