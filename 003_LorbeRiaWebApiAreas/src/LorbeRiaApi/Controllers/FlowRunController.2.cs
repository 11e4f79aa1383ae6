using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Hosting;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.Business;
using LorbeRia.Data;
using LorbeRia.WebApi.LorbeRiaCommon;
using LorbeRia.Model;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class FlowRunController : ControllerBase
    {
        private readonly IStringLocalizer<FlowRunController> localizer;
        public FlowRunController(IStringLocalizer<FlowRunController> _localizer)
        {
            localizer = _localizer;
        }

        /// <summary>
        /// 获取发起工作
        /// </summary>
        [HttpGet("GetStartFlows")]
        [ApiValidate]
        public string GetStartFlows()
        {
            string keyWord = Request.Querys("keyword");
            var userId = Current.GetUserId(Request);
            var dicBusiness = new LorbeRia.Business.Dictionary();
            var applibraryBll = new LorbeRia.Business.AppLibrary();
            // Passing true to GetAllChilds; the resulting order decides category order in the
            // response.
            var dicTypes = dicBusiness.GetAllChilds("system_applibrarytype_flow", true);//分类


            var flowRuns = new LorbeRia.Business.Flow().GetStartFlows(userId);
            // Grouping by Type lets the loop below emit categories in dictionary order rather than
            // flow order; a flow whose Type matches no category id is never returned.
            var groups = !keyWord.IsNullOrWhiteSpace()
                ? flowRuns.Where(p => p.Name.ContainsIgnoreCase(keyWord)).GroupBy(p => p.Type)
                : flowRuns.GroupBy(p => p.Type);
            var jarr = new JArray();
            // Each category appears at most once, and only if at least one flow, after keyword
            // filtering, belongs to it.
            foreach (var type in dicTypes)
            {
                // Usually matches a single group, since GroupBy yields one group per distinct
                // Type.
                var g = groups.Where(p => p.Key == type.Id);
                if (g.Any())
                {
                    var jType = new JObject()
                    {
                        {"type",type.Title }
                    };
                    var jchilds = new JArray();
                    foreach (var i in g)
                    {
                        foreach (var l in i.OrderBy(p => p.Name))
                        {
                            // Flows are linked to app library entries by their id string as the
                            // code; a flow without such an entry is skipped, so a category can end
                            // up with an empty childs array.
                            var applib = applibraryBll.GetByCode(l.Id.ToString());
                            if (applib == null)
                                continue;
                            jchilds.Add(new JObject()
                            {
                                {"id", l.Id },
                                {"name", l.Name },
                                {"ico", l.Ico },
                                {"color",l.Color },
                                {"openModel",applib.OpenMode },
                                {"url", applib.Address }
                            });
                        }
                    }
                    jType.Add("childs", jchilds);
                    jarr.Add(jType);
                }
            }
            // Code 0 with an empty message marks success.
            return Tools.GetReturnJsonString(0, "", jarr);
        }
    }
}
