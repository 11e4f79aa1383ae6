/*
 * Renders the form for changing a flow task's status. The form holds an anti-forgery token, a
 * status dropdown filled from ViewData["statusOptions"], and a script that validates the form,
 * serializes it and posts it by AJAX to SaveStatus with the encoded ViewData["queryString"]
 * appended. On success the script shows the server's reply, re-enables the button, reloads the
 * opener window and closes its own window. ExecuteAsync writes literal and dynamic pieces in a
 * fixed order, and the injected Html helper must be set before it runs.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using System.Text.Encodings.Web;
    /// <summary>
    /// The checksum and path tie this class to one .cshtml source, so a changed source can be
    /// detected and the view found by that path.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"5ed5a2a32bc42876182ed40b247f7fc2b08939c7", @"/Areas/LorbeRiaCore/Views/FlowTask/ChangeStatus.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_ChangeStatus : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Each BeginContext/EndContext pair brackets one span of the .cshtml source by offset and
        /// length, with the flag true for literal markup and false for an expression; for example,
        /// the first span starts at offset 0 and is 26 characters long.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 26, true);
            WriteLiteral("<form method=\"post\">\r\n    ");
            EndContext();
            BeginContext(27, 23, false);
#line 3 "/Areas/LorbeRiaCore/Views/FlowTask/ChangeStatus.cshtml"
// The token is written inside the form, so it is part of what the script serializes and posts.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(50, 194, true);
            WriteLiteral("\r\n    <div style=\"text-align:center; padding-top:50px;\">\r\n        <div>\r\n            将任务状态改变为：\r\n            <select id=\"status\" name=\"status\" class=\"myselect\" validate=\"empty\">\r\n                ");
            EndContext();
            BeginContext(245, 35, false);
#line 9 "/Areas/LorbeRiaCore/Views/FlowTask/ChangeStatus.cshtml"
           // Html.Raw writes the options string without HTML encoding, so the value must already
           // be complete option markup; a missing key writes nothing and leaves the select empty.
           Write(Html.Raw(ViewData["statusOptions"]));

#line default
#line hidden
            EndContext();
            BeginContext(280, 556, true);
            WriteLiteral(@"
            </select>
            <input type=""button"" class=""mybutton"" value=""确&nbsp;定"" onclick=""saveStatus(this);"" />
            <span type=""msg""></span>
        </div>
    </div>
</form>
<script type=""text/javascript"">
    var win = new RoadUI.Window();
    function saveStatus(but)
    {
        var f = document.forms[0];
        if (new RoadUI.Validate().validateForm(f))
        {
            var o = RoadUI.Core.serializeForm($(f));
            $(but).prop(""disabled"", true);
            $.ajax({
                url: ""SaveStatus");
            EndContext();
            BeginContext(838, 33, false);
#line 27 "/Areas/LorbeRiaCore/Views/FlowTask/ChangeStatus.cshtml"
                     // This sits between the literal ending in url: "SaveStatus and the literal
                     // starting with the closing quote. JavaScript encoding keeps quotes and
                     // backslashes in the value from ending the script string early, and a null or
                     // missing value becomes empty, which leaves the URL as plain SaveStatus.
                     Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["queryString"]?.ToString() ?? "")));

#line default
#line hidden
            EndContext();
            BeginContext(872, 296, true);
            WriteLiteral("\", data: o, type: \"post\", success: function (text)\r\n                {\r\n                    alert(text);\r\n                    $(but).prop(\"disabled\", false);\r\n                    win.reloadOpener();\r\n                    win.close();\r\n                }\r\n            });\r\n        }\r\n    }\r\n</script>");
            EndContext();
        }

        #line default
        #line hidden
        #pragma warning restore 1998
        /// <summary>
        /// The view activator sets these injected properties before ExecuteAsync runs; of them,
        /// ExecuteAsync uses only Html.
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
