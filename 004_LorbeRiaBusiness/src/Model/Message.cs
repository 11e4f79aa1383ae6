/*
 * Holds one message with its content, sender, receivers as a member string, chosen delivery
 * channels and files; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 消息
    /// </summary>
    public class Message
    {
        public Guid Id { get; set; }

        public string Contents { get; set; }

        /// <summary>
        /// 接收人（成员字符串）
        /// </summary>
        public string ReceiverIdString { get; set; }

        /// <summary>
        /// Nullable, so a message can be stored with no sending user; SenderName is kept as
        /// separate text.
        /// </summary>
        public Guid? SenderId { get; set; }

        public string SenderName { get; set; }

        /// <summary>
        /// 发送方式，逗号分隔：0站内消息 1手机短信 2企业微信
        /// </summary>
        public string SendType { get; set; }

        public DateTime SendTime { get; set; }

        public int Type { get; set; }

        public string Files { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
