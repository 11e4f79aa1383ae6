/*
 * Renders a page holding one script block that reads a save result and several flags from ViewData
 * and turns them into JavaScript variables. The script shows the message, then on success either
 * reloads the opener or navigates the parent to a URL and refreshes the opener's listing.
 * ExecuteAsync writes literal markup and ViewData values in a fixed order, so each value lands
 * inside the quotes opened by the literal just before it. JsString escapes the free-text values so
 * they stay inside their string literals.
 */
namespace AspNetCore
{
    #line hidden
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"643f29cc5e542b1aa15b0cad6389e30181dcd3da", @"/Areas/LorbeRiaCore/Views/FlowRun/FormEditSave.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowRun_FormEditSave : Microsoft.AspNetCore.Mvc.Razor.RazorPage<object>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 2, true);
            WriteLiteral("\r\n");
            EndContext();
#line 2 "D:\GitHub\LorbeRiaV4net\LorbeRiaV4net\Areas\LorbeRiaCore\Views\FlowRun\FormEditSave.cshtml"
  
    // The title is stored in ViewData before any output is written.
    ViewData["Title"] = "FormEditSave";

#line default
#line hidden
            BeginContext(50, 63, true);
            // The script compares against the literal "1", so issuccess is true only when the
            // ViewData value prints as exactly 1. For example, 1 gives "1" == "1", which is true,
            // while "true" or an empty value gives false. The same test applies to isrefresparent
            // and isrefreshflow.
            WriteLiteral("\r\n<script type=\"text/javascript\">\r\n    var issuccess = \"1\" == \"");
            EndContext();
            BeginContext(114, 21, false);
#line 13 "D:\GitHub\LorbeRiaV4net\LorbeRiaV4net\Areas\LorbeRiaCore\Views\FlowRun\FormEditSave.cshtml"
                    // Write HTML-encodes the value; it is not JavaScript-escaped like msg and url.
                    Write(ViewData["issuccess"]);

#line default
#line hidden
            EndContext();
            BeginContext(135, 19, true);
            WriteLiteral("\";\r\n    var msg = \"");
            EndContext();
            BeginContext(155, 25, false);
#line 14 "D:\GitHub\LorbeRiaV4net\LorbeRiaV4net\Areas\LorbeRiaCore\Views\FlowRun\FormEditSave.cshtml"
          // JsString escapes quotes and backslashes for JavaScript, and Html.Raw stops a second
          // HTML encoding. The message therefore cannot end the double-quoted literal early.
          Write(Html.Raw(JsString(ViewData["msg"])));

#line default
#line hidden
            EndContext();
            BeginContext(180, 19, true);
            WriteLiteral("\";\r\n    var url = \'");
            EndContext();
            BeginContext(200, 25, false);
#line 15 "D:\GitHub\LorbeRiaV4net\LorbeRiaV4net\Areas\LorbeRiaCore\Views\FlowRun\FormEditSave.cshtml"
          // The same escaping keeps the URL inside its single-quoted literal, because the encoder
          // escapes both quote characters.
          Write(Html.Raw(JsString(ViewData["url"])));

#line default
#line hidden
            EndContext();
            BeginContext(225, 37, true);
            WriteLiteral("\';\r\n    var isrefresparent = \"1\" == \"");
            EndContext();
            BeginContext(263, 26, false);
#line 16 "D:\GitHub\LorbeRiaV4net\LorbeRiaV4net\Areas\LorbeRiaCore\Views\FlowRun\FormEditSave.cshtml"
                             Write(ViewData["isrefresparent"]);

#line default
#line hidden
            EndContext();
            BeginContext(289, 25, true);
            WriteLiteral("\";\r\n    var openmodel = \"");
            EndContext();
            BeginContext(315, 27, false);
#line 17 "D:\GitHub\LorbeRiaV4net\LorbeRiaV4net\Areas\LorbeRiaCore\Views\FlowRun\FormEditSave.cshtml"
                   // openmodel stays a string. The script acts only on the values "1" to "5", and
                   // any other value skips every refresh.
                   Write(ViewData["rf_appopenmodel"]);

#line default
#line hidden
            EndContext();
            BeginContext(342, 36, true);
            WriteLiteral("\";\r\n    var isrefreshflow = \"1\" == \"");
            EndContext();
            BeginContext(379, 25, false);
#line 18 "D:\GitHub\LorbeRiaV4net\LorbeRiaV4net\Areas\LorbeRiaCore\Views\FlowRun\FormEditSave.cshtml"
                             Write(ViewData["isrefreshflow"]);

#line default
#line hidden
            EndContext();
            // The alert runs in every case. Modes 1 and 2 reload through RoadUI.Window, and modes
            // 3 to 5 go through parent.opener. Every error raised while refreshing is caught and
            // ignored, or handled by falling back to a plain reload.
            BeginContext(404, 1438, true);
            WriteLiteral(@""";//是否刷新流程主表单
    var win = new RoadUI.Window();
    alert(msg);
    if (issuccess) {
        if (isrefreshflow) {
            if (""1"" == openmodel || ""2"" == openmodel) {//弹出层刷新
                try {
                    win.reloadOpener();
                } catch (e) {

                }
            } else if (""3"" == openmodel || ""4"" == openmodel || ""5"" == openmodel) { //弹出窗口刷新
                if (parent.opener) {
                    try {
                        parent.opener.location = parent.opener.location;
                    } catch (e) {

                    }
                }
            }
        }
        else {
            parent.location = url;
            if (isrefresparent) {
                if (""1"" == openmodel || ""2"" == openmodel) {//弹出层刷新
                    try {
                        win.reloadOpener(null, null, ""query()"");
                    } catch (e) {
                        win.reloadOpener();
                    }
                } else if (""3"" == ope");
            // The script is written in two pieces that split the word openmodel. The browser
            // receives one continuous text, so the split does not matter.
            WriteLiteral(@"nmodel || ""4"" == openmodel || ""5"" == openmodel) { //弹出窗口刷新
                    if (parent.opener) {
                        try {
                            parent.opener.query();
                        } catch (e) {
                            parent.opener.location = parent.opener.location;
                        }
                    }
                }
            }
        }
    }
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        private static string JsString(object value)
        {
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
        /// <summary>
        /// The view engine sets these injected helpers before ExecuteAsync runs. Html is the one
        /// the script output relies on.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<object> Html { get; private set; }
    }
}
#pragma warning restore 1591
