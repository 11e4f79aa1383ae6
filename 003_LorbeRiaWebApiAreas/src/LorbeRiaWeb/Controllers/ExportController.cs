/*
 * Serves downloads from the LorbeRiaWeb area, and the class-level WebValidate filter turns away
 * callers who are not logged in. ProgramDesignExportExcel needs an earlier request to have put a
 * SQL string, and optionally a parameter list, into Cache.IO under a shared key. It runs that SQL
 * against the program's run model and streams the rows as an Excel workbook through NPOIHelper.
 * The other four actions each ask a business class for an export string. They encode it as UTF-8
 * and write it directly to the response body as a fixed-name .json attachment.
 */
using Microsoft.AspNetCore.Mvc;
using LorbeRia.Business;
using LorbeRia.Utility;
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Primitives;

namespace LorbeRia.WebApi.Areas.LorbeRiaWeb.Controllers
{
    /// <summary>
    /// 数据导出
    /// </summary>
    [Area("LorbeRiaWeb")]
    [WebValidate]
    public class ExportController : Controller
    {
        /// <summary>
        /// 程序设计导出Excel
        /// </summary>
        public void ProgramDesignExportExcel()
        {
            string id = Request.Querys("programid");
            string key = Request.Querys("cachekey");
            // Both cache entries are found by adding a suffix to the client's cachekey, so "abc"
            // reads "abcsql" and "abcparamter". If no SQL is cached under the key, the action
            // returns with an empty response.
            string sql = Cache.IO.Get(key + "sql")?.ToString();
            if (sql == null)
            {
                return;
            }
            object paramter = Cache.IO.Get(key + "paramter");
            List<DbParameter> paramters = null;
            // The parameters are optional. If the key holds no value, or a value of another type,
            // paramters stays null and the query runs without parameters.
            if (paramter is List<DbParameter>)
            {
                paramters = (List<DbParameter>)paramter;
            }
            // If the run model cannot be loaded for this program id, nothing is written.
            var model = new Program().VueGetRunModel(id.ToGuid());
            if (model == null)
            {
                return;
            }
            var dt = new Program().GetExportDataVue(model, sql, paramters);
            try
            {
                // A blank ExportFileName falls back to the program name plus ".xlsx", so a program
                // named "Orders" downloads as "Orders.xlsx". ExportHeaderText and ExportTemplate
                // are passed through unchanged.
                NPOIHelper.ExportByWeb(dt, model.ExportHeaderText, model.ExportFileName.IsNullOrWhiteSpace() ? model.Name + ".xlsx" : model.ExportFileName, this.Response, model.ExportTemplate);
            }
            catch (Exception ex)
            {
                // Export errors are logged and not rethrown, so the client gets only what was
                // written before the failure.
                Log.Add(ex, "");
            }
        }


        /// <summary>
        /// 流程图导出，参数：flowids，多个用逗号分隔
        /// </summary>
        public void FlowDesignExport()
        {
            string json = new Flow().GetExportFlowString(Request.Querys("flowids"));
            // Content-Length is set below from this byte array, not from the string, so multi-byte
            // characters are counted correctly. For example, "流程" is 2 characters but 6 UTF-8
            // bytes.
            var jsonBytes = Encoding.UTF8.GetBytes(json);
            // The custom Server-FileName header repeats the download name outside
            // Content-Disposition.
            Response.Headers.Add("Server-FileName", "exportflow.json");
            Response.ContentType = "application/octet-stream";
            Response.Headers.Add("Content-Disposition", "attachment; filename=exportflow.json");
            Response.Headers.Add("Content-Length", jsonBytes.Length.ToString());
            // The async write and flush are waited on synchronously, so the whole body is sent
            // before this void action returns.
            Response.Body.WriteAsync(jsonBytes).GetAwaiter().GetResult();
            Response.Body.FlushAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// 表单导出
        /// </summary>
        public void FormDesignExport()
        {
            // Same header and write sequence as the flow export, fed by the formids query value.
            string json = new Form().GetExportFormString(Request.Querys("formids"));
            var jsonBytes = Encoding.UTF8.GetBytes(json);
            Response.Headers.Add("Server-FileName", "exportform.json");
            Response.ContentType = "application/octet-stream";
            Response.Headers.Add("Content-Disposition", "attachment; filename=exportform.json");
            Response.Headers.Add("Content-Length", jsonBytes.Length.ToString());
            Response.Body.WriteAsync(jsonBytes).GetAwaiter().GetResult();
            Response.Body.FlushAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// 字典导出
        /// </summary>
        public void DictionaryExport()
        {
            // Same sequence for a single dictionary, chosen by the dictid query value.
            string json = new Dictionary().GetExportString(Request.Querys("dictid"));
            var jsonBytes = Encoding.UTF8.GetBytes(json);
            Response.Headers.Add("Server-FileName", "dictionary.json");
            Response.ContentType = "application/octet-stream";
            Response.Headers.Add("Content-Disposition", "attachment; filename=dictionary.json");
            Response.Headers.Add("Content-Length", jsonBytes.Length.ToString());
            Response.Body.WriteAsync(jsonBytes).GetAwaiter().GetResult();
            Response.Body.FlushAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// 应用库导出
        /// </summary>
        public void ApplibraryExport()
        {
            // Same sequence for application library entries, chosen by the appids query value.
            string json = new AppLibrary().GetExportString(Request.Querys("appids"));
            var jsonBytes = Encoding.UTF8.GetBytes(json);
            Response.Headers.Add("Server-FileName", "applibrary.json");
            Response.ContentType = "application/octet-stream";
            Response.Headers.Add("Content-Disposition", "attachment; filename=applibrary.json");
            Response.Headers.Add("Content-Length", jsonBytes.Length.ToString());
            Response.Body.WriteAsync(jsonBytes).GetAwaiter().GetResult();
            Response.Body.FlushAsync().GetAwaiter().GetResult();
        }
    }
}
