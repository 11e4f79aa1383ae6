/*
 * Holds one document: its directory id and name, title, source, contents and file list. It also
 * keeps who wrote it and when, who last edited it, the reading users, a read count and a rank.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 文档
    /// </summary>
    public class Doc
    {
        public Guid Id { get; set; }

        public Guid DirId { get; set; }

        public string DirName { get; set; }

        public string Title { get; set; }

        public string Source { get; set; }

        public string Contents { get; set; }

        public string Files { get; set; }

        public DateTime WriteTime { get; set; }

        public Guid WriteUserID { get; set; }

        public string WriteUserName { get; set; }

        /// <summary>
        /// The edit fields are nullable, so an unedited document keeps them null, whereas WriteTime
        /// and WriteUserID always hold a value.
        /// </summary>
        public DateTime? EditTime { get; set; }

        public Guid? EditUserID { get; set; }

        public string EditUserName { get; set; }

        public string ReadUsers { get; set; }

        /// <summary>
        /// Plain int that defaults to 0 for a new object.
        /// </summary>
        public int ReadCount { get; set; }

        public int DocRank { get; set; }

        /// <summary>
        /// Renders every public property as JSON, contents included.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
