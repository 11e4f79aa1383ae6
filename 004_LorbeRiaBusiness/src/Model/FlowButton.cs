/*
 * Holds one flow button definition: three title fields, an icon, a script, three note fields and a
 * sort order.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 流程按钮
    /// </summary>
    public class FlowButton
    {
        public Guid Id { get; set; }

        public string Title { get; set; }

        public string Title_en { get; set; }

        public string Title_zh { get; set; }

        public string Ico { get; set; }

        /// <summary>
        /// Kept as plain text; this class neither runs nor checks it.
        /// </summary>
        public string Script { get; set; }

        public string Note { get; set; }

        public string Note_en { get; set; }

        public string Note_zh { get; set; }

        public int Sort { get; set; }

        /// <summary>
        /// Renders every public property as JSON.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
