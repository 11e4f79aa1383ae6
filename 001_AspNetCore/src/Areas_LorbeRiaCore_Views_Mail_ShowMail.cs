/*
 * Renders the detail page for one received mail, typed to a MailInBox model. The page is a form
 * with a fixed toolbar that is hidden when printing, a header table, the body and attachments, and
 * then an inline script. Besides the model it reads several ViewData entries: mailOutBox for the
 * recipient and copy lists, contents and files as ready-made HTML, mailid for the script, and
 * query, which is appended unencoded to every URL the script builds. The toolbar links call the
 * script's backTo, printwindow, redirectMail and del functions, so those function names and the
 * mailId variable must stay in step between the markup and the script. Output is written strictly
 * top to bottom, so the order of the Write calls is the order of the HTML.
 */
namespace AspNetCore
{
    #line hidden
    using System.Threading.Tasks;
    using Microsoft.AspNetCore.Mvc;
    using Microsoft.AspNetCore.Mvc.Rendering;
    using Microsoft.AspNetCore.Mvc.ViewFeatures;
    #line 1 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\_ViewImports.cshtml"
    
    #line default
    #line hidden
    using LorbeRia.Utility;
    using Microsoft.AspNetCore.Razor.Hosting;
    using Microsoft.AspNetCore.Razor;
    using Microsoft.AspNetCore.Razor.Runtime.TagHelpers;
    using Microsoft.AspNetCore.Mvc.Razor.Internal;
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"7df8c1b4192a601bbacbf2aee1b2854611c06b05", @"/Areas/LorbeRiaCore/Views/Mail/ShowMail.cshtml")]
    public class Areas_LorbeRiaCore_Views_Mail_ShowMail : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.MailInBox>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the whole page in one pass; nothing is awaited, so the method completes
        /// synchronously despite the async signature.
        /// </summary>
        public override async Task ExecuteAsync()
        {
#line 2 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
  
    // The matching sent-mail record comes from ViewData rather than the model, and the cast
    // accepts null. The recipient and copy rows below turn a null into an empty string before
    // looking up names, so a missing entry yields blank rows instead of an exception.
    var mailOutBox = (LorbeRia.Model.MailOutBox)ViewData["mailOutBox"];

#line default
#line hidden
            // The print-only style hides anything with class Noprint, so the fixed toolbar
            // disappears when printwindow() calls window.print(). The content div below starts
            // 40px down to clear that fixed bar.
            WriteLiteral(@"<form method=""post"">
    <style type=""text/css"" media=""print"">
        .Noprint { display: none; }
    </style>
    <div class=""toolbar Noprint"" style=""margin-top:0; border-top:none 0; position:fixed; top:0; left:0; right:0; margin-left:auto; z-index:999; width:100%; margin-right:auto;"">
        <a href=""javascript:void(0);"" onclick=""backTo();""");
            // Writes an empty title attribute: no value parts are given between
            // BeginWriteAttribute and EndWriteAttribute, so only the prefix and closing quote are
            // emitted.
            BeginWriteAttribute("title", " title=\"", 512, "\"", 520, 0);
            EndWriteAttribute();
            WriteLiteral(@">
            <i class='fa fa-reply' style='font-size:14px;margin-right:3px;'></i><label>返回</label>
        </a>
        <a href=""javascript:void(0);"" onclick=""printwindow();""");
            BeginWriteAttribute("title", " title=\"", 699, "\"", 707, 0);
            EndWriteAttribute();
            WriteLiteral(@">
            <i class='fa fa-print' style='font-size:14px;margin-right:3px;'></i><label>打印</label>
        </a>
        <span class=""toolbarsplit"">&nbsp;</span>
        <a href=""javascript:void(0);"" onclick=""redirectMail('return');""");
            BeginWriteAttribute("title", " title=\"", 945, "\"", 953, 0);
            EndWriteAttribute();
            WriteLiteral(@">
            <i class='fa fa-envelope' style='font-size:14px;margin-right:3px;'></i><label>回复</label>
        </a>
        <a href=""javascript:void(0);"" onclick=""redirectMail('redirect');""");
            BeginWriteAttribute("title", " title=\"", 1146, "\"", 1154, 0);
            EndWriteAttribute();
            WriteLiteral(@">
            <i class='fa fa-envelope-open' style='font-size:14px;margin-right:3px;'></i><label>转发</label>
        </a>
        <span class=""toolbarsplit"">&nbsp;</span>
        <a href=""javascript:void(0);"" onclick=""del(0);""");
            // del(0) and del(1) share one script function. The argument is posted as status, and a
            // status of 1 also adds 彻底 to the confirmation text for permanent deletion.
            BeginWriteAttribute("title", " title=\"", 1384, "\"", 1392, 0);
            EndWriteAttribute();
            WriteLiteral(@">
            <i class='fa fa-remove' style='font-size:14px;margin-right:3px;'></i><label>删除</label>
        </a>
        <a href=""javascript:void(0);"" onclick=""del(1);""");
            BeginWriteAttribute("title", " title=\"", 1565, "\"", 1573, 0);
            EndWriteAttribute();
            WriteLiteral(@">
            <i class='fa fa-times-circle' style='font-size:14px;margin-right:3px;'></i><label>彻底删除</label>
        </a>
    </div>
    <div style=""margin-top:40px;"">
        <table cellpadding=""0"" cellspacing=""0"" border=""0"" width=""98%;"" class=""formtable"">
            <tr>
                <td style=""height:28px; font-weight:bold; font-size:16px;"">
                    ");
#line 47 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
               // Write encodes a plain string subject, so markup typed into a subject shows as
               // text.
               Write(Model.Subject);

#line default
#line hidden
            WriteLiteral("\r\n");
#line 48 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
                     // A MailType of 3 adds the red 密送 (blind copy) marker after the subject; any
                     // other value leaves the subject alone.
                     if (Model.MailType == 3)
                    {

#line default
#line hidden
            WriteLiteral("                    <span style=\"color:#cc0000;\">（密送）</span>\r\n");
#line 50 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
                    }

#line default
#line hidden
            WriteLiteral("                </td>\r\n            </tr>\r\n            <tr>\r\n                <td style=\"height:28px; color:#666;\">\r\n                    <div>发件人：");
#line 54 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
                             // The sender is looked up by SendUserId through a new User instance
                             // on each render, and the sender's organization is written in
                             // parentheses after the name.
                             Write(new LorbeRia.Business.User().GetName(Model.SendUserId));

#line default
#line hidden
            WriteLiteral(" (");
#line 54 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
                                                                                            Write(new LorbeRia.Business.User().GetOrganizeMainShowHtml(Model.SendUserId, false));

#line default
#line hidden
            WriteLiteral(")</div>\r\n                    <div style=\"margin:5px 0;\">时&nbsp;&nbsp;&nbsp;间：");
#line 55 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
                                                       Write(LorbeRia.Utility.DateExtensions.ToShortDateTimeString(Model.SendDateTime));

#line default
#line hidden
            WriteLiteral("</div>\r\n                    <div style=\"margin:5px 0;\">收件人：");
#line 56 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
                                                       // Recipients come from the sent-mail record, not the
                                                       // inbox model. GetNames receives the stored
                                                       // ReceiveUsers value, or an empty string when
                                                       // mailOutBox is null, plus the 、 separator for
                                                       // joining names.
                                                       Write(new LorbeRia.Business.Organize().GetNames(mailOutBox==null?"":mailOutBox.ReceiveUsers, "、"));

#line default
#line hidden
            WriteLiteral("</div>\r\n                    <div style=\"margin:5px 0;\">抄&nbsp;&nbsp;&nbsp;送：");
#line 57 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
                                                       Write(new LorbeRia.Business.Organize().GetNames(mailOutBox==null?"":mailOutBox.CarbonCopy, "、"));

#line default
#line hidden
            WriteLiteral(@"</div>
                </td>
            </tr>
            <tr>
                <td style=""border-bottom:1px solid #ccc;""></td>
            </tr>
            <tr>
                <td style=""padding:8px 10px;text-align:left; line-height:21px;"">
                    ");
#line 63 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
                // Html.Raw skips encoding, so the body in contents must already be the HTML to
                // display.
                Write(Html.Raw(ViewData["contents"]));

#line default
#line hidden
            WriteLiteral("\r\n                </td>\r\n            </tr>\r\n");
#line 66 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
             // ToString is called on files directly, so the controller must always set that entry,
             // at least to an empty string. The attachment row appears only when the entry holds
             // non-whitespace text.
             if (!(ViewData["files"].ToString().IsNullOrWhiteSpace()))
            {

#line default
#line hidden
            WriteLiteral("                <tr>\r\n                    <td style=\"height:28px;padding:8px 10px;\">\r\n                        附件：");
#line 69 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
                   Write(Html.Raw(ViewData["files"]));

#line default
#line hidden
            WriteLiteral("\r\n                    </td>\r\n                </tr>\r\n");
#line 72 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
            }

#line default
#line hidden
            // mailId is written encoded inside a double-quoted script string and is sent back by
            // redirectMail and del.
            WriteLiteral("        </table>\r\n        <br />\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var mailId = \"");
#line 77 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
            Write(ViewData["mailid"]);

#line default
#line hidden
            WriteLiteral(@""";
    function printwindow() {
        window.print();
    }
    function redirectMail(opation) {
        top.openApp(""/LorbeRiaCore/Mail/SendMail?");
#line 81 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
                                          // query is inserted raw right after the ?, and the
                                          // literal that follows adds &opation and &mailid. With
                                          // query a=1, opation 'return' and mailId 42, the opened
                                          // URL is
                                          // /LorbeRiaCore/Mail/SendMail?a=1&opation=return&mailid=42
                                          // and the tab key passed alongside is
                                          // tab_mailredirect_42.
                                          Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            WriteLiteral("&opation=\" + opation + \"&mailid=\" + mailId, 0, \"转发邮件\", \"tab_mailredirect_\" + mailId);\r\n    }\r\n    function backTo() {\r\n        window.location = \'InBox?");
#line 84 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
                            // backTo navigates, relative to the current URL, to InBox carrying the
                            // same raw query string.
                            Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            // del asks for confirmation first and returns false without sending a request if the
            // user cancels. Otherwise it posts mailid and status to DeleteMail, with query on the
            // URL.
            WriteLiteral(@"';
    }
    function del(status)
    {
        if (!confirm('您真的要' + (1 == status ? '彻底' : '') + '删除该邮件吗?'))
        {
            return false;
        }
        $.ajax({
            url: ""DeleteMail?"" + """);
#line 97 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
           Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            // The server reply is alerted as-is, and the page returns to InBox only when the text
            // contains 成功, so any other reply leaves the mail open.
            WriteLiteral("\",\r\n            data: { \"mailid\": mailId, \"status\": status },\r\n            type: \"post\",\r\n            success: function (txt)\r\n            {\r\n                alert(txt);\r\n                if (txt.indexOf(\'成功\') >= 0) {\r\n                    window.location = \'InBox?");
#line 103 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowMail.cshtml"
                                      Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            WriteLiteral("\';\r\n                }\r\n            }\r\n        });\r\n        return true;\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// The properties below are set by injection before rendering; Html is typed to MailInBox.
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
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.MailInBox> Html { get; private set; }
    }
}
#pragma warning restore 1591
