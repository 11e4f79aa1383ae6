/*
 * Drives the internal mail pages. Four box views share one renderer, and four jqGrid queries read
 * the inbox, deleted, sent and draft lists for the current user. A set of POST actions mark,
 * delete, restore or withdraw mails, acting on ids from a comma-separated "ids" form field. Paging
 * and ordering are parsed in GetPager, and rows are shaped by GetGridJson, which adds read state
 * and sender only for inbox-style lists. ShowMail, ShowOutMail and SendMail render single mails or
 * the editor and pass a trimmed copy of the query string to the view.
 */
using System;
using System.Data;
using System.Net;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using Current = LorbeRia.WebApi.LorbeRiaCommon.Current;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 内部邮件页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class MailController : Controller
    {
        /// <summary>
        /// One Business.Mail is created with each controller instance and shared by all its
        /// actions.
        /// </summary>
        private readonly Business.Mail mail = new Business.Mail();

        [ApiValidate]
        public IActionResult InBox()
        {
            return BoxView();
        }

        [ApiValidate]
        public IActionResult OutBox()
        {
            return BoxView();
        }

        [ApiValidate]
        public IActionResult DraftBox()
        {
            return BoxView();
        }

        [ApiValidate]
        public IActionResult DeletedBox()
        {
            return BoxView();
        }

        /// <summary>
        /// View() with no name picks the view by the current action, so InBox, OutBox, DraftBox and
        /// DeletedBox each render their own view with the same data.
        /// </summary>
        private IActionResult BoxView()
        {
            ViewData["appId"] = Request.Querys("appid");
            ViewData["tabId"] = Request.Querys("tabid");
            // appid and tabid are URL-encoded here so the view can append the string to links as
            // it is.
            ViewData["query"] = "appid=" + Request.Querys("appid").UrlEncode() + "&tabid=" + Request.Querys("tabid").UrlEncode();
            return View();
        }

        /// <summary>
        /// 收件箱列表数据（jqGrid）
        /// </summary>
        [HttpPost, ApiValidate]
        public string QueryInBox()
        {
            // By default unread mails sort first, then the newest.
            var (size, number, order) = GetPager("IsRead ASC,SendDateTime DESC");
            var dt = mail.GetMailInBoxPagerList(out int count, size, number, Current.GetUserId(Request), Request.Forms("Subject"), Request.Forms("SendUser"), Request.Forms("Date1"), Request.Forms("Date2"), order);
            return GetGridJson(dt, count, size, number, true);
        }

        /// <summary>
        /// 已删除邮件列表数据（jqGrid）
        /// </summary>
        [HttpPost, ApiValidate]
        public string QueryDeletedBox()
        {
            var (size, number, order) = GetPager("SendDateTime DESC");
            var dt = mail.GetMailDeletedBoxPagerList(out int count, size, number, Current.GetUserId(Request), Request.Forms("Subject"), Request.Forms("SendUser"), Request.Forms("Date1"), Request.Forms("Date2"), order);
            return GetGridJson(dt, count, size, number, true);
        }

        /// <summary>
        /// 已发送邮件列表数据（jqGrid）
        /// </summary>
        [HttpPost, ApiValidate]
        public string QueryOutBox()
        {
            // Sent and draft lists come from the same out-box query and are told apart by status 1
            // for sent and 0 for draft.
            return QueryOutBox(1);
        }

        /// <summary>
        /// 草稿箱列表数据（jqGrid）
        /// </summary>
        [HttpPost, ApiValidate]
        public string QueryDraftBox()
        {
            return QueryOutBox(0);
        }

        private string QueryOutBox(int status)
        {
            var (size, number, order) = GetPager("SendDateTime DESC");
            var dt = mail.GetMailOutBoxPagerList(out int count, size, number, Current.GetUserId(Request), Request.Forms("Subject"), Request.Forms("Date1"), Request.Forms("Date2"), order, status);
            return GetGridJson(dt, count, size, number, false);
        }

        private (int size, int number, string order) GetPager(string defaultOrder)
        {
            var size = Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(15));
            var number = Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
            var sidx = Request.Forms("sidx");
            // A posted order is used only if sidx is set and sidx plus sord contain nothing but
            // word characters, commas and spaces. For example, "SendDateTime DESC" passes, while
            // "Id;x" falls back to defaultOrder.
            var order = sidx.IsNullOrWhiteSpace() || !System.Text.RegularExpressions.Regex.IsMatch(sidx + " " + Request.Forms("sord"), @"^[\w, ]+$") ? defaultOrder : sidx + " " + Request.Forms("sord");
            return (size, number, order);
        }

        /// <summary>
        /// 列表行：主题为打开邮件的链接
        /// </summary>
        /// <param name="isInBox">收件箱和已删除邮件：显示是否已读和发件人</param>
        private static string GetGridJson(DataTable dt, int count, int size, int number, bool isInBox)
        {
            // A single user lookup object serves every row of this page.
            var user = new Business.User();
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                var id = dr["Id"].ToString();
                var subject = WebUtility.HtmlEncode(dr["Subject"].ToString());
                var color = dr["SubjectColor"].ToString();
                var row = new JObject
                {
                    { "id", id },
                    { "Subject", "<a href=\"javascript:void(0);\" onclick=\"detail('" + id + "');return false;\"" + (color.IsNullOrWhiteSpace() ? "" : " style=\"color:" + WebUtility.HtmlEncode(color) + ";\"") + ">" + subject + "</a>" },
                    { "SendDateTime", dr["SendDateTime"].ToString().ToDateTime().ToShortDateTimeString() }
                };
                if (isInBox)
                {
                    // MailType 2 marks a copy and 3 a blind copy; any other value leaves the
                    // subject as it is.
                    var mailType = dr["MailType"].ToString().ToInt();
                    row["IsRead"] = dr["IsRead"].ToString() == "1" ? "已读" : "<span style=\"color:red;\">未读</span>";
                    row["Subject"] += mailType == 2 ? "（抄送）" : mailType == 3 ? "（密送）" : string.Empty;
                    // The sender id is replaced by the user's name for display.
                    row["SendUserId"] = user.GetName(dr["SendUserId"].ToString().ToGuid());
                }
                rows.Add(row);
            }
            return new JObject
            {
                { "userdata", new JObject { { "total", count }, { "pagesize", size }, { "pagenumber", number } } },
                { "rows", rows }
            }.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// 标记为已读
        /// </summary>
        [HttpPost, ApiValidate]
        public string ChangeStatus()
        {
            foreach (var id in Request.Forms("ids").Split(','))
            {
                // Entries that are not GUIDs are skipped without error, and the reply is the same
                // either way.
                if (id.IsGuid(out Guid guid))
                {
                    mail.UpdateIsRead(guid, 1, true);
                }
            }
            return "标记成功!";
        }

        /// <summary>
        /// 收件箱中所选邮件移到已删除
        /// </summary>
        [HttpPost, ApiValidate]
        public string DeleteMail1()
        {
            return DeleteIds(id => mail.DeleteMailInBox(id, 0));
        }

        /// <summary>
        /// 删除查看的邮件，status为1时彻底删除
        /// </summary>
        [HttpPost, ApiValidate]
        public string DeleteMail()
        {
            var id = Request.Forms("mailid").ToGuid();
            // A mail found in the deleted box is removed from there; otherwise it is deleted from
            // the inbox with the posted status, which is 0 when absent.
            var deleted = mail.GetMailDeletedBox(id);
            if (deleted != null)
            {
                mail.DeleteMailDeletedBox(deleted);
            }
            else
            {
                mail.DeleteMailInBox(id, Request.Forms("status").ToInt(0));
            }
            return "删除成功!";
        }

        [HttpPost, ApiValidate]
        public string DeleteOutMail()
        {
            return DeleteIds(id => mail.DeleteMailOutBox(id));
        }

        [HttpPost, ApiValidate]
        public string DeleteDraftMail()
        {
            return DeleteIds(id => mail.DeleteMailOutBox(id));
        }

        [HttpPost, ApiValidate]
        public string DeleteDeletedMail()
        {
            return DeleteIds(id =>
            {
                var model = mail.GetMailDeletedBox(id);
                // This returns 0 for an id that is no longer in the deleted box, so one missing
                // mail does not stop the others.
                return model == null ? 0 : mail.DeleteMailDeletedBox(model);
            });
        }

        /// <summary>
        /// 已删除的邮件恢复到收件箱
        /// </summary>
        [HttpPost, ApiValidate]
        public string Recovery()
        {
            // DeleteIds only provides the id loop here; its own reply is discarded in favour of
            // the recovery message.
            DeleteIds(id => mail.RecoveryMailDeletedBox(id));
            return "恢复成功!";
        }

        /// <summary>
        /// Runs the given action for each valid GUID in "ids" and ignores its return values, so the
        /// reply does not show how many mails changed.
        /// </summary>
        private string DeleteIds(Func<Guid, int> delete)
        {
            foreach (var id in Request.Forms("ids").Split(','))
            {
                if (id.IsGuid(out Guid guid))
                {
                    delete(guid);
                }
            }
            return "删除成功!";
        }

        /// <summary>
        /// 查看收到的邮件（也查看已删除的邮件），未读时标为已读
        /// </summary>
        [ApiValidate]
        public IActionResult ShowMail()
        {
            var id = Request.Querys("mailid").ToGuid();
            // The inbox is tried first, then the deleted box, so a deleted mail still opens in the
            // same view.
            var model = mail.GetMailInBox(id) ?? mail.GetMailDeletedBox(id);
            if (model == null)
            {
                return Content("未找到该邮件!");
            }
            // Only an unread inbox mail is marked read; opening a mail from the deleted box
            // changes nothing.
            if (model is not Model.MailDeletedBox && model.IsRead == 0)
            {
                mail.UpdateIsRead(id, 1, true);
            }
            var content = mail.GetMailContent(model.ContentsId);
            ViewData["mailOutBox"] = mail.GetMailOutBox(model.OutBoxId);
            ViewData["contents"] = content?.Contents ?? string.Empty;
            // A missing content record yields empty text and whatever ToFilesShowString returns
            // for null files.
            ViewData["files"] = (content?.Files).ToFilesShowString(false, false);
            ViewData["mailid"] = id.ToString();
            // The view gets the current query without mailid, so its links can add their own.
            ViewData["query"] = GetQuery("mailid");
            return View(model);
        }

        /// <summary>
        /// 查看发出的邮件
        /// </summary>
        [ApiValidate]
        public IActionResult ShowOutMail()
        {
            var model = mail.GetMailOutBox(Request.Querys("mailid").ToGuid());
            if (model == null)
            {
                return Content("未找到该邮件!");
            }
            var content = mail.GetMailContent(model.ContentsId);
            // The view uses this value to decide whether to offer the withdraw action.
            ViewData["isWithdraw"] = mail.IsWithdraw(model);
            ViewData["contents"] = content?.Contents ?? string.Empty;
            ViewData["files"] = (content?.Files).ToFilesShowString(false, false);
            ViewData["mailid"] = model.Id.ToString();
            ViewData["refreshtabid"] = Request.Querys("refreshtabid");
            ViewData["query"] = GetQuery("mailid");
            // query1 also drops refreshtabid, for links that must not carry it.
            ViewData["query1"] = GetQuery("mailid", "refreshtabid");
            return View(model);
        }

        /// <summary>
        /// 撤回邮件
        /// </summary>
        [HttpPost, ApiValidate]
        public string WithdrawOutMail()
        {
            // When Withdraw returns false, the reply reports that the mail has already been read.
            return mail.Withdraw(Request.Forms("id").ToGuid()) ? "撤回成功!" : "撤回失败，邮件已被阅读!";
        }

        /// <summary>
        /// 写邮件：opation为return（回复）、redirect（转发）时mailid为收到的邮件，为againedit（再次编辑）时为发出的邮件，id为草稿
        /// </summary>
        [ApiValidate]
        public IActionResult SendMail()
        {
            var opation = Request.Querys("opation");
            var draftId = Request.Querys("id");
            // Reply gives "1", forward gives "2", and re-edit or a valid draft id gives "0";
            // anything else gives an empty type. With opation=return and a draft id, the type is
            // still "1".
            ViewData["type"] = "return" == opation ? "1" : "redirect" == opation ? "2" : "againedit" == opation || draftId.IsGuid() ? "0" : string.Empty;
            // A valid draft id takes the place of mailid, so the editor loads the draft.
            ViewData["mailid"] = draftId.IsGuid() ? draftId : Request.Querys("mailid");
            ViewData["draftid"] = draftId.IsGuid() ? draftId : string.Empty;
            ViewData["refreshtabid"] = Request.Querys("refreshtabid");
            ViewData["query"] = GetQuery("mailid", "id", "opation", "refreshtabid");
            return View();
        }

        /// <summary>
        /// 当前地址栏参数（不含"?"），去掉keys
        /// </summary>
        private string GetQuery(params string[] keys)
        {
            // For example, "?appid=a&mailid=x&tabid=t" with key mailid becomes "appid=a&tabid=t";
            // values are URL-encoded again, keys are not.
            var query = Microsoft.AspNetCore.WebUtilities.QueryHelpers.ParseQuery(Request.QueryString.Value);
            foreach (var key in keys)
            {
                query.Remove(key);
            }
            return string.Join("&", System.Linq.Enumerable.Select(query, p => p.Key + "=" + p.Value.ToString().UrlEncode()));
        }
    }
}
