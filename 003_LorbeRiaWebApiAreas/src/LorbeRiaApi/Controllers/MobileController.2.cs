/*
 * Returns the counts shown in the mobile home grid for the current user: pending, completed and
 * self-started flow tasks, plus the number of entries GetStartFlows returns. ApiValidate sits on
 * the class, so it applies to every action here.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Http;
using LorbeRia.Utility;
using LorbeRia.Mapper;
using LorbeRia.Model;
using Newtonsoft.Json.Linq;
using Microsoft.Extensions.Localization;
using Current = LorbeRia.WebApi.LorbeRiaCommon.Current;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 手机控制器
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    [ApiValidate]
    public class MobileController : ControllerBase
    {
        /// <summary>
        /// 获取九宫格部分的功能数量
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetNavigationTotal")]
        public string GetNavigationTotal()
        {
            var json = new JObject();
            LorbeRia.Business.FlowTask flowTask = new LorbeRia.Business.FlowTask();

            // The same user id feeds all four counts, so every number in the reply refers to one
            // user.
            var userId = Current.GetUserId(Request);

            //待办任务
            json.Add("task_todo", flowTask.GetWaitTaskCount(userId));
            //已办任务
            json.Add("task_completed", flowTask.GetCompletedTaskCount(userId));
            //我发起的
            json.Add("task_myflow", flowTask.GetMyStartTaskCount(userId));
            //发起流程
            json.Add("startflow", new LorbeRia.Business.Flow().GetStartFlows(userId).Count);
            // The counts go back as a single object under the success code 0.
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, json);
        }
    }
}
