/*
 * Exposes a per-user file manager over HTTP: it lists folder trees and contents, creates, renames,
 * moves and deletes files and folders, and records shares between users. Every file or folder is
 * sent to the client as its full path run through DESEncrypt, and each request turns ids back into
 * paths with DESDecrypt. Each action then checks them with FileManage.IsInUserRoot against the
 * caller's root folder before touching disk. Share records identify files by a different id: the
 * path relative to the global root, encrypted the same way. GetList's Id1 and Share produce that
 * id, and the share listing actions read it back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Model;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 文件管理
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class FileManageController : ControllerBase
    {
        private readonly IStringLocalizer<FileManageController> localizer;

        /// <summary>
        /// Global storage root shared by all instances. Paths are made relative to it to build
        /// share file ids, and it is prepended again when the share lists need a file extension.
        /// </summary>
        private static readonly string rootDir = FileManage.RootPath;

        /// <summary>
        /// Re-evaluated on every access from the current request's user, so it is only valid inside
        /// an action where Request is set.
        /// </summary>
        private string userRootDir => fileManage.GetUserRoot(userId);
        private Guid userId => Current.GetUserId(Request);
        /// <summary>
        /// Localized label for the root node, resolved once per controller instance in the
        /// constructor.
        /// </summary>
        private readonly string rootName;
        private readonly FileManage fileManage = new FileManage();

        public FileManageController(IStringLocalizer<FileManageController> _localizer)
        {
            localizer = _localizer;
            rootName = localizer["MyFiles"].Value;
        }

        /// <summary>
        /// 获取文件目录树
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetDirTreeJson")]
        [ApiValidate]
        public string GetDirTreeJson()
        {
            // The flag is true only when the query value is exactly "0". In that case the two
            // share pseudo-nodes below are left out of the tree.
            var isShare = Request.Querys("share").Equals("0");
            var rootDirInfo = new DirectoryInfo(userRootDir);
            // A user's root folder is created on first visit, so the tree always has a root node
            // to return.
            if (!rootDirInfo.Exists)
            {
                rootDirInfo.Create();
            }

            var dirs = rootDirInfo.GetDirectories();
            var json = new JObject
            {
                { "id", rootDirInfo.FullName.DESEncrypt() },
                { "title", rootName },
                { "ico", "" },
                { "parentId", "0" },
                { "open", true },
                { "current", true }
            };
            var array = new JArray();
            if (!isShare)
            {
                // Fixed ids "2" and "1" are not encrypted paths, so these nodes cannot be passed
                // back as a parentid or list id.
                JObject combar = new JObject
                    {
                        { "id", "2" },
                        { "title", localizer["MyShares"].Value },
                        { "ico", "icon-folder-upload-outline" },
                        { "parentId", "0" },
                        { "open", false },
                        { "current", false }
                    };
                array.Add(combar);
                JObject combar2 = new JObject
                    {
                        { "id", "1" },
                        { "title", localizer["MyReceiveShares"].Value },
                        { "ico", "icon-folder-download-outline" },
                        { "parentId", "0" },
                        { "open", false },
                        { "current", false }
                    };
                array.Add(combar2);
            }

            var dirArray = new JArray();
            foreach (var dir in dirs)
            {
                // A folder with subfolders gets an empty icon and an empty "childs" array instead
                // of content. The client can then show it as expandable and fetch its children on
                // demand through GetDirTreeChildsJson.
                var ischild = Directory.GetDirectories(dir.FullName).Length > 0;
                JObject obj = new JObject
                {
                    { "id", dir.FullName.DESEncrypt() },
                    { "title", dir.Name },
                    { "ico", ischild ? "" : "icon-folder" },
                    { "parentId", rootDirInfo.FullName.DESEncrypt() },
                    { "open", false },
                    { "current", false }
                };
                if (ischild)
                {
                    obj.Add("childs", new JArray());
                }
                dirArray.Add(obj);
            }

            json.Add("childs", dirArray);
            array.Add(json);

            // Only the root's immediate subfolders are returned; deeper levels are loaded one at a
            // time.
            return Tools.GetReturnJsonString(0, "", array);
        }

        /// <summary>
        /// 获取文件目录树子目录
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetDirTreeChildsJson")]
        [ApiValidate]
        public string GetDirTreeChildsJson()
        {
            var id = Request.Querys("parentid");
            // A missing or unsafe parent returns an empty list with code 0 rather than an error,
            // so the tree simply shows no children.
            if (id.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(0, "", new JArray());
            }

            var parentPath = id.DESDecrypt();
            if (!fileManage.IsInUserRoot(parentPath, userRootDir))
            {
                return Tools.GetReturnJsonString(0, "", new JArray());
            }

            var array = new JArray();
            var dirs = new DirectoryInfo(parentPath).GetDirectories();
            foreach (var dir in dirs)
            {
                var ischild = Directory.GetDirectories(dir.FullName).Length > 0;
                JObject obj = new JObject
                {
                    { "id", dir.FullName.DESEncrypt() },
                    { "title", dir.Name },
                    { "ico", ischild ? "" : "icon-folder" },
                    { "parentId", id },
                    { "open", false },
                    { "current", false }
                };
                if (ischild)
                {
                    obj.Add("childs", new JArray());
                }
                array.Add(obj);
            }

            return Tools.GetReturnJsonString(0, "", array);
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetList")]
        [ApiValidate]
        public string GetList()
        {
            var id = Request.Querys("id");
            if (id.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["FolderEmpty"].Value);
            }

            var array = new JArray();
            var path = id.DESDecrypt();

            // Rejects ids that decrypt outside the caller's root as well as folders that no longer
            // exist.
            if (!fileManage.IsInUserRoot(path, userRootDir) || !Directory.Exists(path))
            {
                return Tools.GetReturnJsonString(false, localizer["FolderNotExists"].Value);
            }

            var keyword = Request.Querys("keyword");
            // Slashes are refused because the keyword is used as a search pattern, and a path
            // separator would let it name a different directory.
            if (!keyword.IsNullOrWhiteSpace() && (keyword.Contains('/') || keyword.Contains('\\')))
            {
                return Tools.GetReturnJsonString(false, localizer["ParamError"].Value, null, null);
            }
            // A plain keyword becomes a contains-pattern, so "rep" becomes "*rep*". Text that
            // already has wildcard characters is used as given, so "*.txt" stays as is.
            if (!keyword.IsNullOrWhiteSpace() && !keyword.Contains('*') && !keyword.Contains('?') && !keyword.Contains('<') && !keyword.Contains('>'))
            {
                keyword = "*" + keyword + "*";
            }

            var dirInfo = new DirectoryInfo(path);

            // With a keyword the search covers the whole subtree below the folder. Without one,
            // only the immediate subfolders are listed.
            var dirs = keyword.IsNullOrWhiteSpace() ? dirInfo.GetDirectories() : dirInfo.GetDirectories(keyword, SearchOption.AllDirectories);
            foreach (var dir in dirs)
            {
                JObject dirJosn = new JObject
                {
                    { "Id", dir.FullName.DESEncrypt() },
                    { "Name", "<i class=\"icon-folder\" style=\"margin-right:5px;vertical-align:middle;\"></i>" + dir.Name },
                    { "Type", localizer["Folder"].Value },
                    { "Type1", 0 },
                    { "Time", dir.LastWriteTime.ToShortDateTimeString() },
                    { "Size", "" }
                };
                array.Add(dirJosn);
            }

            var files = keyword.IsNullOrWhiteSpace() ? dirInfo.GetFiles() : dirInfo.GetFiles(keyword, SearchOption.AllDirectories);
            foreach (var file in files)
            {
                JObject fileJosn = new JObject
                {
                    { "Id", file.FullName.DESEncrypt() },
                    { "Id1", file.FullName.Replace("\\","/").ReplaceIgnoreCase(rootDir.Replace("\\", "/"), "").DESEncrypt() },
                    { "Name", "<i class=\"" + fileManage.GetFileIco(file.Extension.TrimStart('.'), out var type, localizer) + "\" style=\"margin-right:5px;vertical-align:middle;\"></i>" + file.Name },
                    { "Type", type },
                    { "Type1", 1 },
                    { "Time", file.LastWriteTime.ToShortDateTimeString() },
                    { "Size", file.Length.ToFileSize() }
                };
                array.Add(fileJosn);
            }

            return Tools.GetReturnJsonString(true, "", null, new JObject
            {
                { "total", dirs.Length + files.Length },
                { "path", fileManage.GetDirectoryNavigation(dirInfo,new DirectoryInfo(userRootDir),rootName) },
                { "rows", array }
            });
        }

        /// <summary>
        /// 添加文件夹
        /// </summary>
        /// <returns></returns>
        [HttpPost("AddDir")]
        [ApiValidate]
        public string AddDir()
        {
            var id = Request.Forms("id").DESDecrypt();
            var dirName = Request.Forms("dirName");
            // Checks run in order: a name is present, the name has no invalid Windows file
            // characters, a parent id is present, and the parent lies inside the user's root and
            // exists. The first failure is the one reported.
            if (dirName.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["AddFolderNameEmpty"].Value);
            }
            if (dirName.ContainsWindowsFileChar(out var chars))
            {
                return Tools.GetReturnJsonString(false, localizer["FolderNameExistsChares"].Value + chars);
            }
            if (id.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["ParentFolderEmpty"].Value);
            }
            var parentDir = new DirectoryInfo(id);
            if (!fileManage.IsInUserRoot(id, userRootDir) || !parentDir.Exists)
            {
                return Tools.GetReturnJsonString(false, localizer["ParentFolderEmpty"].Value);
            }
            try
            {
                parentDir.CreateSubdirectory(dirName);
                return Tools.GetReturnJsonString(true, localizer["AddSuccessfully"].Value);
            }
            catch (IOException e)
            {
                Business.Log.Add(e);
                return Tools.GetReturnJsonString(false, e.Message.Replace("\\", "/").ReplaceIgnoreCase(userRootDir.Replace("\\", "/"), ""));
            }
        }

        /// <summary>
        /// 删除文件或文件夹
        /// </summary>
        /// <returns></returns>
        [HttpPost("Delete")]
        [ApiValidate]
        public string Delete()
        {
            // Ids are separated by "|". Each is checked on its own, and ids outside the user's
            // root are skipped without reporting an error.
            var ids = Request.Forms("ids").Split('|');
            var refresh = string.Empty;
            try
            {
                foreach (var item in ids)
                {
                    var path = item.DESDecrypt();
                    if (!fileManage.IsInUserRoot(path, userRootDir))
                    {
                        continue;
                    }
                    if (System.IO.File.Exists(path))
                    {
                        // A path that matches a file is deleted as a file. Otherwise an existing
                        // directory is deleted with everything in it.
                        System.IO.File.Delete(path);
                    }
                    else if (Directory.Exists(path))
                    {
                        Directory.Delete(path, true);
                        // "refresh" is returned only when a folder was removed, which tells the
                        // client to reload the folder tree.
                        refresh = "refresh";
                    }
                }
                return Tools.GetReturnJsonString(true, refresh);
            }
            catch (IOException e)
            {
                Business.Log.Add(e);
                return Tools.GetReturnJsonString(false, e.Message.Replace("\\", "/").ReplaceIgnoreCase(userRootDir.Replace("\\", "/"), ""));
            }
        }

        /// <summary>
        /// 文件或文件夹重命名
        /// </summary>
        /// <returns></returns>
        [HttpPost("ReName")]
        [ApiValidate]
        public string ReName()
        {
            var name = Request.Forms("newName");
            var key = Request.Forms("id");
            if (name.IsNullOrWhiteSpace() || key.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["ParamError"].Value);
            }
            if (name.ContainsWindowsFileChar(out var chars))
            {
                return Tools.GetReturnJsonString(false, localizer["FolderNameExistsChares"].Value + chars);
            }
            // The new name's extension must appear in the configured upload list, even when the
            // item being renamed is a folder. Commas wrap both sides so only whole entries match.
            // With "jpg,png", the extension "png" is found as ",png," but "pn" is not.
            var ext = Path.GetExtension(name).TrimStart('.');
            if (!ext.IsNullOrWhiteSpace() && !("," + Config.UploadFileExtNames + ",").Contains("," + ext + ","))
            {
                return Tools.GetReturnJsonString(false, localizer["CannotRename"].Value + ext + localizer["CannotRenameFileOrFolder"].Value);
            }

            var path = key.DESDecrypt();
            if (!fileManage.IsInUserRoot(path, userRootDir))
            {
                return Tools.GetReturnJsonString(false, localizer["CannotRenameNotIsMe"].Value);
            }
            var refresh = string.Empty;

            try
            {
                if (Directory.Exists(path))
                {
                    var dir = new DirectoryInfo(path);
                    // A folder is renamed in place by moving it to the same parent with the new
                    // name.
                    dir.MoveTo(dir.Parent.FullName + "/" + name);
                    refresh = "refresh";
                }
                else if (System.IO.File.Exists(path))
                {
                    var file = new FileInfo(path);
                    // When the new name has no extension, the file keeps its old one, so renaming
                    // "a.docx" to "report" gives "report.docx".
                    if (ext.IsNullOrWhiteSpace())
                    {
                        name += Path.GetExtension(path);
                    }
                    file.MoveTo(file.DirectoryName + "/" + name);
                }
                else
                {
                    // A path that is neither a folder nor a file returns an error instead of
                    // success.
                    return Tools.GetReturnJsonString(false, localizer["FileNotExists"].Value);
                }
                return Tools.GetReturnJsonString(true, refresh);
            }
            catch (IOException e)
            {
                Business.Log.Add(e);
                return Tools.GetReturnJsonString(false, e.Message.Replace("\\", "/").ReplaceIgnoreCase(userRootDir.Replace("\\", "/"), ""));
            }
        }

        /// <summary>
        /// 移动目录或文件
        /// </summary>
        /// <returns></returns>
        [HttpPost("MoveTo")]
        [ApiValidate]
        public string MoveTo()
        {
            var id = Request.Forms("dir").DESDecrypt();
            var ids = Request.Forms("ids").Split('|');
            if (id.IsNullOrWhiteSpace() || ids.Length == 0)
            {
                return Tools.GetReturnJsonString(false, localizer["ParamError"].Value);
            }
            // The destination folder must lie inside the user's root as well. Each moved item
            // keeps its own name under it.
            if (!fileManage.IsInUserRoot(id, userRootDir))
            {
                return Tools.GetReturnJsonString(false, localizer["ParamError"].Value);
            }
            var refresh = string.Empty;
            try
            {
                foreach (var item in ids)
                {
                    var path = item.DESDecrypt();
                    if (!fileManage.IsInUserRoot(path, userRootDir))
                    {
                        continue;
                    }
                    if (Directory.Exists(path))
                    {
                        // Target paths are joined with "/" after the decrypted destination. Moving
                        // a folder sets "refresh" so the client reloads the tree.
                        var dirPath = id + "/" + new DirectoryInfo(path).Name;
                        Directory.Move(path, dirPath);
                        refresh = "refresh";
                    }
                    else if (System.IO.File.Exists(path))
                    {
                        var filePath = id + "/" + new FileInfo(path).Name;
                        System.IO.File.Move(path, filePath);
                    }
                }
                return Tools.GetReturnJsonString(true, refresh);
            }
            catch (IOException e)
            {
                Business.Log.Add(e);
                return Tools.GetReturnJsonString(false, e.Message.Replace("\\", "/").ReplaceIgnoreCase(userRootDir.Replace("\\", "/"), ""));
            }
        }

        /// <summary>
        /// 分享文件
        /// </summary>
        /// <returns></returns>
        [HttpPost("Share")]
        [ApiValidate]
        public string Share()
        {
            // This local holds the recipients value sent in the form and hides the userId property
            // inside this method. userRootDir still reads the property, so the root check uses the
            // caller.
            var userId = Request.Forms("userId");
            var expireDate = Request.Forms("expireDate");
            var ids = Request.Forms("ids").Split('|');
            if (userId.IsNullOrWhiteSpace() || ids.Length == 0)
            {
                return Tools.GetReturnJsonString(false, localizer["ParamError"].Value);
            }
            // The recipients value is expanded to concrete users by Organize.GetAllUsers. If no
            // user is found, nothing is shared.
            List<Model.User> users = new Business.Organize().GetAllUsers(userId);
            if (users.Count == 0)
            {
                return Tools.GetReturnJsonString(false, localizer["NotExistsShareUser"].Value);
            }
            // An expiry date that is missing or cannot be parsed becomes DateExtensions.MaxValue,
            // passed through a string and back. The share lists later show dates in that year as
            // the localized "Nothing" label.
            var edate = expireDate.IsDateTime(out var d) ? d : DateExtensions.MaxValue.ToDateTimeString().ToDateTime();
            var now = DateExtensions.Now;
            var thisUserId = Current.GetUserId(Request);
            var noExists = false;
            var models = new List<Model.UserFileShare>();
            var shareCount = 0;
            Business.UserFileShare bll = new Business.UserFileShare();
            foreach (var item in ids)
            {
                var path = item.DESDecrypt();
                if (!fileManage.IsInUserRoot(path, userRootDir))
                {
                    continue;
                }
                // Anything that is not an existing file, folders included, is skipped and only
                // sets the flag that switches the result message.
                if (!System.IO.File.Exists(path))
                {
                    if (!noExists)
                    {
                        noExists = true;
                    }
                    continue;
                }
                var fileName = Path.GetFileName(path);
                // Same root-relative encrypted id as GetList's Id1, so shares of one file match
                // whichever list produced the id.
                var fileId = path.Replace("\\", "/").ReplaceIgnoreCase(rootDir.Replace("\\", "/"), "").DESEncrypt();
                var file = bll.GetMyShareUsers( fileId,thisUserId);
                foreach (var u in users)
                {
                    // Existing shares of this file by the caller are looked up once per file.
                    // Recipients who already have a row are skipped, so repeating a share adds no
                    // duplicates.
                    if (file.Select("UserId='" + u.Id.ToString() + "'").Length == 0)
                    {
                        models.Add(new Model.UserFileShare
                        {
                            ExpireDate = edate,
                            FileId = fileId,
                            FileName = fileName,
                            IsView = 0,
                            ShareDate = now,
                            ShareUserId = thisUserId,
                            UserId = u.Id
                        });
                    }
                }
                // The count goes up for each valid file, even when every recipient already had it.
                shareCount++;
            }
            // All new records are saved together after the loop. Success is reported when at least
            // one file was processed.
            bll.Add(models);
            return Tools.GetReturnJsonString(shareCount > 0, noExists ? $"{localizer["ShareTotal"].Value}{shareCount}{localizer["ShareFilesNot"].Value}" : $"{localizer["ShareTotal"].Value}{shareCount}{localizer["ShareFiles"].Value}");
        }

        /// <summary>
        /// 获取分享我的文件列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetMyShare")]
        [ApiValidate]
        public string GetMyShare()
        {
            var name = Request.Forms("name");
            // Missing or non-numeric paging values become int.MinValue and are passed to the pager
            // as they are.
            var pageindex = Request.Forms("number").ToInt(int.MinValue);
            var pagesize = Request.Forms("size").ToInt(int.MinValue);
            var sort = Request.Forms("order");
            if (sort.IsNullOrWhiteSpace())
            {
                // With no order given, the newest shares come first.
                sort = "ShareDate DESC";
            }
            Business.UserFileShare bll = new Business.UserFileShare();
            var dt = bll.GetMySharePagerList(out var count, pagesize, pageindex, Current.GetUserId(Request), name, sort);
            var array = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                // The file is rebuilt from the stored id only to take its extension for the icon
                // and type. The displayed name comes from the stored FileName.
                var filePath = rootDir + "/" + dr["FileId"].ToString().DESDecrypt();
                var ico = fileManage.GetFileIco(Path.GetExtension(filePath).TrimStart('.'), out var type, localizer);
                var filename = "<i class=\"" + ico + "\" style=\"margin-right:5px;vertical-align:middle;\"></i>" + dr["FileName"].ToString();
                JObject json = new JObject
                {
                    { "Id", dr["FileId"].ToString() },
                    { "FileName", filename },
                    { "ShareDate", dr["ShareDate"].ToString().ToDateTime().ToShortDateTimeString() },
                    { "ExpireDate", dr["ExpireDate"].ToString().IsDateTime(out var d) && d.Year != DateExtensions.MaxValue.Year ? d.ToShortDateTimeString() : localizer["Nothing"].Value },
                    { "Type", type },
                    { "ShareUserId", dr["ShareUserId"].ToString() }
                };
                array.Add(json);
            }
            return Tools.GetReturnJsonString(0, "", null, new JObject
            {
                { "total", count },
                { "rows", array }
            });
        }

        /// <summary>
        /// 获取文件分享的用户
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetShareUsers")]
        [ApiValidate]
        public string GetShareUsers()
        {
            var id = Request.Querys("fileid");
            var shareUserId = Request.Querys("shareuserid");

            // The file id must be present and shareuserid must be a Guid. The rows listed are the
            // caller's shares of that file id.
            if (id.IsNullOrEmpty() || !shareUserId.IsGuid())
            {
                return Tools.GetReturnJsonString(false, localizer["ParamError"].Value);
            }
            Business.UserFileShare bll = new Business.UserFileShare();
            var dt = bll.GetMyShareUsers(id, Current.GetUserId(Request));
            var array = new JArray();
            var idIndex = 0;
            Business.User usrBll = new Business.User();
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["UserId"].ToString().IsGuid(out var userid))
                {
                    // Ids are a running index that rises only for rows with a valid Guid UserId,
                    // so they stay consecutive from 0 even when a row is skipped.
                    array.Add(new JObject
                    {
                        {"Id",(idIndex++).ToString()},
                        {"Name",usrBll.GetName(userid)+" - <span style=\"color:#999;\">"+usrBll.GetOrganizeMainShowHtml(userid,false)+"</span>" }
                    });
                }
            }
            return Tools.GetReturnJsonString(true, "", array);
        }

        /// <summary>
        /// 取消分享
        /// </summary>
        /// <returns></returns>
        [HttpPost("CancelShare")]
        [ApiValidate]
        public string CancelShare()
        {
            var ids = Request.Forms("ids").Split('|');
            Business.UserFileShare bll = new Business.UserFileShare();
            var thisUserId = Current.GetUserId(Request);
            foreach (var item in ids)
            {
                // A file id is removed only when the caller has share rows for it. DeleteByFileId
                // then removes the records for that file id, and the action reports success
                // whatever was found.
                if (bll.GetMyShareUsers(item, thisUserId).Rows.Count == 0)
                {
                    continue;
                }
                bll.DeleteByFileId(item);
            }
            return Tools.GetReturnJsonString(true, localizer["CancelSuccessfully"].Value);
        }

        /// <summary>
        /// 获取我分享的文件列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetShareMy")]
        [ApiValidate]
        public string GetShareMy()
        {
            var name = Request.Forms("name");
            var pageindex = Request.Forms("number").ToInt(int.MinValue);
            var pagesize = Request.Forms("size").ToInt(int.MinValue);
            var sort = Request.Forms("order");
            if (sort.IsNullOrWhiteSpace())
            {
                sort = "ShareDate DESC";
            }
            Business.UserFileShare bll = new Business.UserFileShare();
            // Same paging and sort defaults as GetMyShare, but rows come from GetShareMyPagerList.
            var dt = bll.GetShareMyPagerList(out var count, pagesize, pageindex, Current.GetUserId(Request), name, sort);
            var array = new JArray();
            Business.User usrBll = new Business.User();
            foreach (DataRow dr in dt.Rows)
            {
                var filePath = rootDir + "/" + dr["FileId"].ToString().DESDecrypt();
                var ico = fileManage.GetFileIco(Path.GetExtension(filePath).TrimStart('.'), out var type, localizer);
                var filename = "<i class=\"" + ico + "\" style=\"margin-right:5px;vertical-align:middle;\"></i>" + dr["FileName"].ToString();
                JObject json = new JObject
                {
                    { "Id", dr["FileId"].ToString() },
                    { "FileName", filename },
                    { "ShareDate", dr["ShareDate"].ToString().ToDateTime().ToShortDateTimeString() },
                    {"ExpireDate",dr["ExpireDate"].ToString().IsDateTime(out var d)&&d.Year!=DateExtensions.MaxValue.Year?d.ToShortDateTimeString():localizer["Nothing"].Value },
                    { "Type", type },
                    { "Type1", 1 },
                    { "ShareUserId",usrBll.GetName(dr["ShareUserId"].ToString().ToGuid())}
                };
                array.Add(json);
            }
            return Tools.GetReturnJsonString(0, "", null, new JObject
            {
                   { "total", count },
                    { "rows", array }
            });
        }
    }
}
