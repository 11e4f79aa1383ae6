/*
 * Submits a batch of to-do tasks and, where a submitted task's step is set to archive, stores an
 * archive record for it. The same endpoint also handles a single task being nullified.
 * WaitBatchExecute runs AutoSubmit on each GUID in the list and counts the successes. For a
 * successful task at an archiving step, it builds two things. One is an HTML block of the group's
 * completed-task opinions. The other is a form snapshot JSON assembled from the form definition,
 * stored values or wildcard defaults, data tables and sub tables. DeleteTask removes every task of
 * the given task's group first, then deletes the step form's data for the instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LorbeRia.Model;
using LorbeRia.Utility;
using LorbeRia.Business;
using Newtonsoft.Json.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using static LorbeRia.Model.FlowRunModel;
using LorbeRia.Business.Datas.Execute;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Hosting;
using System.Drawing.Imaging;
using LorbeRia.WebApi.LorbeRiaCommon;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 运行的API
    /// </summary>
    public partial class FlowRunController : ControllerBase
    {
        /// <summary>
        /// 批量处理当前待办的流程
        /// </summary>
        /// <returns>返回结果json格式</returns>
        [HttpPost("WaitBatchExecute")]
        [ApiValidate]
        public string WaitBatchExecute()
        {
            // taskids is a comma-separated list, and each entry is tried as a GUID separately, so
            // one malformed entry does not stop the others.
            var taskId = Request.Forms("taskids").Split(',');
            var executeType = Request.Forms("executeType");
            var comment = Request.Forms("comment");
            string archive_serverurl = Request.Forms("archive_serverurl");
            // Only the exact value "1" counts, taken from either the form or the query string; it
            // later selects the step's mobile form for the archive snapshot.
            bool isMobile = "1".Equals(Request.Forms("ismobile")) || "1".Equals(Request.Querys("ismobile"));

            // Counts successful submissions only; a task counts even if archiving it is skipped
            // because its step is not an archiving step.
            int count = 0;//成功处理的数量
            // The current user feeds Wildcard.Filter when default values and data table
            // expressions are resolved below.
            Model.User user = Current.GetUser(Request);
            Business.FlowTask taskBll = new Business.FlowTask();
         
            foreach (var item in taskId)
            {
                // Entries that are not GUIDs are skipped with no log entry and are not counted.
                if(item.IsGuid(out Guid id))
                {
                    // A blank executeType falls back to "submit", and the same type and comment
                    // apply to every task in the batch.
                    var reslut = taskBll.AutoSubmit(id, (executeType.IsNullOrWhiteSpace() ? "submit" : executeType), comment);//提交
                    if (reslut.IsSuccess)
                    {
                        count++;
                        // The task is read back after submission so its group, step and instance
                        // drive the archive.
                        var currentTask = taskBll.Get(id);
                        if (currentTask != null)
                        {
                            //获取委托人任务
                            Business.Flow flowBLL = new Business.Flow();
                            // Of the returned tuple, the target task (dynamicTask) is what shapes
                            // the flow run model loaded below.
                            var dynamicTasks = taskBll.GetDynamicTask(currentTask.GroupId, currentTask.Id);
                            Model.FlowTask dynamicTask = dynamicTasks.dynamicTask;//目标委托人任务
                            Model.FlowTask currentUserDynamicTask = dynamicTasks.currentUserDynamicTask;//当前操作员任务
                            List<Model.FlowTask> nextDynamicTasks = dynamicTasks.nextDynamicTasks;//撤销驳回动作的时候的下一步任务列表

                            // Null-conditional access means a missing run model or step list
                            // simply leaves step null, so no archive is written.
                            Model.FlowRun flowModel = flowBLL.GetFlowRunModel(currentTask.FlowId, true, dynamicTask);
                            var step = flowModel?.Steps?.Find(p => p.Id == currentTask.StepId);
                            // Archives equal to 1 marks an archiving step; any other value skips
                            // the whole archive block for this task.
                            if (step != null && step.Archives == 1)//是否要归档
                            {
                                Business.FlowArchive archive = new Business.FlowArchive();
                                var dblist = flowModel.Databases;
                                // An archive is written only when the flow has at least one
                                // database configured.
                                if (dblist.Count > 0)
                                {
                                    // Collects one HTML table per completed task (Status 2) in the
                                    // group, in Sort order, to store as the archive's Comments.
                                    StringBuilder comments = new StringBuilder();
                                    //批注数据并入归档
                                    var taskList = taskBll.GetListByGroupId(currentTask.GroupId).FindAll(p => p.Status == 2).OrderBy(p => p.Sort);
                                    foreach (var q in taskList)
                                    {
                                        comments.Append(@"<div class=""roadui_flowcommentdiv""><table cellpadding=""0"" cellspacing=""0"" border=""0"" width=""100%"" class=""roadui_flowcommenttable""><tr>" +
                                            @"<td style=""width:15%;"">" + localizer["Step"].Value + "：" + q.StepName + @"</td>" +
                                            @"<td style=""width: 15%;"">" + localizer["Handler"].Value + "：" + q.ReceiveName + @"</td>" +
                                            @"<td style=""width:22%;"">" + localizer["ReceiveTime"].Value + "：" + q.ReceiveTime.ToDateTimeString() + @"</td>" +
                                            @"<td style=""width:23%;"">" + localizer["CompletedTime"].Value + "：" + q.CompletedTime1.ToDateTimeString() + @"</td>" +
                                            @"<td style=""width:15%;"">" + localizer["HandleType"].Value + "：" + taskBll.GetExecuteTypeTitle(q.ExecuteType) + @"</td>" +
                                            @"</tr>" +
                                            (q.Comments.IsNullOrEmpty() ? "" : @"<tr><td colspan=""5""><span>" + localizer["HandleOpinion"].Value + "：" + System.Net.WebUtility.HtmlEncode(q.Comments) + @"</span>") +
                                            (q.IsSign == 1 ? @"<span><img src=""" + System.Net.WebUtility.HtmlEncode(archive_serverurl.Replace("/LorbeRiaWeb", "")) + "/lorberia-files/user-signs/" + q.ReceiveId.ToLowerString() + @"/default.png"" border=""0"" class=""roadui_flowcommentsignimg""/></span>" : "") +
                                            (q.Comments.IsNullOrEmpty() ? "" : "</td></tr>") +
                                            (q.Attachment.IsNullOrWhiteSpace() ? "" : @"<tr><td colspan=""5"">" + localizer["Accessories"].Value + "：" + @"<span><span style=""margin-right:10px;"">" + q.Attachment.ToVueFilesShowString(false, true, archive_serverurl) + @"</span></span></td></tr>") +
                                            @"</table></div>");
                                    }

                                    #region 归档表单
                                    var db = dblist.First();
                                    string fromUserId = string.Empty;
                                    string fromUserName = string.Empty;
                                    // An organization receiver gives "r_" plus its id; otherwise
                                    // the result is "u_" plus ReceiveId. For example, no
                                    // ReceiveOrganizeId and ReceiveId 5f.. gives "u_5f..".
                                    fromUserId = currentTask.ReceiveOrganizeId.HasValue ? "r_" + currentTask.ReceiveOrganizeId.Value.ToString() : "u_" + currentTask.ReceiveId.ToString();
                                    fromUserName = currentTask.ReceiveName;
                                    Business.Form formBLL = new Business.Form();
                                    string html = string.Empty;
                                    string formJson = string.Empty;
                                    //获取归档表单
                                    var archiveApp = new Business.AppLibrary().Get(isMobile && step.StepForm.MobileId.IsNotEmptyGuid() ? step.StepForm.MobileId : step.StepForm.Id);
                                    // The app's Code must parse as a form GUID; if it doesn't,
                                    // html and formJson stay empty, and the archive is still saved
                                    // without a form snapshot.
                                    if (archiveApp != null && archiveApp.Code.IsGuid(out Guid archiveFormId))
                                    {
                                        JObject uiJson = formBLL.GetRunJObject(archiveFormId, "", "");
                                        if (uiJson != null)
                                        {
                                            if (uiJson.ContainsKey("html"))
                                            {
                                                html = uiJson.Value<string>("html");
                                            }
                                            // comJson accumulates the whole snapshot. JObject.Add
                                            // throws on an existing key, so field names, default
                                            // keys and data table ids must not repeat one another
                                            // or these fixed keys. Only sub tables go through an
                                            // overwrite path.
                                            JObject comJson = new JObject
                                            {
                                                //固有参数
                                                { "form_id", uiJson.Value<string>("id") },
                                                { "form_dbconnid", uiJson.Value<string>("conn") },
                                                { "form_dbtable", uiJson.Value<string>("table") },
                                                { "form_dbtableprimarykey", uiJson.Value<string>("primaryKey") },
                                                { "form_titlefield", uiJson.Value<string>("titleField") },
                                                { "form_dbtabletitleexpression", uiJson.Value<string>("titleExpression") },
                                                { "form_instanceid", currentTask.InstanceId },
                                                { "form_fieldstatus",new JObject()},
                                                { "flowid", currentTask.FlowId.ToString() },
                                                { "stepid", currentTask.StepId.ToString() },
                                                { "taskid", currentTask.Id.ToString() },
                                                { "groupid", currentTask.GroupId.ToString() }
                                            };
                                            // The compact formatJson array, or an empty string, is
                                            // passed to GetFormData, which hands back its own
                                            // formatJson through the out parameter.
                                            var validate = uiJson.ContainsKey("formatJson") ? uiJson.Value<JArray>("formatJson").ToString(Formatting.None) : "";
                                            var fields = uiJson.Value<JObject>("valueTypeJson");
                                            var defaultValues = uiJson.Value<JObject>("defaultValueJson");
                                            // Loads the stored row of the instance as an array of
                                            // name/value objects.
                                            var formData = formBLL.GetFormData(uiJson.Value<string>("conn"), uiJson.Value<string>("table"), uiJson.Value<string>("primaryKey"), currentTask.InstanceId, currentTask.StepId.ToString(), currentTask.FlowId.ToString(), validate, out string formatJson, currentTask.GroupId.ToString()).ToJArray();
                                            var formatJ = formatJson.ToJArray();
                                            JObject fieldStatus = new JObject();
                                            // Every field named in the returned formatJson is
                                            // marked with status 1. The map is stored as a compact
                                            // string, not as a nested object.
                                            if (formatJ != null)
                                            {
                                                foreach (var t in formatJ)
                                                {
                                                    fieldStatus.Add(t.Value<string>("name"), 1);
                                                }
                                            }
                                            comJson.Add("archive_fieldStatus", fieldStatus.ToString(Formatting.None));
                                            // Each stored field becomes a top-level key, so later
                                            // expressions can reference it by name.
                                            foreach (JObject k in formData)
                                            {
                                                comJson.Add(k.Value<string>("name"), k.Value<string>("value"));
                                            }
                                            // Defaults apply only when the instance has no stored
                                            // data. Blank defaults are omitted, and the rest are
                                            // resolved by Wildcard.Filter using the user and the
                                            // flow's run model.
                                            if (formData.IsEmptyJArray() && defaultValues != null)//拿默认值
                                            {
                                                foreach (var t in defaultValues)
                                                {
                                                    var val = t.Value.Value<string>();//默认值通配符
                                                    if (!val.IsNullOrWhiteSpace())
                                                    {
                                                        EventParam eventParam = new EventParam()
                                                        {
                                                            FlowId = currentTask.FlowId,
                                                            FlowRunModel = flowModel
                                                        };
                                                        // This uses the EventParam overload of
                                                        // Wildcard.Filter, unlike the data table expressions
                                                        // below, which resolve against comJson itself.
                                                        comJson.Add(t.Key, Wildcard.Filter(val, user, eventParam));
                                                    }
                                                }
                                            }
                                            //datatable json
                                            if (uiJson.ContainsKey("datatableJson"))
                                            {
                                                foreach (JObject dJson in uiJson.Value<JArray>("datatableJson"))
                                                {
                                                    var datatableId = dJson.Value<string>("id");
                                                    // Source 0 reads from an internal database
                                                    // connection and source 1 from a URL; any other
                                                    // value adds nothing for this table.
                                                    var source = dJson.Value<string>("source").ToInt();//数据源：0内部数据库连接字符串，1外部URL提供
                                                    var expression = dJson.Value<string>("text");
                                                    var connId = dJson.Value<string>("conn");

                                                    // The expression is filtered against comJson, so it
                                                    // can use field values and defaults added above;
                                                    // this is why data tables come after them.
                                                    if (source == 0 && connId.IsGuid(out Guid databaseId))
                                                    {
                                                        // The result is stored as rows and cols with an
                                                        // empty selects array, the same shape used by the
                                                        // URL branch.
                                                        var (rows, cols) = formBLL.GetDataTablJArray(databaseId, Wildcard.Filter(expression, user, comJson));
                                                        comJson.Add(datatableId, new JObject { { "rows", rows }, { "cols", cols }, { "selects", new JArray() } });
                                                    }

                                                    //from external url
                                                    if (source == 1)
                                                    {
                                                        JObject jObject;
                                                        try
                                                        {
                                                            // The URL is the current request's scheme and host
                                                            // plus the filtered expression, so the expression
                                                            // must be a path on this host. Any failure in the
                                                            // request or parsing leaves jObject null.
                                                            jObject = HttpHelper.HttpGet(string.Concat(Request.IsHttps ? "https://" : "http://", Request.Host.Value, Wildcard.Filter(expression, user, comJson))).ToJObject();
                                                        }
                                                        catch { jObject = null; }
                                                        if (jObject != null)
                                                        {
                                                            JArray rows = new JArray();
                                                            // A missing "rows" key, or one that is not an array,
                                                            // falls back to an empty array because the cast
                                                            // exception is caught; "cols" below works the same
                                                            // way.
                                                            try { rows = jObject.ContainsKey("rows") ? jObject.Value<JArray>("rows") : new JArray(); }
                                                            catch { }

                                                            JArray cols = new JArray();
                                                            try { cols = jObject.ContainsKey("cols") ? jObject.Value<JArray>("cols") : new JArray(); }
                                                            catch { }

                                                            comJson.Add(datatableId, new JObject { { "rows", rows }, { "cols", cols }, { "selects", new JArray() } });
                                                        }
                                                        else
                                                        {
                                                            // A failed fetch still adds the key with empty rows
                                                            // and cols, so the snapshot keeps the same structure
                                                            // for every configured table.
                                                            comJson.Add(datatableId, new JObject { { "rows", new JArray() }, { "cols", new JArray() }, { "selects", new JArray() } });
                                                        }
                                                    }
                                                }
                                            }

                                            //子表json
                                            var subTableJArray = uiJson.Value<JArray>("subtableJson");
                                            if (subTableJArray != null)
                                            {
                                                foreach (JObject sJson in subTableJArray)
                                                {
                                                    string subId = sJson.Value<string>("id");
                                                    // Sub table rows are read through the main form's
                                                    // connection and the current instance id.
                                                    var subjson = formBLL.GetSubTableJarray(sJson, uiJson.Value<string>("conn").ToGuid(), currentTask.InstanceId);
                                                    // Unlike other sections, a sub table id that already
                                                    // exists, for example as a stored field, is replaced
                                                    // rather than causing Add to throw.
                                                    if (comJson.ContainsKey(subId))
                                                    {
                                                        comJson[subId] = new JObject { { "rows", subjson } };
                                                    }
                                                    else
                                                    {
                                                        comJson.Add(subId, new JObject { { "rows", subjson } });
                                                    }
                                                }
                                                // Default values for all sub tables are added once,
                                                // after every sub table has been loaded, and only
                                                // when subtableJson exists.
                                                comJson.Add("subtableDefaultValue", formBLL.GetSubTableDefaultValueJArray(subTableJArray, user));
                                            }
                                            // formJson is written only when the form definition
                                            // loaded; otherwise it stays empty.
                                            formJson = comJson.ToString(Formatting.None);
                                        }
                                    }

                                    #endregion

                                    // step and flowModel are non-null here, because step was found
                                    // inside flowModel.Steps.
                                    Model.FlowArchive archiveModel = new Model.FlowArchive
                                    {
                                        Comments = comments.ToString(),
                                        DataJson = formJson,
                                        FlowId = flowModel.Id,
                                        FlowName = flowModel.Name,
                                        Id = Guid.NewGuid(),
                                        InstanceId = currentTask.InstanceId,
                                        StepId = step.Id,
                                        StepName = step.Name,
                                        TaskId = currentTask.Id,
                                        Title = currentTask.Title,
                                        UserId = fromUserId,
                                        UserName = fromUserName,
                                        WriteTime = DateExtensions.Now,
                                        FormHtml = html
                                    };
                                    // Writes one archive record per successful task at an
                                    // archiving step; repeated batches create new records, since
                                    // Id is freshly generated.
                                    archive.Add(archiveModel);//保存归档数据
                                }
                            }
                        }
                    }
                    else
                    {
                        // A failed submission is logged with its messages and is not counted, and
                        // the loop moves on to the next id.
                        Business.Log.Add("批量提交待办事项发生了错误 - " + reslut.Messages, reslut.ToString(), Business.Log.Type.WebApi);//记录日志
                    }
                }              
            }//foreach
            return Tools.GetReturnJsonString(true, localizer["HandleSuccess"].Value + count.ToString() + localizer["TodoItems"].Value, null);
        }

        /// <summary>
        /// 撤销任务
        /// </summary>
        /// <returns>返回结果json格式</returns>
        [HttpGet("DeleteTask")]
        [ApiValidate]
        public string DeleteTask()
        {
            // The task id comes from the query string of this GET request.
            string deltaskid = Request.Querys("deltaskid");
            if (!deltaskid.IsGuid(out Guid taskId))
            {
                // Only a malformed id yields a false result; the not-found cases below still
                // return true.
                return Tools.GetReturnJsonString(false, localizer["TaskIdError"].Value, null);
            }
            Business.FlowTask task = new Business.FlowTask();
            var taskModel = task.Get(taskId);
            if (taskModel == null)
            {
                // A task that no longer exists returns success with a not-found message, so
                // repeating the call is harmless.
                return Tools.GetReturnJsonString(true, localizer["NotFoundCurrentTask"].Value, null);
            }
            // Every task in the group is deleted before the flow and step are looked up, so the
            // early returns below happen after the deletion has already taken place.
            task.DeleteByGroupId(taskModel.GroupId);//删除实例所有相关的任务

            Business.Flow flowBll = new Business.Flow();
            // No dynamic task is passed, so the model is loaded for the flow itself rather than
            // for a delegate's task.
            var flowModel = flowBll.GetFlowRunModel(taskModel.FlowId, true, null);
            if (flowModel == null)
            {
                return Tools.GetReturnJsonString(true, localizer["NotFoundFlowRunModel"].Value, null);
            }
            var step = flowModel.Steps.Find(p => p.Id == taskModel.StepId);
            if (step == null)
            {
                return Tools.GetReturnJsonString(true, localizer["NotFoundFlowStep"].Value, null);
            }
            Business.AppLibrary appBll = new Business.AppLibrary();
            // Only the desktop form id is used here; a step's mobile form is not consulted when
            // deleting data.
            var formApp = appBll.Get(step.StepForm.Id);
            if (formApp != null)
            {
                // Form data is deleted only when the app's Code parses as a form GUID; otherwise
                // the tasks stay deleted and the form data remains.
                if (formApp.Code.IsGuid(out Guid formAppId))
                {
                    Business.Form formBll = new Business.Form();
                    // Removes the form's stored data for this task's instance id.
                    formBll.DeleteFormData(formAppId, taskModel.InstanceId, null, localizer, false);//删除表单数据
                }
            }
            return Tools.GetReturnJsonString(true, localizer["NullifySuccessfully"].Value, null);
        }
    }
}
