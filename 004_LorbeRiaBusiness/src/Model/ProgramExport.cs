/*
 * Describes one column written out when a designed program exports data, with title, format,
 * alignment, width and order; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 应用程序设计导出字段
    /// </summary>
    public class ProgramExport
    {
        public Guid Id { get; set; }

        public Guid ProgramId { get; set; }

        public string Field { get; set; }

        public string ShowTitle { get; set; }

        public int ShowType { get; set; }

        /// <summary>
        /// DataType and Width are nullable, so either can be left unset.
        /// </summary>
        public int? DataType { get; set; }

        public string ShowFormat { get; set; }

        public string CustomString { get; set; }

        public string Align { get; set; }

        public int? Width { get; set; }

        public int Sort { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
