/*
 * Manages stock flow comments in two modes chosen by isoneself in the query string. The personal
 * mode lists, creates and deletes only the current user's comments; the other mode handles all
 * comments. Index and Delete filter by the current user in personal mode. Edit and Save set
 * AddType and UserId from the mode, and Save adds or updates depending on whether the posted Id
 * exists.
 */
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using Current = LorbeRia.WebApi.LorbeRiaCommon.Current;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 流程常用意见页面（isoneself=1为自己的意见，否则为所有意见）
    /// </summary>
    [Area("LorbeRiaCore")]
    public class FlowCommentController : Controller
    {
        /// <summary>
        /// Read again from the query string on every access, so every action, including the POSTs,
        /// needs isoneself in its URL.
        /// </summary>
        private bool IsOneSelf => "1".Equals(Request.Querys("isoneself"));

        [ApiValidate]
        public IActionResult Index()
        {
            var userId = Current.GetUserId(Request);
            var user = new Business.User();
            var rows = new JArray();
            // In personal mode only comments whose UserId is the current user are listed.
            foreach (var comment in new Business.FlowComment().GetAll().Where(p => !IsOneSelf || p.UserId == userId))
            {
                rows.Add(new JObject
                {
                    { "id", comment.Id.ToString() },
                    { "Comments", comment.Comments },
                    { "UserId", comment.UserId.IsEmptyGuid() ? "所有人员" : user.GetName(comment.UserId) },
                    { "AddType", comment.AddType == 0 ? "用户添加" : "管理员添加" },
                    { "Sort", comment.Sort },
                    { "Opation", "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"edit('" + comment.Id.ToString() + "');return false;\">编辑</a>" }
                });
            }
            ViewData["json"] = rows.ToString(Formatting.None);
            ViewData["appId"] = Request.Querys("appid");
            ViewData["tabId"] = Request.Querys("tabid");
            ViewData["isoneself"] = IsOneSelf ? "1" : "0";
            return View();
        }

        [ApiValidate]
        public IActionResult Edit()
        {
            var comment = new Business.FlowComment().Get(Request.Querys("commentid").ToGuid())
                ?? new Model.FlowComment { AddType = IsOneSelf ? 0 : 1, UserId = IsOneSelf ? Current.GetUserId(Request) : System.Guid.Empty };
            ViewData["isOneSelf"] = IsOneSelf ? "1" : "0";
            ViewData["queryString"] = Request.QueryString.Value;
            return View(comment);
        }

        [HttpPost]
        [ApiValidate]
        public string Save()
        {
            if (Request.Forms("Comments").IsNullOrWhiteSpace())
            {
                return "意见不能为空!";
            }
            var flowComment = new Business.FlowComment();
            var comment = flowComment.Get(Request.Forms("Id").ToGuid());
            var isAdd = comment == null;
            // AddType is set only when adding, so an update keeps the stored AddType.
            comment ??= new Model.FlowComment { Id = GuidExtensions.NewGuid(), AddType = IsOneSelf ? 0 : 1 };
            comment.Comments = Request.Forms("Comments").Trim();
            // Personal mode always stores the current user. Otherwise UserId comes from the form
            // after RemoveUserPrefix.
            comment.UserId = IsOneSelf ? Current.GetUserId(Request) : Request.Forms("UserId").RemoveUserPrefix().ToGuid();
            comment.Sort = Request.Forms("Sort").ToInt();
            if (isAdd)
            {
                flowComment.Add(comment);
            }
            else
            {
                flowComment.Update(comment);
            }
            Business.Log.Add((isAdd ? "添加了" : "修改了") + "流程意见", comment.ToString());
            return "保存成功!";
        }

        [HttpPost]
        [ApiValidate]
        public string Delete()
        {
            var userId = Current.GetUserId(Request);
            var flowComment = new Business.FlowComment();
            var list = Request.Forms("ids").Split(',').Where(p => p.IsGuid()).Select(p => flowComment.Get(p.ToGuid()))
                .Where(p => p != null && (!IsOneSelf || p.UserId == userId)).ToArray();
            flowComment.Delete(list);
            Business.Log.Add("删除了流程意见", list.Serialize());
            return "已删除" + list.Length.ToString() + "条意见!";
        }
    }
}
