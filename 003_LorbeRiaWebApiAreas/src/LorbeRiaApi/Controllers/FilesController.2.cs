/*
 * Web API endpoints that delete stored files and build display data for attachments. Both resolve
 * paths against one root taken from FileManage. Delete splits the posted value on '|' and decrypts
 * each token. It skips tokens that IsUserManageFile accepts and confines each path to the root
 * through IsUnderRoot before deleting. Per-file messages are collected into one JSON reply.
 * GetShowFiels passes the raw form values to FileManage.
 */
using Microsoft.AspNetCore.Http.Extensions;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using System;
using System.Collections.Generic;
using System.IO;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class FilesController : ControllerBase
    {
        /// <summary>
        /// Read once per process; Delete appends decrypted relative paths to it directly, while
        /// IsUnderRoot normalizes it.
        /// </summary>
        private static readonly string rootPath = FileManage.RootPath;

        /// <summary>
        /// 删除文件
        /// </summary>
        /// <returns></returns>
        [HttpPost("Delete")]
        [ApiValidate]
        public string Delete()
        {
            string files = Request.Forms("file");
            if (files.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, "文件为空！");
            }

            // For example "a|b" gives two encrypted tokens, each handled on its own so one failure
            // does not stop the rest.
            string[] filesArray = files.Split('|');
            List<string> msg = new List<string>();
            FileManage fileManage = new FileManage();
            foreach (var f in filesArray)
            {
                string file = f.DESDecrypt();
                if (fileManage.IsUserManageFile(file))
                {
                    continue;
                }
                FileInfo fileInfo = new FileInfo(rootPath +  file);
                // FullName is already normalized, so ".." segments are resolved before the prefix
                // check; paths outside the root get the same message as missing files.
                if (!IsUnderRoot(fileInfo.FullName))
                {
                    msg.Add("文件“" + fileInfo.Name + "”不存在！");
                    continue;
                }
                if (!fileInfo.Exists)
                {
                    msg.Add("文件“" + fileInfo.Name + "”不存在！");
                }
                try
                {
                    fileInfo.Delete();
                }
                catch (IOException ex)
                {
                    // Unifies slashes in both texts and strips the root, so the message shows only
                    // the relative part.
                    msg.Add(ex.Message.Replace("\\", "/").ReplaceIgnoreCase(rootPath.Replace("\\", "/"), ""));
                }
            }

            // Success only when no token added a message; otherwise all messages are joined with
            // CRLF.
            if (msg.Count == 0)
            {
                return Tools.GetReturnJsonString(true);
            }
            return Tools.GetReturnJsonString(false, msg.JoinList("\r\n"));
        }

        private static bool IsUnderRoot(string fullName)
        {
            // An empty root falls back to the current directory; trailing separators are trimmed
            // and exactly one appended, so "C:\data" does not match "C:\database\x".
            string root = Path.GetFullPath(string.IsNullOrEmpty(rootPath) ? "." : rootPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return fullName.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 获取附件显示HTML代码
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetShowFiels")]
        [ApiValidate]
        public string GetShowFiels()
        {
            string files = Request.Forms("files");
            string host = Request.Forms("host");
            JArray array = new FileManage().GetFileShowArray(files, rootPath, host);

            // Replies with code 0, an empty message and the array.
            return Tools.GetReturnJsonString(0, "", array);
        }
    }
}
