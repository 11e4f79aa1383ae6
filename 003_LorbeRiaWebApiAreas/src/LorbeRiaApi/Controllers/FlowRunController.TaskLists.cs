/*
 * Serves the signed-in user's workflow task lists: pending, batch pending, completed, started by
 * the user and entrusted tasks, plus the opinions solicited under one task and a password check.
 * Each list endpoint reads filter, paging and sort fields from the posted form and falls back to a
 * default sort when none is given. It then asks a new Business.FlowTask for a DataTable page and a
 * total count, and maps every row to a JObject with display text and button captions. The pages
 * are wrapped as {total, rows} and returned through Tools.GetReturnJsonString with code 0. The
 * user id given to each business query comes from Current for the request, not from the form.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers {
    /// <summary>
    /// 流程
    /// </summary>
    public partial class FlowRunController : ControllerBase {

        /// <summary>
        /// 获取征求意见
        /// </summary>
        [HttpGet("GetSolicitOpinion")]
        [ApiValidate]
        public string GetSolicitOpinion() {
            // taskid must parse as a Guid or the call stops at once; serverurl is only passed on
            // to build the attachment display string.
            string taskidstr = Request.Querys("taskid");
            string serverurl = Request.Querys("serverurl");
            if (!taskidstr.IsGuid(out Guid taskid)) {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["TaskIdError"].Value, null);
            }

            var taskBus = new Business.FlowTask();
            // Get returns null for an unknown id, and that is reported as NotFoundCurrentTask
            // rather than as an empty list.
            var taskModel = taskBus.Get(taskid);
            if (taskModel == null) {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["NotFoundCurrentTask"].Value, null);
            }

            // Only the receiver of the task may see the opinions solicited from it, so any other
            // signed-in user gets an error even when the task exists.
            if (taskModel.ReceiveId != Current.GetUserId(Request)) {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["CannotViewSolicitOpinion"].Value, null);
            }

            // Solicited opinions are the tasks in the same group whose PrevId points at this task
            // and whose TaskType is 11; other tasks that follow this one are left out.
            List<Model.FlowTask> list = taskBus.GetListByGroupId(taskModel.GroupId).FindAll(p => p.PrevId == taskModel.Id && p.TaskType == 11);
            var arr = new JArray();
            // Rows are sorted by CompletedTime1 newest first, then by ReceiveTime ascending;
            // isReturn is 1 only when the item's Status is 2, and 0 for every other status.
            foreach (var item in list.OrderByDescending(p => p.CompletedTime1).ThenBy(p => p.ReceiveTime)) {
                arr.Add(new JObject() {
                    { "id",item.Id},
                    { "name",item.ReceiveName},
                    { "sendTime",item.ReceiveTime.ToShortDateTimeString()},
                    { "isReturn",item.Status==2?1:0},
                    { "returnTime",item.CompletedTime1.ToShortDateTimeString()},
                    { "returnContent",item.Comments},
                    { "returnFiles",item.Attachment.ToVueFilesShowString(isedit:false,ishttp:true,serverurl:serverurl)}

                });
            }
            // Unlike the paged lists below, the array goes in the third argument and no total is
            // sent.
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", arr, null);
        }


        /// <summary>
        /// 验证密码
        /// </summary>
        [HttpPost("ValidPass")]
        [ApiValidate]
        public string ValidPass() {
            string pass = Request.Forms("pass");
            // A missing user, a blank password and a wrong password all return the same
            // PasswordError message, so the caller cannot tell these cases apart.
            var user = Current.GetUser(Request);
            var userBus = new Business.User();
            // The password is trimmed and passed with the user's id to GetMD5Password, and the
            // result must equal the stored Password exactly.
            if (user == null || pass.IsNullOrWhiteSpace() || !userBus.GetMD5Password(user.Id, pass.Trim()).Equals(user.Password)) {
                return LorbeRiaCommon.Tools.GetReturnJsonString(false, localizer["PasswordError"].Value, null);
            }

            return LorbeRiaCommon.Tools.GetReturnJsonString(true, "", null);
        }

        /// <summary>
        /// 获取待办事宜
        /// </summary>
        [HttpPost("GetWait")]
        [ApiValidate]
        public string GetWait() {
            // Filters and paging come from the form body, while ismobile alone is read from the
            // query string and is true only for the exact value "1".
            string title = StringExtensions.Forms(Request, "title");
            string flow = StringExtensions.Forms(Request, "flow");
            string date1 = StringExtensions.Forms(Request, "date1");
            string date2 = StringExtensions.Forms(Request, "date2");
            // A missing or non-numeric number or size becomes int.MinValue and is handed as is to
            // GetWaitTask.
            int number = StringExtensions.ToInt(StringExtensions.Forms(Request, "number"), int.MinValue);
            int size = StringExtensions.ToInt(StringExtensions.Forms(Request, "size"), int.MinValue);
            string order = StringExtensions.Forms(Request, "order");
            var ismobile = "1".Equals(StringExtensions.Querys(Request, "ismobile"));

            Guid userid = Current.GetUserId(Request);

            // A blank order falls back to newest received first; a supplied order is passed to
            // GetWaitTask unchanged.
            if (StringExtensions.IsNullOrWhiteSpace(order)) {
                order = "ReceiveTime DESC";
            }

            var taskBus = new Business.FlowTask();
            DataTable dt;
            dt = taskBus.GetWaitTask(size, number, userid, flow, title, date1, date2, order, out int total);

            JArray arr = new JArray();
            foreach (DataRow r in dt.Rows) {
                //状态判断
                string status = ismobile ? "" : "<span class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["Normal"].Value + "</span>";
                if (r["CompletedTime"].ToString().IsDateTime(out DateTime time)) {
                    var now = DateExtensions.Now;
                    // Once the deadline has passed the row shows Overdue, and the desktop version
                    // puts the required completion time in the tooltip.
                    if (now > time) {
                        status = ismobile ? "<span class=\"roadui_new_red\">" + localizer["Overdue"].Value + "</span>" : "<span title='" + localizer["RequiredCompletionTime"].Value + time.ToString("yyyy-MM-dd HH:mm") + "' class=\"roadui_liststatus roadui_liststatusovertime\">" + localizer["Overdue"].Value + "</span>";
                    } else if ((time - now).Days < 3) {
                        // The countdown applies when fewer than three whole days remain. With 2
                        // days 5 hours left, Days is 2 and the floor of TotalDays is 2, so the
                        // label is 2 plus the Day text. With 7 hours left, day is 0, so the label
                        // is the Hours value 7 plus the Hour text.
                        var day = Math.Floor((time - now).TotalDays);
                        string v = day == 0 ? (time - now).Hours.ToString() + localizer["Hour"].Value : day.ToString() + localizer["Day"].Value;
                        status = ismobile ? "<span class=\"roadui_new_warning\">" + v + localizer["Expire"].Value + "</span>" : "<span title='" + localizer["RequiredCompletionTime"].Value + time.ToString("yyyy-MM-dd HH:mm") + "' class=\"roadui_liststatus roadui_liststatuswarning\">" + v + localizer["Expire"].Value + "</span>";
                    } else {
                        // A deadline three or more whole days away, for example 3 days 1 hour
                        // where Days is 3, shows Normal on desktop and nothing on mobile.
                        status = ismobile ? "" : "<span title='" + localizer["RequiredCompletionTime"].Value + time.ToString("yyyy-MM-dd HH:mm") + "' class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["Normal"].Value + "</span>";
                    }
                }


                // Handle and Process are always offered; Nullify is added only when IsDelete
                // returns true for the row's task id.
                var bts = new JArray { localizer["Handle"].Value, localizer["Process"].Value };
                if (taskBus.IsDelete(r["Id"].ToString().ToGuid())) {
                    bts.Add(localizer["Nullify"].Value);
                }

                // A non-empty task type title is put before the Title as a highlighted span, so
                // Title may carry HTML as well as text.
                string type = taskBus.GetTaskTypeTitle(r["TaskType"].ToString().ToInt(int.MinValue), localizer);
                string typeshow = type.IsNullOrWhiteSpace() ? string.Empty : "<span class=\"roadui_new\">" + type + "</span>";

                // CompletedTime carries the status HTML built above rather than a date, and
                // Opation wraps the button captions under a buttons key.
                var obj = new JObject {
                    { "Id", r["Id"].ToString()},
                    { "FlowId", r["FlowId"].ToString()},
                    { "StepId", r["StepId"].ToString()},
                    { "GroupId",r["GroupId"].ToString()},
                    { "InstanceId", r["InstanceId"].ToString() },
                    { "Title", typeshow + r["Title"].ToString() },
                    { "FlowName", r["FlowName"].ToString() },
                    { "StepName",  r["StepName"].ToString()},
                    { "SenderName", r["SenderName"].ToString() },
                    { "ReceiveTime",  r["ReceiveTime"].ToString().ToDateTime().ToShortDateTimeString()},
                    { "CompletedTime", status },
                    { "Opation", new JObject{{"buttons", bts}}
                      }
            };
                arr.Add(obj);
            }

            // The response pairs the total from GetWaitTask's out parameter with this page's rows.
            var json = new JObject { { "total", total } };
            json.Add("rows", arr);

            // Paged lists pass null as the third argument and the {total, rows} object as the
            // fourth.
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, json);
        }


        /// <summary>
        /// 获取已办结办理
        /// </summary>
        [HttpPost("GetCompleted")]
        [ApiValidate]
        public string GetCompleted() {
            string title = StringExtensions.Forms(Request, "title");
            string flow = StringExtensions.Forms(Request, "flow");
            string date1 = StringExtensions.Forms(Request, "date1");
            string date2 = StringExtensions.Forms(Request, "date2");
            int number = StringExtensions.ToInt(StringExtensions.Forms(Request, "number"), int.MinValue);
            int size = StringExtensions.ToInt(StringExtensions.Forms(Request, "size"), int.MinValue);
            string order = StringExtensions.Forms(Request, "order");

            Guid userid = Current.GetUserId(Request);

            if (StringExtensions.IsNullOrWhiteSpace(order)) {
                // Completed tasks default to the most recently completed first.
                order = "CompletedTime1 DESC";
            }

            var taskBus = new Business.FlowTask();
            DataTable dt;
            dt = taskBus.GetCompletedTask(size, number, userid, flow, title, date1, date2, order, out int total);

            JArray arr = new JArray();
            foreach (DataRow r in dt.Rows) {

                // Completed rows start with Form and Process, where the pending list offers Handle
                // and Process.
                var bts = new JArray { localizer["Form"].Value, localizer["Process"].Value };
                //可催办
                bool isHasten = taskBus.IsHasten(r["Id"].ToString().ToGuid(), out bool isWithdraw);
                // IsHasten returns whether urging is offered and reports through isWithdraw
                // whether withdrawal is offered. Withdraw is added before Urging, so when both
                // hold the buttons are Form, Process, Withdraw, Urging.
                if (isWithdraw) {
                    bts.Add(localizer["Withdraw"].Value);
                }
                if (isHasten) {
                    bts.Add(localizer["Urging"].Value);
                }

                // CompletedTime1 becomes an empty string when it does not parse as a date, while
                // ReceiveTime is always parsed and reformatted.
                var obj = new JObject {
                                { "Id", r["Id"].ToString()},
                                { "FlowId", r["FlowId"].ToString()},
                                { "StepId", r["StepId"].ToString()},
                                { "GroupId",r["GroupId"].ToString()},
                                { "Title", r["Title"].ToString() },
                                { "InstanceId", r["InstanceId"].ToString()},
                                { "FlowName", r["FlowName"].ToString() },
                                { "StepName", r["StepName"].ToString() },
                                { "SenderName", r["SenderName"].ToString() },
                                { "ReceiveTime", r["ReceiveTime"].ToString().ToDateTime().ToShortDateTimeString()},
                                { "CompletedTime1",r["CompletedTime1"].ToString().IsDateTime(out DateTime date)  ? date.ToShortDateTimeString() :string.Empty },
                                { "Opation", new JObject{ {"buttons", bts }} }
                            };
                arr.Add(obj);
            }

            var json = new JObject { { "total", total } };
            json.Add("rows", arr);

            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 获取批处理待办事宜
        /// </summary>
        [HttpPost("GetWaitBatch")]
        [ApiValidate]
        public string GetWaitBatch() {
            // Takes the same inputs as GetWait, but there is no ismobile switch, so status is
            // always the desktop HTML.
            string title = StringExtensions.Forms(Request, "title");
            string flow = StringExtensions.Forms(Request, "flow");
            string date1 = StringExtensions.Forms(Request, "date1");
            string date2 = StringExtensions.Forms(Request, "date2");
            int number = StringExtensions.ToInt(StringExtensions.Forms(Request, "number"), int.MinValue);
            int size = StringExtensions.ToInt(StringExtensions.Forms(Request, "size"), int.MinValue);
            string order = StringExtensions.Forms(Request, "order");

            Guid userid = Current.GetUserId(Request);

            if (StringExtensions.IsNullOrWhiteSpace(order)) {
                order = "ReceiveTime DESC";
            }

            var taskBus = new Business.FlowTask();
            DataTable dt;
            // The trailing 1 is an extra argument to GetWaitTask that GetWait does not pass; the
            // status and button logic that follows matches GetWait's desktop path.
            dt = taskBus.GetWaitTask(size, number, userid, flow, title, date1, date2, order, out int total, 1);

            JArray arr = new JArray();
            foreach (DataRow r in dt.Rows) {
                //状态判断
                string status = "<span class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["Normal"].Value + "</span>";
                if (r["CompletedTime"].ToString().IsDateTime(out DateTime time)) {
                    var now = DateExtensions.Now;
                    if (now > time) {
                        status = "<span title='" + localizer["RequiredCompletionTime"].Value + time.ToString("yyyy-MM-dd HH:mm") + "' class=\"roadui_liststatus roadui_liststatusovertime\">" + localizer["Overdue"].Value + "</span>";
                    } else if ((time - now).Days < 3) {
                        var day = Math.Floor((time - now).TotalDays);
                        string v = day == 0 ? (time - now).Hours.ToString() + localizer["Hour"].Value : day.ToString() + localizer["Day"].Value;
                        status = "<span title='" + localizer["RequiredCompletionTime"].Value + time.ToString("yyyy-MM-dd HH:mm") + "' class=\"roadui_liststatus roadui_liststatuswarning\">" + v + localizer["Expire"].Value + "</span>";
                    } else {
                        status = "<span title='" + localizer["RequiredCompletionTime"].Value + time.ToString("yyyy-MM-dd HH:mm") + "' class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["Normal"].Value + "</span>";
                    }
                }


                var bts = new JArray { localizer["Handle"].Value, localizer["Process"].Value };
                if (taskBus.IsDelete(r["Id"].ToString().ToGuid())) {
                    bts.Add(localizer["Nullify"].Value);
                }
                string type = taskBus.GetTaskTypeTitle(r["TaskType"].ToString().ToInt(int.MinValue), localizer);
                string typeshow = type.IsNullOrWhiteSpace() ? string.Empty : "<span class=\"roadui_new\">" + type + "</span>";
                // Unlike GetWait, ReceiveTime is sent as the raw DataRow text, not reformatted
                // with ToShortDateTimeString.
                var obj = new JObject {
                    { "Id", r["Id"].ToString()},
                    { "FlowId", r["FlowId"].ToString()},
                    { "StepId", r["StepId"].ToString()},
                    { "GroupId",r["GroupId"].ToString()},
                    { "InstanceId", r["InstanceId"].ToString() },
                    { "Title", typeshow + r["Title"].ToString() },
                    { "FlowName", r["FlowName"].ToString() },
                    { "StepName",  r["StepName"].ToString()},
                    { "SenderName", r["SenderName"].ToString() },
                    { "ReceiveTime", r["ReceiveTime"].ToString()},
                    { "CompletedTime", status },
                    { "Opation", new JObject{ {"buttons", bts}} }
                };
                arr.Add(obj);
            }

            var json = new JObject { { "total", total } };
            json.Add("rows", arr);

            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, json);
        }


        /// <summary>
        /// 获取我发起的流程
        /// </summary>
        [HttpPost("GetMyStart")]
        [ApiValidate]
        public string GetMyStart() {
            string title = StringExtensions.Forms(Request, "title");
            string flow = StringExtensions.Forms(Request, "flow");
            string date1 = StringExtensions.Forms(Request, "date1");
            string date2 = StringExtensions.Forms(Request, "date2");
            // status is an extra filter that only this endpoint reads and passes to
            // GetMyStartList; the rows get no buttons.
            string status = StringExtensions.Forms(Request, "status");
            int number = StringExtensions.ToInt(StringExtensions.Forms(Request, "number"), int.MinValue);
            int size = StringExtensions.ToInt(StringExtensions.Forms(Request, "size"), int.MinValue);
            string order = StringExtensions.Forms(Request, "order");

            Guid userid = Current.GetUserId(Request);

            if (StringExtensions.IsNullOrWhiteSpace(order)) {
                order = "ReceiveTime DESC";
            }

            var taskBus = new Business.FlowTask();
            DataTable dt;

            dt = taskBus.GetMyStartList(size, number, userid, flow, title, date1, date2, status, order, out int total);

            JArray arr = new JArray();
            foreach (DataRow r in dt.Rows) {
                // A blank CurrentStepName is shown as a Completed label, otherwise the current
                // step name is shown; Opation is an empty string rather than a button object.
                var obj = new JObject {
                    { "Id", r["Id"].ToString()},
                    { "FlowId", r["FlowId"].ToString()},
                    { "StepId", r["StepId"].ToString()},
                    { "GroupId",r["GroupId"].ToString()},
                    { "Title", r["Title"].ToString() },
                    { "InstanceId", r["InstanceId"].ToString()},
                    { "FlowName", r["FlowName"].ToString() },
                    { "ReceiveTime", r["ReceiveTime"].ToString().ToDateTime().ToShortDateTimeString()},
                    { "StepName",  r["CurrentStepName"].ToString().IsNullOrWhiteSpace() ? "<span class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["Completed"].Value + "</span>"  : r["CurrentStepName"].ToString()},
                    { "Opation", ""}
            };
                arr.Add(obj);
            }

            var json = new JObject { { "total", total } };
            json.Add("rows", arr);

            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, json);
        }


        /// <summary>
        /// 获取我委托的流程
        /// </summary>
        [HttpPost("GetMyEntrust")]
        [ApiValidate]
        public string GetMyEntrust() {
            string title = StringExtensions.Forms(Request, "title");
            string flow = StringExtensions.Forms(Request, "flow");
            string date1 = StringExtensions.Forms(Request, "date1");
            string date2 = StringExtensions.Forms(Request, "date2");
            int number = StringExtensions.ToInt(StringExtensions.Forms(Request, "number"), int.MinValue);
            int size = StringExtensions.ToInt(StringExtensions.Forms(Request, "size"), int.MinValue);
            string order = StringExtensions.Forms(Request, "order");

            Guid userid = Current.GetUserId(Request);

            if (StringExtensions.IsNullOrWhiteSpace(order)) {
                // Entrusted tasks default to newest received first, like the pending list.
                order = "ReceiveTime DESC";
            }

            var taskBus = new Business.FlowTask();
            DataTable dt;
            dt = taskBus.GetEntrustTask(size, number, userid, flow, title, date1, date2, order, out int total);

            JArray arr = new JArray();
            foreach (DataRow r in dt.Rows) {
                // The button list stays empty unless IsEntrustWithdraw returns true for the row,
                // and then it holds only Withdraw.
                bool isWithdraw = taskBus.IsEntrustWithdraw(r["Id"].ToString().ToGuid());
                var bts = new JArray();
                if (isWithdraw) {
                    bts.Add(localizer["Withdraw"].Value);
                }

                // Status is the text GetExecuteTypeTitle gives for the ExecuteType number, or for
                // int.MinValue when that column is not numeric. These rows carry ReceiveName but
                // no InstanceId.
                var obj = new JObject {
                    { "Id", r["Id"].ToString()},
                    { "FlowId", r["FlowId"].ToString()},
                    { "StepId", r["StepId"].ToString()},
                    { "GroupId",r["GroupId"].ToString()},
                    { "Title", r["Title"].ToString() },
                    { "FlowName", r["FlowName"].ToString() },
                    { "StepName", r["StepName"].ToString() },
                    { "SenderName", r["SenderName"].ToString() },
                    { "ReceiveTime", r["ReceiveTime"].ToString().ToDateTime().ToShortDateTimeString()},
                    { "ReceiveName", r["ReceiveName"].ToString() },
                    { "Status",taskBus.GetExecuteTypeTitle(r["ExecuteType"].ToString().ToInt(int.MinValue))},
                    { "Opation", new JObject{ {"buttons", bts }} }
                };
                arr.Add(obj);
            }

            var json = new JObject { { "total", total } };
            json.Add("rows", arr);

            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, json);
        }

    }
}
