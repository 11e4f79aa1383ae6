/*
 * Describes one menu entry in a tree linked by ParentId, with a title per language, icon, icon
 * colour and Sort order; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 菜单
    /// </summary>
    public class Menu
    {
        public Guid Id { get; set; }

        public Guid ParentId { get; set; }

        /// <summary>
        /// Nullable, so an entry can have no app library id.
        /// </summary>
        public Guid? AppLibraryId { get; set; }

        public string Title { get; set; }

        public string Title_en { get; set; }

        public string Title_zh { get; set; }

        public string Ico { get; set; }

        public string IcoColor { get; set; }

        public int Sort { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
