/*
 * Holds one home-page panel setting: its name, title, Type position code, data source kind and
 * text, an optional connection, a link, icon and colors, the organizes and users it applies to, a
 * sort order and a note. It renders as a JSON string or as a JObject.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LorbeRia.Model
{
    /// <summary>
    /// 首页设置
    /// </summary>
    public class HomeSet
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// 0顶部统计 1左边列表 2右边列表
        /// </summary>
        public int Type { get; set; }

        /// <summary>
        /// 0SQL 1方法 2组件
        /// </summary>
        public int DataSourceType { get; set; }

        /// <summary>
        /// Nullable, so DataContext.ToModel leaves it null for a NULL column.
        /// </summary>
        public Guid? DbConnId { get; set; }

        /// <summary>
        /// Read as SQL, a method or a component depending on DataSourceType.
        /// </summary>
        public string DataSource { get; set; }

        public string LinkURL { get; set; }

        public string Ico { get; set; }

        public string BackgroundColor { get; set; }

        public string FontColor { get; set; }

        /// <summary>
        /// Stored as one plain string; this class does not split or expand it.
        /// </summary>
        public string UseOrganizes { get; set; }

        /// <summary>
        /// UseOrganizes包含的人员ID，逗号分隔，空为所有人
        /// </summary>
        public string UseUsers { get; set; }

        public int Sort { get; set; }

        public string Note { get; set; }

        /// <summary>
        /// Renders every public property as JSON.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Returns an editable JSON tree built from the same public properties that ToString writes
        /// out.
        /// </summary>
        public JObject ToJObject()
        {
            return JObject.FromObject(this);
        }
    }
}
