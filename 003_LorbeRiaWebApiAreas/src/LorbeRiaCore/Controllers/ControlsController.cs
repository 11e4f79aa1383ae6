/*
 * Prepares the picker dialogs used by forms for dictionary items, icons, organization members and
 * file uploads, plus file display redirects. Most actions copy query values into ViewData for
 * their views. Dictionary_Index and Member_Index also render the items already chosen as
 * selectable divs. SelectIco_File lists the image files in a web folder as XML, and Member_GetNote
 * returns a short description for one member ID. Member IDs use the u_, r_ and w_ prefixes that
 * Member_Index hands to its view.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Microsoft.AspNetCore.Mvc;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 选择控件页面（数据字典、图标、成员）
    /// </summary>
    [Area("LorbeRiaCore")]
    public class ControlsController : Controller
    {
        /// <summary>
        /// 数据字典选择：values为已选的字典项ID（逗号分隔）
        /// </summary>
        [ApiValidate]
        public IActionResult Dictionary_Index()
        {
            var dict = new Business.Dictionary();
            var language = HttpContext.GetCurrentLanguage();
            var defaults = new StringBuilder();
            // IDs that do not parse or are not found are skipped, so an empty values string
            // renders nothing.
            foreach (var value in Request.Querys("values").Split(','))
            {
                var model = value.IsGuid(out Guid id) ? dict.Get(id) : null;
                if (model != null)
                {
                    defaults.Append("<div onclick=\"currentDel=this;\" class=\"selectorDiv\" ondblclick=\"currentDel=this;del();\" value=\"" + model.Id + "\">" + WebUtility.HtmlEncode(dict.GetLanguageTitle(model, language)) + "</div>");
                }
            }
            // Each listed query key becomes a ViewData entry of the same name.
            foreach (var key in new[] { "ismobile", "ismore", "isparent", "ischild", "isroot", "root", "eid", "datasource" })
            {
                ViewData[key] = Request.Querys(key);
            }
            ViewData["defaults"] = defaults.ToString();
            return View();
        }

        /// <summary>
        /// 图标选择：isfont、isimg为1时显示字体图标、图片页，source为图片目录，id为打开者的输入框
        /// </summary>
        [ApiValidate]
        public IActionResult SelectIco_Index()
        {
            foreach (var key in new[] { "isfont", "isimg", "source", "id" })
            {
                ViewData[key] = Request.Querys(key);
            }
            return View();
        }

        /// <summary>
        /// 网站目录path下的图片：&lt;files&gt;&lt;file title path path1/&gt;&lt;/files&gt;
        /// </summary>
        [ApiValidate]
        public IActionResult SelectIco_File()
        {
            var root = Path.GetFullPath(Utility.Tools.GetWebRootPath());
            // Leading slashes are trimmed so the path is taken relative to the web root; for
            // example, /images/ico resolves to root/images/ico.
            var folder = Path.GetFullPath(Path.Combine(root, Request.Querys("path").TrimStart('/', '\\')));
            var files = new XElement("files");
            // A folder that resolves outside the root, or does not exist, yields an empty files
            // element.
            if (folder.StartsWith(root) && Directory.Exists(folder))
            {
                // Extensions are matched after ToLower, so .PNG counts too, and the files are
                // ordered by full path.
                foreach (var file in Directory.GetFiles(folder).Where(p => new[] { ".png", ".jpg", ".jpeg", ".gif", ".bmp", ".ico", ".svg" }.Contains(Path.GetExtension(p).ToLower())).OrderBy(p => p))
                {
                    // The URL is the path relative to the root with backslashes turned into
                    // slashes; path and path1 carry the same value.
                    var url = "/" + Path.GetRelativePath(root, file).Replace('\\', '/');
                    files.Add(new XElement("file", new XAttribute("title", Path.GetFileName(file)), new XAttribute("path", url), new XAttribute("path1", url)));
                }
            }
            return Content(files.ToString(), "text/xml");
        }

        /// <summary>
        /// 成员选择：参数unit、dept、station、user、group、more为1时可选该类，values为已选成员字符串
        /// </summary>
        [ApiValidate]
        public IActionResult Member_Index()
        {
            var values = Request.Querys("values");
            var organize = new Business.Organize();
            var defaultValues = new StringBuilder();
            // Empty items between commas are skipped. Each value is HTML-encoded in the
            // attributes, and its display text comes from organize.GetNames.
            foreach (var value in values.Split(',').Where(p => p.IsNotNullOrWhiteSpace()))
            {
                defaultValues.Append("<div onclick=\"currentDel=this;showinfo('" + WebUtility.HtmlEncode(value) + "');\" ondblclick=\"currentDel=this;del();\" class=\"selectorDiv\" value=\"" + WebUtility.HtmlEncode(value) + "\">" + WebUtility.HtmlEncode(organize.GetNames(value)) + "</div>");
            }
            ViewData["defaultValues"] = defaultValues.ToString();
            ViewData["values"] = values;
            ViewData["eid"] = Request.Querys("eid");
            ViewData["isunit"] = Request.Querys("unit");
            ViewData["isdept"] = Request.Querys("dept");
            ViewData["isstation"] = Request.Querys("station");
            ViewData["isuser"] = Request.Querys("user");
            ViewData["isgroup"] = Request.Querys("group");
            ViewData["ismore"] = Request.Querys("more");
            ViewData["isall"] = Request.Querys("isall");
            ViewData["isselect"] = Request.Querys("isselect");
            ViewData["rootid"] = Request.Querys("rootid");
            ViewData["ismobile"] = Request.Querys("ismobile");
            ViewData["ischangetype"] = Request.Querys("ischangetype");
            // Prefixes that mark user, relation and workgroup IDs; Member_GetNote tests the same
            // ones.
            ViewData["userprefix"] = "u_";
            ViewData["relationprefix"] = "r_";
            ViewData["workgroupprefix"] = "w_";
            return View();
        }

        /// <summary>
        /// 成员的说明：人员为所在组织，组织为全称，工作组为成员
        /// </summary>
        [ApiValidate]
        public string Member_GetNote()
        {
            var id = Request.Querys("id");
            var organize = new Business.Organize();
            // Both u_ and r_ IDs try the relation lookup first. If no relation is found, the ID is
            // read as a user ID through RemoveUserPrefix.
            if (id.StartsWith("u_") || id.StartsWith("r_"))
            {
                var relation = new Business.OrganizeUser().Get(id.RemoveUserRelationPrefix().ToGuid());
                return new Business.User().GetOrganizesShowHtml(relation?.UserId ?? id.RemoveUserPrefix().ToGuid(), true, true);
            }
            if (id.StartsWith("w_"))
            {
                var group = new Business.WorkGroup().Get(id.RemoveWorkGroupPrefix().ToGuid());
                // A workgroup's note is its members' names, and a group that is not found gives an
                // empty string.
                return group == null ? string.Empty : WebUtility.HtmlEncode(organize.GetNames(group.Members));
            }
            // Any other ID is passed to GetNames as an organization, with names joined by 、.
            return WebUtility.HtmlEncode(organize.GetNames(id, "、", 1));
        }

        /// <summary>
        /// 上传文件到文件夹filepath（相对于文件根目录的路径加密串；上传地址要完整路径的加密串）
        /// </summary>
        [ApiValidate]
        public IActionResult UploadFiles_Index()
        {
            var filepath = Request.Querys("filepath");
            // filepath is decrypted, appended to FileManage.RootPath, resolved to a full path and
            // encrypted again. An empty filepath gives an empty dir.
            ViewData["dir"] = filepath.IsNullOrWhiteSpace() ? string.Empty : Path.GetFullPath(Business.FileManage.RootPath + filepath.DESDecrypt()).DESEncrypt();
            return View();
        }

        /// <summary>
        /// 显示文件（转到文件显示地址，参数原样带上）
        /// </summary>
        [ApiValidate]
        public IActionResult ShowFile()
        {
            // The query string, leading ? included, is appended unchanged to the display address.
            return Redirect("/LorbeRiaWeb/Files/Show" + Request.QueryString.Value);
        }

        /// <summary>
        /// 显示文件：下载链接和显示文件的框架
        /// </summary>
        [ApiValidate]
        public IActionResult ShowFile1()
        {
            ViewData["query"] = Request.QueryString.Value;
            return View();
        }
    }
}
