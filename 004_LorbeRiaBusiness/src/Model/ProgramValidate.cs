/*
 * Records one form field check for a designed program, naming the table and field, a note, the
 * check type and its status; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 应用程序设计表单字段验证
    /// </summary>
    public class ProgramValidate
    {
        public Guid Id { get; set; }

        public Guid ProgramId { get; set; }

        public string TableName { get; set; }

        public string FieldName { get; set; }

        public string FieldNote { get; set; }

        public int ValidateType { get; set; }

        public int Status { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
