/*
 * Backs the home-settings admin pages. Index and Edit render views, Query returns one page of
 * settings as jqGrid JSON, and Delete removes the posted ids. Each action is guarded by
 * ApiValidate with the same URL. The type and data-source labels come from the localizer in a
 * fixed order, and their index matches the stored number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Net;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 首页设置页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class HomeSetController : Controller
    {
        private readonly IStringLocalizer<HomeSetController> localizer;

        public HomeSetController(IStringLocalizer<HomeSetController> _localizer)
        {
            localizer = _localizer;
        }

        [ApiValidate(Url = "/system/homeset/index")]
        public IActionResult Index()
        {
            // The query string is passed on without its leading "?" so the view can append it to
            // its own links.
            ViewData["query"] = Request.QueryString.Value.TrimStart('?');
            return View();
        }

        /// <summary>
        /// 编辑：id为空时添加（保存调用接口HomeSet/Save）
        /// </summary>
        [ApiValidate(Url = "/system/homeset/index")]
        public IActionResult Edit()
        {
            var bll = new Business.HomeSet();
            // An id that is missing, not a GUID, or not found yields a new model whose Sort is
            // preset from GetMaxSort.
            var model = (Request.Querys("id").IsGuid(out Guid id) ? bll.Get(id) : null) ?? new Model.HomeSet { Sort = bll.GetMaxSort() };
            // QueryString keeps its leading "?" here, so "?a=1" gives "Index?a=1" and an empty
            // query gives "Index".
            ViewData["backUrl"] = "Index" + Request.QueryString;
            // The order top, left, right is the index used for Type in Query.
            ViewData["types"] = new[] { localizer["index_typetop"].Value, localizer["index_typeleft"].Value, localizer["index_typeright"].Value };
            ViewData["sourceTypes"] = new[] { localizer["edit_sql"].Value, localizer["edit_c"].Value, localizer["edit_vue"].Value };
            ViewData["conns"] = new Business.DbConnection().GetAll();
            return View(model);
        }

        /// <summary>
        /// 列表数据（jqGrid）
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ApiValidate(Url = "/system/homeset/index")]
        public string Query()
        {
            // pagesize wins, rows is its fallback and 15 the last one, so a jqGrid post with only
            // rows=20 gives 20.
            var size = Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(15));
            var number = Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
            var dt = new Business.HomeSet().GetPagerData(out int count, size, number, Request.Forms("Name1"), Request.Forms("Title1"), Request.Forms("Type"), "Type,Sort");
            var types = new[] { localizer["index_typetop"].Value, localizer["index_typeleft"].Value, localizer["index_typeright"].Value };
            var sourceTypes = new[] { localizer["edit_sql"].Value, localizer["edit_c"].Value, localizer["edit_vue"].Value };
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                rows.Add(new JObject
                {
                    { "id", dr["Id"].ToString() },
                    { "Name", WebUtility.HtmlEncode(dr["Name"].ToString()) },
                    { "Title", WebUtility.HtmlEncode(dr["Title"].ToString()) },
                    { "Type", types[Math.Clamp(dr["Type"].ToString().ToInt(0), 0, 2)] },
                    { "DataSourceType", sourceTypes[Math.Clamp(dr["DataSourceType"].ToString().ToInt(0), 0, 2)] },
                    { "UseOrganizes", WebUtility.HtmlEncode(dr["UseOrganizes"].ToString()) },
                    { "Note", WebUtility.HtmlEncode(dr["Note"].ToString()) },
                    { "Opation", "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"edit('" + dr["Id"] + "');return false;\">编辑</a>" }
                });
            }
            // jqGrid reads the total and the paging values back from userdata.
            return new JObject
            {
                { "userdata", new JObject { { "total", count }, { "pagesize", size }, { "pagenumber", number } } },
                { "rows", rows }
            }.ToString(Newtonsoft.Json.Formatting.None);
        }

        [HttpPost]
        [ValidateAntiForgeryToken]
        [ApiValidate(Url = "/system/homeset/index")]
        public string Delete()
        {
            var bll = new Business.HomeSet();
            var list = new List<Model.HomeSet>();
            // Ids that are not GUIDs or are not found are dropped silently, so "a,<guid>" deletes
            // only the one record that was found.
            foreach (var s in Request.Forms("ids").Split(','))
            {
                var model = s.IsGuid(out Guid id) ? bll.Get(id) : null;
                if (model != null)
                {
                    list.Add(model);
                }
            }
            bll.Delete(list.ToArray());
            // The deleted models are serialized into the log, so the log holds what was removed.
            Business.Log.Add("删除了首页设置", list.Serialize());
            return localizer["DeleteSuccessfully"].Value;
        }
    }
}
