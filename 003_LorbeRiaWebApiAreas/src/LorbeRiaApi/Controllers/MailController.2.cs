/*
 * Serves the mail endpoints under this controller's route: saving drafts and sending, paged lists
 * of the inbox, outbox and deleted box, detail views, prefilled reply and forward forms, withdraw,
 * delete, mark-as-read and restore. Each action reads form or query values from Request, gets the
 * caller through Current.GetUserId, and hands storage work to a new Business.Mail instance. Names
 * for display come from Business.User and Business.Organize. Box records point to a separate
 * MailContent through ContentsId, so the body and files are loaded in a second call. Every
 * response is a JSON string from Tools.GetReturnJsonString, and its messages come from the
 * injected localizer.
 */
using System;
using System.Linq;
using System.Data;
using Microsoft.AspNetCore.Mvc;
using System.Text;
using LorbeRia.WebApi.LorbeRiaCommon;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.Model;
using Newtonsoft.Json.Linq;
using Microsoft.Extensions.Localization;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class MailController : ControllerBase
    {
        /// <summary>
        /// Supplies every message text returned to the client, looked up by key such as
        /// DataValidError or Successfully.
        /// </summary>
        private readonly IStringLocalizer<MailController> localizer;
        public MailController(IStringLocalizer<MailController> _localizer)
        {
            localizer = _localizer;
        }

        /// <summary>
        /// Creates or updates an outbox record and its content in one call; Status 0 saves a draft
        /// and any other value is reported as sent.
        /// </summary>
        [HttpPost("Send")]
        [ApiValidate]
        public string Send()
        {
            string receiveUsers = Request.Forms("ReceiveUsers");
            string subject = Request.Forms("Subject");
            string subjectColor = Request.Forms("SubjectColor");
            string contents = Request.Forms("Contents");
            string files = Request.Forms("Files");
            string carbonCopy = Request.Forms("CarbonCopy");
            string secretCopy = Request.Forms("SecretCopy");
            string mailid = Request.Querys("mailid");
            int status = Request.Forms("Status").ToInt(0);
            // Subject is always required, but receivers are only required when Status is 1, so a
            // draft can be saved with no recipients. Example: Subject "Plan", Status 1,
            // ReceiveUsers blank returns DataValidError.
            if (subject.IsNullOrWhiteSpace() || (status == 1 && receiveUsers.IsNullOrWhiteSpace()))
            {
                return Tools.GetReturnJsonString(false, localizer["DataValidError"].Value);
            }
            var mObj = new Business.Mail();
            MailOutBox outBox = null;
            bool isAdd = false;
            // mailid comes from the query string, not the form; only a valid Guid loads an
            // existing outbox record to edit, and anything else leads to a new record.
            if (mailid.IsGuid(out Guid mid)) { outBox = mObj.GetMailOutBox(mid); }
            // Editing another user's outbox record is refused with the same message as a
            // validation failure.
            if (outBox != null && outBox.UserId != Current.GetUserId(Request))
            {
                return Tools.GetReturnJsonString(false, localizer["DataValidError"].Value);
            }
            // isAdd is true only when no existing record was found, and it is passed to Send along
            // with both records.
            if (outBox == null)
            {
                isAdd = true;
                // A new record gets fresh Id and ContentsId values, while an existing one keeps
                // its ContentsId so the content keeps the same key.
                outBox = new MailOutBox() { Id = GuidExtensions.NewGuid(), ContentsId = GuidExtensions.NewGuid() };
            }
            // The content object is built new each time, carrying only the outbox's ContentsId,
            // and the form's Contents and Files replace whatever was stored.
            var content = new MailContent() { Id = outBox.ContentsId };
            content.Contents = contents;
            content.Files = files;
            outBox.ReceiveUsers = receiveUsers;
            // The send time is reset to now on every call, draft saves included.
            outBox.SendDateTime = DateExtensions.Now;
            outBox.Status = status;
            outBox.Subject = subject.Trim();
            // Blank optional fields are stored as null rather than as empty or whitespace strings.
            outBox.SubjectColor = subjectColor.IsNullOrWhiteSpace() ? null : subjectColor;
            outBox.CarbonCopy = carbonCopy.IsNullOrWhiteSpace() ? null : carbonCopy;
            outBox.SecretCopy = secretCopy.IsNullOrWhiteSpace() ? null : secretCopy;
            outBox.UserId = Current.GetUserId(Request);
            mObj.Send(outBox, content, isAdd);
            // The message joins Save or Send with Successfully. Only a draft returns its Id, which
            // can be sent back as the mailid query value to update the same draft; sent mail
            // returns an empty id.
            return Tools.GetReturnJsonString(true, (status == 0 ? localizer["Save"].Value : localizer["Send"].Value) + localizer["Successfully"].Value, data: new JObject() { { "id", status == 0 ? outBox.Id.ToString() : "" } });
        }

        [HttpPost("GetInBox")]
        [ApiValidate]
        public string GetInBox()
        {
            string subject = Request.Forms("Subject");
            string sendDateTime1 = Request.Forms("SendDateTime1");
            string sendDateTime2 = Request.Forms("SendDateTime2");

            // number defaults to 1, and size defaults to int.MinValue when missing or not a
            // number; both go to the pager unchanged.
            int number = Request.Forms("number").ToInt(1);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");

            if (order.IsNullOrWhiteSpace())
            {
                // By default, unread mail (IsRead 0) sorts ahead of read mail, and each group is
                // newest first.
                order = "IsRead asc,SendDateTime desc";
            }

            var userid = Current.GetUserId(Request);
            // An empty string fills the filter position between subject and the date range.
            var dt = new Business.Mail().GetMailInBoxPagerList(out int total, size, number, userid, subject, "", sendDateTime1, sendDateTime2, order);
            var userObj = new Business.User();
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {

                // haveFiles collects the HTML for the Subject cell: status badges first, then the
                // subject itself.
                var haveFiles = new StringBuilder();
                // IsRead 0 adds an unread badge; MailType 2 adds a copy badge and MailType 3 a
                // secret-copy badge. Example: an unread copy gets two badge spans before the
                // subject.
                if (dr["IsRead"].ToString().ToInt(0) == 0)
                {
                    haveFiles.Append("<span class=\"roadui_new\">" + localizer["NoRead"].Value + "</span>");
                }
                if (dr["MailType"].ToString().ToInt(0) == 2)
                {
                    haveFiles.Append("<span class=\"roadui_new\">" + localizer["Copyfor"].Value + "</span>");
                }
                if (dr["MailType"].ToString().ToInt(0) == 3)
                {
                    haveFiles.Append("<span class=\"roadui_new\">" + localizer["Secretcopy"].Value + "</span>");
                }


                // Subject and color are HTML-encoded before they are put into the markup. A
                // non-blank color wraps the subject in a span with that inline color.
                haveFiles.Append(dr["SubjectColor"].ToString().IsNullOrWhiteSpace() ? System.Net.WebUtility.HtmlEncode(dr["Subject"].ToString()) : "<span style=\"color:" + System.Net.WebUtility.HtmlEncode(dr["SubjectColor"].ToString()) + ";\">" + System.Net.WebUtility.HtmlEncode(dr["Subject"].ToString()) + "</span>");
                // The SendUserId field carries the sender's name plus grey organization HTML, not
                // the raw id.
                var row = new JObject() { { "Id", dr["Id"].ToString() }, {"Subject",haveFiles.ToString()}
                    , { "SendUserId",userObj.GetName( dr["SendUserId"].ToString().ToGuid())+"<span style=\"color:#999;\">-"
                    +userObj.GetOrganizeMainShowHtml( dr["SendUserId"].ToString().ToGuid())+"</span>"}
                    , { "SendDateTime",dr["SendDateTime"].ToString().ToDateTime().ToShortDateTimeString() } };

                rows.Add(row);
            }
            var data = new JObject() { { "total", total } };
            data.Add("rows", rows);
            // Returns the list shape used by every listing action here: total plus rows.
            return Tools.GetReturnJsonString(0, "", data: data);

        }

        [HttpGet("GetInMail")]
        [ApiValidate]
        public string GetInMail()
        {
            string mailid = Request.Querys("mailid");
            // serverurl is only used to build file display entries for the attachments.
            string serverUrl = Request.Querys("serverurl");
            var mObj = new Business.Mail();
            var mainBox = mObj.GetMailInBox(mailid.ToGuid());
            // An inbox record owned by another user is dropped, so none of the details below are
            // added.
            if (mainBox != null && mainBox.UserId != Current.GetUserId(Request))
            {
                mainBox = null;
            }
            // data is built before the read flag is updated, so the IsRead value returned is the
            // one read from storage.
            var data = mainBox.ToJObject();
            if (mainBox != null)
            {
                var useObj = new Business.User();
                // Opening an unread mail marks it read in storage; a mail already read causes no
                // update.
                if (mainBox.IsRead == 0)
                {
                    mObj.UpdateIsRead(mainBox.Id, 1, true);
                }
                // Carbon-copy names come from the sender's outbox record through OutBoxId; if that
                // record is gone, the name is an empty string.
                var outBox = mObj.GetMailOutBox(mainBox.OutBoxId);
                data.Add("SendUserName", useObj.GetName(mainBox.SendUserId) + "（" + useObj.GetOrganizeMainShowHtml(mainBox.SendUserId) + "）");
                data.Add("CarbonCopyName", outBox == null ? "" : new Business.Organize().GetNamesAndRelation(outBox.CarbonCopy, "、"));
                var content = mObj.GetMailContent(mainBox.ContentsId);
                if (content != null)
                {
                    data.Add("Contents", content.Contents);
                    data.Add("Files", new FileManage().GetFileShowArray(content.Files, LorbeRia.Business.FileManage.RootPath, serverUrl));
                }
                // Replaces the serialized SendDateTime with the short display format.
                data["SendDateTime"] = mainBox.SendDateTime.ToShortDateTimeString();
            }

            return Tools.GetReturnJsonString(0, data: data);
        }

        [HttpPost("GetOutBox")]
        [ApiValidate]
        public string GetOutBox()
        {
            string subject = Request.Forms("Subject");
            string sendDateTime1 = Request.Forms("SendDateTime1");
            string sendDateTime2 = Request.Forms("SendDateTime2");
            // status defaults to 1 and is passed as the last pager argument. number defaults to
            // int.MinValue here, not 1 as in the inbox list.
            int status = Request.Forms("status").ToInt(1);
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");

            if (order.IsNullOrWhiteSpace())
            {
                order = "SendDateTime desc";
            }

            var userid = Current.GetUserId(Request);
            var dt = new Business.Mail().GetMailOutBoxPagerList(out int total, size, number, userid, subject, sendDateTime1, sendDateTime2, order, status);
            var orgObj = new Business.Organize();
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                // When SubjectColor is non-blank, the subject is wrapped in a colored span;
                // otherwise the plain subject is used.
                string sub = dr["SubjectColor"].ToString().IsNullOrWhiteSpace() ? dr["Subject"].ToString() : ("<span style=\"color:" + dr["SubjectColor"].ToString() + ";\">" + dr["Subject"].ToString() + "</span>");
                // The stored receiver string is turned into names joined by "、" for display.
                var row = new JObject() { { "Id", dr["Id"].ToString() }, { "Subject", sub },
                    {"ReceiveUsers",orgObj.GetNames( dr["ReceiveUsers"].ToString(), "、") },
                    { "SendDateTime",dr["SendDateTime"].ToString().ToDateTime().ToShortDateTimeString() } };

                rows.Add(row);
            }
            var data = new JObject() { { "total", total } };
            data.Add("rows", rows);
            return Tools.GetReturnJsonString(0, "", data: data);
        }

        [HttpPost("GetDelete")]
        [ApiValidate]
        public string GetDelete()
        {
            string subject = Request.Forms("Subject");
            string sendDateTime1 = Request.Forms("SendDateTime1");
            string sendDateTime2 = Request.Forms("SendDateTime2");

            int number = Request.Forms("number").ToInt(1);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");

            if (order.IsNullOrWhiteSpace())
            {
                order = "SendDateTime desc";
            }

            var userid = Current.GetUserId(Request);
            // Uses the same argument layout as the inbox pager, with string.Empty in the extra
            // filter position.
            var dt = new Business.Mail().GetMailDeletedBoxPagerList(out int total, size, number, userid, subject, string.Empty, sendDateTime1, sendDateTime2, order);
            var userObj = new Business.User();
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {

                // Rows have the inbox shape without badges: Id, the colored subject, the sender
                // name with organization, and the short send time.
                var sub = dr["SubjectColor"].ToString().IsNullOrWhiteSpace() ? dr["Subject"].ToString() : ("<span style=\"color:" + dr["SubjectColor"].ToString() + ";\">" + dr["Subject"].ToString() + "</span>");
                var row = new JObject() { { "Id", dr["Id"].ToString() }, { "Subject", sub }
                    , { "SendUserId",userObj.GetName( dr["SendUserId"].ToString().ToGuid())+"<span style=\"color:#999;\">-"
                    +userObj.GetOrganizeMainShowHtml( dr["SendUserId"].ToString().ToGuid())+"</span>"}
                    , { "SendDateTime",dr["SendDateTime"].ToString().ToDateTime().ToShortDateTimeString() } };

                rows.Add(row);
            }
            var data = new JObject() { { "total", total } };
            data.Add("rows", rows);
            return Tools.GetReturnJsonString(0, "", data: data);
        }


        [HttpGet("GetOutMail")]
        [ApiValidate]
        public string GetOutMail()
        {
            string mailid = Request.Querys("mailid");
            string serverUrl = Request.Querys("serverurl");
            var mObj = new Business.Mail();
            var orgObj = new Business.Organize();
            var outBox = mObj.GetMailOutBox(mailid.ToGuid());
            // An outbox record owned by another user is treated as not found, and no details are
            // added.
            if (outBox != null && outBox.UserId != Current.GetUserId(Request))
            {
                outBox = null;
            }
            var data = outBox.ToJObject();
            if (outBox != null)
            {
                var useObj = new Business.User();
                // Receivers are shown as plain names, while carbon and secret copies are resolved
                // with their relations, all joined by "、".
                data.Add("ReceiveUserName", orgObj.GetNames(outBox.ReceiveUsers, "、"));
                data.Add("CarbonCopyName", orgObj.GetNamesAndRelation(outBox.CarbonCopy, "、"));
                data.Add("SecretCopyName", orgObj.GetNamesAndRelation(outBox.SecretCopy, "、"));
                // Withdraw is 1 when IsWithdraw reports the mail can be withdrawn, otherwise 0.
                data.Add("Withdraw", mObj.IsWithdraw(outBox) ? 1 : 0);
                data.Add("SendUserName", useObj.GetName(outBox.UserId) + "（" + useObj.GetOrganizeMainShowHtml(outBox.UserId) + "）");
                var content = mObj.GetMailContent(outBox.ContentsId);
                if (content != null)
                {
                    data.Add("Contents", content.Contents);
                    data.Add("Files", new FileManage().GetFileShowArray(content.Files, LorbeRia.Business.FileManage.RootPath, serverUrl));
                }
                data["SendDateTime"] = outBox.SendDateTime.ToShortDateTimeString();
            }

            return Tools.GetReturnJsonString(0, data: data);
        }

        /// <summary>
        /// Prefills the compose form. type 0 reloads an outbox record as stored, 1 builds a reply,
        /// 2 builds a forward, and any other type returns an empty object.
        /// </summary>
        [HttpGet("GetSendMail")]
        [ApiValidate]
        public string GetSendMail()
        {
            string mailid = Request.Querys("mailid");
            string type = Request.Querys("type");
            string serverUrl = Request.Querys("serverurl");
            var mObj = new Business.Mail();
            var data = new JObject();
            if ("0".Equals(type))
            {
                var outBox = mObj.GetMailOutBox(mailid.ToGuid());
                if (outBox != null)
                {
                    // Recipients and files are returned as raw stored strings, not names, so the
                    // form can be posted back to Send unchanged.
                    data.Add("ReceiveUsers", outBox.ReceiveUsers);
                    data.Add("CarbonCopy", outBox.CarbonCopy);
                    data.Add("SecretCopy", outBox.SecretCopy);
                    data.Add("Subject", outBox.Subject);
                    data.Add("SubjectColor", outBox.SubjectColor);
                    var content = mObj.GetMailContent(outBox.ContentsId);
                    if (content != null)
                    {
                        data.Add("Contents", content.Contents);
                        data.Add("Files", content.Files);
                    }
                }
            }
            else if ("1".Equals(type) || "2".Equals(type))
            {
                var mainBox = mObj.GetMailInBox(mailid.ToGuid());
                if (mainBox != null)
                {
                    // The only recipient becomes the original sender, written as their id with a
                    // u_ prefix; copy lists start empty.
                    data.Add("ReceiveUsers", "u_" + mainBox.SendUserId.ToString());
                    data.Add("CarbonCopy", "");
                    data.Add("SecretCopy", "");
                    // The subject gets the localized Reply prefix for type 1 and the Forward
                    // prefix for type 2. Example: type "1" with subject "Plan" gives Reply text
                    // followed by "Plan".
                    data.Add("Subject", (("1".Equals(type) ? localizer["Reply"].Value : localizer["Forward"].Value) + mainBox.Subject));
                    data.Add("SubjectColor", mainBox.SubjectColor);
                    var content = mObj.GetMailContent(mainBox.ContentsId);
                    if (content != null)
                    {
                        // Quotes the original mail in a bordered block: a header with sender,
                        // addressee and receive time, then the original HTML body and any
                        // attachments rendered as display HTML. The attachments go only into this
                        // quoted text and are not carried as Files.
                        string cons = "<p></p><div style=\"padding:4px 10px;margin-bottom:8px;border:1px solid #d9d9d9;border-radius:5px;\">" +
                            "<div style=\"padding:5px 0;\">------------------" + localizer["OldEmail"].Value + "------------------</div>" +
                            "<div>" + localizer["Sender"].Value + "：" + new Business.User().GetName(mainBox.SendUserId) + " (" + new Business.User().GetOrganizeMainShowHtml(mainBox.SendUserId) + ")" +
                            "&nbsp;&nbsp;&nbsp;&nbsp;" + localizer["Addressee"].Value + "：" + new Business.User().GetName(mainBox.UserId) + "（" + new Business.User().GetOrganizeMainShowHtml(mainBox.UserId) + "）" +
                            "&nbsp;&nbsp;&nbsp;&nbsp;" + localizer["ReceivingTime"].Value + "：" + mainBox.SendDateTime.ToShortDateTimeString() + "</div>" +
                            content.Contents +
                            (content.Files.IsNullOrWhiteSpace() ? string.Empty : ("<div>" + localizer["Accessories"].Value + "：" + content.Files.ToVueFilesShowString(true, true, serverUrl) + "</div>")) +
                            "</div>";
                        data.Add("Contents", cons);
                    }
                }
            }
            return Tools.GetReturnJsonString(0, data: data);
        }

        [HttpGet("GetDeleteMail")]
        [ApiValidate]
        public string GetDeleteMail()
        {
            string mailid = Request.Querys("mailid");
            string serverUrl = Request.Querys("serverurl");
            var mObj = new Business.Mail();

            // Loads the deleted-box entry by id and adds the same sender and content details as
            // the inbox view, but without changing any read flag.
            var dataObj = mObj.GetMailDeletedBox(mailid.ToGuid());
            var data = dataObj.ToJObject();
            if (dataObj != null)
            {
                var useObj = new Business.User();
                data.Add("SendUserName", useObj.GetName(dataObj.SendUserId) + "（" + useObj.GetOrganizeMainShowHtml(dataObj.SendUserId) + "）");
                var content = mObj.GetMailContent(dataObj.ContentsId);
                if (content != null)
                {
                    data.Add("Contents", content.Contents);
                    data.Add("Files", new FileManage().GetFileShowArray(content.Files, LorbeRia.Business.FileManage.RootPath, serverUrl));
                }
                data["SendDateTime"] = dataObj.SendDateTime.ToShortDateTimeString();
            }

            return Tools.GetReturnJsonString(0, data: data);
        }

        [HttpGet("Withdraw")]
        [ApiValidate]
        public string Withdraw()
        {
            string mailid = Request.Querys("mailid");
            // A mailid that is not a Guid gets its own error message, before any lookup.
            if (!mailid.IsGuid(out Guid mid))
            {
                return Tools.GetReturnJsonString(false, localizer["EmailIdError"].Value);
            }
            var mObj = new Business.Mail();
            var outBox = mObj.GetMailOutBox(mid);
            // A missing record and another user's record both return WithdrawFailed, the same
            // reply as a failed withdraw.
            if (outBox == null || outBox.UserId != Current.GetUserId(Request))
            {
                return Tools.GetReturnJsonString(false, localizer["WithdrawFailed"].Value);
            }
            var result = mObj.Withdraw(mid);
            if (result)
            {
                return Tools.GetReturnJsonString(true, localizer["WithdrawSuccessfully"].Value);
            }
            return Tools.GetReturnJsonString(false, localizer["WithdrawFailed"].Value);
        }

        [HttpPost("RemoveOut")]
        [ApiValidate]
        public string RemoveOut()
        {
            var mObj = new Business.Mail();
            string ids = Request.Forms("ids");
            // ids is a comma-separated list. Entries that are not Guids, records that are missing,
            // and records owned by other users are skipped without notice, and the reply always
            // reports success.
            foreach (var item in ids.Split(','))
            {
                if (item.IsGuid(out Guid id))
                {
                    var outBox = mObj.GetMailOutBox(id);
                    if (outBox != null && outBox.UserId == Current.GetUserId(Request))
                    {
                        mObj.DeleteMailOutBox(id);
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        [HttpPost("RemoveIn")]
        [ApiValidate]
        public string RemoveIn()
        {
            var mObj = new Business.Mail();
            string ids = Request.Forms("ids");
            // status defaults to 0 and is passed unchanged to every per-id delete call.
            int status = Request.Forms("status").ToInt(0);
            foreach (var item in ids.Split(','))
            {
                if (item.IsGuid(out Guid id))
                {
                    mObj.DeleteMailInBox(id, status);
                }
            }
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        [HttpPost("MarkAsRead")]
        [ApiValidate]
        public string MarkAsRead()
        {
            var mObj = new Business.Mail();
            string ids = Request.Forms("ids");
            foreach (var item in ids.Split(','))
            {
                if (item.IsGuid(out Guid id))
                {
                    var mail = mObj.GetMailInBox(id);
                    // Only mail whose read flag is not already 1 is updated, so marking read mail
                    // again writes nothing.
                    if (mail != null && mail.IsRead != 1)
                    {
                        mObj.UpdateIsRead(id, 1, true);
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["MarkSuccessfully"].Value);
        }


        [HttpPost("Recovery")]
        [ApiValidate]
        public string Recovery()
        {
            string ids = Request.Forms("ids");
            var mObj = new Business.Mail();
            foreach (var item in ids.Split(','))
            {
                if (item.IsGuid(out Guid id))
                {

                    // Each valid Guid is passed to RecoveryMailDeletedBox; entries that are not
                    // Guids are skipped, and the reply always reports success.
                    mObj.RecoveryMailDeletedBox(id);

                }
            }
            return Tools.GetReturnJsonString(true, localizer["RecoverySuccessfully"].Value);
        }


        [HttpPost("RemoveDelete")]
        [ApiValidate]
        public string RemoveDelete()
        {
            var mObj = new Business.Mail();
            string ids = Request.Forms("ids");
            foreach (var item in ids.Split(','))
            {
                if (item.IsGuid(out Guid id))
                {
                    // The entry is loaded first because DeleteMailDeletedBox takes the record, not
                    // its id; ids with no record are skipped.
                    var deleteBox = mObj.GetMailDeletedBox(id);
                    if (deleteBox != null)
                    {
                        mObj.DeleteMailDeletedBox(deleteBox);
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }


    }
}
