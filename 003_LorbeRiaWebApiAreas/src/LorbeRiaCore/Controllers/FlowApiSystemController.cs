/*
 * Maintains the API system records used by flows: a list page, an edit form, a code check, save
 * and delete. Index embeds the whole list as JSON in ViewData for the page's grid, with an edit
 * link per row. Save validates the form, checks the system code against the other records, and
 * then adds or updates. Business.FlowApiSystem.Get is called both with a Guid and with a code
 * string.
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
    /// 流程接口系统页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class FlowApiSystemController : Controller
    {
        [ApiValidate(Url = "/flow/apisystem/index")]
        public IActionResult Index()
        {
            var rows = new JArray();
            foreach (var system in new Business.FlowApiSystem().GetAll())
            {
                rows.Add(new JObject
                {
                    { "id", system.Id.ToString() },
                    { "Name", system.Name },
                    { "SystemCode", system.SystemCode },
                    { "SystemIP", system.SystemIP },
                    { "Note", system.Note },
                    { "Sort", system.Sort },
                    { "Opation", "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"edit('" + system.Id.ToString() + "');return false;\">编辑</a>" }
                });
            }
            ViewData["json"] = rows.ToString(Formatting.None);
            ViewData["appId"] = Request.Querys("appid");
            ViewData["tabId"] = Request.Querys("tabid");
            return View();
        }

        [ApiValidate(Url = "/flow/apisystem/index")]
        public IActionResult Edit()
        {
            // An unknown systemid opens a blank model for adding.
            var system = new Business.FlowApiSystem().Get(Request.Querys("systemid").ToGuid()) ?? new Model.FlowApiSystem();
            ViewData["queryString"] = Request.QueryString.Value;
            return View(system);
        }

        /// <summary>
        /// 系统标识是否未被其它系统使用（1为可用）
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/flow/apisystem/index")]
        public string CheckCode()
        {
            // The posted value is trimmed and looked up as a system code.
            var system = new Business.FlowApiSystem().Get(Request.Forms("value").Trim());
            // The code is available when no system has it, or when the one holding it is the
            // record being edited (query-string id).
            return system == null || system.Id == Request.Querys("id").ToGuid() ? "1" : "系统标识重复";
        }

        [HttpPost]
        [ApiValidate(Url = "/flow/apisystem/index")]
        public string Save()
        {
            // Name and code are required; the remaining fields may be blank.
            if (Request.Forms("Name").IsNullOrWhiteSpace() || Request.Forms("SystemCode").IsNullOrWhiteSpace())
            {
                return "名称和系统标识不能为空!";
            }
            var flowApiSystem = new Business.FlowApiSystem();
            var system = flowApiSystem.Get(Request.Forms("id").ToGuid());
            var isAdd = system == null;
            // A new record gets its Guid before the duplicate check, so the comparison with
            // other.Id below also works for adds.
            system ??= new Model.FlowApiSystem { Id = GuidExtensions.NewGuid() };
            system.Name = Request.Forms("Name").Trim();
            system.SystemCode = Request.Forms("SystemCode").Trim();
            system.SystemIP = Request.Forms("SystemIP").Trim();
            // Note is stored as posted, without trimming, and Sort is the posted value run through
            // ToInt.
            system.Note = Request.Forms("Note");
            system.Sort = Request.Forms("Sort").ToInt();
            // The code is checked again at save time, so a duplicate is rejected whether or not
            // CheckCode ran first.
            var other = flowApiSystem.Get(system.SystemCode);
            if (other != null && other.Id != system.Id)
            {
                return "系统标识重复!";
            }
            if (isAdd)
            {
                flowApiSystem.Add(system);
            }
            else
            {
                flowApiSystem.Update(system);
            }
            Business.Log.Add((isAdd ? "添加了" : "修改了") + "API系统-" + system.Name, system.ToString(), Business.Log.Type.系统管理);
            return "保存成功!";
        }

        [HttpPost]
        [ApiValidate(Url = "/flow/apisystem/index")]
        public string Delete()
        {
            var flowApiSystem = new Business.FlowApiSystem();
            // Non-Guid entries and ids with no stored record are dropped, so the reported count
            // covers only the records found.
            var list = Request.Forms("ids").Split(',').Where(p => p.IsGuid()).Select(p => flowApiSystem.Get(p.ToGuid())).Where(p => p != null).ToArray();
            flowApiSystem.Delete(list);
            Business.Log.Add("删除了API接口系统", list.Serialize(), Business.Log.Type.系统管理);
            return "共删除了" + list.Length.ToString() + "项!";
        }
    }
}
