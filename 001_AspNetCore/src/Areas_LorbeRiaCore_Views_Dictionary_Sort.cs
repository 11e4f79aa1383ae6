/*
 * Lists sibling dictionary entries as draggable rows and saves their order over AJAX. Each row
 * holds its entry's Id in a hidden input named sort. RoadUI.DragSort moves the ul rows inside
 * #sortdiv, so the order of the hidden inputs in the form at save time follows the dragged order.
 * After the save reply arrives, the tree in the parent's first frame is refreshed at refreshId so
 * it can show the new order. The Back button returns to Body with the same query string.
 */
namespace AspNetCore
{
    #line 1 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Sort.cshtml"
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line 2 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Sort.cshtml"
    using LorbeRia.Model;

#line default
#line hidden
    /// <summary>
    /// Dictionary here is the LorbeRia.Model type. The generic Dictionary from
    /// System.Collections.Generic takes type arguments, so the bare name resolves only to the model
    /// type.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"c87900e78053533b0c3fca3177c03f97a219614b", @"/Areas/LorbeRiaCore/Views/Dictionary/Sort.cshtml")]
    public class Areas_LorbeRiaCore_Views_Dictionary_Sort : Microsoft.AspNetCore.Mvc.Razor.RazorPage<IEnumerable<Dictionary>>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            WriteLiteral("<form method=\"post\">\r\n    <br />\r\n    <div style=\"width:82%; margin:0 auto; height" +
                ":auto;\" id=\"sortdiv\">\r\n");
#line 5 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Sort.cshtml"
         // One ul is written per entry, in the model's order, which is the order the user starts
         // dragging from. An empty model renders an empty #sortdiv with no rows.
         foreach (var item in Model)
        {

#line default
#line hidden
            WriteLiteral("                <ul class=\"sortul\">\r\n                    <input type=\"hidden\"");
            BeginWriteAttribute("value", " value=\"", 297, "\"", 313, 1);
#line 8 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Sort.cshtml"
// The Id is the only per-row value placed in the form; the title that follows is for display only.
// The Id is HTML-attribute encoded.
WriteAttributeValue("", 305, item.Id, 305, 8, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" name=\"sort\" />\r\n                    ");
#line 9 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Sort.cshtml"
           // Write HTML-encodes the title, so markup in a title is shown as text.
           Write(item.Title);

#line default
#line hidden
            WriteLiteral("\r\n                </ul>\r\n");
#line 11 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Sort.cshtml"
        }

#line default
#line hidden
            WriteLiteral("    </div>\r\n    <div class=\"buttondiv\">\r\n        <input type=\"button\" class=\"myb" +
                "utton\" value=\"保存排序\" onclick=\"saveSort(this);\" />\r\n        <input type=\"button\" class=" +
                "\"mybutton\" value=\"&nbsp;返&nbsp;&nbsp;回&nbsp;\"");
            // The onclick is built from three parts: window.location='Body'+', the JS-escaped
            // query string, and ';. JsString keeps the value inside the single-quoted JS string,
            // and the attribute writer then HTML-encodes the result for the attribute.
            BeginWriteAttribute("onclick", " onclick=\"", 623, "\"", 693, 3);
            WriteAttributeValue("", 633, "window.location=\'Body\'+\'", 633, 24, true);
#line 14 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Sort.cshtml"
WriteAttributeValue("", 657, JsString(ViewData["queryString"]), 657, 34, false);

#line default
#line hidden
            WriteAttributeValue("", 691, "\';", 691, 2, true);
            EndWriteAttribute();
            // saveSort disables the button while the request is out and re-enables it in the
            // success callback. The reply text is alerted only when RoadUI.Core.checkLogin returns
            // true for it.
            WriteLiteral(@" />
    </div>
</form>
<script type=""text/javascript"">
    var win = new RoadUI.Window();
    $(function () {
        new RoadUI.DragSort($(""#sortdiv""));
    });
    function saveSort(but) {
        $(but).prop(""disabled"", true);
        var f = document.forms[0];
        var o = RoadUI.Core.serializeForm($(f));
        $.ajax({
            url: ""SaveSort");
#line 25 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Sort.cshtml"
            // The post goes to "SaveSort" followed by the same JS-escaped query string used by the
            // Back button.
            Write(Html.Raw(JsString(ViewData["queryString"])));

#line default
#line hidden
            WriteLiteral(@""", data: o, type: ""post"", success: function (text) {
                if (RoadUI.Core.checkLogin(text, false)) {
                    alert(text);
                }
                $(but).prop(""disabled"", false);
                var refreshId = """);
#line 29 "F:\LorbeRia-2.12\LorbeRiaMvc\Areas\LorbeRiaCore\Views\Dictionary\Sort.cshtml"
                            // A missing or empty refreshId yields an empty string and skips the
                            // refresh. Otherwise the id is passed to reLoad, which the Tree page
                            // defines in the parent's first frame.
                            Write(ViewData["refreshId"]);

#line default
#line hidden
            WriteLiteral(@""";
                if (refreshId.length > 0) {
                    parent.frames[0].reLoad(refreshId);
                }
            }
        });
    }
</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// This works the same as in the other pages: null becomes empty, and the text is escaped
        /// with JavaScriptEncoder.Default for use inside a JS string.
        /// </summary>
        private static string JsString(object value)
        {
            return System.Text.Encodings.Web.JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<IEnumerable<Dictionary>> Html { get; private set; }
    }
}
#pragma warning restore 1591
