/*
 * Holds one flow definition: its name, an optional type and owning system, a status, creation
 * data, a note, and the designer and runtime JSON strings.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 流程（RunJSON为发布后的运行时模型FlowRun）
    /// </summary>
    public class Flow
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 流程分类（数据字典ID）
        /// </summary>
        public Guid? FlowType { get; set; }

        /// <summary>
        /// 状态 0设计中 1已发布 2已卸载 3已删除
        /// </summary>
        public int Status { get; set; }

        /// <summary>
        /// CreateDate and CreateUser are nullable, so NULL columns map to null through
        /// DataContext.ToModel.
        /// </summary>
        public DateTime? CreateDate { get; set; }

        public Guid? CreateUser { get; set; }

        /// <summary>
        /// Stored as raw text; nothing in this class parses either JSON string.
        /// </summary>
        public string DesignerJSON { get; set; }

        public string RunJSON { get; set; }

        /// <summary>
        /// 所属接口系统
        /// </summary>
        public Guid? SystemId { get; set; }

        public string Note { get; set; }

        /// <summary>
        /// Renders every public property as JSON, including both JSON strings.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
