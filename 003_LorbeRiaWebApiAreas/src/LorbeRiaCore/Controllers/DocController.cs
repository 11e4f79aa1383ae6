/*
 * Serves the document module: a frame page with a directory tree and a document list, document
 * viewing and deletion, and a read-status grid per document. Tree1 and TreeRefresh return
 * directory trees for the current user. Tree1 puts a virtual unread node first, and its id
 * NoReadId is recognised again in Query. Query and QueryRead return paged jqGrid JSON through
 * GetGridJson. Publish and manage rights come from docDir.IsPublish and IsManage for the directory
 * and the user from Current.GetUserId. The docDir field is shared by all actions of one controller
 * instance.
 */
using System;
using System.Data;
using System.Net;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using Current = LorbeRia.WebApi.LorbeRiaCommon.Current;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 文档页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class DocController : Controller
    {
        /// <summary>
        /// Created with each controller instance and used by every action that checks directories
        /// or permissions.
        /// </summary>
        private readonly Business.DocDir docDir = new Business.DocDir();

        /// <summary>
        /// 文档框架页：左边栏目树，右边文档列表（parent.frames[1]）
        /// </summary>
        [ApiValidate]
        public IActionResult Index()
        {
            // Only appid and tabid are carried on, each URL-encoded.
            ViewData["query"] = "appid=" + Request.Querys("appid").UrlEncode() + "&tabid=" + Request.Querys("tabid").UrlEncode();
            return View();
        }

        [ApiValidate]
        public IActionResult Tree()
        {
            ViewData["appid"] = Request.Querys("appid");
            ViewData["tabid"] = Request.Querys("tabid");
            return View();
        }

        /// <summary>
        /// 未读文档的虚拟栏目ID
        /// </summary>
        private const string NoReadId = "00000000000000000000000000000000";

        /// <summary>
        /// 栏目树（人员可阅读的栏目），最前为未读文档
        /// </summary>
        [ApiValidate]
        public string Tree1()
        {
            var tree = docDir.GetTreeJArray(Current.GetUserId(Request));
            // Inserted at index 0 with parentId "0", so it sits at the top level above the real
            // directories.
            tree.Insert(0, new JObject { { "id", NoReadId }, { "parentId", "0" }, { "title", "未读文档" }, { "ico", "fa-envelope" }, { "open", false }, { "current", false } });
            return tree.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// 刷新栏目树的下级
        /// </summary>
        [ApiValidate]
        public string TreeRefresh()
        {
            // Returns the child directories of parentid as seen by the current user.
            return docDir.GetRefreshJArray(Request.Querys("parentid").ToGuid(), Current.GetUserId(Request)).ToString(Newtonsoft.Json.Formatting.None);
        }

        [ApiValidate]
        public IActionResult List()
        {
            var userId = Current.GetUserId(Request);
            var dir = docDir.Get(Request.Querys("dirid").ToGuid());
            ViewData["isPublish"] = docDir.IsPublish(dir, userId) ? "1" : "0";
            ViewData["isManage"] = docDir.IsManage(dir, userId) ? "1" : "0";
            ViewData["dirId"] = Request.Querys("dirid");
            ViewData["isNoRead"] = Request.Querys("isnoread");
            // Rebuilds the grid request's query from dirid, appid, tabid and isnoread, each
            // URL-encoded.
            ViewData["query"] = "dirid=" + Request.Querys("dirid").UrlEncode() + "&appid=" + Request.Querys("appid").UrlEncode() + "&tabid=" + Request.Querys("tabid").UrlEncode() + "&isnoread=" + Request.Querys("isnoread").UrlEncode();
            return View();
        }

        /// <summary>
        /// 栏目（含下级栏目）的文档列表（jqGrid）
        /// </summary>
        [HttpPost, ApiValidate]
        public string Query()
        {
            // pagesize is read first, with jqGrid's rows as fallback and 15 as last default. The
            // page number uses pagenumber, then page, then 1.
            var size = Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(15));
            var number = Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
            var order = Request.Forms("sidx") + " " + Request.Forms("sord");
            // sidx "Title" with sord "desc" gives "Title desc". Characters other than word
            // characters, commas and spaces fail the pattern. A blank sidx still matches ("
            // desc"), so it is checked separately. Either way the default puts unread first, then
            // higher rank, then newest.
            if (!System.Text.RegularExpressions.Regex.IsMatch(order, @"^[\w, ]+$") || Request.Forms("sidx").IsNullOrWhiteSpace())
            {
                order = "IsRead ASC,DocRank DESC,WriteTime DESC";
            }
            var isNoRead = "1" == Request.Querys("isnoread");
            // A Guid dirid other than NoReadId is expanded to all of its descendant directories
            // and joined into an IN list. Any other dirid leaves the directory filter empty.
            var dirIds = Request.Querys("dirid").IsGuid(out Guid dirId) && Request.Querys("dirid") != NoReadId ? docDir.GetAllChildsId(dirId).JoinSqlIn() : string.Empty;
            // isnoread=1 passes 0 as the last argument; any other value passes -1.
            var dt = new Business.Doc().GetPagerList(out int count, size, number, Current.GetUserId(Request), Request.Forms("Title1"), dirIds, Request.Forms("Date1"), Request.Forms("Date2"), order, isNoRead ? 0 : -1);
            var dictionary = new Business.Dictionary();
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                var id = dr["Id"].ToString();
                rows.Add(new JObject
                {
                    { "id", id },
                    { "Title", "<a href=\"javascript:void(0);\" onclick=\"showDoc('" + id + "');return false;\">" + WebUtility.HtmlEncode(dr["Title"].ToString()) + "</a>"
                        + (dr["IsRead"].ToString() == "1" ? string.Empty : "<span style=\"color:red;margin-left:4px;\">未读</span>") },
                    { "DirName", dr["DirName"].ToString() },
                    { "WriteUserName", dr["WriteUserName"].ToString() },
                    { "WriteTime", dr["WriteTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    { "DocRank", dictionary.GetTitle("system_documentrank", dr["DocRank"].ToString(), "") },
                    { "ReadCount", dr["ReadCount"].ToString() }
                });
            }
            return GetGridJson(rows, count, size, number);
        }

        /// <summary>
        /// Shared by Query and QueryRead: userdata holds total, pagesize and pagenumber, and rows
        /// holds the grid rows.
        /// </summary>
        private static string GetGridJson(JArray rows, int count, int size, int number)
        {
            return new JObject
            {
                { "userdata", new JObject { { "total", count }, { "pagesize", size }, { "pagenumber", number } } },
                { "rows", rows }
            }.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// 查看文档：阅读次数加1，标为已读
        /// </summary>
        [ApiValidate]
        public IActionResult Show()
        {
            var doc = new Business.Doc();
            var model = doc.Get(Request.Querys("docid").ToGuid());
            if (model == null)
            {
                return Content("未找到该文档!");
            }
            var userId = Current.GetUserId(Request);
            // The stored count is updated, and the in-memory model is incremented too, so the view
            // shows the new count.
            doc.UpdateReadCount(model);
            model.ReadCount++;
            // Marks the document as read (1) for the current user before the view is returned.
            new Business.DocUser().UpdateIsRead(model.Id, userId, 1);
            var isPublish = docDir.IsPublish(docDir.Get(model.DirId), userId);
            ViewData["isPublish"] = isPublish ? "1" : "0";
            // isread is the inverse of isPublish.
            ViewData["isread"] = isPublish ? "0" : "1";
            ViewData["queryString"] = Request.QueryString.Value;
            ViewData["tabId"] = Request.Querys("tabid");
            return View(model);
        }

        /// <summary>
        /// 删除文档（发布人员和管理人员）
        /// </summary>
        [HttpPost, ApiValidate]
        public string DocDelete()
        {
            var doc = new Business.Doc();
            var model = doc.Get(Request.Querys("docid").ToGuid());
            // A missing document and a user without publish rights on the document's directory get
            // the same refusal.
            if (model == null || !docDir.IsPublish(docDir.Get(model.DirId), Current.GetUserId(Request)))
            {
                return "不能删除该文档!";
            }
            doc.Delete(model.Id);
            Business.Log.Add("删除了文档-" + model.Title, model.ToString());
            return "删除成功!";
        }

        /// <summary>
        /// 发布文档（dirid为栏目）或编辑文档（docid）
        /// </summary>
        [ApiValidate]
        public IActionResult DocEdit()
        {
            ViewData["docid"] = Request.Querys("docid");
            ViewData["dirid"] = Request.Querys("dirid");
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 编辑栏目（currentdirid）或在栏目dirid下添加子栏目
        /// </summary>
        [ApiValidate]
        public IActionResult DirEdit()
        {
            var currentDirId = Request.Querys("currentdirid");
            // A blank currentdirid means adding under dirid. The dirid entry then holds the
            // parent; otherwise it holds the directory being edited.
            ViewData["isadd"] = currentDirId.IsNullOrWhiteSpace() ? "1" : "0";
            ViewData["dirid"] = currentDirId.IsNullOrWhiteSpace() ? Request.Querys("dirid") : currentDirId;
            ViewData["query"] = "appid=" + Request.Querys("appid").UrlEncode() + "&tabid=" + Request.Querys("tabid").UrlEncode();
            return View();
        }

        [ApiValidate]
        public IActionResult ShowRead()
        {
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 文档的阅读情况（jqGrid）
        /// </summary>
        [HttpPost, ApiValidate]
        public string QueryRead()
        {
            // The page size defaults to 10 here, not 15, and jqGrid's rows/page fields are not
            // read.
            var size = Request.Forms("pagesize").ToInt(10);
            var number = Request.Forms("pagenumber").ToInt(1);
            // Only IsRead can be sorted from the client: sord "desc" gives DESC, anything else
            // ASC. Without that, the order is read users first, then by ReadTime.
            var order = Request.Forms("sidx") == "IsRead" ? "IsRead " + (Request.Forms("sord") == "desc" ? "DESC" : "ASC") : "IsRead DESC,ReadTime";
            var dt = new Business.DocUser().GetDocReadPagerList(out int count, size, number, Request.Querys("docid"), order);
            var user = new Business.User();
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                // The user's name and organization HTML are looked up once per row.
                var userId = dr["UserId"].ToString().ToGuid();
                rows.Add(new JObject
                {
                    { "id", userId.ToString() },
                    { "UserId", user.GetName(userId) },
                    { "Organize", user.GetOrganizeMainShowHtml(userId, true) },
                    { "IsRead", dr["IsRead"].ToString() == "1" ? "已读" : "<span style=\"color:red;\">未读</span>" },
                    { "ReadTime", dr["ReadTime"].ToString().IsDateTime(out DateTime readTime) ? readTime.ToShortDateTimeString() : string.Empty }
                });
            }
            return GetGridJson(rows, count, size, number);
        }
    }
}
