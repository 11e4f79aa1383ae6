/*
 * Holds one application library entry: three title fields, an address, a type Guid, an open mode,
 * an optional width and height, a note and a code.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 应用程序库
    /// </summary>
    public class AppLibrary
    {
        public Guid Id { get; set; }

        public string Title { get; set; }

        public string Title_en { get; set; }

        public string Title_zh { get; set; }

        public string Address { get; set; }

        public Guid Type { get; set; }

        public int OpenMode { get; set; }

        /// <summary>
        /// Nullable, so DataContext.ToModel leaves it null when the column is NULL.
        /// </summary>
        public int? Width { get; set; }

        public int? Height { get; set; }

        public string Note { get; set; }

        public string Code { get; set; }

        /// <summary>
        /// Serializes every public property with Json.NET default settings.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
