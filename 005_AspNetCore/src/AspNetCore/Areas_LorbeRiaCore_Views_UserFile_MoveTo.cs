/*
 * Renders the "move to" dialog that the list page opens for the selected rows. It shows a folder
 * tree loaded from Tree1 (refreshed through TreeRefresh), a hidden movetodir field and
 * confirm/close buttons. Clicking a tree node stores that node's id in movetodir. moveto() refuses
 * to continue while the field is empty, then serializes the whole form and POSTs it to MoveToSave.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"851c036c7c08907323c91130e9119534af8c1acb", @"/Areas/LorbeRiaCore/Views/UserFile/MoveTo.cshtml")]
    public class Areas_LorbeRiaCore_Views_UserFile_MoveTo : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            BeginContext(0, 37, true);
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    ");
            EndContext();
            BeginContext(38, 23, false);
#line 2 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\MoveTo.cshtml"
// The token is inside form1, so RoadUI.Core.serializeForm sends it together with movetodir.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(61, 1495, true);
            WriteLiteral(@"
    <table class=""formtable"" cellpadding=""0"" cellspacing=""0"" border=""0"" style=""width:100%; margin-top:10px;"">
        <tr>
            <td style=""padding-left:5px;"">选择要移动到的目录：</td>
        </tr>
        <tr>
            <td style=""padding-left:5px; padding-top:10px;"">
                <input type=""hidden"" id=""movetodir"" name=""movetodir"" value="""" />
                <div id=""tree"" style="" padding:0 0 0 8px; height:270px; width:378px; border:1px solid #ccc;""></div>
            </td>
        </tr>
        <tr>
            <td style=""text-align:center; padding-top:10px;"">
                <input type=""button"" class=""mybutton"" value=""确定移动"" onclick=""moveto(this);"" />
                <input type=""button"" class=""mybutton"" value=""关闭窗口"" onclick=""new RoadUI.Window().close();"" />
            </td>
        </tr>
    </table>
</form>
<script type=""text/javascript"">
    var roadTree = null;
    $(function ()
    {
        roadTree = new RoadUI.Tree({ id: ""tree"", path: ""Tree1"", refreshpath: ""TreeRefresh""");
            // openUrl only records the clicked node's id, so the last node clicked is the move
            // target. The confirm button stays disabled until the POST returns.
            WriteLiteral(", onclick: openUrl });\r\n    });\r\n    function openUrl(json)\r\n    {\r\n        $(\"#movetodir\").val(json.id);\r\n    }\r\n    function moveto(but) {\r\n        var movetodir = $(\"#movetodir\").val();\r\n        if (movetodir.length == 0) {\r\n            alert(\"您没有选择要移动到的目录!\");\r\n            return;\r\n        }\r\n        var f = document.forms[0];\r\n\r\n        var o = RoadUI.Core.serializeForm($(f));\r\n        $(but).prop(\"disabled\", true);\r\n        $.ajax({\r\n            url: \"MoveToSave");
            EndContext();
            BeginContext(1558, 33, false);
#line 32 "D:\VS\LorbeRiaWebSite_v5.0_Store\LorbeRiaWebSite_v5.0_Store\Areas\LorbeRiaCore\Views\UserFile\MoveTo.cshtml"
              Write(JsString(ViewData["queryString"]));

#line default
#line hidden
            EndContext();
            BeginContext(1592, 447, true);
            // On "1" the parent page reloads itself by assigning its own location and the dialog
            // closes. Any other reply is alerted (when checkLogin accepts it) and the button is
            // re-enabled.
            WriteLiteral(@""", data: o, type: ""post"", success: function (text) {
                if (RoadUI.Core.checkLogin(text, false)) {
                    alert('1' == text ? ""移动成功!"" : text);
                }
                $(but).prop(""disabled"", false);
                if ('1' == text) {
                    parent.location = parent.location;
                    new RoadUI.Window().close();
                }
            }
        });
    }
</script>
");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Same encoding as on the list page: the value is JavaScript-encoded, with null turned
        /// into an empty string, then output raw.
        /// </summary>
        private global::Microsoft.AspNetCore.Html.IHtmlContent JsString(object value)
        {
            return Html.Raw(global::System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(value) ?? string.Empty));
        }
        /// <summary>
        /// These properties are injected by Razor; Html supplies AntiForgeryToken above.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
