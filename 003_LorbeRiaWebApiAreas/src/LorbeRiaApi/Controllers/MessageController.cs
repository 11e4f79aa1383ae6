/*
 * Sends internal messages and serves the sender's sent-message list, the reader list for one
 * message, message content and read or delete actions, all as JSON strings. Each action reads form
 * or query values, calls the Message, MessageUser or User business objects, and wraps the result
 * with Tools.GetReturnJsonString. User identity always comes from Current for the request, never
 * from posted ids. Caller-supplied sort orders are checked against a shared pattern before they
 * reach the list queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// ** 消息
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class MessageController : ControllerBase
    {
        private readonly IStringLocalizer<MessageController> localizer;

        /// <summary>
        /// Accepts only a comma-separated list of identifiers, each optionally with dots and
        /// followed by asc or desc, case-insensitive. For example, "SendTime desc, Id" matches and
        /// "SendTime; x" does not.
        /// </summary>
        private static readonly Regex orderRegex = new Regex(@"^\s*[A-Za-z_][A-Za-z0-9_\.]*(\s+(asc|desc))?(\s*,\s*[A-Za-z_][A-Za-z0-9_\.]*(\s+(asc|desc))?)*\s*$", RegexOptions.IgnoreCase);

        public MessageController(IStringLocalizer<MessageController> _localizer)
        {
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
            var ReceiverIdString = Request.Forms("ReceiverIdString");
            var SendType = Request.Forms("SendType");
            var Contents = Request.Forms("Contents");
            // All three fields must be non-blank, or the request fails with the "ValidEmpty"
            // message before any user lookup.
            if (ReceiverIdString.IsNullOrWhiteSpace() || SendType.IsNullOrWhiteSpace() || Contents.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, ((IStringLocalizer)localizer)["ValidEmpty"].Value);
            }

            var loginUser = Current.GetUser(Request);
            var model = new Model.Message
            {
                Contents = Contents,
                Id = GuidExtensions.NewGuid(),
                ReceiverIdString = ReceiverIdString,
                SenderId = loginUser.Id,
                SenderName = loginUser.Name,
                SendType = SendType,
                SendTime = DateExtensions.Now,
                Type = 1
            };
            var msg = new Message();
            var code = msg.VueSend(model, null, "", null);
            // VueSend reports success as the string "1". Any other returned string is passed to
            // the client unchanged as the error text.
            return Tools.GetReturnJsonString("1".Equals(code), "1".Equals(code) ? ((IStringLocalizer)localizer)["SendSuccessfully"].Value : code);
        }


        /// <summary>
        /// 获取送达消息列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetMessageList")]
        [ApiValidate]
        public string GetMessageList()
        {
            var contents = Request.Forms("Contents");
            var sendTime1 = Request.Forms("SendTime1");
            var sendTime2 = Request.Forms("SendTime2");
            var status = Request.Forms("status");
            var pageNum = Request.Forms("number").ToInt(1);
            // A missing page number defaults to 1. A missing size becomes int.MinValue, and
            // GetSendList decides what that means.
            var pageSize = Request.Forms("size").ToInt(int.MinValue);
            var orderBy = Request.Forms("order");
            // A blank order or one failing orderRegex is replaced by "SendTime desc" and never
            // rejected.
            if (orderBy.IsNullOrWhiteSpace() || !orderRegex.IsMatch(orderBy))
            {
                orderBy = "SendTime desc";
            }

            var userId = Current.GetUserId(Request);
            var messageBll = new Message();
            var dt = messageBll.GetSendList(out int rowCount, pageSize, pageNum, userId.ToString(), contents, sendTime1, sendTime2, status, orderBy);
            JArray jArray = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                var json = new JObject
                {
                    {"Id", dr["Id"].ToString()},
                    {"Contents" , dr["Contents"].ToString().RemoveHTML()},
                    {"SenderName" , dr["SenderName"].ToString() +(dr["SenderId"].ToString().IsGuid(out var senderId) ? "<span style=\"color:#999;\">-" +new User().GetOrganizeMainShowHtml(senderId,false)+"</span>" : "")},
                    {"SendType", messageBll.GetSendTypeString(dr["SendType"].ToString(),this.localizer)},
                    {"SendTime",dr["SendTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    {"LinkUrl" , dr["Files"].ToString()},
                    {"Type", dr["Type"].ToString()}
                };
                jArray.Add(json);
            }
            // "total" comes from the out count of the query, not from the number of rows on this
            // page.
            var jsonObj = new JObject { { "total", rowCount } };
            jsonObj.Add("rows", jArray);
            return Tools.GetReturnJsonString(0, "", null, jsonObj);
        }

        /// <summary>
        /// 获取消息接收者列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetMessageUserList")]
        [ApiValidate]
        public string GetMessageUserList()
        {
            var msgid = Request.Forms("msgid");
            var orderBy = Request.Forms("order");
            if (orderBy.IsNullOrWhiteSpace() || !orderRegex.IsMatch(orderBy))
            {
                orderBy = "IsRead asc";
            }
            var userBll = new User();
            var msgUserBll = new MessageUser();
            // Loads up to 100000 readers as a single first page. The returned total still comes
            // from the query.
            var dt = msgUserBll.GetReadUserList(out int rowCount, 100000, 1, msgid, orderBy);
            var jarray = new JArray();
            var i = 0;
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                var json = new JObject
                {
                    {"Id",(i++).ToString()},
                    {"UserId",userBll.GetName( dr["UserId"].ToString().ToGuid() )+"<span style=\"color:#999;\"> - " + userBll.GetOrganizeMainShowHtml( dr["UserId"].ToString().ToGuid() ,false)+ "</span>"},
                    {"ReadTime", dr["ReadTime"].ToString().IsDateTime(out DateTime readtime) ?  readtime.ToShortDateTimeString() : "<span class=\"roadui_liststatus roadui_liststatusdisabled\">未读</span>" }

                };
                jarray.Add(json);
            }
            var jsonObj = new JObject { { "total", rowCount } };
            jsonObj.Add("rows", jarray);
            return Tools.GetReturnJsonString(0, "", null, jsonObj);
        }

        /// <summary>
        /// 获取消息内容
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetMessage")]
        [ApiValidate]
        public string GetMessage()
        {
            var msgId = Request.Querys("msgid");
            var type = Request.Querys("type").ToInt(0);
            // A non-Guid msgid goes through ToGuid, and if no message is found the response is an
            // empty object with code 0.
            var model = new Message().Get(msgId.ToGuid());
            var json = new JObject();
            if (model != null)
            {
                // type=1 marks the message as read for the current user before its content is
                // returned, so viewing it also counts as reading it.
                if (type == 1)
                {
                    new MessageUser().UpdateIsRead(model.Id, Current.GetUserId(Request));
                }
                json.Add("SenderName", model.SenderName + (model.SenderId.HasValue ? "（" + new User().GetOrganizeMainShowHtml(model.SenderId.Value,false) + "）" : ""));
                json.Add("SendTime", model.SendTime.ToShortDateTimeString());
                json.Add("Contents", model.Contents);
            }
            return Tools.GetReturnJsonString(0, "", null, json);
        }


        /// <summary>
        /// 将消息标记为已读
        /// </summary>
        /// <returns></returns>
        [HttpGet("MarkAsReadOne")]
        [ApiValidate]
        public string MarkAsReadOne()
        {
            var id = Request.Querys("id");
            if (!id.IsGuid(out Guid idGuid))
            {
                return Tools.GetReturnJsonString(false, ((IStringLocalizer)localizer)["IdError"].Value);
            }
            new MessageUser().UpdateIsRead(idGuid, Current.GetUserId(Request));
            return Tools.GetReturnJsonString(true, ((IStringLocalizer)localizer)["MarkSuccessfully"].Value);
        }

        /// <summary>
        /// 将所有消息标记为已读
        /// </summary>
        /// <returns></returns>
        [HttpGet("MarkAsRead")]
        [ApiValidate]
        public string MarkAsRead()
        {
            new MessageUser().UpdateAllIsRead(Current.GetUserId(Request));
            return Tools.GetReturnJsonString(true, ((IStringLocalizer)localizer)["MarkSuccessfully"].Value);
        }

        /// <summary>
        /// 删除消息
        /// </summary>
        /// <returns></returns>
        [HttpPost("Delete")]
        [ApiValidate]
        public string Delete()
        {
            // Posted ids are comma-separated. Entries that are not Guids are dropped, and the list
            // is still passed to Delete even when it ends up empty.
            var ids = Request.Forms("ids");
            var msgids = new List<Guid>();
            foreach (var id in ids.Split(','))
            {
                if (id.IsGuid(out Guid idGuid))
                {
                    msgids.Add(idGuid);
                }
            }
            // The current user id goes along with the message ids, so Message.Delete receives
            // both.
            new Message().Delete(msgids, Current.GetUserId(Request));
            return Tools.GetReturnJsonString(true, ((IStringLocalizer)localizer)["DeleteSuccessfully"].Value);
        }
    }
}
