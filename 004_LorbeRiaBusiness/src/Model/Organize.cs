/*
 * Describes one node of the organization tree, linked to its parent by ParentId, with type,
 * status, sort order, an int id and leaders; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 组织机构（Type 1单位 2部门 3岗位）
    /// </summary>
    public class Organize
    {
        public Guid Id { get; set; }

        public Guid ParentId { get; set; }

        public string Name { get; set; }

        public int Type { get; set; }

        public int Status { get; set; }

        public int Sort { get; set; }

        public int IntId { get; set; }

        /// <summary>
        /// Leader and ChargeLeader start as empty strings instead of null, so a new node reads
        /// without a null check.
        /// </summary>
        public string Leader { get; set; } = string.Empty;

        public string ChargeLeader { get; set; } = string.Empty;

        public string WorkRole { get; set; }

        public string Note { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
