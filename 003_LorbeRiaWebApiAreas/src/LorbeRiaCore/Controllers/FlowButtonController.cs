/*
 * Lists, opens for editing and deletes flow buttons. Index builds the grid JSON with the title and
 * note in the current language. Edit opens an existing button or a new one with a Sort value after
 * the last. Delete removes the posted ids that exist and logs them.
 */
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 流程按钮页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class FlowButtonController : Controller
    {
        [ApiValidate(Url = "/flow/button/index")]
        public IActionResult Index()
        {
            var flowButton = new Business.FlowButton();
            // The language comes from the current HttpContext and is used for every button's title
            // and note.
            var language = Utility.Tools.GetCurrentLanguage(HttpContext);
            var rows = new JArray();
            foreach (var button in flowButton.GetAll())
            {
                rows.Add(new JObject
                {
                    { "id", button.Id.ToString() },
                    { "Title", flowButton.GetLanguageTitle(button, out var note, language) },
                    { "Ico", button.Ico },
                    { "Note", note },
                    { "Sort", button.Sort },
                    { "Opation", "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"edit('" + button.Id.ToString() + "');return false;\">编辑</a>" }
                });
            }
            ViewData["json"] = rows.ToString(Formatting.None);
            ViewData["appId"] = Request.Querys("appid");
            ViewData["tabId"] = Request.Querys("tabid");
            return View();
        }

        /// <summary>
        /// 编辑按钮：buttonid为空时添加（保存调用接口FlowDesign/SaveButton）
        /// </summary>
        [ApiValidate(Url = "/flow/button/index")]
        public IActionResult Edit()
        {
            var flowButton = new Business.FlowButton();
            var model = flowButton.Get(Request.Querys("buttonid").ToGuid());
            if (model == null)
            {
                var all = flowButton.GetAll();
                // A new button's Sort is 5 more than the current highest, or 5 when there are no
                // buttons. Sorts 5, 10, 15 give 20.
                model = new Model.FlowButton { Sort = all.Count == 0 ? 5 : all.Max(p => p.Sort) + 5 };
            }
            return View(model);
        }

        [HttpPost]
        [ApiValidate(Url = "/flow/button/index")]
        public string Delete()
        {
            var flowButton = new Business.FlowButton();
            // Non-Guid and unknown ids are dropped, and the reply counts only the buttons actually
            // passed to Delete.
            var list = Request.Forms("ids").Split(',').Where(p => p.IsGuid()).Select(p => flowButton.Get(p.ToGuid())).Where(p => p != null).ToArray();
            flowButton.Delete(list);
            Business.Log.Add("删除了流程按钮", list.Serialize(), Business.Log.Type.系统管理);
            return "共删除了" + list.Length.ToString() + "个按钮!";
        }
    }
}
