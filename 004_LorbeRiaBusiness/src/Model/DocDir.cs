/*
 * Holds one document directory, linked to its parent through ParentId, with the reading,
 * publishing and managing user strings and a sort order.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 文档栏目
    /// </summary>
    public class DocDir
    {
        public Guid Id { get; set; }

        public Guid ParentId { get; set; }

        public string Name { get; set; }

        public string ReadUsers { get; set; }

        public string PublishUsers { get; set; }

        public string ManageUsers { get; set; }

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
