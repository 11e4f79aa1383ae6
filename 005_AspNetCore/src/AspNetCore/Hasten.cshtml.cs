/*
 * Renders the form for sending a reminder about a task. The recipients come as HTML from
 * ViewData["Users"], three checkboxes named Model with values 0, 1 and 2 start ticked, and a
 * textarea is prefilled from ViewData["Contents"]. The page's ready handler runs whatever script
 * ViewBag.script holds. checkform posts the serialized form to HastenSave with
 * ViewData["queryString"] appended, but only when RoadUI.Validate accepts the form, and it closes
 * the window when the reply arrives.
 */
namespace AspNetCore
{
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Razor.Hosting;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using System.Threading.Tasks;
    [RazorSourceChecksum("SHA1", "df97b02cce9ae4df0efe544f13671e52e69227bc", "/Areas/LorbeRiaCore/Views/FlowTask/Hasten.cshtml")]
    public class Areas_LorbeRiaCore_Views_FlowTask_Hasten : Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 26, true);
            WriteLiteral("<form method=\"post\">\r\n    ");
            EndContext();
            BeginContext(27, 23, false);
            // Placed inside the form, so the token is among the fields serialized for the post.
            Write(Html.AntiForgeryToken());
            EndContext();
            BeginContext(50, 198, true);
            WriteLiteral("\r\n    <br />\r\n    <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"99%\" class=\"formtable\">\r\n        <tr>\r\n            <th style=\"width: 80px;\">被催办人员：</th>\r\n            <td>\r\n                ");
            EndContext();
            BeginContext(249, 27, false);
            // Html.Raw inserts ViewData["Users"] as markup, so the value must already be HTML fit
            // for the table cell.
            Write(Html.Raw(ViewData["Users"]));
            EndContext();
            BeginContext(276, 889, true);
            WriteLiteral(@"
            </td>
        </tr>
        <tr>
            <th>催办方式：</th>
            <td>
                <input checked=""checked"" type=""checkbox"" style=""vertical-align:middle;"" value=""0"" name=""Model"" id=""Model_0"" /><label style=""vertical-align:middle;"" for=""Model_0"">站内消息</label>
                <input checked=""checked"" type=""checkbox"" style=""vertical-align:middle;"" value=""1"" name=""Model"" id=""Model_1"" /><label style=""vertical-align:middle;"" for=""Model_1"">手机短信</label>
                <input checked=""checked"" type=""checkbox"" style=""vertical-align:middle;"" value=""2"" name=""Model"" id=""Model_2"" /><label style=""vertical-align:middle;"" for=""Model_2"">微信</label>
            </td>
        </tr>
        <tr>
            <th>催办内容：</th>
            <td>
                <textarea class=""mytextarea"" id=""Contents"" name=""Contents"" validate=""empty"" style=""width:99%; height:100px;"">");
            EndContext();
            BeginContext(1166, 20, false);
            // Written HTML-encoded, so the text shows literally inside the textarea, whose
            // validate="empty" attribute is left for the client validator in checkform.
            Write(ViewData["Contents"]);
            EndContext();
            BeginContext(1186, 370, true);
            WriteLiteral(@"</textarea>
            </td>
        </tr>
    </table>
    <div class=""buttondiv"">
        <input type=""button"" value=""确定催办"" class=""mybutton"" onclick=""checkform(this);"" />
        <input type=""button"" class=""mybutton"" value=""关闭窗口"" onclick=""new RoadUI.Window().close();"" />
    </div>
</form>
<script type=""text/javascript"">
    $(function ()
    {
        ");
            EndContext();
            BeginContext(1557, 24, false);
            // ViewBag.script is inserted raw inside the jQuery ready function, so it must be
            // JavaScript statements, and it runs once the document has loaded.
            Write(Html.Raw(ViewBag.script));
            EndContext();
            BeginContext(1581, 284, true);
            WriteLiteral("\r\n    });\r\n    function checkform(but) {\r\n        var f = document.forms[0];\r\n        if (new RoadUI.Validate().validateForm(f)) {\r\n            var o = RoadUI.Core.serializeForm($(f));\r\n            $(but).prop(\"disabled\", true);\r\n            $.ajax({\r\n                url: \"HastenSave");
            EndContext();
            BeginContext(1867, 33, false);
            // JavaScript-encoded before being written raw, which keeps quotes in the query string
            // from ending the url string literal that starts with HastenSave.
            Write(Html.Raw(System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(System.Convert.ToString(ViewData["queryString"]))));
            EndContext();
            BeginContext(1901, 358, true);
            // The reply is alerted only when RoadUI.Core.checkLogin(text, false) returns truthy.
            // The button is re-enabled and the window closed on every successful reply, whatever
            // checkLogin returns.
            WriteLiteral("\", data: o, type: \"post\", cache:false, success: function (text) {\r\n                    if (RoadUI.Core.checkLogin(text, false)) {\r\n                        alert(text);\r\n                    }\r\n                    $(but).prop(\"disabled\", false);\r\n                    new RoadUI.Window().close();\r\n                }\r\n            });\r\n        }\r\n    }\r\n</script>");
            EndContext();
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
        public IHtmlHelper<dynamic> Html { get; private set; }
    }
}
