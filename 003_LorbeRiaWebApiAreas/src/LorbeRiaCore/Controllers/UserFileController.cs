/*
 * Serves the current user's "my files" pages over a personal folder beneath FileManage.RootPath,
 * which List and Tree1 create when it is missing. Files and folders travel between browser and
 * server as ids. GetId strips the root prefix and encrypts the remainder, and GetPath decrypts an
 * id back to a full path; it returns the user root for a blank id and an empty string for any path
 * that IsInUserRoot rejects. Every action that receives an id resolves it through GetPath first,
 * so AddDir, Delete, ReName and MoveToSave work only on paths that pass that check. The folder
 * tree loads lazily: Tree1 returns the root plus one level, and TreeRefresh supplies a folder's
 * children on request.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using Current = LorbeRia.WebApi.LorbeRiaCommon.Current;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// "我的文件"页面：文件和文件夹以相对于文件根目录的路径加密串标识
    /// </summary>
    [Area("LorbeRiaCore")]
    public class UserFileController : Controller
    {
        private readonly FileManage fileManage = new FileManage();
        /// <summary>
        /// Used only by GetFileIco, which produces the file type text that QueryList shows.
        /// </summary>
        private readonly IStringLocalizer<FileManageController> localizer;

        public UserFileController(IStringLocalizer<FileManageController> localizer)
        {
            this.localizer = localizer;
        }

        /// <summary>
        /// Recomputed from the request's user id on every access, so it always reflects the current
        /// caller.
        /// </summary>
        private string UserRoot => fileManage.GetUserRoot(Current.GetUserId(Request));

        /// <summary>
        /// 加密串对应的完整路径，不在人员根目录中时返回空
        /// </summary>
        private string GetPath(string id)
        {
            // A blank id means the user root. Otherwise the decrypted relative path is appended to
            // RootPath, and GetFullPath resolves any "." or ".." segments so that the containment
            // check below tests the real target.
            var path = id.IsNullOrWhiteSpace() ? UserRoot : Path.GetFullPath(FileManage.RootPath + id.DESDecrypt());
            return fileManage.IsInUserRoot(path, UserRoot) ? path : string.Empty;
        }

        private static string GetId(string path)
        {
            return path.Replace("\\", "/").Substring(FileManage.RootPath.Replace("\\", "/").Length).DESEncrypt();
        }

        /// <summary>
        /// "我的文件"框架页：左边文件夹树（parent.frames[0]），右边文件列表
        /// </summary>
        [ApiValidate]
        public IActionResult Index()
        {
            // appid and tabid are URL-encoded and passed to the Doc index view so that its frames
            // can carry them along.
            ViewData["query"] = "appid=" + Request.Querys("appid").UrlEncode() + "&tabid=" + Request.Querys("tabid").UrlEncode();
            return View("~/Areas/LorbeRiaCore/Views/Doc/Index.cshtml");
        }

        [ApiValidate]
        public IActionResult Tree()
        {
            ViewData["appid"] = Request.Querys("appid");
            return View();
        }

        [ApiValidate]
        public IActionResult List()
        {
            // Creating the user root first ensures that the DirectoryInfo objects below refer to
            // an existing folder, even for a first-time user.
            Directory.CreateDirectory(UserRoot);
            var dir = GetPath(Request.Querys("id"));
            // A missing or rejected id falls back to the user root instead of failing.
            dir = dir.IsNullOrWhiteSpace() ? UserRoot : dir;
            // Breadcrumb titles run from the user root down to dir; they are HTML-encoded and
            // joined with an encoded ">" for direct output.
            var path = fileManage.GetDirectoryNavigation(new DirectoryInfo(dir), new DirectoryInfo(UserRoot), "我的文件")
                .Select(p => WebUtility.HtmlEncode(p.Value<string>("title")));
            ViewData["path"] = string.Join(" &gt; ", path);
            ViewData["id"] = GetId(dir);
            ViewData["isselect"] = Request.Querys("isselect");
            ViewData["ismobile"] = Request.Querys("ismobile");
            ViewData["appid"] = Request.Querys("appid");
            // The id is derived again from the resolved dir, so the links stay valid even when the
            // incoming id was not.
            ViewData["queryString"] = "?id=" + GetId(dir) + "&appid=" + Request.Querys("appid").UrlEncode() + "&isselect=" + Request.Querys("isselect").UrlEncode();
            return View();
        }

        /// <summary>
        /// 文件夹下的文件夹和文件（jqGrid），有关键字时搜索所有下级
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken, ApiValidate]
        public string QueryList()
        {
            // A rejected id gives an empty path, Directory.Exists returns false, and the grid
            // receives zero rows.
            var dir = GetPath(Request.Querys("id"));
            var rows = new JArray();
            if (Directory.Exists(dir))
            {
                var info = new DirectoryInfo(dir);
                var word = Request.Forms("searchword");
                // Without a search word, only direct children are listed. With one, every
                // descendant folder and file whose name contains the trimmed word matches; for
                // example, "rep" becomes the pattern *rep*.
                var option = word.IsNullOrWhiteSpace() ? SearchOption.TopDirectoryOnly : SearchOption.AllDirectories;
                var pattern = word.IsNullOrWhiteSpace() ? "*" : "*" + word.Trim() + "*";
                // Folders are added before files so they appear first. Each folder link reopens
                // List on that folder and keeps appid and isselect.
                foreach (var sub in info.GetDirectories(pattern, option))
                {
                    rows.Add(GetRow(sub.FullName, "<i class=\"fa fa-folder\" style=\"margin-right:4px;\"></i><a href=\"List?id=" + GetId(sub.FullName) + "&appid=" + Request.Querys("appid").UrlEncode() + "&isselect=" + Request.Querys("isselect").UrlEncode() + "\">" + WebUtility.HtmlEncode(sub.Name) + "</a>", sub.Name, sub.LastWriteTime, "文件夹", string.Empty));
                }
                foreach (var file in info.GetFiles(pattern, option))
                {
                    // Passes the extension without its dot; returns the icon class and, through
                    // type, the localized type text.
                    var ico = fileManage.GetFileIco(file.Extension.TrimStart('.'), out string type, localizer);
                    var id = GetId(file.FullName);
                    rows.Add(GetRow(file.FullName, "<i class=\"" + ico + "\" style=\"margin-right:4px;\"></i><a target=\"_blank\" href=\"" + id.ToFilesShowUrl(null) + "\">" + WebUtility.HtmlEncode(file.Name) + "</a>", file.Name, file.LastWriteTime, type, file.Length.ToFileSize()));
                }
            }
            // total equals the row count because every match is returned in a single response.
            return new JObject { { "userdata", new JObject { { "total", rows.Count } } }, { "rows", rows } }.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// name holds the display HTML and name1 the plain name. id is the same encrypted form that
        /// GetPath accepts.
        /// </summary>
        private static JObject GetRow(string path, string name, string name1, DateTime date, string type, string size)
        {
            return new JObject { { "id", GetId(path) }, { "Name", name }, { "Name1", name1 }, { "Date", date.ToShortDateTimeString() }, { "Type", type }, { "Size", size } };
        }

        [HttpPost, ValidateAntiForgeryToken, ApiValidate]
        public string AddDir()
        {
            var dir = GetPath(Request.Querys("id"));
            var name = Request.Forms("DirName").Trim1();
            // The name is checked before the folder, so an empty name reports the name error even
            // when the folder is also invalid.
            if (name.IsNullOrWhiteSpace() || name.ContainsWindowsFileChar(out string chars))
            {
                return "文件夹名称不能为空或包含字符\\/:*?\"<>|!";
            }
            if (dir.IsNullOrWhiteSpace())
            {
                return "文件夹不存在!";
            }
            // Creating a folder that already exists does nothing, so a duplicate name still
            // returns "1".
            Directory.CreateDirectory(Path.Combine(dir, name));
            return "1";
        }

        [HttpPost, ValidateAntiForgeryToken, ApiValidate]
        public string Delete()
        {
            // Ids outside the user root resolve to empty, and the root itself is filtered out, so
            // neither is deleted. Ids that match nothing are skipped, and the success message is
            // returned regardless.
            foreach (var path in Request.Forms("files").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(GetPath).Where(p => p.IsNotNullOrWhiteSpace() && p != UserRoot))
            {
                if (Directory.Exists(path))
                {
                    // Folders are removed recursively together with their contents.
                    Directory.Delete(path, true);
                }
                else if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
            }
            return "删除成功!";
        }

        /// <summary>
        /// 重命名，文件不带扩展名时保留原扩展名
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken, ApiValidate]
        public string ReName()
        {
            var path = GetPath(Request.Forms("file"));
            var name = Request.Forms("newname").Trim1();
            if (name.IsNullOrWhiteSpace() || name.ContainsWindowsFileChar(out string chars))
            {
                return "名称不能为空或包含字符\\/:*?\"<>|!";
            }
            // Folders are checked first. The user root is never renamed; it falls through to the
            // not-found message because it is not a file.
            if (Directory.Exists(path) && path != UserRoot)
            {
                Directory.Move(path, Path.Combine(Path.GetDirectoryName(path), name));
                return "1";
            }
            if (!System.IO.File.Exists(path))
            {
                return "文件或文件夹不存在!";
            }
            // A new file name without an extension keeps the old one. Renaming a.docx to "report"
            // gives report.docx, while "report.txt" is used as given.
            System.IO.File.Move(path, Path.Combine(Path.GetDirectoryName(path), Path.HasExtension(name) ? name : name + Path.GetExtension(path)));
            return "1";
        }

        [ApiValidate]
        public IActionResult MoveTo()
        {
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 移动所选（地址栏movedir）到目录movetodir
        /// </summary>
        [HttpPost, ValidateAntiForgeryToken, ApiValidate]
        public string MoveToSave()
        {
            // The target comes from the form, while the items come from the query string. A
            // missing or rejected target stops the whole move.
            var to = GetPath(Request.Forms("movetodir"));
            if (!Directory.Exists(to))
            {
                return "请选择要移动到的目录!";
            }
            // The user root and the target folder itself are never moved.
            foreach (var path in Request.Querys("movedir").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(GetPath).Where(p => p.IsNotNullOrWhiteSpace() && p != UserRoot && p != to))
            {
                // A folder is skipped when IsInUserRoot(to, path) holds, which is the same
                // containment test GetPath uses. Files are moved whenever they exist.
                if (Directory.Exists(path) && !fileManage.IsInUserRoot(to, path))
                {
                    Directory.Move(path, Path.Combine(to, Path.GetFileName(path)));
                }
                else if (System.IO.File.Exists(path))
                {
                    System.IO.File.Move(path, Path.Combine(to, Path.GetFileName(path)));
                }
            }
            return "1";
        }

        /// <summary>
        /// 分享所选（地址栏sharedir，逗号分隔）：分享接口以完整路径的加密串标识文件
        /// </summary>
        [ApiValidate]
        public IActionResult Share()
        {
            var paths = Request.Querys("sharedir").Split(',', StringSplitOptions.RemoveEmptyEntries).Select(GetPath).Where(p => p.IsNotNullOrWhiteSpace()).ToList();
            // Ids are joined with "|" and names with "、" in the same order, so the n-th name
            // belongs to the n-th id.
            ViewData["ids"] = string.Join("|", paths.Select(p => p.DESEncrypt()));
            ViewData["names"] = string.Join("、", paths.Select(Path.GetFileName));
            return View();
        }

        /// <summary>
        /// 文件夹树（根为"我的文件"）
        /// </summary>
        [ApiValidate]
        public string Tree1()
        {
            Directory.CreateDirectory(UserRoot);
            // The root gets parentId "0" and is marked open and current, so the tree starts
            // expanded with "我的文件" selected.
            var root = GetNode(UserRoot, "我的文件", true);
            root["childs"] = GetChilds(UserRoot);
            return new JArray(root).ToString(Newtonsoft.Json.Formatting.None);
        }

        [ApiValidate]
        public string TreeRefresh()
        {
            var dir = GetPath(Request.Querys("parentid"));
            // An unknown or rejected parent id yields an empty array.
            return (Directory.Exists(dir) ? GetChilds(dir) : new JArray()).ToString(Newtonsoft.Json.Formatting.None);
        }

        private static JArray GetChilds(string dir)
        {
            return new JArray(new DirectoryInfo(dir).GetDirectories().Select(p =>
            {
                var node = GetNode(p.FullName, p.Name, false);
                // Only one level is read. A folder that has subfolders gets an empty childs array
                // to mark it as expandable, and TreeRefresh fills it in later.
                if (p.GetDirectories().Length > 0)
                {
                    node.Add("childs", new JArray());
                }
                return node;
            }));
        }

        private static JObject GetNode(string path, string title, bool isRoot)
        {
            // parentId is the id of the containing folder, so it matches the id of the node one
            // level up.
            return new JObject { { "id", GetId(path) }, { "title", title }, { "ico", "fa-folder" }, { "parentId", isRoot ? "0" : GetId(Path.GetDirectoryName(path)) }, { "open", isRoot }, { "current", isRoot } };
        }
    }
}
