/*
 * Places one button on a designed program through ProgramId, with a name, client script, icon,
 * display type, sort order, note and a hide condition; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 应用程序设计按钮
    /// </summary>
    public class ProgramButton
    {
        public Guid Id { get; set; }

        public Guid ProgramId { get; set; }

        /// <summary>
        /// Nullable, so a button can be stored without a ButtonId.
        /// </summary>
        public Guid? ButtonId { get; set; }

        public string ButtonName { get; set; }

        public string ClientScript { get; set; }

        public string Ico { get; set; }

        public int ShowType { get; set; }

        public int IsValidateShow { get; set; }

        public int Sort { get; set; }

        public string Note { get; set; }

        public string HideCondition { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
