/*
 * Exposes the current user's internal mail as JSON endpoints: composing and saving drafts, paged
 * inbox, outbox and deleted-box lists, single-message detail views, reply and forward templates,
 * withdrawal, deletion, recovery and read marking. Each action reads form or query values,
 * delegates storage to a newly created LorbeRia.Business.Mail object, and decorates the rows with
 * display names from the User and Organize business objects. Every response is built by
 * Tools.GetReturnJsonString, and list endpoints share one shape, an object with "total" and
 * "rows". Sender, receiver and owner checks compare stored user ids with
 * Current.GetUserId(Request) where the code performs them.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;
using LorbeRia.Model;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 邮件API
    /// </summary>
    [Route("LorbeRiaApi/[controller]"), ApiController]
    public class MailController : ControllerBase
    {
        /// <summary>
        /// Supplies every user-facing message and label, keyed by names such as "DataValidError",
        /// "Reply" and "Successfully", so responses follow the request culture.
        /// </summary>
        private readonly IStringLocalizer<MailController> localizer;
        public MailController(IStringLocalizer<MailController> _localizer)
        {
            localizer = _localizer;
        }

        /// <summary>
        /// Both the subject and the colour are HTML-encoded before being placed in markup, so
        /// stored text cannot inject tags or break out of the style attribute. For example, subject
        /// "A&amp;B" with colour "red" gives &lt;span
        /// style="color:red;"&gt;A&amp;amp;B&lt;/span&gt;, while an empty or whitespace colour
        /// returns just the encoded subject. The row must have "Subject" and "SubjectColor"
        /// columns, which all three list queries provide.
        /// </summary>
        private static string GetSubjectHtml(DataRow row)
        {
            string subject = WebUtility.HtmlEncode(row["Subject"].ToString());
            string color = row["SubjectColor"].ToString();
            return color.IsNullOrWhiteSpace() ? subject : ("<span style=\"color:" + WebUtility.HtmlEncode(color) + ";\">" + subject + "</span>");
        }

        [HttpPost("Send"), ApiValidate]
        /// <summary>
        /// 发送邮件
        /// </summary>
        public string Send()
        {
            // Status 0 saves a draft and status 1 sends. A missing or non-numeric Status becomes 0
            // through ToInt(0), so the default is a draft.
            string receiveusers = Request.Forms("ReceiveUsers");
            string subject = Request.Forms("Subject");
            string subjectcolor = Request.Forms("SubjectColor");
            string contents = Request.Forms("Contents");
            string files = Request.Forms("Files");
            string carboncopy = Request.Forms("CarbonCopy");
            string secretcopy = Request.Forms("SecretCopy");
            string id = Request.Querys("mailid");
            int state = Request.Forms("Status").ToInt(0);
            // A subject is always required, but recipients are only required when actually
            // sending, so a draft with just a subject, such as status 0 and subject "Hi", passes
            // this check.
            if (subject.IsNullOrWhiteSpace() || (state == 1 && receiveusers.IsNullOrWhiteSpace()))
            {
                return Tools.GetReturnJsonString(false, localizer["DataValidError"], null, null);
            }
            LorbeRia.Business.Mail mail = new LorbeRia.Business.Mail();
            MailOutBox mailoutBox = null;
            bool isaddmail = false;
            // A valid mailid reopens an existing outbox item, normally a draft being edited. If it
            // belongs to another user the request is rejected; if the id parses but no row exists,
            // mailoutBox stays null and a new mail is created below.
            if (id.IsGuid(out Guid guid))
            {
                mailoutBox = mail.GetMailOutBox(guid);
                if (mailoutBox != null && mailoutBox.UserId != Current.GetUserId(Request))
                {
                    return Tools.GetReturnJsonString(false, localizer["DataValidError"], null, null);
                }
            }
            if (mailoutBox == null)
            {
                // A new mail gets fresh ids for both the outbox row and its separate content row.
                // isaddmail tells mail.Send whether to insert rather than update.
                isaddmail = true;
                mailoutBox = new MailOutBox
                {
                    Id = GuidExtensions.NewGuid(),
                    ContentsId = GuidExtensions.NewGuid()
                };
            }

            // The content record reuses the outbox's ContentsId, so editing an existing draft
            // overwrites its existing content row instead of creating a second one.
            MailContent mailcontents = new MailContent
            {
                Id = mailoutBox.ContentsId,
                Contents = contents,
                Files = files
            };
            mailoutBox.ReceiveUsers = receiveusers;
            mailoutBox.SendDateTime = DateExtensions.Now;
            mailoutBox.Status = state;
            mailoutBox.Subject = subject.Trim();
            // Blank optional fields are stored as null rather than empty strings, and the subject
            // is trimmed, so later reads can test them uniformly.
            mailoutBox.SubjectColor = subjectcolor.IsNullOrWhiteSpace() ? null : subjectcolor;
            mailoutBox.CarbonCopy = carboncopy.IsNullOrWhiteSpace() ? null : carboncopy;
            mailoutBox.SecretCopy = secretcopy.IsNullOrWhiteSpace() ? null : secretcopy;
            mailoutBox.UserId = Current.GetUserId(Request);

            mail.Send(mailoutBox, mailcontents, isaddmail);
            // The message reads "Save" plus "Successfully" for drafts and "Send" plus
            // "Successfully" otherwise. Only a draft returns its id, so the client can keep
            // editing the same record; a sent mail returns an empty id.
            return Tools.GetReturnJsonString(true, ((state == 0) ? localizer["Save"].Value : localizer["Send"].Value) + localizer["Successfully"].Value, null, new JObject { { "id", (state == 0) ? mailoutBox.Id.ToString() : "" } });
        }

        [HttpPost("GetInBox"), ApiValidate]
        /// <summary>
        /// 收件箱
        /// </summary>
        public string GetInBox()
        {
            string subject = Request.Forms("Subject");
            string time1 = Request.Forms("SendDateTime1");
            string time2 = Request.Forms("SendDateTime2");
            // Page number defaults to 1; a missing size is passed to the pager as int.MinValue
            // unchanged.
            int number = Request.Forms("number").ToInt(1);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            // The default order lists unread mail first (IsRead ascending), then the newest within
            // each group.
            if (order.IsNullOrWhiteSpace()) { order = "IsRead asc,SendDateTime desc"; }
            Guid userid = Current.GetUserId(Request);
            DataTable dt = new LorbeRia.Business.Mail().GetMailInBoxPagerList(out int totalnumber, size, number, userid, subject, "", time1, time2, order);
            LorbeRia.Business.User bllUser = new LorbeRia.Business.User();
            JArray array = new JArray();
            foreach (DataRow row in dt.Rows)
            {
                StringBuilder tmp = new StringBuilder();
                // Labels are prepended to the subject. An unread copy can carry two labels, for
                // example IsRead 0 and MailType 3 produce the NoRead span, then the Secretcopy
                // span, then the subject.
                if (row["IsRead"].ToString().ToInt(0) == 0)
                {
                    tmp.Append("<span class=\"roadui_new\">" + localizer["NoRead"] + "</span>");
                }
                if (row["MailType"].ToString().ToInt(0) == 2)
                {
                    tmp.Append("<span class=\"roadui_new\">" + localizer["Copyfor"] + "</span>");
                }
                if (row["MailType"].ToString().ToInt(0) == 3)
                {
                    tmp.Append("<span class=\"roadui_new\">" + localizer["Secretcopy"] + "</span>");
                }
                tmp.Append(GetSubjectHtml(row));
                // SendUserId is replaced by a display string: the sender's name followed by a grey
                // span holding their main organisation HTML, so the client never sees the raw id
                // here.
                JObject obj = new JObject
                {
                    { "Id", row["Id"].ToString() },
                    { "Subject",tmp.ToString() },
                    { "SendUserId", bllUser.GetName(row["SendUserId"].ToString().ToGuid()) + "<span style=\"color:#999;\">-" + bllUser.GetOrganizeMainShowHtml(row["SendUserId"].ToString().ToGuid(), false) + "</span>" },
                    { "SendDateTime", row["SendDateTime"].ToString().ToDateTime().ToShortDateTimeString() }
                };
                array.Add(obj);
            }
            // Every list endpoint returns this shape: "total" is the full match count from the
            // pager's out parameter and "rows" holds only the current page.
            JObject result = new JObject
            {
                { "total",totalnumber }
            };
            result.Add("rows", array);
            return Tools.GetReturnJsonString(0, "", null, result);
        }

        [HttpGet("GetInMail"), ApiValidate]
        /// <summary>
        /// 获取收件邮件详细信息
        /// </summary>
        public string GetInMail()
        {
            string id = Request.Querys("mailid");
            string serverurl = Request.Querys("serverurl");
            LorbeRia.Business.Mail bllMail = new LorbeRia.Business.Mail();
            LorbeRia.Model.MailInBox model = bllMail.GetMailInBox(id.ToGuid());
            // Mail addressed to another user is treated exactly as if it did not exist, so the
            // caller cannot tell the two cases apart.
            if (model != null && model.UserId != Current.GetUserId(Request))
            {
                model = null;
            }
            JObject jObject = model.ToJObject();
            if (model != null)
            {
                LorbeRia.Business.User bllUser = new LorbeRia.Business.User();
                // Opening a message for the first time marks it read, so the read state changes as
                // a side effect of this GET.
                if (model.IsRead == 0)
                {
                    bllMail.UpdateIsRead(model.Id, 1, true);
                }
                MailOutBox mailOutBox = bllMail.GetMailOutBox(model.OutBoxId);
                // The sender name and organisation are joined with full-width parentheses, unlike
                // the list view, which uses a grey span.
                jObject.Add("SendUserName", bllUser.GetName(model.SendUserId) + "（" + bllUser.GetOrganizeMainShowHtml(model.SendUserId, false) + "）");
                // Carbon copy names come from the originating outbox row; the secret copy list is
                // not added here, so an inbox reader never sees it. A missing outbox row gives an
                // empty string.
                jObject.Add("CarbonCopyName", mailOutBox == null ? "" : new LorbeRia.Business.Organize().GetNamesAndRelation(mailOutBox.CarbonCopy, "、", false));
                MailContent mailContent = bllMail.GetMailContent(model.ContentsId);
                if (mailContent != null)
                {
                    jObject.Add("Contents", mailContent.Contents);
                    // Attachment data is expanded into display entries with GetFileShowArray,
                    // using the storage root and the client-supplied serverurl.
                    jObject.Add("Files", new LorbeRia.Business.FileManage().GetFileShowArray(mailContent.Files, LorbeRia.Business.FileManage.RootPath, serverurl));
                }
                // This overwrites the SendDateTime already serialised by ToJObject with the short
                // display format.
                jObject["SendDateTime"] = model.SendDateTime.ToShortDateTimeString();

            }
            return Tools.GetReturnJsonString(0, "", null, jObject);
        }

        [HttpPost("GetOutBox"), ApiValidate]
        /// <summary>
        /// 发件箱
        /// </summary>
        public string GetOutBox()
        {
            string subject = Request.Forms("Subject");
            string time1 = Request.Forms("SendDateTime1");
            string time2 = Request.Forms("SendDateTime2");
            // status selects which outbox records are listed and defaults to 1; it is passed as
            // the pager's last argument.
            int status = Request.Forms("status").ToInt(1);
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            // The outbox and deleted box sort newest first by default, because they have no read
            // state to group by.
            if (order.IsNullOrWhiteSpace()) { order = "SendDateTime desc"; }
            Guid userid = Current.GetUserId(Request);
            DataTable dt = new LorbeRia.Business.Mail().GetMailOutBoxPagerList(out int totalnumber, size, number, userid, subject, time1, time2, order, status);
            LorbeRia.Business.Organize bllOrganize = new LorbeRia.Business.Organize();
            JArray array = new JArray();
            foreach (DataRow row in dt.Rows)
            {
                string substr = GetSubjectHtml(row);
                JObject obj = new JObject
                {
                    { "Id", row["Id"].ToString() },
                    { "Subject",  substr },
                    { "ReceiveUsers", bllOrganize.GetNames(row["ReceiveUsers"].ToString(), "、", 0, null) },
                    { "SendDateTime", row["SendDateTime"].ToString().ToDateTime().ToShortDateTimeString() }
                };
                array.Add(obj);
            }
            JObject result = new JObject
            {
                { "total",totalnumber }
            };
            result.Add("rows", array);
            return Tools.GetReturnJsonString(0, "", null, result);
        }

        [HttpPost("GetDelete"), ApiValidate]
        /// <summary>
        /// 回收站
        /// </summary>
        public string GetDelete()
        {
            string subject = Request.Forms("Subject");
            string time1 = Request.Forms("SendDateTime1");
            string time2 = Request.Forms("SendDateTime2");
            int number = Request.Forms("number").ToInt(1);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace()) { order = "SendDateTime desc"; }
            Guid userid = Current.GetUserId(Request);
            // The deleted-box list uses the same parameters as the inbox, except that an explicit
            // string.Empty takes the slot the inbox fills with "".
            DataTable dt = new LorbeRia.Business.Mail().GetMailDeletedBoxPagerList(out int totalnumber, size, number, userid, subject, string.Empty, time1, time2, order);
            LorbeRia.Business.User bllUser = new LorbeRia.Business.User();
            JArray array = new JArray();
            foreach (DataRow row in dt.Rows)
            {
                string substr = GetSubjectHtml(row);
                JObject obj = new JObject
                {
                    { "Id", row["Id"].ToString()},
                    { "Subject", substr},
                    { "SendUserId", bllUser.GetName(row["SendUserId"].ToString().ToGuid()) + "<span style=\"color:#999;\">-" + bllUser.GetOrganizeMainShowHtml(row["SendUserId"].ToString().ToGuid(), false) + "</span>" },
                    { "SendDateTime", row["SendDateTime"].ToString().ToDateTime().ToShortDateTimeString() }
                };
                array.Add(obj);
            }
            JObject result = new JObject
            {
                { "total",totalnumber }
            };
            result.Add("rows", array);
            return Tools.GetReturnJsonString(0, "", null, result);
        }

        [HttpGet("GetOutMail"), ApiValidate]
        /// <summary>
        /// 获取发件箱内容
        /// </summary>
        public string GetOutMail()
        {
            string id = Request.Querys("mailid");
            string serverurl = Request.Querys("serverurl");
            LorbeRia.Business.Mail bllMail = new LorbeRia.Business.Mail();
            LorbeRia.Business.Organize bllOrg = new LorbeRia.Business.Organize();
            MailOutBox model = bllMail.GetMailOutBox(id.ToGuid());
            // Only the sender may view an outbox item; anyone else gets the same result as a
            // missing id.
            if (model != null && model.UserId != Current.GetUserId(Request))
            {
                model = null;
            }
            JObject jObject = model.ToJObject();
            if (model != null)
            {
                LorbeRia.Business.User bllUser = new LorbeRia.Business.User();
                // The sender view resolves all three recipient lists, secret copy included, and
                // uses GetNamesAndRelation for the copy lists but GetNames for the main receivers.
                jObject.Add("ReceiveUserName", bllOrg.GetNames(model.ReceiveUsers, "、", 0, null));
                jObject.Add("CarbonCopyName", bllOrg.GetNamesAndRelation(model.CarbonCopy, "、", false));
                jObject.Add("SecretCopyName", bllOrg.GetNamesAndRelation(model.SecretCopy, "、", false));
                // Withdraw is reported as 1 or 0 according to bllMail.IsWithdraw, so the client
                // can decide whether to offer the withdraw action.
                jObject.Add("Withdraw", bllMail.IsWithdraw(model) ? 1 : 0);
                jObject.Add("SendUserName", bllUser.GetName(model.UserId) + "（" + bllUser.GetOrganizeMainShowHtml(model.UserId, false) + "）");
                MailContent mailContent = bllMail.GetMailContent(model.ContentsId);
                if (mailContent != null)
                {
                    jObject.Add("Contents", mailContent.Contents);
                    jObject.Add("Files", new LorbeRia.Business.FileManage().GetFileShowArray(mailContent.Files, LorbeRia.Business.FileManage.RootPath, serverurl));
                }
                jObject["SendDateTime"] = model.SendDateTime.ToShortDateTimeString();
            }
            return Tools.GetReturnJsonString(0, "", null, jObject);
        }

        [HttpGet("GetSendMail"), ApiValidate]
        /// <summary>
        /// 转发或回复邮件
        /// </summary>
        public string GetSendMail()
        {
            string id = Request.Querys("mailid");
            string type = Request.Querys("type");
            string serverurl = Request.Querys("serverurl");

            LorbeRia.Business.Mail bllMail = new LorbeRia.Business.Mail();
            JObject result = new JObject();
            // type "0" reloads one of the caller's own outbox items with every field as stored, so
            // it can be edited and sent again.
            if ("0".Equals(type))
            {
                MailOutBox mailOutBox = bllMail.GetMailOutBox(id.ToGuid());
                if (mailOutBox != null && mailOutBox.UserId == Current.GetUserId(Request))
                {
                    result.Add("ReceiveUsers", mailOutBox.ReceiveUsers);
                    result.Add("CarbonCopy", mailOutBox.CarbonCopy);
                    result.Add("SecretCopy", mailOutBox.SecretCopy);
                    result.Add("Subject", mailOutBox.Subject);
                    result.Add("SubjectColor", mailOutBox.SubjectColor);
                    MailContent model = bllMail.GetMailContent(mailOutBox.ContentsId);
                    if (model != null)
                    {

                        result.Add("Contents", model.Contents);
                        result.Add("Files", model.Files);
                    }

                }
            }
            else if ("1".Equals(type) || "2".Equals(type))
            {
                MailInBox mailInBox = bllMail.GetMailInBox(id.ToGuid());
                if (mailInBox != null && mailInBox.UserId == Current.GetUserId(Request))
                {
                    // A reply is addressed back to the original sender, using the "u_" prefix plus
                    // the sender's id as the recipient token; a forward starts with no recipients.
                    result.Add("ReceiveUsers", "1".Equals(type) ? "u_" + mailInBox.SendUserId.ToString() : "");
                    result.Add("CarbonCopy", "");
                    result.Add("SecretCopy", "");
                    // The localized "Reply" or "Forward" label is prefixed to the original subject
                    // with no separator added here.
                    result.Add("Subject", ("1".Equals(type) ? localizer["Reply"].Value : localizer["Forward"].Value) + mailInBox.Subject);
                    result.Add("SubjectColor", mailInBox.SubjectColor);
                    MailContent model = bllMail.GetMailContent(mailInBox.ContentsId);
                    if (model != null)
                    {
                        // The new body opens with an empty paragraph for the user to type into,
                        // followed by a bordered quote of the original: a header line, then
                        // sender, addressee and received time, then the old contents.
                        string tmpContents = "<p></p>" + "<div style=\"padding:4px 10px;margin-bottom:8px;border:1px solid #d9d9d9;border-radius:5px;\">" +
                                        "<div style=\"padding:5px 0;\">------------------" + localizer["OldEmail"] + "------------------</div>" +
                                        "<div>" + localizer["Sender"] + "：" + new LorbeRia.Business.User().GetName(mailInBox.SendUserId) + " (" + new LorbeRia.Business.User().GetOrganizeMainShowHtml(mailInBox.SendUserId, false) + ")&nbsp;&nbsp;&nbsp;&nbsp;" + localizer["Addressee"] + "：" + new LorbeRia.Business.User().GetName(mailInBox.UserId) + "（" + new LorbeRia.Business.User().GetOrganizeMainShowHtml(mailInBox.UserId, false) + "）&nbsp;&nbsp;&nbsp;&nbsp;" + localizer["ReceivingTime"] + "：" + mailInBox.SendDateTime.ToShortDateTimeString() + "</div>" +
                                        model.Contents +
                                        (model.Files.IsNullOrWhiteSpace() ? string.Empty : "<div>" + localizer["Accessories"] + "：" + model.Files.ToVueFilesShowString(true, true, serverurl) + "</div>") +
                                        "</div>";
                        result.Add("Contents", tmpContents);
                    }
                }
            }
            return Tools.GetReturnJsonString(0, "", null, result);
        }

        [HttpGet("GetDeleteMail"), ApiValidate]
        /// <summary>
        /// 获取删除邮件
        /// </summary>
        public string GetDeleteMail()
        {
            string id = Request.Querys("mailid");
            string serverurl = Request.Querys("serverurl");
            LorbeRia.Business.Mail bllMail = new LorbeRia.Business.Mail();
            MailDeletedBox model = bllMail.GetMailDeletedBox(id.ToGuid());
            // The deleted-box record is serialised first, and the display fields below are only
            // added when the record exists.
            JObject jObject = model.ToJObject();
            if (model != null)
            {
                LorbeRia.Business.User bllUser = new LorbeRia.Business.User();
                jObject.Add("SendUserName", bllUser.GetName(model.SendUserId) + "（" + bllUser.GetOrganizeMainShowHtml(model.SendUserId, false) + "）");
                MailContent mailContent = bllMail.GetMailContent(model.ContentsId);
                if (mailContent != null)
                {
                    jObject.Add("Contents", mailContent.Contents);
                    jObject.Add("Files", new LorbeRia.Business.FileManage().GetFileShowArray(mailContent.Files, LorbeRia.Business.FileManage.RootPath, serverurl));
                }
                // As in the other detail views, the raw SendDateTime is replaced by its short
                // display string.
                jObject["SendDateTime"] = model.SendDateTime.ToShortDateTimeString();
            }
            return Tools.GetReturnJsonString(0, "", null, jObject);
        }

        [HttpGet("Withdraw"), ApiValidate]
        /// <summary>
        /// 撤回邮件
        /// </summary>
        public string Withdraw()
        {
            string id = Request.Querys("mailid");
            // A malformed id gets its own "EmailIdError" message, separate from the ownership
            // failure below.
            if (!id.IsGuid(out Guid gid))
            {
                return Tools.GetReturnJsonString(false, localizer["EmailIdError"], null, null);
            }
            var bllMail = new LorbeRia.Business.Mail();
            var outBox = bllMail.GetMailOutBox(gid);
            // Only the sender of an existing outbox item may withdraw it; a missing item and
            // another user's item return the same error.
            if (outBox == null || outBox.UserId != Current.GetUserId(Request))
            {
                return Tools.GetReturnJsonString(false, localizer["DataValidError"], null, null);
            }
            // The success or failure message depends only on the boolean returned by
            // bllMail.Withdraw.
            if (bllMail.Withdraw(gid))
            {
                return Tools.GetReturnJsonString(true, localizer["WithdrawSuccessfully"], null, null);
            }
            return Tools.GetReturnJsonString(false, localizer["WithdrawFailed"], null, null);
        }

        [HttpPost("RemoveOut"), ApiValidate]
        /// <summary>
        /// 删除邮件
        /// </summary>
        public string RemoveOut()
        {
            LorbeRia.Business.Mail bllMail = new LorbeRia.Business.Mail();
            string ids = Request.Forms("ids");
            // ids is a comma-separated list. Each entry is handled independently, so one bad id
            // does not stop the others.
            foreach (string id in ids.Split(','))
            {
                // When the outbox item is missing, the null-conditional gives a null id that
                // compares unequal to the user id, so missing ids and other users' ids are skipped
                // silently.
                if (id.IsGuid(out Guid gid) && bllMail.GetMailOutBox(gid)?.UserId == Current.GetUserId(Request))
                {
                    bllMail.DeleteMailOutBox(gid);
                }
            }
            // The success message is returned whatever number of items, including none, were
            // actually deleted.
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"], null, null);
        }

        [HttpPost("RemoveIn"), ApiValidate]
        /// <summary>
        /// 删除邮件
        /// </summary>
        public string RemoveIn()
        {
            LorbeRia.Business.Mail bllMail = new LorbeRia.Business.Mail();
            string ids = Request.Forms("ids");
            // The form "status" value, default 0, is forwarded unchanged to DeleteMailInBox for
            // every id in the list.
            int tmpStatus = Request.Forms("status").ToInt(0);
            foreach (string id in ids.Split(','))
            {
                if (id.IsGuid(out Guid gid))
                {
                    bllMail.DeleteMailInBox(gid, tmpStatus);
                }
            }
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"], null, null);
        }

        [HttpPost("MarkAsRead"), ApiValidate]
        /// <summary>
        /// 设为已读
        /// </summary>
        public string MarkAsRead()
        {
            LorbeRia.Business.Mail bllMail = new LorbeRia.Business.Mail();
            string ids = Request.Forms("ids");
            foreach (string id in ids.Split(','))
            {
                if (id.IsGuid(out Guid gid))
                {
                    MailInBox model = bllMail.GetMailInBox(gid);
                    // Only unread items are updated, so mail that is already read causes no write.
                    if (model != null && model.IsRead != 1)
                    {
                        bllMail.UpdateIsRead(gid, 1, true);
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["MarkSuccessfully"], null, null);
        }

        [HttpPost("Recovery"), ApiValidate]
        /// <summary>
        /// 恢复邮件
        /// </summary>
        public string Recovery()
        {
            // Each well-formed id in the comma-separated list is passed to RecoveryMailDeletedBox;
            // malformed entries are skipped and success is reported regardless.
            string Ids = Request.Forms("ids");
            LorbeRia.Business.Mail bllMail = new LorbeRia.Business.Mail();
            foreach (string id in Ids.Split(','))
            {
                if (id.IsGuid(out Guid gid))
                {
                    bllMail.RecoveryMailDeletedBox(gid);
                }
            }
            return Tools.GetReturnJsonString(true, localizer["RecoverySuccessfully"], null, null);
        }

        [HttpPost("RemoveDelete"), ApiValidate]
        /// <summary>
        /// 彻底删除邮件
        /// </summary>
        public string RemoveDelete()
        {
            LorbeRia.Business.Mail bllMail = new LorbeRia.Business.Mail();
            string ids = Request.Forms("ids");
            foreach (string id in ids.Split(','))
            {
                if (id.IsGuid(out Guid gid))
                {
                    // The deleted-box record is loaded first because DeleteMailDeletedBox takes
                    // the whole model rather than an id; ids with no record are skipped.
                    MailDeletedBox model = bllMail.GetMailDeletedBox(gid);
                    if (model != null)
                    {
                        bllMail.DeleteMailDeletedBox(model);
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"], null, null);
        }
    }
}
