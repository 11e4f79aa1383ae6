/*
 * Renders the edit form for one dictionary entry, along with the inline script that drives it.
 * ExecuteAsync writes its output strictly in document order: the anti-forgery token, hidden Id,
 * ParentId and Sort fields, the visible fields bound from Model, a button row chosen by ViewData,
 * and then the script. Each script function builds its URL by appending a ViewData value passed
 * through Js, and then posts to SaveBody or DeleteBody, navigates to Sort, Export or Body, or
 * opens Import in a dialog. ViewData["id"] must always be present, and ViewData["isRoot"] must be
 * present when id is non-empty. Missing query, query1 or refreshId keys become empty strings
 * through Js.
 */
namespace AspNetCore
{
    #line hidden
    using System;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using System.Text.Encodings.Web;
    using Microsoft.AspNetCore.Html;
    using Microsoft.AspNetCore.Http;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.AspNetCore.Mvc.Razor;
using LorbeRia.Model;
    /// <summary>
    /// Records a SHA1 checksum of the view source at the given path, which the Razor hosting layer
    /// uses to pair this class with that source.
    /// </summary>
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"eaf5a9404b5765cd38ceba756d8517c1b2783921", @"/Areas/LorbeRiaCore/Views/Dictionary/Body.cshtml")]
    public class Areas_LorbeRiaCore_Views_Dictionary_Body : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.Dictionary>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Contains no await and runs synchronously, so warning 1998 is switched off around it.
        /// Every call appends to the page output in turn, so moving a call moves its text in the
        /// rendered page.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // Each BeginContext/EndContext pair brackets one output chunk with its position and
            // length in the view source. A true flag marks literal markup, and a false flag marks
            // an expression whose output is HTML-encoded.
            BeginContext(34, 26, true);
            WriteLiteral("<form method=\"post\">\r\n    ");
            EndContext();
            BeginContext(61, 23, false);
#line 2 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
// Emits a hidden __RequestVerificationToken input. save() sends it through form serialization, and
// del() reads it by name.
Write(Html.AntiForgeryToken());

#line default
#line hidden
            EndContext();
            BeginContext(84, 48, true);
            WriteLiteral("\r\n    <br />\r\n    <input type=\"hidden\" name=\"Id\"");
            EndContext();
            // Opens a value attribute that has exactly one part. Razor leaves out the whole
            // attribute when that single value is null or false, and HTML-encodes the value
            // otherwise.
            BeginWriteAttribute("value", " value=\"", 132, "\"", 149, 1);
#line 4 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
// The hidden Id travels back with the serialized form, so SaveBody receives the key of the record
// being edited.
WriteAttributeValue("", 140, Model.Id, 140, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(150, 45, true);
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"ParentId\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 195, "\"", 218, 1);
#line 5 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
WriteAttributeValue("", 203, Model.ParentId, 203, 15, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(219, 41, true);
            WriteLiteral(" />\r\n    <input type=\"hidden\" name=\"Sort\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 260, "\"", 279, 1);
#line 6 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
WriteAttributeValue("", 268, Model.Sort, 268, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(280, 224, true);
            // The validate attribute values ("empty", "radio", "canempty,ajax") are read by the
            // client validator that save() invokes, and maxlength caps the text at 100 characters.
            WriteLiteral(@" />
    <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""95%"" class=""formtable"">
        <tr>
            <th style=""width:80px;"">标题：</th>
            <td><input type=""text"" id=""Title"" name=""Title"" class=""mytext""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 504, "\"", 524, 1);
#line 9 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
WriteAttributeValue("", 512, Model.Title, 512, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(525, 209, true);
            WriteLiteral(@" validate=""empty"" maxlength=""100"" style=""width:70%"" /></td>
        </tr>
        <tr>
            <th style=""width:80px;"">唯一代码：</th>
            <td><input type=""text"" id=""Code"" name=""Code"" class=""mytext""");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 734, "\"", 753, 1);
#line 12 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
WriteAttributeValue("", 742, Model.Code, 742, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(754, 25, true);
            WriteLiteral(" validate=\"canempty,ajax\"");
            EndContext();
            // validate_url is built from the literal "CheckCode?id=" followed by the HTML-encoded
            // Model.Id. For example, Id 42 gives validate_url="CheckCode?id=42". This value is not
            // passed through Js.
            BeginWriteAttribute("validate_url", " validate_url=\"", 779, "\"", 816, 2);
            WriteAttributeValue("", 794, "CheckCode?id=", 794, 13, true);
#line 12 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
WriteAttributeValue("", 807, Model.Id, 807, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(817, 191, true);
            WriteLiteral(" maxlength=\"100\" style=\"width:70%\" /></td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width:80px;\">值：</th>\r\n            <td><input type=\"text\" id=\"Value\" name=\"Value\" class=\"mytext\"");
            EndContext();
            BeginWriteAttribute("value", " value=\"", 1008, "\"", 1028, 1);
#line 15 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
WriteAttributeValue("", 1016, Model.Value, 1016, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            BeginContext(1029, 214, true);
            WriteLiteral(@" maxlength=""100"" style=""width:70%"" /></td>
        </tr>
        <tr>
            <th style=""width:80px;"">备注：</th>
            <td><textarea id=""Note"" name=""Note"" class=""mytext"" style=""width:90%; height:80px;"">");
            EndContext();
            BeginContext(1244, 20, false);
#line 18 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
                                                                                                  // Note, and Other below it, are written between
                                                                                                  // textarea tags with HTML encoding, so any markup in
                                                                                                  // the stored text appears as plain text in the box.
                                                                                                  Write(Model.Note);

#line default
#line hidden
            EndContext();
            BeginContext(1264, 190, true);
            WriteLiteral("</textarea></td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width:80px;\">其它：</th>\r\n            <td><textarea id=\"Other\" name=\"Other\" class=\"mytext\" style=\"width:90%; height:80px;\">");
            EndContext();
            BeginContext(1455, 21, false);
#line 21 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
                                                                                                    Write(Model.Other);

#line default
#line hidden
            EndContext();
            BeginContext(1476, 164, true);
            WriteLiteral("</textarea></td>\r\n        </tr>\r\n        <tr>\r\n            <th style=\"width:80px;\">状态：</th>\r\n            <td>\r\n                <input type=\"radio\" validate=\"radio\" ");
            EndContext();
            BeginContext(1642, 44, false);
#line 25 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
// A Status of 0 marks the first radio (正常) and a Status of 1 marks the second (作废). Any other
// value leaves both unchecked, so the client validator's "radio" rule has nothing preselected.
Write(Model.Status == 0?"checked='checked'":"");

#line default
#line hidden
            EndContext();
            BeginContext(1687, 190, true);
            WriteLiteral(" value=\"0\" name=\"Status\" id=\"Status_0\" style=\"vertical-align:middle;\" /><label for=\"Status_0\" style=\"vertical-align:middle;\">正常</label>\r\n                <input type=\"radio\" validate=\"radio\" ");
            EndContext();
            BeginContext(1879, 44, false);
#line 26 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
Write(Model.Status == 1?"checked='checked'":"");

#line default
#line hidden
            EndContext();
            BeginContext(1924, 369, true);
            WriteLiteral(@" value=""1"" name=""Status"" id=""Status_1"" style=""vertical-align:middle;"" /><label for=""Status_1"" style=""vertical-align:middle;"">作废</label>
                <span class=""validate""></span>
            </td>
        </tr>
    </table>
    <div class=""buttondiv"">
        <input type=""button"" class=""mybutton"" value=""&nbsp;保&nbsp;&nbsp;存&nbsp;"" onclick=""save(this);"" />
");
            EndContext();
#line 32 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
         // ViewData["id"] must exist, because calling ToString on a missing key throws. A
         // non-empty id shows the add-child, delete, sort and export buttons. An empty id shows
         // only the return button in the else branch.
         if (ViewData["id"].ToString().Length > 0)
        {

#line default
#line hidden
            BeginContext(2356, 74, true);
            WriteLiteral("            <input type=\"button\" class=\"mybutton\" value=\"添加子项\" id=\"addbut\"");
            EndContext();
            BeginWriteAttribute("onclick", " onclick=\"", 2430, "\"", 2507, 5);
            WriteAttributeValue("", 2440, "window.location=\'Body?parentid=", 2440, 31, true);
#line 34 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
WriteAttributeValue("", 2471, Js(ViewData["id"]), 2471, 15, false);

#line default
#line hidden
            WriteAttributeValue("", 2486, "&", 2486, 1, true);
#line 34 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
WriteAttributeValue("", 2487, Js(ViewData["query"]), 2487, 18, false);

#line default
#line hidden
            WriteAttributeValue("", 2505, "\';", 2505, 2, true);
            EndWriteAttribute();
            BeginContext(2508, 376, true);
            WriteLiteral(@" />
            <input type=""button"" class=""mybutton"" value=""&nbsp;删&nbsp;&nbsp;除&nbsp;"" id=""delbut"" onclick=""del(this);"" />
            <input type=""button"" class=""mybutton"" value=""&nbsp;排&nbsp;&nbsp;序&nbsp;"" id=""sortbut"" onclick=""sort1();"" />
            <input type=""button"" class=""mybutton"" value=""&nbsp;导&nbsp;&nbsp;出&nbsp;"" id=""exportbut"" onclick=""exportDict();"" />
");
            EndContext();
#line 36 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
            // isRoot is compared with "1" as text. Only in that case is the import button added,
            // and the key must exist whenever this branch runs.
            if ("1".Equals(ViewData["isRoot"].ToString()))
            {

#line default
#line hidden
            BeginContext(2968, 132, true);
            WriteLiteral("                <input type=\"button\" class=\"mybutton\" value=\"&nbsp;导&nbsp;&nbsp;入&nbsp;\" id=\"importbut\" onclick=\"importDict();\" />\r\n");
            EndContext();
#line 38 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
            }

#line default
#line hidden
#line 39 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
        }
        else
        {

#line default
#line hidden
            BeginContext(3151, 97, true);
            WriteLiteral("            <input type=\"button\" class=\"mybutton\" value=\"&nbsp;返&nbsp;&nbsp;回&nbsp;\" id=\"sortbut\"");
            EndContext();
            // The return button reuses the id "sortbut", but it is rendered only when the sort
            // button is not. It navigates to 'Body?id=' + refreshId + '&' + query1.
            BeginWriteAttribute("onclick", " onclick=\"", 3248, "\"", 3339, 7);
            WriteAttributeValue("", 3258, "window.location", 3258, 15, true);
            WriteAttributeValue(" ", 3273, "=", 3274, 2, true);
            WriteAttributeValue(" ", 3275, "\'Body?id=", 3276, 10, true);
#line 41 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
WriteAttributeValue("", 3285, Js(ViewData["refreshId"]), 3285, 22, false);

#line default
#line hidden
            WriteAttributeValue("", 3307, "&", 3307, 1, true);
#line 41 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
WriteAttributeValue("", 3308, Js(ViewData["query1"]), 3308, 29, false);

#line default
#line hidden
            WriteAttributeValue("", 3337, "\';", 3337, 2, true);
            EndWriteAttribute();
            BeginContext(3340, 5, true);
            WriteLiteral(" />\r\n");
            EndContext();
#line 42 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
        }

#line default
#line hidden
            BeginContext(3356, 159, true);
            WriteLiteral(@"    </div>
</form>
<script type=""text/javascript"">
    $(function ()
    {
        
    });
    function sort1()
    {
        window.location = ""Sort");
            EndContext();
            BeginContext(3517, 27, false);
#line 50 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
             Write(Html.Raw(Js(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(3545, 282, true);
            // save() validates first, then serializes the whole form and disables the button
            // before posting, so a second click cannot resend while the request is pending. On
            // success it shows the server text when checkLogin(text, false) returns true, and then
            // navigates away.
            WriteLiteral(@""";
    }
    function save(but)
    {
        var f = document.forms[0];
        if (new RoadUI.Validate().validateForm(f)) {
            var o = RoadUI.Core.serializeForm($(f));
            $(but).prop(""disabled"", true);
            $.ajax({
                url: ""SaveBody");
            EndContext();
            BeginContext(3829, 27, false);
#line 56 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
                      Write(Html.Raw(Js(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(3857, 216, true);
            WriteLiteral("\", data: o, type: \"post\", success: function (text) {\r\n                    if (RoadUI.Core.checkLogin(text, false)) {\r\n                        alert(text);\r\n                    }\r\n                    var refreshId = \"");
            EndContext();
            BeginContext(4074, 21, false);
#line 59 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
                                // refreshId is fixed when the page renders, not taken from the
                                // response. When it is non-empty, the page expects its parent's
                                // first frame to define reLoad, and calls reLoad before
                                // navigating.
                                Write(Html.Raw(Js(ViewData["refreshId"])));

#line default
#line hidden
            EndContext();
            BeginContext(4095, 201, true);
            WriteLiteral("\";\r\n                    if (refreshId.length > 0)\r\n                    {\r\n                        parent.frames[0].reLoad(refreshId);\r\n                    }\r\n                    window.location = \"Body");
            EndContext();
            BeginContext(4298, 27, false);
#line 63 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
                               Write(Html.Raw(Js(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(4326, 387, true);
            // del() asks for confirmation that the dictionary and all of its children should be
            // deleted, then posts only the anti-forgery token to DeleteBody plus the query.
            WriteLiteral(@""";
                    
                }
            });
        }
    }
    function del(but)
    {
        if (!confirm(""您真的要删除该字典及其所有下级吗?""))
        {
            return;
        }
        $(but).prop(""disabled"", true);
        var o = { ""__RequestVerificationToken"": $(""input[name='__RequestVerificationToken']"").val() };
        $.ajax({
            url: ""DeleteBody");
            EndContext();
            BeginContext(4715, 27, false);
#line 76 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
                      Write(Html.Raw(Js(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(4743, 200, true);
            WriteLiteral("\", data: o, type: \"post\", success: function (text) {\r\n                if (RoadUI.Core.checkLogin(text, false)) {\r\n                    alert(text);\r\n                }\r\n                var refreshId = \"");
            EndContext();
            BeginContext(4944, 21, false);
#line 79 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
                                Write(Html.Raw(Js(ViewData["refreshId"])));

#line default
#line hidden
            EndContext();
            BeginContext(4965, 185, true);
            // After a delete, the page shows the refreshId entry through query1 rather than
            // reloading Body with the query of the removed entry.
            WriteLiteral("\";\r\n                if (refreshId.length > 0)\r\n                {\r\n                    parent.frames[0].reLoad(refreshId);\r\n                }\r\n                window.location = \"Body?id=");
            EndContext();
            BeginContext(5151, 21, false);
#line 83 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
                                       Write(Html.Raw(Js(ViewData["refreshId"])));

#line default
#line hidden
            EndContext();
            BeginContext(5172, 1, true);
            WriteLiteral("&");
            EndContext();
            BeginContext(5174, 28, false);
#line 83 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
                                                             Write(Html.Raw(Js(ViewData["query1"])));

#line default
#line hidden
            EndContext();
            BeginContext(5202, 98, true);
            WriteLiteral("\";\r\n            }\r\n        });\r\n    }\r\n    function exportDict()\r\n    {\r\n        var url = \"Export");
            EndContext();
            BeginContext(5302, 27, false);
#line 89 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
                  Write(Html.Raw(Js(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(5330, 97, true);
            // importDict opens Import plus the query in a non-resizable 400×200 window, with this
            // window as its opener. ImportSave closes that window after a successful import.
            WriteLiteral("\";\r\n        window.location = url;\r\n    }\r\n    function importDict() {\r\n        var url = \"Import");
            EndContext();
            BeginContext(5429, 27, false);
#line 92 "D:\LorbeRia.Mvc\Areas\LorbeRiaCore\Views\Dictionary\Body.cshtml"
                        Write(Html.Raw(Js(ViewData["query"])));

#line default
#line hidden
            EndContext();
            BeginContext(5457, 144, true);
            WriteLiteral("\";\r\n        new RoadUI.Window().open({ title: \"导入数据字典\", width: 400, height: 200, url: url, opener: window, resize: false });\r\n    }\r\n</script>\r\n");
            EndContext();
        }
        #pragma warning restore 1998
        private static string Js(object value)
        {
            return JavaScriptEncoder.Default.Encode(value?.ToString() ?? string.Empty);
        }
        /// <summary>
        /// Razor's page activator fills these injected helpers before ExecuteAsync runs. Html is
        /// the only one this page uses.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.ViewFeatures.IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.Dictionary> Html { get; private set; }
    }
}
#pragma warning restore 1591
