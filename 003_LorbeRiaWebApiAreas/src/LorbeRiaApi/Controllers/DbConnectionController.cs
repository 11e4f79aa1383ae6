/*
 * Exposes HTTP endpoints under LorbeRiaApi/DbConnection for managing stored database connections:
 * listing, fetching, saving, deleting, and testing either a connection or a SQL statement against
 * one. Each action reads its inputs from the query string or form and checks any id as a GUID
 * first. It then hands persistence and testing to a new business-layer DbConnection instance
 * created for that call. Every response is a JSON string built by Tools.GetReturnJsonString, with
 * messages taken from the injected localizer. Save and Delete also write an audit log entry after
 * changing data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.Localization;
using Microsoft.Extensions.Options;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.Business;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class DbConnectionController : ControllerBase
    {
        readonly IStringLocalizer<DbConnectionController> localizer;
        public DbConnectionController(IStringLocalizer<DbConnectionController> _localizer)
        {
            localizer = _localizer;
        }

        [HttpPost("TestSql")]
        [ApiValidate]
        public string TestSql()
        {
            var connid = Request.Forms("connid");
            var sql = Request.Forms("sql");
            // The id is checked before the SQL text, so a bad id reports ConnectionIdError even
            // when the SQL is also empty.
            if (!connid.IsGuid(out Guid id))
            {
                return Tools.GetReturnJsonString(false, localizer["ConnectionIdError"], null, null);
            }
            if (sql.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["TestSqlEmpty"], null, null);
            }
            var result = new DbConnection().TestSQL(id, sql, null);
            // Success is reported only when the returned text parses as an integer. The text
            // itself is sent as the message in both cases, so on failure it carries whatever
            // TestSQL returned.
            return Tools.GetReturnJsonString(result.IsInt(), result, null, null);
        }

        [HttpGet("GetList")]
        [ApiValidate(Url = "/system/dbconn/index")]
        public string GetList()
        {
            var Model = new DbConnection().GetAll();
            var array = new JArray();
            // Rows are sorted by Sort ascending before being copied, so the client receives them
            // in display order.
            foreach(var m in Model.OrderBy(p=>p.Sort))
            {
                array.Add(new JObject { { "Id", m.Id }, { "Name", m.Name }, { "ConnType", m.ConnType }, { "ConnString", m.ConnString }, { "Note", m.Note }, { "Sort", m.Sort } });
            }
            return Tools.GetReturnJsonString(0, "", array, null);
        }

        [HttpGet("Get")]
        [ApiValidate]
        public string Get()
        {
            var _id = Request.Querys("id");
            if (!_id.IsGuid(out Guid id))
            {
                // An unparseable id and an id with no matching row both return an empty object
                // rather than an error, so the response can't tell the two apart.
                return Tools.GetReturnJsonString(0, "", null, new JObject { });
            }
            var Model = new DbConnection().Get(id);
            if (Model == null)
            {
                return Tools.GetReturnJsonString(0, "", null, new JObject { });
            }
            return Tools.GetReturnJsonString(0, "", null, Model.ToJObject());
        }

        [HttpGet("GetDbConnTypeOptions")]
        [ApiValidate]
        public string GetDbConnTypeOptions()
        {
            var il = new DbConnection().GetConnTypeOptionsVue();
            return Tools.GetReturnJsonString(0, "", il, null);
        }

        [HttpPost("Save")]
        [ApiValidate(Url = "/system/dbconn/index")]
        public string Save(Model.DbConnection dbConnectionModel)
        {
            var db = new DbConnection();
            var _id = Request.Querys("id");
            // A valid GUID in the query string selects update, and anything else selects add. A
            // valid GUID that matches no row is rejected rather than inserted.
            if (_id.IsGuid(out Guid id))
            {
                var oldDbConnectionModel = db.Get(id);
                if (oldDbConnectionModel == null)
                {
                    return Tools.GetReturnJsonString(false, localizer["ConnectionIdError"], null, null);
                }
                // The query id is used only for the existence check and the old-value log entry.
                // It is not copied onto the posted model.
                db.Update(dbConnectionModel);
                Log.Add($"修改了数据连接-{dbConnectionModel.Name}", "", Log.Type.修改, oldDbConnectionModel.ToString(), dbConnectionModel.ToString());
            }
            else
            {
                // New rows always get a fresh GUID, which overwrites any Id sent in the posted
                // model.
                dbConnectionModel.Id = Utility.GuidExtensions.NewGuid();
                db.Add(dbConnectionModel);
                Log.Add($"添加了数据连接-{dbConnectionModel.Name}", dbConnectionModel.ToString(), Log.Type.修改);
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccess"], null, null);
        }

        [HttpPost("Delete")]
        [ApiValidate(Url = "/system/dbconn/index")]
        public string Delete()
        {
            var idstr = Request.Forms("ids");
            var db = new DbConnection();
            var list = new List<Model.DbConnection>();
            // The ids arrive comma-separated. Entries that are not GUIDs or match no row are
            // skipped silently. For example, "x,<existing>,<missing>" deletes one row, and Delete
            // is still called when the list is empty.
            foreach (var s in idstr.Split(','))
            {
                if (s.IsGuid(out Guid id))
                {
                    var dr = db.Get(id);
                    if (dr != null)
                    {
                        list.Add(dr);
                    }
                }
            }
            db.Delete(list.ToArray());
            Log.Add($"删除了数据连接", list.Serialize(), Log.Type.修改);
            // The reported count is the number of rows found and deleted, not the number of ids
            // sent.
            return Tools.GetReturnJsonString(true, $"{localizer["TotalDelete"]}{list.Count.ToString()}{localizer["DeleteItems"]}", null, null);
        }

        [HttpGet("TestConn")]
        [ApiValidate(Url = "/system/dbconn/index")]
        public string TestConn()
        {
            var _id = Request.Querys("connid");
            if (!_id.IsGuid(out Guid id))
            {
                return Tools.GetReturnJsonString(false, localizer["ConnectionIdError"], null,null);
            }
            var result = new DbConnection().TestConnection(id, localizer);
            // TestConnection signals success with the text "1". Any other text counts as failure
            // and is passed through as the message.
            return Tools.GetReturnJsonString("1".Equals(result), "1".Equals(result) ? localizer["ConnSuccess"] : result, null, null);
        }
    }
}
