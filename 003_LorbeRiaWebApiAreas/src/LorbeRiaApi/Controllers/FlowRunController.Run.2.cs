/*
 * Builds the JSON payload that a client needs to open one workflow task or start a new flow
 * instance: a "flow" part with the action buttons, signature and comment settings and debug flag,
 * and a "form" part with the form definition, its loaded data, per-field status and validation
 * rules. The single POST action reads everything from the query string, resolves the flow run
 * model, task and step through the business layer, and returns early with a localized error
 * message whenever a check fails. The checks cover access, the flow's start state, concurrent
 * handlers and the default handler. Only after all checks pass does it mark a first-opened task as
 * opened, then assemble buttons, pick and fill the form, and merge validation and default values
 * into the form object.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Model;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using System;
using System.Collections.Generic;
using System.Linq;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 获取办理流程数据表单接口
    /// </summary>
    public partial class FlowRunController : ControllerBase
    {
        /// <summary>
        /// 获取流程的办理数据
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetRun")]
        [ApiValidate]
        public string GetRun()
        {
            // Empty or malformed ids are left as strings here; each is parsed later only where
            // needed, so a missing stepid or taskid selects a different path rather than failing.
            string flowIdstr = Request.Querys("flowid");
            string stepIdstr = Request.Querys("stepid");
            string groupIdstr = Request.Querys("groupid");
            string taskIdstr = Request.Querys("taskid");
            // Flags count as set only for the exact value "1". Both "completed" and "mobile"
            // accept either of two parameter names.
            bool display = "1".Equals(Request.Querys("display"));
            bool mobile = "1".Equals(Request.Querys("ismobile")) || "1".Equals(Request.Querys("mobile"));
            bool completed = "1".Equals(Request.Querys("completed")) || "1".Equals(Request.Querys("iscompleted"));
            // Kept separately from the boolean mobile flag because it picks the desktop (0) or
            // mobile (1) form below. Only the "ismobile" parameter feeds it, so "mobile=1" affects
            // validation position but not the form choice.
            int ismobile = Request.Querys("ismobile").ToInt();

            if (!flowIdstr.IsGuid(out Guid flowId))
            {
                return Tools.GetReturnJsonString(false, localizer["FlowIdError"].Value);
            }

            Business.Flow bllFlow = new Business.Flow();
            Business.FlowTask bllTask = new Business.FlowTask();
            // The dynamic-task lookup also returns the main handling task and the group's task
            // list. The list is reused by the concurrency check so the group is not queried twice
            // when it is already loaded.
            var (currentTask, mainHandleTask, flowTasks) =
                bllTask.GetDynamicTask(groupIdstr.ToGuid(), taskIdstr.ToGuid());

            // The current task is passed in so the run model can reflect that task; a null result
            // means the flow cannot be run at all.
            Model.FlowRun flowRunModel = bllFlow.GetFlowRunModel(flowId, true, currentTask);

            if (flowRunModel == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundFlowRunModel"].Value);
            }

            // With no logged-in user the id becomes Guid.Empty, which then flows into every
            // permission and ownership comparison below.
            Model.User loginUser = Current.GetUser(Request);
            Guid userId = loginUser == null ? Guid.Empty : loginUser.Id;
            // The main handling task from the dynamic lookup takes precedence; only when it is
            // null is the explicit taskid loaded, and a missing or invalid taskid leaves the task
            // null, which this method treats as starting a new instance.
            Model.FlowTask taskModel = mainHandleTask ?? (taskIdstr.IsGuid(out Guid taskId) ? bllTask.Get(taskId) : null);

            // A result of -1 is the only value that rejects the request; any other return lets the
            // user continue.
            if (bllTask.IsOpenTask(userId, taskModel, flowRunModel) == -1)
            {
                return Tools.GetReturnJsonString(false, localizer["YourCannotHandleTask"].Value);
            }

            // A task with status 2 is always shown read-only, whatever the display parameter said,
            // which switches button building to the display branch.
            if (taskModel != null && taskModel.Status == 2)
            {
                display = true;
            }

            // An explicit stepid wins. Otherwise an existing task opens at its own step and a new
            // instance opens at the flow's first step.
            if (!stepIdstr.IsGuid(out Guid stepGuid))
            {
                // Starting a new instance requires the flow run status to be 1; existing tasks are
                // not subject to this check.
                if (taskModel == null && flowRunModel.Status != 1)
                {
                    return Tools.GetReturnJsonString(false, localizer["CannotStart"].Value + flowRunModel.Name +
                                                            localizer["CannotStartFlow"].Value);
                }

                stepGuid = taskModel == null ? flowRunModel.FirstStepId : taskModel.StepId;
            }

            // The step must belong to this flow's run model; an id from another flow or a stale id
            // yields the not-found error.
            FlowRunModel.Step step = flowRunModel.Steps.Find(p => p.Id == stepGuid);
            if (step == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundFlowStep"].Value);
            }

            // In concurrent model 1, a task is blocked while a sibling task is still being handled
            // by someone else. Types 5 and 11 are the copy-for and back-task types (see isCopyfor
            // and isBack below) and are exempt on both sides of the comparison.
            if (step.StepBase.ConcurrentModel == 1 && taskModel != null && taskModel.TaskType != 5 &&
                taskModel.TaskType != 11)
            {
                // Falls back to loading the whole group only when the dynamic lookup did not
                // already supply the list.
                flowTasks = flowTasks != null ? flowTasks : bllTask.GetListByGroupId(taskModel.GroupId);
                IEnumerable<Model.FlowTask> otherRunTasks;
                // Siblings are tasks from the same previous task with status 1, owned by another
                // user. In handler group 2 they must also share the current task's OtherType, so
                // only handlers of the same kind block each other.
                if (step.StepBase.HanlderModelGroup == 2)
                {
                    otherRunTasks = flowTasks.Where(p =>
                        p.TaskType != 5 && p.TaskType != 11 && p.OtherType == taskModel.OtherType &&
                        p.Status == 1 && p.ReceiveId != userId && p.PrevId == taskModel.PrevId);
                }
                else
                {
                    otherRunTasks = flowTasks.Where(p =>
                        p.TaskType != 5 && p.TaskType != 11 && p.Status == 1 &&
                        p.ReceiveId != userId && p.PrevId == taskModel.PrevId);
                }

                if (otherRunTasks.Any())
                {
                    // Names only the first blocking handler in the message, even if several
                    // siblings are still open.
                    return Tools.GetReturnJsonString(false,
                        localizer["CurrentStepHandleing"].Value + otherRunTasks.FirstOrDefault().ReceiveName +
                        localizer["CurrentStepHandleingWait"].Value);
                }
            }

            // When a new instance is started at the first step and that step lists default
            // handlers, the current user must be among them; with no default handlers anyone may
            // start.
            if (taskModel == null && step.Id == flowRunModel.FirstStepId &&
                !string.IsNullOrWhiteSpace(step.StepBase.DefaultHandler) &&
                !new Business.User().IsIn(userId.ToString(), step.StepBase.DefaultHandler))
            {
                return Tools.GetReturnJsonString(false, localizer["CannotStartCurrentFlow"].Value);
            }

            // Status 0 becomes 1 on first open. The open time is set to now only when the task has
            // none yet; otherwise null is passed instead of the current time.
            if (taskModel != null && taskModel.Status == 0)
            {
                bllTask.UpdateStatus(taskModel.Id, 1, 1,
                    taskModel.OpenTime.HasValue ? new DateTime?() : DateExtensions.Now);
            }

            string flowTaskNote = string.Empty;
            string language = Utility.Tools.GetCurrentLanguage(HttpContext);
            JObject returnJObject = new JObject();
            Business.FlowButton bllFlowButton = new Business.FlowButton();
            // All button definitions are loaded once; each branch below looks buttons up in this
            // list by id and skips any id that is not present.
            var flowButtons = bllFlowButton.GetAll();
            JArray buttonArray = new JArray();
            bool isCopyfor = taskModel != null && taskModel.TaskType == 5;
            bool isBack = taskModel != null && taskModel.TaskType == 11;
            // Fixed button id reused by the display, copy-for and back-task branches.
            var printButtonId = "CADD9F81-2B8C-479B-A7F1-3CEC775768FA".ToGuid();
            // Exactly one button branch runs, in priority order: read-only display, then copy-for
            // tasks (type 5), then back tasks (type 11), then the step's configured buttons.
            if (display)
            {
                var btnPrint = flowButtons.Find(p => p.Id == printButtonId);
                if (btnPrint != null)
                {
                    // Title and note are localized for the current language; the note comes back
                    // through the out parameter of the same call.
                    buttonArray.Add(new JObject
                    {
                        {"id", btnPrint.Id},
                        {"title", bllFlowButton.GetLanguageTitle(btnPrint, out string notetitle, language)},
                        {"ico", btnPrint.Ico},
                        {"scripts", btnPrint.Script},
                        {"note", notetitle}
                    });
                }

                // Second fixed button offered only in display mode.
                var btnprintzs = flowButtons.Find(p => p.Id == Guid.Parse("D9511329-A03E-4AF2-84E5-73BEDA0D3F42"));
                if (btnprintzs != null)
                {
                    buttonArray.Add(new JObject
                    {
                        {"id", btnprintzs.Id},
                        {
                            "title",
                            bllFlowButton.GetLanguageTitle(btnprintzs, out string notetitle, language)
                        },
                        {"ico", btnprintzs.Ico},
                        {"scripts", btnprintzs.Script},
                        {"note", notetitle}
                    });
                }

                // The urge and withdraw buttons are added only for a completed view of an existing
                // task. Both answers come from one IsHasten call, whose out parameter reports
                // whether withdrawal is possible.
                if (completed && taskModel != null)
                {
                    bool hasten = bllTask.IsHasten(taskModel.Id, out bool hasWithdraw);
                    if (hasten)
                    {
                        // Generated buttons have no stored definition, so each gets a fresh random
                        // id and a script that calls a client-side method directly.
                        buttonArray.Add(new JObject
                        {
                            {"id", GuidExtensions.NewGuid().ToString()},
                            {"title", localizer["Urging"].Value},
                            {"ico", "icon-comment-edit-outline"},
                            {"scripts", "this.hasten();"},
                            {"note", ""}
                        });
                    }

                    if (hasWithdraw)
                    {
                        buttonArray.Add(new JObject
                        {
                            {"id", GuidExtensions.NewGuid().ToString()},
                            {"title", localizer["Withdraw"].Value},
                            {"ico", "icon-format-rotate-90"},
                            {"scripts", "this.withdraw();"},
                            {"note", ""}
                        });
                    }
                }
            }
            else if (isCopyfor)
            {
                // Copy-for tasks get the printButtonId button plus the fixed button below, instead
                // of the step's own buttons.
                var btnPrint = flowButtons.Find(p => p.Id == printButtonId);
                if (btnPrint != null)
                {
                    buttonArray.Add(new JObject
                    {
                        {"id", btnPrint.Id},
                        {"title", bllFlowButton.GetLanguageTitle(btnPrint, out string notetitle, language)},
                        {"ico", btnPrint.Ico},
                        {"scripts", btnPrint.Script},
                        {"note", notetitle}
                    });
                }

                var btnCopyFor = flowButtons.Find(p => p.Id == Guid.Parse("AA27EAB5-66F0-4CDE-958F-1F28DA4B4392"));
                if (btnCopyFor != null)
                {
                    buttonArray.Add(new JObject
                    {
                        {"id", btnCopyFor.Id},
                        {
                            "title",
                            bllFlowButton.GetLanguageTitle(btnCopyFor, out string notetitle, language)
                        },
                        {"ico", btnCopyFor.Ico},
                        {"scripts", btnCopyFor.Script},
                        {"note", notetitle}
                    });
                }
            }
            else if (isBack)
            {
                // A back task's note is surfaced to the client through the "flowTaskNote" field of
                // the flow object; every other branch leaves it empty.
                if (!taskModel.Note.IsNullOrWhiteSpace())
                {
                    flowTaskNote = taskModel.Note;
                }

                var btnPrint = flowButtons.Find(p => p.Id == printButtonId);
                if (btnPrint != null)
                {
                    buttonArray.Add(new JObject
                    {
                        {"id", btnPrint.Id},
                        {"title", bllFlowButton.GetLanguageTitle(btnPrint, out string notetitle, language)},
                        {"ico", btnPrint.Ico},
                        {"scripts", btnPrint.Script},
                        {"note", notetitle}
                    });
                }

                // Back tasks get the printButtonId button plus this fixed button in place of the
                // step's configured buttons.
                var btnNextStep = flowButtons.Find(p => p.Id == Guid.Parse("C87911A2-0846-4CC1-99A8-DFC6681E323A"));
                if (btnNextStep != null)
                {
                    buttonArray.Add(new JObject
                    {
                        {"id", btnNextStep.Id},
                        {
                            "title",
                            bllFlowButton.GetLanguageTitle(btnNextStep, out string notetitle, language)
                        },
                        {"ico", btnNextStep.Ico},
                        {"scripts", btnNextStep.Script},
                        {"note", notetitle}
                    });
                }
            }
            else
            {
                // Button order follows the step's configuration. The step may override the shared
                // title and note per button; a blank override falls back to the localized values.
                foreach (var button in step.StepButtons)
                {
                    var btnModel = flowButtons.Find(p => p.Id == button.Id);
                    if (btnModel != null)
                    {
                        string title = bllFlowButton.GetLanguageTitle(btnModel, out string notetitle, language);
                        buttonArray.Add(new JObject
                        {
                            {"id", button.Id},
                            {"title", button.ShowTitle.IsNullOrWhiteSpace() ? title : button.ShowTitle},
                            {"ico", btnModel.Ico},
                            {"scripts", btnModel.Script},
                            {"note", button.Note.IsNullOrWhiteSpace() ? notetitle : button.Note}
                        });
                    }
                }
            }

            returnJObject.Add("buttons", buttonArray);
            returnJObject.Add("isCopyFor", isCopyfor ? 1 : 0);
            returnJObject.Add("isDisplay", display ? 1 : 0);
            // The flow type is taken from the step's base settings, not from the flow run model.
            returnJObject.Add("flowType", step.StepBase.FlowType);
            // Signature type is forced to 0 in display mode and to 1 for back tasks; otherwise the
            // step's setting is used. Comment, attachment and sign state come from the task and
            // default to empty or 0 for a new instance.
            JObject signJObject = new JObject
            {
                {"type", display ? 0 : isBack ? 1 : step.SignatureType},
                {"comment", taskModel != null ? taskModel.Comments : ""},
                {"attachment", taskModel != null ? taskModel.Attachment : ""},
                {"issign", taskModel != null ? taskModel.IsSign : 0},
                {"signsrc", new Business.User().GetSignSrcVue(userId.ToString(), loginUser.Name)},
                {"show", step.CommentDisplay}
            };
            // Saved comment choices and the attachment flag are sent whenever a signature type is
            // active, and always for back tasks. Back tasks also always allow attachments.
            if (step.SignatureType > 0 | isBack)
            {
                JArray commentOptions = new JArray();
                // The user's saved comments are offered as options with identical value and title.
                List<Model.FlowComment> comments = new Business.FlowComment().GetListByUserId(userId);
                foreach (var comment in comments)
                {
                    commentOptions.Add(new JObject
                    {
                        {"value", comment.Comments},
                        {"title", comment.Comments}
                    });
                }

                signJObject.Add("commentoptions", commentOptions);
                signJObject.Add("isattachment", isBack ? 1 : step.Attachment);
            }

            returnJObject.Add("sign", signJObject);
            returnJObject.Add("archive", step.Archives);
            // Debug is reported only when the flow has debugging on and its DebugUserIds contain
            // the current user's id string, compared ignoring case; everyone else sees 0.
            returnJObject.Add("debug",
                flowRunModel.Debug > 0 && flowRunModel.DebugUserIds.ContainsIgnoreCase(userId.ToString())
                    ? flowRunModel.Debug
                    : 0);
            returnJObject.Add("flowTaskNote", flowTaskNote);

            JObject formModelJObject = new JObject();
            Business.AppLibrary bllApplibrary = new Business.AppLibrary();
            Business.Form bllForm = new Business.Form();
            // The form id comes from the step's form settings through an app library entry. A Guid
            // in the entry's Code names a designed form to load. Any other Code marks a custom
            // form, described only by its address.
            if (step != null && step.StepForm != null)
            {
                // Example: ismobile=1 with no mobile form id falls back to 0 and loads the desktop
                // form. Any value other than 0 or 1 matches no case and leaves the object empty,
                // so the fallback below applies.
                int formType = ismobile;
                if (formType == 1 && step.StepForm.MobileId.IsEmptyGuid())
                {
                    formType = 0;
                }

                switch (formType)
                {
                    case 0:
                        if (step.StepForm.Id.IsNotEmptyGuid())
                        {
                            var appLibraryModel = bllApplibrary.Get(step.StepForm.Id);
                            if (appLibraryModel != null)
                            {
                                if (appLibraryModel.Code.IsGuid(out Guid formid))
                                {
                                    formModelJObject = bllForm.GetRunJObject(formid);
                                }
                                else
                                {
                                    // A custom form carries just the flag and URL, so the later
                                    // lookups of id, conn, table and definition keys read null
                                    // from it.
                                    formModelJObject.Add("form_iscustomeform", 1);
                                    formModelJObject.Add("url", appLibraryModel.Address);
                                }
                            }
                        }
                        break;
                    case 1:
                        if (step.StepForm.MobileId.IsNotEmptyGuid())
                        {
                            var appLibraryModel = bllApplibrary.Get(step.StepForm.MobileId);
                            if (appLibraryModel != null)
                            {
                                if (appLibraryModel.Code.IsGuid(out Guid formid))
                                {
                                    formModelJObject = bllForm.GetRunJObject(formid);
                                }
                                else
                                {
                                    formModelJObject.Add("form_iscustomeform", 1);
                                    formModelJObject.Add("url", appLibraryModel.Address);
                                }
                            }
                        }
                        break;
                }
            }

            // When the step has no usable form, or the chosen entry was missing, the form lookup
            // is called with Guid.Empty so the rest of the method still has a form object to fill.
            if (formModelJObject.IsEmptyJObject())
            {
                formModelJObject = bllForm.GetRunJObject(Guid.Empty);
            }

            // Holds the form's storage settings and the flow context. For a new instance the flow,
            // step, group and instance ids come from the query; for an existing task they come
            // from the task, with taskid always echoed from the query.
            JObject formDataJObject = new JObject
            {
                {"form_id", formModelJObject.Value<string>("id")},
                {"form_dbconnid", formModelJObject.Value<string>("conn")},
                {"form_dbtable", formModelJObject.Value<string>("table")},
                {"form_dbtableprimarykey", formModelJObject.Value<string>("primaryKey")},
                {"form_titlefield", formModelJObject.Value<string>("titleField")},
                {"form_dbtabletitleexpression", formModelJObject.Value<string>("titleExpression")},
                {"form_instanceid", taskModel == null ? Request.Querys("instanceid") : taskModel.InstanceId},
                {"form_fieldstatus", new JObject()},
                {"flowid", taskModel == null ? flowIdstr : taskModel.FlowId.ToString()},
                {"stepid", taskModel == null ? stepIdstr : taskModel.StepId.ToString()},
                {"taskid", taskIdstr},
                {"groupid", taskModel == null ? groupIdstr : taskModel.GroupId.ToString()}
            };

            // The field-status and validation objects are filled from the validation data returned
            // by GetFormData and written into the form object at the end.
            JObject validateGroupJObject = new JObject();
            JObject validateJObject = new JObject();
            // The form's field format list is passed to GetFormData as compact JSON; an empty
            // string is sent when the form defines none.
            string dataJson =
                formModelJObject.ContainsKey("formatJson")
                    ? formModelJObject.Value<JArray>("formatJson").ToString(Newtonsoft.Json.Formatting.None)
                    : "";
            JObject valueTypeJObject = formModelJObject.Value<JObject>("valueTypeJson");
            JObject defaultValueJObject = formModelJObject.Value<JObject>("defaultValueJson");

            // Returns the saved field values as a JSON array of name/value pairs, and through
            // jsonTmp the per-field status and check settings for this step. An empty instance id
            // means no saved record is expected.
            JArray dataJArray = bllForm.GetFormData(
                formModelJObject.Value<string>("conn"),
                formModelJObject.Value<string>("table"),
                formModelJObject.Value<string>("primaryKey"),
                taskModel == null ? "" : taskModel.InstanceId,
                stepGuid.ToString(),
                flowIdstr,
                dataJson,
                out var jsonTmp,
                taskModel == null ? "" : taskModel.GroupId.ToString()).ToJArray();
            // Each field name becomes a property of the data object. JObject.Add throws on an
            // existing name, so field names must be unique and must not clash with the fixed form_
            // and id keys above.
            foreach (JObject jo in dataJArray)
            {
                formDataJObject.Add(jo.Value<string>("name"),
                    jo.Value<string>("value"));
            }

            // Data tables in the form are loaded one by one and stored under their id with rows,
            // columns and an empty selection list.
            if (formModelJObject.ContainsKey("datatableJson"))
            {
                foreach (JObject jo in formModelJObject.Value<JArray>("datatableJson"))
                {
                    string id = jo.Value<string>("id");
                    int source = jo.Value<string>("source").ToInt();
                    string txt = jo.Value<string>("text");
                    string conn = jo.Value<string>("conn");

                    // Source 0 runs the table's text against a database connection after
                    // substituting user and current form values. A connection id that is not a
                    // Guid skips the table entirely, so no entry is added.
                    if (source == 0)
                    {
                        if (conn.IsGuid(out Guid connid))
                        {
                            var dataTableDataJArray = bllForm.GetDataTablJArray(connid,
                                txt.Filter(loginUser, formDataJObject));
                            JArray rows = dataTableDataJArray.rows;
                            JArray cols = dataTableDataJArray.cols;
                            formDataJObject.Add(id, new JObject
                            {
                                {"rows", rows},
                                {"cols", cols},
                                {"selects", new JArray()}
                            });
                        }
                    }

                    // Source 1 fetches the table as JSON with a GET request to the same host and
                    // scheme as this request, using the filtered text as the path. Any failure
                    // yields an entry with empty rows and columns instead of an error.
                    if (source == 1)
                    {
                        JObject dataTableJObject;
                        try
                        {
                            dataTableJObject = HttpHelper
                                .HttpGet(
                                    (Request.IsHttps ? "https://" : "http://") + Request.Host.Value +
                                    txt.Filter(loginUser, formDataJObject)).ToJObject();
                        }
                        catch
                        {
                            dataTableJObject = null;
                        }

                        if (dataTableJObject != null)
                        {
                            JArray rows = new JArray();
                            try
                            {
                                // Each part is read separately so that a malformed "rows" value
                                // does not discard a valid "cols" value, and the reverse.
                                rows = dataTableJObject.ContainsKey("rows")
                                    ? dataTableJObject.Value<JArray>("rows")
                                    : new JArray();
                            }
                            catch
                            {
                            }

                            JArray cols = new JArray();
                            try
                            {
                                cols = dataTableJObject.ContainsKey("cols")
                                    ? dataTableJObject.Value<JArray>("cols")
                                    : new JArray();
                            }
                            catch
                            {
                            }

                            formDataJObject.Add(id, new JObject
                            {
                                {"rows", rows},
                                {"cols", cols},
                                {"selects", new JArray()}
                            });
                        }
                        else
                        {
                            formDataJObject.Add(id, new JObject
                            {
                                {"rows", new JArray()},
                                {"cols", new JArray()},
                                {"selects", new JArray()}
                            });
                        }
                    }
                }
            }

            // Sub-table rows are loaded with the main form's connection and the task's instance
            // id. They replace any entry of the same id that the field data or data tables already
            // added.
            JArray subTableJArray = formModelJObject.Value<JArray>("subtableJson");
            if (subTableJArray != null)
            {
                foreach (JObject jo in subTableJArray)
                {
                    string subTableId = jo.Value<string>("id");
                    JArray subdata = bllForm.GetSubTableJarray(jo,
                        formModelJObject.Value<string>("conn").ToGuid(),
                        taskModel == null ? "" : taskModel.InstanceId);
                    if (formDataJObject.ContainsKey(subTableId))
                    {
                        formDataJObject[subTableId] = new JObject
                        {
                            {"rows", subdata}
                        };
                    }
                    else
                    {
                        formDataJObject.Add(subTableId, new JObject
                        {
                            {"rows", subdata}
                        });
                    }
                }

                // Default values for new sub-table rows are evaluated for the current user and
                // sent alongside the rows.
                formDataJObject.Add("subtableDefaultValue", bllForm.GetSubTableDefaultValueJArray(subTableJArray, loginUser));
            }

            // Validation data from GetFormData drives both the field-status map and the validation
            // rules; when it is empty, neither object gets entries.
            JArray validateJArray = jsonTmp.ToJArray();
            if (!validateJArray.IsEmptyJArray())
            {
                int validatePromptType = formModelJObject.Value<string>("validatePromptType").ToInt();
                foreach (JObject jo in validateJArray)
                {
                    string name = jo.Value<string>("name");
                    // The first entry for a field name fixes its status; later duplicates are
                    // ignored for status but still processed for validation.
                    if (!validateGroupJObject.ContainsKey(name))
                    {
                        var fieldStatus = jo.Value<string>("status").ToInt();
                        // On copy-for and back tasks a status of 0 is raised to 1, so those tasks
                        // never get status 0 for a field.
                        if ((isCopyfor || isBack) && fieldStatus == 0)
                        {
                            fieldStatus = 1;
                        }

                        validateGroupJObject.Add(name, fieldStatus);
                    }

                    int check = jo.Value<string>("check").ToInt();
                    // Only checks above 0 produce a rule, and check 2 marks the field as required.
                    if (check > 0)
                    {
                        int isSubTable = 0;
                        string subTableId = string.Empty;
                        string title = string.Empty;
                        // Sub-table fields are named with the sub-table name in upper case plus
                        // "-". Example: sub-table "orders" and field name "ORDERS-AMOUNT" give
                        // subName "AMOUNT", which is matched ignoring case against the sub-table's
                        // fields to get the display title. The prefix test itself is
                        // case-sensitive.
                        if (!subTableJArray.IsEmptyJArray())
                        {
                            foreach (JObject jo2 in subTableJArray)
                            {
                                string subTable = jo2.Value<string>("subTable");
                                if (name.StartsWith(subTable.ToUpper() + "-"))
                                {
                                    isSubTable = 1;
                                    subTableId = jo2.Value<string>("id");
                                    string subName = name.Replace(subTable.ToUpper() + "-", "");
                                    foreach (JObject jo3 in jo2.Value<JArray>("rows"))
                                    {
                                        if (jo3.Value<string>("field").EqualsIgnoreCase(subName))
                                        {
                                            title = jo3.Value<string>("fieldName");
                                            break;
                                        }
                                    }

                                    break;
                                }
                            }
                        }

                        // The value type comes from the form's type map. An empty map, a missing
                        // name or a blank entry all default to "string".
                        string elType = valueTypeJObject.IsEmptyJObject() ? "string" : valueTypeJObject.Value<string>(name);
                        // Main-table fields keep an empty title, so their message is just the
                        // localized "cannot be empty" text. Position is 1 for mobile requests and
                        // 0 otherwise.
                        JObject validateModelJObject = new JObject
                        {
                            {"type", string.IsNullOrWhiteSpace(elType) ? "string" : elType},
                            {"required", check == 2},
                            {"title", title},
                            {"msg", title + (string) localizer["CannotbeEmpty"]},
                            {"showtype", validatePromptType},
                            {"position", mobile ? 1 : 0},
                            {"ispass", true},
                            {"issubtable", isSubTable},
                            {"subtableid", subTableId}
                        };
                        // Ajax-validated fields read their URL from the type map under the field
                        // name plus "-AJAXURL", filtered with the user and task.
                        if ("ajax".Equals(elType))
                        {
                            validateModelJObject.Add("url",valueTypeJObject.Value<string>(name + "-AJAXURL").Filter(loginUser, taskModel));
                        }

                        validateJObject.Add(name, validateModelJObject);
                    }
                }
            }

            // Default values are applied only where the field has no value yet and its status is
            // not 2. The formula is evaluated with the flow id and run model, and an empty formula
            // leaves the field untouched.
            if (defaultValueJObject != null)
            {
                foreach (KeyValuePair<string, JToken> keyValuePair in defaultValueJObject)
                {
                    if (!formDataJObject.ContainsKey(keyValuePair.Key) ||
                        formDataJObject.Value<string>(keyValuePair.Key).IsNullOrEmpty())
                    {
                        if (!validateGroupJObject.ContainsKey(keyValuePair.Key) ||
                            2 != validateGroupJObject.Value<string>(keyValuePair.Key).ToInt())
                        {
                            string defaultValueFormula = keyValuePair.Value.Value<string>();
                            if (!defaultValueFormula.IsNullOrWhiteSpace())
                            {
                                FlowRunModel.EventParam eventParam = new FlowRunModel.EventParam {FlowId = flowId, FlowRunModel = flowRunModel};
                                if (formDataJObject.ContainsKey(keyValuePair.Key))
                                {
                                    formDataJObject[keyValuePair.Key] =
                                        defaultValueFormula.Filter(loginUser, eventParam);
                                }
                                else
                                {
                                    formDataJObject.Add(keyValuePair.Key,
                                        defaultValueFormula.Filter(loginUser, eventParam));
                                }
                            }
                        }
                    }
                }
            }

            // The computed data, field status and validation objects always overwrite whatever the
            // form definition carried under the same keys.
            if (formModelJObject.ContainsKey("data"))
            {
                formModelJObject["data"] = formDataJObject;
            }
            else
            {
                formModelJObject.Add("data", formDataJObject);
            }

            if (formModelJObject.ContainsKey("fieldStatus"))
            {
                formModelJObject["fieldStatus"] = validateGroupJObject;
            }
            else
            {
                formModelJObject.Add("fieldStatus", validateGroupJObject);
            }

            if (formModelJObject.ContainsKey("validate"))
            {
                formModelJObject["validate"] = validateJObject;
            }
            else
            {
                formModelJObject.Add("validate", validateJObject);
            }

            // The client receives the form part and the flow part together in one successful
            // response.
            JObject returnValueJObject = new JObject { { "form", formModelJObject }, { "flow", returnJObject } };
            return Tools.GetReturnJsonString(true, "", null, returnValueJObject);
        }
    }
}
