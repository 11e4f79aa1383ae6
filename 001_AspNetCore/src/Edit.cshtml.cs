/*
 * Renders the edit form for one survey and the script that saves it. Hidden inputs carry the
 * record's Id, creator, creation time and status, and visible inputs hold the editable fields. On
 * save, the browser script validates the form, serializes it and posts it to Save with the page's
 * query string appended. After the post returns, the script reloads the opening window by calling
 * query() with the page size and page number from ViewData, then closes this window. The save
 * button appears only while Status is 0; in any other status the survey can be viewed but not
 * saved from here.
 */
#pragma warning disable 1591
using System;
using System.Linq.Expressions;
using System.Text.Encodings.Web;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Razor;
using Microsoft.AspNetCore.Mvc.Rendering;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Newtonsoft.Json;
using LorbeRia.Business;
using LorbeRia.Model;
using LorbeRia.Utility;
#line 1 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
using LorbeRia.Model;

#line default
#line hidden
namespace AspNetCore
{
/// <summary>
/// Typed to a single Vote. Every Model read below dereferences it, so the action must pass a
/// non-null Vote or rendering throws NullReferenceException at Model.Id.
/// </summary>
[Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"5d23a757779ecd6771b2c52b1fdab16b74bbe322", @"/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml")]
    public class Areas_LorbeRiaCore_Views_Vote_Edit : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.Vote>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page top to bottom in one pass. Markup chunks and model values are
        /// interleaved in output order, so moving a Write call moves where its value lands in the
        /// HTML.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            WriteLiteral(@"<form id=""form1"" method=""post"">
    <div>
        <div>
            <div style=""height:8px;""></div>
            <input type=""hidden"" name=""Id""");
            // Each BeginWriteAttribute, WriteAttributeValue, EndWriteAttribute group emits one
            // value attribute. The model value is passed as non-literal, so it is HTML-encoded and
            // a quote in the data cannot close the attribute early.
            BeginWriteAttribute("value", " value=\"", 199, "\"", 216, 1);
#line 10 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
WriteAttributeValue("", 207, Model.Id, 207, 9, false);

#line default
#line hidden
            EndWriteAttribute();
            // CreateUserId, CreateTime and Status sit in hidden inputs beside Id, so these stored
            // values travel with the serialized form and come back in the post without the user
            // editing them.
            WriteLiteral(">\r\n            <input type=\"hidden\" name=\"CreateUserId\"");
            BeginWriteAttribute("value", " value=\"", 272, "\"", 299, 1);
#line 11 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
WriteAttributeValue("", 280, Model.CreateUserId, 280, 19, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">\r\n            <input type=\"hidden\" name=\"CreateTime\"");
            BeginWriteAttribute("value", " value=\"", 353, "\"", 402, 1);
#line 12 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
WriteAttributeValue("", 361, Model.CreateTime.ToShortDateTimeString(), 361, 41, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(">\r\n            <input type=\"hidden\" name=\"Status\"");
            BeginWriteAttribute("value", " value=\"", 452, "\"", 473, 1);
#line 13 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
WriteAttributeValue("", 460, Model.Status, 460, 13, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@">
            <table cellpadding=""0"" cellspacing=""1"" border=""0"" width=""99%"" class=""formtable"">
                <tr>
                    <th style=""width: 100px;"">问卷主题：</th>
                    <td><input type=""text"" name=""Topic"" class=""mytext""");
            BeginWriteAttribute("value", " value=\"", 721, "\"", 741, 1);
#line 16 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
WriteAttributeValue("", 729, Model.Topic, 729, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            // validate="empty" marks a field as required for RoadUI.Validate in saveApp. Topic,
            // participants and result viewers carry it, but end time does not, so an empty end
            // time passes validation.
            WriteLiteral(" validate=\"empty\" style=\"width: 82%\" /></td>\r\n                </tr>\r\n                <tr>\r\n                    <th>参与人员：</th>\r\n                    <td><input type=\"text\" class=\"mymember\" style=\"width:75%\" validate=\"empty\" id=\"PartakeUsers\" name=\"PartakeUsers\"");
            BeginWriteAttribute("value", " value=\"", 1001, "\"", 1028, 1);
#line 19 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
WriteAttributeValue("", 1009, Model.PartakeUsers, 1009, 19, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" /></td>\r\n                </tr>\r\n                <tr>\r\n                    <th>结果查询人员：</th>\r\n                    <td><input type=\"text\" class=\"mymember\" style=\"width:75%\" validate=\"empty\" id=\"ResultViewUsers\" name=\"ResultViewUsers\"");
            BeginWriteAttribute("value", " value=\"", 1260, "\"", 1290, 1);
#line 22 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
WriteAttributeValue("", 1268, Model.ResultViewUsers, 1268, 22, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" /></td>\r\n                </tr>\r\n                <tr>\r\n                    <th>结束时间：</th>\r\n                    <td><input type=\"text\" class=\"mycalendar\" istime=\"1\" style=\"width:150px\" id=\"EndTime\" name=\"EndTime\"");
            BeginWriteAttribute("value", " value=\"", 1502, "\"", 1612, 1);
#line 25 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
// An end time whose year equals DateTime.MaxValue's year (9999) counts as no end time and is shown
// as an empty box. Any other end time is formatted with ToShortDateTimeString, the same helper
// used for CreateTime above.
WriteAttributeValue("", 1510, Model.EndTime.Year == DateTime.MaxValue.Year? string.Empty : Model.EndTime.ToShortDateTimeString(), 1510, 102, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(@" /></td>
                </tr>
                <tr>
                    <th>是否匿名：</th>
                    <td>
                        <input type=""radio"" name=""Anonymous"" ");
#line 29 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
                                                     // Anonymous 0 checks the first radio and 1 checks
                                                     // the second. Any other value leaves both unchecked,
                                                     // and no validate attribute forces a choice.
                                                     Write(Model.Anonymous == 0 ? "checked=\"checked\"" : "");

#line default
#line hidden
            WriteLiteral(@" id=""Anonymous_0"" value=""0"" /><label for=""Anonymous_0"">否</label>
                        <input type=""radio"" name=""Anonymous"" ");
#line 30 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
                                                     Write(Model.Anonymous == 1 ? "checked=\"checked\"" : "");

#line default
#line hidden
            WriteLiteral(@" id=""Anonymous_1"" value=""1"" /><label for=""Anonymous_1"">是</label>
                    </td>
                </tr>
                <tr>
                    <th>备注说明：</th>
                    <td><textarea class=""mytextarea"" name=""Note"" id=""Note"" cols=""1"" rows=""1"" style=""width: 95%; height: 50px;"">");
#line 34 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
                                                                                                                                                          // Write HTML-encodes the note, so markup typed into
                                                                                                                                                          // a note shows as text inside the textarea instead
                                                                                                                                                          // of breaking out of it.
                                                                                                                                                          Write(Model.Note);

#line default
#line hidden
            WriteLiteral(@"</textarea></td>
                </tr>
            </table>
            <div class=""buttondiv"">
");
#line 37 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
                 // The save button renders only while Status is 0. The cancel button after this
                 // block always renders, so a closed survey can still be dismissed.
                 if (Model.Status == 0)
                {

#line default
#line hidden
            WriteLiteral("                <input type=\"button\" value=\"确定保存\" class=\"mybutton\" onclick=\"saveApp(this);\" />\r\n");
#line 39 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
                }

#line default
#line hidden
            // saveApp returns without posting when validation fails. When validation passes, it
            // disables the clicked button before the request so a second click cannot submit again
            // while the post is in flight.
            WriteLiteral("                <input type=\"button\" class=\"mybutton\" value=\"取消关闭\" style=\"margin-left: 5px;\" onclick=\"closewin();\" />\r\n            </div>\r\n        </div>\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n        var win = new RoadUI.Window();\r\n        function closewin() {\r\n            win.close();\r\n            return false;\r\n        }\r\n        function saveApp(but) {\r\n            var f=document.forms[0];\r\n            if(new RoadUI.Validate().validateForm(f)){\r\n                var o = RoadUI.Core.serializeForm($(f));\r\n                $(but).prop(\"disabled\", true);\r\n                $.ajax({url:\"Save");
#line 56 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
// The query string is JavaScript-encoded by EncodeJs and then written raw. HTML encoding would put
// entities such as &amp; into the script text, where the browser does not decode them, and the URL
// would change.
Write(Html.Raw(EncodeJs(ViewData["queryString"])));

#line default
#line hidden
            // The success callback alerts the returned text only when RoadUI.Core.checkLogin
            // accepts it. It then re-enables the button, reloads the opener through its query()
            // call and closes this window.
            WriteLiteral("\",data:o, type:\"post\",success:function (text) {\r\n                    if(RoadUI.Core.checkLogin(text, false)) {\r\n                        alert(text);\r\n                    }\r\n                    $(but).prop(\"disabled\",false);\r\n                    win.reloadOpener(undefined, undefined, \"query('");
#line 60 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
                                                                                                 // Page size and page number become the two string
                                                                                                 // arguments of the opener's query() call. Write
                                                                                                 // HTML-encodes them, unlike the query string above.
                                                                                                 Write(ViewData["pageSize"]);

#line default
#line hidden
            WriteLiteral("','");
#line 60 "/Areas/LorbeRiaCore/Views/Vote/Edit.cshtml"
                                                                                                                         Write(ViewData["pageNumber"]);

#line default
#line hidden
            WriteLiteral("')\");\r\n                    win.close();\r\n                }});\r\n            }\r\n        }\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// Properties marked RazorInject are filled in by the view framework before ExecuteAsync
        /// runs.
        /// </summary>
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<LorbeRia.Model.Vote> Html { get; private set; }

        private static string EncodeJs(object value)
        {
            return JavaScriptEncoder.Default.Encode(Convert.ToString(value) ?? string.Empty);
        }
    }
}
#pragma warning restore 1591
