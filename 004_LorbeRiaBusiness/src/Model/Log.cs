/*
 * Holds one system log entry with request details (address, referer, URL, browser agent) and
 * before/after contents, and turns itself into JSON text through Newtonsoft.Json when printed.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 系统日志
    /// </summary>
    public class Log
    {
        public Guid Id { get; set; }

        public string Title { get; set; }

        public string Type { get; set; }

        public DateTime WriteTime { get; set; }

        /// <summary>
        /// Nullable, so an entry can be written with no user set.
        /// </summary>
        public Guid? UserId { get; set; }

        public string UserName { get; set; }

        public string IPAddress { get; set; }

        public string Referer { get; set; }

        public string URL { get; set; }

        public string BrowseAgent { get; set; }

        public string Contents { get; set; }

        public string Others { get; set; }

        public string OldContents { get; set; }

        public string NewContents { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
