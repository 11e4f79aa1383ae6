/*
 * Exposes HTTP endpoints under LorbeRiaApi/DbConnection for listing, reading, saving and deleting
 * stored database connection records, and for testing a connection or a SQL statement against one.
 * Each action reads its inputs from the form or query string, checks any id parses as a Guid, then
 * creates a fresh Business.DbConnection to do the work. Results come back as JSON strings built by
 * Tools.GetReturnJsonString, with user-facing messages taken from the injected localizer. Save and
 * Delete also write a system-management entry through Business.Log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 数据连接设置
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public  class DbConnectionController :  ControllerBase
    {
        /// <summary>
        /// Injected by the framework and used only to look up message texts by key, such as
        /// ConnectionIdError or SaveSuccess.
        /// </summary>
        private readonly IStringLocalizer<DbConnectionController> localizer;

        public DbConnectionController(IStringLocalizer<DbConnectionController> _localizer)
        {
            localizer = _localizer;
        }

        /// <summary>
        /// 测试SQL
        /// </summary>
        /// <returns></returns>
        [HttpPost("TestSql")]
        [ApiValidate]
        public   string TestSql()
        {
            string connid = Request.Forms("connid");
            string sql = Request.Forms("sql");
            // The connection id is checked before the SQL so a bad id is reported even when the
            // SQL is also empty.
            if (!connid.IsGuid(out var connGuid))
            {
                return Tools.GetReturnJsonString(false, localizer["ConnectionIdError"].Value, null);
            }
            if (sql.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["TestSqlEmpty"].Value, null);
            }
            Business.DbConnection connBll = new Business.DbConnection();
            string result = connBll.TestSQL(connGuid, sql);
            // Success is decided by whether the returned text parses as an integer: "3" gives
            // success with message "3", while any non-numeric text, such as an error message,
            // gives failure with that text as the message.
            return Tools.GetReturnJsonString(result.IsInt(), result);
        }

        /// <summary>
        /// 列表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetList")]
        [ApiValidate(Url = "/system/dbconn/index")]
        public  string GetList()
        {
            var data = new Business.DbConnection().GetAll();
            var array = new Newtonsoft.Json.Linq.JArray();
            // Records are ordered by Sort ascending before being copied into plain JSON objects
            // with a fixed set of six fields.
            foreach (var dr in data.OrderBy(p => p.Sort))
            {
                var obj = new Newtonsoft.Json.Linq.JObject()
                {
                    {"Id",dr.Id },
                    {"Name",dr.Name },
                    {"ConnType",dr.ConnType },
                    {"ConnString",dr.ConnString},
                    {"Note",dr.Note},
                    {"Sort",dr.Sort }

                };
                array.Add(obj);
            }
            return Tools.GetReturnJsonString(0, "", array);
        }


        /// <summary>
        /// 获取
        /// </summary>
        /// <returns></returns>
        [HttpGet("Get")]
        [ApiValidate]
        public  string Get()
        {
            string id = Request.Querys("id");
            if (!id.IsGuid(out Guid guid))
            {
                // An invalid id returns an empty object with code 0 rather than an error, the same
                // response as an id that matches no record.
                return Tools.GetReturnJsonString(0, "", null, new Newtonsoft.Json.Linq.JObject());
            }
            var dbconnModel = new Business.DbConnection().Get(guid);
            if (dbconnModel == null)
            {
                return Tools.GetReturnJsonString(0, "", null, new Newtonsoft.Json.Linq.JObject());
            }
            else
            {
                return Tools.GetReturnJsonString(0, "", null, dbconnModel.ToJObject());
            }
        }

        /// <summary>
        /// 获取数据库连接类型选项值
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetDbConnTypeOptions")]
        [ApiValidate]
        public  string GetDbConnTypeOptions()
        {
            return Tools.GetReturnJsonString(0, "", (new Business.DbConnection()).GetConnTypeOptionsVue());
        }

      

        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        [HttpPost("Save")]
        [ApiValidate(Url = "/system/dbconn/index")]
        public  string Save(Model.DbConnection dbConnectionModel)
        {
            Business.DbConnection dbconnBll = new Business.DbConnection();
            //修改
            if (Request.Querys("id").IsGuid(out Guid guid))
            {
                // The stored record is loaded only to confirm the id exists and to supply the
                // before-image for the log entry.
                Model.DbConnection model = dbconnBll.Get(guid);
                if (model == null)
                {
                    return Tools.GetReturnJsonString(false, localizer["ConnectionIdError"].Value, null);
                }
                dbconnBll.Update(dbConnectionModel);
                // The log keeps both the old and the new model text so the change can be compared
                // later.
                Business.Log.Add("修改了数据连接-" + dbConnectionModel.Name, "", Business.Log.Type.系统管理, model.ToString(), dbConnectionModel.ToString());
            }
            else
            {
                // A new Guid is assigned before Add, replacing any Id sent by the client.
                dbConnectionModel.Id = GuidExtensions.NewGuid();
                dbconnBll.Add(dbConnectionModel);
                Business.Log.Add("添加了数据连接-" + dbConnectionModel.Name, dbConnectionModel.ToString(), Business.Log.Type.系统管理);
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        /// <summary>
        /// 删除数据库连接
        /// </summary>
        /// <returns></returns>
        [HttpPost("Delete")]
        [ApiValidate(Url = "/system/dbconn/index")]
        public  string Delete()
        {
            string ids = Request.Forms("ids");
            Business.DbConnection dbconnBll = new Business.DbConnection();
            var delModels = new List<Model.DbConnection>();
            // Ids are comma-separated; items that are not Guids, or that match no record, are
            // skipped silently. An empty ids value splits into one empty item, so nothing is
            // collected and the reported count is 0.
            foreach (var item in ids.Split(','))
            {
                if (item.IsGuid(out Guid guid))
                {
                    var model = dbconnBll.Get(guid);
                    if (model != null)
                    {
                        delModels.Add(model);
                    }
                }
            }
            // Delete receives only the records that were found, and the log stores them
            // serialized.
            dbconnBll.Delete(delModels.ToArray());
            Business.Log.Add("删除了数据连接", delModels.Serialize<Model.DbConnection>(), Business.Log.Type.系统管理);
            // The message is built as a localized prefix, the count and a localized suffix.
            return Tools.GetReturnJsonString(true, localizer["TotalDelete"].Value + delModels.Count + localizer["DeleteItems"].Value);
        }

        /// <summary>
        /// 测试数据库连接
        /// </summary>
        /// <returns></returns>
        [HttpGet("TestConn")]
        [ApiValidate(Url = "/system/dbconn/index")]
        public  string TestConn()
        {
            string id = Request.Querys("connid");
            if (!id.IsGuid(out Guid guid))
            {
                return Tools.GetReturnJsonString(false, localizer["ConnectionIdError"].Value, null);
            }
            var flag =   new Business.DbConnection().TestConnection(guid,localizer);
            // TestConnection signals success with the string "1"; any other value is treated as
            // failure and shown as the message.
            return Tools.GetReturnJsonString("1".Equals(flag), "1".Equals(flag) ? localizer["ConnSuccess"].Value : flag);
        }

    }
}
