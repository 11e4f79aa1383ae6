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

        public Guid FormType { get; set; }

        public Guid CreateUserId { get; set; }

        public string CreateUserName { get; set; }

        public DateTime CreateDate { get; set; }

        public DateTime EditDate { get; set; }

        public string Html { get; set; }

        public string SubtableJSON { get; set; }

        public string EventJSON { get; set; }

        public string attribute { get; set; }

        public int Status { get; set; }

        public string ManageUser { get; set; }

        public string RunHtml { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
