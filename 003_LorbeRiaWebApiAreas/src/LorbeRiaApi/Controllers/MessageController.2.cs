/*
 * Handles messaging for the signed-in user: sending a message, listing sent messages with filters
 * and paging, listing recipients with their read state, reading one message, marking messages
 * read, and deleting. The user comes from Current.GetUser or Current.GetUserId on the request in
 * each action, and each action creates its own business objects. The list actions turn DataTable
 * rows into JSON rows, where some display fields contain HTML fragments, and wrap them with a
 * total count.
 */
using Microsoft.AspNetCore.Mvc;
using LorbeRia.Model;
using LorbeRia.Business;
using LorbeRia.Utility;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using Microsoft.Extensions.Localization;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 消息控制器
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class MessageController : ControllerBase
    {
        /// <summary>
        /// 语言编码
        /// </summary>
        private readonly IStringLocalizer<MessageController> localizer;
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_localizer"></param>
        /// <returns></returns>
        public MessageController(IStringLocalizer<MessageController> _localizer)
        {
            // Keeps the localizer used for validation, send, mark and delete messages and for the
            // send-type text.
            localizer = _localizer;
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        /// <returns></returns>
        [HttpPost("Send")]
        [ApiValidate]
        public string Send()
        {
            string ids = Request.Forms("ReceiverIdString");
            string type = Request.Forms("SendType");
            string content = Request.Forms("Contents");
            // Receivers, send type and content are all required. Any blank one stops the send with
            // ValidEmpty.
            if (ids.IsNullOrWhiteSpace() || type.IsNullOrWhiteSpace() || content.IsNullOrWhiteSpace())
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["ValidEmpty"]);
            }
            Model.User user = Current.GetUser(Request);
            // Sender details come from the current user, the time from DateExtensions.Now, and
            // Type is fixed at 1 for messages sent here.
            var msg = new Model.Message
            {
                Contents = content,
                Id = LorbeRia.Utility.GuidExtensions.NewGuid(),
                ReceiverIdString = ids,
                SenderId = user.Id,
                SenderName = user.Name,
                SendType = type,
                SendTime = DateExtensions.Now,
                Type = 1,
            };
            var result = new Business.Message().VueSend(msg);
            // VueSend returns "1" on success. Any other string is treated as failure and returned
            // as the message text.
            return LorbeRiaCommon.Tools.GetReturnJsonString("1".Equals(result), "1".Equals(result) ? localizer["SendSuccessfully"] : result);
        }
        /// <summary>
        /// 获取消息列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetMessageList")]
        [ApiValidate]
        public string GetMessageList()
        {
            string content = Request.Forms("Contents");
            string time1 = Request.Forms("SendTime1");
            string time2 = Request.Forms("SendTime2");
            string status = Request.Forms("status");
            // The page number defaults to 1. A missing page size becomes int.MinValue and is
            // passed on unchanged.
            int pageIndex = Request.Forms("number").ToInt(1);
            int pageSize = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            {
                // Newest messages come first unless the client sends its own order.
                order = "SendTime desc";
            }
            var userId = Current.GetUserId(Request);
            var business = new Business.Message();
            // Filters by the current user's id as a string, plus content, the time range and
            // status. totalCount comes back through the out parameter for the pager.
            var dt = business.GetSendList(out int totalCount, pageSize, pageIndex, userId.ToString(), content, time1, time2, status, order);
            JArray jArray = new JArray();
            foreach (System.Data.DataRow row in dt.Rows)
            {
                // Contents has its HTML stripped. SenderName gets a grey span with the sender's
                // main organize text when SenderId parses as a GUID. SendType is turned into text
                // with the localizer, and LinkUrl is taken from the Files column.
                JObject jObj = new JObject
                {
                    {"Id", row["Id"].ToString() },
                    { "Contents",row["Contents"].ToString().RemoveHTML()},
                    { "SenderName",row["SenderName"].ToString()+(row["SenderId"].ToString().IsGuid(out Guid senderId)?("<span style=\"color:#999;\">-"+new Business.User().GetOrganizeMainShowHtml(senderId,false)+"</span>"):"") },
                    { "SendType",business.GetSendTypeString(row["SendType"].ToString(), localizer) },
                    { "SendTime",row["SendTime"].ToString().ToDateTime().ToShortDateTimeString()},
                    { "LinkUrl",row["Files"].ToString() },
                    { "Type",row["Type"].ToString()}
                };
                jArray.Add(jObj);
            }
            JObject json = new JObject
            {
                { "total",totalCount }
            };
            // The reply has the shape {total, rows}, where total is the full match count, not the
            // number of rows on the page.
            json.Add("rows", jArray);
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 获取读取用户列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetMessageUserList")]
        [ApiValidate]
        public string GetMessageUserList()
        {
            string id = Request.Forms("msgid");
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            {
                order = "IsRead asc";
            }
            var user = new Business.User();
            var messageUser = new Business.MessageUser();
            // Requests page 1 with a size of 100000, so in practice all recipients come back in
            // one page.
            var dt = messageUser.GetReadUserList(out int totalCount, 100000, 1, id, order);
            JArray jArray = new JArray();
            // Row ids are just positions 0, 1, 2 and so on, since a recipient row has no id of its
            // own here.
            int num = 0;
            foreach (System.Data.DataRow row in dt.Rows)
            {
                // The UserId field holds a display name plus organize HTML rather than an id.
                // ReadTime shows a short date when it parses, and otherwise a disabled-status span
                // marking the message unread.
                JObject jObj = new JObject
                {
                    {"Id",(num++).ToString() },
                    {"UserId", user.GetName(row["UserId"].ToString().ToGuid())+"<span style=\"color:#999;\"> - "+ user.GetOrganizeMainShowHtml(row["UserId"].ToString().ToGuid(),false) +"</span>" },
                    {"ReadTime",row["ReadTime"].ToString().IsDateTime(out System.DateTime readTime)?readTime.ToShortDateTimeString():"<span class=\"roadui_liststatus roadui_liststatusdisabled\">未读</span>"}
                };
                jArray.Add(jObj);
            }
            JObject json = new JObject
            {
                { "total",totalCount }
            };
            json.Add("rows", jArray);
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 获取消息
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetMessage")]
        [ApiValidate]
        public string GetMessage()
        {
            string msgId = Request.Querys("msgid");
            // type defaults to 0. Only type 1 marks the message as read for the current user while
            // fetching it.
            int type = Request.Querys("type").ToInt(0);
            var msg = new Business.Message().Get(msgId.ToGuid());
            JObject json = new JObject();
            // When no message is found, the reply is code 0 with an empty object.
            if (msg != null)
            {
                if (type == 1)
                {
                    new Business.MessageUser().UpdateIsRead(msg.Id, Current.GetUserId(Request));
                }
                // The sender's organize text is added in full-width parentheses only when SenderId
                // has a value.
                json.Add("SenderName", msg.SenderName + (msg.SenderId.HasValue ? "（" + new LorbeRia.Business.User().GetOrganizeMainShowHtml(msg.SenderId.Value, false) + "）" : ""));
                json.Add("SendTime", msg.SendTime.ToShortDateTimeString());
                json.Add("Contents", msg.Contents);
            }
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 将消息标记为已读状态
        /// </summary>
        /// <returns></returns>
        [HttpGet("MarkAsReadOne")]
        [ApiValidate]
        public string MarkAsReadOne()
        {
            string id = Request.Querys("id");
            // A non-GUID id returns IdError without touching any read state.
            if (!id.IsGuid(out System.Guid guid))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["IdError"]);
            }
            var business = new Business.MessageUser();
            // Marks only the given message as read, and only for the current user.
            business.UpdateIsRead(guid, Current.GetUserId(Request));
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, localizer["MarkSuccessfully"]);
        }

        /// <summary>
        /// 设置为已读标记
        /// </summary>
        /// <returns></returns>
        [HttpGet("MarkAsRead")]
        [ApiValidate]
        public string MarkAsRead()
        {
            var business = new Business.MessageUser();
            // Marks every message of the current user as read in one call.
            business.UpdateAllIsRead(Current.GetUserId(Request));
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, localizer["MarkSuccessfully"]);
        }

        /// <summary>
        /// 删除消息
        /// </summary>
        /// <returns></returns>
        [HttpPost("Delete")]
        [ApiValidate]
        public string Delete()
        {
            string id = Request.Forms("ids");
            List<System.Guid> ids = new List<System.Guid>();
            // Entries that are not GUIDs are dropped. Delete still runs with an empty list when
            // none are valid, and it is scoped to the current user.
            foreach (var _id in id.Split(','))
            {
                if (_id.IsGuid(out System.Guid guid))
                {
                    ids.Add(guid);
                }
            }
            var business = new LorbeRia.Business.Message();
            business.Delete(ids, Current.GetUserId(Request));
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"]);
        }

    }
}
