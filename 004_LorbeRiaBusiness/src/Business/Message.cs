/*
 * Sends a message over the channels listed in its comma-separated SendType codes (0 in-site, 1
 * SMS, 2 enterprise WeChat). It then saves the message and, for in-site delivery only, one unread
 * RF_MessageUser row per recipient. VueSend resolves recipients, checks the codes through
 * GetSendTypeString and collects "1" or an error text from each channel. It saves the message once
 * recipients and codes pass, even when a channel reports errors. GetSendList pages sent or
 * received messages through PagerList, and Delete removes either the sender's whole message or
 * only a receiver's copy.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Extensions.Localization;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 消息
    /// </summary>
    public class Message
    {
        /// <summary>
        /// 发送方式：0站内消息 1手机短信 2企业微信
        /// </summary>
        private static readonly string[] sendTypeNames = { "站内消息", "手机短信", "企业微信" };

        /// <summary>
        /// 按发送方式（逗号分隔）发送消息并保存，返回"1"或错误信息
        /// </summary>
        /// <param name="receiveUsers">接收人，为空时取消息的接收人成员字符串包含的人员</param>
        /// <param name="files">附件或链接</param>
        public string VueSend(Model.Message message, List<Model.User> receiveUsers = null, string files = "", IStringLocalizer localizer = null)
        {
            // An explicit list wins even when it is empty; only null falls back to expanding
            // ReceiverIdString.
            var users = receiveUsers ?? new Organize().GetAllUsers(message.ReceiverIdString);
            if (users.Count == 0)
            {
                return localizer == null ? "没有接收人" : localizer["NoReceiver"].Value;
            }
            var sendTypes = message.SendType.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            // Rejects only when no code is valid. "0,9" passes, and 9 simply matches none of the
            // branches below.
            if (GetSendTypeString(message.SendType).IsNullOrEmpty())
            {
                return localizer == null ? "发送方式错误" : localizer["SendTypeError"].Value;
            }
            message.Files = files;
            var errors = new List<string>();
            if (sendTypes.Contains("1"))
            {
                var shortMessage = new ShortMessage();
                // Users without a mobile number are skipped. Any result other than "1" counts as
                // an error, and Distinct collapses identical errors from many recipients.
                errors.AddRange(users.Where(p => p.Mobile.IsNotNullOrWhiteSpace()).Select(p => shortMessage.Send(p.Mobile, message.Contents.RemoveHTML())).Where(p => p != "1").Distinct());
            }
            if (sendTypes.Contains("2"))
            {
                // Added even when it is "1"; the filter below drops successes.
                errors.Add(new EnterpriseWeChat.Message().SendText(users, message.Contents.RemoveHTML()));
            }
            // The message row is saved for every send type; receiver rows are written only when
            // code 0 is chosen.
            Add(message, sendTypes.Contains("0") ? users : new List<Model.User>());
            var failed = errors.Where(p => p != "1").ToList();
            // For example, an SMS error "x" plus WeChat "1" returns "x". Several errors are joined
            // with a full-width semicolon.
            return failed.Count == 0 ? "1" : string.Join("；", failed);
        }

        /// <summary>
        /// 保存消息，站内消息同时保存接收人（未读）
        /// </summary>
        private static void Add(Model.Message message, List<Model.User> receiveUsers)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(message);
                foreach (var user in receiveUsers)
                {
                    dataContext.Execute("INSERT INTO RF_MessageUser(MessageId,UserId,IsRead) VALUES({0},{1},0)", message.Id, user.Id);
                }
                dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 发送方式的显示文字
        /// </summary>
        public string GetSendTypeString(string sendType, IStringLocalizer localizer = null)
        {
            // Non-numeric items become -1 and are filtered out together with out-of-range codes.
            // Null gives an empty string, and " 1,x,0 " gives the names for 1 and 0 in that order,
            // joined with "、".
            var names = (sendType ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(p => p.ToInt(-1)).Where(p => p >= 0 && p < sendTypeNames.Length)
                .Select(p => localizer == null ? sendTypeNames[p] : localizer["SendType" + p.ToString()].Value);
            return string.Join("、", names);
        }

        /// <summary>
        /// 分页查询消息
        /// </summary>
        /// <param name="status">0我发送的，1我收到的未读，2我收到的已读，其它我收到的全部</param>
        public DataTable GetSendList(out int count, int size, int number, string userId, string contents, string date1, string date2, string status, string order)
        {
            // Status "0" lists messages the user sent. Any other status joins the receiver rows,
            // and for "1" or "2" it adds an IsRead filter on {4}, the first extra argument. That
            // argument is 1 for "2" and 0 otherwise, so "1" lists unread and "2" lists read.
            var sql = "0".Equals(status)
                ? "SELECT Id,Contents,SenderName,SenderId,SendType,SendTime,Files,Type FROM RF_Message M WHERE SenderId={0}"
                : "SELECT M.Id,Contents,SenderName,SenderId,SendType,SendTime,Files,Type,IsRead,ReadTime FROM RF_Message M JOIN RF_MessageUser U ON U.MessageId=M.Id WHERE U.UserId={0}"
                + ("1".Equals(status) || "2".Equals(status) ? " AND U.IsRead={4}" : string.Empty);
            // Contents is the text search column and SendTime the date range column for PagerList.
            return PagerList.Get(out count, sql, size, number, order, userId, "Contents", contents, "SendTime", date1, date2, "2".Equals(status) ? 1 : 0);
        }

        public Model.Message Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.Message>(id);
            }
        }

        /// <summary>
        /// 删除消息：发送人删除消息本身，接收人删除自己收到的
        /// </summary>
        public int Delete(List<Guid> ids, Guid userId)
        {
            var count = 0;
            using (var dataContext = new DataContext())
            {
                foreach (var id in ids)
                {
                    // Removes the user's own receiver row, or every receiver row when the user is
                    // the sender. It must run before the message delete, because its EXISTS checks
                    // RF_Message.
                    count += dataContext.Execute("DELETE FROM RF_MessageUser WHERE MessageId={0} AND (UserId={1} OR EXISTS(SELECT 1 FROM RF_Message WHERE Id={0} AND SenderId={1}))", id, userId);
                    // Only the sender can remove the message itself; for a plain receiver this
                    // affects 0 rows.
                    count += dataContext.Execute("DELETE FROM RF_Message WHERE Id={0} AND SenderId={1}", id, userId);
                }
                dataContext.SaveChanges();
            }
            // Sums rows from both statements, so it is a row count, not a message count.
            return count;
        }
    }
}
