/*
 * Path helpers for stored files. They locate each user's personal file root, check that a path
 * stays inside it, and recognise such files from a relative path. They also build display data for
 * attachments, file icons and a breadcrumb trail. Attachments are handled as encrypted relative
 * paths decrypted against a root path, and breadcrumb entries are identified by encrypted full
 * paths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 文件管理：文件保存在RootPath下，附件以相对路径加密串、"我的文件"以完整路径加密串标识
    /// </summary>
    public class FileManage
    {
        /// <summary>
        /// 文件根目录（配置FilePath）
        /// </summary>
        public static string RootPath => Config.FilePath;

        /// <summary>
        /// 人员"我的文件"的根目录
        /// </summary>
        public string GetUserRoot(Guid userId)
        {
            // GetFullPath normalises the separators, giving RootPath/files/<user id>/files with
            // the id as produced by ToLowerString.
            return Path.GetFullPath(RootPath + "/files/" + userId.ToLowerString() + "/files");
        }

        /// <summary>
        /// 路径是否为人员根目录或在其下
        /// </summary>
        public bool IsInUserRoot(string path, string userRoot)
        {
            if (path.IsNullOrWhiteSpace() || userRoot.IsNullOrWhiteSpace())
            {
                return false;
            }
            // Both paths are resolved, including any ".." segments, and stripped of trailing
            // separators before comparing.
            var fullPath = Path.GetFullPath(path).TrimEnd('/', '\\');
            var root = Path.GetFullPath(userRoot).TrimEnd('/', '\\');
            // Adding the separator to the prefix stops a sibling such as .../files2 from matching
            // a root .../files. Both comparisons are case-sensitive.
            return fullPath.Equals(root) || fullPath.StartsWith(root + Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// 相对路径是否为人员"我的文件"中的文件（/files/人员ID/files/...）
        /// </summary>
        public bool IsUserManageFile(string relativePath)
        {
            var parts = (relativePath ?? string.Empty).Replace("\\", "/").Split('/', StringSplitOptions.RemoveEmptyEntries);
            // Requires more than three segments, so files/<guid>/files on its own is false while
            // files/<guid>/files/a.txt is true. Backslashes count as '/'.
            return parts.Length > 3 && parts[0] == "files" && parts[1].IsGuid() && parts[2] == "files";
        }

        /// <summary>
        /// 附件（|分隔的加密相对路径）的显示数据：id、name、size、url
        /// </summary>
        /// <param name="serverUrl">文件服务地址，如http://host/LorbeRiaWeb</param>
        public JArray GetFileShowArray(string files, string rootPath, string serverUrl)
        {
            var array = new JArray();
            foreach (var file in (files ?? string.Empty).Split('|', StringSplitOptions.RemoveEmptyEntries))
            {
                // Each id is decrypted and appended directly to rootPath, so rootPath must end
                // where the relative path begins. A missing file still gets an entry, with an
                // empty size.
                var fileInfo = new FileInfo(rootPath + file.DESDecrypt());
                array.Add(new JObject
                {
                    { "id", file },
                    { "name", fileInfo.Name },
                    { "size", fileInfo.Exists ? fileInfo.Length.ToFileSize() : string.Empty },
                    { "url", file.ToFilesShowUrl(serverUrl) }
                });
            }
            return array;
        }

        /// <summary>
        /// 文件图标样式和类型名称
        /// </summary>
        /// <param name="extName">扩展名（不带点）</param>
        /// <param name="typeName">类型名称</param>
        public string GetFileIco(string extName, out string typeName, IStringLocalizer localizer)
        {
            var ext = (extName ?? string.Empty).ToLower();
            var icos = new Dictionary<string, string>
            {
                { "jpg,jpeg,png,gif,bmp,tif,tiff", "fa fa-file-image-o" },
                { "doc,docx,wps", "fa fa-file-word-o" },
                { "xls,xlsx,et,csv", "fa fa-file-excel-o" },
                { "ppt,pptx,dps", "fa fa-file-powerpoint-o" },
                { "pdf", "fa fa-file-pdf-o" },
                { "txt,log,ini,json", "fa fa-file-text-o" },
                { "zip,rar,7z", "fa fa-file-archive-o" },
                { "mp3", "fa fa-file-audio-o" },
                { "mp4", "fa fa-file-video-o" }
            };
            // typeName is the upper-cased extension followed by the localized "File" text; for
            // example, docx gives DOCX plus that text. An empty extension gives only the localized
            // text.
            typeName = (ext.IsNullOrWhiteSpace() ? string.Empty : ext.ToUpper()) + localizer["File"].Value;
            // Each key is wrapped in commas and searched for ",ext,", so "tif" matches only its
            // own entry and not "tiff". No match, or an empty extension, falls back to fa
            // fa-file-o.
            return icos.FirstOrDefault(p => ("," + p.Key + ",").Contains("," + ext + ",")).Value ?? "fa fa-file-o";
        }

        /// <summary>
        /// 从根目录到当前目录的导航：[{id, title}]
        /// </summary>
        public JArray GetDirectoryNavigation(DirectoryInfo current, DirectoryInfo root, string rootName)
        {
            var array = new JArray();
            var rootPath = root.FullName.TrimEnd('/', '\\');
            // Walks up from current and stops at the root, at a path shorter than the root, or
            // when there is no parent.
            for (var dir = current; dir != null && dir.FullName.TrimEnd('/', '\\').Length >= rootPath.Length; dir = dir.Parent)
            {
                var isRoot = dir.FullName.TrimEnd('/', '\\') == rootPath;
                // Inserting at index 0 makes the array run root-first; for example, current
                // root/a/b gives root, a, b. The root entry shows rootName instead of its folder
                // name.
                array.Insert(0, new JObject { { "id", dir.FullName.DESEncrypt() }, { "title", isRoot ? rootName : dir.Name } });
                if (isRoot)
                {
                    break;
                }
            }
            return array;
        }
    }
}
