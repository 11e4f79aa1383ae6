/*
 * Serves the HTTP endpoints for designing programs and for running them. At design time, a program
 * definition is created, listed, soft-deleted, restored, purged and published. Display fields,
 * query conditions, buttons, validation settings and export columns are attached to it. At run
 * time, endpoints render, delete and import the data that a definition describes. Each action
 * reads its inputs from the query string or form, creates the Business objects it needs for that
 * call, and answers with the string built by Tools.GetReturnJsonString. Most save actions share
 * one pattern: load by id, create a record with a new Guid when none is found, assign the posted
 * values, then Update or Add and log the old and new ToString text. Several actions follow the
 * chain from a program's FormId to an AppLibrary entry whose Code holds the id of a form or
 * program.
 */
using Microsoft.AspNetCore.Localization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Model;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 应用程序设计
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class ProgramDesignController : ControllerBase
    {
        /// <summary>
        /// Supplies the localized messages and list labels sent back to the client. Log texts in
        /// this controller are written as literals and do not go through it.
        /// </summary>
        private readonly IStringLocalizer<ProgramDesignController> localizer;

        /// <summary>
        /// The localizer is the only state the controller holds. Each action builds its own
        /// Business objects, so nothing else carries over between requests.
        /// </summary>
        public ProgramDesignController(IStringLocalizer<ProgramDesignController> _localizer)
        {
            localizer = _localizer;
        }

        #region 列表
        /// <summary>
        /// 列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetList")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string GetList()
        {
            // Paging, name and type filters come from the form. The recycle-bin switch (isdelete)
            // is read from the query string instead.
            string name = Request.Forms("name");
            string typeid = Request.Forms("typeid");
            // Only the exact string "1" selects the recycle bin. Any other value, including a
            // missing one, lists live programs.
            bool isdelete = "1".Equals(Request.Querys("isdelete"));
            int number = Request.Forms("number").ToInt();
            int size = Request.Forms("size").ToInt();
            string order = Request.Forms("order");
            // The sort text must be one identifier made of letters, digits or underscores,
            // optionally followed by asc or desc in any case. For example, "Name desc" passes,
            // while "Name,Id" or "Name desc; x" fails and falls back to the default below.
            if (order.IsNullOrWhiteSpace() || !Regex.IsMatch(order.Trim(), @"^[A-Za-z0-9_]+(\s+(asc|desc))?$", RegexOptions.IgnoreCase))
            {
                // Newest programs come first when no usable order is given.
                order = "CreateTime desc";
            }
            Business.Dictionary dictionaryBll = new Business.Dictionary();
            string inquerysql = string.Empty;
            // The type filter is applied only to live programs and only when typeid is a Guid. The
            // chosen type and all of its child types, as returned by GetAllChildsId, are joined by
            // JoinSqlIn into the text passed to GetPagerData.
            if (!isdelete && typeid.IsGuid(out Guid tid))
            {
                List<Guid> listid = dictionaryBll.GetAllChildsId(tid);
                inquerysql = listid.JoinSqlIn();
            }
            // The last argument picks the status set. "2" is the recycle bin, which Delete writes,
            // and "0,1" covers programs in design or published. The total row count comes back
            // through rowscount for the pager.
            DataTable dt = new Business.Program().GetPagerData(out int rowscount, size, number, name, inquerysql, order, (isdelete ? "2" : "0,1"));
            Business.User userBll = new Business.User();
            JArray rowss = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                // Type and creator ids are turned into display titles and names, one lookup per
                // row. Status 0 is rendered as a Designing badge; any other value, including text
                // that fails to parse (ToInt then yields int.MinValue), is rendered as Published.
                JObject rowJObj = new JObject{
                    { "Id", dr["Id"].ToString() },
                    { "Name", dr["Name"].ToString() },
                    { "Type", dictionaryBll.GetTitle(dr["Type"].ToString().ToGuid()) },
                    { "CreateTime", dr["CreateTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    { "CreateUserId", userBll.GetName(dr["CreateUserId"].ToString().ToGuid())},
                    { "Status", ((dr["Status"].ToString().ToInt(int.MinValue)==0)?"<span class=\"roadui_liststatus roadui_liststatusdisabled\">"+ localizer["Designing"].Value + "</span>":"<span class=\"roadui_liststatus roadui_liststatus_normal\">"+ localizer["Published"].Value + "</span>") }
               };
                rowss.Add(rowJObj);
            }
            // The reply has the shape {total, rows}, so the client can page without a second count
            // request.
            JObject json = new JObject { { "total", rowscount } };
            json.Add("rows", rowss);
            return Tools.GetReturnJsonString(0, "", null, json);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        [HttpPost("Delete")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string Delete()
        {
            // The ids arrive as one comma-separated form value. Entries that are not Guids, and
            // ids with no matching program, are skipped without an error.
            string ids = Request.Forms("ids");
            Business.Program programBll = new Business.Program();
            foreach (string idstr in ids.Split(','))
            {
                if (idstr.IsGuid(out Guid id))
                {
                    Model.Program model = programBll.Get(id);
                    if (model != null)
                    {
                        // This is a soft delete. Status 2 moves the program into the recycle bin
                        // that GetList shows when isdelete is "1", and Recovery can undo it.
                        model.Status = 2;
                        programBll.Update(model);
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value, null, null);
        }
        #endregion

        #region 彻底删除
        /// <summary>
        /// Permanently removes programs: the program row and the AppLibrary entry whose Code equals
        /// the program id as text. The reply reports success even when some ids were skipped.
        /// </summary>
        [HttpPost("ThoroughDelete")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string ThoroughDelete()
        {
            string ids = Request.Forms("ids");
            Business.Program programBll = new Business.Program();
            Business.AppLibrary appBll = new Business.AppLibrary();
            foreach (string idstr in ids.Split(','))
            {
                if (idstr.IsGuid(out Guid id))
                {
                    Model.Program model = programBll.Get(id);
                    if (model != null)
                    {
                        // The program is deleted first. The AppLibrary lookup then uses the id
                        // still held in the loaded model.
                        programBll.Delete(model.Id);
                        // An AppLibrary entry points at a program by storing the program id in
                        // Code, as GetFieldOptions and GetSelectdivTitle also expect. Programs
                        // without such an entry are simply not matched.
                        Model.AppLibrary app = appBll.GetByCode(model.Id.ToString());
                        if (app != null)
                        {
                            appBll.Delete(app);
                        }
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["ThoroughDeleteSuccessfully"].Value, null, null);
        }
        #endregion

        #region 恢复
        /// <summary>
        /// Reverses Delete for each posted Guid that still has a program.
        /// </summary>
        [HttpPost("Recovery")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string Recovery()
        {
            string ids = Request.Forms("ids");
            Business.Program programBll = new Business.Program();
            foreach (string idstr in ids.Split(','))
            {
                if (idstr.IsGuid(out Guid id))
                {
                    Model.Program model = programBll.Get(id);
                    if (model != null)
                    {
                        // Restoring sets status 0, so a restored program returns in the Designing
                        // state even if it was published before the soft delete.
                        model.Status = 0;
                        programBll.Update(model);
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["RecoverySuccessful"].Value, null, null);
        }
        #endregion

        #region 添加、修改应用程序属性
        /// <summary>
        /// 获取应用程序属性
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetAttr")]
        [ApiValidate]
        public string GetAttr()
        {
            // An id that does not parse still goes through ToGuid and Get. When no program is
            // found, the reply holds only the option lists below, which lets the same call serve a
            // new-program form.
            string id = Request.Querys("programid");
            Model.Program model = new Business.Program().Get(id.ToGuid());
            JObject json = model == null ? new JObject() : model.ToJObject();
            json.Add("DbConnOptions", new Business.DbConnection().GetOptionJArray());
            // FormId is text that may hold the id of an AppLibrary entry. FormType is that entry's
            // type id, so the client can preselect the form category. It is an empty string when
            // there is no model or FormId is not a Guid.
            json.Add("FormType", model == null ? string.Empty : model.FormId.IsGuid(out Guid formTypeId) ? new Business.AppLibrary().GetTypeId(formTypeId).ToString() : string.Empty);
            return Tools.GetReturnJsonString(0, "", null, json);
        }
        #endregion

        #region 保存应用程序属性
        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveAttr")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string SaveAttr()
        {
            // The program id comes from the query string and every attribute from the form. An id
            // that is missing or unknown leads to creating a new program instead of an error.
            string id = Request.Querys("programid");
            string name = Request.Forms("Name");
            string type = Request.Forms("Type");
            string buttonLocation = Request.Forms("ButtonLocation");
            string selectColumn = Request.Forms("SelectColumn");
            string isPage = Request.Forms("IsPager");
            string rowNumber = Request.Forms("RowNumber");
            string connId = Request.Forms("ConnId");
            string formId = Request.Forms("FormId");
            string editModel = Request.Forms("EditModel");
            string editEvents = Request.Forms("EditEvents");
            string defaultSort = Request.Forms("DefaultSort");
            string sqlString = Request.Forms("SqlString");
            string tableHead = Request.Forms("TableHead");
            string clientScript = Request.Forms("ClientScript");
            string serverScript = Request.Forms("ServerScript");
            string exportHeaderText = Request.Forms("ExportHeaderText");
            string exportFileName = Request.Forms("ExportFileName");
            string width = Request.Forms("Width");
            string height = Request.Forms("Height");
            string tableWidth = Request.Forms("TableWidth");
            string tableHeight = Request.Forms("TableHeight");
            string tableStyle = Request.Forms("TableStyle");
            // Validation stops at the first failure, in this order: name and type, then
            // connection, then default sort. Each failure returns a different localized message.
            if (name.IsNullOrWhiteSpace() || !type.IsGuid(out Guid typeId))
            {
                return Tools.GetReturnJsonString(false, localizer["NameOrTypeError"].Value, null, null);
            }
            if (!connId.IsGuid(out Guid connectionId))
            {
                return Tools.GetReturnJsonString(false, localizer["DBConnEmpty"].Value, null, null);
            }
            // A default sort is required, because the run-time list has no fallback order for the
            // program's own query.
            if (defaultSort.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["DefaultOrderEmpty"].Value, null, null);
            }
            bool isAdd = false;
            string oldValue = string.Empty;

            Business.Program programBll = new Business.Program();
            Model.Program programModel = null;
            // A non-Guid id and a Guid with no stored program are treated the same way, and both
            // result in an insert.
            if (id.IsGuid(out Guid idd))
            {
                programModel = programBll.Get(idd);
            }

            // A new program gets a fresh id, the current time and user, and status 0, so it
            // appears as Designing in GetList until it is published.
            if (programModel == null)
            {
                isAdd = true;
                programModel = new Model.Program
                {
                    Id = GuidExtensions.NewGuid(),
                    CreateTime = DateExtensions.Now,
                    CreateUserId = Current.GetUserId(Request),
                    Status = 0
                };
            }
            else
            {
                // The serialized state before the edit is kept so that the update log can record
                // it next to the new state.
                oldValue = programModel.ToString();
            }
            programModel.Name = name.Trim();
            programModel.Type = typeId;
            programModel.SqlString = sqlString;
            // IsAdd is written as 0 on every save, whatever it held before.
            programModel.IsAdd = 0;
            programModel.ConnId = connectionId;
            programModel.FormId = formId;
            // An EditModel that is not an integer falls back to 1. The numeric switches below fall
            // back to 0 when they are missing or do not parse.
            programModel.EditModel = (editModel.IsInt(out int _editModel)) ? _editModel : 1;
            // A blank width or height is stored as null rather than as an empty string.
            programModel.Width = width.IsNullOrWhiteSpace() ? null : width;
            programModel.Height = height.IsNullOrWhiteSpace() ? null : height;
            programModel.ButtonLocation = buttonLocation.ToInt(0);
            programModel.IsPager = isPage.ToInt(0);
            programModel.SelectColumn = selectColumn.ToInt(0);
            programModel.RowNumber = rowNumber.ToInt(0);
            programModel.ClientScript = clientScript;
            programModel.ExportHeaderText = exportHeaderText;
            programModel.ExportFileName = exportFileName;
            programModel.TableHead = tableHead;
            programModel.DefaultSort = defaultSort;
            programModel.EditEvents = editEvents;
            programModel.TableWidth = tableWidth;
            programModel.TableHeight = tableHeight;
            programModel.TableStyle = tableStyle;
            // An update logs both the old and the new state. An add logs only the new state,
            // because there is no previous value.
            if (!isAdd)
            {
                programBll.Update(programModel);
                Business.Log.Add("修改了应用程序设计-" + programModel.Name, "", Business.Log.Type.系统操作, oldValue, programModel.ToString());
            }
            else
            {
                programBll.Add(programModel);
                Business.Log.Add("添加了应用程序设计-" + programModel.Name, programModel.ToString(), Business.Log.Type.系统操作);
            }

            // The id is returned so that a client that has just created a program can save fields,
            // queries and buttons against it.
            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value, null, new JObject { { "id", programModel.Id.ToString() } });
        }
        #endregion

        #region 发布
        [HttpGet("Publish")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string Publish()
        {
            string id = Request.Querys("programid");
            if (!id.IsGuid(out Guid gid))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value, null, null);
            }
            // VuePublish is given the localizer and returns "1" on success. Any other returned
            // text is an error message that is passed to the client unchanged.
            string result = new Business.Program().VuePublish(gid, localizer);
            // The raw publish result is logged whether or not publishing succeeded.
            Business.Log.Add("发布了程序设计-" + id, result, Business.Log.Type.系统操作);
            bool success = "1".Equals(result);
            return Tools.GetReturnJsonString(success, (success ? localizer["PublishSuccessfully"].Value : result), null, null);
        }
        #endregion

        #region 应用程序设计字段

        #region 列表
        /// <summary>
        /// 应用程序设计字段列表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetFieldList")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string GetFieldList()
        {
            // The fields are loaded by program id. A missing or invalid id goes through ToGuid and
            // is looked up like any other value.
            string id = Request.Querys("programid");
            Business.Dictionary dictionaryBll = new Business.Dictionary();
            List<Model.ProgramField> list = new Business.ProgramField().GetAll(id.ToGuid());
            JArray jarray = new JArray();
            foreach (Model.ProgramField item in list)
            {
                jarray.Add(new JObject{
                    { "Id" ,item.Id.ToString()},
                    { "Field" ,item.Field},
                    { "ShowTitle" ,item.ShowTitle},
                    { "ShowType" ,dictionaryBll.GetTitle("programdesigner_showtype",item.ShowType.ToString()) },
                    { "Align" ,dictionaryBll.GetTitle("programdesigner_algin",item.Align) },
                    { "Width" ,item.Width},
                    { "Sort" ,item.Sort}
                });
            }
            return Tools.GetReturnJsonString(0, "", jarray, null);
        } 
        #endregion

        #region 获取明细
        /// <summary>
        /// 获取明细
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetField")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string GetField()
        {
            // The record id and the program id are read separately. A new field has no id yet, but
            // it still needs the program to offer column names and a next sort value.
            string id = Request.Querys("id");
            string programId = Request.Querys("programid");
            Business.Dictionary dictionaryBll = new Business.Dictionary();
            Business.ProgramField fieldBll = new Business.ProgramField();
            Model.ProgramField model = fieldBll.Get(id.ToGuid());
            // The record is converted before the null check, so for a new field the reply starts
            // from whatever ToJObject gives for a missing model.
            JObject json = model.ToJObject();
            json.Add("ShowTypeOptions", dictionaryBll.GetComboxOptions("programdesigner_showtype", Business.Dictionary.ValueField.GUID));
            json.Add("AlignOptions", dictionaryBll.GetComboxOptions("programdesigner_algin", Business.Dictionary.ValueField.GUID));
            // Column options for the Field dropdown are offered only when the program has a
            // non-empty connection and a SQL string. They are derived from that connection and
            // query by GetFieldOptionsJArray.
            if (programId.IsGuid(out Guid pid))
            {
                Model.Program program = new Business.Program().Get(pid);
                if (program != null && program.ConnId.IsNotEmptyGuid() && !program.SqlString.IsNullOrWhiteSpace())
                {
                    json.Add("FieldOptions", fieldBll.GetFieldOptionsJArray((Guid)program.ConnId, program.SqlString));
                }
            }
            // Only a new field is given a suggested Sort, taken from GetMaxSort for the program;
            // an existing field keeps its own. The pid here is the value produced by the IsGuid
            // call above.
            if (model == null)
            {
                json.Add("Sort", new Business.ProgramField().GetMaxSort(pid));
            }
            return Tools.GetReturnJsonString(0, "", null, json);
        }
        #endregion

        #region 获取应用程序字段下拉框内容
        /// <summary>
        /// 获取应用程序字段下拉框内容
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetFieldOptions")]
        [ApiValidate]
        public string GetFieldOptions()
        {
            // The formid query value is the id of an AppLibrary entry, not of a program. The
            // program is reached through the entry's Code.
            string formId = Request.Querys("formid");
            if (formId.IsGuid(out Guid formIdGuid))
            {
                Model.AppLibrary appLib = new Business.AppLibrary().Get(formIdGuid);
                // The AppLibrary entry must exist and its Code must parse as a program id.
                // Otherwise the method falls through to the empty-array reply.
                if (appLib != null && appLib.Code.IsGuid(out Guid code))
                {
                    Model.Program program = new Business.Program().Get(code);
                    if (program != null && program.ConnId.IsNotEmptyGuid() && !program.SqlString.IsNullOrWhiteSpace())
                    {
                        return Tools.GetReturnJsonString(0, "", new Business.ProgramField().GetFieldOptionsJArray((Guid)program.ConnId, program.SqlString), null);
                    }
                }
            }
            // Every failed step ends here with an empty array rather than an error, so a dropdown
            // on the client simply shows no options.
            return Tools.GetReturnJsonString(0, "", new JArray(), null);
        } 
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveField")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string SaveField()
        {
            string id = Request.Querys("id");
            string programId = Request.Querys("programid");
            string showTitle = Request.Forms("ShowTitle");
            string field = Request.Forms("Field");
            string showType = Request.Forms("ShowType");
            string showFormat = Request.Forms("ShowFormat");
            string customString = Request.Forms("CustomString");
            string align = Request.Forms("Align");
            string width = Request.Forms("Width");
            string isSort = Request.Forms("IsSort");
            string sort = Request.Forms("Sort");
            string isShow = Request.Forms("IsShow");
            string showMember = Request.Forms("ShowMember");
            string showMemberIsUncheck = Request.Forms("ShowMemberIsUncheck");

            // Only the program id is required. A blank or unknown record id makes the method add a
            // new field record.
            if (!programId.IsGuid(out Guid appid))
            {
                return Tools.GetReturnJsonString(false, localizer["AppIdError"].Value, null, null);
            }

            Business.ProgramField fieldBll = new Business.ProgramField();
            Model.ProgramField programFieldModel = null;
            bool isAdd = false;
            string oldValue = string.Empty;
            if (id.IsGuid(out Guid idd))
            {
                programFieldModel = fieldBll.Get(idd);
            }
            if (programFieldModel == null)
            {
                isAdd = true;
                programFieldModel = new Model.ProgramField
                {
                    Id = GuidExtensions.NewGuid(),
                    ProgramId = appid
                };
            }
            else
            {
                oldValue = programFieldModel.ToString();
            }

            programFieldModel.Field = field;
            // Blank optional texts are stored as null, and the title is trimmed. The Field value
            // itself is stored as posted, blank included, because blank Field entries are how
            // button and serial-number columns are defined (see GetData).
            programFieldModel.ShowTitle = showTitle.IsNullOrWhiteSpace() ? null : showTitle.Trim();
            programFieldModel.Align = align;
            programFieldModel.Width = width.IsNullOrWhiteSpace() ? null : width;
            programFieldModel.ShowType = showType.ToInt(0);
            programFieldModel.ShowFormat = showFormat.IsNullOrWhiteSpace() ? null : showFormat;
            programFieldModel.CustomString = customString.IsNullOrWhiteSpace() ? null : customString;
            programFieldModel.IsSort = isSort.IsNullOrWhiteSpace() ? null : isSort;
            // IsDefaultSort is cleared on every save; nothing in this action ever sets it.
            programFieldModel.IsDefaultSort = 0;
            // Fallback values when a value is missing or does not parse: Sort 5, IsShow 1
            // (visible) and ShowMemberIsUncheck 0.
            programFieldModel.Sort = sort.ToInt(5);
            programFieldModel.IsShow = isShow.ToInt(1);
            programFieldModel.ShowMember = showMember.IsNullOrWhiteSpace() ? null : showMember;
            programFieldModel.ShowMemberIsUncheck = showMemberIsUncheck.ToInt(0);
            // ShowType 100 marks the operation-button column, and a program may hold only one. The
            // check leaves out this record's own id, so re-saving the existing button column
            // passes, while adding a second one is refused before anything is written.
            if (programFieldModel.ShowType == 100 && fieldBll.GetAll(appid).Exists(p => p.ShowType == 100 && p.Id != programFieldModel.Id))
            {
                return Tools.GetReturnJsonString(false, localizer["OnlyOneButtonColumn"].Value, null, null);
            }
            if (!isAdd)
            {
                fieldBll.Update(programFieldModel);
                Business.Log.Add("修改了应用程序设计字段-" + programFieldModel.Field, "", Business.Log.Type.系统操作, oldValue, programFieldModel.ToString());
            }
            else
            {
                fieldBll.Add(programFieldModel);
                Business.Log.Add("添加了应用程序设计字段-" + programFieldModel.Field, programFieldModel.ToString(), Business.Log.Type.系统操作);
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value, null, null);
        }
        #endregion

        #region 删除
        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        [HttpPost("DeleteField")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string DeleteField()
        {
            // The posted ids are split on commas. Each part goes through ToGuid, and only parts
            // whose record exists end up in the list.
            string[] ids = Request.Forms("ids").Split(',');
            List<Model.ProgramField> list = new List<Model.ProgramField>();
            Business.ProgramField fieldBllBll = new Business.ProgramField();
            foreach (string id in ids)
            {
                Model.ProgramField model = fieldBllBll.Get(id.ToGuid());
                if (model != null)
                {
                    list.Add(model);
                }
            }
            // All matched records are deleted in one call. If none matched, an empty array is
            // passed and a log entry is still written.
            fieldBllBll.Delete(list.ToArray());
            // The full deleted records are serialized into the log, which keeps their content on
            // record after deletion.
            Business.Log.Add("删除了应用程序设计字段", list.Serialize(), Business.Log.Type.系统操作);

            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value, null, null); ;
        } 
        #endregion
        #endregion

        #region 应用程序设计查询

        #region 列表
        /// <summary>
        /// 列表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetQueryList")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string GetQueryList()
        {
            string id = Request.Querys("programid");
            Business.Dictionary dictionaryBll = new Business.Dictionary();
            // Query conditions are listed in the order GetAll returns them. InputType is resolved
            // to its dictionary title, while Operators and ControlName are sent as stored.
            List<Model.ProgramQuery> list = new Business.ProgramQuery().GetAll(id.ToGuid());
            JArray jarray = new JArray();
            foreach (Model.ProgramQuery item in list)
            {
                jarray.Add(new JObject{
                    { "Id" ,item.Id.ToString()},
                    { "Field" ,item.Field},
                    { "ShowTitle" ,item.ShowTitle},
                    { "Operators" ,item.Operators},
                    { "ControlName" ,item.ControlName},
                    { "InputType" ,dictionaryBll.GetTitle("programdesigner_inputtype",item.InputType.ToString())},
                    { "Sort" ,item.Sort},
                });
            }
            return Tools.GetReturnJsonString(0, "", jarray, null);
        }
        #endregion

        #region 获取详细
        [HttpGet("GetQuery")]
        [ApiValidate]
        public string GetQuery()
        {
            string id = Request.Querys("id");
            string programId = Request.Querys("programid");
            Business.Dictionary dictionaryBll = new Business.Dictionary();
            Business.ProgramQuery fieldBll = new Business.ProgramQuery();
            // As with GetField, one reply serves both editing and creating. It holds the record
            // (if any), the option lists, the column options when the program has SQL, and either
            // a suggested Sort or the organization-picker settings.
            Model.ProgramQuery model = fieldBll.Get(id.ToGuid());
            JObject json = model.ToJObject();
            json.Add("OperatorsOptions", dictionaryBll.GetComboxOptions("programdesigner_operators", Business.Dictionary.ValueField.GUID));
            json.Add("InputTypeOptions", dictionaryBll.GetComboxOptions("programdesigner_inputtype", Business.Dictionary.ValueField.GUID));
            json.Add("DataSourceItems", dictionaryBll.GetComboxOptions("programdesigner_datasource", Business.Dictionary.ValueField.GUID));
            json.Add("ConnIdOptions", new Business.DbConnection().GetOptionJArray());
            // Field options need a program with both a connection and a SQL string, the same rule
            // used by GetField and GetExport.
            if (programId.IsGuid(out Guid pid))
            {
                Model.Program program = new Business.Program().Get(pid);
                if (program != null && program.ConnId.IsNotEmptyGuid() && !program.SqlString.IsNullOrWhiteSpace())
                {
                    json.Add("FieldOptions", new Business.ProgramField().GetFieldOptionsJArray((Guid)program.ConnId, program.SqlString));
                }
            }
            // A new query gets the next sort value. An existing one instead has its stored
            // OrgAttribute JSON expanded into separate client fields.
            if (model == null)
            {
                json.Add("Sort", new Business.ProgramQuery().GetMaxSort(pid));
            }
            else
            {
                // OrgAttribute is the compact JSON written by SaveQuery for input type 6. When it
                // is empty, no organization fields are added to the reply.
                JObject orgAttr = model.OrgAttribute.ToJObject();
                if (!orgAttr.IsEmptyJObject())
                {
                    // A missing multiple flag or range falls back to 0 or an empty string, so the
                    // client always receives these keys when OrgAttribute holds any content.
                    json.Add("OrgSelectMore", orgAttr.ContainsKey("multiple") ? orgAttr.Value<string>("multiple").ToInt(0) : 0);
                    json.Add("OrgSelectRange", orgAttr.ContainsKey("selectrange") ? orgAttr.Value<string>("selectrange") : string.Empty);
                    if (orgAttr.ContainsKey("selecttype"))
                    {
                        JArray jarray = new JArray();
                        // Empty entries are dropped here. SaveQuery splits the posted type list on
                        // commas, so an empty post is stored as [""], and this filter turns it
                        // back into an empty array.
                        foreach (JValue item in orgAttr.Value<JArray>("selecttype"))
                        {
                            if (!item.ToString().IsNullOrWhiteSpace())
                            {
                                jarray.Add(item);
                            }
                        }
                        json.Add("OrgSelectType", jarray);
                    }
                }
            }
            return Tools.GetReturnJsonString(0, "", null, json);
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveQuery")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string SaveQuery()
        {
            string id = Request.Querys("id");
            string programId = Request.Querys("programid");
            string field = Request.Forms("Field");
            string showTitle = Request.Forms("ShowTitle");
            string controlName = Request.Forms("ControlName");
            string operators = Request.Forms("Operators");
            string inputType = Request.Forms("InputType");
            string datasource = Request.Forms("DataSource");
            string connId = Request.Forms("ConnId");
            string datasourcestring = Request.Forms("DataSourceString");
            string dictValue = Request.Forms("DictValue");
            string orgSelectRange = Request.Forms("OrgSelectRange");
            string orgSelectType = Request.Forms("OrgSelectType");
            string orgSelectMore = Request.Forms("OrgSelectMore");
            string isQueryUsers = Request.Forms("IsQueryUsers");
            string showStyle = Request.Forms("ShowStyle");
            string sort = Request.Forms("Sort");


            // A query condition must name a field, and this check runs before the program id is
            // validated.
            if (field.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["FieldEmpty"].Value, null, null);
            }
            if (!programId.IsGuid(out Guid appid))
            {
                return Tools.GetReturnJsonString(false, localizer["AppIdError"].Value, null, null);
            }

            Business.ProgramQuery fieldBll = new Business.ProgramQuery();
            Model.ProgramQuery programFieldModel = null;
            bool isAdd = false;
            string oldValue = string.Empty;
            if (id.IsGuid(out Guid idd))
            {
                programFieldModel = fieldBll.Get(idd);
            }
            // Creating and updating follow the same lookup rule as SaveField: a non-Guid id or an
            // unknown id results in an insert under the posted program.
            if (programFieldModel == null)
            {
                isAdd = true;
                programFieldModel = new Model.ProgramQuery
                {
                    Id = GuidExtensions.NewGuid(),
                    ProgramId = appid,
                };
            }
            else
            {
                oldValue = programFieldModel.ToString();
            }

            programFieldModel.Field = field;
            programFieldModel.ShowTitle = showTitle;
            programFieldModel.Operators = operators;
            programFieldModel.ControlName = controlName.IsNullOrWhiteSpace() ? null : controlName;
            // InputType falls back to 0 and Sort to 5 when they are missing or not numeric.
            programFieldModel.InputType = inputType.ToInt(0);
            programFieldModel.ShowStyle = showStyle.IsNullOrWhiteSpace() ? null : showStyle;
            programFieldModel.Sort = sort.ToInt(5);
            // Input type 5 is the only type that uses the data-source settings. For other types
            // these properties are not written, so an update keeps whatever they held before.
            if (programFieldModel.InputType == 5)
            {
                programFieldModel.DataSource = datasource.ToInt(0);
                programFieldModel.DataSourceString = datasourcestring;
                programFieldModel.DictValue = dictValue.IsNullOrWhiteSpace() ? null : dictValue;
                programFieldModel.ConnId = connId.IsNullOrWhiteSpace() ? null : connId;
            }
            // Input type 6 stores its organization-picker options as one JSON object with the keys
            // multiple, selectrange and selecttype. GetQuery reads these same keys back.
            if (programFieldModel.InputType == 6)
            {
                programFieldModel.IsQueryUsers = isQueryUsers.ToInt(0);
                JObject orgAttr = new JObject { { "multiple", orgSelectMore.ToInt(0) }, { "selectrange", orgSelectRange } };
                JArray jarray = new JArray();
                // Each comma-separated part becomes an array entry, empty parts included. For
                // example, "a,,b" is stored as ["a","","b"].
                foreach (string item in orgSelectType.Split(','))
                {
                    jarray.Add(item);
                }
                orgAttr.Add("selecttype", jarray);
                // The JSON is stored without indentation.
                programFieldModel.OrgAttribute = orgAttr.ToString(Formatting.None);
            }
            if (!isAdd)
            {
                fieldBll.Update(programFieldModel);
                Business.Log.Add("修改了应用程序设计查询-" + programFieldModel.Field, "", Business.Log.Type.系统操作, oldValue, programFieldModel.ToString());
            }
            else
            {
                fieldBll.Add(programFieldModel);
                Business.Log.Add("添加了应用程序设计查询-" + programFieldModel.Field, programFieldModel.ToString(), Business.Log.Type.系统操作);
            }

            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value, null, null); ;
        }
        #endregion

        #region 删除
        [HttpPost("DeleteQuery")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string DeleteQuery()
        {
            string[] ids = Request.Forms("ids").Split(',');
            List<Model.ProgramQuery> list = new List<Model.ProgramQuery>();
            Business.ProgramQuery fieldBllBll = new Business.ProgramQuery();
            foreach (string id in ids)
            {
                Model.ProgramQuery model = fieldBllBll.Get(id.ToGuid());
                if (model != null)
                {
                    list.Add(model);
                }
            }
            fieldBllBll.Delete(list.ToArray());
            Business.Log.Add("删除了应用程序设计查询", list.Serialize(), Business.Log.Type.系统操作);

            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value, null, null); ;
        }
        #endregion
        #endregion

        #region 应用程序设计按钮

        #region 列表
        /// <summary>
        /// 列表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetButtonList")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string GetButtonList()
        {
            string id = Request.Querys("programid");
            // Buttons are listed for the given program. ShowType and IsValidateShow are turned
            // into localized text for the grid.
            List<Model.ProgramButton> list = new Business.ProgramButton().GetAll(id.ToGuid());
            JArray jarray = new JArray();
            foreach (Model.ProgramButton item in list)
            {
                jarray.Add(new JObject{
                    { "Id" ,item.Id.ToString()},
                    { "ButtonName" ,item.ButtonName},
                    { "Ico" ,item.Ico},
                    { "ShowType" ,(item.ShowType == 0 ? localizer["ToolbarButton"].Value : item.ShowType == 1 ? localizer["NormalButton"].Value : localizer["ListButton"].Value)},
                    { "IsValidateShow" ,(item.IsValidateShow==0?"<span class=\"roadui_liststatus roadui_liststatusdisabled\">"+ localizer["OutOfControl"].Value + "</span>":"<span class=\"roadui_liststatus roadui_liststatus_normal\">"+ localizer["Control"].Value + "</span>")},
                    { "Note" ,item.Note},
                    { "Sort" ,item.Sort}
                });
            }
            return Tools.GetReturnJsonString(0, "", jarray, null);
        }
        #endregion

        #region 获取按钮详情
        /// <summary>
        /// 获取按钮详情
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetButton")]
        [ApiValidate]
        public string GetButton()
        {
            string id = Request.Querys("id");
            string programId = Request.Querys("programid");

            Business.Dictionary dictionaryBll = new Business.Dictionary();
            Business.ProgramButton buttonBll = new Business.ProgramButton();
            // A missing or invalid id yields no model. In that case the reply is given a suggested
            // Sort for the program named in the query.
            Model.ProgramButton model = buttonBll.Get(id.ToGuid());
            JObject json = model.ToJObject();
            // Every reply carries the system-button options, so the client can link a designed
            // button to a predefined one.
            json.Add("ButtonIdOptions", new Business.SystemButton().GetOptionsJArray());
            if (model == null)
            {
                json.Add("Sort", new Business.ProgramButton().GetMaxSort(programId.ToGuid()));
            }
            return Tools.GetReturnJsonString(0, "", null, json);
        }
        #endregion

        #region 保存按钮
        /// <summary>
        /// 保存按钮信息
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveButton")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string SaveButton()
        {
            string id = Request.Querys("id");
            string programId = Request.Querys("programid");
            string buttonId = Request.Forms("ButtonId");
            string buttonName = Request.Forms("ButtonName");
            string clientScript = Request.Forms("ClientScript");
            string ico = Request.Forms("Ico");
            string showType = Request.Forms("ShowType");
            string isValidateShow = Request.Forms("IsValidateShow");
            string sort = Request.Forms("Sort");
            string note = Request.Forms("Note");
            string hideCondition = Request.Forms("HideCondition");
            // A button without client script is refused before the program id is checked.
            if (clientScript.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["ButtonScriptEmpty"].Value, null, null);
            }
            if (!programId.IsGuid(out Guid programGuid))
            {
                return Tools.GetReturnJsonString(false, localizer["AppIdError"].Value, null, null);
            }
            Business.ProgramButton buttonBll = new Business.ProgramButton();
            Model.ProgramButton model = null;
            bool isAdd = false;
            if (id.IsGuid(out Guid idd))
            {
                model = buttonBll.Get(idd);
            }
            string oldVlaue = string.Empty;
            if (model == null)
            {
                isAdd = true;
                model = new Model.ProgramButton
                {
                    Id = GuidExtensions.NewGuid(),
                    ProgramId = programGuid
                };
            }
            else
            {
                oldVlaue = model.ToString();
            }
            // Linking to a system button is optional. Any value that is not a Guid clears the link
            // by storing null.
            model.ButtonId = buttonId.IsGuid(out Guid bid) ? (Guid?)bid : null;
            model.ButtonName = buttonName.Trim();
            model.ClientScript = clientScript;
            model.Ico = ico.IsNullOrWhiteSpace() ? null : ico;
            // ShowType falls back to 1 (normal button), IsValidateShow to 0 and Sort to 5.
            model.ShowType = showType.ToInt(1);
            model.IsValidateShow = isValidateShow.ToInt(0);
            model.Sort = sort.ToInt(5);
            model.Note = note.IsNullOrWhiteSpace() ? null : note;
            // HideCondition is trimmed and stored. GetData later evaluates it for each row, either
            // as SQL when it starts with "[sql]" or as a method to execute.
            model.HideCondition = hideCondition.IsNullOrWhiteSpace() ? null : hideCondition.Trim();
            if (!isAdd)
            {
                buttonBll.Update(model);
                Business.Log.Add("修改了应用程序设计按钮-" + model.ButtonName, "", Business.Log.Type.系统操作, oldVlaue, model.ToString());
            }
            else
            {
                buttonBll.Add(model);
                Business.Log.Add("添加了应用程序设计按钮-" + model.ButtonName, model.ToString(), Business.Log.Type.系统操作);
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value, null, null);
        }
        #endregion

        #region 删除
        [HttpPost("DeleteButton")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string DeleteButton()
        {
            string[] ids = Request.Forms("ids").Split(',');
            List<Model.ProgramButton> list = new List<Model.ProgramButton>();
            Business.ProgramButton buttonBllBll = new Business.ProgramButton();
            foreach (string id in ids)
            {
                Model.ProgramButton model = buttonBllBll.Get(id.ToGuid());
                if (model != null)
                {
                    list.Add(model);
                }
            }
            buttonBllBll.Delete(list.ToArray());
            Business.Log.Add("删除了应用程序设计按钮", list.Serialize(), Business.Log.Type.系统操作);

            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value, null, null); ;
        }
        #endregion 
        #endregion

        #region 应用程序设计数据验证配置

        #region 列表
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetValidList")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string GetValidList()
        {
            // Builds the validation grid. It walks from the program through its AppLibrary entry
            // to the designed form, then lists every column of the form's tables together with any
            // saved validation settings.
            string programId = Request.Querys("programid");
            Model.Program program = new Business.Program().Get(programId.ToGuid());
            if (program == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundModel"].Value, null, null);
            }
            // Each step of the chain has its own localized error, so the client can tell which
            // link is missing: no form set, entry not found, entry not a designed form, form not
            // found, or form attribute not JSON.
            if (!program.FormId.IsGuid(out Guid appLibId))
            {
                return Tools.GetReturnJsonString(false, localizer["AppNotSetForm"].Value, null, null);
            }
            Model.AppLibrary appLibrary = new Business.AppLibrary().Get(appLibId);
            if (appLibrary == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundForm"].Value, null, null);
            }
            // Here the AppLibrary entry's Code holds a form id, whereas for programs elsewhere in
            // this controller Code holds a program id.
            if (!appLibrary.Code.IsGuid(out Guid formId))
            {
                return Tools.GetReturnJsonString(false, localizer["NotDesignForm"].Value, null, null);
            }
            Model.Form formModel = new Business.Form().Get(formId);
            if (formModel == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundSetForm"].Value, null, null);
            }
            // The form's attribute text must parse as a JSON object. A parse failure is reported
            // as a localized error instead of being thrown.
            JObject formAttrJObj = null;
            try
            {
                formAttrJObj = JObject.Parse(formModel.attribute);
            }
            catch
            {
                return Tools.GetReturnJsonString(false, localizer["FormAttrNotJson"].Value, null, null);
            }
            // The connection id and the main table come from the dbConn and dbTable keys of the
            // form attribute.
            string connId = formAttrJObj.Value<string>("dbConn");
            string mainTable = formAttrJObj.Value<string>("dbTable");
            Business.DbConnection connBll = new Business.DbConnection();
            // Table names act as dictionary keys, so the main table and every subtable name must
            // be distinct. Dictionary.Add throws on a repeated key.
            Dictionary<string, List<TableField>> tables = new Dictionary<string, List<TableField>>();
            List<TableField> mainFields = connBll.GetTableFields(connId.ToGuid(), mainTable);
            tables.Add(mainTable, mainFields);
            List<Model.ProgramValidate> validates = new Business.ProgramValidate().GetAll(program.Id);
            JArray subtable = null;
            try
            {
                // A subtable value that cannot be read as an array is treated as "no subtables".
                subtable = formAttrJObj.Value<JArray>("subtable");
            }
            catch { }
            if (subtable != null)
            {
                // Each subtable entry contributes the table named in its subTable key. Entries
                // with a blank name are skipped.
                foreach (JObject item in subtable)
                {
                    string subTableName = item.Value<string>("subTable");
                    if (!subTableName.IsNullOrWhiteSpace())
                    {
                        tables.Add(subTableName, connBll.GetTableFields(connId.ToGuid(), subTableName));
                    }
                }
            }
            JArray jarray = new JArray();
            foreach (KeyValuePair<string, List<TableField>> dict in tables)
            {
                foreach (TableField field in dict.Value)
                {
                    // Saved settings are matched by table and field name, ignoring case. A column
                    // with no saved entry is shown with status 0 and validate type 0.
                    Model.ProgramValidate v = validates.Find(p => p.TableName.EqualsIgnoreCase(dict.Key) && p.FieldName.EqualsIgnoreCase(field.FieldName));
                    int validateType = v == null ? 0 : v.ValidateType;
                    int status = v == null ? 0 : v.Status;
                    JObject json = new JObject {
                    { "tableName",dict.Key },
                    { "fieldName",field.FieldName },
                    { "fieldNote",field.Comment },
                    {"status",status},
                    { "validateType",validateType }
                };
                    jarray.Add(json);
                }
            }
            // The rows go back as the array part of the reply, one per column, in dictionary
            // order: the main table's columns first, then each subtable's.
            return Tools.GetReturnJsonString(true, "", jarray, null);
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveValid")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string SaveValid()
        {
            // Receives the whole grid from GetValidList as indexed form keys and hands it to
            // ProgramValidate.Add in one call.
            string programId = Request.Querys("programid");
            if (!programId.IsGuid(out Guid prgId))
            {
                return Tools.GetReturnJsonString(false, localizer["AppIdError"].Value, null, null);
            }
            // The row count comes from the query string. A missing value gives 0, which means no
            // rows are read and an empty array is passed on.
            int rowsLength = Request.Querys("rowslength").ToInt(0);
            List<Model.ProgramValidate> list = new List<Model.ProgramValidate>();
            for (int i = 0; i < rowsLength; i++)
            {
                // Row i is posted under keys such as "0[tableName]" and "0[fieldName]", which is
                // the bracketed form encoding of an array of objects.
                string tableName = Request.Forms(i + "[tableName]");
                string fieldName = Request.Forms(i + "[fieldName]");
                string fieldNote = Request.Forms(i + "[fieldNote]");
                string status = Request.Forms(i + "[status]");
                string validateType = Request.Forms(i + "[validateType]");
                // Every row is given a new Guid, so the ids on validation records do not carry
                // over from one save to the next.
                Model.ProgramValidate v = new Model.ProgramValidate
                {
                    FieldName = fieldName,
                    FieldNote = fieldNote,
                    Id = GuidExtensions.NewGuid(),
                    ProgramId = prgId,
                    TableName = tableName,
                    ValidateType = validateType.ToInt(0),
                    Status = status.ToInt(0)
                };
                list.Add(v);
            }
            new Business.ProgramValidate().Add(list.ToArray());
            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value, null, null);
        }
        #endregion
        #endregion

        #region 应用程序设计导出
        #region 列表
        /// <summary>
        /// 列表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetExportList")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string GetExportList()
        {
            string id = Request.Querys("programid");
            Business.Dictionary dictionaryBll = new Business.Dictionary();
            // Export columns are listed with ShowType, DataType and Align resolved through their
            // dictionary groups. DataType is converted to text for the lookup.
            List<Model.ProgramExport> list = new Business.ProgramExport().GetAll(id.ToGuid());
            JArray jarray = new JArray();
            foreach (Model.ProgramExport item in list)
            {
                jarray.Add(new JObject{
                    { "Id" ,item.Id.ToString()},
                    { "Field" ,item.Field},
                    { "ShowTitle" ,item.ShowTitle},
                    { "ShowType" ,dictionaryBll.GetTitle("programdesigner_showtype",item.ShowType.ToString())},
                    { "DataType" ,dictionaryBll.GetTitle("programdesigner_exportdatatype",item.DataType.ToString())},
                    { "Align" ,dictionaryBll.GetTitle("programdesigner_algin",item.Align)},
                    { "Width" ,item.Width},
                    { "Sort" ,item.Sort},
                });
            }
            return Tools.GetReturnJsonString(0, "", jarray, null);
        }
        #endregion

        #region 获取明细
        [HttpGet("GetExport")]
        [ApiValidate]
        public string GetExport()
        {
            string id = Request.Querys("id");
            string programId = Request.Querys("programid");
            Business.Dictionary dictionaryBll = new Business.Dictionary();
            Business.ProgramExport exportBll = new Business.ProgramExport();
            // Uses the same pattern as GetField: the record, three option lists, column options
            // when the program has a connection and SQL, and a suggested Sort when the record is
            // new.
            Model.ProgramExport model = exportBll.Get(id.ToGuid());
            JObject json = model.ToJObject();
            json.Add("DataTypeOptions", dictionaryBll.GetComboxOptions("programdesigner_exportdatatype", Business.Dictionary.ValueField.GUID));
            json.Add("ShowTypeOptions", dictionaryBll.GetComboxOptions("programdesigner_showtype", Business.Dictionary.ValueField.GUID));
            json.Add("AlignOptions", dictionaryBll.GetComboxOptions("programdesigner_algin", Business.Dictionary.ValueField.GUID));

            if (programId.IsGuid(out Guid pid))
            {
                Model.Program program = new Business.Program().Get(pid);
                if (program != null && program.ConnId.IsNotEmptyGuid() && !program.SqlString.IsNullOrWhiteSpace())
                {
                    json.Add("FieldOptions", new Business.ProgramField().GetFieldOptionsJArray((Guid)program.ConnId, program.SqlString));
                }
            }
            // The pid here is whatever the IsGuid call above produced for the programid value.
            if (model == null)
            {
                json.Add("Sort", new Business.ProgramExport().GetMaxSort(pid));
            }
            return Tools.GetReturnJsonString(0, "", null, json);
        }
        #endregion

        #region 保存
        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveExport")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string SaveExport()
        {
            string id = Request.Querys("id");
            string programId = Request.Querys("programid");
            string showTitle = Request.Forms("ShowTitle");
            string field = Request.Forms("Field");
            string showType = Request.Forms("ShowType");
            string dataType = Request.Forms("DataType");
            string showFormat = Request.Forms("ShowFormat");
            string customString = Request.Forms("CustomString");
            string align = Request.Forms("Align");
            string width = Request.Forms("Width");
            string sort = Request.Forms("Sort");

            // The program id is the only required input. Field and title may be blank.
            if (!programId.IsGuid(out Guid appid))
            {
                return Tools.GetReturnJsonString(false, localizer["AppIdError"].Value, null, null);
            }
            Business.ProgramExport exportBll = new Business.ProgramExport();
            Model.ProgramExport model = null;
            bool isAdd = false;
            string oldVlaue = string.Empty;
            if (id.IsGuid(out Guid idd))
            {
                model = exportBll.Get(idd);
            }
            if (model == null)
            {
                isAdd = true;
                model = new Model.ProgramExport
                {
                    Id = GuidExtensions.NewGuid(),
                    ProgramId = appid
                };
            }
            else
            {
                oldVlaue = model.ToString();
            }
            model.Field = field;
            model.ShowTitle = showTitle.IsNullOrWhiteSpace() ? null : showTitle.Trim();
            model.Align = align;
            // Width and DataType are nullable integers here, unlike the text width on program
            // fields. Values that do not parse as integers are stored as null rather than 0.
            model.Width = width.IsInt(out int _width) ? (int?)_width : null;
            model.DataType = dataType.IsInt(out int _datatype) ? (int?)_datatype : null;
            model.ShowType = showType.ToInt(0);
            model.ShowFormat = showFormat.IsNullOrWhiteSpace() ? null : showFormat;
            model.CustomString = customString.IsNullOrWhiteSpace() ? null : customString;
            // ShowType falls back to 0 and Sort to 5.
            model.Sort = sort.ToInt(5);
            
            if (!isAdd)
            {
                exportBll.Update(model);
                Business.Log.Add("修改了应用程序设计导出-" + model.Field, "", Business.Log.Type.系统操作, oldVlaue, model.ToString());
            }
            else
            {
                exportBll.Add(model);
                Business.Log.Add("添加了应用程序设计导出-" + model.Field, model.ToString(), Business.Log.Type.系统操作);
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value, null, null);
        }
        #endregion

        #region 删除
        [HttpPost("DeleteExport")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string DeleteExport()
        {
            // Uses the same lookup-then-delete-and-log pattern as DeleteField and DeleteQuery,
            // applied to export columns.
            string[] ids = Request.Forms("ids").Split(',');
            List<Model.ProgramExport> list = new List<Model.ProgramExport>();
            Business.ProgramExport exportBll = new Business.ProgramExport();
            foreach (string id in ids)
            {
                Model.ProgramExport model = exportBll.Get(id.ToGuid());
                if (model != null)
                {
                    list.Add(model);
                }
            }
            exportBll.Delete(list.ToArray());
            Business.Log.Add("删除了应用程序设计导出", list.Serialize(), Business.Log.Type.系统操作);

            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value, null, null); ;
        } 
        #endregion 

        #region 复制应用程序显示列到导出列表中
        [HttpGet("CopyFieldToExport")]
        [ApiValidate(Url = "/system/programdesign/index")]
        public string CopyFieldToExport()
        {
            // Copies the program's display fields into export columns, carrying over title,
            // format, alignment, show type and order.
            string programId = Request.Querys("programid");
            List<Model.ProgramField> fields = new Business.ProgramField().GetAll(programId.ToGuid());
            // A program with no fields is reported as having nothing to copy, and no export call
            // is made.
            if (fields.Count == 0)
            {
                return Tools.GetReturnJsonString(false, localizer["NoCopyField"].Value, null, null);
            }
            List<Model.ProgramExport> list = new List<Model.ProgramExport>();
            Business.ProgramExport exportBll = new Business.ProgramExport();
            foreach (Model.ProgramField item in fields)
            {
                // Fields with a blank Field are skipped. These are the button column and the
                // serial-number column, which have no data column to export.
                if (!item.Field.IsNullOrWhiteSpace())
                {
                    Model.ProgramExport en = new Model.ProgramExport
                    {
                        Align = item.Align,
                        CustomString = item.CustomString,
                        DataType = 0,
                        Field = item.Field,
                        Id = GuidExtensions.NewGuid(),
                        ProgramId = item.ProgramId,
                        ShowFormat = item.ShowFormat,
                        ShowTitle = item.ShowTitle,
                        ShowType = item.ShowType,
                        Sort = item.Sort
                    };
                    list.Add(en);
                }
            }
            // The whole list is handed to DeleteAndAdd in one call. If every field was skipped, an
            // empty array is passed.
            exportBll.DeleteAndAdd(list.ToArray());
            return Tools.GetReturnJsonString(true, localizer["CopySuccessfully"].Value, null, null);
        }
        #endregion
        #endregion

        #region 应用程序运行
        /// <summary>
        /// 获取初始化数据
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetRunModel")]
        [ApiValidate]
        public string GetRunModel()
        {
            // The menu id and language are passed through to VueGetRunModel together with the
            // current user and the localizer, so the run model can be built for that menu and
            // language.
            string programId = Request.Querys("programid");
            Guid menuId = Request.Querys("menuid").ToGuid();
            string lang = Request.Querys("lang");
            // The run model bundles the program's settings, its visible fields and its buttons. A
            // null result means the program could not be resolved for running.
            Model.ProgramRun run = new Business.Program().VueGetRunModel(programId.ToGuid(), Current.GetUser(Request), menuId, localizer, lang);
            if (run == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundAppRunModel"].Value, null, null);
            }
            // The reply supplies the client with query HTML, column definitions, default order,
            // dialog size, form link, pager flag and table header. The client script is first
            // passed through Wildcard.Filter.
            JObject json = new JObject{
                { "html", run.QueryHtml },
                { "cols", run.Cols },
                { "order", run.DefaultSort},
                {"layerwidth",run.Width },
                {"layerheight",run.Height},
                { "applibraryid" ,run.FormId},
                { "ispager" ,run.IsPager},
                { "mythead",run.TableHead},
                { "script" ,Wildcard.Filter(run.ClientScript)}

            };
            return Tools.GetReturnJsonString(true, "", null, json);
        }
        /// <summary>
        /// 应用程序获取数据
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetData")]
        [ApiValidate]
        public string GetData()
        {
            string programId = Request.Querys("programid");
            // This base URL is used only by show types 8 to 10, which turn stored file values into
            // image or link markup.
            string webUrl = Request.Forms("VUE_APP_SERVER_WEBURL");
            Business.Program programBll = new Business.Program();
            // Unlike GetRunModel, this call uses an empty menu id, no localizer and "zh-CN", so it
            // needs only the data-side parts of the run model.
            Model.ProgramRun run = programBll.VueGetRunModel(programId.ToGuid(), Current.GetUser(Request), Guid.Empty, null, "zh-CN");
            if (run == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundAppRunModel"].Value, null, null);
            }
            // Page number falls back to 1 and page size to 12. The count and a cache key come back
            // from VueGetData together with the page of rows.
            int pageNumber = Request.Forms("number").ToInt(1);
            int pageSize = Request.Forms("size").ToInt(12);
            Model.User user = Current.GetUser(Request);
            DataTable data = programBll.VueGetData(run, Request, pageSize, pageNumber, out int count, out string cachekey);
            JArray rows = new JArray();
            int currentNumber = 0;
            // The button list is converted once per request and reused for every row's hide
            // checks.
            JArray buttons = run.Button_List.ToJArray();
            Business.DbConnection connBll = new Business.DbConnection();
            foreach (DataRow dr in data.Rows)
            {
                // Every row starts with its Id, so the query behind the program must return a
                // column named Id.
                JObject rowItem = new JObject { { "Id", dr["Id"].ToString() } };
                foreach (Model.ProgramField f in run.ProgramFields)
                {
                    string fieldValue = string.Empty;
                    // A field with a blank Field is a virtual column. ShowType 100 produces the
                    // operation buttons and ShowType 1 the serial number; any other show type adds
                    // nothing to the row.
                    if (f.Field.IsNullOrWhiteSpace())
                    {
                        // The ContainsKey check builds the buttons object only once per row. With
                        // two button columns, the second would add nothing.
                        if (f.ShowType == 100 && !rowItem.ContainsKey("Opation"))
                        {
                            JArray showButtons = new JArray();
                            foreach (JToken btnitem in buttons)
                            {
                                // A button is shown unless its hideCondition says otherwise. An
                                // empty condition always shows it.
                                string hideCondition = btnitem.Value<string>("hideCondition");
                                string btnId = btnitem.Value<string>("id");
                                if (hideCondition.IsNullOrWhiteSpace())
                                {
                                    showButtons.Add(btnId);
                                    continue;
                                }
                                bool isHide = false;
                                // A condition starting with "[sql]" (in any case) is run as a
                                // query, and the button is hidden when that query returns at least
                                // one row.
                                if (hideCondition.StartsWith("[sql]", StringComparison.CurrentCultureIgnoreCase))
                                {
                                    // Substring(5) removes the five-character prefix. For example,
                                    // "[sql]select 1 from t" becomes "select 1 from t". The text
                                    // is then filtered with the current user only, not the row,
                                    // before it is run.
                                    string sql =hideCondition.Substring(5).Filter(user).FilterSelectSql();
                                    try
                                    {
                                        // The query runs on the program's own connection
                                        // (run.ConnId), not on a form connection.
                                        DataTable hidesql = connBll.GetDataTable(run.ConnId, sql);
                                        isHide = hidesql.Rows.Count > 0;
                                    }
                                    catch(Exception ex)
                                    {
                                        // A failing hide query hides the button and is logged, so
                                        // an error never exposes a button that might have been
                                        // meant to be hidden.
                                        isHide = true;
                                        Business.Log.Add(ex, "判断应用程序设计列表按钮隐藏sql错误-" + ex.Message);
                                    }
                                }
                                else
                                {
                                    // Any other condition is treated as a method to execute, with
                                    // the current DataRow as its single argument.
                                    var (__result, __error) = Utility.Tools.ExecuteMethod(hideCondition, new object[] { dr});
                                    if (__error == null)
                                    {
                                        string result = __result.ToString();
                                        // The method hides the button when its result, as text, is
                                        // "1" or "true" in any case. Any other result shows it.
                                        isHide = "1".Equals(result) || "true".EqualsIgnoreCase(result);
                                    }
                                    else
                                    {
                                        // As with SQL, a failing method hides the button and logs
                                        // the error.
                                        isHide = true;
                                        Business.Log.Add(__error, "判断应用程序设计列表按钮隐藏方法错误-" + __error.Message);
                                    }
                                }
                                    
                                if (!isHide)
                                {
                                    showButtons.Add(btnId);
                                }
                            }
                            // The visible button ids are sent under the key "Opation" for the
                            // client to render.
                            rowItem.Add("Opation", new JObject { { "buttons", showButtons } });
                        }
                        else if (f.ShowType == 1)
                        {
                            // Serial numbers continue across pages. For example, page 3 with size
                            // 12 gives the third row (currentNumber 2) the number (3-1)*12+1+2 =
                            // 27.
                            int rowsNumber = (pageNumber - 1) * pageSize + 1 + currentNumber;
                            fieldValue = rowsNumber.ToString();
                            rowItem.Add("RowSerialNumber", fieldValue);
                        }
                    }
                    else
                    {
                        // A configured field that the query does not return yields an empty string
                        // instead of throwing.
                        fieldValue = data.Columns.Contains(f.Field) ? dr[f.Field].ToString() : "";
                        // Show types 0, 1 and 100 use the raw value. Empty values are never
                        // formatted. Show type codes with no case below also keep the raw value.
                        if (f.ShowType.NotIn(0,1,100) && !fieldValue.IsNullOrWhiteSpace())
                        {
                            switch (f.ShowType)
                            {
                                // Case 2 formats date-times with ShowFormat, or with "yyyy-MM-dd
                                // HH:mm:ss" when no format is set. Values that do not parse as
                                // dates stay unchanged.
                                case 2:
                                    if (fieldValue.IsDateTime(out DateTime tempDateTime))
                                    {
                                        fieldValue =tempDateTime.ToString(f.ShowFormat.IsNullOrWhiteSpace()?"yyyy-MM-dd HH:mm:ss":f.ShowFormat);
                                    }
                                    break;
                                // Case 3 formats numbers only when a format is set. For example,
                                // with "0.00", a stored 12.5 becomes 12.50.
                                case 3:
                                    if (!f.ShowFormat.IsNullOrWhiteSpace())
                                    {
                                        fieldValue = fieldValue.ToDecimal().ToString(f.ShowFormat);
                                    }
                                    break;
                                // Cases 4, 5 and 7 replace stored ids with dictionary titles,
                                // organization names and user names, each through a new Business
                                // object per value.
                                case 4:
                                    fieldValue = new Business.Dictionary().GetTitles(fieldValue);
                                    break;
                                case 5:
                                    fieldValue = new Business.Organize().GetNames(fieldValue);
                                    break;
                                // Case 6 ignores the stored value and renders CustomString,
                                // filtered with the current user and this row.
                                case 6:
                                    fieldValue = f.CustomString.Filter(user, dr);
                                    break;
                                case 7:
                                    fieldValue = new Business.User().GetNames(fieldValue);
                                    break;
                                // Cases 8 to 10 render file values with the client's base URL.
                                // Case 8 passes ShowFormat as well, and cases 9 and 10 differ only
                                // in their first flag.
                                case 8:
                                    fieldValue = fieldValue.ToVueFilesImgString(webUrl, f.ShowFormat);
                                    break;
                                case 9:
                                    fieldValue = fieldValue.ToVueFilesShowString(true, true, webUrl);
                                    break;
                                case 10:
                                    fieldValue = fieldValue.ToVueFilesShowString(false, true, webUrl);
                                    break;
                            }
                        }
                        // The value is written under the field name, so a later field with the
                        // same name overwrites an earlier one in the row.
                        rowItem[f.Field] = fieldValue;
                    }
                }
                // The counter is advanced only after every field of the row is built, so serial
                // numbers start at 0 within the page.
                currentNumber++;
                rows.Add(rowItem);
            }
            // The cache key from VueGetData is sent back beside total and rows.
            JObject json = new JObject { { "total", count }, { "cachekey", cachekey } };
            json.Add("rows", rows);
            return Tools.GetReturnJsonString(true, "", null, json);
        }
        #endregion

        #region 删除表单数据
        /// <summary>
        /// Deletes form data rows through the program's designed form. It is authorised by a button
        /// URL rather than by the designer page URL used by the design actions.
        /// </summary>
        [HttpPost("RemoveData")]
        [ApiValidate(ButtonUrl = "/ProgramDesign/RemoveData")]
        public string RemoveData()
        {
            string programId = Request.Querys("programid");
            if (!programId.IsGuid(out Guid appid))
            {
                return Tools.GetReturnJsonString(false, localizer["AppIdError"].Value, null, null);
            }
            Business.Program programBll = new Business.Program();
            // This uses GetRunModel, not VueGetRunModel, because only the form link, edit event
            // and name are needed here.
            Model.ProgramRun run = programBll.GetRunModel(appid);
            if (run == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundAppRunModel"].Value, null, null);
            }
            // The route to the form is the same as in GetValidList: FormId leads to an AppLibrary
            // entry, and its Code holds the form id. Each missing link returns its own message.
            if (!run.FormId.IsGuid(out Guid appLibId))
            {
                return Tools.GetReturnJsonString(false, localizer["AppNotSetForm"].Value, null, null);
            }
            Model.AppLibrary appLib = new Business.AppLibrary().Get(appLibId);
            if (appLib == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundApplibrary"].Value, null, null);
            }
            if (!appLib.Code.IsGuid(out Guid formId))
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundFormId"].Value, null, null);
            }
            // The ids are the data-row keys posted by the list. A blank value is refused before
            // anything is deleted.
            string ids = Request.Forms("ids");
            if (ids.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["NotDeleteData"].Value, null, null);
            }
            List<string> results = new List<string>();
            // Each id is deleted on its own, and its result is kept. A result of "1" means that
            // row was deleted; any other text is an error message.
            foreach (string id in ids.Split(','))
            {
                results.Add(new Business.Form().DeleteFormData(formId, id, run, localizer, false));
            }
            // A configured edit event runs once after all deletions, not once per row. It receives
            // the program id, all ids as one comma-separated string, and EditModel 2.
            if (!run.EditEvents.IsNullOrWhiteSpace())
            {
                Dictionary<string, object> dict = new Dictionary<string, object> { 
                    { "ProgramId",appid},
                    { "InstanceId",ids},
                    {"EditModel",2 }
                };
                var res = Utility.Tools.ExecuteMethod(run.EditEvents.Trim(), new object[] { dict });

                // A failing edit event is only logged and does not change the reply, which depends
                // on the delete results alone.
                if (res.Item2 != null)
                {
                    Business.Log.Add(res.Item2, $"执行应用程序设计数据删除后事件发生错误-{appid}-{run.Name}-{run.EditEvents}");
                }
            }
            // The log records the program name and id, the serialized per-row results and the
            // posted ids.
            Business.Log.Add("删除了表单数据 应用名称：" + run.Name + " 应用ID：" + run.Id.ToString(), Newtonsoft.Json.JsonConvert.SerializeObject(results), Business.Log.Type.数据操作, "", "", "ID：" + ids);
            // Success requires every row to report "1". Splitting a non-blank string always yields
            // at least one part, so results is never empty at this point.
            if (results.Count > 0 && results.All(r => "1".Equals(r)))
            {
                return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value, null, null);
            }
            // On failure, the first error text from the rows is sent to the client.
            return Tools.GetReturnJsonString(false, results.Count > 0 ? results.First(r => !"1".Equals(r)) : localizer["DeleteFailed"].Value, null, null);
        }
        #endregion

        #region 根据选择的id获取文本
        /// <summary>
        /// 根据选择的id获取文本
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetSelectdivTitle")]
        [ApiValidate]
        public string GetSelectdivTitle()
        {
            // Resolves stored values to display titles for a selection control. The AppLibrary
            // entry named by appid must point at a program through its Code.
            string appId = Request.Querys("appid");
            if (!appId.IsGuid(out Guid appGuid))
            {
                return Tools.GetReturnJsonString(false, string.Empty, null, null);
            }
            Model.AppLibrary lib = new Business.AppLibrary().Get(appGuid);
            // A missing entry, or a Code that does not parse as a Guid, returns an empty message
            // with the false flag.
            if (lib == null || lib.Code.IsNullOrWhiteSpace() || !lib.Code.IsGuid(out Guid programId))
            {
                return Tools.GetReturnJsonString(false, string.Empty, null, null);
            }
            string __titlefield = Request.Forms("titlefield");
            string __valuefield = Request.Forms("valuefield");
            string __values = Request.Forms("values");
            // GetTitles receives the stored values plus the value and title column names posted by
            // the client, and looks them up through the program's data.
            string titles = new Business.Program().GetTitles(__values, __valuefield, __titlefield, programId);
            // The titles travel in the message slot of the reply, with the flag set to false.
            return Tools.GetReturnJsonString(false, titles, null, null);
        }
        #endregion

        #region 导入数据
        [HttpPost("Import")]
        [ApiValidate]
        public string Import()
        {
            // The program id and the encrypted, comma-separated file list both come from the form.
            // If either is missing, the same no-file message is returned.
            string programId = Request.Forms("programid");
            string __files = Request.Forms("files");
            if (!programId.IsGuid(out Guid prgId) || __files.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["NoSelectImportFile"].Value, null, null);
            }
            // The run model supplies the connection and the fields whose titles are matched
            // against spreadsheet headers.
            Model.ProgramRun run = new Business.Program().GetRunModel(prgId);
            if (run == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundAppRunModel"].Value, null, null);
            }
            // The run connection is the starting value. It is replaced by the first form table's
            // connection when the form can be resolved.
            Guid connId = run.ConnId;
            string tableName = string.Empty;
            string tablePrimaryKey = string.Empty;
            // A program with no form link returns the no-file message, even though files were
            // posted.
            if (run.FormId.IsNullOrWhiteSpace() || !run.FormId.IsGuid(out Guid fromId))
            {
                return Tools.GetReturnJsonString(false, localizer["NoSelectImportFile"].Value, null, null);
            }
            Model.AppLibrary libraryModel = new Business.AppLibrary().Get(fromId);
            if (libraryModel != null && libraryModel.Code.IsGuid(out Guid formId))
            {
                // Only the first table returned by GetFormTables is imported. Item1 is its
                // connection, Item2 its name and Item4 its primary key; the other tuple items are
                // not used here.
                List<(Guid, string, int, string, string)> tables = new Business.Form().GetFormTables(formId, true);
                if (tables.Count > 0)
                {
                    connId = tables[0].Item1;
                    tableName = tables[0].Item2;
                    tablePrimaryKey = tables[0].Item4;
                }
            }
            // Without a resolved table there is nowhere to insert, so the import stops before any
            // file is read.
            if (tableName.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["NotSetTableName"].Value, null, null);
            }
            // Spreadsheet columns are mapped through these fields. A program with no fields cannot
            // map anything and is rejected.
            List<Model.ProgramField> fields = run.ProgramFields;
            if (fields.Count == 0)
            {
                return Tools.GetReturnJsonString(false, localizer["FormAttrNotJson"].Value, null, null);
            }
            
            Business.DbConnection connBll = new Business.DbConnection();
            bool importResult = true;
            // Each file is handled on its own. One failing import marks the overall result as
            // failed, but the remaining files are still imported.
            foreach (string file in __files.Split(','))
            {
                // Each entry is DES-decrypted into a path relative to Config.FilePath.
                string filePath = Config.FilePath + file.DESDecrypt();
                // The resolved path must stay under Config.FilePath and exist on disk. A file that
                // fails either check is skipped without changing importResult.
                if (IsInsideFolder(Config.FilePath, filePath) && System.IO.File.Exists(filePath))
                {
                    // The sheet is read into a DataTable whose column names come from the sheet's
                    // headers. These names are matched against the fields below.
                    DataTable dataTable = NPOIHelper.ReadToDataTable(filePath, 1);
                    if (!tablePrimaryKey.IsNullOrWhiteSpace())
                    {
                        // A primary key is generated only when the key column is not an identity
                        // column and its type is uniqueidentifier, a char-based type or uuid.
                        // Other key types are left to the sheet or the database.
                        TableField tablePrimaryKeyField = connBll.GetTableFields(connId, tableName).Where(p => p.FieldName.EqualsIgnoreCase(tablePrimaryKey)).FirstOrDefault();
                        if (tablePrimaryKeyField != null && !tablePrimaryKeyField.IsIdentity)
                        {
                            // Every row gets a new Guid in a key column added under the key's
                            // name. For char-based columns, that Guid is stored as text.
                            if ("uniqueidentifier".EqualsIgnoreCase(tablePrimaryKeyField.Type) || tablePrimaryKeyField.Type.ContainsIgnoreCase("char") || "uuid".EqualsIgnoreCase(tablePrimaryKeyField.Type))
                            {
                                dataTable.Columns.Add(tablePrimaryKey);
                                foreach (DataRow prir in dataTable.Rows)
                                {
                                    prir[tablePrimaryKey] = Guid.NewGuid();
                                }
                            }
                        }
                    }
                    // Only columns that map to a program field are inserted. Unmatched sheet
                    // columns stay in the DataTable but are left out of the insert list.
                    List<string> insertColumns = new List<string>();
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        // A header matches a field when it equals the field's trimmed title or its
                        // Field name, ignoring case. The first matching field wins.
                        Model.ProgramField fieldModel = fields.Where(p => (!p.ShowTitle.IsNullOrWhiteSpace() && column.ColumnName.EqualsIgnoreCase(p.ShowTitle.Trim())) || column.ColumnName.EqualsIgnoreCase(p.Field)).FirstOrDefault();
                        if (fieldModel != null)
                        {
                            // The column is renamed to the database field, so the insert can
                            // address it by name.
                            column.ColumnName = fieldModel.Field;
                            insertColumns.Add(fieldModel.Field);
                        }
                    }
                    // The key always leads the insert list, even when no header maps to it.
                    if (!insertColumns.Contains(tablePrimaryKey))
                    {
                        insertColumns.Insert(0, tablePrimaryKey);
                    }
                    // Distinct removes repeats that arise when two headers map to the same field.
                    if (!connBll.ImportData(dataTable, connId, insertColumns.Distinct().ToList(), tableName,tablePrimaryKey))
                    {
                        importResult = false;
                    }
                }
            }
            // The reply reports success only when every imported file succeeded. If every file was
            // skipped, it still reports success.
            return Tools.GetReturnJsonString(importResult, importResult ? localizer["ImportSuccess"].Value : localizer["ImportError"].Value, null, null);
        }

        /// <summary>
        /// Reports whether filePath, once fully resolved, lies inside basePath. Import uses it to
        /// keep decrypted relative paths from leaving the upload folder.
        /// </summary>
        private static bool IsInsideFolder(string basePath, string filePath)
        {
            try
            {
                // An empty base path is resolved as the current directory. GetFullPath also
                // collapses ".." segments, so "files/../x" is checked by where it really points.
                string fullBase = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
                // A trailing separator is added so that prefix matching respects folder
                // boundaries. Without it, a base of /data/files would also accept
                // /data/files2/a.xlsx.
                if (!fullBase.EndsWith(Path.DirectorySeparatorChar.ToString()) && !fullBase.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
                {
                    fullBase += Path.DirectorySeparatorChar;
                }
                string fullFile = Path.GetFullPath(filePath);
                // Paths are compared ignoring case where the separator is a backslash (Windows),
                // and exactly elsewhere.
                StringComparison comparison = Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
                return fullFile.StartsWith(fullBase, comparison);
            }
            catch (Exception)
            {
                // Any path that GetFullPath cannot resolve is treated as outside the folder, so
                // the file is skipped.
                return false;
            }
        }
        #endregion
    }
}
