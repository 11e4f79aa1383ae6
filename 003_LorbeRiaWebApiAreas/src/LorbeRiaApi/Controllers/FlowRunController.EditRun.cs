/*
 * Serves the run-time side of flow forms: one endpoint assembles a form definition together with
 * its record data, field states and validation rules, one saves posted form data and then fires an
 * optional program event, one reports forced field states and next steps for a task's step, and
 * one passes a posted JSON step execution to the task business layer. Every endpoint answers with
 * the string from Tools.GetReturnJsonString, carrying a success flag, a localized message and, on
 * success, a JObject payload. They share the controller's localizer for all user-facing text.
 */
using System;
using System.Collections.Generic;
using Microsoft.Extensions.Localization;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    public partial class FlowRunController : ControllerBase
    {
        /// <summary>
        /// Builds the full run model for one form: it resolves the form definition, fills a data
        /// object from the stored record or defaults, attaches data tables and subtables, then
        /// derives field status and validation rules from the field list returned alongside the
        /// data, and returns everything under a single "form" key.
        /// </summary>
        [HttpPost("GetEditRun")]
        [ApiValidate]
        public string GetEditRun()
        {
            var applibraryid = Request.Querys("applibraryid");
            var instanceid = Request.Querys("instanceid");
            var programId = Request.Querys("programid");
            var previewFormId = Request.Querys("previewformid");
            var display = "1".Equals(Request.Querys("display"));
            var flowId = Request.Querys("flowid");
            var currentStepId = Request.Querys("stepid");
            // Keeps only the text before the first hyphen, so a link field of "ORDERITEM-ORDERID"
            // becomes "ORDERITEM" and is later compared with field-name prefixes.
            var subTableLinkFieldName = Request.Querys("subtablelinkfield").Split('-')[0];
            // Subtable mode needs both a link field name and a subtable id; with either one blank,
            // all fields are processed.
            var isSubTable = !subTableLinkFieldName.IsNullOrWhiteSpace() && !Request.Querys("subtableid").IsNullOrWhiteSpace();

            var previewFormGuid = previewFormId.ToGuid();

            // Rejects the request only when there is neither a valid app library GUID nor a
            // preview form. Inside this branch, a programid that is a GUID selects the NoSetForm
            // message and anything else selects FirstSavePreview.
            if (!applibraryid.IsGuid(out var appGuid) && previewFormGuid.IsEmptyGuid())
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, previewFormGuid.IsEmptyGuid() ? (programId.IsGuid() ? localizer["NoSetForm"].Value : localizer["FirstSavePreview"].Value) : localizer["AppIdError"].Value);
            }

            Model.User user = Current.GetUser(Request);
            JObject formInfoJObject = new JObject();
            Business.AppLibrary appLibraryBll = new Business.AppLibrary();
            Business.Form formBll = new Business.Form();

            //预览表单
            if (previewFormGuid.IsNotEmptyGuid())
            {
                // In preview mode the definition is built from the posted attribute and event
                // JSON, not from a stored app record.
                var formResource = Request.Forms("attrjson");
                var formEvent = Request.Forms("eventjson");
                formInfoJObject = formBll.GetRunJObject(previewFormGuid, formResource, formEvent);
            }
            else //正常使用应用时
            {
                // If the app is not found, formInfoJObject stays empty, so every later lookup on
                // it yields null and the datatable and subtable collections fall back to empty
                // arrays.
                var appModel = appLibraryBll.Get(appGuid);
                if (appModel != null)
                {
                    //如果Code是设计的表单时
                    if (appModel.Code.IsGuid(out var formGuid))
                    {
                        // An app whose Code parses as a GUID points to a designed form. Any other
                        // Code marks a custom form, which returns only a flag and the app's
                        // address.
                        formInfoJObject = formBll.GetRunJObject(formGuid);
                    }
                    else //自定义表单
                    {
                        formInfoJObject.Add("form_iscustomeform", 1);
                        formInfoJObject.Add("url", appModel.Address);
                    }
                }
            }

            // modelJobject becomes the "data" section of the response. It starts with fixed form_*
            // keys; stored field values, defaults, data tables and subtables are then added under
            // their own names. Because JObject.Add fails on an existing name, those names must
            // differ from these keys.
            JObject modelJobject = new JObject()
            {
                { "form_id",formInfoJObject.Value<string>("id") },
                { "form_dbconnid", formInfoJObject.Value<string>("conn") },
                { "form_dbtable", formInfoJObject.Value<string>("table") },
                { "form_dbtableprimarykey", formInfoJObject.Value<string>("primaryKey") },
                { "form_titlefield",formInfoJObject.Value<string>("titleField") },
                { "form_dbtabletitleexpression",formInfoJObject.Value<string>("titleExpression") },
                { "form_instanceid", instanceid },
                { "form_fieldstatus",new JObject() },
                { "applibraryid",applibraryid }
            };


            JObject dataJObject = new JObject();
            JObject fieldStatus = new JObject();
            JObject validateJObject = new JObject();


            // GetFormData always receives a JSON array string here: "[]" unless the definition
            // carries formatJson, which is serialized without indentation.
            string flowDataError = "[]";
            if (formInfoJObject.ContainsKey("formatJson"))
            {
                flowDataError = formInfoJObject.Value<JArray>("formatJson").ToString(Newtonsoft.Json.Formatting.None);
            }


            JObject valueTypeJObject = formInfoJObject.ContainsKey("valueTypeJson") ? formInfoJObject.Value<JObject>("valueTypeJson") : new JObject();

            JObject dfaultValueJObject = formInfoJObject.ContainsKey("defaultValueJson") ? formInfoJObject.Value<JObject>("defaultValueJson") : new JObject();

            //取出表数据
            var dataArray = formBll.GetFormData(formInfoJObject.Value<string>("conn"), formInfoJObject.Value<string>("table"), formInfoJObject.Value<string>("primaryKey"), instanceid, currentStepId, programId.IsGuid() ? string.Empty : flowId, flowDataError, out var fieldError).ToJArray();
            foreach (JObject j in dataArray)
            {
                // Each returned row is a name/value pair, so every stored field value becomes a
                // top-level property of the data object.
                modelJobject.Add(j.Value<string>("name"), j.Value<string>("value"));
            }
            //数据为空时，使用默认值
            if (dataArray.IsEmptyJArray())
            {
                // Defaults apply only when no stored data came back, as for a new record. Blank
                // defaults are skipped, and the rest have wildcards resolved against the current
                // user.
                foreach (var j in dfaultValueJObject)
                {
                    var valObj = j.Value.Value<string>();
                    if (!valObj.IsNullOrWhiteSpace())
                    {
                        modelJobject.Add(j.Key, Business.Wildcard.Filter(valObj, user));
                    }
                }
            }

            //数据表。
            var datatable = formInfoJObject.ContainsKey("datatableJson") ? formInfoJObject.Value<JArray>("datatableJson") : new JArray();
            // Data tables run after field values and defaults are in place, because their query
            // text or URL is passed through Wildcard.Filter with modelJobject and can therefore
            // embed the current record's values.
            foreach (JObject jt in datatable)
            {
                var id = jt.Value<string>("id");
                // A source of 0 with a GUID connection runs a database query; a source of 1
                // fetches a URL. Any other combination adds nothing for that id.
                var source = jt.Value<string>("source").ToInt();
                var text = jt.Value<string>("text");
                var conn = jt.Value<string>("conn");
                //数据库
                if (source == 0 && conn.IsGuid(out var connGuid))
                {
                    var (rows, cols) = formBll.GetDataTablJArray(connGuid, Business.Wildcard.Filter(text, user, modelJobject));
                    modelJobject.Add(id, new JObject()
                    {
                        {"rows",rows },
                        {"cols",cols },
                        {"selects", new JArray()},
                    });
                }

                //URL
                if (source == 1)
                {
                    JObject jo;
                    try
                    {
                        jo = HttpHelper.HttpGet($"{(Request.IsHttps ? "https://" : "http://")}{Request.Host.Value}{Business.Wildcard.Filter(text, user, modelJobject)}").ToJObject();
                    }
                    catch { jo = null; }
                    // A failed request or unparsable response leaves jo null, and no entry is
                    // added for this table id.
                    if (jo != null)
                    {
                        JArray rows = new JArray();
                        try
                        {
                            // Value<JArray> throws when "rows" is not an array; the catch keeps
                            // the empty array so the table still gets an entry. The same applies
                            // to "cols" below.
                            rows = jo.ContainsKey("rows") ? jo.Value<JArray>("rows") : new JArray();
                        }
                        catch { }
                        JArray cols = new JArray();
                        try
                        {
                            cols = jo.ContainsKey("cols") ? jo.Value<JArray>("cols") : new JArray();
                        }
                        catch { }
                        modelJobject.Add(id, new JObject()
                        {
                            {"rows",rows },
                            {"cols",cols },
                            {"selects", new JArray()},
                        });
                    }
                }
            }


            //子表
            var subTableArray = formInfoJObject.ContainsKey("subtableJson") ? formInfoJObject.Value<JArray>("subtableJson") : new JArray();

            foreach (JObject st in subTableArray)
            {
                var id = st.Value<string>("id");
                // Subtable rows are read from the main form's connection and keyed by the parent
                // instance id.
                var sardArray = formBll.GetSubTableJarray(st, formInfoJObject.Value<string>("conn").ToGuid(), instanceid);
                // An existing property with the subtable's id is overwritten rather than added,
                // which avoids the duplicate-name failure of JObject.Add.
                if (modelJobject.ContainsKey(id))
                {
                    modelJobject[id] = new JObject()
                    {
                        {"rows", sardArray }
                    };
                }
                else
                {
                    modelJobject.Add(id, new JObject()
                        {
                            {"rows", sardArray }
                        });
                }
            }
            //子表默认值
            modelJobject.Add("subtableDefaultValue", formBll.GetSubTableDefaultValueJArray(subTableArray, user));

            //字段状态、验证
            var fieldsJArray = fieldError.ToJArray();
            if (!fieldsJArray.IsEmptyJArray())
            {
                // The form-level prompt type is copied into every validation rule as "showtype".
                var formImportShowType = formInfoJObject.Value<string>("validatePromptType").ToInt();

                foreach (JObject j in fieldsJArray)
                {
                    var fieldname = j.Value<string>("name");

                    // In subtable mode, only fields whose prefix before the first hyphen matches
                    // the link field are handled. With link "ORDERITEM", "ORDERITEM-QTY" is kept
                    // and "ORDER-TOTAL" is skipped.
                    if (isSubTable && !fieldname.Split('-')[0].EqualsIgnoreCase(subTableLinkFieldName))
                    {
                        continue;
                    }

                    // When a field name repeats, the first entry sets its status and later ones
                    // are ignored.
                    if (!fieldStatus.ContainsKey(fieldname))
                    {
                        var fieldStatusValue = j.Value<string>("status").ToInt();

                        // In display mode, a status of 0 is raised to 1. Other values pass through
                        // unchanged.
                        if (display && fieldStatusValue == 0)
                        {
                            fieldStatusValue = 1;
                        }

                        fieldStatus.Add(fieldname, fieldStatusValue);
                    }

                    var check = j.Value<string>("check").ToInt();
                    // Any positive check value creates a rule; only a check value of 2 marks it as
                    // required.
                    if (check > 0)
                    {
                        var subtable = 0;
                        var subtableid = string.Empty;
                        var fieldTitle = string.Empty;
                        // Finds the subtable whose name, uppercased and followed by a hyphen,
                        // prefixes the field. For subTable "items" and field "ITEMS-PRICE", the
                        // bare name "PRICE" is matched case-insensitively against each column's
                        // field or stripped name to get the title. Main-table fields keep an empty
                        // title, so their message is only the localized suffix.
                        foreach (JObject jo in subTableArray)
                        {
                            var value = jo.Value<string>("subTable") ?? jo.Value<string>("secondtable");
                            if (fieldname.StartsWith($"{value.ToUpper()}-"))
                            {
                                subtable = 1;
                                subtableid = jo.Value<string>("id");
                                var name = fieldname.Replace($"{value.ToUpper()}-", "");
                                foreach (var f in jo.Value<JArray>("rows") ?? jo.Value<JArray>("colnums"))
                                {
                                    if ((f.Value<string>("field") ?? f.Value<string>("name").Replace($"{value.ToUpper()}-", "")).EqualsIgnoreCase(name))
                                    {
                                        fieldTitle = f.Value<string>("fieldName") ?? f.Value<string>("showname");
                                        break;
                                    }
                                }
                                break;
                            }
                        }

                        // The value type defaults to "string" when there is no type map or no
                        // entry for this field.
                        var type = valueTypeJObject.IsEmptyJObject() ? "string" : valueTypeJObject.Value<string>(fieldname);

                        var jObject = new JObject()
                        {
                            { "type",type.IsNullOrWhiteSpace()?"string":type },
                            { "required",check==2 },
                            { "title",fieldTitle },
                            { "msg", $"{fieldTitle}{localizer["CannotbeEmpty"].Value}" },
                            { "showtype",formImportShowType },
                            { "position",0 },
                            { "ispass",true },
                            { "issubtable",subtable },
                            { "subtableid",subtableid }
                        };
                        if ("ajax".Equals(type))
                        {
                            // Ajax rules also get a URL, read from the type map under
                            // "<fieldname>-AJAXURL" with the user's wildcards resolved.
                            jObject.Add("url", Business.Wildcard.Filter(valueTypeJObject.Value<string>($"{fieldname}-AJAXURL"), user));
                        }
                        validateJObject.Add(fieldname, jObject);
                    }
                }
            }

            if (formInfoJObject.ContainsKey("data"))
            {
                // The computed data, field status and validation objects replace any same-named
                // sections already present in the form definition.
                formInfoJObject["data"] = modelJobject;
            }
            else
            {
                formInfoJObject.Add("data", modelJobject);
            }

            if (formInfoJObject.ContainsKey("fieldStatus"))
            {
                formInfoJObject["fieldStatus"] = fieldStatus;
            }
            else
            {
                formInfoJObject.Add("fieldStatus", fieldStatus);
            }
            if (formInfoJObject.ContainsKey("validate"))
            {
                formInfoJObject["validate"] = validateJObject;
            }
            else
            {
                formInfoJObject.Add("validate", validateJObject);
            }

            JObject jo1 = new JObject()
            {
                { "form",formInfoJObject }
            };
            // The client reads the result from the "form" property of the payload.
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, "", null, jo1);
        }

        /// <summary>
        /// Saves posted form data through Form.SaveDataVue, then optionally runs a program's
        /// post-edit event, and returns the saved instance id.
        /// </summary>
        [HttpPost("SaveEditData")]
        [ApiValidate]
        public string SaveEditData()
        {
            try
            {
                (string instanceid, string errorMeg) = new Business.Form().SaveDataVue(Request, localizer);
                // A non-empty error from the save is logged and appended to the localized failure
                // message, and no event runs.
                if (!errorMeg.IsNullOrEmpty())
                {
                    Business.Log.Add("直接保存表单数据时发生了错误", errorMeg, Business.Log.Type.系统异常);
                    return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["SaveFail"].Value + "：" + errorMeg);
                }

                JObject jo1 = new JObject()
                {
                    { "instanceid",instanceid }
                };
                //执行保存事件
                if (Request.Querys("programid").IsGuid(out var programId))
                {
                    // The edit event runs only when programid is a GUID and the program has a
                    // non-blank EditEvents value.
                    var p = new Business.Program().GetRunModel(programId, localizer);
                    //应用设计中，程序后执行事件
                    if (p != null && !p.EditEvents.IsNullOrWhiteSpace())
                    {
                        // EditModel is 0 when the request carried no instanceid (an insert) and 1
                        // otherwise. InstanceId holds the id returned by the save, not the one
                        // from the query string.
                        var pid = Request.Querys("instanceid");
                        Dictionary<string, object> sds = new Dictionary<string, object>
                        {
                            { "ProgramId", programId},
                            { "InstanceId", instanceid},
                            { "EditModel", pid.IsNullOrWhiteSpace() ? 0 : 1 }
                        };

                        // The trimmed EditEvents text names the method to run, with the dictionary
                        // as its only argument. An error is logged, but the response still reports
                        // a successful save.
                        var (Result, Error) = LorbeRia.Utility.Tools.ExecuteMethod(p.EditEvents.Trim(), new object[] { sds });
                        if (Error != null)
                        {
                            Business.Log.Add(Error, $"执行应用程序设计数据{(pid.IsNullOrWhiteSpace() ? "新增" : "修改")}后事件发生错误-{programId}-{p.Name}-{p.EditEvents}");
                        }
                    }
                }

                return LorbeRiaCommon.Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value, null, jo1);
            }
            catch (Exception ex)
            {
                // Any exception is logged, and the client gets the generic failure text without
                // exception details.
                Business.Log.Add(ex, "直接保存表单数据时发生了错误");
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["SaveFail"].Value);
            }
        }

        /// <summary>
        /// Returns the forced field states and the selectable next steps for a step, after checking
        /// that the current user may handle it.
        /// </summary>
        [HttpGet("GetStepInfo")]
        [ApiValidate]
        public string GetStepInfo()
        {
            var flowId = Request.Querys("flowid");
            var currentStepId = Request.Querys("stepid");
            var currentTaskId = Request.Querys("taskid");
            var instanceid = Request.Querys("instanceid");
            var freesend = "1".Equals(Request.Querys("freesend"));//自由送交
            if (!flowId.IsGuid(out var flowGuid))
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["FlowIdError"].Value);
            }
            Business.Flow flowBll = new Business.Flow();
            Business.FlowTask taskBll = new Business.FlowTask();

            // The task id is optional; without a valid GUID, taskModel is null and the flow run
            // model is resolved without a task.
            Model.FlowTask taskModel = Request.Querys("taskid").IsGuid(out var taskGuid) ? taskBll.Get(taskGuid) : null;

            var runModel = flowBll.GetFlowRunModel(flowGuid, true, taskModel);
            if (runModel == null)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["Execute_NotFoundFlowRunModel"].Value);
            }
            if (!currentStepId.IsGuid(out var stepGuid))
            {
                // A missing or invalid step id falls back to the flow's first step.
                stepGuid = runModel.FirstStepId;
            }

            var stepRunModel = runModel.Steps.Find(p => p.Id == stepGuid);
            if (stepRunModel == null)
            {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["Execute_NotFoundStepRunModel"].Value);
            }
            var userId = Current.GetUserId(Request);

            //检查默认办理人
            if (taskModel != null && taskModel.ReceiveId != userId
                || !stepRunModel.StepBase.DefaultHandler.IsNullOrWhiteSpace()
                && !(new Business.User().IsIn(userId.ToString(), stepRunModel.StepBase.DefaultHandler)))
            {
                // Reached when a task exists but belongs to another receiver, or when the step
                // names default handlers and the user is not among them. Because && binds tighter
                // than ||, each half is tested separately.
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["Execute_SubmitCurrentTaskCanotProcess"].Value);
            }

            JObject fieldStatus = new JObject();

            //当前步骤状态下强制字段权限状态。
            foreach (var p in stepRunModel.StepFieldStatuses)
            {
                // Field paths are split on dots, and the second and third segments are uppercased
                // and joined with a hyphen, so "a.orders.amount" becomes "ORDERS-AMOUNT". This
                // matches the TABLE-FIELD naming compared against in GetEditRun. Missing segments
                // become empty, so "a.orders" yields "ORDERS-".
                var fields = p.Field.Split('.');
                var fname = fields.Length > 1 ? fields[1] : string.Empty;
                var mname = fields.Length > 2 ? fields[2] : string.Empty;
                fieldStatus.Add($"{fname.ToUpper()}-{mname.ToUpper()}", p.Status);
            }

            // Without a task, an empty group id is passed. Only the step list from the returned
            // tuple is used.
            var (_, _, steps) = taskBll.GetNextSteps(runModel, stepGuid, taskModel == null ? Guid.Empty : taskModel.GroupId, taskGuid, instanceid, userId, freesend, false, null, localizer);
            JArray nextstepids = new JArray();
            foreach (var p in steps)
            {
                // Each next step is returned with its id, name, default members and note for the
                // client to choose from.
                nextstepids.Add(new JObject()
                        {
                            {"id",p.Id },
                            {"name",p.Name},
                            {"members", p.RunDefaultMembers },
                            {"note",p.Note }
                        });
            }

            // The payload carries the forced field states and next-step choices; GetEditRun builds
            // its own field status separately.
            JObject jo1 = new JObject()
        {
            { "fieldStatus", fieldStatus },
            { "nextSteps", nextstepids }
        };

            return LorbeRiaCommon.Tools.GetReturnJsonString(true, "", null, jo1);
        }

        /// <summary>
        /// 执行步骤
        /// </summary>
        /// <returns></returns>
        [HttpPost("ExecuteFromJSON")]
        [ApiValidate]
        public string ExecuteFromJSON()
        {
            // The posted "json" form field is passed unchanged to FlowTask.ExecuteFromJSON, and
            // the result model supplies the success flag, the messages and the payload.
            var jsonString = Request.Forms("json");
            Business.FlowTask bll = new Business.FlowTask();
            var model = bll.ExecuteFromJSON(jsonString, localizer);
            return LorbeRiaCommon.Tools.GetReturnJsonString(model.IsSuccess, model.Messages, null, model.ToJObject());
        }
    }
}
