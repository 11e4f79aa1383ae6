/*
 * Exposes two POST endpoints under LorbeRiaApi/Files, both marked ApiValidate: one deletes files
 * named in the request form, the other builds display data for files. Delete splits the "file"
 * form value on '|', runs each entry through DESDecrypt, appends it to the shared static rootPath
 * and checks the result with IsUnderRoot before deleting. Problems are collected as messages. One
 * JSON result from Tools.GetReturnJsonString reports success only when no messages were collected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class FilesController : ControllerBase
    {
        /// <summary>
        /// Read once from FileManage.RootPath; decrypted names are appended to it by plain string
        /// concatenation, not Path.Combine.
        /// </summary>
        private static readonly string rootPath = FileManage.RootPath;

        [HttpPost("Delete")]
        [ApiValidate]
        public string Delete()
        {
            var files = Request.Forms("file");
            if (files.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, "文件为空！");
            }
            var file = files.Split('|');
            var message = new List<string>();
            var fileManage = new FileManage();
            foreach (var f in file)
            {
                var fileDecrypt = f.DESDecrypt();
                // Entries for which IsUserManageFile returns true are skipped without adding any
                // message.
                if (fileManage.IsUserManageFile(fileDecrypt))
                {
                    continue;
                }
                var fileInfo = new FileInfo(rootPath + fileDecrypt);
                // Paths resolving outside the root, for example through "..", get the same "does
                // not exist" message as missing files.
                if (!IsUnderRoot(fileInfo.FullName))
                {
                    message.Add("文件“" + fileInfo.Name + "”不存在！");
                    continue;
                }
                if (!fileInfo.Exists)
                {
                    message.Add("文件“" + fileInfo.Name + "”不存在！");
                }
                try
                {
                    fileInfo.Delete();
                }
                catch (IOException ee)
                {
                    // Backslashes become forward slashes in both the message and the root, then
                    // the root is removed ignoring case, so only the relative path remains.
                    message.Add(ee.Message.Replace("\\", "/").ReplaceIgnoreCase(rootPath.Replace("\\", "/"), ""));
                }
            }
            if (message.Count == 0)
            {
                return Tools.GetReturnJsonString(true, "");
            }
            // All collected messages are joined with CRLF into a single failure result.
            return Tools.GetReturnJsonString(false, message.JoinList("\r\n"));
        }

        private static bool IsUnderRoot(string fullName)
        {
            // A null or empty root falls back to the current directory.
            var root = Path.GetFullPath(string.IsNullOrEmpty(rootPath) ? "." : rootPath);
            // Adding a trailing separator stops a root such as C:\data from matching C:\data2\x;
            // only paths starting with C:\data\ pass.
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            return fullName.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        [HttpPost("GetShowFiels")]
        [ApiValidate]
        public string GetShowFiels()
        {
            var files = Request.Forms("files");
            var host = Request.Forms("host");
            // Both form values go unchanged to GetFileShowArray; the result uses status 0 instead
            // of a boolean.
            var data = new FileManage().GetFileShowArray(files, rootPath, host);
            return Tools.GetReturnJsonString(0, "", data);
        }
    }
}
