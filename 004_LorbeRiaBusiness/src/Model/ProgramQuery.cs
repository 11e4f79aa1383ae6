/*
 * Describes one query input on a designed program: the field and operators it filters by, the
 * control's name, input type and style, and where its choices come from (data source, dictionary
 * value, connection); ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 应用程序设计查询字段
    /// </summary>
    public class ProgramQuery
    {
        public Guid Id { get; set; }

        public Guid ProgramId { get; set; }

        public string Field { get; set; }

        public string ShowTitle { get; set; }

        public string Operators { get; set; }

        public string ControlName { get; set; }

        public int InputType { get; set; }

        public string ShowStyle { get; set; }

        public int Sort { get; set; }

        public int DataSource { get; set; }

        public string DataSourceString { get; set; }

        public string DictValue { get; set; }

        /// <summary>
        /// ConnId is a string here, while Program.ConnId is a Guid.
        /// </summary>
        public string ConnId { get; set; }

        public int IsQueryUsers { get; set; }

        public string OrgAttribute { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
