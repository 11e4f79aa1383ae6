/*
 * Handles personal settings: shortcut menus and the signature image. Shortcut renders the user's
 * authorized menu tree as table rows next to the saved shortcuts. SaveShortcut and
 * SaveShortcutSort both assign sort values in steps of 5 and pass the whole set to
 * Business.UserShortcut.Add together with the user id. Sign shows the current signature; on a post
 * it either resets the signature or stores an uploaded image.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using Current = LorbeRia.WebApi.LorbeRiaCommon.Current;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 个人设置页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class UserSetController : Controller
    {
        /// <summary>
        /// 快捷菜单设置：左边为人员被授权的菜单，右边为已设置的快捷菜单
        /// </summary>
        [ApiValidate]
        public IActionResult Shortcut()
        {
            var userId = Current.GetUserId(Request);
            var menuHtml = new StringBuilder();
            AppendMenuRows(menuHtml, new Business.Menu().GetUserMenuJson(userId, string.Empty, true));
            var shortcuts = new Business.UserShortcut().GetListByUserId(userId);
            ViewData["menuhtml"] = menuHtml.ToString();
            ViewData["shortcuts"] = shortcuts;
            // The saved shortcuts' menu ids, serialized as compact JSON for the page script.
            ViewData["shortcutJson"] = new JArray(shortcuts.Select(p => new JObject { { "MenuId", p.MenuId.ToString() } })).ToString(Newtonsoft.Json.Formatting.None);
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 菜单表格行（树形表格：id、pid），每行末尾两个单元格由页面脚本去掉
        /// </summary>
        private static void AppendMenuRows(StringBuilder html, JArray menus)
        {
            foreach (JObject menu in menus)
            {
                // Ids and parent ids are upper-cased the same way, so each row's pid matches its
                // parent row's id.
                var id = menu["id"].ToString().ToUpper();
                html.Append("<tr id=\"" + id + "\" pid=\"" + menu["parentId"].ToString().ToUpper() + "\"><td>" + WebUtility.HtmlEncode(menu.Value<string>("title"))
                    + "</td><td><i class=\"fa " + WebUtility.HtmlEncode(menu.Value<string>("ico")) + "\"></i></td><td style=\"text-align:center\"><input type=\"checkbox\" name=\"menuid\" value=\""
                    + id + "\" onclick=\"appboxclick(this);\" /></td><td></td><td></td></tr>");
                // The recursion is depth-first, so each parent row comes before its children. A
                // menu without childs ends that branch.
                AppendMenuRows(html, menu["childs"] as JArray ?? new JArray());
            }
        }

        /// <summary>
        /// 保存勾选的菜单为快捷菜单
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string SaveShortcut()
        {
            var userId = Current.GetUserId(Request);
            var n = 1;
            // Entries that are not GUIDs are dropped. The remaining menus get Sort values 5, 10,
            // 15 and so on in submitted order, because n starts at 1 and increases once per item.
            var shortcuts = Request.Forms("menuid").Split(',').Where(p => p.IsGuid()).Select(p => new Model.UserShortcut
            {
                Id = GuidExtensions.NewGuid(),
                MenuId = p.ToGuid(),
                UserId = userId,
                Sort = (n++) * 5
            }).ToArray();
            new Business.UserShortcut().Add(shortcuts, userId);
            return "保存成功!";
        }

        /// <summary>
        /// 按sort（快捷菜单ID）的顺序保存排序
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string SaveShortcutSort()
        {
            var userId = Current.GetUserId(Request);
            var ids = Request.Forms("sort").Split(',').Select(p => p.ToGuid()).ToList();
            var shortcuts = new Business.UserShortcut().GetListByUserId(userId);
            // Each shortcut takes its position in the posted list. For example, sort "B,A" gives B
            // a Sort of 5 and A a Sort of 10. A shortcut missing from the list gets IndexOf -1 and
            // therefore Sort 0.
            shortcuts.ForEach(p => p.Sort = (ids.IndexOf(p.Id) + 1) * 5);
            new Business.UserShortcut().Add(shortcuts.ToArray(), userId);
            return "保存成功!";
        }

        /// <summary>
        /// 签章：上传图片file1，或reset恢复默认
        /// </summary>
        [ApiValidate]
        public IActionResult Sign()
        {
            var user = Current.GetUser(Request);
            var userBll = new Business.User();
            var script = string.Empty;
            if (HttpMethods.IsPost(Request.Method))
            {
                var file = Request.Form.Files["file1"];
                // When both are posted, reset takes precedence over an uploaded file.
                if (Request.Form.ContainsKey("reset"))
                {
                    userBll.ResetSignSrcVue(user.Id.ToString(), user.Name);
                    script = "alert('已恢复默认签章!');";
                }
                else if (file == null || file.Length == 0)
                {
                    script = "alert('请选择要上传的图片!');";
                }
                else
                {
                    userBll.SaveSign(user.Id.ToString(), file.OpenReadStream());
                    script = "alert('上传成功!');";
                }
            }
            // Read after any change, so the view shows the new or default signature. script holds
            // the alert for a post and is empty on a plain GET.
            ViewData["signSrc"] = userBll.GetSignSrcVue(user.Id.ToString(), user.Name);
            ViewData["script"] = script;
            return View();
        }
    }
}
