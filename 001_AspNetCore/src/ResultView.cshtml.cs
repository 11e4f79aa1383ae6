/*
 * Renders one survey's results. It reads the survey, its options and every submitted result from
 * ViewData, and the page model supplies the survey's questions. Questions and their options are
 * each shown in Sort order, with every option's vote count taken from the results that carry its
 * OptionId. When the survey is not anonymous (Anonymous == 0), the toolbar also links to the
 * by-question and by-person views. Each option then gets a hidden block of voter names that
 * showUsers toggles. One User business object serves all voter name and organization lookups.
 */
namespace AspNetCore
{
    using System;
    using System.Collections.Generic;
    using System.Dynamic;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Net.Http;
    using System.Runtime.CompilerServices;
    using System.Text.Encodings.Web;
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    using Microsoft.Extensions.Localization;
    using Microsoft.Extensions.Primitives;
    using Microsoft.Extensions.Options;
    using LorbeRia.Utility;
    using LorbeRia.Model;
    using LorbeRia.Business;
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"ad4b9151d20e88bb333ac632a9adef2780c00479", @"/Areas/LorbeRiaCore/Views/Vote/ResultView.cshtml")]
    public class Areas_LorbeRiaCore_Views_Vote_ResultView : Microsoft.AspNetCore.Mvc.Razor.RazorPage<IEnumerable<LorbeRia.Model.VoteItem>>
    {
        #pragma warning disable 1998
        public override async Task ExecuteAsync()
        {
            // All three ViewData entries must be set. A missing entry casts to null, and the first
            // FindAll or vote.Anonymous read then throws NullReferenceException.
            List<LorbeRia.Model.VoteItemOption> voteItemOptions = (List<LorbeRia.Model.VoteItemOption>)ViewData["voteItemOptions"];
            List<LorbeRia.Model.VoteResult> voteResults = (List<LorbeRia.Model.VoteResult>)ViewData["voteResults"];
            LorbeRia.Model.Vote vote = (LorbeRia.Model.Vote)ViewData["vote"];
            // A single User instance is reused for every voter in every option instead of one per
            // lookup.
            LorbeRia.Business.User ubll = new LorbeRia.Business.User();
            // Questions are numbered with ++i below, so the first question shows as 1.
            int i = 0;
            WriteLiteral("<form method=\"post\" id=\"form1\">\r\n    <div class=\"toolbar\" id=\"toolbardiv\" style=\"margin:0 auto; border-top:none 0; position:fixed; top:0; left:0; right:0; z-index:999; width:100%;\">\r\n        <div style=\"padding-left:6px;\">\r\n");
            // With Anonymous == 1 the by-person links are hidden, and with any value other than 0
            // or 1 neither the links nor the anonymous marker appear.
            if (vote.Anonymous == 0)
            {
                WriteLiteral("                <input type=\"button\" class=\"mybutton\" value=\"按选题查看\"");
                BeginWriteAttribute("onclick", " onclick=\"", 822, "\"", 890, 3);
                WriteAttributeValue("", 832, "window.location=\'ResultView?", 832, 28, true);
                // The query string sits inside a single-quoted JavaScript string in the onclick,
                // so it is JavaScript-encoded.
                WriteAttributeValue("", 860, JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? ""), 860, 28, false);
                WriteAttributeValue("", 888, "\';", 888, 2, true);
                EndWriteAttribute();
                WriteLiteral(" />\r\n                <input type=\"button\" class=\"mybutton\" value=\"按人员查看\"");
                BeginWriteAttribute("onclick", " onclick=\"", 963, "\"", 1035, 3);
                WriteAttributeValue("", 973, "window.location=\'ResultViewUser?", 973, 32, true);
                WriteAttributeValue("", 1005, JavaScriptEncoder.Default.Encode(ViewData["query"]?.ToString() ?? ""), 1005, 28, false);
                WriteAttributeValue("", 1033, "\';", 1033, 2, true);
                EndWriteAttribute();
                WriteLiteral(" style=\"margin-left:6px;\" />\r\n");
            }
            WriteLiteral("            <input type=\"button\" class=\"mybutton\" value=\"关闭窗口\" onclick=\"top.mainTab.closeTab();\" style=\"margin-left:6px;\" />\r\n        </div>\r\n    </div>\r\n    <div style=\"height:36px;\"></div>\r\n    <div style=\"font-size:16px; font-weight:bold; width:98%; margin:3px auto; text-align:center;\">\r\n        ");
            Write(vote.Topic);
            WriteLiteral("\r\n");
            if (vote.Anonymous == 1)
            {
                WriteLiteral("            <label style=\"margin-left:8px;font-weight:bold; color:red;\">(匿名提交)</label>\r\n");
            }
            WriteLiteral("    </div>\r\n    <div style=\"width:98%; margin:0 auto; text-align:center; color:#666;\">\r\n        <label>发起人：");
            Write(new LorbeRia.Business.User().GetName(vote.CreateUserId));
            WriteLiteral("</label>\r\n        <label style=\"margin-left:8px;\">发布时间：");
            // A survey that was never published has no PublishTime and shows an empty field.
            Write(vote.PublishTime.HasValue ? vote.PublishTime.Value.ToShortDateTimeString() : "");
            WriteLiteral("</label>\r\n        <label style=\"margin-left:8px;\">结束时间：");
            // Only the year is compared, so any end date in year 9999 (for example 9999-12-31)
            // shows the no-end marker rather than a date.
            Write(vote.EndTime.Year == DateTime.MaxValue.Year ? "无" : vote.EndTime.ToShortDateTimeString());
            WriteLiteral("</label>\r\n");
            // The note line is left out entirely when Note is null, empty or whitespace.
            if (!StringExtensions.IsNullOrWhiteSpace(vote.Note))
            {
                WriteLiteral("            <label style=\"margin-left:8px;\">说明：");
                Write(vote.Note);
                WriteLiteral("</label>\r\n");
            }
            WriteLiteral("    </div>\r\n    <div style=\"width:98%; margin:0 auto;\">\r\n");
            foreach (var voteItem in Model.OrderBy(p => p.Sort))
            {
                WriteLiteral("            <input type=\"hidden\" name=\"VoteItemId\"");
                BeginWriteAttribute("value", " value=\"", 2379, "\"", 2399, 1);
                // Each question writes a hidden VoteItemId field, so a form post would send the
                // ids as repeated values in display order.
                WriteAttributeValue("", 2387, voteItem.Id, 2387, 12, false);
                EndWriteAttribute();
                WriteLiteral(" />\r\n            <div style=\"font-weight:bold;\">");
                Write(++i);
                WriteLiteral(". ");
                Write(voteItem.ItemTitle);
                WriteLiteral("</div>\r\n");
                // Options are matched to their question by ItemId. A question with no options
                // still gets its title and separator.
                foreach (var voteItemOption in voteItemOptions.FindAll(p => p.ItemId == voteItem.Id).OrderBy(p => p.Sort))
                {
                WriteLiteral("            <div style=\"margin:3px 0 3px 15px;\">\r\n");
                  // rs holds every result for this option; its Count is the vote total, and the
                  // same list drives the voter names below.
                  var rs = voteResults.FindAll(p => p.OptionId == voteItemOption.Id);
                WriteLiteral("                <a href=\"javascript:void(0);\" class=\"blue\"");
                BeginWriteAttribute("onclick", " onclick=\"", 2896, "\"", 2937, 3);
                WriteAttributeValue("", 2906, "showUsers(\'", 2906, 11, true);
                // The option id is passed to showUsers, which finds the block through the users_
                // prefix written further down.
                WriteAttributeValue("", 2917, voteItemOption.Id, 2917, 18, false);
                WriteAttributeValue("", 2935, "\')", 2935, 2, true);
                EndWriteAttribute();
                WriteLiteral(">\r\n                    <i class=\"fa fa-file-o\" style=\"vertical-align:middle; font-size:14px; margin-right:3px;\"></i><label style=\"vertical-align:middle;\">");
                Write(voteItemOption.OptionTitle);
                WriteLiteral("</label><label style=\"vertical-align:middle;\">（");
                Write(rs.Count);
                WriteLiteral("）</label>\r\n                </a>\r\n            </div>\r\n");
                 // In anonymous mode no voter block is written, so clicking an option calls
                 // showUsers on a selector that matches nothing and the click has no effect.
                 if (vote.Anonymous == 0)
                {
                WriteLiteral("                <div");
                BeginWriteAttribute("id", " id=\"", 3328, "\"", 3357, 2);
                WriteAttributeValue("", 3333, "users_", 3333, 6, true);
                WriteAttributeValue("", 3339, voteItemOption.Id, 3339, 18, false);
                EndWriteAttribute();
                WriteLiteral(" style=\"padding-left:11px; margin:5px; display:none;\">\r\n");
                     foreach (var r in rs)
                    {
                        // The tooltip begins with the voter's organization HTML. Any free-text
                        // answer in OptionOther is added after a line break, e.g. a voter who
                        // typed "other" gets that text on a second line.
                        var title = ubll.GetOrganizeMainShowHtml(r.UserId, false);
                        if (!StringExtensions.IsNullOrWhiteSpace(r.OptionOther))
                        {
                            title += "\r\n提交信息：" + r.OptionOther;
                        }
                WriteLiteral("                    <div style=\"float:left; width:70px; margin:0 6px 6px 0; text-align:center; border-radius:4px; background:#e8e8e8; height:20px; padding: 2px 3px 0 3px;white-space: nowrap; overflow:hidden; text-overflow:ellipsis;\"");
                BeginWriteAttribute("title", " title=\"", 4026, "\"", 4044, 1);
                WriteAttributeValue("", 4034, title, 4034, 10, false);
                EndWriteAttribute();
                WriteLiteral(">");
                // Each voter shows as a fixed 70px tag; long names are cut off with an ellipsis,
                // and the title tooltip holds the full detail.
                Write(ubll.GetName(r.UserId));
                WriteLiteral("</div>\r\n");
                    }
                WriteLiteral("                    <div style=\"clear:both;\"></div>\r\n                </div>\r\n");
                }
                }
                // A dashed divider closes each question, after all of its options and voter
                // blocks.
                WriteLiteral("            <div style=\"border-top:1px dashed #e8e8e8; height:1px; margin:5px auto 10px auto;\"></div>\r\n");
            }
            // showUsers toggles only the block for the clicked option, so several blocks can be
            // open at once.
            WriteLiteral("    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    function showUsers(id) {\r\n        $(\"#users_\" + id).toggle();\r\n    }\r\n</script>\r\n");
        }
        #pragma warning restore 1998
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IModelExpressionProvider ModelExpressionProvider { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IUrlHelper Url { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IViewComponentHelper Component { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IJsonHelper Json { get; private set; }
        [global::Microsoft.AspNetCore.Mvc.Razor.Internal.RazorInjectAttribute]
        public IHtmlHelper<IEnumerable<LorbeRia.Model.VoteItem>> Html { get; private set; }
    }
}
#pragma warning restore 1591
