/*
 * Holds one data dictionary entry, linked to a parent entry through ParentId. Each entry carries
 * three title fields, a code, a value, a note, extra text, a sort order and a status.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 数据字典
    /// </summary>
    public class Dictionary
    {
        public Guid Id { get; set; }

        /// <summary>
        /// A non-nullable Guid, so a NULL column leaves it as Guid.Empty after DataContext.ToModel.
        /// </summary>
        public Guid ParentId { get; set; }

        public string Title { get; set; }

        public string Title_en { get; set; }

        public string Title_zh { get; set; }

        public string Code { get; set; }

        public string Value { get; set; }

        public string Note { get; set; }

        public string Other { get; set; }

        public int Sort { get; set; }

        public int Status { get; set; }

        /// <summary>
        /// Renders every public property as JSON.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
