/*
 * Links one user to one organization node, with a main or part-time flag and a sort order;
 * ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 人员所在组织（IsMain 1主职 0兼职）
    /// </summary>
    public class OrganizeUser
    {
        public Guid Id { get; set; }

        public Guid OrganizeId { get; set; }

        public Guid UserId { get; set; }

        public int IsMain { get; set; }

        public int Sort { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
