using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 表单
    /// </summary>
    public class Form
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 表单分类（数据字典项ID）
        /// </summary>
        public Guid FormType { get; set; }

        /// <summary>
        /// 管理人员（人员ID，逗号分开）
        /// </summary>
        public string ManageUser { get; set; }

        public Guid CreateUserId { get; set; }

        public string CreateUserName { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime EditDate { get; set; }

        /// <summary>
        /// 设计HTML
        /// </summary>
        public string Html { get; set; }

        /// <summary>
        /// 发布后的运行HTML
        /// </summary>
        public string RunHtml { get; set; }

        /// <summary>
        /// 表单属性JSON
        /// </summary>
        public string attribute { get; set; }

        /// <summary>
        /// 事件JSON
        /// </summary>
        public string EventJSON { get; set; }

        /// <summary>
        /// 子表JSON
        /// </summary>
        public string SubtableJSON { get; set; }

        /// <summary>
        /// 状态：0正常 2已删除
        /// </summary>
        public int Status { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
