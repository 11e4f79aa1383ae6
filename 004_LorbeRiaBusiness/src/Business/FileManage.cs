using System;
using System.IO;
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
        /// 附件（|分隔的加密相对路径）的显示数据：id、name、size、url
        /// </summary>
        public JArray GetFileShowArray(string files, string rootPath, string serverUrl)
        {
            var array = new JArray();
            foreach (var file in (files ?? string.Empty).Split('|', StringSplitOptions.RemoveEmptyEntries))
            {
                var fileInfo = new FileInfo(rootPath + file.DESDecrypt());
                array.Add(new JObject
                {
                    { "id", file },
                    { "name", fileInfo.Name },
                    { "size", fileInfo.Exists ? fileInfo.Length.ToFileSize() : string.Empty },
                    { "url", (serverUrl ?? string.Empty).TrimEnd('/') + "/LorbeRiaWeb/Files/Show?file=" + file }
                });
            }
            return array;
        }
    }
}
