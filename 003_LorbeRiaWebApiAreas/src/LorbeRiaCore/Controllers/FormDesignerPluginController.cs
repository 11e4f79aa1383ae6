/*
 * Serves the property dialogs of the form designer's controls. Most actions only render their
 * view, while a few fill ViewData with HTML option lists of data connections and dictionary
 * categories. GetFormTypeOptions walks the dictionary depth-first from a root code through the
 * recursive AddOptions, indenting each level with full-width spaces.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 表单设计器的控件属性对话框
    /// </summary>
    [Area("LorbeRiaCore")]
    [ApiValidate(Url = "/form/index")]
    public class FormDesignerPluginController : Controller
    {
        public IActionResult Attribute()
        {
            ViewData["dbconnOptions"] = GetConnOptions();
            ViewData["formTypeOptions"] = GetFormTypeOptions();
            return View();
        }

        public IActionResult Button() => View();

        public IActionResult Checkbox() => View();

        public IActionResult Datetime() => View();

        public IActionResult Events() => View();

        public IActionResult Files() => View();

        public IActionResult Hidden() => View();

        public IActionResult Html() => View();

        public IActionResult Label() => View();

        public IActionResult Lrselect() => View();

        public IActionResult Organize() => View();

        public IActionResult Radio() => View();

        public IActionResult Select() => View();

        public IActionResult SerialNumber() => View();

        public IActionResult Signature() => View();

        /// <summary>
        /// 弹出选择：弹出页面为应用程序库（各分类）中的程序
        /// </summary>
        public IActionResult SelectDiv()
        {
            // Uses the application library root instead of the form category root, so programs of
            // every category can be chosen.
            ViewData["formTypes"] = GetFormTypeOptions("system_applibrarytype");
            return View();
        }

        public IActionResult SubTable()
        {
            ViewData["formTypes"] = GetFormTypeOptions();
            ViewData["appid"] = Request.Querys("appid");
            return View();
        }

        public IActionResult SubtableSet()
        {
            ViewData["eid"] = Request.Querys("eid");
            ViewData["dbconn"] = Request.Querys("dbconn");
            ViewData["secondtable"] = Request.Querys("secondtable");
            ViewData["connOptions"] = GetConnOptions();
            ViewData["formTypes"] = GetFormTypeOptions();
            return View();
        }

        /// <summary>
        /// 预览：formurl为要显示的视图，FlowRun的表单视图显示formid发布的运行HTML（没有数据）
        /// </summary>
        public IActionResult PreView1()
        {
            ViewData["formUrl"] = Request.Querys("formurl");
            // The form's published run JSON is loaded, and data and fieldStatus are emptied so the
            // preview shows the form without record values.
            var form = new Business.Form().GetRunJObject(Request.Querys("formid").ToGuid());
            form["data"] = new JArray();
            form["fieldStatus"] = new JArray();
            ViewData["form"] = form;
            return View();
        }

        /// <summary>
        /// 数据连接选项
        /// </summary>
        private static string GetConnOptions()
        {
            // Each connection becomes an option with its id as value and its HTML-encoded name.
            return string.Concat(new Business.DbConnection().GetAll().Select(p => "<option value=\"" + p.Id + "\">" + HttpUtility.HtmlEncode(p.Name) + "</option>"));
        }

        /// <summary>
        /// 表单分类选项（分类根以下各级，按层级缩进），code为其它分类根时为它以下的分类
        /// </summary>
        private static string GetFormTypeOptions(string code = FormDesignerController.FormTypeCode)
        {
            var dictionary = new Business.Dictionary();
            var options = new StringBuilder();
            // Starts at depth 0 under the root's id; the root itself is not listed.
            AddOptions(dictionary, dictionary.GetIdByCode(code), 0, options);
            return options.ToString();
        }

        private static void AddOptions(Business.Dictionary dictionary, Guid parentId, int depth, StringBuilder options)
        {
            // Depth-first: each child is appended before its descendants, so children follow their
            // parent. For example, root with A (child A1) and B gives A, indented A1, then B.
            foreach (var child in dictionary.GetChilds(parentId))
            {
                // The title is prefixed with depth full-width spaces and HTML-encoded.
                options.Append("<option value=\"" + child.Id + "\">" + new string('　', depth) + HttpUtility.HtmlEncode(child.Title) + "</option>");
                AddOptions(dictionary, child.Id, depth + 1, options);
            }
        }
    }
}
