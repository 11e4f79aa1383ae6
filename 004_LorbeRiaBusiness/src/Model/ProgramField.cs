/*
 * Describes one list column of a designed program: field, title, display type and format,
 * alignment, width, sorting and visibility; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 应用程序设计列表字段
    /// </summary>
    public class ProgramField
    {
        public Guid Id { get; set; }

        public Guid ProgramId { get; set; }

        public string Field { get; set; }

        public string ShowTitle { get; set; }

        public int ShowType { get; set; }

        public string ShowFormat { get; set; }

        public string CustomString { get; set; }

        public string Align { get; set; }

        /// <summary>
        /// Width is a string here but a nullable int in ProgramExport.
        /// </summary>
        public string Width { get; set; }

        /// <summary>
        /// IsSort is a string while IsDefaultSort and IsShow are ints.
        /// </summary>
        public string IsSort { get; set; }

        public int IsDefaultSort { get; set; }

        public int Sort { get; set; }

        public int IsShow { get; set; }

        public string ShowMember { get; set; }

        public int ShowMemberIsUncheck { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
