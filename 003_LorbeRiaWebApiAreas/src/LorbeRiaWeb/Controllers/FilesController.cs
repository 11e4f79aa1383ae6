/*
 * Stores files uploaded by the logged-in user and serves them back, with every result returned as
 * a JSON string. General and CKEditor uploads go into per-user year/month/day folders under
 * rootPath. Signatures and avatars go under wwwroot, and file-manager uploads go into a chosen
 * folder. Every upload action passes the first file through IsUpload, checks the user id, and for
 * most kinds picks a free name with GetUploadFileName. Returned ids are DESEncrypt-ed paths, which
 * Show later decrypts to stream the file, converting Office documents to PDF unless a download is
 * forced. ValidCode opts out of the login filter and caches a captcha code per client guid.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Primitives;
using LorbeRia.Business;
using LorbeRia.Cache;
using LorbeRia.Utility;
using Newtonsoft.Json.Linq;

namespace LorbeRia.WebApi.Areas.LorbeRiaWeb.Controllers
{
    /// <summary>
    /// 文件操作Controller
    /// </summary>
    [Area("LorbeRiaWeb")]
    public class FilesController : Controller
    {
        /// <summary>
        /// Read once when the class is first used, so any later change to FileManage.RootPath is
        /// not seen by this controller.
        /// </summary>
        private static readonly string rootPath = FileManage.RootPath;
        private readonly IStringLocalizer<FilesController> localizer;

        public FilesController(IStringLocalizer<FilesController> _localizer)
        {
            localizer = _localizer;
        }

        /// <summary>
        /// 视图
        /// </summary>
        /// <returns></returns>
        public IActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// 保存CKEditor上传的文件
        /// </summary>
        /// <returns></returns>
        [WebValidate]
        public string SaveCKEditorFiles()
        {
            // Errors are returned in CKEditor's nested form {"error":{"number":-1,"message":...}},
            // and success is returned as fileName, uploaded = 1 and url.
            IFormFileCollection files = Request.Form.Files;
            var json = new JObject();
            if (files.Count == 0)
            {
                json.Add("number", -1);
                json.Add("message", localizer["NotUploadFile"].Value);
                return new JObject
                {
                    {"error",json }
                }.ToString();
            }
            // Only the first file is used, and any others in the form are ignored.
            var file = files[0];
            // The extension is taken without its dot. A name with no extension gives "", which
            // IsUpload then checks as ",,".
            var extName = Path.GetExtension(file.FileName).TrimStart('.');
            if (!IsUpload(extName))
            {
                json.Add("number", -1);
                json.Add("message", localizer["CannotUploadThisType"].Value);
                return new JObject
                {
                    {"error",json }
                }.ToString();
            }
            // The type check comes before the login check, so a disallowed file from a logged-out
            // user reports the type error.
            var userId = Current.GetUserId(Request);
            if (userId.IsEmptyGuid())
            {
                json.Add("number", -1);
                json.Add("message", localizer["UserNotLogin"].Value);
                return new JObject
                {
                    {"error",json }
                }.ToString();
            }
            var now = DateExtensions.Now;
            var dir = $"/files/{userId.ToLowerString()}/uploads/";

            // Month and day are zero-padded to two digits, so the folder is year/MM/dd.
            var dir2 = now.Year.ToString() + "/" + now.ToString("MM") + "/" + now.ToString("dd");
            string saveDir = rootPath + dir + dir2 + "/";
            // Spaces are removed, so "my file.png" is saved as "myfile.png".
            string name = Path.GetFileName(file.FileName).Replace(" ", "");
            // The name is chosen before the folder exists. For a new folder, File.Exists is false
            // and the name is kept as it is.
            string fileName = GetUploadFileName(saveDir, name);
            if (!Directory.Exists(saveDir))
            {
                Directory.CreateDirectory(saveDir);
            }
            using (var stream = System.IO.File.Create(saveDir + fileName))
            {
                file.CopyTo(stream);
                stream.Flush();
            }
            // The url points to the Show action with the encrypted path relative to rootPath. Its
            // scheme follows Request.IsHttps.
            json = new JObject
            {
                {"fileName",fileName },
                {"uploaded", 1 },
                {"url",(Request.IsHttps?"https://":"http://") + Request.Host.Value + Url.Content("~/LorbeRiaWeb/Files/Show?file=") + (dir + dir2 +"/"+ fileName).DESEncrypt() }
            };
            return json.ToString();
        }


        /// <summary>
        /// 保存文件
        /// 参数：filetype：指定上传文件的类型多个类型用逗号分隔
        /// 返回：Json
        ///     id：文件保存相对路径
        ///     size:文件大小
        /// </summary>
        [WebValidate]
        public string SaveFiles()
        {
            var now = DateExtensions.Now;
            string year = now.ToString("yyyy");
            string month = now.ToString("MM");
            string day = now.ToString("dd");
            IFormFileCollection files = Request.Form.Files;
            // filetype is an optional comma-separated list of extensions that narrows the IsUpload
            // result for this request.
            string filetype = Request.Forms("filetype");
            var json = new JObject();
            // With no file in the form the action returns "{}", with neither id nor error.
            if (files.Count > 0)
            {
                var file = files[0];
                var extName = Path.GetExtension(file.FileName).TrimStart('.');
                if (!IsUpload(extName))
                {
                    json.Add("error", localizer["CannotUploadThisType"].Value);
                    return json.ToString();
                }
                //如果有传类型参数，则判断文件是否是指定的类型
                if (!filetype.IsNullOrWhiteSpace())
                {
                    // Wrapping both sides in commas matches whole entries only. For filetype
                    // "jpg,png", the extension "pn" looks for ",pn," in ",jpg,png," and is
                    // rejected.
                    if (!("," + filetype + ",").ContainsIgnoreCase("," + extName + ","))
                    {
                        json.Add("error", localizer["CannotUploadThisType"].Value);
                        return json.ToString();
                    }
                }
                var userId = Current.GetUserId(Request);
                if (userId.IsEmptyGuid())
                {
                    json.Add("error", localizer["UserNotLogin"].Value);
                    return json.ToString();
                }
                string dir = "/files/" + userId.ToLowerString() + "/uploads/";
                string saveDir = rootPath + dir + year + "/" + month + "/" + day + "/";
                string name = Path.GetFileName(file.FileName).Replace(" ", "");
                string fileName = GetUploadFileName(saveDir, name);
                if (!Directory.Exists(saveDir))
                {
                    Directory.CreateDirectory(saveDir);
                }
                using (var stream = System.IO.File.Create(saveDir + fileName))
                {
                    file.CopyTo(stream);
                }
                // id is the path relative to rootPath, encrypted. Show adds rootPath back when
                // fullpath is not "1".
                json.Add("id", (dir + year + "/" + month + "/" + day + "/" + fileName).DESEncrypt());
                json.Add("size", file.Length.ToFileSize());
            }
            return json.ToString();
        }

        /// <summary>
        /// 保存用户签章图片
        /// </summary>
        [WebValidate]
        public string SaveUserSign()
        {
            IFormFileCollection files = Request.Form.Files;
            var json = new JObject();
            if (files.Count > 0)
            {
                var file = files[0];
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
                // Each signature upload overwrites default.png in the user's folder.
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
                // The random v query value makes each returned URL different, so a browser does
                // not show a cached older signature.
                json.Add("id", "/lorberia-files/user-signs/" + userId.ToLowerString() + "/default.png?v=" + GuidExtensions.NewGuid().ToLowerNString());
            }
            return json.ToString();
        }

        /// <summary>
        /// 保存用户头像
        /// </summary>
        [WebValidate]
        public string SaveUserHeader()
        {
            IFormFileCollection files = Request.Form.Files;
            var json = new JObject();
            if (files.Count > 0)
            {
                var file = files[0];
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
                // Unlike signatures, avatars keep unique names from GetUploadFileName, so earlier
                // files stay in the folder.
                var saveDir = Config.ContentRootPath + "/wwwroot/lorberia-files/user-headers/" + userId.ToLowerString() + "/";
                if (!Directory.Exists(saveDir))
                {
                    Directory.CreateDirectory(saveDir);
                }
                string name = Path.GetFileName(file.FileName).Replace(" ", "");
                string fileName = GetUploadFileName(saveDir, name);
                using (var stream = System.IO.File.Create(saveDir + fileName))
                {
                    file.CopyTo(stream);
                    stream.Flush();
                }

                json.Add("id", "/lorberia-files/user-headers/" + userId.ToLowerString() + "/" + fileName + "?v=" + GuidExtensions.NewGuid().ToLowerNString());
            }
            return json.ToString();
        }

        /// <summary>
        /// 文件管理上传文件
        /// </summary>
        /// <returns></returns>
        [WebValidate]
        public string SaveFileManaeFiles()
        {
            IFormFileCollection files = Request.Form.Files;
            var json = new JObject();
            if (files.Count > 0)
            {
                var file = files[0];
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
                // dir is a DESDecrypt-ed folder from the form. When it is blank, the user's
                // /files/<id>/files/ folder under rootPath is used.
                string dir = Request.Forms("dir").DESDecrypt();
                string rootDir = dir.IsNullOrWhiteSpace() ? rootPath + "/files/" + userId.ToLowerString() + "/files/" : dir + "/";
                var saveDir = rootDir;
                string name = Path.GetFileName(file.FileName).Replace(" ", "");
                string fileName = GetUploadFileName(saveDir, name);
                if (!Directory.Exists(saveDir))
                {
                    Directory.CreateDirectory(saveDir);
                }
                using (var stream = System.IO.File.Create(saveDir + fileName))
                {
                    file.CopyTo(stream);
                    stream.Flush();
                }
                // Here id encrypts the whole saveDir path, not a path relative to rootPath, so
                // Show needs fullpath=1 to find it.
                json.Add("id", (saveDir + fileName).DESEncrypt());
                json.Add("size", file.Length.ToFileSize());
            }
            return json.ToString();
        }

        /// <summary>
        /// 判断是否允许上传
        /// </summary>
        /// <param name="extName"></param>
        /// <returns></returns>
        private bool IsUpload(string extName)
        {
            // When Config.UploadFileExtNames is set it works as an allow-list. Otherwise the fixed
            // list below works as a deny-list.
            if (!Config.UploadFileExtNames.IsNullOrWhiteSpace())
            {
                // For an allow-list of "jpg,png", the extension "png" looks for ",png," in
                // ",jpg,png," and is accepted.
                return ("," + Config.UploadFileExtNames + ",").ContainsIgnoreCase("," + extName + ",");
            }
            else
            {
                // An empty extension looks for ",,", which this list does not contain, so files
                // without an extension pass here.
                return !",exe,msi,bat,cshtml,html,htm,shtml,xhtml,xht,mht,mhtml,svg,svgz,asp,aspx,ashx,ascx,cs,dll,js,vbs,css,".ContainsIgnoreCase("," + extName + ",");
            }
        }

        /// <summary>
        /// 获取未重复的上传文件名
        /// </summary>
        /// <param name="saveDir"></param>
        /// <param name="fileName"></param>
        /// <returns></returns>
        private string GetUploadFileName(string saveDir, string fileName)
        {
            // On a clash the name gets "_" plus three random lowercase characters, and the check
            // repeats on the new name. So "a.png" becomes "a_xyz.png", and if that also exists it
            // becomes "a_xyz_qrs.png".
            if (System.IO.File.Exists(saveDir + fileName))
            {
                string extension = System.IO.Path.GetExtension(fileName);
                string name = System.IO.Path.GetFileNameWithoutExtension(fileName) + "_" + Tools.GetRandomString(3).ToLower();
                return GetUploadFileName(saveDir, name + extension);
            }
            return fileName.Replace(" ", "");
        }

        /// <summary>
        /// 根据扩展名获取响应头类型
        /// </summary>
        /// <param name="extName"></param>
        /// <returns></returns>
        private (string disposition, string contentType) GetHeadType(string extName)
        {
            if (extName.IsNullOrWhiteSpace())
            {
                return ("attachment", "application/octet-stream");
            }
            // The extension is lowercased first, so "PNG" matches the lowercase lists below.
            var ext = extName.Trim().ToLower();
            if (",jpg,jpeg,png,gif,tif,tiff,".Contains("," + ext + ","))
            {
                // "jpg" maps to image/jpeg and the others map to image/<ext>, so "gif" gives
                // image/gif.
                return ("inline", "image/" + ("jpg".Equals(ext) ? "jpeg" : ext));
            }
            if (",txt,inf,log,ini,conf,cnf,".Contains("," + ext + ","))
            {
                // Text files are labelled with the gb2312 charset.
                return ("inline", "text/plain;charset=gb2312");
            }
            if (",pdf,".Contains("," + ext + ","))
            {
                return ("inline", "application/pdf");
            }
            if (",json,".Contains("," + ext + ","))
            {
                return ("inline", "application/json");
            }
            // The legacy doc and dot extensions are also given the docx MIME type.
            if (",doc,docx,dot,".Contains("," + ext + ","))
            {
                return ("attachment", "application/vnd.openxmlformats-officedocument.wordprocessingml.document");
            }
            if (",xls,xlsx,".Contains("," + ext + ","))
            {
                return ("attachment", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet");
            }
            if (",ppt,pptx,pps,pot,ppa,".Contains("," + ext + ","))
            {
                return ("attachment", "application/vnd.openxmlformats-officedocument.presentationml.presentation");
            }
            // Any extension not listed falls back to a download as octet-stream.
            return ("attachment", "application/octet-stream");
        }

        /// <summary>
        /// 是否为office文件
        /// </summary>
        /// <param name="file"></param>
        /// <returns></returns>
        private bool IsOfficeFile(string file)
        {
            // Path.GetExtension keeps the dot, which is why the entries in this list carry dots.
            var ext = System.IO.Path.GetExtension(file);
            return ",.doc,.docx,.xls,.xlsx,.ppt,.pptx,.wps,.dps,.et,".ContainsIgnoreCase("," + ext + ",");
        }

        /// <summary>
        /// 展示文件
        /// </summary>
        /// <returns></returns>
        [WebValidate]
        public IActionResult Show()
        {
            // The encrypted path may come in either the file or the id query value.
            string file = Request.Querys("file");
            if (file.IsNullOrWhiteSpace())
            {
                file = Request.Querys("id");
            }
            if (file.IsNullOrWhiteSpace())
            {
                return new ContentResult()
                {
                    Content = "文件不存在！",
                    ContentType = "text/html;charset=utf-8"
                };
            }
            // The decrypted value is relative to rootPath unless fullpath=1, in which case it is
            // used as given.
            string tmpFile = file.DESDecrypt();
            bool fullPath = "1".Equals(Request.Querys("fullpath"));
            FileInfo info = new FileInfo(fullPath ? tmpFile : rootPath + tmpFile);
            if (!info.Exists)
            {
                return new ContentResult()
                {
                    Content = "文件不存在！",
                    ContentType = "text/html;charset=utf-8"
                };
            }
            if (fullPath)
            {
                // Only full paths go through UserFile.HasAccess on the containing folder. Relative
                // paths under rootPath skip this check.
                var access = UserFile.HasAccess(info.DirectoryName, Guid.Empty);
                if (!access)
                {
                    return new ContentResult()
                    {
                        Content = "不能访问！",
                        ContentType = "text/html;charset=utf-8"
                    };
                }
            }
            // download=1 skips PDF conversion and forces an octet-stream attachment.
            bool forceDownload = "1".Equals(Request.Querys("download"));
            //如果是office文档则将其转换为PDF后输出，不是强制下载的情况
            if (!forceDownload && IsOfficeFile(tmpFile))
            {
                // The file's folder is mirrored under tmpfiles. With rootPath "/data" and a file
                // in "/data/files/u/uploads", dir is "files/u/uploads" and the PDF goes in
                // "/data/tmpfiles/files/u/uploads/".
                string dir = info.DirectoryName.Replace("\\", "/").Substring(rootPath.Replace("\\", "/").Length).TrimStart('/');
                string newdir = $"{rootPath}/tmpfiles/{dir}/";
                string newfile = newdir + Path.GetFileNameWithoutExtension(info.FullName) + ".pdf";
                // An existing PDF is reused. Otherwise ToPdf converts the file, and if it returns
                // no file the original Office document is served.
                if (!System.IO.File.Exists(newfile))
                {
                    newfile = info.FullName.ToPdf(newdir);
                    if (!newfile.IsNullOrWhiteSpace() && System.IO.File.Exists(newfile))
                    {
                        info = new FileInfo(newfile);
                        tmpFile = newfile;
                    }
                }
                else
                {
                    info = new FileInfo(newfile);
                    tmpFile = newfile;
                }
            }
            // The headers use tmpFile's extension, which is "pdf" after a successful conversion.
            var head = forceDownload ? (disposition: "attachment", contentType: "application/octet-stream") : GetHeadType(Path.GetExtension(tmpFile).TrimStart('.'));
            // The name is URL-encoded before it goes into the headers.
            var fileName = info.Name.UrlEncode();
            Response.Headers.Add("Accept-Ranges", new StringValues("bytes"));
            Response.Headers.Add("Server-FileName", new StringValues(fileName));
            Response.ContentType = head.contentType;
            Response.Headers.Add("Content-Disposition", new StringValues(head.disposition + ";filename=" + fileName));
            Response.Headers.Add("Content-Length", new StringValues(info.Length.ToString()));
            // The headers above are set by hand. File() then streams the opened FileStream and
            // disposes it once the response is written.
            return File(info.OpenRead(), head.contentType);
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        [WebValidate(Valid = false)]
        public void ValidCode()
        {
            // The guid lets the client match this image to its cache entry, "rf_vue_validcode_" +
            // guid, which expires after 30 minutes.
            string guid = Request.Querys("guid");
            var backImgPath = Tools.GetWebRootPath() + "/vcodebg.png";
            var stream = Tools.GetValidateImg(out string code, backImgPath);
            IO.Insert("rf_vue_validcode_" + guid, code, DateExtensions.Now.AddMinutes(30));
            Response.Clear();
            Response.ContentType = "image/png";
            // Only stream.Length bytes of the buffer are written.
            Response.Body.WriteAsync(stream.GetBuffer(), 0, (int)stream.Length).GetAwaiter().GetResult();
            // Disposing the body ends the response once the image is sent.
            Response.Body.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }
    }
}
