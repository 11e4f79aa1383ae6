/*
 * Serves system log records as JSON. GetList reads filter, paging and sort fields from the posted
 * form, gets one page from the business Log class, and returns its rows with the total count. Get
 * looks up a single log by its GUID id. Both carry the same ApiValidate URL and wrap their output
 * with Tools.GetReturnJsonString.
 */
using Newtonsoft.Json.Linq;
using LorbeRia.WebApi.LorbeRiaCommon;
using System;
using System.Data;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Localization;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.Cache;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 系统日志控制器
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class LogController : ControllerBase
    {
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetList")]
        [ApiValidate(Url = "/system/log/index")]
        public string GetList()
        {
            string title = Request.Forms("title");
            string type = Request.Forms("type");
            string userId = Request.Forms("userId");
            string date1 = Request.Forms("date1");
            string date2 = Request.Forms("date2");
            // int.MinValue is the fallback given to ToInt for page number and size when the form
            // value is absent or not numeric.
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");

            if (order.IsNullOrWhiteSpace())
            {
                // With no sort from the client, the newest entries come first.
                order = "WriteTime DESC";
            }
            // The user id has its prefix removed before it is used as a filter. totalCount
            // receives the count across all pages, not just this page.
            var dt = new LorbeRia.Business.Log().GetPagerList(out int totalCount, size, number, title, type, userId.RemoveUserPrefix(), date1, date2, order);
            JArray rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                JObject item = new JObject
                {
                    { "Id", dr["Id"].ToString() },
                    { "Title", dr["Title"].ToString() },
                    { "Type", dr["Type"].ToString() },
                    { "WriteTime", dr["WriteTime"].ToString().ToDateTime().ToDateTimeString() },
                    { "UserName", dr["UserName"].ToString() },
                    { "IPAddress", dr["IPAddress"].ToString() },
                    { "Opation", "" }
                };
                rows.Add(item);
            }
            JObject result = new JObject
            {
                { "total", totalCount }
            };
            result.Add("rows", rows);
            // Code 0 with an empty message marks success, and the total and rows object is the
            // payload.
            return Tools.GetReturnJsonString(0, "", null, result);
        }

        /// <summary>
        /// 获取
        /// </summary>
        /// <returns></returns>
        [HttpGet("Get")]
        [ApiValidate(Url = "/system/log/index")]
        public string Get()
        {
            string id = Request.Querys("id");
            // An id that is not a GUID is rejected before any lookup.
            if (!id.IsGuid(out Guid id2))
            {
                return Tools.GetReturnJsonString(false, "id错误!");
            }
            Model.Log model = new LorbeRia.Business.Log().Get(id2);
            if (model == null)
            {
                return Tools.GetReturnJsonString(false, "未找到该条日志数据!");
            }
            JObject json = JObject.FromObject(model);
            // WriteTime is replaced with a long date-time string instead of the value the
            // serializer produced.
            json["WriteTime"] =model.WriteTime.ToLongDateTimeString();

            return Tools.GetReturnJsonString(0, "", null, json);
        }
    }
}
