/*
 * Holds one button of an application library entry, linked through AppLibraryId, with its name,
 * events, icon, address, display type and Sort order.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 应用程序库按钮
    /// </summary>
    public class AppLibraryButton
    {
        public Guid Id { get; set; }

        public Guid AppLibraryId { get; set; }

        /// <summary>
        /// Nullable, unlike AppLibraryId, so a NULL column maps to null instead of an empty Guid.
        /// </summary>
        public Guid? ButtonId { get; set; }

        public string Name { get; set; }

        public string Events { get; set; }

        public string Ico { get; set; }

        public string Address { get; set; }

        public int ShowType { get; set; }

        public int Sort { get; set; }

        public int IsValidateShow { get; set; }

        /// <summary>
        /// Renders every public property as JSON.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
