/*
 * Holds a mail body and its file list under a Guid Id; ToString serializes all public properties
 * to JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 邮件内容
    /// </summary>
    public class MailContent
    {
        public Guid Id { get; set; }

        public string Contents { get; set; }

        public string Files { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
