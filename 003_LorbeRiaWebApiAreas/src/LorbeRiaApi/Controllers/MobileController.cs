/*
 * Gathers one user's workflow counts into a JSON object for a mobile navigation view, via a GET
 * endpoint. The user id is read from the request, four counts are queried, and the object is
 * wrapped by Tools.GetReturnJsonString with code 0 and an empty message.
 */
using System;
using System.Linq;
using System.Web;


using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Hosting;
using LorbeRia.Data;
using LorbeRia.Utility;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.WebApi.LorbeRiaCommon;
namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    [ApiValidate()]
    public class MobileController : ControllerBase
    {
        [HttpGet("GetNavigationTotal")]
        public string GetNavigationTotal()
        {
            JObject json = new JObject();
            Guid UserId = Current.GetUserId(Request);
            LorbeRia.Business.FlowTask biztask = new Business.FlowTask();
            json.Add("task_todo", biztask.GetWaitTaskCount(UserId));
            json.Add("task_completed", biztask.GetCompletedTaskCount(UserId));
            json.Add("task_myflow", biztask.GetMyStartTaskCount(UserId));
            // Unlike the three task counters, this count comes from the length of the list of
            // flows the user can start.
            json.Add("startflow", new Business.Flow().GetStartFlows(UserId).Count);
            return Tools.GetReturnJsonString(0, "", null, json);
        }
    }
}
