/*
 * Holds one person's account, password, status and contact details; ToString gives JSON, which
 * includes Password and the public PartTimeId field, since Newtonsoft.Json writes public fields
 * too.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 人员
    /// </summary>
    public class User
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Account { get; set; }

        public string Password { get; set; }

        public int Sex { get; set; }

        public int Status { get; set; }

        public string HeadImg { get; set; }

        public string Mobile { get; set; }

        public string Tel { get; set; }

        public string WeiXin { get; set; }

        public string Email { get; set; }

        public string Fax { get; set; }

        public string QQ { get; set; }

        public string OtherTel { get; set; }

        public string Note { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// 处理流程时所用的兼职岗位（人员组织关系ID），不存入数据库
        /// </summary>
        public Guid? PartTimeId;

        /// <summary>
        /// MemberwiseClone makes a shallow copy: each value is copied and the strings are shared,
        /// which is harmless as strings cannot change, so PartTimeId can be set on the copy without
        /// touching the original.
        /// </summary>
        public User Clone()
        {
            return (User)MemberwiseClone();
        }
    }
}
