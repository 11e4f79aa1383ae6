/*
 * Renders a small standalone form for handing a task to another person: a member picker that must
 * not be left empty, and a confirm button. saveDesignate checks the form with RoadUI.Validate,
 * serializes it, and posts it to SaveDesignate with the value of ViewData["queryString"] added.
 * When a reply comes back, it shows the text, reloads the window that opened this one and closes
 * itself, so the page is meant to run inside a RoadUI window.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Designate.cshtml"

#line default
#line hidden
#line 2 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Designate.cshtml"

#line default
#line hidden
#line 3 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Designate.cshtml"

#line default
#line hidden
#line 4 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Designate.cshtml"
using System.Threading.Tasks;

#line default
#line hidden
#line 5 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Designate.cshtml"
using Microsoft.AspNetCore.Http;

#line default
#line hidden
#line 6 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Designate.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
#line 7 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Designate.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"459d5c44fbb080c295786e177ab4f70bc9712061", @"/Areas/LorbeRiaCore/Views/FlowTask/Designate.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_Designate : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 0169
        private string __tagHelperStringValueBuffer;
        #pragma warning restore 0169
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperExecutionContext __tagHelperExecutionContext;
        private global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner __tagHelperRunner = new global::Microsoft.AspNetCore.Razor.Runtime.TagHelpers.TagHelperRunner();
        #pragma warning disable 1998
        /// <summary>
        /// Writes the form and script in pieces around the one encoded query string. Nothing is
        /// awaited, which is why warning 1998 is silenced.
        /// </summary>
        public override async Task ExecuteAsync()
        {
#pragma warning restore 1998
#line 1 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Designate.cshtml"
  

#line default
#line hidden
            BeginContext(68, 901, true);
            // On the member picker only the user attribute is 1, while station, dept, group and
            // unit are 0. validate="empty" with errmsg makes the validator block the save until a
            // person is chosen. win is created once, when the script loads, and is the handle
            // later used to reload the opener and close the window.
            WriteLiteral(@"<form method=""post"">
    <div style=""text-align:center; padding-top:50px;"">
        指派给：<input type=""text"" class=""mymember"" opener=""window.parent.parent"" style=""width:140px;"" station=""0"" dept=""0"" group=""0"" unit=""0"" user=""1"" id=""user"" name=""user"" validate=""empty"" errmsg=""请选择要指派的人员"" />
        <input type=""button"" class=""mybutton"" value=""确&nbsp;定"" onclick=""saveDesignate(this);"" />
        <span type=""msg""></span>
    </div>
</form>
<script type=""text/javascript"">
    var win = new RoadUI.Window();
    function saveDesignate(but) {
        var f = document.forms[0];
        if (new RoadUI.Validate().validateForm(f)) {
            var o = RoadUI.Core.serializeForm($(f));
            $.ajax({
                url: ""SaveDesignate");
            EndContext();
            BeginContext(970, 42, false);
#line 17 "G:/WorkFiles/soltalio/LorbeRia.NET/LorbeRia.NET/LorbeRia_NET_AspNetCore/LorbeRia.Mvc.Views/Areas/LorbeRiaCore/Views/FlowTask/Designate.cshtml"
                           // The value is added directly after "SaveDesignate" with no separator,
                           // so it must bring its own leading "?" when it carries parameters.
                           // JavaScriptEncoder keeps it valid inside the double-quoted literal,
                           // Html.Raw avoids HTML encoding, and null becomes an empty string.
                           Write(Html.Raw(JavaScriptEncoder.Default.Encode(ViewData["queryString"]?.ToString() ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(1012, 337, true);
            // Any reply, whatever its text, is shown in an alert, and then the opener is reloaded
            // and this window closed. There is no error callback, so a failed request leaves the
            // window open with no message.
            WriteLiteral(@""", data: o, type: ""post"", success: function (text) {
                    alert(text);
                    $(but).prop(""disabled"", false);
                    win.reloadOpener();
                    win.close();
                }
            });
        }
    }
</script>");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// The framework sets these injected helpers when the page is activated. Only Html is used
        /// here, for Html.Raw.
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
