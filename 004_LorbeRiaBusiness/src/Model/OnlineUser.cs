/*
 * Records one signed-in session: who, their organization text, when they logged in and were last
 * seen, the last URL, IP and browser agent; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 在线人员
    /// </summary>
    public class OnlineUser
    {
        public Guid UserId { get; set; }

        public string UserName { get; set; }

        public string UserOrganize { get; set; }

        public DateTime LoginTime { get; set; }

        public DateTime LastTime { get; set; }

        public string LastUrl { get; set; }

        public int LoginType { get; set; }

        public string IP { get; set; }

        /// <summary>
        /// Stored as an int flag rather than a bool.
        /// </summary>
        public int IsLoginout { get; set; }

        public string UniqueId { get; set; }

        public string BrowseAgent { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
