/*
 * Serves the administrative side of running workflows over HTTP: finding the main flow behind a
 * subflow task, paging instance and archive lists, listing the tasks of one instance, and
 * changing, reassigning, redirecting or deleting tasks and whole instances. Each action reads its
 * parameters from the query string or the form and checks identifiers with IsGuid. It then works
 * through a newly created Business object (FlowTask, Flow, Organize, AppLibrary, Form or
 * FlowArchive) and answers with a JSON string from GetReturnJsonString. Every action except
 * GetMainFlowInfo is validated against one of two page URLs. Actions that change data write a
 * Business.Log entry after the change.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 流程运行
    /// </summary>
    public partial class FlowRunController : ControllerBase
    {
        /// <summary>
        /// 获取主流程信息，$?taskid=guid
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetMainFlowInfo"), ApiValidate]
        public string GetMainFlowInfo()
        {
            // The task id comes from the query string; anything that is not a GUID is answered
            // with TaskIdError before any lookup.
            var taskId = Request.Querys("taskid");
            if (!taskId.IsGuid(out Guid taskGuid))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["TaskIdError"], data: null, other: null);
            }
            var taskBll = new Business.FlowTask();
            var taskModel = taskBll.Get(taskGuid);
            if (taskModel == null)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["NotFoundCurrentTask"], data: null, other: null);
            }
            // The current task's GroupId is used as a subflow group id, and an empty result is
            // reported as NotFoundMainFlow.
            var tasks = taskBll.GetListBySubFlowGroupId(taskModel.GroupId);
            if (tasks.Count == 0)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["NotFoundMainFlow"], data: null, other: null);
            }
            // Only the first task of the list is used, so which task is reported depends on the
            // order GetListBySubFlowGroupId returns.
            var mainTask = tasks.FirstOrDefault();
            // Ids are sent as strings, while InstanceId and GroupId are added as they are; the
            // object goes in the other slot with data left null.
            var other = new JObject
            {
                {
                    "Id" , mainTask.Id.ToString()
                },
                {
                    "FlowId" , mainTask.FlowId.ToString()
                },
                 {
                    "StepId" , mainTask.StepId.ToString()
                },
                {
                    "InstanceId" , mainTask.InstanceId
                },
                {
                    "GroupId" , mainTask.GroupId
                }
            };
            return LorbeRiaCommon.Tools.GetReturnJsonString(Success: true, Message: "", data: null, other: other);
        }
        /// <summary>
        /// 获取流程列表，默认POST，参数：FlowId=流程ID（不传递为当前用户可管理的全部流程）、Title=标题（可选）、ReceiveId 流程运行者ID（格式U_用户ID）
        /// 、date1、date2、number、size、order
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetInstanceManage"), ApiValidate(Url = "/flow/instance/index")]
        public string GetInstanceManage()
        {
            // All filters are optional form fields, and date1 and date2 are passed on as raw
            // strings without being parsed here.
            string flowId = Request.Forms("FlowId"), Title = Request.Forms("Title"), ReceiveId = Request.Forms("ReceiveId"), date1 = Request.Forms("date1"), date2 = Request.Forms("date2");
            // number and size drive paging; note they are handed to GetInstanceList in the order
            // size, number.
            int number = Request.Forms("number").ToInt(), size = Request.Forms("size").ToInt();
            string order = Request.Forms("order");
            var userId = Current.GetUserId(Request);
            if (order.IsNullOrWhiteSpace())
            {
                order = "ReceiveTime DESC";
            }
            // With no FlowId given, the ids of every flow the user may manage are joined by
            // JoinSqlIn into one filter string, which limits the list to those flows.
            if (flowId.IsNullOrWhiteSpace())
            {
                flowId = new Business.Flow().GetManageInstanceFlowIds(userId).JoinSqlIn(true);
            }
            var taskBll = new Business.FlowTask();
            // ReceiveId is stripped of its user prefix by RemoveUserPrefix before filtering; total
            // receives the full match count for the pager.
            var dt = taskBll.GetInstanceList(size, number, flowId, Title, ReceiveId.RemoveUserPrefix(), date1, date2, order, out int total);
            var rows = new JArray();
            // Each row stands for one instance group, and the tasks of that group are loaded again
            // with one GetListByGroupId call per row.
            foreach (DataRow dr in dt.Rows)
            {
                // Tasks of type 5 or 11 are excluded before a representative task is chosen for
                // the row.
                var taskList = taskBll.GetListByGroupId(dr["GroupId"].ToString().ToGuid()).Where(p => p.TaskType != 5 && p.TaskType != 11); ;
                Model.FlowTask model = null;
                // When a title filter is set, a task whose title contains it, ignoring case, is
                // preferred; the highest Sort wins, then the lowest Status, e.g. Sort 3 Status 0
                // is chosen over Sort 3 Status 2.
                if (!Title.IsNullOrWhiteSpace())
                {
                    model = taskList.Where(p => p.Title.ContainsIgnoreCase(Title)).OrderByDescending(p => p.Sort).ThenBy(p => p.Status).FirstOrDefault();
                }
                // If no task matched the title, or no title was given, the same ordering is
                // applied to all remaining tasks of the group.
                if (model == null)
                {
                    model = taskList.OrderByDescending(p => p.Sort).ThenBy(p => p.Status).FirstOrDefault();
                }
                // A group holding only type 5 or 11 tasks yields no model and adds no row, while
                // total still counts it, so total can be larger than the rows returned.
                if (model != null)
                {
                    var other = new JObject
                    {
                        {"Id" , model.Id.ToString() },
                        {"FlowId" , model.FlowId.ToString() },
                        { "StepId" , model.StepId.ToString() },
                        { "GroupId" , model.GroupId.ToString() },
                        { "Title" , model.Title },
                        {"FlowName" , model.FlowName },
                        {"StepName" , model.StepName },
                        {"ReceiveName" , model.ReceiveName },
                        {"ReceiveTime" , model.ReceiveTime.ToShortDateTimeString() },
                        {"ExecuteType" , taskBll.GetExecuteTypeTitle(model.ExecuteType) },
                        {"Opation" , ""  },
                    };
                    rows.Add(other);
                }
            }
            // The page result holds total and rows and goes in the fourth argument of a
            // GetReturnJsonString overload whose first argument is 0.
            var data = new JObject
            {
                {"total" , total }
            };
            data.Add("rows", rows);
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, data);
        }
        /// <summary>
        /// 获取流程实例的任务列表，GroupId=实例组ID
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetInstanceManageTasks"), ApiValidate(Url = "/flow/instance/index")]
        public string GetInstanceManageTasks()
        {
            // groupid must be a GUID; otherwise ParameterError is returned.
            var groupId = Request.Querys("groupid");
            if (!groupId.IsGuid(out Guid groupGuid))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["ParameterError"], data: null, other: null);
            }
            var taskBll = new Business.FlowTask();
            // Unlike GetInstanceManage, every task of the group is listed here, including types 5
            // and 11.
            var tasks = taskBll.GetListByGroupId(groupGuid);
            var rows = new JArray();
            foreach (var model in tasks)
            {
                // Each task always gets the Status and Process button labels, in the current
                // culture's text.
                var buttons = new JArray { localizer["Status"].Value, localizer["Process"].Value };
                // Designate and Goto are only offered when ExecuteType is 0 or 1 and the type is
                // not 5 or 11; e.g. a task with ExecuteType 2 ends up with Status, Process and
                // Delete.
                if (model.ExecuteType.In(0, 1) && model.TaskType != 5 && model.TaskType != 11)
                {
                    buttons.Add(localizer["TaskType_Designate"].Value);
                    buttons.Add(localizer["TaskType_Goto"].Value);
                }
                // Delete is always added last, so it is present for every task whatever its state.
                buttons.Add(localizer["Delete"].Value);
                // ExecuteType is sent both as the raw number and, under Status, as the title from
                // GetExecuteTypeTitle.
                var other = new JObject
                {
                    {"Id" , model.Id.ToString() },
                    { "StepId" , model.StepId.ToString() },
                    { "StepName" , model.StepName },
                    { "SenderName" , model.SenderName},
                    { "ReceiveTime" , model.ReceiveTime.ToDateTimeString() },
                    {"ReceiveName" , model.ReceiveName },
                    {"CompletedTime1" , model.CompletedTime1.ToDateTimeString() },
                    {"ExecuteType" , model.ExecuteType},
                    {"Status" , taskBll.GetExecuteTypeTitle(model.ExecuteType) },
                    {"Note" , model.Note},
                    {"Opation" , new JObject{
                            {"buttons",buttons }
                        }  },
                    };
                rows.Add(other);
            }

            // The task rows go in the data slot here, whereas the paged lists put their rows
            // inside other.
            return LorbeRiaCommon.Tools.GetReturnJsonString(Success: true, Message: "", data: rows, other: null);
        }
        /// <summary>
        /// 改变流程任务运行状态，参数：taskId=任务ID、executeType=运行状态
        /// </summary>
        /// <returns></returns>
        [HttpPost("ChageTaskStatus"), ApiValidate(Url = "/flow/instance/index")]
        public string ChageTaskStatus()
        {
            var taskId = Request.Forms("taskId");
            var executeType_str = Request.Forms("executeType");
            // Both fields must parse, a GUID for the task and an integer for the state; the
            // integer's range is not checked here.
            if (!taskId.IsGuid(out Guid taskGuid) || !executeType_str.IsInt(out int executeType))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["ParameterError"], data: null, other: null);
            }
            var taskBll = new Business.FlowTask();
            var taskModel = taskBll.Get(taskGuid);
            if (taskModel == null)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["NotFoundCurrentTask"], data: null, other: null);
            }
            // The previous ExecuteType is kept only so the log entry can show old and new values.
            var old = taskModel.ExecuteType;
            taskModel.ExecuteType = executeType;
            // Status follows executeType for any value below 2, negatives included; every value of
            // 2 or more sets Status to 2, e.g. executeType 4 gives Status 2.
            if (executeType < 2)
            {
                taskModel.Status = executeType;
            }
            else
            {
                taskModel.Status = 2;
            }
            // The modified model is written back before logging, so the log records a change that
            // has already been saved.
            taskBll.Update(taskModel);
            // The log entry holds the task title, its id, and the old and new ExecuteType values.
            Business.Log.Add($"改变了任务状态-{taskModel.Title}", taskModel.Id.ToString(), Business.Log.Type.Other, $"旧状态：{old}", $"新状态：{taskModel.ExecuteType}");
            return LorbeRiaCommon.Tools.GetReturnJsonString(Success: true, Message: localizer["StatusChangeSuccessfully"], data: null, other: null);
        }
        /// <summary>
        /// 删除一个流程任务，参数：taskid=任务ID
        /// </summary>
        /// <returns></returns>
        [HttpGet("DeleteOneTask"), ApiValidate(Url = "/flow/instance/index")]
        public string DeleteOneTask()
        {
            // DeleteOneTask is a GET action that reads taskid from the query string.
            var taskId = Request.Querys("taskid");
            if (!taskId.IsGuid(out Guid taskGuid))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["TaskIdError"], data: null, other: null);
            }
            var taskBll = new Business.FlowTask();
            var taskModel = taskBll.Get(taskGuid);
            if (taskModel == null)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["NotFoundCurrentTask"], data: null, other: null);
            }
            // The task model loaded above is kept, so its title, id and ToString text can still go
            // into the log after the record is deleted.
            taskBll.Delete(taskGuid);
            Business.Log.Add($"管理员删除了流程任务-{taskModel.Title}-{taskModel.Id}", $"{taskModel.ToString()}", Business.Log.Type.Other);

            return LorbeRiaCommon.Tools.GetReturnJsonString(Success: true, Message: localizer["DeleteSuccessfully"], data: null, other: null);
        }
        /// <summary>
        /// 指派任务，参数：taskId=任务ID、UserId=待指派用户
        /// </summary>
        /// <returns></returns>
        [HttpPost("DesignateTask"), ApiValidate(Url = "/flow/instance/index")]
        public string DesignateTask()
        {
            var taskId = Request.Forms("taskId");
            // UserId is checked only for being blank; its content is handed as it is to
            // Organize.GetAllUsers, which supplies the user list for Designate.
            var UserId = Request.Forms("UserId");
            if (!taskId.IsGuid(out Guid taskGuid))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["TaskIdError"], data: null, other: null);
            }
            if (UserId.IsNullOrWhiteSpace())
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["NoSelectDesignateUser"], data: null, other: null);
            }
            var taskBll = new Business.FlowTask();
            var taskModel = taskBll.Get(taskGuid);
            if (taskModel == null)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["NotFoundCurrentTask"], data: null, other: null);
            }
            // Designate returns "1" on success; any other string is treated as the error message
            // for the caller.
            var msg = taskBll.Designate(taskModel, new Business.Organize().GetAllUsers(UserId), localizer);
            // The log is written whether or not the designation succeeded, with the result message
            // appended and UserId as the last argument.
            Business.Log.Add($"指派了任务-{taskModel.Title}", $"{taskModel.ToString()}-{msg}", Business.Log.Type.Other, "", "", UserId);

            // On success the localized DesignateSuccessfully text replaces "1"; otherwise the
            // message from Designate is returned unchanged with Success false.
            return LorbeRiaCommon.Tools.GetReturnJsonString(Success: msg == "1", Message: msg == "1" ? localizer["DesignateSuccessfully"] : msg, data: null, other: null);
        }
        /// <summary>
        /// 获取流程任务的步骤列表，参数：taskid=任务ID
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetGotoSteps"), ApiValidate(Url = "/flow/instance/index")]
        public string GetGotoSteps()
        {
            var taskId = Request.Querys("taskid");
            if (!taskId.IsGuid(out Guid taskGuid))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["TaskIdError"], data: null, other: null);
            }
            var taskModel = new Business.FlowTask().Get(taskGuid);
            if (taskModel == null)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["NotFoundCurrentTask"], data: null, other: null);
            }
            var flowBll = new Business.Flow();
            // The run model is loaded by the task's FlowId; without it no step list can be built.
            var flowModel = flowBll.GetFlowRunModel(taskModel.FlowId, true);
            if (flowModel == null)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["NotFoundFlowRunModel"], data: null, other: null);
            }
            var data = new JArray();
            // Every step of the flow is listed, the current one included, with users as an empty
            // string; GotoTask expects this same id and users shape back.
            foreach (var item in flowModel.Steps)
            {
                data.Add(new JObject
                {
                    {"id" , item.Id},
                    {"name" , item.Name},
                    {"users" , "" }
                });
            }
            return LorbeRiaCommon.Tools.GetReturnJsonString(Success: true, Message: "", data: data, other: null);
        }
        /// <summary>
        /// 跳转任务，参数：taskId=任务ID、steps=步骤及用户JSON数据
        /// </summary>
        /// <returns></returns>
        [HttpPost("GotoTask"), ApiValidate(Url = "/flow/instance/index")]
        public string GotoTask()
        {
            var taskId = Request.Forms("taskId");
            // steps is a JSON array of objects with id and users, matching what GetGotoSteps
            // produced once users are filled in.
            var steps = Request.Forms("steps");
            if (!taskId.IsGuid(out Guid taskGuid))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["TaskIdError"], data: null, other: null);
            }
            var taskBll = new Business.FlowTask();
            var taskModel = taskBll.Get(taskGuid);
            if (taskModel == null)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["NotFoundCurrentTask"], data: null, other: null);
            }
            var receiveSteps = new Dictionary<Guid, List<Model.User>>();
            var orgBll = new Business.Organize();
            // JArray.Parse throws on a missing or malformed steps value, and the foreach cast
            // throws if an element is not an object.
            var stepArray = JArray.Parse(steps);
            foreach (JObject item in stepArray)
            {
                var stepId = item.Value<string>("id");
                // Entries with a non-GUID id or blank users are skipped silently, and a step id
                // that appears twice makes Dictionary.Add throw.
                if (stepId.IsGuid(out Guid stepGuid))
                {
                    var users = item.Value<string>("users");
                    if (!users.IsNullOrWhiteSpace())
                    {
                        receiveSteps.Add(stepGuid, orgBll.GetAllUsers(users));
                    }
                }
            }
            // GoTo receives the step-to-users map and returns "1" on success or a message
            // otherwise.
            var msg = taskBll.GoTo(taskModel, receiveSteps, localizer);
            // The map is serialized into the log so the chosen targets are recorded together with
            // the result.
            Business.Log.Add($"跳转了任务-{taskModel.Title}", $"{taskModel.ToString()}-{msg}", Business.Log.Type.Other, "", "", JsonConvert.SerializeObject(receiveSteps));

            return LorbeRiaCommon.Tools.GetReturnJsonString(Success: msg == "1", Message: msg == "1" ? localizer["GotoSuccessfully"].Value : msg, data: null, other: null);
        }
        /// <summary>
        /// 删除流程实例，参数：groupid=分组ID、所有相关任务都将被删除；taskid=任务ID、会删除相关业务表单数据
        /// </summary>
        /// <returns></returns>
        [HttpGet("DeleteInstance"), ApiValidate(Url = "/flow/instance/index")]
        public string DeleteInstance()
        {
            var groupId = Request.Querys("groupid");
            var taskId = Request.Querys("taskid");
            // groupid is required while taskid is optional; taskid only controls whether business
            // form data is removed too.
            if (!groupId.IsGuid(out Guid groupGuid))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(Success: false, Message: localizer["GroupidError"], data: null, other: null);
            }
            var bll_task = new Business.FlowTask();
            // The group's tasks are loaded before deletion, so the list is still available
            // afterwards for the log and the form lookup.
            var tasks = bll_task.GetListByGroupId(groupGuid);
            // An empty group deletes nothing and writes no log, yet the action still ends with
            // DeleteSuccessfully.
            if (tasks.Count > 0)
            {
                bll_task.DeleteByGroupId(tasks.ToArray());
                Business.Log.Add($"管理员删除了流程实例-{tasks.First().Title}", JsonConvert.SerializeObject(tasks), Business.Log.Type.Other);
            }
            // Form data is removed only if taskid is a GUID of a task in this group; a task id
            // from another group is ignored.
            if (taskId.IsGuid(out Guid taskGuid))
            {
                var taskModel = tasks.Find(p => p.Id == taskGuid);
                if (taskModel != null)
                {
                    var flowRun = new Business.Flow().GetFlowRunModel(taskModel.FlowId, true);
                    if (flowRun == null)
                    {
                        // The tasks are already deleted at this point, so Success stays true and
                        // only the message shows that the flow run model was missing and no form
                        // data was removed.
                        return LorbeRiaCommon.Tools.GetReturnJsonString(Success: true, Message: localizer["NotFoundFlowRunModel"], data: null, other: null);
                    }
                    // The task's step decides which form is used, through that step's StepForm.
                    var stepModel = flowRun.Steps.Find(p => p.Id == taskModel.StepId);
                    if (stepModel == null)
                    {
                        return LorbeRiaCommon.Tools.GetReturnJsonString(Success: true, Message: localizer["NotFoundFlowStep"], data: null, other: null);
                    }
                    // The StepForm id is looked up in AppLibrary, and the entry's Code must be a
                    // GUID form id before DeleteFormData runs for the task's InstanceId.
                    var formModel = new Business.AppLibrary().Get(stepModel.StepForm.Id);
                    if (formModel != null && formModel.Code.IsGuid(out Guid formId))
                    {
                        var formBll = new Business.Form();
                        formBll.DeleteFormData(formId, taskModel.InstanceId, null, localizer, true);
                    }
                }
            }
            return LorbeRiaCommon.Tools.GetReturnJsonString(Success: true, Message: localizer["DeleteSuccessfully"], data: null, other: null);
        }
        /// <summary>
        /// 流程归档数据列表，默认POST、参数：FlowId、Title、StepName、date1、date2、number、size、order
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetArchives"), ApiValidate(Url = "/flow/archive/index")]
        public string GetArchives()
        {
            // Same paging fields as GetInstanceManage, but filtered by StepName instead of
            // ReceiveId, and with no restriction to the caller's manageable flows.
            var FlowId = Request.Forms("FlowId");
            var StepName = Request.Forms("StepName");
            var Title = Request.Forms("Title");
            var date1 = Request.Forms("date1");
            var date2 = Request.Forms("date2");
            var number = Request.Forms("number").ToInt();
            var size = Request.Forms("size").ToInt();
            var order = Request.Forms("order");
            // Archives default to newest first by WriteTime.
            if (order.IsNullOrWhiteSpace())
            {
                order = "WriteTime DESC";
            }
            var bll = new Business.FlowArchive();
            // Note the argument order here: out total first, then size before number.
            var dt = bll.GetPagerData(out int total, size, number, FlowId, StepName, Title, date1, date2, order);
            var rows = new JArray();
            // Every column is read by name from the DataRow and turned to a string, so DBNull
            // values come out as empty strings.
            foreach (DataRow dr in dt.Rows)
            {
                var other = new JObject
                {
                    {"Id" , dr["Id"].ToString() },
                    {"Title" , dr["Title"].ToString() },
                    {"FlowName" , dr["FlowName"].ToString() },
                    {"StepName" , dr["StepName"].ToString() },
                    {"WriteTime" , dr["WriteTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    {"UserName" , dr["UserName"].ToString() },
                    {"Opation" , "" }
                };
                rows.Add(other);
            }
            // The result has the same total and rows shape as GetInstanceManage, so both lists can
            // be handled the same way by the client.
            var data = new JObject
            {
                {"total" , total }
            };
            data.Add("rows", rows);
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, data);
        }
    }
}
