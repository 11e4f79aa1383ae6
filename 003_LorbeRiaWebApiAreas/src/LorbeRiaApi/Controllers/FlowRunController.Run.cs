/*
 * Answers a workflow task open request by reading ids and flags from the query string, loading the
 * flow's run model and the task from the business layer, and returning a localized error JSON as
 * soon as any access or state check fails. Once the step is settled it marks an unopened task as
 * opened, builds the action buttons for one of four modes (display, copy-for, sign or the step's
 * own buttons) and the signature settings. It then picks the desktop or mobile form and fills its
 * data from the database, sub-tables, default values and data tables, in that order, because later
 * steps read values written by earlier ones. Field status and validation rules come from the
 * validation string that GetFormData returns. Both halves go back together as "form" and "flow"
 * inside one success JSON.
 */
using System;
using System.Linq;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 流程处理控制器
    /// </summary>
    public partial class FlowRunController : ControllerBase
    {
        /// <summary>
        /// 获取执行表单脚本地址
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetRun")]
        [ApiValidate]
        public string GetRun()
        {
            // formidGuid and mobileGuid are only filled when a form library entry's Code parses as
            // a Guid.
            Guid flowidGuid;
            Guid taskidGuid;
            Guid formidGuid;
            Guid mobileGuid;
            var flowid = Request.Querys("flowid");
            var stepid = Request.Querys("stepid");
            var groupid = Request.Querys("groupid");
            var taskid = Request.Querys("taskid");
            // display, ismobile and completed are true only for the exact string "1", so a missing
            // or other value means false; ismobile and completed each accept two alternative
            // parameter names.
            var display = "1".Equals(Request.Querys("display"));
            var ismobile = "1".Equals(Request.Querys("ismobile")) || "1".Equals(Request.Querys("mobile"));
            var completed = "1".Equals(Request.Querys("completed")) || "1".Equals(Request.Querys("iscompleted"));
            // Unlike the ismobile flag, taskIsMobile reads only the ismobile parameter, as a
            // number; it later chooses the form variant, and a value other than 0 or 1 matches
            // neither form case.
            var taskIsMobile = Request.Querys("ismobile").ToInt();

            // Only flowid must be a valid Guid; groupid and taskid go through ToGuid without this
            // check.
            if (!flowid.IsGuid(out flowidGuid))
            {
                return Tools.GetReturnJsonString(false, localizer["FlowIdError"], null, null);
            }
            var flowBll = new Flow();
            var taskBll = new FlowTask();
            // The tuple supplies the model passed into GetFlowRunModel, the task being opened, and
            // the group's task list; the list may be null and is then loaded by group id only when
            // the concurrent check needs it.
            var taskModelStateName = taskBll.GetDynamicTask(groupid.ToGuid(), taskid.ToGuid());
            var taskModel = taskModelStateName.Item1;
            var nextModel = taskModelStateName.Item2;
            var nextList = taskModelStateName.Item3;

            var flowRunModel = flowBll.GetFlowRunModel(flowidGuid, true, taskModel);
            if (flowRunModel == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundFlowRunModel"], null, null);
            }
            LorbeRia.Model.User user = Current.GetUser(Request);
            var userid = user == null ? Guid.Empty : user.Id;
            // When GetDynamicTask gives no task, it is loaded directly by taskid, but only if
            // taskid parses as a Guid; otherwise nextModel stays null and the request is treated
            // as starting a new flow instance.
            if (nextModel == null && taskid.IsGuid(out taskidGuid))
            {
                nextModel = taskBll.Get(taskidGuid);
            }
            // Only a result of -1 rejects the user; nextModel may still be null here when a new
            // flow is being started.
            if (taskBll.IsOpenTask(userid, nextModel, flowRunModel) == -1)
            {
                return Tools.GetReturnJsonString(false, localizer["YourCannotHandleTask"], null, null);
            }
            // A task with Status 2 is always shown read-only, whatever the display parameter said.
            if (nextModel != null && nextModel.Status == 2)
            {
                display = true;
            }
            // An explicit stepid wins. Without one, a new start needs the flow's Status to be 1
            // and uses FirstStepId, while an existing task uses its own StepId; for example, no
            // stepid, no task and flow Status 1 gives FirstStepId.
            if (!stepid.IsGuid(out var stepGuid))
            {
                if (nextModel == null && flowRunModel.Status != 1)
                {
                    return Tools.GetReturnJsonString(false, localizer["CannotStart"] + flowRunModel.Name + localizer["CannotStartFlow"], null, null);
                }
                stepGuid = nextModel == null ? flowRunModel.FirstStepId : nextModel.StepId;
            }

            // The step must belong to this run model's Steps, so a stepid from another flow ends
            // the request here.
            var stepModel = flowRunModel.Steps.Find(p => p.Id == stepGuid);
            if (stepModel == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundFlowStep"], null, null);
            }

            //如果是并发会签，当前进行者司否已有进行处理
            if (stepModel.StepBase.ConcurrentModel == 1 && nextModel != null
                && nextModel.TaskType != 5 && nextModel.TaskType != 11)
            {
                //如果没有并发会签所有人记录，则要从task表中查找
                nextList = nextList != null ? nextList : taskBll.GetListByGroupId(nextModel.GroupId);
                // Another open task in the same group blocks opening when it has Status 1, has the
                // same PrevId, is not copy-for or sign, and belongs to someone else; with
                // HanlderModelGroup 2 it must also share OtherType. For example, if two people
                // received tasks from one PrevId and the colleague's task is still at Status 1,
                // this user gets a wait message.
                var tempList = (stepModel.StepBase.HanlderModelGroup == 2) ?
                    nextList.Where(p => p.TaskType != 5 && p.TaskType != 11 && p.OtherType == nextModel.OtherType && p.Status == 1 && p.ReceiveId != userid && p.PrevId == nextModel.PrevId) :
                    nextList.Where(p => p.TaskType != 5 && p.TaskType != 11 && p.Status == 1 && p.ReceiveId != userid && p.PrevId == nextModel.PrevId);
                if (tempList.Any())
                {
                    // Only the first matching task's receiver is named in the message.
                    return Tools.GetReturnJsonString(false, localizer["CurrentStepHandleing"] + tempList.FirstOrDefault().ReceiveName + localizer["CurrentStepHandleingWait"], null, null);
                }
            }

            // Starting at the first step when the step lists a DefaultHandler is allowed only if
            // User.IsIn finds the user's id among those handlers.
            if (nextModel == null && stepModel.Id == flowRunModel.FirstStepId && !stepModel.StepBase.DefaultHandler.IsNullOrWhiteSpace())
            {
                if (!new User().IsIn(userid.ToString(), stepModel.StepBase.DefaultHandler))
                {
                    return Tools.GetReturnJsonString(false, localizer["CannotStartCurrentFlow"], null, null);
                }
            }

            // Status is changed only after every check has passed, so a rejected request leaves
            // the task untouched; the current time is passed only when OpenTime has no value,
            // otherwise null, so the first open time is the one kept.
            if (nextModel != null && nextModel.Status == 0)
            {
                taskBll.UpdateStatus(nextModel.Id, 1, 1, nextModel.OpenTime.HasValue ? null : (DateTime?)DateExtensions.Now);
            }
            // Stays empty except in sign mode, where a non-blank task Note is copied in.
            var flowTaskNote = string.Empty;
            var language = LorbeRia.Utility.Tools.GetCurrentLanguage(HttpContext);

            var returnJObject = new JObject();
            var buttonBll = new FlowButton();
            // All buttons are loaded once; every mode below looks buttons up by id and silently
            // skips any id that is not found.
            var buttonModelList = buttonBll.GetAll();
            var buttonsJArray = new JArray();
            // Task type 5 marks a copy-for task and type 11 a sign task; they decide the button
            // mode below, and the concurrent check ignores them.
            var isCopyFor = nextModel != null && nextModel.TaskType == 5;    //是否是转阅件处理
            var isSign = nextModel != null && nextModel.TaskType == 11;
            // Fixed button id shared by the display, copy-for and sign modes.
            var printButtonId = "CADD9F81-2B8C-479B-A7F1-3CEC775768FA".ToGuid();

            // 是否是查看流程
            if (display)
            {
                // Display is tested first, so a read-only view of a copy-for or sign task still
                // gets these buttons and never the step's configured ones.
                var printButtonModel = buttonModelList.Find(p => p.Id == printButtonId);
                if (printButtonModel != null)
                {
                    // Every button object has the same shape: id, a title in the current language
                    // from GetLanguageTitle, icon, client script, and the note returned through
                    // the out parameter.
                    buttonsJArray.Add(new JObject { { "id", printButtonModel.Id }, { "title", buttonBll.GetLanguageTitle(printButtonModel, out var noteTemp, language) }, { "ico", printButtonModel.Ico }, { "scripts", printButtonModel.Script }, { "note", noteTemp } });
                }
                var endButtonId = "D9511329-A03E-4AF2-84E5-73BEDA0D3F42".ToGuid();
                var endButtonModel = buttonModelList.Find(p => p.Id == endButtonId);
                if (endButtonModel != null)
                {
                    buttonsJArray.Add(new JObject { { "id", endButtonModel.Id }, { "title", buttonBll.GetLanguageTitle(endButtonModel, out var noteTemp, language) }, { "ico", endButtonModel.Ico }, { "scripts", endButtonModel.Script }, { "note", noteTemp } });
                }
                // Urge and withdraw are offered only for completed tasks; IsHasten returns whether
                // urging is allowed and reports through its out parameter whether withdrawing is.
                if (completed && nextModel != null)
                {
                    var isCanHasten = taskBll.IsHasten(nextModel.Id, out var isCanWithdraw);
                    if (isCanHasten)
                    {
                        // These two buttons get a fresh random id on each request and call fixed
                        // client script methods instead of a stored button script.
                        buttonsJArray.Add(new JObject { { "id", GuidExtensions.NewGuid().ToString() }, { "title", localizer["Urging"].Value }, { "ico", "icon-comment-edit-outline" }, { "scripts", "this.hasten();" }, { "note", "" } });
                    }
                    if (isCanWithdraw)
                    {
                        buttonsJArray.Add(new JObject { { "id", GuidExtensions.NewGuid().ToString() }, { "title", localizer["Withdraw"].Value }, { "ico", "icon-format-rotate-90" }, { "scripts", "this.withdraw();" }, { "note", "" } });
                    }
                }
            }
            else if (isCopyFor)
            {
                // A copy-for task only gets the print button and the button looked up by
                // completedButtonId.
                var printButtonModel = buttonModelList.Find(p => p.Id == printButtonId);
                if (printButtonModel != null)
                {
                    buttonsJArray.Add(new JObject { { "id", printButtonModel.Id }, { "title", buttonBll.GetLanguageTitle(printButtonModel, out var noteTemp, language) }, { "ico", printButtonModel.Ico }, { "scripts", printButtonModel.Script }, { "note", noteTemp } });
                }
                var completedButtonId = "AA27EAB5-66F0-4CDE-958F-1F28DA4B4392".ToGuid();
                var completedButtonModel = buttonModelList.Find(p => p.Id == completedButtonId);
                if (completedButtonModel != null)
                {
                    buttonsJArray.Add(new JObject { { "id", completedButtonModel.Id }, { "title", buttonBll.GetLanguageTitle(completedButtonModel, out var noteTemp, language) }, { "ico", completedButtonModel.Ico }, { "scripts", completedButtonModel.Script }, { "note", noteTemp } });
                }
            }
            else if (isSign)
            {
                // A sign task passes its note through flowTaskNote and gets the print button and
                // the button looked up by signButtonId.
                if (!nextModel.Note.IsNullOrWhiteSpace())
                {
                    flowTaskNote = nextModel.Note;
                }
                var printButtonModel = buttonModelList.Find(p => p.Id == printButtonId);
                if (printButtonModel != null)
                {
                    buttonsJArray.Add(new JObject { { "id", printButtonModel.Id }, { "title", buttonBll.GetLanguageTitle(printButtonModel, out var noteTemp, language) }, { "ico", printButtonModel.Ico }, { "scripts", printButtonModel.Script }, { "note", noteTemp } });
                }
                var signButtonId = "C87911A2-0846-4CC1-99A8-DFC6681E323A".ToGuid();
                var signButtonModel = buttonModelList.Find(p => p.Id == signButtonId);
                if (signButtonModel != null)
                {
                    buttonsJArray.Add(new JObject { { "id", signButtonModel.Id }, { "title", buttonBll.GetLanguageTitle(signButtonModel, out var noteTemp, language) }, { "ico", signButtonModel.Ico }, { "scripts", signButtonModel.Script }, { "note", noteTemp } });
                }
            }
            //正常处理件处理
            else
            {
                // Normal tasks get the step's configured buttons in their configured order; the
                // returned id is the step button's id, and a non-blank ShowTitle or Note overrides
                // the stored title or note. For example, an empty ShowTitle falls back to the
                // language title.
                foreach (var button in stepModel.StepButtons)
                {
                    var buttonModel = buttonModelList.Find(p => p.Id == button.Id);
                    if (buttonModel != null)
                    {
                        var buttonTitle = buttonBll.GetLanguageTitle(buttonModel, out var noteTemp, language);
                        buttonsJArray.Add(new JObject {
                        { "id", button.Id } ,
                        { "title", button.ShowTitle.IsNullOrWhiteSpace()? buttonTitle : button.ShowTitle},
                        { "ico", buttonModel.Ico },
                        { "scripts", buttonModel.Script },
                        { "note", button.Note.IsNullOrWhiteSpace()? noteTemp : button.Note }
                    });
                    }
                }
            }
            // isCopyFor and isDisplay are sent as 1 or 0 integers.
            returnJObject.Add("buttons", buttonsJArray);
            returnJObject.Add("isCopyFor", isCopyFor ? 1 : 0);
            returnJObject.Add("isDisplay", display ? 1 : 0);
            returnJObject.Add("flowType", stepModel.StepBase.FlowType);
            // The signature type is 0 in display mode, 1 for a sign task, otherwise the step's
            // SignatureType; for example, a normal task whose step has SignatureType 2 gives 2,
            // but 0 when it is only displayed. Comment, attachment and issign are empty or 0 when
            // no task exists yet.
            var signDatas = new JObject {
                { "type", display ? 0 : (isSign ? 1 : stepModel.SignatureType) },
                { "comment", nextModel == null ? "" : nextModel.Comments },
                { "attachment", nextModel == null ? "" : nextModel.Attachment },
                { "issign", nextModel == null ? 0 : nextModel.IsSign },
                { "signsrc", new User().GetSignSrcVue(userid.ToString(), user.Name)},
                { "show",  stepModel.CommentDisplay }
            };
            // The user's saved comments become selectable options only when the step asks for a
            // signature or the task is a sign task, and sign tasks always report isattachment as
            // 1.
            if (stepModel.SignatureType > 0 | isSign)
            {
                var commentoptionsJArray = new JArray();
                var commentsList = new FlowComment().GetListByUserId(userid);
                foreach (var comment in commentsList)
                {
                    commentoptionsJArray.Add(new JObject { { "value", comment.Comments }, { "title", comment.Comments } });
                }
                signDatas.Add("commentoptions", commentoptionsJArray);
                signDatas.Add("isattachment", isSign ? 1 : stepModel.Attachment);
            }
            returnJObject.Add("sign", signDatas);
            returnJObject.Add("archive", stepModel.Archives);
            // debug is the flow's Debug value only when it is above 0 and DebugUserIds contains
            // the user's id, ignoring case; otherwise 0.
            returnJObject.Add("debug", flowRunModel.Debug > 0 && flowRunModel.DebugUserIds.ContainsIgnoreCase(userid.ToString()) ? flowRunModel.Debug : 0);
            returnJObject.Add("flowTaskNote", flowTaskNote);


            var formJObject = new JObject();
            var appLibraryBll = new AppLibrary();
            var formBll = new Form();
            // StepForm may be missing, in which case no form is selected here.
            if (stepModel != null && stepModel.StepForm != null)
            {
                // A mobile request falls back to the desktop form when the step has no mobile
                // form.
                if (taskIsMobile == 1 && stepModel.StepForm.MobileId.IsEmptyGuid())
                {
                    taskIsMobile = 0;
                }
                switch (taskIsMobile)
                {
                    // 1：处理后端表单
                    case 0:
                        // When the library entry's Code is a Guid, the form's run JSON comes from
                        // GetRunJObject; any other Code marks a custom form, which carries only
                        // form_iscustomeform 1 and its Address as url.
                        if (stepModel.StepForm.Id.IsNotEmptyGuid())
                        {
                            var formModel = appLibraryBll.Get(stepModel.StepForm.Id);
                            if (formModel != null)
                            {
                                if (formModel.Code.IsGuid(out formidGuid))
                                {
                                    formJObject = formBll.GetRunJObject(formidGuid);
                                }
                                else
                                {
                                    formJObject.Add("form_iscustomeform", 1);
                                    formJObject.Add("url", formModel.Address);
                                }
                            }
                        }
                        break;
                    // 2：处理移动端表单
                    case 1:
                        // Same selection as the desktop case, but based on the step's MobileId.
                        if (stepModel.StepForm.MobileId.IsNotEmptyGuid())
                        {
                            var formModel = appLibraryBll.Get(stepModel.StepForm.MobileId);
                            if (formModel != null)
                            {
                                if (formModel.Code.IsGuid(out mobileGuid))
                                {
                                    formJObject = formBll.GetRunJObject(mobileGuid);
                                }
                                else
                                {
                                    formJObject.Add("form_iscustomeform", 1);
                                    formJObject.Add("url", formModel.Address);
                                }
                            }
                        }

                        break;
                }
            }
            // When no form was selected, GetRunJObject(Guid.Empty) supplies the base object, so
            // the reads of conn, table and primaryKey below still have an object to read; a custom
            // form object is not empty and is kept.
            if (formJObject.IsEmptyJObject())
            {
                formJObject = formBll.GetRunJObject(Guid.Empty);
            }
            // Ids from an existing task take precedence over the query values, while taskid always
            // echoes the query, and instanceid comes from the query only when no task exists.
            var dataJObject = new JObject{
                {"form_id",formJObject.Value<string>("id")},
                {"form_dbconnid",formJObject.Value<string>("conn")},
                {"form_dbtable",formJObject.Value<string>("table")},
                {"form_dbtableprimarykey",formJObject.Value<string>("primaryKey")},
                {"form_titlefield",formJObject.Value<string>("titleField")},
                {"form_dbtabletitleexpression",formJObject.Value<string>("titleExpression")},
                {"form_instanceid", nextModel == null? Request.Querys("instanceid") : nextModel.InstanceId},
                {"form_fieldstatus", new JObject() },
                {"flowid",nextModel == null ? flowid :nextModel.FlowId.ToString()},
                {"stepid", nextModel == null ? stepid : nextModel.StepId.ToString()},
                {"taskid",taskid},
                {"groupid", nextModel == null ? groupid : nextModel.GroupId.ToString()},
            };

            // Both objects are filled only from the validation string that GetFormData returns.
            var fieldsStatusJObject = new JObject();
            var validateJObject = new JObject();
            // formatJson is passed on as compact JSON text, or empty when the form has none.
            var formatJson = formJObject.ContainsKey("formatJson") ? formJObject.Value<JArray>("formatJson").ToString(Formatting.None) : "";
            var valueTypeObj = formJObject.Value<JObject>("valueTypeJson");
            var defaultValueJObj = formJObject.Value<JObject>("defaultValueJson");

            // The result is parsed as an array of name/value pairs, and the validation rules come
            // back through vali_str; without a task the instance id and group id are empty.
            var fieldsJArray = formBll.GetFormData(formJObject.Value<string>("conn"), formJObject.Value<string>("table"), formJObject.Value<string>("primaryKey"), nextModel == null ? "" : nextModel.InstanceId, stepGuid.ToString(), flowid, formatJson, out var vali_str, nextModel == null ? "" : nextModel.GroupId.ToString()).ToJArray();
            foreach (var jobj in fieldsJArray)
            {
                // Field names must not repeat or match the form_ and id keys above, because
                // JObject.Add throws on an existing property.
                dataJObject.Add(jobj.Value<string>("name"), jobj.Value<string>("value"));
            }

            //子表数据
            var subTableJArray = formJObject.Value<JArray>("subtableJson");
            // Each sub-table's rows are stored under its id as an object with rows, replacing a
            // plain field value of the same name if there is one.
            if (subTableJArray != null)
            {
                foreach (JObject subTableJO in subTableJArray)
                {
                    var subTableKeyName = subTableJO.Value<string>("id");
                    var jArray = formBll.GetSubTableJarray(subTableJO, formJObject.Value<string>("conn").ToGuid(), nextModel == null ? "" : nextModel.InstanceId);
                    if (dataJObject.ContainsKey(subTableKeyName))
                    {
                        dataJObject[subTableKeyName] = new JObject { { "rows", jArray } };
                    }
                    else
                    {
                        dataJObject.Add(subTableKeyName, new JObject { { "rows", jArray } });
                    }
                }
                dataJObject.Add("subtableDefaultValue", formBll.GetSubTableDefaultValueJArray(subTableJArray, user));
            }
            // Each validation entry carries name, status and check values.
            var validateJArray = vali_str.ToJArray();
            if (!validateJArray.IsEmptyJArray())
            {
                // The prompt type is read once and copied into every rule.
                var showtype = formJObject.Value<string>("validatePromptType").ToInt();
                foreach (var jobjTemp in validateJArray)
                {
                    var name = jobjTemp.Value<string>("name");
                    // The first entry for a name sets its status and later ones are ignored; sign
                    // and copy-for tasks raise status 0 to 1, so an entry with status "0" on a
                    // sign task is stored as 1.
                    if (!fieldsStatusJObject.ContainsKey(name))
                    {
                        var status = jobjTemp.Value<string>("status").ToInt();
                        if ((isSign || isCopyFor) && status == 0)
                        {
                            status = 1;
                        }
                        fieldsStatusJObject.Add(name, status);
                    }
                    // Only check values above 0 produce a rule, and only 2 makes it required; for
                    // example, check 1 gives a rule with required false.
                    var check = jobjTemp.Value<string>("check").ToInt();
                    if (check > 0)
                    {
                        var issubtable = 0;
                        var subtableid = string.Empty;
                        var subtableTitle = string.Empty;
                        // Sub-table column names carry the upper-cased sub-table name plus a dash
                        // as prefix; for example, with sub-table "items" the name "ITEMS-PRICE"
                        // gives field "PRICE", and its title is the fieldName of the row whose
                        // field matches ignoring case (the MVC designer's secondtable, colnums,
                        // name and showname). Only the first matching sub-table is used.
                        if (!subTableJArray.IsEmptyJArray())
                        {
                            foreach (var sybTJArray in subTableJArray)
                            {
                                var sybtablename = sybTJArray.Value<string>("subTable") ?? sybTJArray.Value<string>("secondtable");
                                if (name.StartsWith(sybtablename.ToUpper() + "-"))
                                {
                                    issubtable = 1;
                                    subtableid = sybTJArray.Value<string>("id");
                                    var fieldname = name.Replace(sybtablename.ToUpper() + "-", "");
                                    foreach (var ja in sybTJArray.Value<JArray>("rows") ?? sybTJArray.Value<JArray>("colnums"))
                                    {
                                        if ((ja.Value<string>("field") ?? ja.Value<string>("name").Replace(sybtablename.ToUpper() + "-", "")).EqualsIgnoreCase(fieldname))
                                        {
                                            subtableTitle = ja.Value<string>("fieldName") ?? ja.Value<string>("showname");
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                        }
                        // The value type is looked up by field name and becomes "string" when
                        // valueTypeJson is empty or holds no value for the field.
                        var type = valueTypeObj.IsEmptyJObject() ? "string" : valueTypeObj.Value<string>(name);
                        var validateJObj = new JObject {
                            { "type", type.IsNullOrWhiteSpace()?"string":type },
                            { "required", check == 2},

                            { "title", subtableTitle },
                            { "msg", ""},
                            { "showtype", showtype },
                            { "position", ismobile ? 1 : 0 },
                            { "ispass", true },
                            { "issubtable", issubtable },
                            { "subtableid", subtableid }
                        };
                        // Fields of type ajax take their check URL from the "<name>-AJAXURL"
                        // entry, with wildcards filled from the user and the task.
                        if ("ajax".Equals(type))
                        {
                            validateJObj.Add("url", Wildcard.Filter(valueTypeObj.Value<string>(name + "-AJAXURL"), user, nextModel));
                        }
                        validateJObject.Add(name, validateJObj);
                    }
                }

            }

            //给默认值字段赋值
            if (defaultValueJObj != null)
            {
                foreach (var jp in defaultValueJObj)
                {
                    // A default applies only when the field is missing or empty, its status is not
                    // 2, and the default is not blank; for example, an empty TITLE field with
                    // status 1 gets its filtered default.
                    if (!dataJObject.ContainsKey(jp.Key) || dataJObject.Value<string>(jp.Key).IsNullOrEmpty())
                    {
                        if (!fieldsStatusJObject.ContainsKey(jp.Key) || 2 != fieldsStatusJObject.Value<string>(jp.Key).ToInt())
                        {
                            var dfaultValue = jp.Value.Value<string>();
                            if (!dfaultValue.IsNullOrWhiteSpace())
                            {
                                // Built for each default value, using the flow id from the query
                                // and the task's ids, or empty values when no task exists.
                                var eventParam = new LorbeRia.Model.FlowRunModel.EventParam
                                {
                                    FlowId = flowidGuid,
                                    TaskId = nextModel == null ? Guid.Empty : nextModel.Id,
                                    GroupId = nextModel == null ? Guid.Empty : nextModel.GroupId,
                                    InstanceId = nextModel == null ? "" : nextModel.InstanceId,
                                    StepId = nextModel == null ? Guid.Empty : nextModel.StepId,
                                    TaskTitle = nextModel == null ? "" : nextModel.Title,
                                    FlowRunModel = flowRunModel
                                };
                                if (dataJObject.ContainsKey(jp.Key))
                                {
                                    dataJObject[jp.Key] = Wildcard.Filter(dfaultValue, user, eventParam);
                                }
                                else
                                {
                                    dataJObject.Add(jp.Key, Wildcard.Filter(dfaultValue, user, eventParam));
                                }
                            }
                        }
                    }
                }
            }


            // Data tables run after the default values, so their wildcard text can refer to any
            // value already in dataJObject. Source 0 runs a query on the named connection, source
            // 1 fetches JSON over HTTP, and any other source adds nothing.
            if (formJObject.ContainsKey("datatableJson"))
            {
                foreach (var datatableJo in formJObject.Value<JArray>("datatableJson"))
                {
                    string keyName = datatableJo.Value<string>("id"),
                        sourceType = datatableJo.Value<string>("source"),
                        text = datatableJo.Value<string>("text"),
                        conn = datatableJo.Value<string>("conn");
                    if (sourceType.ToInt() == 0)
                    {
                        var (rowsjArray, colsjJArray) = formBll.GetDataTablJArray(conn.ToGuid(), Wildcard.Filter(text, user, dataJObject));
                        dataJObject.Add(keyName, new JObject {{ "rows", rowsjArray },
                        { "cols",colsjJArray },
                        { "selects", new JArray() } });
                    }
                    if (sourceType.ToInt() == 1)
                    {
                        JObject datatableDataJObject;
                        try
                        {
                            // The URL is this request's scheme and host followed by the filtered
                            // text; any failure, including unparsable JSON, leaves the object null
                            // and gives an empty table below.
                            datatableDataJObject = LorbeRia.Utility.HttpHelper.HttpGet((Request.IsHttps ? "https://" : "http://") + Request.Host.Value + Wildcard.Filter(text, user, dataJObject)).ToJObject();     //DataTableAjax获取
                        }
                        catch
                        {
                            datatableDataJObject = null;
                        }
                        if (datatableDataJObject != null)
                        {
                            var rowsjArray = new JArray();
                            // rows and cols are read separately, so a value that is not an array
                            // leaves only that part empty.
                            try
                            {
                                rowsjArray = datatableDataJObject.ContainsKey("rows") ? datatableDataJObject.Value<JArray>("rows") : new JArray();
                            }
                            catch
                            {
                            }
                            var colsjJArray = new JArray();
                            try
                            {
                                colsjJArray = datatableDataJObject.ContainsKey("cols") ? datatableDataJObject.Value<JArray>("cols") : new JArray();
                            }
                            catch
                            {
                            }
                            dataJObject.Add(keyName, new JObject {{ "rows", rowsjArray },
                            { "cols",colsjJArray },
                            { "selects", new JArray() }});
                        }
                        else
                        {
                            dataJObject.Add(keyName, new JObject {{ "rows", new JArray() },
                           { "cols", new JArray() },
                           { "selects", new JArray() }});
                        }
                    }
                }
            }
            // The data, field status and validation built here always replace whatever
            // GetRunJObject put under these keys.
            if (formJObject.ContainsKey("data"))
            {
                formJObject["data"] = dataJObject;
            }
            else
            {
                formJObject.Add("data", dataJObject);
            }
            if (formJObject.ContainsKey("fieldStatus"))
            {
                formJObject["fieldStatus"] = fieldsStatusJObject;
            }
            else
            {
                formJObject.Add("fieldStatus", fieldsStatusJObject);
            }
            if (formJObject.ContainsKey("validate"))
            {
                formJObject["validate"] = validateJObject;
            }
            else
            {
                formJObject.Add("validate", validateJObject);
            }
            // The form script has its wildcards filled without user or task context.
            formJObject["script"] = Wildcard.Filter(formJObject.Value<string>("script"));
            var returnJobj = new JObject {
                    { "form", formJObject },
                    { "flow", returnJObject }
            };
            // Returned in the success envelope with "form" and "flow" as its data.
            return Tools.GetReturnJsonString(true, "", null, returnJobj);
        }
    }

}
