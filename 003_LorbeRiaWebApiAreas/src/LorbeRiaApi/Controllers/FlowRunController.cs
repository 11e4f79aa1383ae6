/*
 * Builds the list of processes the current user may start, as JSON grouped under the flow library
 * categories. Categories come out in the order the dictionary returns them, and the processes
 * inside each are sorted by name. A process appears only if an app library entry exists whose code
 * is the process id, because the open mode and address come from that entry.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Model;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 流程请求
    /// </summary>
    [ApiController, Route("LorbeRiaApi/[controller]")]
    public partial class FlowRunController : ControllerBase
    {
        private readonly IStringLocalizer<FlowRunController> localizer;
        public FlowRunController(
            IStringLocalizer<FlowRunController> _localizer
            )
        {
            localizer = _localizer;
        }

        /// <summary>
        /// 获取发起流程
        /// </summary>
        [HttpGet, Route("GetStartFlows"), ApiValidate]
        public string GetStartFlows()
        {
            // An empty or whitespace keyword means no name filter.
            string keyWord = Request.Querys("keyword");
            var userId = Current.GetUserId(Request);
            var dic = new LorbeRia.Business.Dictionary();
            var appBll = new LorbeRia.Business.AppLibrary();
            var types = dic.GetAllChilds("system_applibrarytype_flow", true);
            var flows = new LorbeRia.Business.Flow().GetStartFlows(userId);//获取发起权限
            // The query is deferred, so the filtering and grouping run again for each category
            // below.
            var flows2 = (!keyWord.IsNullOrWhiteSpace() ? flows.Where(p => p.Name.ContainsIgnoreCase(keyWord)) : flows).GroupBy(p => p.Type);
            JArray jarr = new JArray();
            foreach (var type in types)
            {
                // Grouping by Type gives at most one group per key, so this is empty or holds one
                // group.
                var group = flows2.Where(p => p.Key == type.Id);
                // Categories with no matching processes are left out entirely.
                if (group.Any())
                {
                    JObject jobj2 = new JObject { { "type", type.Title } };
                    JArray jarr2 = new JArray();
                    foreach (var g in group)
                    {
                        foreach (var s in g.OrderBy(p => p.Name))
                        {
                            // Processes with no app library entry are skipped, so a category can
                            // still be output with an empty childs array.
                            var app = appBll.GetByCode(s.Id.ToString());
                            if (app != null)
                            {
                                jarr2.Add(new JObject
                                {
                                    {"id",  s.Id },
                                    {"name",  s.Name},
                                    {"ico" , s.Ico },
                                    {"color" , s.Color },
                                    {"openModel" , app.OpenMode },
                                    {"url" , app.Address }
                                });
                            }
                        }
                    }
                    jobj2.Add("childs", jarr2);
                    jarr.Add(jobj2);
                }
            }
            // Code 0 and an empty message wrap the category array.
            return Tools.GetReturnJsonString(0, "", jarr, null);
        }
    }
}
