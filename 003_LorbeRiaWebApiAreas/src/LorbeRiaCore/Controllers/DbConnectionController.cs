/*
 * Serves the pages and posts for managing database connections. Index embeds every connection as
 * JSON rows with HTML-encoded text, and Edit opens an existing or new record. SaveEdit, TestConn
 * and Delete need an antiforgery token as well as the ApiValidate check on the connection menu
 * address. TestSql, GetTableOptions and GetFieldsOptions carry ApiValidate without an address.
 * They let other pages try SQL or list the tables and fields of a chosen connection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 数据连接页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class DbConnectionController : Controller
    {
        private readonly IStringLocalizer<DbConnectionController> localizer;

        public DbConnectionController(IStringLocalizer<DbConnectionController> _localizer)
        {
            localizer = _localizer;
        }

        [ApiValidate(Url = "/system/dbconn/index")]
        public IActionResult Index()
        {
            var rows = new JArray();
            foreach (var m in new Business.DbConnection().GetAll())
            {
                rows.Add(new JObject
                {
                    { "id", m.Id }, { "Name", WebUtility.HtmlEncode(m.Name) }, { "ConnType", m.ConnType }, { "ConnString", WebUtility.HtmlEncode(m.ConnString) }, { "Note", WebUtility.HtmlEncode(m.Note) },
                    { "Opation", "<a class=\"editlink\" href=\"javascript:void(0);\" onclick=\"add('" + m.Id + "');return false;\">编辑</a><a class=\"editlink\" href=\"javascript:void(0);\" onclick=\"test('" + m.Id + "');return false;\">测试</a>" }
                });
            }
            ViewData["json"] = rows.ToString(Newtonsoft.Json.Formatting.None);
            // The query string without its leading ?.
            ViewData["query"] = Request.QueryString.Value.TrimStart('?');
            ViewData["tabId"] = Request.Querys("tabid");
            return View();
        }

        [ApiValidate(Url = "/system/dbconn/index")]
        public IActionResult Edit()
        {
            var bll = new Business.DbConnection();
            // A new record's Sort is 5 past the largest existing one, or 5 when there are none;
            // with sorts 5 and 15, the new one gets 20.
            var model = (Request.Querys("connid").IsGuid(out Guid id) ? bll.Get(id) : null) ?? new Model.DbConnection { Sort = bll.GetAll().Select(p => p.Sort).DefaultIfEmpty(0).Max() + 5 };
            ViewData["connTypeOptions"] = bll.GetConnTypeOptions(model.ConnType);
            ViewData["queryString"] = Request.QueryString.Value;
            return View(model);
        }

        /// <summary>
        /// 保存：Id为空时添加
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ApiValidate(Url = "/system/dbconn/index")]
        public string SaveEdit()
        {
            var bll = new Business.DbConnection();
            // The old record decides between add and update. A posted Id that matches nothing
            // leads to a new GUID.
            var old = Request.Forms("Id").IsGuid(out Guid id) ? bll.Get(id) : null;
            // Builds a fresh model from the form rather than editing old, so old stays intact for
            // the log.
            var model = new Model.DbConnection
            {
                Id = old?.Id ?? GuidExtensions.NewGuid(),
                Name = Request.Forms("Name").Trim(),
                ConnType = Request.Forms("connType"),
                ConnString = Request.Forms("ConnString").Trim(),
                Note = Request.Forms("Note").IsNullOrWhiteSpace() ? null : Request.Forms("Note"),
                Sort = Request.Forms("Sort").ToInt(5)
            };
            // Checked after the model is built and before any write.
            if (model.Name.IsNullOrWhiteSpace() || model.ConnString.IsNullOrWhiteSpace())
            {
                return "连接名称和连接字符串不能为空!";
            }
            if (old == null)
            {
                bll.Add(model);
                Business.Log.Add("添加了数据连接-" + model.Name, model.ToString(), Business.Log.Type.修改);
            }
            else
            {
                bll.Update(model);
                Business.Log.Add("修改了数据连接-" + model.Name, "", Business.Log.Type.修改, old.ToString(), model.ToString());
            }
            return localizer["SaveSuccess"].Value;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ApiValidate(Url = "/system/dbconn/index")]
        public string TestConn()
        {
            if (!Request.Querys("connid").IsGuid(out Guid id))
            {
                return localizer["ConnectionIdError"].Value;
            }
            var result = new Business.DbConnection().TestConnection(id, localizer);
            // TestConnection returns "1" on success, which maps to the localized message; any
            // other text is returned as it is.
            return "1".Equals(result) ? localizer["ConnSuccess"].Value : result;
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ApiValidate(Url = "/system/dbconn/index")]
        public string Delete()
        {
            var bll = new Business.DbConnection();
            var list = new List<Model.DbConnection>();
            // IDs that are not GUIDs or are not found are dropped, so the reply counts only the
            // records passed to Delete.
            foreach (var s in Request.Forms("ids").Split(','))
            {
                var model = s.IsGuid(out Guid id) ? bll.Get(id) : null;
                if (model != null)
                {
                    list.Add(model);
                }
            }
            bll.Delete(list.ToArray());
            Business.Log.Add("删除了数据连接", list.Serialize(), Business.Log.Type.修改);
            return localizer["TotalDelete"].Value + list.Count + localizer["DeleteItems"].Value;
        }

        /// <summary>
        /// 在连接上试执行SQL，能执行返回1，否则返回错误信息
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string TestSql()
        {
            var dbConnection = new Business.DbConnection();
            var id = Request.Forms("connid").ToGuid();
            // Checked first, so an unknown connection gets a fixed message and TestSQL is never
            // called.
            if (dbConnection.Get(id) == null)
            {
                return "未找到数据库连接";
            }
            var result = dbConnection.TestSQL(id, Request.Forms("sql"));
            // Any integer result from TestSQL counts as success and becomes "1"; other text is
            // returned as the error.
            return result.IsInt() ? "1" : result;
        }

        /// <summary>
        /// 连接（connid）上的表：[{name}]
        /// </summary>
        [ApiValidate]
        public string GetTableOptions()
        {
            // Only the keys of the tables dictionary are sent, for example [{"name":"Users"}].
            return new JArray(new Business.DbConnection().GetTables(Request.Querys("connid").ToGuid()).Keys.Select(p => new JObject { { "name", p } })).ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// 连接（connid）上表（table）的字段：[{name}]
        /// </summary>
        [ApiValidate]
        public string GetFieldsOptions()
        {
            // Each field's FieldName becomes one name object.
            return new JArray(new Business.DbConnection().GetTableFields(Request.Querys("connid").ToGuid(), Request.Querys("table")).Select(p => new JObject { { "name", p.FieldName } })).ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
