/*
 * Admin endpoints for flow instances and archives, each reading its input from the query string or
 * form, checking GUIDs, loading records through business objects (FlowTask, Flow, Organize,
 * AppLibrary, Form, FlowArchive) and replying with a JSON string built by
 * Tools.GetReturnJsonString. Every action creates its own business objects, so the only state they
 * share is the request and the controller's localizer, which supplies all user-facing messages. A
 * client typically lists instances with GetInstanceManage, opens one group's tasks with
 * GetInstanceManageTasks, then calls ChageTaskStatus, DesignateTask, DeleteOneTask or
 * DeleteInstance. To jump a task, it calls GetGotoSteps and then sends the chosen steps back to
 * GotoTask. Changes are recorded through Log.Add under Log.Type.CenterOperate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using LorbeRia.Business;
using LorbeRia.Utility;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 审批中心Api
    /// </summary>
    public partial class FlowRunController : ControllerBase
    {
        /// <summary>
        /// 获取主流程任务ID
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetMainFlowInfo")]
        [ApiValidate]
        public string GetMainFlowInfo()
        {
            var taskId = Request.Querys("taskid");

            // The format is checked first so that the new Guid(taskId) below cannot fail on this
            // value.
            if (!taskId.IsGuid())
            {
                return Tools.GetReturnJsonString(false, localizer["TaskIdError"].Value);
            }

            var taskBll = new FlowTask();
            var taskModel = taskBll.Get(new Guid(taskId));
            if (taskModel == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value);
            }
            // Tasks are looked up by this task's GroupId used as a sub-flow group id, and the
            // first match is reported as the main flow's task.
            var list = taskBll.GetListBySubFlowGroupId(taskModel.GroupId);
            if (list.Count == 0)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundMainFlow"].Value);
            }
            // The list is known to be non-empty here, so FirstOrDefault returns a task and not
            // null.
            var task = list.FirstOrDefault();
            var jobject = new JObject()
            {
                {"Id",task.Id.ToString() },
                 {"FlowId",task.FlowId.ToString() },
                 {"StepId",task.StepId.ToString() },
                 {"InstanceId",task.InstanceId },
                {"GroupId",task.GroupId }
            };
            // The object goes in the fourth argument, with the third left null;
            // GetInstanceManageTasks uses the third slot for its array instead.
            return Tools.GetReturnJsonString(true, "", null, jobject);
        }

        /// <summary>
        /// 获取实例管理
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetInstanceManage")]
        [ApiValidate(Url = "/flow/instance/index")]
        public string GetInstanceManage()
        {
            var flowid = Request.Forms("FlowId");
            var title = Request.Forms("Title");

            var receiveId = Request.Forms("ReceiveId");

            var date1 = Request.Forms("date1");
            var date2 = Request.Forms("date2");
            var number = Request.Forms("number").ToInt();
            var size = Request.Forms("size").ToInt();
            var order = Request.Forms("order");

            var userid = Current.GetUserId(Request);

            // The sort text must be a comma-separated list of word identifiers, each with an
            // optional ASC or DESC, matched case-insensitively. For example, "Title asc,
            // ReceiveTime" passes unchanged, while "Title;1" fails on the semicolon and is
            // replaced by "ReceiveTime DESC".
            if (order.IsNullOrWhiteSpace() || !Regex.IsMatch(order, @"^\s*\w+(\s+(ASC|DESC))?(\s*,\s*\w+(\s+(ASC|DESC))?)*\s*$", RegexOptions.IgnoreCase))
            {
                order = "ReceiveTime DESC";
            }
            // These are the flow ids the current user may manage; they bound every query below.
            var manageFlowIds = new Flow().GetManageInstanceFlowIds(userid);
            if (flowid.IsNullOrWhiteSpace())
            {
                // With no flow chosen, all managed flow ids are joined by JoinSqlIn into the
                // single string that GetInstanceList takes as its flow filter.
                flowid = manageFlowIds.JoinSqlIn(true);
            }
            else
            {
                // A chosen flow must parse as a GUID and belong to the managed set; otherwise the
                // request is refused with ParameterError instead of listing another flow's
                // instances.
                if (!flowid.IsGuid(out var flowGuid) || !manageFlowIds.Contains(flowGuid))
                {
                    return Tools.GetReturnJsonString(false, localizer["ParameterError"].Value);
                }
                // The single id goes through JoinSqlIn as well, so flowid has the same format in
                // both branches.
                flowid = manageFlowIds.Where(p => p == flowGuid).ToList().JoinSqlIn(true);
            }
            var taskBll = new FlowTask();
            // The receiver id passes through RemoveUserPrefix before filtering; total receives the
            // full row count for the pager, independent of size and number.
            var dt = taskBll.GetInstanceList(size, number, flowid, title, receiveId.RemoveUserPrefix(), date1, date2, order, out var total);
            var data = new JArray();
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                var row = new JObject()
                {
                    {"Id",dr["Id"].ToString() },
                    {"FlowId",dr["FlowId"].ToString() },
                    {"StepId",dr["StepId"].ToString() },
                    {"GroupId",dr["GroupId"].ToString()},
                    {"Title",dr["Title"].ToString() },
                    {"FlowName",dr["FlowName"].ToString() },
                    {"StepName",dr["StepName"].ToString() },
                    {"ReceiveName",dr["ReceiveName"].ToString() },
                    {"ReceiveTime",dr["ReceiveTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    {"ExecuteType", taskBll.GetExecuteTypeTitle(dr["ExecuteType"].ToString().ToInt(0), null) },
                    {"Opation","" }
                };
                data.Add(row);
            }
            var jobj = new JObject()
            {
                {"total",total }
            };
            jobj.Add("rows", data);
            // Here the first argument is 0 rather than a boolean, so a different overload builds
            // the reply; the payload is {total, rows}, as a pager grid expects.
            return Tools.GetReturnJsonString(0, "", null, jobj);
        }

        /// <summary>
        /// 获取实例的任务列表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetInstanceManageTasks")]
        [ApiValidate(Url = "/flow/instance/index")]
        public string GetInstanceManageTasks()
        {
            var groupId = Request.Querys("groupid");
            // An unparseable groupid is answered with ParameterError before any lookup.
            if (!Guid.TryParse(groupId, out var groupGuid))
                return Tools.GetReturnJsonString(false, localizer["ParameterError"].Value);
            var taskBll = new FlowTask();
            var tasklist = taskBll.GetListByGroupId(groupGuid);
            var data = new JArray();
            foreach (Model.FlowTask task in tasklist)
            {
                // Every task gets the Status and Process labels, and Delete is appended last.
                var buttons = new JArray()
                {
                     localizer["Status"].Value,
                     localizer["Process"].Value,
                };

                // Designate and Goto are offered only for ExecuteType 0 or 1 with TaskType other
                // than 5 and 11. For example, ExecuteType 1 with TaskType 0 yields five labels
                // (Status, Process, Designate, Goto, Delete), while ExecuteType 2 yields three.
                if (task.ExecuteType.In(0, 1) && task.TaskType != 5 && task.TaskType != 11)
                {
                    buttons.Add(localizer["TaskType_Designate"].Value); //指派
                    buttons.Add(localizer["TaskType_Goto"].Value);
                }
                buttons.Add(localizer["Delete"].Value);
                var jobj = new JObject()
                {
                    { "Id",task.Id.ToString()},
                    {"StepId",task.StepId.ToString() },
                    {"StepName",task.StepName},
                    {"SenderName",task.SenderName },
                    {"ReceiveTime",task.ReceiveTime.ToDateTimeString() },
                    {"ReceiveName",task.ReceiveName },
                    {"CompletedTime1",task.CompletedTime1.ToDateTimeString() },
                    {"ExecuteType",task.ExecuteType },
                    {"Status",taskBll.GetExecuteTypeTitle(task.ExecuteType,null) },
                    {"Note",task.Note},
                    {"Opation",new JObject(){{"buttons",buttons } } }
                };
                data.Add(jobj);
            }
            // The array goes in the third argument, the data slot, with no extra object.
            return Tools.GetReturnJsonString(true, "", data, null);
        }

        /// <summary>
        /// 改变任务状态
        /// </summary>
        /// <returns></returns>
        [HttpPost("ChageTaskStatus")]
        [ApiValidate(Url = "/flow/instance/index")]
        public string ChageTaskStatus()
        {
            var taskId = Request.Forms("taskId");
            var executeType = Request.Forms("executeType");
            // Both values must parse, a GUID and an integer, or nothing is changed.
            if (!Guid.TryParse(taskId, out var taskGuid) || !int.TryParse(executeType, out var executeInt))
                return Tools.GetReturnJsonString(false, localizer["ParameterError"].Value);
            var taskBll = new FlowTask();
            var taskModel = taskBll.Get(taskGuid);
            if (taskModel == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value);
            }
            var old = taskModel.ExecuteType;
            taskModel.ExecuteType = executeInt;
            // Status copies ExecuteType below 2 and is capped at 2 otherwise. For example,
            // executeType 3 stores ExecuteType 3 with Status 2, and 0 stores both as 0.
            if (executeInt < 2)
            {
                taskModel.Status = executeInt;
            }
            else
            {
                taskModel.Status = 2;
            }
            taskBll.Update(taskModel);
            // The ExecuteType before and after the change is kept in the log so the change can be
            // traced.
            Log.Add($"改变了任务状态-{taskModel.Title}", taskModel.Id.ToString(), Log.Type.CenterOperate, $"旧状态：{old}", $"新状态：{taskModel.ExecuteType}");
            return Tools.GetReturnJsonString(true, localizer["StatusChangeSuccessfully"].Value);
        }

        /// <summary>
        /// 删除一个任务
        /// </summary>
        /// <returns></returns>
        [HttpGet("DeleteOneTask")]
        [ApiValidate(Url = "/flow/instance/index")]
        public string DeleteOneTask()
        {
            var taskId = Request.Querys("taskid");

            if (!taskId.IsGuid())
            {
                return Tools.GetReturnJsonString(false, localizer["TaskIdError"].Value);
            }

            var taskBll = new FlowTask();
            var taskModel = taskBll.Get(new Guid(taskId));
            if (taskModel == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value);
            }
            // Only this one task row is removed; the instance's form data and its other tasks
            // stay.
            taskBll.Delete(taskModel.Id);
            Log.Add($"管理员删除了流程任务-{taskModel.Title}-{taskModel.Id}", taskModel.ToString(), Log.Type.CenterOperate);
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        /// <summary>
        /// 指派任务
        /// </summary>
        /// <returns></returns>
        [HttpPost("DesignateTask")]
        [ApiValidate(Url = "/flow/instance/index")]
        public string DesignateTask()
        {
            var taskId = Request.Forms("taskId");
            var UserId = Request.Forms("UserId");
            if (!taskId.IsGuid(out var taskGuid))
            {
                return Tools.GetReturnJsonString(false, localizer["TaskIdError"].Value);
            }
            if (UserId.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["NoSelectDesignateUser"].Value);
            }
            var taskBll = new FlowTask();
            var taskModel = taskBll.Get(taskGuid);
            if (taskModel == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value);
            }
            // GetAllUsers expands the posted UserId text into user models. Designate returns "1"
            // on success and a message otherwise.
            var process = taskBll.Designate(taskModel, new Organize().GetAllUsers(UserId), localizer);

            Log.Add("指派了任务-" + taskModel.Title, $"{taskModel}-{process}", Log.Type.CenterOperate, "", "", UserId);
            // The call succeeds only when the result is exactly "1"; any other text is shown to
            // the user as the error message.
            return Tools.GetReturnJsonString("1".Equals(process), "1".Equals(process) ? localizer["DesignateSuccessfully"].Value : process);
        }

        /// <summary>
        /// 获取跳转步骤
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetGotoSteps")]
        [ApiValidate(Url = "/flow/instance/index")]
        public string GetGotoSteps()
        {
            var taskIdStr = Request.Querys("taskid");
            if (!taskIdStr.IsGuid(out var taskId))
            {
                return Tools.GetReturnJsonString(false, localizer["TaskIdError"].Value);
            }
            var taskModel = new FlowTask().Get(taskId);
            if (taskModel == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value);
            }
            // The flow's run model supplies the step list offered as jump targets.
            var run = new Flow().GetFlowRunModel(taskModel.FlowId);
            if (run == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundFlowRunModel"].Value);
            }
            var stepsArray = new JArray();
            foreach (var step in run.Steps)
            {
                // Every step of the flow is listed with an empty users value for the client to
                // fill; GotoTask reads back this same id/users shape.
                stepsArray.Add(new JObject() { { "id", step.Id }, { "name", step.Name }, { "users", "" } });
            }
            return Tools.GetReturnJsonString(true, "", stepsArray);
        }

        /// <summary>
        /// 跳转任务
        /// </summary>
        /// <returns></returns>
        [HttpPost("GotoTask")]
        [ApiValidate(Url = "/flow/instance/index")]
        public string GotoTask()
        {
            var taskIdStr = Request.Forms("taskId");
            var stepsStr = Request.Forms("steps");
            if (!taskIdStr.IsGuid(out var taskId))
            {
                return Tools.GetReturnJsonString(false, localizer["TaskIdError"].Value);
            }
            var taskBll = new FlowTask();
            var taskModel = taskBll.Get(taskId);
            if (taskModel == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value);
            }

            var steps = new Dictionary<Guid, List<Model.User>>();
            var organizeBll = new Organize();
            // steps is expected to be a JSON array of objects carrying id and users, and each
            // element is cast to JObject below.
            var stepsJarray = JArray.Parse(stepsStr);
            foreach (JObject step in stepsJarray)
            {
                var idStr = step.Value<string>("id");

                // Entries whose id is not a GUID, or whose users value is blank, are skipped. A
                // step id that appears twice makes Dictionary.Add throw an ArgumentException.
                if (idStr.IsGuid(out var idGuid))
                {
                    var usersStr = step.Value<string>("users");
                    if (!usersStr.IsNullOrWhiteSpace())
                    {
                        steps.Add(idGuid, organizeBll.GetAllUsers(usersStr));
                    }
                }
            }

            // GoTo follows the same convention as Designate: "1" means success, and any other text
            // is the reason for failure.
            var process = taskBll.GoTo(taskModel, steps, localizer);

            // The step-to-users map is serialized into the log so the chosen targets are recorded.
            Log.Add($"跳转了任务-{taskModel.Title}", $"{taskModel.ToString()}-{process}", Log.Type.CenterOperate, "", "", JsonConvert.SerializeObject(steps));

            return Tools.GetReturnJsonString("1".Equals(process), "1".Equals(process) ? localizer["GotoSuccessfully"].Value : process);
        }

        /// <summary>
        /// 彻底删除实例
        /// </summary>
        /// <returns></returns>
        [HttpGet("DeleteInstance")]
        [ApiValidate(Url = "/flow/instance/index")]
        public string DeleteInstance()
        {
            var groupId = Request.Querys("groupid");
            if (!groupId.IsGuid(out var groupGuid))
            {
                return Tools.GetReturnJsonString(false, localizer["GroupidError"].Value);
            }
            var taskBll = new FlowTask();
            // The group's tasks are loaded before deletion, because the list is still needed for
            // the log and for finding taskid afterwards.
            var taskList = taskBll.GetListByGroupId(groupGuid);
            if (taskList.Count > 0)
            {
                taskBll.DeleteByGroupId(taskList.ToArray());
                // The log title comes from the first task, and the detail holds the whole
                // serialized list.
                Log.Add($"管理员删除了流程实例-{taskList.First().Title}", JsonConvert.SerializeObject(taskList), Log.Type.CenterOperate);
            }

            //删除表格数据
            var taskId = Request.Querys("taskid");

            if (taskId.IsGuid(out var taskGuid))
            {
                var taskModel = taskList.Find(p =>
                {
                    return p.Id == taskGuid;
                });
                if (taskModel != null)
                {
                    var run = new Flow().GetFlowRunModel(taskModel.FlowId);
                    if (run == null)
                    {
                        // The tasks are already deleted at this point, so these early returns
                        // still report success, carrying only a message about why the form data
                        // was left in place.
                        return Tools.GetReturnJsonString(true, localizer["NotFoundFlowRunModel"].Value);
                    }
                    var step = run.Steps.Find(p =>
                    {
                        return p.Id == taskModel.StepId;
                    });
                    if (step == null)
                    {
                        return Tools.GetReturnJsonString(true, localizer["NotFoundFlowStep"].Value);
                    }

                    var appBll = new AppLibrary();
                    // The step's form id selects an app library entry; if its Code parses as a
                    // GUID, that id and the task's InstanceId select the form data to delete.
                    var appModel = appBll.Get(step.StepForm.Id);
                    if (appModel != null)
                    {
                        var appCode = appModel.Code;

                        if (appCode.IsGuid(out var appid))
                        {
                            var resultFormDeleteFormData = new Form().DeleteFormData(appid, taskModel.InstanceId, null, localizer);
                            // The result of DeleteFormData is written into the log title rather
                            // than returned to the caller.
                            Log.Add($"管理员删除了流程实例表单数据-{taskList.First().Title}-{resultFormDeleteFormData}", appid.ToString(), Log.Type.CenterOperate);
                        }
                    }
                }
            }

            // Success is reported even when the group had no tasks and no taskid was given.
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        /// <summary>
        /// 获取归档列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetArchives")]
        [ApiValidate(Url = "/flow/archive/index")]
        public string GetArchives()
        {
            var flowid = Request.Forms("FlowId");
            var stepName = Request.Forms("StepName");
            var title = Request.Forms("Title");
            var date1 = Request.Forms("date1");
            var date2 = Request.Forms("date2");
            var number = Request.Forms("number").ToInt();
            var size = Request.Forms("size").ToInt();
            var order = Request.Forms("order");

            // The same sort check as GetInstanceManage is used here, falling back to "WriteTime
            // DESC".
            if (order.IsNullOrWhiteSpace() || !Regex.IsMatch(order, @"^\s*\w+(\s+(ASC|DESC))?(\s*,\s*\w+(\s+(ASC|DESC))?)*\s*$", RegexOptions.IgnoreCase))
            {
                order = "WriteTime DESC";
            }
            var archiveBll = new FlowArchive();
            // Here the total count is the first, out argument, unlike GetInstanceList, where it
            // comes last.
            var dt = archiveBll.GetPagerData(out var total, size, number, flowid, stepName, title, date1, date2, order);
            var data = new JArray();
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                var row = new JObject()
                {
                    {"Id",dr["Id"].ToString() },
                    {"Title",dr["Title"].ToString() },
                    {"FlowName",dr["FlowName"].ToString() },
                    {"StepName",dr["StepName"].ToString() },
                    {"WriteTime",dr["WriteTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    {"UserName",dr["UserName"].ToString() },
                    {"Opation","" }
                };
                data.Add(row);
            }
            var jobj = new JObject()
            {
                {"total",total }
            };
            jobj.Add("rows", data);
            // The reply has the same {total, rows} shape as GetInstanceManage.
            return Tools.GetReturnJsonString(0, "", null, jobj);
        }

        /// <summary>
        /// 获取归档
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetArchive")]
        [ApiValidate(Url = "/flow/archive/index")]
        public string GetArchive()
        {
            var id = Request.Querys("archiveid");
            if (!id.IsGuid(out var idGuid))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            var model = new FlowArchive().Get(idGuid);
            if (model == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundArchive"].Value);
            }
            // The whole archive model is returned as one JSON object in the fourth argument.
            return Tools.GetReturnJsonString(true, "", null, model.ToJObject());
        }
    }
}
