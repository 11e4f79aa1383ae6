/*
 * Renders the page where a user picks menu entries as shortcuts and orders them. The left column
 * is a tree table whose rows arrive as ready-made HTML in ViewData["menuhtml"]. The right column
 * lists the user's current shortcuts from ViewData["shortcuts"], each resolved to its menu for the
 * title. The inline script ticks the saved entries from ViewData["shortcutJson"]. It posts the
 * form either to SaveShortcut for the ticked set or to SaveShortcutSort for the on-screen order.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using System.Collections.Generic;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"b8db600993e90268132385f7f7aea6f65a071fbe", @"/Areas/LorbeRiaCore/Views/UserSet/Shortcut.cshtml")]
    public class Areas_LorbeRiaCore_Views_UserSet_Shortcut : global::Microsoft.AspNetCore.Mvc.Razor.RazorPage<dynamic>
    {
        #line hidden
        #pragma warning disable 0169

        #pragma warning disable 1998
        /// <summary>
        /// Writes the markup in a fixed sequence, so each chunk must be emitted in exactly this
        /// order for the tags to nest. The shortcut loop sits between the opening and closing of
        /// the sortdiv container.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            BeginContext(0, 37, true);
            WriteLiteral("<form id=\"form1\" method=\"post\">\r\n    ");
            EndContext();
            BeginContext(38, 23, false);
            // Emits the hidden anti-forgery field inside the form, so both ajax posts carry it
            // when the form is serialized.
            Write(Html.AntiForgeryToken());
            EndContext();
            BeginContext(61, 1422, true);
            WriteLiteral("\r\n    <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" style=\"width:100%; margin:0 auto;\">\r\n        <tr>\r\n            <td style=\"width:48%; vertical-align:top;\">\r\n                <div style=\"width:100%; margin:0 auto;\">\r\n                    <div class=\"toolbar\" style=\"margin-top:0; border-top:none 0; position:fixed; top:0; left:0; right:0; margin-left:auto; z-index:999; width:100%; margin-right:auto;\">\r\n                        <a href=\"javascript:void(0);\" onclick=\"saveSet(this);\">\r\n                            <i class=\"fa fa-save\"></i><label>保存设置</label>\r\n                        </a>\r\n                        <a href=\"javascript:void(0);\" onclick=\"saveSort(this);\">\r\n                            <i class=\"fa fa-road\"></i><label>保存排序</label>\r\n                        </a>\r\n                    </div>\r\n                    <table id=\"treeTable1\" style=\"width:100%; margin-top:37px;\" class=\"listtable\">\r\n                        <thead>\r\n                            <tr>\r\n                                <th style=\"width");
            WriteLiteral(":26%;\">标题</th>\r\n                                <th style=\"width:7%;\">图标</th>\r\n                                <th style=\"width:7%; text-align:center\"><input type=\"checkbox\" id=\"checkall\" onclick=\"$('input[type=\\'checkbox\\']').prop('checked', this.checked);\" /></th>\r\n                            </tr>\r\n                        </thead>\r\n                        <tbody>\r\n                            ");
            EndContext();
            BeginContext(1484, 30, false);
            // Inserted unencoded, so the menu HTML must already be valid table rows. It must also
            // contain checkbox inputs whose value is the upper-case menu id, which is what the
            // startup script matches against.
            Write(Html.Raw(ViewData["menuhtml"]));

#line default
#line hidden
            EndContext();
            BeginContext(1514, 300, true);
            WriteLiteral("\r\n                        </tbody>\r\n                    </table>\r\n                </div>\r\n            </td>\r\n            <td></td>\r\n            <td style=\"width:48%; vertical-align:top; padding-top:5px;\">\r\n                <div style=\"width:82%; margin:40px auto 0  auto; height:auto;\" id=\"sortdiv\">\r\n");
            EndContext();
                     // ViewData["shortcuts"] must hold a List<UserShortcut>. If the entry is
                     // missing, the cast yields null and the foreach throws. An empty list renders
                     // an empty sortdiv.
                     foreach (LorbeRia.Model.UserShortcut s in (List<LorbeRia.Model.UserShortcut>)ViewData["shortcuts"])
                    {
                        // Each shortcut costs one separate menu lookup by its MenuId.
                        LorbeRia.Model.Menu m =
                            new LorbeRia.Business.Menu().Get(s.MenuId);
                        // Shortcuts whose menu no longer resolves are skipped, so they produce no
                        // sortable item and are absent from a later sort post.
                        if (m != null)
                        {

#line default
#line hidden
            BeginContext(2175, 93, true);
            WriteLiteral("                        <ul class=\"sortul\">\r\n                            <input type=\"hidden\"");
            EndContext();
            // Each item carries the shortcut's own Id (not the menu id) in an input named "sort".
            // The serialized form therefore lists these ids in the current DOM order after
            // dragging.
            BeginWriteAttribute("value", " value=\"", 2268, "\"", 2288, 1);
            WriteAttributeValue("", 2276, s.Id, 2276, 12, false);
            EndWriteAttribute();
            BeginContext(2289, 45, true);
            WriteLiteral(" name=\"sort\" />\r\n                            ");
            EndContext();
            BeginContext(2335, 15, false);
                                          // Written through Write, so the menu title is
                                          // HTML-encoded, unlike the raw ViewData values elsewhere
                                          // on the page.
                                          Write(m.Title);

#line default
#line hidden
            EndContext();
            BeginContext(2350, 33, true);
            WriteLiteral("\r\n                        </ul>\r\n");
            EndContext();
                        }
                    }

#line default
#line hidden
            BeginContext(2406, 129, true);
            WriteLiteral("                </div>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var json = ");
            EndContext();
            BeginContext(2536, 34, false);
            // Dropped in unencoded as a script expression. It must be a JSON array of objects with
            // a string MenuId, because the startup loop calls toUpperCase on each one.
            Write(Html.Raw(ViewData["shortcutJson"]));

#line default
#line hidden
            EndContext();
            BeginContext(2570, 769, true);
            // On load the script makes sortdiv draggable and builds the tree. It then removes the
            // last cell of every body row twice, dropping two columns from the injected rows.
            // Finally it checks the boxes whose value equals an upper-cased MenuId. saveSet
            // unbinds the link's click before posting, so a second click does nothing until the
            // success handler reloads the page. If validation fails, the link stays bound.
            WriteLiteral(";\r\n    $(function () {\r\n        new RoadUI.DragSort($(\"#sortdiv\"));\r\n        new RoadUI.TreeTable().init({ id: \"treeTable1\" });\r\n        $(\"#treeTable1 tbody tr\").each(function () {\r\n            $(\"td:last\", $(this)).remove();\r\n            $(\"td:last\", $(this)).remove();\r\n        });\r\n        for (var i = 0; i < json.length; i++) {\r\n            $(\"input[value='\" + json[i].MenuId.toUpperCase() + \"']\").prop(\"checked\", true);\r\n        }\r\n    });\r\n\r\n    function appboxclick(box) {\r\n        return;\r\n    }\r\n    function saveSet(a) {\r\n        var f = document.forms[0];\r\n        if (new RoadUI.Validate().validateForm(f)) {\r\n            var o = RoadUI.Core.serializeForm($(f));\r\n            $(a).unbind(\"click\");\r\n            $.ajax({\r\n                url: \"SaveShortcut");
            EndContext();
            BeginContext(3341, 33, false);
            // The query string is escaped for use inside a JavaScript string literal and appended
            // directly after "SaveShortcut". It therefore has to start with its own "?" when
            // present.
            Write(Html.Raw(JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(ViewData["queryString"]) ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(3375, 615, true);
            WriteLiteral("\", data: o, type: \"post\", success: function (text) {\r\n                    if (RoadUI.Core.checkLogin(text, false)) {\r\n                        alert(text);\r\n                        window.location = window.location;\r\n                    }\r\n                    //$(but).prop(\"disabled\", false);\r\n                }\r\n            });\r\n        }\r\n    }\r\n    function saveSort(a) {\r\n        var f = document.forms[0];\r\n        if (new RoadUI.Validate().validateForm(f)) {\r\n            var o = RoadUI.Core.serializeForm($(f));\r\n            $(a).unbind(\"click\");\r\n            $.ajax({\r\n                url: \"SaveShortcutSort");
            EndContext();
            BeginContext(3992, 33, false);
            // Same escaping as the save-settings URL, appended here to "SaveShortcutSort".
            Write(Html.Raw(JavaScriptEncoder.Default.Encode(global::System.Convert.ToString(ViewData["queryString"]) ?? string.Empty)));

#line default
#line hidden
            EndContext();
            BeginContext(4026, 359, true);
            // The sort post sends the whole form, both the checkbox values and the ordered "sort"
            // ids, and reloads on success just like saveSet.
            WriteLiteral("\", data: o, type: \"post\", success: function (text) {\r\n                    if (RoadUI.Core.checkLogin(text, false)) {\r\n                        alert(text);\r\n                        window.location = window.location;\r\n                    }\r\n                    //$(but).prop(\"disabled\", false);\r\n                }\r\n            });\r\n        }\r\n    }\r\n</script>\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        /// <summary>
        /// Set by the framework before rendering. Of these, only Html is used by this page, for the
        /// anti-forgery token and the raw inserts.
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
