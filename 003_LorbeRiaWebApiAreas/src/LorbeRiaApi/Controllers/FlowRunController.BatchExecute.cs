/*
 * Batch-submits selected to-do tasks and archives a snapshot of each one whose step asks for it,
 * and nullifies a whole flow instance. WaitBatchExecute reads a comma-separated list of task ids
 * and submits each valid one through FlowTask.AutoSubmit. After a successful submit, if the task's
 * step has Archives set to 1 and the flow has databases, it builds an HTML handling history, the
 * step form's HTML and a JSON snapshot of the form data. It stores these through FlowArchive.
 * DeleteTask removes every task in the task's group, then deletes the instance's form data.
 * Messages from both come from localizer.
 */
using System;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using Newtonsoft.Json.Linq;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 流程运行控制器
    /// </summary>
    public partial class FlowRunController : ControllerBase
    {
        /// <summary>
        /// 批量提交已选待办
        /// </summary>
        /// 参数：taskids、executeType、comment
        /// <returns></returns>
        [HttpPost("WaitBatchExecute")]
        [ApiValidate]
        public string WaitBatchExecute()
        {
            // Entries that are not GUIDs, such as the blank in "a,,b", pass through the split and
            // are skipped by the IsGuid check in the loop.
            var taskids = LorbeRia.Utility.StringExtensions.Forms(Request, "taskids").Split(',');
            var executeType = LorbeRia.Utility.StringExtensions.Forms(Request, "executeType");
            var comment = LorbeRia.Utility.StringExtensions.Forms(Request, "comment");
            // Base server URL used for signature image paths and attachment links in the archived
            // history HTML.
            var serverurl = LorbeRia.Utility.StringExtensions.Forms(Request, "archive_serverurl");
            // Either the form field or the query string set to "1" turns this on; it chooses the
            // mobile form variant when the archive's form is resolved.
            var ismobile = "1".Equals(LorbeRia.Utility.StringExtensions.Forms(Request, "ismobile")) || "1".Equals(LorbeRia.Utility.StringExtensions.Querys(Request, "ismobile"));

            // Counts successful submits only; it feeds the final message.
            int count = 0;
            // Used to resolve wildcards in default values and in data table queries while the form
            // data is rebuilt.
            var currentUser = Current.GetUser(Request);
            var taskBll = new LorbeRia.Business.FlowTask();
            foreach (var taskid in taskids)
            {
                // An id that is not a GUID is skipped silently: no submit, no log entry, no count.
                if (LorbeRia.Utility.StringExtensions.IsGuid(taskid, out var taskid_guid))
                {
                    // A blank executeType falls back to "submit"; the same type and comment apply
                    // to every task in the batch.
                    var result = taskBll.AutoSubmit(taskid_guid, LorbeRia.Utility.StringExtensions.IsNullOrWhiteSpace(executeType) ? "submit" : executeType, comment);
                    if (result.IsSuccess)
                    {
                        // Counted as soon as the submit succeeds, so a task still counts when no
                        // archive is written for it.
                        count++;
                        // The task is loaded again by id after the submit; if it can no longer be
                        // found, no archive is made but the success stays counted.
                        var currentTask = taskBll.Get(taskid_guid);
                        if (currentTask != null)
                        {
                            var flowBll = new LorbeRia.Business.Flow();
                            var taskList = taskBll.GetDynamicTask(currentTask.GroupId, currentTask.Id);
                            var minTask = taskList.minTask;
                            var maxTask = taskList.maxTask;
                            var sameStepTask = taskList.sameStepTask;
                            // Only minTask from the dynamic task lookup is passed on, to load the
                            // run model used for the step and its databases.
                            var flowRunModel = flowBll.GetFlowRunModel(currentTask.FlowId, true, minTask);

                            // The null-conditional chain leaves stepModel null when the run model
                            // or its steps are missing, which skips archiving.
                            var stepModel = flowRunModel?.Steps?.Find(p => p.Id == currentTask.StepId);
                            // Archiving happens only for steps whose Archives flag is exactly 1.
                            if (stepModel != null && stepModel.Archives == 1)
                            {
                                var archiveBll = new LorbeRia.Business.FlowArchive();
                                var databases = flowRunModel.Databases;
                                // Without at least one database on the flow, nothing is archived
                                // for this task.
                                if (databases.Count > 0)
                                {
                                    var sb = new StringBuilder();
                                    // The history covers the group's tasks with Status 2, ordered
                                    // by Sort, so it lists the whole instance and not only this
                                    // step.
                                    var currentStepTask = taskBll.GetListByGroupId(currentTask.GroupId).FindAll(p => p.Status == 2).OrderBy(p => p.Sort);
                                    foreach (var item in currentStepTask)
                                    {
                                        // Each task becomes one table: a header row, then an
                                        // opinion row only when Comments is non-empty. A signature
                                        // image is added when IsSign is 1, and an attachment row
                                        // only when Attachment is not blank. The signature path is
                                        // serverurl with "/LorbeRiaWeb" removed, then
                                        // "/lorberia-files/user-signs/", the receiver id in lower
                                        // case and "/default.png".
                                        sb.Append("<div class=\"roadui_flowcommentdiv\"><table cellpadding=\"0\" cellspacing=\"0\" border=\"0\" width=\"100%\" class=\"roadui_flowcommenttable\">" +
                                "<tr>" +
                                "<td style=\"width:15%;\">" + localizer["Step"].Value + "：" + item.StepName + "</td>" +
                                "<td style=\"width: 15%;\">" + localizer["Handler"].Value + "：" + item.ReceiveName + "</td>" +
                                "<td style=\"width:22%;\">" + localizer["ReceiveTime"].Value + "：" + item.ReceiveTime.ToDateTimeString() + "</td>" +
                                "<td style=\"width:23%;\">" + localizer["CompletedTime"].Value + "：" + item.CompletedTime1.ToDateTimeString() + "</td>" +
                                "<td style=\"width:15%;\">" + localizer["HandleType"].Value + "：" + taskBll.GetExecuteTypeTitle(item.ExecuteType) + "</td>" +
                                "</tr>" +
                                (item.Comments.IsNullOrEmpty() ? "" : "<tr>" +
                                "<td colspan=\"5\"><span>" + localizer["HandleOpinion"].Value + "：" + System.Net.WebUtility.HtmlEncode(item.Comments) + "</span>") +
                                (item.IsSign == 1 ? "<span>" + "<img src=\"" + System.Net.WebUtility.HtmlEncode(serverurl.Replace("/LorbeRiaWeb", "")) + "/lorberia-files/user-signs/" + item.ReceiveId.ToLowerString() + "/default.png\" border=\"0\" class=\"roadui_flowcommentsignimg\"/></span>" : "") +
                                (item.Comments.IsNullOrEmpty() ? "" : "</td></tr>") +
                                (item.Attachment.IsNullOrWhiteSpace() ? "" : "<tr><td colspan=\"5\">" + localizer["Accessories"].Value + "：<span><span style=\"margin-right:10px;\">" + item.Attachment.ToVueFilesShowString(false, true, serverurl) + "</span></span></td></tr>") +
                                "</table></div>"
                            );
                                    }
                                    var database = databases.First();
                                    var userOrOrganizeId = string.Empty;
                                    var userOrOrganizeName = string.Empty;
                                    // An organization receiver takes precedence. A task with
                                    // ReceiveOrganizeId set stores "r_" plus that id; otherwise it
                                    // stores "u_" plus ReceiveId.
                                    userOrOrganizeId = currentTask.ReceiveOrganizeId.HasValue ? ("r_" + currentTask.ReceiveOrganizeId.Value.ToString()) : ("u_" + currentTask.ReceiveId.ToString());
                                    userOrOrganizeName = currentTask.ReceiveName;

                                    //获取表单html
                                    var formbll = new LorbeRia.Business.Form();
                                    var formHtml = string.Empty;
                                    var dataJson = string.Empty;
                                    // The mobile form id is used only when the request is mobile
                                    // and that id is a non-empty GUID; otherwise the step's normal
                                    // form id is used.
                                    var stepFormModel = new LorbeRia.Business.AppLibrary().Get(ismobile && stepModel.StepForm.MobileId.IsNotEmptyGuid() ? stepModel.StepForm.MobileId : stepModel.StepForm.Id);
                                    // The app library entry's Code must parse as a GUID form id.
                                    // If it does not, formHtml and dataJson stay empty, but the
                                    // archive is still saved with the history.
                                    if (stepFormModel != null && LorbeRia.Utility.StringExtensions.IsGuid(stepFormModel.Code, out var formId))
                                    {
                                        var runFormModel = formbll.GetRunJObject(formId);
                                        if (runFormModel != null)
                                        {
                                            if (runFormModel.ContainsKey("html"))
                                            {
                                                formHtml = runFormModel.Value<string>("html");
                                            }

                                            // Seeds the snapshot with form and task metadata.
                                            // Field values, data tables and subtables are added to
                                            // the same object after this.
                                            var formDataJson = new Newtonsoft.Json.Linq.JObject
                                            {
                                                { "form_id", runFormModel.Value<string>("id") },
                                                { "form_dbconnid", runFormModel.Value<string>("conn") },
                                                { "form_dbtable", runFormModel.Value<string>("table") },
                                                { "form_dbtableprimarykey", runFormModel.Value<string>("primaryKey") },
                                                { "form_titlefield", runFormModel.Value<string>("titleField") },
                                                { "form_dbtabletitleexpression", runFormModel.Value<string>("titleExpression") },
                                                { "form_instanceid", currentTask.InstanceId },
                                                { "form_fieldstatus", new Newtonsoft.Json.Linq.JObject () },
                                                { "flowid", currentTask.FlowId.ToString() },
                                                { "stepid", currentTask.StepId.ToString() },
                                                { "taskid", currentTask.Id.ToString() },
                                                { "groupid", currentTask.GroupId.ToString() }
                                             };

                                            //获取表单数据
                                            var jsonstr = runFormModel.ContainsKey("formatJson") ? runFormModel.Value<Newtonsoft.Json.Linq.JArray>("formatJson").ToString(Newtonsoft.Json.Formatting.None) : "";
                                            var valuetypeJson = runFormModel.Value<Newtonsoft.Json.Linq.JObject>("valueTypeJson");
                                            var defaultValueJson = runFormModel.Value<Newtonsoft.Json.Linq.JObject>("defaultValueJson");
                                            // Reads the saved row for this instance and outputs
                                            // the field schema through dataSchema; the rows are
                                            // then turned into a JArray of name/value items.
                                            var frameData = formbll.GetFormData(runFormModel.Value<string>("conn"), runFormModel.Value<string>("table"), runFormModel.Value<string>("primaryKey"), currentTask.InstanceId, currentTask.StepId.ToString(), currentTask.FlowId.ToString(), jsonstr, out string dataSchema, currentTask.GroupId.ToString()).ToJArray();
                                            var dataJArray = dataSchema.ToJArray();
                                            var showfield = new Newtonsoft.Json.Linq.JObject();
                                            // Each schema field name is marked 1. The result goes
                                            // in as a compact JSON string under
                                            // archive_fieldStatus, apart from the empty
                                            // form_fieldstatus object.
                                            if (dataJArray != null)
                                            {
                                                foreach (Newtonsoft.Json.Linq.JToken item in dataJArray)
                                                {
                                                    showfield.Add(item.Value<string>("name"), 1);
                                                }
                                            }
                                            formDataJson.Add("archive_fieldStatus", showfield.ToString(Newtonsoft.Json.Formatting.None));

                                            foreach (Newtonsoft.Json.Linq.JObject item in frameData)
                                            {
                                                // JObject.Add throws when a property of that name
                                                // already exists, so field names must not repeat
                                                // each other or the metadata keys.
                                                formDataJson.Add(item.Value<string>("name"), item.Value<string>("value"));
                                            }
                                            // Defaults apply only when no saved data was found;
                                            // blank defaults are skipped.
                                            if (frameData.IsEmptyJArray() && defaultValueJson != null)
                                            {
                                                foreach (var item in defaultValueJson)
                                                {
                                                    var value = item.Value.Value<string>();
                                                    if (!value.IsNullOrWhiteSpace())
                                                    {
                                                        // The wildcard filter gets the current user and an
                                                        // event parameter built from the flow id and run
                                                        // model.
                                                        var dataSource = new LorbeRia.Model.FlowRunModel.EventParam
                                                        {
                                                            FlowId = currentTask.FlowId,
                                                            FlowRunModel = flowRunModel
                                                        };
                                                        formDataJson.Add(item.Key, LorbeRia.Business.Wildcard.Filter(value, currentUser, dataSource));
                                                    }
                                                }
                                            }
                                            //获取数据表控件数据
                                            if (runFormModel.ContainsKey("datatableJson"))
                                            {
                                                // Data table controls are filled by source: 0 runs
                                                // the query text on a connection, 1 fetches JSON
                                                // over HTTP, and any other source adds nothing.
                                                var datatable = runFormModel.Value<Newtonsoft.Json.Linq.JArray>("datatableJson");
                                                foreach (Newtonsoft.Json.Linq.JObject item in datatable)
                                                {
                                                    var id = item.Value<string>("id");
                                                    var source = item.Value<string>("source").ToInt();
                                                    var text = item.Value<string>("text");
                                                    var connid = item.Value<string>("conn");
                                                    if (source == 0 && LorbeRia.Utility.StringExtensions.IsGuid(connid, out var dtguid))
                                                    {
                                                        // The query text is filtered against formDataJson,
                                                        // so wildcards can refer to field values added
                                                        // above; the data tables therefore have to come
                                                        // after the fields.
                                                        var (_rows, cols) = formbll.GetDataTablJArray(dtguid, LorbeRia.Business.Wildcard.Filter(text, currentUser, formDataJson));
                                                        var rows = _rows;
                                                        formDataJson.Add(id, new Newtonsoft.Json.Linq.JObject { { "rows", rows }, { "cols", cols }, { "selects", new Newtonsoft.Json.Linq.JArray() } });
                                                    }
                                                    if (source == 1)
                                                    {
                                                        Newtonsoft.Json.Linq.JObject json = null;
                                                        try
                                                        {
                                                            // Builds an absolute URL from the current request's
                                                            // scheme and host plus the filtered text. Any
                                                            // exception from the fetch or parse turns into null.
                                                            json = LorbeRia.Utility.StringExtensions.ToJObject(LorbeRia.Utility.HttpHelper.HttpGet((Request.IsHttps ? "https://" : "http://") + Request.Host.Value + LorbeRia.Business.Wildcard.Filter(text, currentUser, formDataJson)));
                                                        }
                                                        catch
                                                        {
                                                            json = null;
                                                        }
                                                        if (json != null)
                                                        {
                                                            var jsondata = new Newtonsoft.Json.Linq.JArray();
                                                            try
                                                            {
                                                                // A missing "rows" gives an empty array; if the
                                                                // value cannot be read as an array, the empty array
                                                                // set above stays.
                                                                jsondata = json.ContainsKey("rows") ? json.Value<Newtonsoft.Json.Linq.JArray>("rows") : new Newtonsoft.Json.Linq.JArray();

                                                            }
                                                            catch
                                                            {
                                                            }
                                                            var jscols = new Newtonsoft.Json.Linq.JArray();
                                                            try
                                                            {
                                                                jscols = json.ContainsKey("cols") ? json.Value<Newtonsoft.Json.Linq.JArray>("cols") : new Newtonsoft.Json.Linq.JArray();
                                                            }
                                                            catch
                                                            {
                                                            }
                                                            // The control is stored as rows, cols and an empty
                                                            // selects array, the same shape as a source 0 table.
                                                            formDataJson.Add(id, new Newtonsoft.Json.Linq.JObject { { "rows", jsondata }, { "cols", jscols }, { "selects", new Newtonsoft.Json.Linq.JArray() } });
                                                        }
                                                        else
                                                        {
                                                            // A failed fetch still adds the control with empty
                                                            // rows, cols and selects, so the key is always there
                                                            // for source 1.
                                                            formDataJson.Add(id, new Newtonsoft.Json.Linq.JObject { { "rows", new Newtonsoft.Json.Linq.JArray() }, { "cols", new Newtonsoft.Json.Linq.JArray() }, { "selects", new Newtonsoft.Json.Linq.JArray() } });
                                                        }
                                                    }
                                                }
                                            }
                                            //获取子表数据
                                            var subtableJson = runFormModel.Value<Newtonsoft.Json.Linq.JArray>("subtableJson");
                                            if (subtableJson != null)
                                            {
                                                foreach (Newtonsoft.Json.Linq.JObject item in subtableJson)
                                                {
                                                    var stbid = item.Value<string>("id");
                                                    // Subtable rows are read through the main form's
                                                    // connection for this instance.
                                                    var sourcedata = formbll.GetSubTableJarray(item, LorbeRia.Utility.StringExtensions.ToGuid(runFormModel.Value<string>("conn")), currentTask.InstanceId);
                                                    // An existing entry of the same name, such as a
                                                    // field value, is replaced rather than added, so
                                                    // JObject.Add does not throw here.
                                                    if (formDataJson.ContainsKey(stbid))
                                                    {
                                                        formDataJson[stbid] = new Newtonsoft.Json.Linq.JObject {
                                                    { "rows", sourcedata }
                                                 };
                                                    }
                                                    else
                                                    {
                                                        formDataJson.Add(stbid, new Newtonsoft.Json.Linq.JObject { { "rows", sourcedata } });
                                                    }
                                                }
                                                // Default values for all subtables go in once, after
                                                // the loop, and only when the form defines
                                                // subtables.
                                                formDataJson.Add("subtableDefaultValue", formbll.GetSubTableDefaultValueJArray(subtableJson, currentUser));
                                            }
                                            // Serialized without indentation; this string becomes
                                            // the archive's DataJson.
                                            dataJson = formDataJson.ToString(Newtonsoft.Json.Formatting.None);
                                        }
                                    }
                                    // Each archive gets a new id, and WriteTime comes from
                                    // DateExtensions.Now. Comments holds the history HTML, and
                                    // FormHtml may be empty when no form was resolved.
                                    var archiveModel = new LorbeRia.Model.FlowArchive
                                    {
                                        Comments = sb.ToString(),
                                        DataJson = dataJson,
                                        FlowId = flowRunModel.Id,
                                        FlowName = flowRunModel.Name,
                                        Id = Guid.NewGuid(),
                                        InstanceId = currentTask.InstanceId,
                                        StepId = stepModel.Id,
                                        StepName = stepModel.Name,
                                        TaskId = currentTask.Id,
                                        Title = currentTask.Title,
                                        UserId = userOrOrganizeId,
                                        UserName = userOrOrganizeName,
                                        WriteTime = LorbeRia.Utility.DateExtensions.Now,
                                        FormHtml = formHtml
                                    };
                                    archiveBll.Add(archiveModel);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A failed submit is logged with its messages and left out of count; the
                        // loop moves on to the next id.
                        LorbeRia.Business.Log.Add("批量提交待办事项发生了错误 - " + result.Messages, result.ToString(), LorbeRia.Business.Log.Type.FlowRun);
                    }
                }
            }
            // Always reports success; only the count shows how many tasks went through. For
            // example, ids "a,b,c" where a is not a GUID and b fails give a count of 1.
            return Tools.GetReturnJsonString(true, localizer["HandleSuccess"].Value + count.ToString() + localizer["TodoItems"].Value);

        }

        /// <summary>
        /// 作废流程实例
        /// </summary>
        /// 参数：deltaskid
        /// <returns></returns>
        [HttpGet("DeleteTask")]
        [ApiValidate]
        public string DeleteTask()
        {
            // The task id comes from the query string, since this action is bound to GET.
            var delTaskid = LorbeRia.Utility.StringExtensions.Querys(Request, "deltaskid");
            if (!LorbeRia.Utility.StringExtensions.IsGuid(delTaskid, out var delTaskid_guid))
            {
                // Only a malformed id returns false; the not-found cases below return true with a
                // message.
                return Tools.GetReturnJsonString(false, localizer["TaskIdError"].Value);
            }
            var taskBll = new LorbeRia.Business.FlowTask();
            var taskModel = taskBll.Get(delTaskid_guid);
            if (taskModel == null)
            {
                // A task that cannot be found is reported with the success flag, so nothing is
                // deleted.
                return Tools.GetReturnJsonString(true, localizer["NotFoundCurrentTask"].Value);
            }
            // Deletes every task sharing the group id, which ends the whole instance, not just
            // this task; the number removed goes into the log.
            var del = taskBll.DeleteByGroupId(taskModel.GroupId);
            LorbeRia.Business.Log.Add("作废了流程实例-" + taskModel.Title + "-共" + del.ToString() + "条", taskModel.ToString(), LorbeRia.Business.Log.Type.FlowRun);
            // The run model is looked up after the tasks are gone, using the model loaded before
            // deletion. If the lookup fails here, the tasks stay deleted and the form data stays.
            var runModel = new LorbeRia.Business.Flow().GetFlowRunModel(taskModel.FlowId);
            if (runModel == null)
            {
                return Tools.GetReturnJsonString(true, localizer["NotFoundFlowRunModel"].Value);
            }
            // Finds the step the deleted task was on; its form decides which form data to delete.
            var step = runModel.Steps.Find(p => p.Id == taskModel.StepId);
            if (step == null)
            {
                return Tools.GetReturnJsonString(true, localizer["NotFoundFlowStep"].Value);
            }
            // Uses the step's normal form id only; the mobile form variant is not considered here.
            var appModel = new LorbeRia.Business.AppLibrary().Get(step.StepForm.Id);
            if (appModel != null && LorbeRia.Utility.StringExtensions.IsGuid(appModel.Code, out var formid))
            {
                // Deletes this instance's row from the form's table; the returned message is
                // written to the log.
                var delmsg = new LorbeRia.Business.Form().DeleteFormData(formid, taskModel.InstanceId, null, localizer);
                LorbeRia.Business.Log.Add("作废了流程对应的表单数据-" + taskModel.Title + "-" + delmsg, formid.ToString(), LorbeRia.Business.Log.Type.FlowRun);
            }
            // Reached after form data deletion or when the form cannot be resolved; both report
            // success.
            return Tools.GetReturnJsonString(true, localizer["NullifySuccessfully"].Value);
        }
    }
}
