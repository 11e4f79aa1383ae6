/*
 * Holds one common comment text for flow handling, with the owning user Guid, the add type and a
 * sort order.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 流程常用意见（UserId为空Guid表示所有人员，AddType 0用户添加 1管理员添加）
    /// </summary>
    public class FlowComment
    {
        public Guid Id { get; set; }

        public Guid UserId { get; set; }

        public string Comments { get; set; }

        public int AddType { get; set; }

        public int Sort { get; set; }

        /// <summary>
        /// Renders every public property as JSON.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
