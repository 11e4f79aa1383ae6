/*
 * Renders the detail page for one sent mail, typed to a MailOutBox model. It uses the same layout
 * as the received-mail view but also shows blind-copy recipients and offers edit-again, withdraw
 * and delete actions. Recipients, copies and blind copies all come from the model itself, while
 * ViewData supplies isWithdraw, contents, files, mailid, refreshtabid, query and query1. Two query
 * strings are in play: query is appended to the SendMail, WithdrawOutMail and DeleteOutMail
 * request URLs, and query1 to every OutBox navigation. The toolbar's onclick names must match the
 * functions in the closing script, which posts to the server and reloads the list when a reply
 * contains 成功.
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
    [Microsoft.AspNetCore.Razor.Hosting.RazorSourceChecksumAttribute(@"SHA1", @"0ad83a44b1de02fb14d827c46e83e6d2de8822a2", @"/Areas/LorbeRiaCore/Views/Mail/ShowOutMail.cshtml")]
    public class Areas_LorbeRiaCore_Views_Mail_ShowOutMail : Microsoft.AspNetCore.Mvc.Razor.RazorPage<LorbeRia.Model.MailOutBox>
    {
        #pragma warning disable 1998
        /// <summary>
        /// Writes the page in one synchronous pass; the only branches are the withdraw button and
        /// the attachment row.
        /// </summary>
        public override async Task ExecuteAsync()
        {
            // As on the inbox view, the Noprint class hides the fixed toolbar when printing, and
            // the content is pushed 40px down to clear it.
            WriteLiteral(@"<form method=""post"">
    <style type=""text/css"" media=""print"">
        .Noprint { display: none; }
    </style>
    <div class=""toolbar Noprint"" style=""margin-top:0; border-top:none 0; position:fixed; top:0; left:0; right:0; margin-left:auto; z-index:999; width:100%; margin-right:auto;"">
        <a href=""javascript:void(0);"" onclick=""backTo();""");
            // Each toolbar link gets an empty title attribute, since no value parts are written
            // before EndWriteAttribute.
            BeginWriteAttribute("title", " title=\"", 410, "\"", 418, 0);
            EndWriteAttribute();
            WriteLiteral(@">
            <i class='fa fa-reply' style='font-size:14px;margin-right:3px;'></i><label>返回</label>
        </a>
        <a href=""javascript:void(0);"" onclick=""printwindow();""");
            BeginWriteAttribute("title", " title=\"", 597, "\"", 605, 0);
            EndWriteAttribute();
            // Edit-again is the only caller of redirectMail on this page, so opation is always
            // 'againedit' here.
            WriteLiteral(@">
            <i class='fa fa-print' style='font-size:14px;margin-right:3px;'></i><label>打印</label>
        </a>
        <span class=""toolbarsplit"">&nbsp;</span>
        <a href=""javascript:void(0);"" onclick=""redirectMail('againedit');""");
            BeginWriteAttribute("title", " title=\"", 846, "\"", 854, 0);
            EndWriteAttribute();
            WriteLiteral(">\r\n            <i class=\'fa fa-pencil-square\' style=\'font-size:14px;margin-right:3px;\'></i><label>再次编辑</label>\r\n        </a>\r\n        <span class=\"toolbarsplit\">&nbsp;</span>\r\n");
#line 33 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
         // The unboxing cast needs isWithdraw set to a bool on every request; a null or missing
         // entry throws. When the value is true, the withdraw link is written between edit-again
         // and delete; when false it is left out, and withdraw() is never called from the page.
         if ((bool)ViewData["isWithdraw"])
        {

#line default
#line hidden
            WriteLiteral("            <a href=\"javascript:void(0);\" onclick=\"withdraw();\"");
            BeginWriteAttribute("title", " title=\"", 1149, "\"", 1157, 0);
            EndWriteAttribute();
            WriteLiteral(@">
                <i class='fa fa-reply-all' style='font-size:14px;margin-right:3px;'></i><label>撤回</label>
            </a>
");
#line 36 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
        }

#line default
#line hidden
            // Unlike the inbox view there is a single delete action, and del() takes no status
            // argument.
            WriteLiteral("        <a href=\"javascript:void(0);\" onclick=\"del();\"");
            BeginWriteAttribute("title", " title=\"", 1351, "\"", 1359, 0);
            EndWriteAttribute();
            WriteLiteral(@">
            <i class='fa fa-remove' style='font-size:14px;margin-right:3px;'></i><label>删除</label>
        </a>
    </div>
    <div style=""margin-top:40px;"">
        <table cellpadding=""0"" cellspacing=""0"" border=""0"" width=""98%;"" class=""formtable"">
            <tr>
                <td style=""height:28px; font-weight:bold; font-size:16px;"">
                    ");
#line 50 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
               Write(Model.Subject);

#line default
#line hidden
            WriteLiteral(@"
                </td>
            </tr>
            <tr>
                <td style=""height:28px; color:#666;"">
                    <div>发件人：");
#line 54 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
                             // The sender is looked up from the model's UserId, with the
                             // organization written in parentheses after the name.
                             Write(new LorbeRia.Business.User().GetName(Model.UserId));

#line default
#line hidden
            WriteLiteral(" (");
#line 54 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
                                                                                      Write(new LorbeRia.Business.User().GetOrganizeMainShowHtml(Model.UserId, false));

#line default
#line hidden
            WriteLiteral(")</div>\r\n                    <div style=\"margin:5px 0;\">时&nbsp;&nbsp;&nbsp;间：");
#line 55 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
                                                       Write(LorbeRia.Utility.DateExtensions.ToShortDateTimeString(Model.SendDateTime));

#line default
#line hidden
            WriteLiteral("</div>\r\n                    <div style=\"margin:5px 0;\">收件人：");
#line 56 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
                                                       // Receivers, copies and blind copies are each
                                                       // resolved from the model's own fields and joined
                                                       // with 、. Unlike the inbox view, no null check is
                                                       // made here, since they read from the model rather
                                                       // than from ViewData.
                                                       Write(new LorbeRia.Business.Organize().GetNames(Model.ReceiveUsers, "、"));

#line default
#line hidden
            WriteLiteral("</div>\r\n                    <div style=\"margin:5px 0;\">抄&nbsp;&nbsp;&nbsp;送：");
#line 57 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
                                                       Write(new LorbeRia.Business.Organize().GetNames(Model.CarbonCopy, "、"));

#line default
#line hidden
            WriteLiteral("</div>\r\n                    <div style=\"margin:5px 0;\">密&nbsp;&nbsp;&nbsp;送：");
#line 58 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
                                                       // This blind-copy row exists only on the sent-mail
                                                       // view; the received-mail view has no such row.
                                                       Write(new LorbeRia.Business.Organize().GetNames(Model.SecretCopy,"、"));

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
#line 64 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
                // contents is written raw, so it must already be display-ready HTML.
                Write(Html.Raw(ViewData["contents"]));

#line default
#line hidden
            WriteLiteral("\r\n                </td>\r\n            </tr>\r\n");
#line 67 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
             // files must be present in ViewData because ToString is called on it; blank or
             // whitespace text omits the attachment row.
             if (!(ViewData["files"].ToString().IsNullOrWhiteSpace()))
            {

#line default
#line hidden
            WriteLiteral("                <tr>\r\n                    <td style=\"height:28px;padding:8px 10px;\">\r\n                        附件：");
#line 70 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
                   Write(Html.Raw(ViewData["files"]));

#line default
#line hidden
            WriteLiteral("\r\n                    </td>\r\n                </tr>\r\n");
#line 73 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
            }

#line default
#line hidden
            WriteLiteral("        </table>\r\n        <br />\r\n    </div>\r\n</form>\r\n<script type=\"text/javascript\">\r\n    var mailId = \"");
#line 78 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
            // mailId and refreshTabId are written encoded inside double-quoted script strings.
            Write(ViewData["mailid"]);

#line default
#line hidden
            WriteLiteral("\";\r\n    var refreshTabId = \"");
#line 79 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
                   Write(ViewData["refreshtabid"]);

#line default
#line hidden
            WriteLiteral(@""";
    function printwindow() {
        window.print();
    }
    function redirectMail(opation) {
        top.openApp(""/LorbeRiaCore/Mail/SendMail?");
#line 83 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
                                          // Here the parameter order is mailid, then opation. With
                                          // query a=1 and mailId 42, the edit tab opens
                                          // /LorbeRiaCore/Mail/SendMail?a=1&mailid=42&opation=againedit
                                          // under the key tab_mailredirect_42.
                                          Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            WriteLiteral("&mailid=\" + mailId + \"&opation=\" + opation, 0, \"编辑邮件\", \"tab_mailredirect_\" + mailId);\r\n    }\r\n    function backTo() {\r\n        window.location = \'OutBox?");
#line 86 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
                            // Returning uses query1, not query, so the OutBox list and the action
                            // requests can carry different parameters.
                            Write(Html.Raw(ViewData["query1"]));

#line default
#line hidden
            // withdraw() stops without sending a request if the confirm is cancelled. Otherwise it
            // posts the mail id under the key id to WithdrawOutMail.
            WriteLiteral("\';\r\n    }\r\n    function withdraw() {\r\n        if (!confirm(\'您真的要撤回该邮件吗?\'))\r\n        {\r\n            return false;\r\n        }\r\n        $.ajax({\r\n            url: \"WithdrawOutMail?\" + \"");
#line 94 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
             Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            // On a reply containing 成功 the page goes back to OutBox with query1; any other reply
            // is only alerted, and the mail stays shown.
            WriteLiteral("\",\r\n            data: { \"id\": mailId },\r\n            type: \"post\",\r\n            success: function (txt)\r\n            {\r\n                alert(txt);\r\n                if (txt.indexOf(\'成功\') >= 0) {\r\n                    window.location = \'OutBox?");
#line 100 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
                                      Write(Html.Raw(ViewData["query1"]));

#line default
#line hidden
            // del() posts the same mailId under the key ids, not id, to DeleteOutMail, so each
            // endpoint's expected field name must be kept.
            WriteLiteral("\';\r\n                }\r\n            }\r\n        });\r\n        return true;\r\n    }\r\n    function del()\r\n    {\r\n        if (!confirm(\'您真的要删除该邮件吗?\'))\r\n        {\r\n            return false;\r\n        }\r\n        $.ajax({\r\n            url: \"DeleteOutMail?\" + \"");
#line 114 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
             Write(Html.Raw(ViewData["query"]));

#line default
#line hidden
            // Success handling matches withdraw: the reply is alerted, and the page returns to
            // OutBox only when the reply contains 成功.
            WriteLiteral("\",\r\n            data: { \"ids\": mailId },\r\n            type: \"post\",\r\n            success: function (txt)\r\n            {\r\n                alert(txt);\r\n                if (txt.indexOf(\'成功\') >= 0) {\r\n                    window.location = \'OutBox?");
#line 120 "C:\Projects\LorbeRia2017\LorbeRia.Mvc.Area\Areas\LorbeRiaCore\Views\Mail\ShowOutMail.cshtml"
                                      Write(Html.Raw(ViewData["query1"]));

#line default
#line hidden
            WriteLiteral("\';\r\n                }\r\n            }\r\n        });\r\n        return true;\r\n    }\r\n</script>");
        }
        #pragma warning restore 1998
        /// <summary>
        /// These properties are filled by injection before rendering; Html is typed to MailOutBox,
        /// so its helpers see the sent-mail model.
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
        public Microsoft.AspNetCore.Mvc.Rendering.IHtmlHelper<LorbeRia.Model.MailOutBox> Html { get; private set; }
    }
}
#pragma warning restore 1591
