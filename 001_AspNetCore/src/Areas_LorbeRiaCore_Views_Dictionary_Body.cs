/*
 * Renders the edit form for one data dictionary entry and the scripts that save, delete, sort,
 * export and import entries. The form has hidden Id, ParentId, Sort, Title_en and Title_zh fields,
 * which are sent back unchanged. The visible fields are Title, Code, Value, Note, Other and the
 * Status radios. ViewData["id"] picks the button set: a non-empty id gives add-child, delete, sort
 * and export (import too when ViewData["isRoot"] is "1"), and an empty id gives a back button.
 * After saving or deleting, the script asks parent.frames[0] to reload the node in
 * ViewData["refreshId"], then navigates back to Body. ViewData keys id, isRoot, refreshId, query
 * and query1 must be set.
 */
#pragma warning disable 1591

namespace AspNetCore
{
    #line hidden
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using global::System.Threading.Tasks;
    using global::Microsoft.AspNetCore.Mvc;
    using global::Microsoft.AspNetCore.Mvc.Rendering;
    using global::Microsoft.AspNetCore.Mvc.ViewFeatures;
#line 1 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
using LorbeRia.Mvc;

#line default
#line hidden
    using Microsoft.AspNetCore.Mvc.Razor;
    /// <summary>
    /// Binds this class to the Body.cshtml source path together with its SHA1 checksum.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"e8441b0a4709986d6b1826a01d4f2ddc70d16aa0", @"/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml")]
    public class Areas_LorbeRiaCore_Views_Dictionary_Body : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.Dictionary>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Awaits nothing; it writes markup in source order, and two C# branches choose which
        /// buttons are emitted.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The literal stops inside the hidden Id tag so that the value attribute is placed in
            // it.
            WriteLiteral("<form method=\"post\">\r\n    <br />\r\n    <input type=\"hidden\" name=\"Id\"");
            BeginWriteAttribute("value", " value=\"", 102, "\"", 119, 1);
#line 3 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
// Model.Id is HTML-encoded because the non-literal flag is false.
WriteAttributeValue("", 110, Model.Id, 110, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"ParentId\"");
            BeginWriteAttribute("value", " value=\"", 165, "\"", 188, 1);
#line 4 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
// ParentId has no visible input; posting it back keeps the entry under the same parent.
WriteAttributeValue("", 173, Model.ParentId, 173, 15, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"Sort\"");
            BeginWriteAttribute("value", " value=\"", 230, "\"", 249, 1);
#line 5 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
// Sort round-trips so that saving does not change the entry's order.
WriteAttributeValue("", 238, Model.Sort, 238, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n    <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"95%\" class=\"formtable\">\r\n        <tr>\r\n            <th style=\"width:80px;\">标题：</th>\r\n            <td><input type=\"text\" id=\"Title\" name=\"Title\" class=\"mytext\"");
            BeginWriteAttribute("value", " value=\"", 474, "\"", 494, 1);
#line 8 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
// Title is required (validate="empty") and the browser limits it to 100 characters.
WriteAttributeValue("", 482, Model.Title, 482, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" validate=\"empty\" maxlength=\"100\" style=\"width:70%\" />\r\n                <input type=\"hidden\" name=\"Title_en\"");
            BeginWriteAttribute("value", " value=\"", 603, "\"", 626, 1);
#line 9 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
// Title_en has no visible input, so whatever value the model holds is posted back as it is.
WriteAttributeValue("", 611, Model.Title_en, 611, 15, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n                <input type=\"hidden\" name=\"Title_zh\"");
            BeginWriteAttribute("value", " value=\"", 684, "\"", 707, 1);
#line 10 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
// Title_zh round-trips the same way as Title_en.
WriteAttributeValue("", 692, Model.Title_zh, 692, 15, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width:80px;\">唯一代码：</th>\r\n            <td><input type=\"text\" id=\"Code\" name=\"Code\" class=\"mytext\"");
            BeginWriteAttribute("value", " value=\"", 880, "\"", 899, 1);
#line 14 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
// Code is written into the value attribute HTML-encoded.
WriteAttributeValue("", 888, Model.Code, 888, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            // "canempty,ajax" lets Code be left blank. A non-empty code is checked by a request to
            // the validate_url written next.
            WriteLiteral(" validate=\"canempty,ajax\"");
            // This attribute has two value parts, a literal and the model Id. For an Id of abc the
            // result is validate_url="CheckCode?id=abc".
            BeginWriteAttribute("validate_url", " validate_url=\"", 925, "\"", 962, 2);
            WriteAttributeValue("", 940, "CheckCode?id=", 940, 13, true);
#line 14 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
WriteAttributeValue("", 953, Model.Id, 953, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" maxlength=\"100\" style=\"width:70%\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width:80px;\">值：</th>\r\n            <td><input type=\"text\" id=\"Value\" name=\"Value\" class=\"mytext\"");
            BeginWriteAttribute("value", " value=\"", 1154, "\"", 1174, 1);
#line 17 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
// Value is optional and limited to 100 characters.
WriteAttributeValue("", 1162, Model.Value, 1162, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" maxlength=\"100\" style=\"width:70%\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width:80px;\">备注：</th>\r\n            <td><textarea id=\"Note\" name=\"Note\" class=\"mytext\" style=\"width:90%; height:80px;\">");
#line 21 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
                                                // Inside the textarea, Write HTML-encodes the note,
                                                // so markup in it is shown as text.
                                                Write(Model.Note);

#line default
#line hidden
            WriteLiteral("</textarea></td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width:80px;\">其它：</th>\r\n            <td><textarea id=\"Other\" name=\"Other\" class=\"mytext\" style=\"width:90%; height:80px;\">");
#line 25 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
                                                 // Other is encoded the same way as Note.
                                                 Write(Model.Other);

#line default
#line hidden
            WriteLiteral("</textarea></td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width:80px;\">状态：</th>\r\n            <td>\r\n                <input type=\"radio\" validate=\"radio\" ");
#line 29 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
                                                 // Only a Status of exactly 0 or 1 checks a radio.
                                                 // Any other value leaves both unchecked, and
                                                 // validate="radio" then makes the user pick one
                                                 // before saving.
                                                 Write(Model.Status == 0 ? "checked='checked'" : "");

#line default
#line hidden
            WriteLiteral(" value=\"0\" name=\"Status\" id=\"Status_0\"/><label for=\"Status_0\">正常</label>\r\n                <input type=\"radio\" validate=\"radio\" ");
#line 30 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
                                                 // Status 1 checks the second radio. The two radios
                                                 // share the name Status, so only one value is
                                                 // posted.
                                                 Write(Model.Status == 1 ? "checked='checked'" : "");

#line default
#line hidden
            // The save button always appears; the buttons after it depend on ViewData["id"].
            WriteLiteral(" value=\"1\" name=\"Status\" id=\"Status_1\"/><label for=\"Status_1\">作废</label>\r\n                <span class=\"validate\"></span>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <div class=\"buttondiv\">\r\n        <input type=\"button\" class=\"mybutton\" value=\"&nbsp;保&nbsp;&nbsp;存&nbsp;\" onclick=\"save(this);\" />\r\n");
#line 35 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
         // ToString() needs ViewData["id"] to be set. An empty string means there is no saved
         // entry, and the else branch is taken.
         if (ViewData["id"].ToString().Length > 0)
        {

#line default
#line hidden
            WriteLiteral("            <input type=\"button\" class=\"mybutton\" value=\"添加子项\" id=\"addbut\"");
            // Five parts make up the onclick. For id abc and query x=1 it becomes
            // window.location='Body?parentid=abc&x=1';, which opens an empty form for a child
            // entry.
            BeginWriteAttribute("onclick", " onclick=\"", 2450, "\"", 2527, 5);
            WriteAttributeValue("", 2460, "window.location='Body?parentid=", 2460, 31, true);
#line 36 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
// Not a literal, so the id is HTML-encoded inside the attribute.
WriteAttributeValue("", 2491, ViewData["id"], 2491, 15, false);

#line default
#line hidden
            WriteAttributeValue("", 2506, "&", 2506, 1, true);
#line 36 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
// Unlike the script uses, this query goes through attribute encoding, so an & in it becomes &amp;.
// The browser decodes that back when it reads the attribute.
WriteAttributeValue("", 2507, ViewData["query"], 2507, 18, false);

#line default
#line hidden
            WriteAttributeValue("", 2525, "';", 2525, 2, true);
            EndWriteAttribute();
            // Delete, sort and export are offered only for an existing entry.
            WriteLiteral(" />\r\n            <input type=\"button\" class=\"mybutton\" value=\"&nbsp;删&nbsp;&nbsp;除&nbsp;\" id=\"delbut\" onclick=\"del(this);\" />\r\n            <input type=\"button\" class=\"mybutton\" value=\"&nbsp;排&nbsp;&nbsp;序&nbsp;\" id=\"sortbut\" onclick=\"sort1();\" />\r\n            <input type=\"button\" class=\"mybutton\" value=\"&nbsp;导&nbsp;&nbsp;出&nbsp;\" id=\"exportbut\" onclick=\"exportDict();\" />\r\n");
#line 39 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
             // Compares the string form of ViewData["isRoot"] with "1". Any other value, such as
             // "0" or "true", hides the import button.
             if ("1".Equals(ViewData["isRoot"].ToString()))
            {

#line default
#line hidden
            // Import opens the dialog defined in importDict.
            WriteLiteral("                <input type=\"button\" class=\"mybutton\" value=\"&nbsp;导&nbsp;&nbsp;入&nbsp;\" id=\"importbut\" onclick=\"importDict();\" />\r\n");
#line 41 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
            }
        }
        else
        {

#line default
#line hidden
            // This back button reuses id="sortbut". The sort button is in the other branch, so
            // only one element with that id is ever written.
            WriteLiteral("            <input type=\"button\" class=\"mybutton\" value=\"&nbsp;返&nbsp;&nbsp;回&nbsp;\" id=\"sortbut\"");
            // The parts with a " " prefix put spaces into "window.location = 'Body?id=". The
            // result navigates to the node in refreshId, followed by query1.
            BeginWriteAttribute("onclick", " onclick=\"", 3268, "\"", 3359, 7);
            WriteAttributeValue("", 3278, "window.location", 3278, 15, true);
            WriteAttributeValue(" ", 3293, "=", 3294, 2, true);
            WriteAttributeValue(" ", 3295, "'Body?id=", 3296, 10, true);
#line 47 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
WriteAttributeValue("", 3305, ViewData["refreshId"], 3305, 22, false);

#line default
#line hidden
            WriteAttributeValue("", 3327, "&", 3327, 1, true);
#line 47 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
// Html.Raw passes query1 as HTML content, so it is written without encoding, unlike the query in
// the add-child button.
WriteAttributeValue("", 3328, Html.Raw(ViewData["query1"]), 3328, 29, false);

#line default
#line hidden
            WriteAttributeValue("", 3357, "';", 3357, 2, true);
            EndWriteAttribute();
            WriteLiteral(" />\r\n");
#line 48 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
        }

#line default
#line hidden
            // sort1 navigates to the Sort page, with the query appended directly after the action
            // name.
            WriteLiteral(@"    </div>
</form>
<script type=""text/javascript"">
    $(function () {

    });
    function sort1() {
        window.location = ""Sort");
#line 55 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
                   Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            // save stops when validation fails. Otherwise it serializes the form and disables the
            // button; the page then navigates away, so the button is never re-enabled.
            WriteLiteral(@""";
    }
    function save(but) {
        var f = document.forms[0];
        if (new RoadUI.Validate().validateForm(f)) {
            var o = RoadUI.Core.serializeForm($(f));
            $(but).prop(""disabled"", true);
            $.ajax({
                url: ""SaveBody");
#line 61 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
                              Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            // The reply is shown only when checkLogin accepts it. refreshId is taken from the
            // server-rendered string written next.
            WriteLiteral(@""", data: o, type: ""post"", success: function (text) {
                    if (RoadUI.Core.checkLogin(text, false)) {
                        alert(text);
                    }
                    var refreshId = """);
#line 65 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
                                 Write(ViewData["refreshId"]);

#line default
#line hidden
            // When refreshId is non-empty, the first frame of the parent must define reLoad; the
            // page then reloads the Body form with the same query.
            WriteLiteral(@""";
                    if (refreshId.length > 0) {
                        parent.frames[0].reLoad(refreshId);
                    }
                    window.location = ""Body");
#line 68 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
                                    Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            // del asks for confirmation, because the entry and all its children are removed, then
            // disables the button and posts an empty body.
            WriteLiteral(@""";

                }
            });
        }
    }
    function del(but) {
        if (!confirm(""您真的要删除该字典及其所有下级吗?"")) {
            return;
        }
        $(but).prop(""disabled"", true);
        var o = {};
        $.ajax({
            url: ""DeleteBody");
#line 80 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
                                Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            // The delete reply is handled the same way as the save reply: shown only when
            // checkLogin accepts it.
            WriteLiteral(@""", data: o, type: ""post"", success: function (text) {
                if (RoadUI.Core.checkLogin(text, false)) {
                    alert(text);
                }
                var refreshId = """);
#line 83 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
                             Write(ViewData["refreshId"]);

#line default
#line hidden
            // After a delete, the page goes to the node in refreshId instead of reloading itself,
            // because the entry it showed is gone.
            WriteLiteral(@""";
                if (refreshId.length > 0) {
                    parent.frames[0].reLoad(refreshId);
                }
                window.location = ""Body?id=");
#line 86 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
                                   Write(ViewData["refreshId"]);

#line default
#line hidden
            // query1 follows this '&'. It is written raw, as it is in the back button.
            WriteLiteral("&");
#line 86 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
                                                     Write(Html.Raw(ViewData["query1"]));

#line default
#line hidden
            // exportDict navigates the whole window to the Export action for the current query.
            WriteLiteral(@""";
            }
        });
    }
    function exportDict() {
        var url = ""Export");
#line 90 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
                       Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            // importDict opens a 400 by 200 window that cannot be resized, loads the Import page
            // in it, and passes this window as its opener.
            WriteLiteral("\";\r\n        window.location = url;\r\n    }\r\n    function importDict() {\r\n        var url = \"Import");
#line 93 "/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml"
                       Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            WriteLiteral("\";\r\n        new RoadUI.Window().open({ title: \"导入数据字典\", width: 400, height: 200, url: url, opener: window, resize: false });\r\n    }\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These RazorInject properties are set from the service container before ExecuteAsync
        /// runs.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        /// <summary>
        /// The Html helper is typed to LorbeRia.Model.Dictionary. It is used here for Html.Raw.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.Dictionary> Html { get; private set; }
    }
}
#pragma warning restore 1591
