/*
 * Serves the form management pages: category tree, form list, deleted-form list, designer shell
 * and import/export, all checked at class level against /form/index. Page actions copy appid,
 * iframeid, openerid and the bare query string into ViewData through SetOpenerViewData. The two
 * POST list queries share Query, which pages Business.Form.GetPagerList and returns jqGrid JSON
 * whose rows carry an edit or restore link. Delete marks or removes forms, Reply resets Status to
 * 0, and Export and Import pass JSON text through Business.Form.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 表单管理页面（分类树、表单列表、已删除表单、导入导出）
    /// </summary>
    [Area("LorbeRiaCore")]
    [ApiValidate(Url = "/form/index")]
    public class FormDesignerController : Controller
    {
        /// <summary>
        /// 表单分类的数据字典代码
        /// </summary>
        public const string FormTypeCode = "system_applibrarytype_form";

        /// <summary>
        /// 左侧分类树（Tree）、右侧表单列表（List）：与应用程序设计相同的左树右表页面
        /// </summary>
        public IActionResult Index()
        {
            SetOpenerViewData();
            // Reuses the ProgramDesigner index view for the same left-tree, right-list layout.
            return View("~/Areas/LorbeRiaCore/Views/ProgramDesigner/Index.cshtml");
        }

        public IActionResult Tree()
        {
            SetOpenerViewData();
            // rootId is the dictionary id of the form category root, where the tree starts.
            ViewData["rootId"] = new Business.Dictionary().GetIdByCode(FormTypeCode);
            return View();
        }

        public IActionResult List()
        {
            SetOpenerViewData();
            return View();
        }

        public IActionResult ListDelete()
        {
            SetOpenerViewData();
            return View();
        }

        /// <summary>
        /// 列表页面共用的appId、iframeId、openerId和地址栏参数（不含?）
        /// </summary>
        private void SetOpenerViewData()
        {
            ViewData["appId"] = Request.Querys("appid");
            ViewData["iframeId"] = Request.Querys("iframeid");
            ViewData["openerId"] = Request.Querys("openerid");
            ViewData["query"] = Request.QueryString.Value.TrimStart('?');
        }

        /// <summary>
        /// 表单列表数据（jqGrid），分类取自地址栏typeid
        /// </summary>
        [HttpPost]
        public string QueryList()
        {
            // A GUID typeid filters by that category and all its descendants; otherwise an empty
            // filter string is passed.
            var typeIn = Request.Querys("typeid").IsGuid(out Guid typeId) ? new Business.Dictionary().GetAllChildsId(typeId).JoinSqlIn() : string.Empty;
            // The active list passes -1 as status, and the deleted list passes 2.
            return Query(typeIn, -1, (id, name) => "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"openform('" + id + "','" + name + "');return false;\">编辑</a>");
        }

        /// <summary>
        /// 已删除表单列表数据（jqGrid）
        /// </summary>
        [HttpPost]
        public string QueryDeleteList()
        {
            return Query(string.Empty, 2, (id, name) => "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"reply('" + id + "','" + name + "');return false;\">恢复</a>");
        }

        private string Query(string typeIn, int status, Func<string, string, string> edit)
        {
            // Takes pagesize, then jqGrid's rows, then 15; the page number falls back the same way
            // to page, then 1.
            var size = Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(15));
            var number = Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
            // With no sidx the order is CreateDate DESC; otherwise sidx and sord are joined as
            // given.
            var order = Request.Forms("sidx").IsNullOrWhiteSpace() ? "CreateDate DESC" : Request.Forms("sidx") + " " + Request.Forms("sord");
            var userId = LorbeRiaCommon.Current.GetUserId(Request);
            var dt = new Business.Form().GetPagerList(out int count, size, number, userId, Request.Forms("form_name"), typeIn, order, status);
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                rows.Add(new JObject
                {
                    { "id", dr["Id"].ToString() },
                    { "Name", dr["Name"].ToString() },
                    { "CreateUserName", dr["CreateUserName"].ToString() },
                    { "CreateTime", dr["CreateDate"].ToString().ToDateTime().ToDateTimeString() },
                    { "LastModifyTime", dr["EditDate"].ToString().ToDateTime().ToDateTimeString() },
                    { "Edit", edit(dr["Id"].ToString(), dr["Name"].ToString()) }
                });
            }
            // userdata carries total, pagesize and pagenumber next to the rows, in the shape the
            // grid reads.
            return new JObject
            {
                { "userdata", new JObject { { "total", count }, { "pagesize", size }, { "pagenumber", number } } },
                { "rows", rows }
            }.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// 删除表单，thoroughdelete为1时彻底删除
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public string Delete()
        {
            // Only an exact "1" means thorough deletion; any other value only marks the form.
            var thorough = "1".Equals(Request.Forms("thoroughdelete")) ? 1 : 0;
            var bll = new Business.Form();
            // formid may list several ids separated by commas. Non-GUID or unknown ids are
            // skipped, and the reply is the success text either way.
            foreach (var id in Request.Forms("formid").Split(','))
            {
                var model = id.IsGuid(out Guid formId) ? bll.Get(formId) : null;
                if (model != null)
                {
                    bll.DeleteAndApplibrary(model, thorough);
                    Business.Log.Add((thorough == 1 ? "彻底删除了表单-" : "删除了表单(作删除标记)-") + model.Name, model.ToString(), Business.Log.Type.设置);
                }
            }
            return "删除成功!";
        }

        /// <summary>
        /// 恢复已删除的表单
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public string Reply()
        {
            var bll = new Business.Form();
            var model = Request.Forms("formid").IsGuid(out Guid formId) ? bll.Get(formId) : null;
            if (model == null)
            {
                return "未找到要恢复的表单!";
            }
            // Status 0 puts the form back into the active list.
            model.Status = 0;
            bll.Update(model);
            Business.Log.Add("恢复了表单-" + model.Name, formId.ToString(), Business.Log.Type.设置);
            return "恢复成功!";
        }

        /// <summary>
        /// 导出所选表单为JSON文件
        /// </summary>
        public IActionResult Export()
        {
            var json = new Business.Form().GetExportFormString(Request.Querys("formid"));
            // The JSON text is sent as a UTF-8 download named exportform.json.
            return File(Encoding.UTF8.GetBytes(json), "application/octet-stream", "exportform.json");
        }

        /// <summary>
        /// 表单设计：formid为要编辑的表单，isnewform为1时新建（分类默认typeid）；设计内容由LorbeRiaApi/Form读取、保存和发布
        /// </summary>
        public IActionResult Index1()
        {
            ViewData["formId"] = Request.Querys("formid");
            // isnewform is normalised to "1" or "0" for the view.
            ViewData["isNewForm"] = "1".Equals(Request.Querys("isnewform")) ? "1" : "0";
            ViewData["typeId"] = Request.Querys("typeid");
            return View();
        }

        public IActionResult Import()
        {
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 导入上传的表单JSON文件
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult Import(IFormFile FileUpload1)
        {
            ViewData["queryString"] = Request.QueryString.Value;
            // With no uploaded file, the page reports it and imports nothing.
            if (FileUpload1 == null)
            {
                ViewData["msg"] = "请选择要导入的文件!";
                return View();
            }
            var result = new Business.Form().ImportForm(FileUpload1.OpenReadStream().GetString());
            // ImportForm returns "1" on success; any other text is shown as the message.
            ViewData["msg"] = "1".Equals(result) ? "导入成功!" : result;
            return View();
        }
    }
}
