/*
 * Records one file shared by one user with another, with the share and expiry dates and an int
 * viewed flag; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 文件分享（FileId为相对路径加密串）
    /// </summary>
    public class UserFileShare
    {
        public string FileId { get; set; }

        public string FileName { get; set; }

        public Guid UserId { get; set; }

        public Guid ShareUserId { get; set; }

        public DateTime ShareDate { get; set; }

        public DateTime ExpireDate { get; set; }

        public int IsView { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
