/*
 * Renders one survey's questions and answer options as a read-only preview, with editing controls
 * only while the survey's Status is 0. The questions arrive as the model, and the options and the
 * survey itself arrive through ViewData. Each question is drawn as its own table with its options
 * beneath it, both in ascending Sort order. Add and edit navigate to EditOption, while delete
 * posts to DeleteItem and then reloads EditItem. Every one of these URLs carries the query string
 * from ViewData, so the surrounding context is kept across pages.
 */
#pragma warning disable 1591
using System;
using System.Linq;
using System.Collections.Generic;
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
#line 1 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
using LorbeRia.Model;

#line default
#line hidden
namespace AspNetCore
{
/// <summary>
/// The model holds only the questions. Option and survey data come separately through ViewData.
/// </summary>
[Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"417b87807846c8df758544742d10a66ac0040e9f", @"/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml")]
    public class Areas_LorbeRiaCore_Views_Vote_EditItem : Microsoft.AspNetCore.Mvc.Razor.RazorPage<IEnumerable<LorbeRia.Model.VoteItem>>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
#line 3 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
   
    // Both casts require the action to set these keys. A missing vote throws
    // NullReferenceException at vote.Status, and a missing option list throws at FindAll for the
    // first question. A value of another type throws InvalidCastException.
    var voteItemOptions = (List<LorbeRia.Model.VoteItemOption>)ViewData["voteItemOptions"];
    var vote = (LorbeRia.Model.Vote)ViewData["vote"];
    // i numbers the questions in display order, not by their Sort values. For example, questions
    // with Sort 10, 20 and 30 show as 1., 2. and 3.
    var i = 0;
    // While Status is 0, a fixed toolbar with the add button is drawn. The 48px spacer after it
    // keeps the first question from sitting under the toolbar.
    if(vote.Status == 0)
    {

#line default
#line hidden
            WriteLiteral("<div class=\"toolbar\" id=\"toolbardiv\" style=\"margin:0 auto; border-top:none 0; position:fixed; top:0; left:0; right:0; z-index:999; width:100%;\">\r\n    <div style=\"padding-left:6px;\">\r\n        <input type=\"button\" class=\"mybutton\" value=\"添加选题\" onclick=\"editOption();\" />\r\n    </div>\r\n</div>\r\n<div style=\"height:48px;\"></div>\r\n");
#line 11 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
    }

    // Questions are listed in ascending Sort. OrderBy is stable, so questions with equal Sort keep
    // the model's order.
    foreach(var item in Model.OrderBy(p=>p.Sort))
    {
        // FindAll scans the whole option list for each question, matching on ItemId. A question
        // with no options gets an empty list and renders only its title and buttons.
        var options = voteItemOptions.FindAll(p => p.ItemId == item.Id);

#line default
#line hidden
            WriteLiteral("<table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" style=\"width:98%\" align=\"center\">\r\n    <tr>\r\n        <td>\r\n            ");
#line 16 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
       // i=i+1 increments before writing, so the first question shows 1.
       Write(i=i+1);

#line default
#line hidden
            WriteLiteral(". ");
#line 16 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
                     Write(item.ItemTitle);

#line default
#line hidden
            WriteLiteral("\r\n");
#line 17 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
             if(vote.Status == 0)
            {

#line default
#line hidden
            WriteLiteral("                <label style=\"margin-left:8px;\"><input type=\"button\"");
            // The edit button builds EditOption?itemid=<id>&<query>. The query is
            // JavaScript-encoded and then HTML-encoded as an attribute value, because it sits in a
            // JS string inside an onclick attribute.
            BeginWriteAttribute("onclick", " onclick=\"", 986, "\"", 1076, 7);
            WriteAttributeValue("", 996, "window.location", 996, 15, true);
            WriteAttributeValue(" ", 1011, "=", 1012, 2, true);
            WriteAttributeValue(" ", 1013, "'EditOption?itemid=", 1014, 20, true);
#line 18 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
WriteAttributeValue("", 1033, item.Id, 1033, 12, false);

#line default
#line hidden
            WriteAttributeValue("", 1045, "&", 1045, 1, true);
#line 18 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
WriteAttributeValue("", 1046, EncodeJs(ViewData["query"]), 1046, 28, false);

#line default
#line hidden
            WriteAttributeValue("", 1074, "';", 1074, 2, true);
            EndWriteAttribute();
            WriteLiteral(" class=\"mybutton\" value=\"修改\" /></label>\r\n                <label style=\"margin-left:3px;\"><input type=\"button\"");
            // The delete button passes the question id and the button element itself, so delItem
            // can disable that exact button during the post.
            BeginWriteAttribute("onclick", " onclick=\"", 1186, "\"", 1226, 4);
            WriteAttributeValue("", 1196, "delItem('", 1196, 9, true);
#line 19 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
WriteAttributeValue("", 1205, item.Id, 1205, 12, false);

#line default
#line hidden
            WriteAttributeValue("", 1217, "',", 1217, 2, true);
            WriteAttributeValue(" ", 1219, "this);", 1220, 7, true);
            EndWriteAttribute();
            WriteLiteral(" class=\"mybutton\" value=\"删除\" /></label>\r\n");
#line 20 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
            }

#line default
#line hidden
            WriteLiteral("        </td>\r\n    </tr>\r\n");
#line 23 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
        // Options are drawn in ascending Sort, one table row each, indented under their question.
        foreach (var on in options.OrderBy(p => p.Sort))
        {

#line default
#line hidden
            WriteLiteral("        <tr>\r\n            <td style=\"padding-left:11px;\">\r\n");
#line 26 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
                // SelectModel 1 draws a radio and 2 draws a checkbox. Both are named
                // radio_<question id>, so one question's radios form a single group and only one
                // can be picked. Any other SelectModel shows the option label with no input.
                if(item.SelectModel == 1)
                {

#line default
#line hidden
            WriteLiteral("                    <input type=\"radio\"");
            BeginWriteAttribute("name", " name=\"", 1621, "\"", 1646, 2);
            WriteAttributeValue("", 1628, "radio_", 1628, 6, true);
#line 28 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
WriteAttributeValue("", 1634, item.Id, 1634, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n");
#line 29 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
                } else if (item.SelectModel == 2) {

#line default
#line hidden
            WriteLiteral("                    <input type=\"checkbox\"");
            BeginWriteAttribute("name", " name=\"", 1785, "\"", 1810, 2);
            WriteAttributeValue("", 1792, "radio_", 1792, 6, true);
#line 30 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
WriteAttributeValue("", 1798, item.Id, 1798, 12, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" />\r\n");
#line 31 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
                }

#line default
#line hidden
            WriteLiteral("                <label style=\"vertical-align:middle;\">");
#line 32 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
                                                 Write(on.OptionTitle);

#line default
#line hidden
            WriteLiteral("</label>\r\n");
#line 33 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
                // IsInput 1 adds a one-line text box after the label and 2 adds a textarea.
                // InputStyle is appended after the fixed margins, so any property it repeats
                // overrides them.
                if(on.IsInput == 1)
                {

#line default
#line hidden
            WriteLiteral("                    <div><input type=\"text\" class=\"mytext\"");
            BeginWriteAttribute("style", " style=\"", 2054, "\"", 2121, 2);
            WriteAttributeValue("", 2062, "margin-top:5px;margin-left:5px;", 2062, 31, true);
#line 35 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
WriteAttributeValue("", 2093, on.InputStyle, 2093, 28, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral(" /></div>\r\n");
#line 36 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
                } else if (on.IsInput == 2) {

#line default
#line hidden
            WriteLiteral("                    <div><textarea class=\"mytextarea\"");
            BeginWriteAttribute("style", " style=\"", 2279, "\"", 2346, 2);
            WriteAttributeValue("", 2287, "margin-top:5px;margin-left:5px;", 2287, 31, true);
#line 37 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
WriteAttributeValue("", 2318, on.InputStyle, 2318, 28, false);

#line default
#line hidden
            EndWriteAttribute();
            WriteLiteral("></textarea></div>\r\n");
#line 38 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
                }

#line default
#line hidden
            WriteLiteral("            </td>\r\n        </tr>\r\n");
#line 41 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
        }

#line default
#line hidden
            // Each question's table ends with a spacer row and a dashed top border that separates
            // it from the next question.
            WriteLiteral("    <tr>\r\n        <td style=\"height:10px;\"></td>\r\n    </tr>\r\n    <tr>\r\n        <td style=\"border-top:1px dashed #e8e8e8; height:18px;\"></td>\r\n    </tr>\r\n</table>\r\n");
#line 48 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
    }

#line default
#line hidden
            // editOption turns a missing id into an empty itemid through (id || ''). The toolbar's
            // add button relies on this, calling it with no argument to open EditOption for a new
            // question.
            WriteLiteral(@"<script type=""text/javascript"">
    function editOption(id) {
        window.location = 'EditOption?itemid=' + (id || '') + ""&");
#line 50 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
                                                         Write(Html.Raw(EncodeJs(ViewData["query"])));

#line default
#line hidden
            // delItem stops if the user declines the confirmation. Otherwise it disables the
            // clicked button and posts to DeleteItem with the question id and the same query.
            WriteLiteral(@""";
    }
    function delItem(id, but) {
        if (!confirm('真的要删除吗?')) {
            return;
        }
        $(but).prop(""disabled"", true);
        $.ajax({
            url: ""DeleteItem?itemid="" + (id || '') + ""&");
#line 57 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
                                                                  Write(Html.Raw(EncodeJs(ViewData["query"])));

#line default
#line hidden
            // After the post returns, the text is alerted only when checkLogin accepts it. The
            // page then reloads EditItem with the same query, so the list shows the current
            // questions.
            WriteLiteral(@""", type: ""post"", success: function (text) {
                if (RoadUI.Core.checkLogin(text, false)) {
                    alert(text);
                }
                $(but).prop(""disabled"", false);
                window.location = 'EditItem?");
#line 61 "/Areas/LorbeRiaCore/Views/Vote/EditItem.cshtml"
                                    Write(Html.Raw(EncodeJs(ViewData["query"])));

#line default
#line hidden
            WriteLiteral("\';\r\n            }\r\n        });\r\n    }\r\n</script>");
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
        public IHtmlHelper<IEnumerable<LorbeRia.Model.VoteItem>> Html { get; private set; }

        /// <summary>
        /// Escapes a ViewData value for use inside a JavaScript string literal, turning null into
        /// an empty string. Callers wrap the result in Html.Raw inside script blocks so the escapes
        /// are not HTML-encoded a second time.
        /// </summary>
        private static string EncodeJs(object value)
        {
            return JavaScriptEncoder.Default.Encode(Convert.ToString(value) ?? string.Empty);
        }
    }
}
#pragma warning restore 1591
