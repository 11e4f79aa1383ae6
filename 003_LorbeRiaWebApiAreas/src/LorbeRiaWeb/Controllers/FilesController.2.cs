/*
 * Stores uploaded files in per-user folders and streams them back. Each upload action takes only
 * the first posted file and checks its extension with IsUpload. It then requires a non-empty user
 * id, picks a folder, gets a free name from GetUploadFileName and writes the file.
 * SaveCKEditorFiles and SaveFiles return DES-encrypted paths relative to rootPath, which Show
 * resolves against rootPath. SaveFileManaeFiles encrypts an absolute path, which Show reads only
 * with fullpath=1. Show can also serve office files as cached PDFs, and ValidCode renders a
 * captcha image whose code is cached under the request's guid.
 */
using Microsoft.AspNetCore.Cors;
using Microsoft.AspNetCore.Http;
using System;
using Microsoft.AspNetCore.Mvc;
using LorbeRia.Business;
using LorbeRia.Utility;
using System.IO;
using Microsoft.AspNetCore.Hosting;
using System.Collections.Generic;
using System.Linq;
using LorbeRia.Model;
using Newtonsoft.Json.Linq;
using LorbeRia.Cache;
using Microsoft.Extensions.Localization;
using Current = LorbeRia.WebApi.LorbeRiaCommon.Current;

namespace LorbeRia.WebApi.Areas.LorbeRiaWeb.Controllers
{
    [Area("LorbeRiaWeb")]
    public class FilesController : Controller
    {
        /// <summary>
        /// Supplies the localized error texts put into the JSON replies.
        /// </summary>
        readonly IStringLocalizer<FilesController> localizer;
        public FilesController(IStringLocalizer<FilesController> _localizer)
        {
            localizer = _localizer;
        }
        /// <summary>
        /// A static field initializer runs once per type, so every upload folder and every relative
        /// Show path uses the root path read at that time.
        /// </summary>
        private static readonly string rootPath = FileManage.RootPath;
        public IActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// HTML编辑器上传图片
        /// </summary>
        /// <returns></returns>
        [WebValidate]
        public string SaveCKEditorFiles()
        {
            // Replies in the editor's shape: failures are {error:{number:-1,message}} and success
            // gives fileName, uploaded=1 and an absolute url. Any files after the first are
            // ignored.
            var files = Request.Form.Files;
            var json = new JObject();
            if (files.Count == 0)
            {
                json.Add("number", -1);
                json.Add("message", localizer["NotUploadFile"].Value);
                return new JObject() { { "error", json } }.ToString();
            }
            var file = files[0];
            //获取扩展名，不带点
            var extName = Path.GetExtension(file.FileName).TrimStart('.');
            if (!IsUpload(extName))
            {
                json.Add("number", -1);
                json.Add("message", localizer["CannotUploadThisType"].Value);
                return new JObject() { { "error", json } }.ToString();
            }
            // The user id names the storage folder, so an empty Guid is refused before anything
            // touches the disk.
            var userId = Current.GetUserId(Request);
            if (userId.IsEmptyGuid())
            {
                json.Add("number", -1);
                json.Add("message", localizer["UserNotLogin"].Value);
                return new JObject() { { "error", json } }.ToString();
            }
            var fileDir = "/files/" + userId.ToLowerString() + "/uploads/";
            var now = DateExtensions.Now;
            // The year has four digits and the month and day are zero-padded, so files land in
            // <root>/files/<userid>/uploads/yyyy/MM/dd/.
            var relativeDir = now.Year.ToString() + "/" + now.ToString("MM") + "/" + now.ToString("dd");
            var saveDir = rootPath + fileDir + relativeDir + "/";
            // GetFileName drops any folder part the client sent and spaces are removed, so "my
            // report.pdf" is stored as "myreport.pdf".
            var fileName = Path.GetFileName(file.FileName).Replace(" ", "");
            // The name is chosen before the folder exists; File.Exists is false for a missing
            // folder, so the first file of a day keeps its name.
            var uploadFileName = GetUploadFileName(saveDir, fileName);
            if (!Directory.Exists(saveDir))
            {
                Directory.CreateDirectory(saveDir);
            }
            // The name was already checked as free on disk, so Create makes a new file rather than
            // replacing one.
            using (var stream = System.IO.File.Create(saveDir + uploadFileName))
            {
                file.CopyTo(stream);
                stream.Flush();
            }
            JObject result = new JObject
            {
                { "fileName", uploadFileName },
                { "uploaded", 1 },
                { "url", (Request.IsHttps ? "https://" : "http://") +Request.Host.Value + Url.Content("~/LorbeRiaWeb/Files/Show?file=") + (fileDir + relativeDir + "/" + uploadFileName).DESEncrypt() }
            };
            return result.ToString();
        }

        /// <summary>
        /// 上传文件保存，返回相对路径
        /// </summary>
        /// <returns></returns>
        [WebValidate]
        public string SaveFiles()
        {
            // All three date parts come from one timestamp, so they describe the same day.
            var now = DateExtensions.Now;
            var year = now.ToString("yyyy");
            var month = now.ToString("MM");
            var day = now.ToString("dd");
            var files = Request.Form.Files;
            // filetype is an optional comma list that narrows the extensions IsUpload allows.
            var fileType = Request.Forms("filetype");
            JObject json = new JObject();
            // With no file posted, the reply is an empty JSON object and no error key.
            if (files.Count > 0)
            {
                var file = files[0];
                //获取扩展名，不带点
                var extName = Path.GetExtension(file.FileName).TrimStart('.');
                if (!IsUpload(extName))
                {
                    json.Add("error", localizer["CannotUploadThisType"].Value);
                    return json.ToString();
                }
                // Commas around both sides make the match whole-word. With filetype "jpg,png",
                // extension "PNG" matches ",png," regardless of case, while "pn" or "gif" is
                // refused.
                if (!fileType.IsNullOrWhiteSpace() && !("," + fileType + ",").ContainsIgnoreCase("," + extName + ","))
                {
                    json.Add("error", localizer["CannotUploadThisType"].Value);
                    return json.ToString();
                }
                var userId = Current.GetUserId(Request);
                if (userId.IsEmptyGuid())
                {
                    json.Add("error", localizer["UserNotLogin"].Value);
                    return json.ToString();
                }
                var fileDir = $"/files/{userId.ToLowerString()}/uploads/";
                //保存的相对路径和绝对路径
                var saveRelativeDir = fileDir + year + "/" + month + "/" + day + "/";
                var saveDir = rootPath + saveRelativeDir;

                //保存文件
                var fileName = Path.GetFileName(file.FileName).Replace(" ", "");
                var uploadFileName = GetUploadFileName(saveDir, fileName);
                if (!Directory.Exists(saveDir))
                {
                    Directory.CreateDirectory(saveDir);
                }
                using (var stream = System.IO.File.Create(saveDir + uploadFileName))
                {
                    file.CopyTo(stream);
                }
                json.Add("id", (saveRelativeDir + uploadFileName).DESEncrypt());
                // size is the byte length passed through ToFileSize.
                json.Add("size", file.Length.ToFileSize());
            }
            return json.ToString();
        }


        /// <summary>
        /// Keeps one signature per user: the upload is written as default.png in a wwwroot folder,
        /// replacing any earlier one, and no renaming is done.
        /// </summary>
        [WebValidate]
        public string SaveUserSign()
        {
            var files = Request.Form.Files;
            JObject json = new JObject();
            if (files.Count > 0)
            {
                var file = files[0];
                //获取扩展名，不带点
                var extName = Path.GetExtension(file.FileName).TrimStart('.');
                if (!IsUpload(extName))
                {
                    json.Add("error", localizer["CannotUploadThisType"].Value);
                    return json.ToString();
                }
                var userId = Current.GetUserId(Request);
                if (userId.IsEmptyGuid())
                {
                    json.Add("error", localizer["UserNotLogin"].Value);
                    return json.ToString();
                }
                // This is based on ContentRootPath, not rootPath, so these files sit outside the
                // upload root.
                var saveDir = Config.ContentRootPath + "/wwwroot/lorberia-files/user-signs/" + userId.ToLowerString() + "/";
                if (!Directory.Exists(saveDir))
                {
                    Directory.CreateDirectory(saveDir);
                }
                using (var stream = System.IO.File.Create(saveDir + "default.png"))
                {
                    file.CopyTo(stream);
                    stream.Flush();
                }
                // The returned path is web-relative rather than going through Show. A new Guid in
                // v makes browsers fetch the replaced image instead of a cached one.
                json.Add("id", "/lorberia-files/user-signs/" + userId.ToLowerString() + "/default.png?v=" + GuidExtensions.NewGuid().ToLowerNString());
            }
            return json.ToString();
        }

        /// <summary>
        /// 上传用户头像
        /// </summary>
        /// <returns></returns>
        [WebValidate]
        public string SaveUserHeader()
        {
            var files = Request.Form.Files;
            JObject json = new JObject();
            if (files.Count > 0)
            {
                var file = files[0];
                //获取扩展名，不带点
                var extName = Path.GetExtension(file.FileName).TrimStart('.');
                if (!IsUpload(extName))
                {
                    json.Add("error", localizer["CannotUploadThisType"].Value);
                    return json.ToString();
                }
                var userId = Current.GetUserId(Request);
                if (userId.IsEmptyGuid())
                {
                    json.Add("error", localizer["UserNotLogin"].Value);
                    return json.ToString();
                }
                // Header images go into a per-user folder under wwwroot, next to the signatures.
                var saveDir = Config.ContentRootPath + "/wwwroot/lorberia-files/user-headers/" + userId.ToLowerString() + "/";
                if (!Directory.Exists(saveDir))
                {
                    Directory.CreateDirectory(saveDir);
                }
                string fileName = Path.GetFileName(file.FileName).Replace(" ", "");
                // Unlike signatures, a clashing name gets a suffix, so earlier header images stay
                // on disk.
                string uploadFileName = GetUploadFileName(saveDir, fileName);


                using (var stream = System.IO.File.Create(saveDir + uploadFileName))
                {
                    file.CopyTo(stream);
                    stream.Flush();
                }
                // The stored name is part of the path, and v carries a new Guid.
                json.Add("id", "/lorberia-files/user-headers/" + userId.ToLowerString() + "/" + uploadFileName + "?v=" + GuidExtensions.NewGuid().ToLowerNString());
            }
            return json.ToString();
        }

        /// <summary>
        /// 文件管理器上传文件夹
        /// </summary>
        /// <returns></returns>
        [WebValidate]
        public string SaveFileManaeFiles()
        {
            var files = Request.Form.Files;
            JObject json = new JObject();
            if (files.Count > 0)
            {
                var file = files[0];
                //获取扩展名，不带点
                var extName = Path.GetExtension(file.FileName).TrimStart('.');
                if (!IsUpload(extName))
                {
                    json.Add("error", localizer["CannotUploadThisType"].Value);
                    return json.ToString();
                }
                var userId = Current.GetUserId(Request);
                if (userId.IsEmptyGuid())
                {
                    json.Add("error", localizer["UserNotLogin"].Value);
                    return json.ToString();
                }
                // dir holds an encrypted absolute folder; when it decrypts to blank, the user's
                // default files folder is used.
                var fromDir = Request.Forms("dir").DESDecrypt();
                var saveDir = fromDir.IsNullOrWhiteSpace() ? rootPath + "/files/" + userId.ToLowerString() + "/files/" : fromDir + "/";
                // Only a supplied folder is checked with HasAccess, using its full path with
                // trailing separators trimmed; the default per-user folder is not checked.
                if (!fromDir.IsNullOrWhiteSpace() && !UserFile.HasAccess(Path.GetFullPath(fromDir).TrimEnd('/', '\\')))
                {
                    json.Add("error", "不能访问！");
                    return json.ToString();
                }
                var fileName = Path.GetFileName(file.FileName).Replace(" ", "");
                var uploadFileName = GetUploadFileName(saveDir, fileName);

                if (!Directory.Exists(saveDir))
                {
                    Directory.CreateDirectory(saveDir);
                }
                using (var stream = System.IO.File.Create(saveDir + uploadFileName))
                {
                    file.CopyTo(stream);
                    stream.Flush();
                }
                // The absolute path is encrypted here, so Show needs fullpath=1 to open it.
                json.Add("id", (saveDir + uploadFileName).DESEncrypt());
                json.Add("size", file.Length.ToFileSize());
            }
            return json.ToString();
        }



        /// <summary>
        /// 判断后缀名是否允许上传
        /// </summary>
        /// <param name="extName"></param>
        /// <returns></returns>
        private bool IsUpload(string extName)
        {
            // A non-blank configured list acts as the allowed set; otherwise the fixed list below
            // is refused and anything else passes. With config "jpg,png", "JPG" passes; with no
            // config, "js" is refused and "txt" passes.
            if (!Config.UploadFileExtNames.IsNullOrWhiteSpace())
            {
                return ("," + Config.UploadFileExtNames + ",").ContainsIgnoreCase("," + extName + ",");
            }
            else
            {
                return !(",exe,msi,bat,cshtml,html,htm,shtml,xhtml,xht,mht,mhtml,svg,svgz,asp,aspx,ashx,ascx,cs,dll,js,vbs,css,").ContainsIgnoreCase("," + extName + ",");
            }
        }

        /// <summary>
        /// 上传文件如果文件存在重新命名文件
        /// </summary>
        /// <param name="saveDir"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetUploadFileName(string saveDir, string fileName)
        {

            // On a clash, "_" plus three random lowercased characters is appended and the check
            // repeats until a free name is found. For example, "a.png" becomes "a_x1k.png", then
            // "a_x1k_p9q.png".
            if (System.IO.File.Exists(saveDir + fileName))
            {
                var extName = Path.GetExtension(fileName);
                var name = Path.GetFileNameWithoutExtension(fileName) + "_" + Tools.GetRandomString(3).ToLower();
                return GetUploadFileName(saveDir, name + extName);
            }
            else
            {
                return fileName.Replace(" ", "");
            }
        }

        /// <summary>
        /// Maps an extension (no dot) to a Content-Disposition kind and a MIME type. Extensions are
        /// lowercased first, so "JPG" gives ("inline","image/jpeg"); other image types keep their
        /// own name, as in "image/png".
        /// </summary>
        private (string, string) GetHeadType(string extName)
        {
            if (extName.IsNullOrWhiteSpace())
            {
                // A blank extension is sent as a generic download.
                return ("attachment", "application/octet-stream");
            }
            extName = extName.Trim().ToLower();
            if (",jpg,jpeg,png,gif,tif,tiff,".Contains("," + extName + ","))
            {
                return ("inline", "image/" + ("jpg".Equals(extName) ? "jpeg" : extName));
            }
            else if (",txt,inf,log,ini,conf,cnf,".Contains("," + extName + ","))
            {
                // Plain text is labelled with the gb2312 charset.
                return ("inline", "text/plain;charset=gb2312");
            }
            else if (",pdf,".Contains("," + extName + ","))
            {
                return ("inline", "application/pdf");
            }
            else if (",json,".Contains("," + extName + ","))
            {
                return ("inline", "application/json");
            }
            else if (",doc,docx,dot,".Contains("," + extName + ","))
            {
                // doc, docx and dot all get the same wordprocessing MIME type.
                return ("attachment", "application/vnd.openxmlformats-officedocument.wordprocessingml.document");
            }
            else if (",xls,xlsx,".Contains("," + extName + ","))
            {
                return ("attachment", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
            }
            else if (",ppt,pptx,pps,pot,ppa,".Contains("," + extName + ","))
            {
                return ("attachment", "application/vnd.openxmlformats-officedocument.presentationml.presentation");
            }
            else
            {
                // Any extension not listed is offered as a download.
                return ("attachment", "application/octet-stream");
            }
        }

        private static bool IsInRootPath(string path)
        {
            // An empty rootPath falls back to the separator. Trailing separators are trimmed and
            // one is added, so "/data/files" becomes "/data/files/" and "/data/filesX/a" does not
            // count as inside.
            var root = Path.GetFullPath(string.IsNullOrEmpty(rootPath) ? Path.DirectorySeparatorChar.ToString() : rootPath)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath resolves ".." segments before the prefix check, and the comparison
            // ignores case.
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        private bool IsOfficeFile(string file)
        {
            // Here the extension keeps its dot, so the list entries include it.
            var extName = Path.GetExtension(file);
            return ",.doc,.docx,.xls,.xlsx,.ppt,.pptx,.wps,.dps,.et,".ContainsIgnoreCase("," + extName + ",");
        }

        /// <summary>
        /// 显示文件
        /// </summary>
        /// <returns></returns>
        [WebValidate]
        public IActionResult Show()
        {
            // The encrypted id is read from file and, if that is blank, from id.
            var fileId = Request.Querys("file");
            if (fileId.IsNullOrWhiteSpace())
            {
                fileId = Request.Querys("id");
            }
            if (fileId.IsNullOrWhiteSpace())
            {
                return new ContentResult() { Content = "文件不存在！", ContentType = "text/html;charset=utf-8" };
            }
            var file = fileId.DESDecrypt();
            // fullpath=1 treats the decrypted value as an absolute path; otherwise it is appended
            // to rootPath.
            var isFullPath = "1".Equals(Request.Querys("fullpath"));
            var fileInfo = new FileInfo(isFullPath ? file : rootPath + file);
            // Relative ids must resolve inside rootPath after normalization, or the file is
            // reported as missing.
            if (!isFullPath && !IsInRootPath(fileInfo.FullName))
            {
                return new ContentResult() { Content = "文件不存在！", ContentType = "text/html;charset=utf-8" };
            }
            if (!fileInfo.Exists)
            {
                return new ContentResult() { Content = "文件不存在！", ContentType = "text/html;charset=utf-8" };
            }
            // Absolute paths skip the root check and need HasAccess on the file's folder instead.
            if (isFullPath && !UserFile.HasAccess(fileInfo.DirectoryName))
            {
                return new ContentResult() { Content = "不能访问！", ContentType = "text/html;charset=utf-8" };
            }
            //是否下载
            var isDownload = "1".Equals(Request.Querys("download"));

            //如果不是下载文件并且是office文件转换成PDF文件显示
            if (!isDownload && IsOfficeFile(file))
            {
                // The folder relative to rootPath is mirrored under tmpfiles. With root "/r" and
                // file folder "/r/files/u/x", the PDF is cached at
                // /r/tmpfiles/files/u/x/<name>.pdf.
                var relativePath = fileInfo.DirectoryName.Replace("\\", "/").Substring(rootPath.Replace("\\", "/").Length).TrimStart('/');
                var tmpDir = rootPath + "/tmpfiles/" + relativePath + "/";
                var pdfFile = tmpDir + Path.GetFileNameWithoutExtension(fileInfo.FullName) + ".pdf";
                // A PDF already in the cache is reused. If conversion returns blank or no file
                // exists, the original document is served.
                if (!System.IO.File.Exists(pdfFile))
                {
                    pdfFile = DocExtensions.ToPdf(fileInfo.FullName, tmpDir);
                    if (!pdfFile.IsNullOrWhiteSpace() && System.IO.File.Exists(pdfFile))
                    {
                        fileInfo = new FileInfo(pdfFile);
                        // file is switched too, so GetHeadType below sees the .pdf extension.
                        file = pdfFile;
                    }
                }
                else
                {
                    fileInfo = new FileInfo(pdfFile);
                    file = pdfFile;
                }
            }

            // download=1 forces an attachment with a generic type, ignoring the extension.
            var head = isDownload ? ("attachment", "application/octet-stream") : GetHeadType(Path.GetExtension(file).TrimStart('.'));
            // The URL-encoded name goes into both the Server-FileName header and
            // Content-Disposition.
            var fileName = fileInfo.Name.UrlEncode();
            Response.Headers.Add("Server-FileName", fileName);
            Response.Headers.Add("Vary", "Accept-Encoding");
            Response.Headers.Add("Content-Disposition", head.Item1 + ";filename=" + fileName);
            Response.ContentLength = fileInfo.Length;
            // FileStreamResult disposes the opened stream after writing it.
            return File(fileInfo.OpenRead(), head.Item2);
        }


        /// <summary>
        /// 返回验证码图片
        /// </summary>
        [WebValidate(Valid = false)]
        public void ValidCode()
        {
            // Valid=false on this action lets users who are not logged in fetch a captcha.
            var guid = Request.Querys("guid");
            var bg = Tools.GetWebRootPath() + "/vcodebg.png";
            string code;
            var ms = Tools.GetValidateImg(out code, bg);
            // The code is cached under the prefix plus guid, expiring 30 minutes from now.
            IO.Insert("rf_vue_validcode_" + guid, code, DateExtensions.Now.AddMinutes(30));
            Response.Clear();
            Response.ContentType = "image/png";
            // GetBuffer can be longer than the data, so only ms.Length bytes are written.
            Response.Body.WriteAsync(ms.GetBuffer(), 0, (int)ms.Length).GetAwaiter().GetResult();
            Response.Body.DisposeAsync().GetAwaiter().GetResult();
        }
    }
}
