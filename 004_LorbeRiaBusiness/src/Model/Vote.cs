using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorbeRia.Model
{
    /// <summary>
    /// 投票（问卷）
    /// </summary>
    public class Vote
    {
        public Guid Id { get; set; }

        public string Topic { get; set; }

        /// <summary>
        /// 参与人（成员字符串）
        /// </summary>
        public string PartakeUsers { get; set; }

        /// <summary>
        /// 结果查看人（成员字符串）
        /// </summary>
        public string ResultViewUsers { get; set; }

        /// <summary>
        /// 截止时间，DateExtensions.MaxValue表示不限
        /// </summary>
        public DateTime EndTime { get; set; }

        /// <summary>
        /// 是否匿名 0否 1是
        /// </summary>
        public int Anonymous { get; set; }

        public string Note { get; set; }

        public DateTime CreateTime { get; set; }

        public Guid CreateUserId { get; set; }

        /// <summary>
        /// 状态 0未发布 1已发布 2已有提交 3全部提交
        /// </summary>
        public int Status { get; set; }

        public DateTime? PublishTime { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        public JObject ToJObject()
        {
            return JObject.FromObject(this);
        }
    }
}
