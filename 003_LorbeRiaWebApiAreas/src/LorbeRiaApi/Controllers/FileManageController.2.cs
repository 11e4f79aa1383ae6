/*
 * Serves a per-user file manager over HTTP: folder trees, listings and searches, creating,
 * deleting, renaming and moving items, and sharing files with other users along with listing
 * shares in both directions. Paths go to the client as ids produced by DESEncrypt. Each action
 * runs incoming ids through DESDecrypt and checks the result against the caller's root, using
 * either IsUnderUserRoot or FileManage.IsInUserRoot. The caller's root is computed from the user
 * id carried by the current request. Share records go through Business.UserFileShare and are keyed
 * by the file's path relative to rootDir, encoded the same way. Replies are JSON strings from
 * Tools.GetReturnJsonString, with text taken from the localizer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Model;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;


namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 用户文件
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class FileManageController : ControllerBase
    {
        /// <summary>
        /// Base folder shared by all users, read once per process. Share ids are built and resolved
        /// relative to it.
        /// </summary>
        private static readonly string rootDir = FileManage.RootPath;
        private readonly FileManage fileManage = new FileManage();
        private readonly IStringLocalizer<FileManageController> localizer;
        /// <summary>
        /// Recomputed on every access from the user id of the current request, so it always follows
        /// whoever made the request.
        /// </summary>
        private string userRootDir => fileManage.GetUserRoot(userId);
        /// <summary>
        /// Read from the request rather than stored, so members that use it must run inside an
        /// action.
        /// </summary>
        private Guid userId => Current.GetUserId(Request);
        private string rootName;

        /// <summary>
        /// 构造方法
        /// </summary>
        public FileManageController(IStringLocalizer<FileManageController> _localizer)
        {
            localizer = _localizer;
            // Localized title of the tree root, also passed to GetDirectoryNavigation as the first
            // crumb of the breadcrumb path.
            rootName = localizer["MyFiles"].Value;
        }


        /// <summary>
        /// 获取树型数据
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetDirTreeJson")]
        [ApiValidate]
        public string GetDirTreeJson()
        {
            // When share equals "0", only the user's own folder tree is returned and the two share
            // nodes are left out.
            var isShare = Request.Querys("share").Equals("0");
            var dInfo = new DirectoryInfo(userRootDir);
            // A first visit finds no folder yet, so it is created to give the tree a real root id.
            if (!dInfo.Exists)
            {
                dInfo.Create();
            }
            // Only the first level under the root is read here. Deeper levels are fetched lazily
            // through GetDirTreeChildsJson, using the encoded id of the node being opened.
            var dirs = dInfo.GetDirectories();
            var root = new JObject
            {
                {"id", dInfo.FullName.DESEncrypt()},
                {"title", rootName},
                {"ico",""},
                {"parentId","0"},
                {"open",true},
                {"current",true}
            };
            var data = new JArray();
            if (!isShare)
            {
                // The share nodes use the fixed ids "2" and "1" instead of encoded paths, so the
                // client can tell them apart from real folders.
                var shareMy = new JObject
                {
                    {"id","2"},
                    {"title",localizer["MyShares"].Value},
                    {"ico","icon-folder-upload-outline"},
                    {"parentId","0"},
                    {"open",false},
                    {"current",false}
                };
                data.Add(shareMy);

                var shareOther = new JObject
                {
                    {"id","1"},
                    {"title",localizer["MyReceiveShares"].Value},
                    {"ico","icon-folder-download-outline"},
                    {"parentId","0"},
                    {"open",false},
                    {"current",false}
                };
                data.Add(shareOther);
            }
            var ja = new JArray();
            foreach (var dir in dirs)
            {
                // A folder with subfolders gets a blank icon and an empty childs array, which
                // marks it as expandable. A leaf folder gets "icon-folder" and no childs entry.
                var child = new JObject
                {
                    {"id",dir.FullName.DESEncrypt()},
                    {"title",dir.Name},
                    {"ico",Directory.GetDirectories(dir.FullName).Length != 0 ? "" : "icon-folder"},
                    {"parentId",dInfo.FullName.DESEncrypt()},
                    {"open",false},
                    {"current",false}
                };
                if (Directory.GetDirectories(dir.FullName).Length > 0)
                {
                    child.Add("childs", new JArray());
                }
                ja.Add(child);
            }
            // Folders hang under the root node, and the root is added after the share nodes, so it
            // comes last in the array.
            root.Add("childs", ja);
            data.Add(root);
            return Tools.GetReturnJsonString(0, "", data, null);
        }

        /// <summary>
        /// 获取子树型数据
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetDirTreeChildsJson")]
        [ApiValidate]
        public string GetDirTreeChildsJson()
        {
            var parentId = Request.Querys("parentid");
            // A missing parent id, or one that decodes outside the caller's root, yields an empty
            // list with code 0 rather than an error.
            if (parentId.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(0, "", new JArray(), null);
            }
            var data = new JArray();
            var parentDir = parentId.DESDecrypt();
            if (!IsUnderUserRoot(parentDir))
            {
                return Tools.GetReturnJsonString(0, "", data, null);
            }
            var dirs = new DirectoryInfo(parentDir).GetDirectories();
            foreach (var dir in dirs)
            {
                var haschild = Directory.GetDirectories(dir.FullName).Length != 0;
                var child = new JObject
                {
                    {"id",dir.FullName.DESEncrypt()},
                    {"title",dir.Name},
                    {"ico",haschild ? "" : "icon-folder"},
                    {"parentId",parentId},
                    {"open",false},
                    {"current",false}
                };
                if (haschild)
                {
                    child.Add("childs", new JArray());
                }
                data.Add(child);
            }
            return Tools.GetReturnJsonString(0, "", data, null);
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetList")]
        [ApiValidate]
        public string GetList()
        {
            var idenc = Request.Querys("id");
            if (idenc.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["FolderEmpty"].Value, null, null);
            }
            var data = new JArray();
            var id = idenc.DESDecrypt();
            // The decoded path must lie under the caller's root and exist. Otherwise the client
            // gets FolderNotExists, so it cannot tell which check failed.
            if (!IsUnderUserRoot(id) || !Directory.Exists(id))
            {
                return Tools.GetReturnJsonString(false, localizer["FolderNotExists"].Value, null, null);
            }
            var keyword = Request.Querys("keyword");
            // A slash in the keyword would let the search pattern name a path, so any slash or
            // backslash is rejected outright.
            if (!keyword.IsNullOrWhiteSpace() && (keyword.Contains('/') || keyword.Contains('\\')))
            {
                return Tools.GetReturnJsonString(false, localizer["ParamError"].Value, null, null);
            }
            // A plain keyword becomes a substring match, for example "rep" becomes "*rep*". A
            // keyword that already contains *, ?, < or > is used as given.
            if (!keyword.IsNullOrWhiteSpace() && !keyword.Contains('*') && !keyword.Contains('?') && !keyword.Contains('<') && !keyword.Contains('>'))
            {
                keyword = "*" + keyword + "*";
            }
            var dInfo = new DirectoryInfo(id);
            // 文件夹
            var dirs = (keyword.IsNullOrWhiteSpace() ? dInfo.GetDirectories() : dInfo.GetDirectories(keyword, SearchOption.AllDirectories));
            foreach (var dir in dirs)
            {
                var dirObj = new JObject
                {
                    {"Id", dir.FullName.DESEncrypt()},
                    {"Name", "<i class=\"icon-folder\" style=\"margin-right:5px;vertical-align:middle;\"></i>" + dir.Name},
                    {"Type", localizer["Folder"].Value},
                    {"Type1", 0},
                    {"Time", dir.LastWriteTime.ToShortDateTimeString()},
                    {"Size", ""}
                };
                data.Add(dirObj);
            }
            // 文件
            var files = keyword.IsNullOrWhiteSpace() ? dInfo.GetFiles() : dInfo.GetFiles(keyword, SearchOption.AllDirectories);
            // GetFileIco fills name through ref with the file's type label, which is then written
            // to Type for the same file.
            var name = "";
            foreach (var fileInfo in files)
            {
                var fileObj = new JObject
                {
                    {"Id", fileInfo.FullName.DESEncrypt()},
                    {"Id1", fileInfo.FullName.Replace("\\","/").ReplaceIgnoreCase(rootDir.Replace("\\","/"),"").DESEncrypt()},
                    {"Name", "<i class=\"" + fileManage.GetFileIco(fileInfo.Extension.TrimStart('.'), ref name,localizer) + "\" style=\"margin-right:5px;vertical-align:middle;\"></i>" + fileInfo.Name},
                    {"Type", name},
                    {"Type1",1},
                    {"Time", fileInfo.LastWriteTime.ToShortDateTimeString()},
                    {"Size", fileInfo.Length.ToFileSize()}
                };
                data.Add(fileObj);
            }
            return Tools.GetReturnJsonString(true, "", null, new JObject
            {
                {"total",dirs.Length + files.Length},
                {"path",fileManage.GetDirectoryNavigation(dInfo, new DirectoryInfo(userRootDir), rootName)},
                {"rows",data}
            });
        }

        /// <summary>
        /// 获取我共享的文件列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetMyShare")]
        [ApiValidate]
        public string GetMyShare()
        {
            var name = Request.Forms("name");
            // A missing or non-numeric page or size becomes int.MinValue before it reaches
            // GetMySharePagerList.
            var page = Request.Forms("number").ToInt(int.MinValue);
            var rows = Request.Forms("size").ToInt(int.MinValue);
            var order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            {
                order = "ShareDate DESC";
            }

            var bll = new Business.UserFileShare();
            // The name form value is used as the filter here, before the loop below reuses name as
            // the ref target of GetFileIco.
            var dt = bll.GetMySharePagerList(out var total, rows, page, Current.GetUserId(Request), name, order);
            var data = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                // The stored FileId is relative to rootDir, so the full path is rebuilt only to
                // get the file's extension for its icon.
                var path = rootDir + "/" + dr["FileId"].ToString().DESDecrypt();
                var ico = fileManage.GetFileIco(Path.GetExtension(path).TrimStart('.'), ref name, localizer);
                var ico1 = "<i class=\"" + ico + "\" style=\"margin-right:5px;vertical-align:middle;\"></i>";
                var obj = new JObject
                {
                    { "Id", dr["FileId"].ToString() },
                    { "FileName", ico1 + dr["FileName"].ToString() },
                    {"ShareDate",dr["ShareDate"].ToString().ToDateTime().ToShortDateTimeString()},
                    {"ExpireDate",dr["ExpireDate"].ToString().IsDateTime(out DateTime dt1) && dt1.Year==DateExtensions.MaxValue.Year ? localizer["Nothing"].Value : dt1.ToShortDateTimeString()}
                };
                obj.Add("Type", name);
                obj.Add("ShareUserId", dr["ShareUserId"].ToString());
                data.Add(obj);
            }
            return Tools.GetReturnJsonString(0, "", null, new JObject { { "total", total }, { "rows", data } });
        }

        /// <summary>
        /// 获取共享文件的共享过的人
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetShareUsers")]
        [ApiValidate]
        public string GetShareUsers()
        {
            var fileId = Request.Querys("fileid");
            var userId = Request.Querys("shareuserid");
            // Both ids must be present, and shareuserid must be a Guid, but the lookup below is
            // made for the current user only.
            if (fileId.IsNullOrEmpty() || !userId.IsGuid())
            {
                return Tools.GetReturnJsonString(false, localizer["ParamError"].Value, null, null);
            }
            var dt = new Business.UserFileShare().GetMyShareUsers(fileId, Current.GetUserId(Request));
            var data = new JArray();
            var id = 0;
            var buser = new Business.User();
            var uid = Guid.Empty;
            foreach (DataRow dr in dt.Rows)
            {
                // Rows whose UserId is not a Guid are skipped. Id is a running counter from 0 over
                // the rows that are kept, not a user id.
                if (dr["UserId"].ToString().IsGuid(ref uid))
                {
                    data.Add(new JObject
                    {
                        {"Id",(id++).ToString()},
                        {"Name",buser.GetName(uid) + " - <span style=\"color:#999;\">" + buser.GetOrganizeMainShowHtml(uid,false) + "</span>"}
                    });
                }
            }
            return Tools.GetReturnJsonString(true, "", data, null);
        }


        /// <summary>
        /// 取消文件共享
        /// </summary>
        /// <returns></returns>
        [HttpPost("CancelShare")]
        [ApiValidate]
        public string CancelShare()
        {
            // Ids are joined with "|". An id is removed only when the current user has share rows
            // for it, and then DeleteByFileId clears every row for that file. The reply reports
            // success whether or not any id matched.
            var files = Request.Forms("ids").Split('|');
            var bll = new Business.UserFileShare();
            foreach (var fileId in files)
            {
                if (bll.GetMyShareUsers(fileId, userId).Rows.Count > 0)
                {
                    bll.DeleteByFileId(fileId);
                }
            }
            return Tools.GetReturnJsonString(true, localizer["CancelSuccessfully"].Value, null, null);
        }

        /// <summary>
        /// 获取他人共享给我的文件列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetShareMy")]
        [ApiValidate]
        public string GetShareMy()
        {
            var name = Request.Forms("name");
            var page = Request.Forms("number").ToInt(int.MinValue);
            var rows = Request.Forms("size").ToInt(int.MinValue);
            var order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            {
                order = "ShareDate DESC";
            }

            var bll = new Business.UserFileShare();
            // The paging arguments and default order work as in GetMyShare, but this query returns
            // files that others shared with the caller.
            var dt = bll.GetShareMyPagerList(out var total, rows, page, Current.GetUserId(Request), name, order);
            var data = new JArray();
            var buser = new Business.User();
            foreach (DataRow dr in dt.Rows)
            {
                var path = rootDir + "/" + dr["FileId"].ToString().DESDecrypt();
                var ico = fileManage.GetFileIco(Path.GetExtension(path).TrimStart('.'), ref name, localizer);
                var ico1 = "<i class=\"" + ico + "\" style=\"margin-right:5px;vertical-align:middle;\"></i>";
                var obj = new JObject
                {
                    { "Id", dr["FileId"].ToString() },
                    { "FileName", ico1 + dr["FileName"].ToString() },
                    {"ShareDate",dr["ShareDate"].ToString().ToDateTime().ToShortDateTimeString()},
                    {"ExpireDate",dr["ExpireDate"].ToString().IsDateTime(out DateTime dt1) && dt1.Year==DateExtensions.MaxValue.Year ? localizer["Nothing"].Value : dt1.ToShortDateTimeString()}
                };
                obj.Add("Type", name);
                obj.Add("Type1", 1);
                // ShareUserId carries the sharer's display name here, not the Guid returned by
                // GetMyShare.
                obj.Add("ShareUserId", buser.GetName(dr["ShareUserId"].ToString().ToGuid()));
                data.Add(obj);
            }
            return Tools.GetReturnJsonString(0, "", null, new JObject { { "total", total }, { "rows", data } });
        }

        /// <summary>
        /// 新建目录
        /// </summary>
        /// <returns></returns>
        [HttpPost("AddDir")]
        [ApiValidate]
        public string AddDir()
        {
            // The checks run in a fixed order: empty name, then invalid characters (the offending
            // ones are appended to the message), then a parent outside the root, then a parent
            // that no longer exists.
            var parentDir = Request.Forms("id").DESDecrypt();
            var dirName = Request.Forms("dirName");
            if (dirName.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["AddFolderNameEmpty"].Value, null, null);
            }
            if (dirName.ContainsWindowsFileChar(out var s))
            {
                return Tools.GetReturnJsonString(false, localizer["FolderNameExistsChares"].Value + s, null, null);
            }
            if (parentDir.IsNullOrWhiteSpace() || !IsUnderUserRoot(parentDir))
            {
                return Tools.GetReturnJsonString(false, localizer["ParentFolderEmpty"].Value, null, null);
            }
            var dInfo = new DirectoryInfo(parentDir);
            if (!dInfo.Exists)
            {
                return Tools.GetReturnJsonString(false, localizer["ParentFolderEmpty"].Value, null, null);
            }
            try
            {
                var dir = dInfo.CreateSubdirectory(dirName);
                return Tools.GetReturnJsonString(true, localizer["AddSuccessfully"].Value, null, null);
            }
            catch (IOException ex)
            {
                Business.Log.Add(ex);
                // Backslashes become forward slashes and the caller's root is stripped from the
                // message, so the client only sees paths relative to its own folder.
                return Tools.GetReturnJsonString(false, ex.Message.Replace("\\", "/").ReplaceIgnoreCase(userRootDir.Replace("\\", "/"), ""), null, null);
            }
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        [HttpPost("Delete")]
        [ApiValidate]
        public string Delete()
        {
            var fileOrDirs = Request.Forms("ids").Split('|');
            var result = string.Empty;
            try
            {
                foreach (var fd in fileOrDirs)
                {
                    var path = fd.DESDecrypt();
                    // Ids that decode outside the caller's root are skipped silently rather than
                    // reported.
                    if (fileManage.IsInUserRoot(path, userRootDir))
                    {
                        //文件
                        if (File.Exists(path))
                        {
                            File.Delete(path);
                        }
                        //目录
                        else if (Directory.Exists(path))
                        {
                            // The delete is recursive, and result becomes "refresh" so the client
                            // reloads the tree once any folder is gone. An IOException ends the
                            // loop, and items already deleted stay deleted.
                            Directory.Delete(path, true);
                            result = "refresh";
                        }
                    }
                }
                return Tools.GetReturnJsonString(true, result, null, null);
            }
            catch (IOException ex)
            {
                Business.Log.Add(ex);
                return Tools.GetReturnJsonString(false, ex.Message.Replace("\\", "/").ReplaceIgnoreCase(userRootDir.Replace("\\", "/"), ""), null, null);
            }
        }

        /// <summary>
        /// 重命名
        /// </summary>
        /// <returns></returns>
        [HttpPost("ReName")]
        [ApiValidate]
        public string ReName()
        {
            var newName = Request.Forms("newName");
            var id = Request.Forms("id");
            if (newName.IsNullOrWhiteSpace() || id.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["ParamError"].Value, null, null);
            }
            if (newName.ContainsWindowsFileChar(out var s))
            {
                return Tools.GetReturnJsonString(false, localizer["FolderNameExistsChares"].Value + s, null, null);
            }
            var exName = Path.GetExtension(newName).TrimStart('.');
            // Commas are added on both sides so that only whole entries match. With
            // UploadFileExtNames set to "jpg,docx", the extension "doc" is refused because
            // ",jpg,docx," has no ",doc,". The match is case-sensitive.
            if (!exName.IsNullOrWhiteSpace() && !("," + Config.UploadFileExtNames + ",").Contains("," + exName + ","))
            {
                return Tools.GetReturnJsonString(false, localizer["CannotRename"].Value + exName + localizer["CannotRenameFileOrFolder"].Value, null, null);
            }
            var path = id.DESDecrypt();
            if (!fileManage.IsInUserRoot(path, userRootDir))
            {
                return Tools.GetReturnJsonString(false, localizer["CannotRenameNotIsMe"].Value, null, null);
            }
            var result = string.Empty;
            try
            {
                if (Directory.Exists(path))
                {
                    var dInfo = new DirectoryInfo(path);
                    // A folder takes newName exactly as given, in its current parent, and
                    // "refresh" tells the client to reload the tree.
                    dInfo.MoveTo(dInfo.Parent.FullName + "/" + newName);
                    result = "refresh";
                }
                else if (File.Exists(path))
                {
                    var fi = new FileInfo(path);
                    if (exName.IsNullOrWhiteSpace())
                    {
                        // A new file name without an extension keeps the old one, for example
                        // "report" on "a.pdf" becomes "report.pdf".
                        newName += Path.GetExtension(path);
                    }
                    fi.MoveTo(fi.DirectoryName + "/" + newName);
                }
                else
                {
                    return Tools.GetReturnJsonString(false, localizer["FileNotExists"].Value, null, null);
                }
                return Tools.GetReturnJsonString(true, result, null, null);
            }
            catch (IOException ex)
            {
                Business.Log.Add(ex);
                return Tools.GetReturnJsonString(false, ex.Message.Replace("\\", "/").ReplaceIgnoreCase(userRootDir.Replace("\\", "/"), ""), null, null);
            }
        }

        /// <summary>
        /// 移动
        /// </summary>
        /// <returns></returns>
        [HttpPost("MoveTo")]
        [ApiValidate]
        public string MoveTo()
        {
            var dir = Request.Forms("dir").DESDecrypt();
            var ids = Request.Forms("ids").Split('|');
            // The target folder must lie under the caller's root. Each moved item also has to pass
            // FileManage.IsInUserRoot below, or it is skipped.
            if (dir.IsNullOrWhiteSpace() || ids.Length == 0 || !IsUnderUserRoot(dir))
            {
                return Tools.GetReturnJsonString(false, localizer["ParamError"].Value, null, null);
            }
            var result = string.Empty;
            try
            {
                foreach (var idc in ids)
                {
                    var id = idc.DESDecrypt();
                    if (fileManage.IsInUserRoot(id, userRootDir))
                    {
                        //目录
                        if (Directory.Exists(id))
                        {
                            // Each item keeps its own name inside the target folder. An
                            // IOException stops the loop after the items already moved.
                            var newDir = dir + "/" + new DirectoryInfo(id).Name;
                            Directory.Move(id, newDir);
                            result = "refresh";
                        }
                        //文件
                        else if (File.Exists(id))
                        {
                            var newDir = dir + "/" + new FileInfo(id).Name;
                            File.Move(id, newDir);
                        }
                    }
                }

                return Tools.GetReturnJsonString(true, result, null, null);
            }
            catch (IOException ex)
            {
                Business.Log.Add(ex);
                return Tools.GetReturnJsonString(false, ex.Message.Replace("\\", "/").ReplaceIgnoreCase(userRootDir.Replace("\\", "/"), ""), null, null);
            }
        }

        /// <summary>
        /// 共享文件
        /// </summary>
        /// <returns></returns>
        [HttpPost("Share")]
        [ApiValidate]
        public string Share()
        {
            // This local userId holds the recipients' form value and hides the property only
            // inside this method. userRootDir still resolves through the property, so the root
            // checked below is the caller's.
            var userId = Request.Forms("userId");
            var date = Request.Forms("expireDate");
            var fileorDirs = Request.Forms("ids").Split('|');
            if (userId.IsNullOrWhiteSpace() || fileorDirs.Length == 0)
            {
                return Tools.GetReturnJsonString(false, localizer["ParamError"].Value, null, null);
            }
            var users = new Business.Organize().GetAllUsers(userId);
            if (users.Count == 0)
            {
                return Tools.GetReturnJsonString(false, localizer["NotExistsShareUser"].Value, null, null);
            }
            // With no valid expiry date, MaxValue is passed through its string form. The listings
            // detect this value by its year and show it as Nothing.
            var expireDate = (date.IsDateTime(out var dd) ? dd : DateExtensions.MaxValue.ToDateTimeString().ToDateTime());
            var curDate = DateExtensions.Now;
            var curUserId = Current.GetUserId(Request);
            var isNotFile = false;
            var fileShares = new List<Model.UserFileShare>();
            var total = 0;
            var bll = new Business.UserFileShare();
            foreach (var f in fileorDirs)
            {
                var path = f.DESDecrypt();
                if (!fileManage.IsInUserRoot(path, userRootDir))
                {
                    continue;
                }
                // Only files can be shared. Folders and missing paths are skipped, and isNotFile
                // switches the reply to the ShareFilesNot wording.
                if (!File.Exists(path))
                {
                    if (!isNotFile)
                    {
                        isNotFile = true;
                    }
                    continue;
                }
                var fileName = Path.GetFileName(path);
                // The key is the path relative to rootDir, with forward slashes, then encoded.
                // This matches Id1 from GetList, and GetMyShare rebuilds paths from it.
                var fileId = path.Replace("\\", "/").ReplaceIgnoreCase(rootDir.Replace("\\", "/"), "").DESEncrypt();
                var cols = bll.GetMyShareUsers(fileId, curUserId);
                foreach (var u in users)
                {
                    // A DataTable filter skips recipients who already hold a share of this file
                    // from the caller, so sharing again adds no duplicate rows.
                    if (cols.Select("UserId='" + u.Id.ToString() + "'").Length == 0)
                    {
                        fileShares.Add(new Model.UserFileShare { ExpireDate = expireDate, FileId = fileId, FileName = fileName, IsView = 0, ShareDate = curDate, ShareUserId = curUserId, UserId = u.Id });
                    }
                }
                // total counts files shared, not share rows, and it also counts a file whose
                // recipients all had it already.
                total++;
            }
            bll.Add(fileShares);
            // Success depends on at least one file being counted. All new share rows are written
            // in the single Add call above.
            return Tools.GetReturnJsonString(total > 0, isNotFile ? localizer["ShareTotal"].Value + total.ToString() + localizer["ShareFilesNot"].Value : localizer["ShareTotal"].Value + total.ToString() + localizer["ShareFiles"].Value, null, null);
        }

        /// <summary>
        /// Decides whether a decoded path is the caller's root or lies inside it. An empty path or
        /// root always yields false.
        /// </summary>
        private bool IsUnderUserRoot(string path)
        {
            if (path.IsNullOrWhiteSpace() || userRootDir.IsNullOrWhiteSpace())
            {
                return false;
            }
            var separators = new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            // GetFullPath resolves segments such as "..", so a path that climbs out of the root is
            // compared by where it ends up. Trailing separators are trimmed so that "root/" equals
            // "root".
            var full = Path.GetFullPath(path).TrimEnd(separators);
            var root = Path.GetFullPath(userRootDir).TrimEnd(separators);
            return full.Equals(root, StringComparison.OrdinalIgnoreCase)
                || full.StartsWith(root + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
        }
    }
}
