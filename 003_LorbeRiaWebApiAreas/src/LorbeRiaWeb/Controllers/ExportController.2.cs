/*
 * Streams exported design data to the browser as file downloads. The Excel export reads a SQL
 * statement and an optional parameter list that an earlier request stored in the cache under a
 * client-supplied key. It then loads the program's run model, runs the query through the business
 * layer and writes the workbook with the program's header text, file name and template. The other
 * four actions serialize the selected flows, forms, dictionary or app library entries to a string,
 * encode it as UTF-8 and write it as a named attachment. Every action writes straight to the
 * response and returns nothing.
 */
using Microsoft.AspNetCore.Mvc;
using LorbeRia.Business;
using LorbeRia.Cache;
using LorbeRia.Model;
using LorbeRia.Utility;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;

namespace LorbeRia.WebApi.Areas.LorbeRiaWeb.Controllers
{
    [Area("LorbeRiaWeb")]
    [WebValidate]
    public class ExportController : Controller
    {
        /// <summary>
        /// 程序导出Excel
        /// </summary>
        public void ProgramDesignExportExcel()
        {
            string id = this.Request.Querys("programid");
            string cacheKey = this.Request.Querys("cachekey");
            // The cache keys are the client key plus the suffixes "sql" and "paramter", so they
            // must match how the entries were stored; with no cached SQL the action ends with an
            // empty response.
            string sql = Cache.IO.Get(cacheKey + "sql")?.ToString();
            if (sql == null)
            {
                return;
            }
            var para = Cache.IO.Get(cacheKey + "paramter");
            List<DbParameter> paras = null;
            // A cached value that is not a List<DbParameter> leaves paras null, so the query runs
            // without parameters.
            if (para is List<DbParameter> l)
            {
                paras = l;
            }

            Model.ProgramRun programModel = new Business.Program().GetRunModel(id.ToGuid());
            // A program with no run model also ends the request without writing a file.
            if (null == programModel)
            {
                return;
            }
            DataTable dt = new Business.Program().GetExportDataVue(programModel, sql, paras);
            // A blank ExportFileName falls back to the program name plus ".xlsx", so a program
            // named "Orders" downloads as "Orders.xlsx".
            NPOIHelper.ExportByWeb(dt, programModel.ExportHeaderText, (programModel.ExportFileName.IsNullOrWhiteSpace() ? programModel.Name + ".xlsx" : programModel.ExportFileName), this.Response, programModel.ExportTemplate);
        }

        /// <summary>
        /// 流程设计导出
        /// </summary>
        public void FlowDesignExport()
        {
            var json = new Business.Flow().GetExportFlowString(this.Request.Querys("flowids"));
            // Content-Length comes from the encoded byte count, not the string length, so
            // non-ASCII text such as Chinese names still gets a correct header.
            var bytes = Encoding.UTF8.GetBytes(json);
            // Server-FileName repeats the download name in its own header, alongside
            // Content-Disposition.
            this.Response.Headers.Add("Server-FileName", "exportflow.json");
            this.Response.ContentType = "application/octet-stream";
            this.Response.Headers.Add("Content-Disposition", "attachment; filename=exportflow.json");
            this.Response.Headers.Add("Content-Length", bytes.Length.ToString());
            // The action is synchronous, so it waits on the asynchronous write and flush; the body
            // is complete when the method returns.
            this.Response.Body.WriteAsync(bytes).GetAwaiter().GetResult();
            this.Response.Body.FlushAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// 表单设计导出
        /// </summary>
        public void FormDesignExport()
        {
            // Follows the flow export's steps, reading ids from "formids" and naming the file
            // exportform.json.
            var json = new Business.Form().GetExportFormString(this.Request.Querys("formids"));
            var bytes = Encoding.UTF8.GetBytes(json);
            this.Response.Headers.Add("Server-FileName", "exportform.json");
            this.Response.ContentType = "application/octet-stream";
            this.Response.Headers.Add("Content-Disposition", "attachment; filename=exportform.json");
            this.Response.Headers.Add("Content-Length", bytes.Length.ToString());
            this.Response.Body.WriteAsync(bytes).GetAwaiter().GetResult();
            this.Response.Body.FlushAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// 字典导出
        /// </summary>
        public void DictionaryExport()
        {
            // Follows the same steps, reading "dictid" and naming the file dictionary.json.
            var json = new Business.Dictionary().GetExportString(this.Request.Querys("dictid"));
            var bytes = Encoding.UTF8.GetBytes(json);
            this.Response.Headers.Add("Server-FileName", "dictionary.json");
            this.Response.ContentType = "application/octet-stream";
            this.Response.Headers.Add("Content-Disposition", "attachment; filename=dictionary.json");
            this.Response.Headers.Add("Content-Length", bytes.Length.ToString());
            this.Response.Body.WriteAsync(bytes).GetAwaiter().GetResult();
            this.Response.Body.FlushAsync().GetAwaiter().GetResult();
        }

        /// <summary>
        /// 应用库导出
        /// </summary>
        public void ApplibraryExport()
        {
            // Follows the same steps, reading "appids" and naming the file applibrary.json.
            var json = new Business.AppLibrary().GetExportString(this.Request.Querys("appids"));
            var bytes = Encoding.UTF8.GetBytes(json);
            this.Response.Headers.Add("Server-FileName", "applibrary.json");
            this.Response.ContentType = "application/octet-stream";
            this.Response.Headers.Add("Content-Disposition", "attachment; filename=applibrary.json");
            this.Response.Headers.Add("Content-Length", bytes.Length.ToString());
            this.Response.Body.WriteAsync(bytes).GetAwaiter().GetResult();
            this.Response.Body.FlushAsync().GetAwaiter().GetResult();
        }
    }
}
