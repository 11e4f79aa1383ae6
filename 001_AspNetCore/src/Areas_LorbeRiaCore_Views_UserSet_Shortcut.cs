/*
 * Renders the shortcut settings page from four ViewData entries: "menuhtml" supplies ready-made
 * table rows of menu items, "shortcuts" lists the user's saved shortcuts, "shortcutJson" is a
 * JavaScript array used to pre-tick checkboxes, and "queryString" is appended to both save URLs.
 * On the server, each saved shortcut whose menu still exists becomes a small list holding a hidden
 * "sort" input and the menu title. In the browser, two functions post the same form, to
 * SaveShortcut or to SaveShortcutSort, so the ticked checkboxes and the sort inputs travel
 * together in either request.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
#nullable restore
#line 1 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.TagHelpers;

#line default
#line hidden
#nullable disable
#nullable restore
#line 2 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 3 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 4 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 5 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using System.Collections.Generic;

#line default
#line hidden
#nullable disable
#nullable restore
#line 6 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using System.Linq.Expressions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 7 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using System.Web;

#line default
#line hidden
#nullable disable
#nullable restore
#line 8 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 9 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"

#line default
#line hidden
#nullable disable
#nullable restore
#line 10 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using System.Collections.Concurrent;

#line default
#line hidden
#nullable disable
#nullable restore
#line 11 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using System.Web;

#line default
#line hidden
#nullable disable
#nullable restore
#line 12 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Rendering;

#line default
#line hidden
#nullable disable
#nullable restore
#line 13 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.ViewFeatures;

#line default
#line hidden
#nullable disable
#nullable restore
#line 14 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Mvc.Razor;

#line default
#line hidden
#nullable disable
#nullable restore
#line 15 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Http.Extensions;

#line default
#line hidden
#nullable disable
#nullable restore
#line 16 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.AspNetCore.Html;

#line default
#line hidden
#nullable disable
#nullable restore
#line 17 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Microsoft.Extensions.Localization;

#line default
#line hidden
#nullable disable
#nullable restore
#line 18 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
#nullable disable
#nullable restore
#line 19 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Model;

#line default
#line hidden
#nullable disable
#nullable restore
#line 20 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Business;

#line default
#line hidden
#nullable disable
#nullable restore
#line 21 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Dev.Model;

#line default
#line hidden
#nullable disable
#nullable restore
#line 22 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Dev.Business;

#line default
#line hidden
#nullable disable
#nullable restore
#line 23 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#nullable disable
#nullable restore
#line 24 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Data.Jsons;

#line default
#line hidden
#nullable disable
#nullable restore
#line 25 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Mvc.Areas.LorbeRiaCore.Models;

#line default
#line hidden
#nullable disable
#nullable restore
#line 26 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
using LorbeRia.Mvc.Areas.LorbeRiaCore.ViewModels;

#line default
#line hidden
#nullable disable
    /// <summary>
    /// The page is typed as RazorPage&lt;dynamic&gt; and has no model, so everything it shows comes
    /// from casting ViewData entries.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"f1f0fbee49d1c6fe9444f03534f8098cc88c5038", @"/Areas/LorbeRiaCore/Views/UserSet/Shortcut.cshtml")]
    public class Areas_LorbeRiaCore_Views_UserSet_Shortcut : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the toolbar and menu table, then the sortable shortcut list, then the script. It
        /// contains no await, so it completes synchronously.
        /// </summary>
        public override async global::System.Threading.Tasks.Task ExecuteAsync()
        {
            // The toolbar is fixed to the top with z-index 999, so the table below gets a 42px top
            // margin to stay clear of it. The header "checkall" box sets every checkbox on the
            // page, itself included, to its own state.
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    <div class=\"toolbar\" style=\"margin-top:0; border-top:none 0; position:fixed; top:0; left:0; right:0; margin-left:auto; z-index:999; width:100%; margin-right:auto;\">\r\n        <a href=\"javascript:void(0);\" onclick=\"saveSet(this);\">\r\n            <i class=\"fa fa-save\"></i><label>保存设置</label>\r\n        </a>\r\n        <a href=\"javascript:void(0);\" onclick=\"saveSort(this);\">\r\n            <i class=\"fa fa-road\"></i><label>保存排序</label>\r\n        </a>\r\n        <span style=\"color:#999;margin-left:20px;vertical-align:middle;\" href=\"javascript:void(0);\">\r\n            *最多只能设置4个快捷菜单，不要设置没有关联应用的菜单（如菜单目录）。\r\n        </span>\r\n    </div>\r\n    <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" style=\"width:100%; margin-top:42px; height:100px;\">\r\n        <tr>\r\n            <td style=\"width:48%; vertical-align:top;\">\r\n                <div style=\"width:100%; margin:0 auto;\">\r\n                    <table id=\"treeTable1\" style=\"width:100%;\" class=\"listtable\">\r\n                        <thead>\r\n                            <tr>\r\n                                <th style=\"width:26%;\">标题</th>\r\n                                <th style=\"width:7%;\">图标</th>\r\n                                <th style=\"width:7%; text-align:center\"><input type=\"checkbox\" id=\"checkall\" onclick=\"$('input[type=\\'checkbox\\']').prop('checked', this.checked);\" /></th>\r\n                            </tr>\r\n                        </thead>\r\n                        <tbody>\r\n                            ");
#nullable restore
#line 35 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\UserSet\Shortcut.cshtml"
                       // The menu rows are written unencoded as the table body. The script later
                       // deletes the last two cells of every row and ticks checkboxes by their
                       // value, so this markup's cells and checkbox values must fit those steps.
                       Write(Html.Raw((string)ViewData["menuhtml"]));

#line default
#line hidden
#nullable disable
            // Closes the left column. The empty middle cell separates the two 48% columns, and the
            // right column holds #sortdiv, the container for the sortable entries.
            WriteLiteral(@"
                        </tbody>
                    </table>
                </div>
            </td>
            <td></td>
            <td style=""width:48%; vertical-align:top;"">
                <div style=""width:82%; margin:8px auto 0 auto; height:auto;"" id=""sortdiv"">
");
#nullable restore
#line 41 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\UserSet\Shortcut.cshtml"
                     // Walks the saved shortcuts in list order, which becomes the initial display
                     // order. If ViewData["shortcuts"] is absent, the cast yields null and the
                     // foreach throws NullReferenceException.
                     foreach (UserShortcut item in (List<UserShortcut>)ViewData["shortcuts"])
                    {
                        // Makes one menu lookup per shortcut, by its MenuId, to get the title
                        // shown in the entry.
                        var menu = new Menu().Get(item.MenuId);
                        // A shortcut whose menu lookup returns null is skipped, so it gets no
                        // entry and no sort input, and it is left out of any sort order posted
                        // from this page.
                        if (menu == null)
                        {
                            continue;
                        }

#line default
#line hidden
#nullable disable
            // Each shortcut gets its own ul.sortul directly inside #sortdiv, which is the element
            // the DragSort instance is built on in the script.
            WriteLiteral("                        <ul class=\"sortul\">\r\n                            <input type=\"hidden\"");
            // The value attribute is opened here and filled with the shortcut's Id before it is
            // closed.
            BeginWriteAttribute("value", " value=\"", 2258, "\"", 2278, 1);
#nullable restore
#line 48 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\UserSet\Shortcut.cshtml"
// The sort value is the shortcut record's own Id, not its MenuId, whereas the checkboxes are
// matched by MenuId.
WriteAttributeValue("", 2266, item.Id, 2266, 12, false);

#line default
#line hidden
#nullable disable
            EndWriteAttribute();
            // Every entry's hidden input shares the name "sort", so the form carries one sort
            // value per shown shortcut under a single field name.
            WriteLiteral(" name=\"sort\" />\r\n                            ");
#nullable restore
#line 49 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\UserSet\Shortcut.cshtml"
                       // The title is written through Write, so it is HTML-encoded, unlike the raw
                       // menu rows.
                       Write(menu.Title);

#line default
#line hidden
#nullable disable
            // Ends one entry. The loop emits one such ul for each shortcut whose menu was found.
            WriteLiteral("\r\n                        </ul>\r\n");
#nullable restore
#line 51 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\UserSet\Shortcut.cshtml"
                    }

#line default
#line hidden
#nullable disable
            // Closes the layout and opens the script. "json" becomes a page-global variable.
            WriteLiteral("                </div>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var json = ");
#nullable restore
#line 56 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\UserSet\Shortcut.cshtml"
          // Inserted unencoded as a JavaScript expression, so the value must be a valid array
          // literal ("[]" when there are no shortcuts) whose items have a string MenuId.
          Write(Html.Raw((string)ViewData["shortcutJson"]));

#line default
#line hidden
#nullable disable
            // On load, the script sets up dragging on #sortdiv and the tree table, strips two
            // cells from each row, and then ticks a box for every saved shortcut. The match
            // uppercases MenuId, so checkbox values in the menu rows must be uppercase: MenuId
            // "ab12" ticks an input with value "AB12". The selector matches any input with that
            // value, not only checkboxes. Each save validates the form, serializes it, detaches
            // jQuery click handlers from the clicked link, and then posts.
            WriteLiteral(@";
    $(function () {
        new RoadUI.DragSort($(""#sortdiv""));
        new RoadUI.TreeTable().init({ id: ""treeTable1"" });
        $(""#treeTable1 tbody tr"").each(function () {
            $(""td:last"", $(this)).remove();
            $(""td:last"", $(this)).remove();
        });
        for (var i = 0; i < json.length; i++) {
            $(""input[value='"" + json[i].MenuId.toUpperCase() + ""']"").prop(""checked"", true);
        }
    });

    function appboxclick(box) {
        return;
    }
    function saveSet(a) {
        var f = document.forms[0];
        if (new RoadUI.Validate().validateForm(f)) {
            var o = RoadUI.Core.serializeForm($(f));
            $(a).unbind(""click"");
            $.ajax({
                url: ""SaveShortcut");
#nullable restore
#line 78 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\UserSet\Shortcut.cshtml"
                     Write(Html.Raw(HttpUtility.JavaScriptStringEncode((string)ViewData["queryString"])));

#line default
#line hidden
#nullable disable
            // The server's reply text is alerted and the page is reloaded by assigning its own
            // location, but only when RoadUI.Core.checkLogin returns true for that text.
            WriteLiteral(@""", data: o, type: ""post"", success: function (text) {
                    if (RoadUI.Core.checkLogin(text, false)) {
                        alert(text);
                        window.location = window.location;
                    }
                    //$(but).prop(""disabled"", false);
                }
            });
        }
    }
    function saveSort(a) {
        var f = document.forms[0];
        if (new RoadUI.Validate().validateForm(f)) {
            var o = RoadUI.Core.serializeForm($(f));
            $(a).unbind(""click"");
            $.ajax({
                url: ""SaveShortcutSort");
#nullable restore
#line 96 "E:\LorbeRia\建工\LorbeRia.V2.12脚手架\Areas\LorbeRiaCore\Views\UserSet\Shortcut.cshtml"
                     // The sort save URL gets the same query string with the same encoding, so
                     // both actions receive identical parameters.
                     Write(Html.Raw(HttpUtility.JavaScriptStringEncode((string)ViewData["queryString"])));

#line default
#line hidden
#nullable disable
            // The sort save reacts the same way. The reload re-renders the list from server state,
            // so the page then shows the order as the server holds it.
            WriteLiteral("\", data: o, type: \"post\", success: function (text) {\r\n                    if (RoadUI.Core.checkLogin(text, false)) {\r\n                        alert(text);\r\n                        window.location = window.location;\r\n                    }\r\n                    //$(but).prop(\"disabled\", false);\r\n                }\r\n            });\r\n        }\r\n    }\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// Html is the only injected helper the page uses, and its Raw calls write ViewData values
        /// without HTML-encoding.
        /// </summary>
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public global::Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<dynamic> Html { get; private set; }
    }
}
#pragma warning restore 1591
