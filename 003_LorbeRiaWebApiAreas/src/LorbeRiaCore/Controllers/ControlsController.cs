using System.Linq;
using System.Text;
using System.Net;
using Microsoft.AspNetCore.Mvc;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 公共控件页面（成员选择）
    /// </summary>
    [Area("LorbeRiaCore")]
    public class ControlsController : Controller
    {
        /// <summary>
        /// 成员选择：参数unit、dept、station、user、group、more为1时可选该类，values为已选成员字符串
        /// </summary>
        [ApiValidate]
        public IActionResult Member_Index()
        {
            var values = Request.Querys("values");
            var organize = new Business.Organize();
            var defaultValues = new StringBuilder();
            foreach (var value in values.Split(',').Where(p => p.IsNotNullOrWhiteSpace()))
            {
                defaultValues.Append("<div class=\"selectorDiv\" value=\"" + WebUtility.HtmlEncode(value) + "\">" + WebUtility.HtmlEncode(organize.GetNames(value)) + "</div>");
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
            if (id.StartsWith("u_") || id.StartsWith("r_"))
            {
                var relation = new Business.OrganizeUser().Get(id.RemoveUserRelationPrefix().ToGuid());
                return new Business.User().GetOrganizesShowHtml(relation?.UserId ?? id.RemoveUserPrefix().ToGuid(), true, true);
            }
            if (id.StartsWith("w_"))
            {
                var group = new Business.WorkGroup().Get(id.RemoveWorkGroupPrefix().ToGuid());
                return group == null ? string.Empty : WebUtility.HtmlEncode(organize.GetNames(group.Members));
            }
            return WebUtility.HtmlEncode(organize.GetNames(id, "、", 1));
        }
    }
}
