/*
 * Renders the edit form for one database connection record, then posts it back by AJAX.
 * ExecuteAsync writes everything in document order: it writes literal HTML and the model's values
 * between those literals, so moving any write moves that markup. The form has these fields: hidden
 * Id and Sort, a required name, a connection-type select, the connection string and a note. The
 * select's options come ready-made from ViewData["connTypeOptions"], and the save URL suffix comes
 * from ViewData["queryString"], so the action must set both. The embedded script validates and
 * serializes the form, posts it to SaveEdit, then reloads the opener window and closes this
 * dialog.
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
#line 1 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"

#line default
#line hidden
#line 2 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
using System.Data.Common;

#line default
#line hidden
#line 3 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"

#line default
#line hidden
#line 4 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
using LorbeRia.Business;

#line default
#line hidden
#line 5 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
using LorbeRia.Model;

#line default
#line hidden
#line 6 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
using LorbeRia.Mvc;

#line default
#line hidden
#line 7 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
using LorbeRia.Utility;

#line default
#line hidden
#line 8 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
using Newtonsoft.Json;

#line default
#line hidden
#line 9 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
using Newtonsoft.Json.Linq;

#line default
#line hidden
#line 10 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
using System.Data.SqlClient;

#line default
#line hidden
#line 11 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
using System.Data.OleDb;

#line default
#line hidden
#line 12 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"

#line default
#line hidden
#line 13 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"

#line default
#line hidden
#line 14 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"

#line default
#line hidden
#line 15 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
using Microsoft.Extensions.Localization;

#line default
#line hidden
#line 16 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
using LorbeRia.Platform;

#line default
#line hidden
#line 17 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
using LorbeRia.Data;

#line default
#line hidden
#line 18 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"

#line default
#line hidden
    using Microsoft.AspNetCore.Mvc.Razor;
    /// <summary>
    /// Binds this class to its Razor source path together with the SHA1 checksum of that source.
    /// </summary>
    [global::Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"095c5ff397a7323128c3a00e3b0de1ac906b93a3", @"/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml")]
    public class Areas_LorbeRiaCore_Views_DbConnection_Edit : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.DbConnection>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Awaits nothing, which is why warning 1998 is turned off around it. The model is a
        /// LorbeRia.Model.DbConnection and supplies every field value below.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // The literal stops inside the hidden Id input tag, so the value attribute written
            // next lands inside that tag.
            WriteLiteral("<form method=\"post\">\r\n    <br />\r\n    <table cellpadding=\"0\" cellspacing=\"1\" border=\"0\" width=\"99%\" class=\"formtable\">\r\n        <tr>\r\n            <th style=\"width: 100px;\">连接名称：</th>\r\n            <td>\r\n                <input type=\"hidden\" name=\"Id\"");
            // The arguments are the attribute name, prefix and suffix with their source offsets,
            // and a value-part count of 1. With a single part, a null or false value makes Razor
            // leave out the whole attribute.
            BeginWriteAttribute("value", " value=\"", 284, "\"", 301, 1);
#line 7 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
// The false flag marks the value as non-literal, so Model.Id is HTML-encoded into the attribute.
WriteAttributeValue("", 292, Model.Id, 292, 9, false);

#line default
#line hidden
            // Writes the closing quote only if the attribute was started, i.e. the value was not
            // dropped.
            EndWriteAttribute();
            WriteLiteral(" />\r\n                <input type=\"hidden\" name=\"Sort\"");
            BeginWriteAttribute("value", " value=\"", 355, "\"", 374, 1);
#line 8 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
// Sort has no visible input; sending it back as a hidden field keeps the record's position when it
// is saved.
WriteAttributeValue("", 363, Model.Sort, 363, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n                <input type=\"text\" name=\"Name\" id=\"Name\" class=\"mytext\"");
            BeginWriteAttribute("value", " value=\"", 451, "\"", 470, 1);
#line 9 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
// The Name text box carries validate="empty", which the client validator reads as "required".
WriteAttributeValue("", 459, Model.Name, 459, 11, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" validate=\"empty\" style=\"width: 75%\" />\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th>连接类型：</th>\r\n            <td>\r\n                <select id=\"connType\" class=\"myselect\" name=\"connType\" validate=\"empty\">\r\n                    <option");
            // A value-part count of 0 writes an empty value="". The blank first option therefore
            // posts an empty connType, which fails the select's validate="empty" check.
            BeginWriteAttribute("value", " value=\"", 723, "\"", 731, 0);
            EndWriteAttribute();
            WriteLiteral("></option>\r\n                    ");
#line 15 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
               // Html.Raw inserts the string unencoded, so ViewData["connTypeOptions"] must
               // already be <option> markup. No code on this page marks the current type as
               // selected; any selection must come in that markup.
               Write(Html.Raw(ViewData["connTypeOptions"]));

#line default
#line hidden
            WriteLiteral("\r\n                </select>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th>连接字符串：</th>\r\n            <td>\r\n                <textarea class=\"mytext\" name=\"ConnString\" cols=\"1\" rows=\"1\" validate=\"empty\" style=\"width: 75%; height: 100px;\">");
#line 21 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
                                                                                                                                 // Write HTML-encodes the connection string, so
                                                                                                                                 // characters like < or & show as text inside the
                                                                                                                                 // textarea.
                                                                                                                                 Write(Model.ConnString);

#line default
#line hidden
            WriteLiteral("</textarea>\r\n            </td>\r\n        </tr>\r\n        <tr>\r\n            <th>备注：</th>\r\n            <td>\r\n                <textarea class=\"mytext\" name=\"Note\" cols=\"1\" rows=\"1\" style=\"width: 95%; height: 50px;\">");
#line 26 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
                                                                                                         // The note is optional; unlike the other fields, its
                                                                                                         // textarea has no validate attribute.
                                                                                                         Write(Model.Note);

#line default
#line hidden
            // checkform stops when validation fails. Otherwise it disables the save button until
            // the response arrives, so repeated clicks do not send duplicate posts.
            WriteLiteral("</textarea>\r\n            </td>\r\n        </tr>\r\n    </table>\r\n    <div class=\"buttondiv\">\r\n        <input type=\"button\" value=\"确定保存\" class=\"mybutton\" onclick=\"checkform(this);\" />\r\n        <input type=\"button\" class=\"mybutton\" value=\"取消关闭\" style=\"margin-left: 5px;\" onclick=\"closewin();\" />\r\n    </div>\r\n    <script type=\"text/javascript\">\r\n        var win = new RoadUI.Window();\r\n        $(window).load(function ()\r\n        {\r\n        });\r\n        function closewin() {\r\n            win.close();\r\n            return false;\r\n        }\r\n        function checkform(but) {\r\n            var f = document.forms[0];\r\n            if (new RoadUI.Validate().validateForm(f)) {\r\n                var o = RoadUI.Core.serializeForm($(f));\r\n                $(but).prop(\"disabled\", true);\r\n                $.ajax({\r\n                    url: \"SaveEdit");
#line 50 "/Areas/LorbeRiaCore/Views/DbConnection/Edit.cshtml"
                          // The value is appended straight after "SaveEdit" without encoding, so
                          // it must already be a URL fragment ready to follow the action name.
                          Write(Html.Raw(ViewData["queryString"]));

#line default
#line hidden
            // The reply text is shown only when RoadUI.Core.checkLogin accepts it. The opener is
            // reloaded so its list shows the change, and then the dialog closes. None of this runs
            // unless the request succeeds.
            WriteLiteral("\", data: o, type: \"post\", success: function (text) {\r\n                        if (RoadUI.Core.checkLogin(text, false)) {\r\n                            alert(text);\r\n                        }\r\n                        $(but).prop(\"disabled\", false);\r\n                        win.reloadOpener();\r\n                        win.close();\r\n                    }\r\n                });\r\n            }\r\n        }\r\n    </script>\r\n</form>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled from the service container before ExecuteAsync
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
        /// Html is typed to the page model and is the only injected helper this page calls, for
        /// Html.Raw.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.DbConnection> Html { get; private set; }
    }
}
#pragma warning restore 1591
