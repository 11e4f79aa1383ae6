/*
 * Serves HTTP endpoints under LorbeRiaApi/FlowDesign for maintaining flow buttons, user comments,
 * delegations (entrusts), API systems and flow designs. Actions read form or query values and
 * create a fresh business object such as FlowButton, FlowComment, FlowEntrust, FlowApiSystem,
 * Flow, DbConnection or Dictionary. They call that object and shape its result into Newtonsoft
 * JSON handed to Tools.GetReturnJsonString, with lists in the third argument and single records or
 * paged { total, rows } objects in the fourth. The injected localizer is the only state kept
 * across calls. Flow Status numbers link several actions: DeleteFlow writes 3, RecoveryFlow writes
 * 0 and GetFlowOptions offers only 1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using Current = LorbeRia.WebApi.LorbeRiaCommon.Current;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 流程设计控制器
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class FlowDesignController : ControllerBase
    {
        /// <summary>
        /// 本地化
        /// </summary>
        private readonly IStringLocalizer<FlowDesignController> localizer;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_localizer"></param>
        public FlowDesignController(IStringLocalizer<FlowDesignController> _localizer)
        {
            // The localizer is the controller's only per-instance state. It supplies the
            // user-facing messages and labels built here, and it is also passed to Flow for status
            // titles and for the save, install and uninstall calls.
            localizer = _localizer;
        }

        #region 按钮管理

        /// <summary>
        /// 流程按钮管理-得到按钮列表
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("GetButtonList")]
        public string GetButtonList()
        {
            // A blank title means no filter. Otherwise the trimmed title is matched
            // case-insensitively anywhere in the stored Title, so " app " matches "Approve". The
            // filter uses the stored Title, not the language title sent back below.
            string title = Request.Forms("title");
            FlowButton flowButtonBll = new FlowButton();
            List<LorbeRia.Model.FlowButton> buttonList = (title.IsNullOrWhiteSpace())
                ? flowButtonBll.GetAll()
                : flowButtonBll.GetAll().FindAll(p => p.Title.ContainsIgnoreCase(title.Trim()));
            JArray ja = new JArray();
            // The language is resolved once per request and used for every row, so all titles and
            // notes in one response share a language.
            string language = Utility.Tools.GetCurrentLanguage(HttpContext);
            foreach (LorbeRia.Model.FlowButton button in buttonList)
            {
                JObject jo = new JObject()
                {
                    {"Id", button.Id },
                    { "Title", flowButtonBll.GetLanguageTitle(button, out string note,language) },
                    {"Ico", button.Ico },
                    {"Note", note },
                    {"Sort", button.Sort }
                };
                ja.Add(jo);
            }

            // List results go in the third argument with the fourth left null. Single records and
            // paged results use the fourth argument instead.
            return Tools.GetReturnJsonString(0, "", ja, null);
        }

        /// <summary>
        /// 流程按钮管理-取得流程按钮信息
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetButton")]
        public string GetButton()
        {
            string id = Request.Querys("id");
            // A malformed id and an id with no record both return status 0 with an empty object
            // rather than an error, so the client can show a blank form for either case.
            if (!id.IsGuid(out Guid buttonId))
            {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            FlowButton bll = new FlowButton();
            LorbeRia.Model.FlowButton model = bll.Get(buttonId);
            if (model == null)
            {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            return Tools.GetReturnJsonString(0, "", null, model.ToJObject());
        }

        /// <summary>
        /// 流程按钮管理-保存
        /// </summary>
        /// <returns></returns>
        [ApiValidate(Url = "/flow/button/index")]
        [HttpPost("SaveButton")]
        public string SaveButton(LorbeRia.Model.FlowButton buttonModel)
        {
            FlowButton bll = new FlowButton();
            // Whether this is an update or an add depends only on whether the query string holds a
            // GUID id. The bound model supplies the field values; on add it first receives a fresh
            // Id.
            if (Request.Querys("id").IsGuid(out Guid id))
            {
                var m = bll.Get(id);
                bll.Update(buttonModel);
                // The record is read before Update so that m still holds the prior values; the log
                // then stores old and new text side by side.
                Log.Add("修改了流程按钮-" + buttonModel.Title, "", Log.Type.系统管理, m.ToString(),
                    buttonModel.ToString());
            }
            else
            {
                buttonModel.Id = GuidExtensions.NewGuid();
                bll.Add(buttonModel);
                Log.Add("添加了流程按钮-" + buttonModel.Title, buttonModel.ToString(), Log.Type.系统管理);
            }

            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value);
        }

        /// <summary>
        /// 流程按钮管理-删除数据
        /// </summary>
        /// <returns></returns>
        [ApiValidate(Url = "/flow/button/index")]
        [HttpPost("DeleteButton")]
        public string DeleteButton()
        {
            // ids is a comma-separated list. Entries that are not GUIDs, or match no record, are
            // skipped, so "g1,bad,g2" with both GUIDs present deletes two records and the message
            // reports 2.
            var ids = Request.Forms("ids");
            FlowButton bll = new FlowButton();
            var list = new List<LorbeRia.Model.FlowButton>();
            foreach (var id in ids.Split(','))
            {
                if (id.IsGuid(out Guid guid))
                {
                    var m = bll.Get(guid);
                    if (m != null)
                    {
                        list.Add(m);
                    }
                }
            }

            // All found records are deleted in one call after the loop, then logged as a
            // serialized list so the log keeps their full content.
            bll.Delete(list.ToArray());
            Log.Add("删除了流程按钮", list.Serialize(), Log.Type.系统管理);
            return Tools.GetReturnJsonString(true, localizer["TotalDelete"].Value + list.Count + localizer["ButtonCount"].Value);
        }

        /// <summary>
        /// 流程按钮管理-获取按钮列表用于选择
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetButtons")]
        public string GetButtons()
        {
            FlowButton bll = new FlowButton();
            List<LorbeRia.Model.FlowButton> list = bll.GetAll();
            JArray ja = new JArray();
            string language = Utility.Tools.GetCurrentLanguage(HttpContext);
            foreach (LorbeRia.Model.FlowButton button in list)
            {
                // Lowercase keys and a current flag fixed at false shape this list for a selection
                // picker. GetButtonList returns the capitalised grid fields instead.
                ja.Add(new JObject()
                {
                    { "id", button.Id.ToString() },
                    {"title",bll.GetLanguageTitle(button,out string note,language) },
                    {"ico",button.Ico },
                    {"note",note },
                    {"current",false }
                });
            }

            return Tools.GetReturnJsonString(0, "", ja, null);
        }

        #endregion

        #region 意见管理

        /// <summary>
        /// 流程意见管理-流程发送时，取适合当前用户的意见信息
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetFlowCommentOptions")]
        public string GetFlowCommentOptions()
        {
            var ja = new JArray();
            var userId = Current.GetUserId(Request);
            FlowComment flowCommentBll = new FlowComment();
            var commentlist = flowCommentBll.GetListByUserId(userId);
            foreach (var c in commentlist)
            {
                // Both value and title carry the comment text itself, so choosing an option
                // supplies the text rather than an id.
                ja.Add(new JObject
                {
                    {"value",c.Comments  },
                    {"title",c.Comments  }
                });
            }

            return Tools.GetReturnJsonString(0, "", ja, null);
        }

        /// <summary>
        /// 流程意见管理-得到当前用户的意见
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("GetComments")]
        public string GetComments()
        {
            var userId = Current.GetUserId(Request);
            FlowComment flowCommentBll = new FlowComment();

            // Only comments whose UserId equals the caller's id are kept. The filtering happens in
            // memory after GetAll returns every comment.
            var commentlist = flowCommentBll.GetAll().FindAll(p => p.UserId == userId);
            JArray ja = new JArray();
            foreach (var comment in commentlist)
            {
                JObject jo = new JObject()
                {
                    {"Id",comment.Id  },
                    {"Comments",comment.Comments  },
                    {"AddType",comment.AddType==0?localizer["UserAdd"].Value:localizer["AdministratorAdd"].Value   },
                    {"Sort",comment.Sort  },
                    {"Opation",""  }
                };
                ja.Add(jo);
            }

            return Tools.GetReturnJsonString(0, "", ja, null);
        }

        /// <summary>
        /// 流程意见管理-得到所有意见
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("GetAllComments")]
        public string GetAllComments()
        {
            var keyword = Request.Forms("comment");
            var client = Request.Forms("userId");
            // number and size are read with int.MinValue passed to ToInt and then handed unchanged
            // to GetPagerList, together with the keyword, the raw userId filter and the sort
            // order.
            var number = Request.Forms("number").ToInt(int.MinValue);
            var size = Request.Forms("size").ToInt(int.MinValue);
            var order = Request.Forms("order");
            // A blank order falls back to "Sort asc"; any other value is passed through as given.
            if (order.IsNullOrWhiteSpace())
            {
                order = "Sort asc";
            }

            FlowComment flowCommentBll = new FlowComment();
            var commentlist = flowCommentBll.GetPagerList(out var count, size, number, keyword, client, order);
            var ja = new JArray();
            var userBll = new User();
            foreach (var comment in commentlist)
            {
                JObject jo = new JObject()
                {
                    {"Id",comment.Id  },
                    {"Comments",comment.Comments  },
                    {"UserId",comment.UserId.IsEmptyGuid()?localizer["AllUsers"].Value:userBll.GetName(comment.UserId)},
                    {"AddType",comment.AddType==0?localizer["UserAdd"].Value:localizer["AdministratorAdd"].Value   },
                    {"Sort",comment.Sort  },
                    {"Opation",""  }

                };
                ja.Add(jo);
            }
            // total is the count reported by GetPagerList through its out parameter, not the
            // number of rows on this page. The client uses it for paging.
            var rtnjo = new JObject() { { "total", count } };
            rtnjo.Add("rows", ja);
            return Tools.GetReturnJsonString(0, "", null, rtnjo);
        }

        /// <summary>
        /// 流程意见管理-取得意见类型信息
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetComment")]
        public string GetComment()
        {
            var id = Request.Querys("id");
            FlowComment bll = new FlowComment();
            // Unlike GetButton, the id goes straight through ToGuid without an IsGuid check. A
            // null model still yields an empty object.
            var model = bll.Get(id.ToGuid());
            return Tools.GetReturnJsonString(0, "", null, model == null ? new JObject() : model.ToJObject());
        }

        /// <summary>
        /// 流程意见管理-保存意见类型
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("SaveComment")]
        public string SaveComment()
        {
            var id = Request.Querys("id");
            // isoneself=1 in the query marks a user editing their own comment: the owner becomes
            // the caller and a new comment gets AddType 0. Otherwise the owner comes from the
            // UserId form field and a new comment gets AddType 1.
            var isoneself = "1".Equals(Request.Querys("isoneself"));
            var Comments = Request.Forms("Comments");
            var UserId = Request.Forms("UserId");
            var AddType = Request.Forms("AddType");
            var Sort = Request.Forms("Sort");
            // Blank comment text is rejected before any lookup or write takes place.
            if (Comments.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["OpitionEmpty"].Value);
            }

            LorbeRia.Business.FlowComment bll = new FlowComment();
            LorbeRia.Model.FlowComment model = null;
            // A non-GUID id, or a GUID with no record, leads to creating a new comment with a
            // fresh Id. Saving a comment that has since been deleted therefore adds it again under
            // a new Id.
            if (id.IsGuid(out var gid))
            {
                model = bll.Get(gid);
            }

            bool isAdd = false;
            if (model == null)
            {
                // AddType is set only when the comment is created, so later edits keep whatever
                // AddType the comment already has.
                model = new LorbeRia.Model.FlowComment() { Id = GuidExtensions.NewGuid(), AddType = isoneself ? 0 : 1 };
                isAdd = true;
            }
            model.Comments = Comments.Trim();
            // The form UserId goes through RemoveUserPrefix before ToGuid, the same treatment
            // SaveEntrust and GetAllEntrusts give to user ids from the client.
            model.UserId = isoneself ? Current.GetUserId(Request) : UserId.RemoveUserPrefix().ToGuid();
            model.Sort = Sort.ToInt();

            if (isAdd)
            {
                bll.Add(model);
                Log.Add("添加了流程意见", model.ToString());
            }
            else
            {
                bll.Update(model);
                Log.Add("修改了流程意见", model.ToString());
            }

            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"]);
        }

        /// <summary>
        /// 流程意见管理-删除数据
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("DeleteComment")]
        public string DeleteComment()
        {
            // Unlike the other delete actions, all comments are loaded once and matched in memory
            // by Id, so GetAll runs a single time however many ids are sent.
            var ids = Request.Forms("ids").Split(',');
            FlowComment bll = new FlowComment();
            List<LorbeRia.Model.FlowComment> list = new List<LorbeRia.Model.FlowComment>();
            var allList = bll.GetAll();
            foreach (var pid in ids)
            {
                if (pid.IsGuid(out var fid))
                {
                    LorbeRia.Model.FlowComment model = allList.Find(p => p.Id == fid);
                    if (model != null)
                    {
                        list.Add(model);
                    }
                }
            }

            bll.Delete(list.ToArray());
            Log.Add("删除了流程意见", JsonConvert.SerializeObject(list));
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        #endregion

        #region 委托管理

        /// <summary>
        /// 流程委托管理-获取我的委托信息
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("GetEntrusts")]
        public string GetEntrusts()
        {
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            {
                order = "WriteTime desc";
            }

            // Without a current user id, an empty page with total 0 is returned directly instead
            // of passing an empty user id to the query.
            Guid me = Current.GetUserId(Request);
            if (me.IsEmptyGuid())
            {
                return Tools.GetReturnJsonString(0, "", null, new JObject()
                {
                    { "total", 0 },
                    {"rows",new JArray() }
                });
            }
            // The caller's own id is the user filter and both date filters are empty, so only
            // paging and sort order vary for this list.
            return GetPageEntrusts(size, number, me.ToString(), string.Empty, string.Empty, order);
        }

        /// <summary>
        /// 流程委托管理-得到所有委托
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("GetAllEntrusts")]
        public string GetAllEntrusts()
        {
            string userId = Request.Forms("userId");
            string date1 = Request.Forms("date1");
            string date2 = Request.Forms("date2");
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            {
                order = "WriteTime desc";
            }

            // The userId filter comes from the form with its prefix removed. date1 and date2 are
            // passed as the raw strings the client sent.
            return GetPageEntrusts(size, number, userId.RemoveUserPrefix(), date1, date2, order);
        }

        /// <summary>
        /// 得到委托信息分页列表
        /// </summary>
        /// <param name="size"></param>
        /// <param name="number"></param>
        /// <param name="userId">用户ID</param>
        /// <param name="date1"></param>
        /// <param name="date2"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public string GetPageEntrusts(int size, int number, string userId, string date1, string date2, string order)
        {
            // GetPagerList returns one page as a DataTable and the total count through its out
            // parameter. Each column below is read as a string and converted here.
            DataTable dt = new FlowEntrust().GetPagerList(out var count, size, number, userId, date1, date2, order);
            JArray ja = new JArray();
            User userBll = new User();
            Flow flowBll = new Flow();

            foreach (DataRow dr in dt.Rows)
            {
                // Status is computed at request time from the current clock. A start at or after
                // now means not started, an end at or before now means finished, and anything
                // between means active. With start 10:00 and end 12:00: 09:30 and exactly 10:00
                // give not started, 11:00 gives entrusting, and 12:00 gives finished.
                DateTime startDt = dr["StartTime"].ToString().ToDateTime();
                DateTime endDt = dr["EndTime"].ToString().ToDateTime();
                DateTime now = DateExtensions.Now;
                string status;
                if (startDt >= now)
                {
                    // The status is sent as an HTML span carrying list-status CSS classes, so the
                    // client inserts it as markup rather than plain text.
                    status = "<span class=\"roadui_liststatus roadui_liststatusdisabled\">" + localizer["NoStart"].Value + "</span>";
                }
                else if (endDt <= now)
                {
                    status = "<span class=\"roadui_liststatus roadui_liststatusdisabled\">" + localizer["Finished"].Value + "</span>";
                }
                else
                {
                    status = "<span class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["Entrusting"].Value + "</span>";
                }
                JObject jo = new JObject()
                {
                    {"Id",dr["Id"].ToString() },
                    {"UserId",userBll.GetName(dr["UserId"].ToString().ToGuid()) },
                    {"ToUserId",userBll.GetNames(dr["ToUserId"].ToString()) },
                    {"FlowId",dr["FlowID"].ToString().IsGuid(out var fid) ? flowBll.GetName(fid) : localizer["AllFlows"].Value },
                    {"WriteTime",dr["WriteTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    {"StartTime",startDt.ToShortDateTimeString() },
                    {"EndTime",endDt.ToShortDateTimeString() },
                    {"Note",dr["Note"].ToString() },
                    {"Status",status },
                    { "Opation", "" }

                };
                ja.Add(jo);
            }
            var rtnjo = new JObject() { { "total", count } };
            rtnjo.Add("rows", ja);

            return Tools.GetReturnJsonString(0, "", null, rtnjo);
        }

        /// <summary>
        /// 流程委托管理-取得委托信息
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetEntrust")]
        public string GetEntrust()
        {
            string id = Request.Querys("id");
            LorbeRia.Model.FlowEntrust model = null;
            if (id.IsGuid(out Guid gid))
            {
                FlowEntrust bll = new FlowEntrust();
                model = bll.Get(gid);
            }

            // When the id is invalid or unknown, a new FlowEntrust is serialized instead. The
            // reply therefore carries a default model rather than an empty object, which differs
            // from GetButton and GetApiSystem.
            if (model == null)
            {
                model = new LorbeRia.Model.FlowEntrust();
            }

            return Tools.GetReturnJsonString(0, "", null, model.ToJObject());
        }

        /// <summary>
        /// 流程委托管理-删除委托
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("DeleteEntrust")]
        public string DeleteEntrust()
        {
            string ids = Request.Forms("ids");
            List<LorbeRia.Model.FlowEntrust> list = new List<LorbeRia.Model.FlowEntrust>();
            FlowEntrust bll = new FlowEntrust();
            foreach (var id in ids.Split(','))
            {
                if (id.IsGuid(out Guid guid))
                {
                    LorbeRia.Model.FlowEntrust entrust = bll.Get(guid);
                    if (entrust != null)
                    {
                        list.Add(entrust);
                    }
                }
            }

            bll.Delete(list.ToArray());
            Log.Add("删除了委托", JsonConvert.SerializeObject(list));
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        /// <summary>
        /// 流程委托管理-保存委托
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("SaveEntrust")]
        public string SaveEntrust()
        {
            string id = Request.Querys("id");
            bool isoneself = "1".Equals(Request.Querys("isoneself"));
            string @from = Request.Forms("UserId");
            string to = Request.Forms("ToUserId");
            string startTimeStr = Request.Forms("StartTime");
            string endTimeStr = Request.Forms("EndTime");
            string flowId = Request.Forms("FlowId");
            string note = Request.Forms("Note");
            // The recipient must be non-empty and both times must parse. The parsed values sttime
            // and edtime come from these checks and are used further down.
            if (to.IsNullOrEmpty() || !startTimeStr.IsDateTime(out var sttime) ||
                !endTimeStr.IsDateTime(out var edtime))
            {
                return Tools.GetReturnJsonString(false, localizer["DataValidError"].Value);
            }

            LorbeRia.Model.FlowEntrust model = null;
            FlowEntrust bll = new FlowEntrust();
            // isAdd starts true and becomes false only when a GUID id is given. It turns true
            // again if that id has no record, in which case a new entrust with a fresh Id is
            // added.
            bool isAdd = true;
            if (id.IsGuid(out Guid gid))
            {
                model = bll.Get(gid);
                isAdd = false;
            }

            if (model == null)
            {
                isAdd = true;
                model = new LorbeRia.Model.FlowEntrust() { Id = GuidExtensions.NewGuid() };
            }

            // The full current user is loaded because its Name goes into the log text and, when
            // isoneself is set, its Id becomes the delegating user.
            LorbeRia.Model.User user = Current.GetUser(Request);
            model.UserId = isoneself ? user.Id : @from.RemoveUserPrefix().ToGuid();
            model.ToUserId = to;
            model.StartTime = sttime;
            model.EndTime = edtime;
            model.FlowId = flowId.IsGuid(out var fid) ? fid : (Guid?)null;
            // A blank or whitespace note is stored as null rather than as an empty string.
            model.Note = note.IsNullOrWhiteSpace() ? (string)null : note;
            // WriteTime is reset on every save, so an edited entrust moves to the top of the
            // default "WriteTime desc" ordering.
            model.WriteTime = DateExtensions.Now;
            if (isAdd)
            {
                bll.Add(model);
                Log.Add("添加了委托(" + user.Name + ")", model.ToString());
            }
            else
            {
                bll.Update(model);
                Log.Add("修改了委托(" + user.Name + ")", model.ToString());
            }

            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value);
        }

        #endregion

        #region APISystem

        /// <summary>
        /// 流程接口管理-得到列表
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("GetApiSystemList")]
        public string GetApiSystemList()
        {
            var title = Request.Forms("title");
            // The name filter is a case-insensitive contains match on the trimmed title. Results
            // are then sorted by Sort in memory before output.
            var list = title.IsNullOrWhiteSpace()
                ? new FlowApiSystem().GetAll()
                : new FlowApiSystem().GetAll().FindAll(p => p.Name.ContainsIgnoreCase(title.Trim()));
            JArray ja = new JArray();
            foreach (var js in list.OrderBy(p => p.Sort))
            {
                JObject jo = new JObject()
                {
                    { "Id",js.Id  },
                    {"Name",js.Name  },
                    {"SystemCode",js.SystemCode  },
                    {"SystemIP",js.SystemIP  },
                    {"Note",js.Note  },
                    {"Sort",js.Sort  }
                };
                ja.Add(jo);
            }

            return Tools.GetReturnJsonString(0, "", ja, null);
        }

        /// <summary>
        /// 流程接口管理-取得应用系统信息
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetApiSystem")]
        public string GetApiSystem()
        {
            string id = Request.Querys("id");
            if (!id.IsGuid(out Guid apiSystemId))
            {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            FlowApiSystem bll = new FlowApiSystem();
            LorbeRia.Model.FlowApiSystem apiSystem = bll.Get(apiSystemId);
            if (apiSystem == null)
            {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            return Tools.GetReturnJsonString(0, "", null, apiSystem.ToJObject());
        }

        /// <summary>
        /// 流程接口管理-保存
        /// </summary>
        /// <returns></returns>
        [ApiValidate(Url = "/flow/apisystem/index")]
        [HttpPost("SaveApiSystem")]
        public string SaveApiSystem(LorbeRia.Model.FlowApiSystem flowApiSystemModel)
        {
            FlowApiSystem bll = new FlowApiSystem();
            // This uses the same add-or-update rule as SaveButton: a GUID in the query means
            // update with the bound model, and the record read first supplies the old text for the
            // log. Otherwise a fresh Id is assigned and the record is added.
            if (Request.Querys("id").IsGuid(out Guid id))
            {
                var m = bll.Get(id);
                bll.Update(flowApiSystemModel);
                Log.Add("修改了API系统-" + flowApiSystemModel.Name, "", Log.Type.系统管理, m.ToString(),
                    flowApiSystemModel.ToString());
            }
            else
            {
                flowApiSystemModel.Id = GuidExtensions.NewGuid();
                bll.Add(flowApiSystemModel);
                Log.Add("添加了API系统-" + flowApiSystemModel.Name, flowApiSystemModel.ToString(), Log.Type.系统管理);
            }

            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value);
        }

        /// <summary>
        /// 流程接口管理-删除数据
        /// </summary>
        /// <returns></returns>
        [ApiValidate(Url = "/flow/apisystem/index")]
        [HttpPost("DeleteApiSystem")]
        public string DeleteApiSystem()
        {
            var ids = Request.Forms("ids");
            FlowApiSystem bll = new FlowApiSystem();
            var list = new List<LorbeRia.Model.FlowApiSystem>();
            // Non-GUID entries and ids with no record are skipped. The reply then reports how many
            // were found and deleted, e.g. three ids with one unknown gives 2.
            foreach (var id in ids.Split(','))
            {
                if (id.IsGuid(out Guid guid))
                {
                    var m = bll.Get(guid);
                    if (m != null)
                    {
                        list.Add(m);
                    }
                }
            }

            bll.Delete(list.ToArray());
            Log.Add("删除了API接口系统", list.Serialize(), Log.Type.系统管理);
            return Tools.GetReturnJsonString(true, localizer["TotalDelete"].Value + list.Count + localizer["Items"].Value);
        }

        /// <summary>
        /// 流程接口管理-获取接口下拉选项
        /// </summary>
        /// <returns></returns>
        [ApiValidate(Url = "/flow/apisystem/index")]
        [HttpGet("GetApiSystemOptions")]
        public string GetApiSystemOptions()
        {
            var list = new FlowApiSystem().GetAll();
            var ja = new JArray();
            foreach (var js in list)
            {
                // value carries the system Id as text and title carries its Name, the same pair
                // shape the other option endpoints here return.
                ja.Add(new JObject { { "value", js.Id.ToString() }, { "title", js.Name } });
            }

            return Tools.GetReturnJsonString(0, "", ja, null);
        }

        #endregion

        #region 流程设计

        /// <summary>
        /// 流程设计-得到流程列表
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("GetFlowList")]
        public string GetFlowList()
        {
            string name = Request.Forms("name");
            string type = Request.Forms("type");
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            {
                order = "Name asc";
            }
            var dict = new Dictionary();
            // A type GUID is expanded through GetAllChildsId(tId, true) into a set of ids, which
            // JoinSqlIn joins into one filter string. Any non-GUID type, including empty, clears
            // the type filter.
            if (type.IsGuid(out var tId))
            {
                var ids = dict.GetAllChildsId(tId, true);
                type = StringExtensions.JoinSqlIn(ids, true);
            }
            else
            {
                type = string.Empty;
            }

            var userId = Current.GetUserId(Request);
            var userBll = new User();
            Flow bll = new Flow();
            // The ids from GetManageFlowIds for the current user restrict the page.
            // GetRemoveFlowList passes the same restriction.
            var dt = bll.GetPagerList(out var count, size, number, bll.GetManageFlowIds(userId), name, type, order);
            var ja = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                JObject jo = new JObject()
                {
                    {"Id",dr["Id"].ToString() },
                    {"Name",dr["Name"].ToString() },
                    {"CreateDate",dr["CreateDate"].ToString().IsDateTime(out var createDate) ? createDate.ToDateTimeString() :string.Empty},
                    {"CreateUser",userBll.GetName(dr["CreateUser"].ToString().ToGuid()) },
                    {"Status",bll.GetStatusTitle(dr["Status"].ToString().ToInt(int.MinValue),localizer) }
                };
                ja.Add(jo);
            }

            var rtnjo = new JObject() { { "total", count }, { "rows", ja } };

            return Tools.GetReturnJsonString(0, "", null, rtnjo);
        }

        /// <summary>
        /// 流程设计-取得被删除的流程
        /// </summary>
        /// <returns></returns>
        [ApiValidate(Url = "/flow/design/index")]
        [HttpPost("GetRemoveFlowList")]
        public string GetRemoveFlowList()
        {
            string name = Request.Forms("name");
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            {
                order = "CreateDate asc";
            }

            var userId = Current.GetUserId(Request);
            var userBll = new User();
            var bll = new Flow();
            // The extra argument 3 is the same Status value that DeleteFlow writes when marking a
            // flow. The type filter is passed empty, and CreateDate is sent below unformatted.
            var dt = bll.GetPagerList(out var count, size, number, bll.GetManageFlowIds(userId), name, string.Empty,
                order, 3);
            var ja = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                JObject jo = new JObject()
                {
                    {"Id",dr["Id"].ToString() },
                    {"Name",dr["Name"].ToString() },
                    {"CreateDate",dr["CreateDate"].ToString() },
                    {"CreateUser",userBll.GetName(dr["CreateUser"].ToString().ToGuid()) }
                };
                ja.Add(jo);
            }

            var rtnjo = new JObject() { { "total", count }, { "rows", ja } };

            return Tools.GetReturnJsonString(0, "", null, rtnjo);
        }

        /// <summary>
        /// 流程设计-流程选项
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetFlowOptions")]
        public string GetFlowOptions()
        {
            // Only flows with Status 1 are offered, grouped by FlowType. RecoveryFlow sets 0, so a
            // recovered flow stays out of this list until its status becomes 1.
            var all = new Flow().GetAll().Where(p => p.Status == 1).GroupBy(p => p.FlowType);
            var ja = new JArray();
            var dictBll = new Dictionary();
            // Flow types are the children of the dictionary entry with code
            // system_applibrarytype_flow. Flows whose FlowType is not among them never appear, and
            // the output follows the dictionary's child order.
            var dictid = dictBll.GetIdByCode("system_applibrarytype_flow");
            var dicts = dictBll.GetAllChilds(dictid, true);
            foreach (var dict in dicts)
            {
                // GroupBy keys are unique, so at most one group matches each dictionary item. Its
                // flows are sorted by name and labelled "name - type title", e.g. "Leave - HR".
                var flows = all.Where(p => p.Key == dict.Id);
                if (!flows.Any())
                {
                    continue;
                }
                foreach (var fg in flows)
                {
                    var fl = fg.OrderBy(p => p.Name);
                    foreach (var f in fl)
                    {
                        ja.Add(new JObject { { "value", f.Id.ToString() }, { "title", f.Name + " - " + dict.Title } });
                    }
                }
            }

            return Tools.GetReturnJsonString(0, "", ja, null);
        }

        /// <summary>
        /// 流程设计-得到流程设计JSON
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetFlowJson")]
        public string GetFlowJson()
        {
            string flowid = Request.Querys("flowid");
            bool isNew = "1".Equals(Request.Querys("isnew"));
            Flow bll = new Flow();
            LorbeRia.Model.Flow model = flowid.IsGuid(out var fId) ? bll.Get(fId) : null;
            // When no flow is found and isnew=1, a new design skeleton is returned. It has a fresh
            // id, the requested typeid, and the caller as both manager and instance manager in
            // "u_" + id form. Without isnew, the missing flow is reported as an error.
            if (model == null)
            {
                //未找到，如果是新建流程，则加载默认流程
                if (isNew)
                {
                    var userid = Current.GetUserId(Request);
                    return Tools.GetReturnJsonString(true, "", null, new JObject()
                        { { "id", GuidExtensions.NewGuid()}, { "type",  Request.Querys("typeid")}, { "manager", "u_" + userid }, {"instanceManager","u_"+userid } });
                }
                return Tools.GetReturnJsonString(false, localizer["NotFoundOpenFlow"].Value);
            }

            //判断是否用于加载动态步骤，如果是则加载动态步骤流程
            var groupid = Request.Querys("groupid");
            var relationId = Guid.Empty;
            if (groupid.IsGuid(out Guid groupGuid))
            {
                if (!Request.Querys("dynamicstepid").IsGuid(out relationId))
                {
                    //取列表中第一个加签步骤的ID
                    var list = new FlowTask().GetListByGroupId(groupGuid);
                    var step = list.Find(p => p.BeforeStepId != null && p.BeforeStepId.Value.IsNotEmptyGuid());
                    if (step != null)
                    {
                        relationId = step.BeforeStepId.Value;
                    }

                }

                //根据关系ID取动态步骤JSON
                if (relationId.IsNotEmptyGuid())
                {
                    var dyBll = new FlowDynamic();
                    LorbeRia.Model.FlowDynamic dyModel = dyBll.Get(relationId, groupGuid);
                    // A missing dynamic record yields "{}", which parses to an empty object, so
                    // the reply stays well-formed.
                    var json = dyModel == null ? "{}" : dyModel.FlowJSON;
                    // The message field carries "1" or "0" for Config.EnableDynamicStep, so the
                    // client can read the setting alongside the design.
                    return Tools.GetReturnJsonString(true, Config.EnableDynamicStep ? "1" : "0", null, JObject.Parse(json));
                }
            }

            // JObject.Parse throws when DesignerJSON is not a JSON object, so the stored text must
            // be a complete object.
            JObject jo = JObject.Parse(model.DesignerJSON);

            return Tools.GetReturnJsonString(true, Config.EnableDynamicStep ? "1" : "0", null, jo);
        }

        /// <summary>
        /// 流程设计-连接下拉选项
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetDBConns")]
        public string GetDBConns()
        {
            DbConnection bll = new DbConnection();
            List<LorbeRia.Model.DbConnection> list = bll.GetAll();
            JArray ja = new JArray();
            foreach (var conn in list)
            {
                // Sort is sent as a string here, and ConnType as stored, for use in the designer's
                // connection picker.
                var jo = new JObject {
                { "id",conn.Id.ToString() },
                {"name",conn.Name },
                {"connType",conn.ConnType },
                {"sort",conn.Sort.ToString() }
                };
                ja.Add(jo);
            }

            return Tools.GetReturnJsonString(0, "", ja, null);
        }

        /// <summary>
        /// 根据数据库连接取到表列表
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetConnTables")]
        public string GetConnTables()
        {
            var connId = Request.Querys("connid");
            if (!connId.IsGuid(out Guid gConnId))
            {
                return Tools.GetReturnJsonString(false, localizer["ConnectionIdError"].Value);
            }
            var ja = new JArray();
            DbConnection bll = new DbConnection();
            var tabls = bll.GetTables(gConnId);
            foreach (var t in tabls)
            {
                // Each item from GetTables is a key/value pair: the key is sent as the table name
                // and the value as its note.
                ja.Add(new JObject { { "table", t.Key }, { "note", t.Value } });
            }
            return Tools.GetReturnJsonString(0, "", ja, null);
        }

        /// <summary>
        /// 根据数据库连接和表名取到表字段信息
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetConnTableFields")]
        public string GetConnTableFields()
        {
            var connId = Request.Querys("connid");
            var table = Request.Querys("table");
            // Both a valid connection GUID and a non-blank table name are required; the table name
            // is trimmed before the lookup.
            if (!connId.IsGuid(out Guid gConnId) || table.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["ConnectionIdOrTableNameError"].Value);
            }
            var ja = new JArray();
            DbConnection bll = new DbConnection();
            var fieldslist = bll.GetTableFields(gConnId, table.Trim());
            foreach (var field in fieldslist)
            {
                ja.Add(new JObject
                {
                    { "name",field.FieldName  },
                    { "type",field.Type  },
                    { "size",field.Size  },
                    { "comment",field.Comment  }
                });
            }
            return Tools.GetReturnJsonString(0, "", ja, null);
        }

        /// <summary>
        /// 流程设计-流程保存
        /// </summary>
        /// <returns></returns>
        [ApiValidate(Url = "/flow/design/index")]
        [HttpPost("SaveFlow")]
        public string SaveFlow()
        {
            var opation = Request.Forms("opation");
            var json = Request.Forms("json");
            var bll = new Flow();
            var success = string.Empty;
            var msg = string.Empty;
            // opation selects the Flow call. UnInstall serves both uninstall and delete, with 2 or
            // 3 as the status argument; 3 is also the value DeleteFlow writes.
            switch (opation)
            {
                case "save":
                    success = bll.Save(json, localizer);
                    msg = localizer["SaveSuccessfully"].Value;
                    break;
                case "install":
                    success = bll.Install(json, localizer);
                    msg = localizer["PublishSuccessfully"].Value;
                    break;
                case "uninstall":
                    success = bll.UnInstall(json, 2, localizer);
                    msg = localizer["UninstallSuccessfully"].Value;
                    break;
                case "delete":
                    success = bll.UnInstall(json, 3, localizer);
                    msg = localizer["DeleteSuccessfully"].Value;
                    break;
            }

            // A result of exactly "1" counts as success, and any other string is sent to the
            // client as the error message. An unrecognised opation leaves success empty, giving a
            // failure with a blank message.
            if ("1".Equals(success))
            {
                return Tools.GetReturnJsonString(true, msg);
            }

            return Tools.GetReturnJsonString(false, success);

        }

        /// <summary>
        /// 流程设计-流程另存为
        /// </summary>
        /// <returns></returns>
        [ApiValidate(Url = "/flow/design/index")]
        [HttpPost("SaveAsFlow")]
        public string SaveAsFlow()
        {
            var newFlowName = Request.Forms("newName");
            var id = Request.Forms("id");
            if (!id.IsGuid(out Guid oldFlowId) || newFlowName.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["ConnectionIdOrTableNameError"].Value);
            }
            var bll = new Flow();
            // The reply's status is whether the string returned by SaveAs is a GUID, and that
            // string is also the message. A new id and a failure text both reach the client
            // unchanged.
            var newFlowId = bll.SaveAs(oldFlowId, newFlowName.Trim());
            return Tools.GetReturnJsonString(newFlowId.IsGuid(), newFlowId);
        }

        /// <summary>
        /// 流程设计-恢复删除的流程
        /// </summary>
        /// <returns></returns>
        [ApiValidate(Url = "/flow/design/index")]
        [HttpGet("RecoveryFlow")]
        public string RecoveryFlow()
        {
            string id = Request.Querys("id");
            var flowBll = new Flow();
            if (!id.IsGuid(out Guid guid))
            {
                return Tools.GetReturnJsonString(false, localizer["Save_FlowIdError"].Value);
            }

            var model = flowBll.Get(guid);
            if (model == null)
            {
                return Tools.GetReturnJsonString(false);
            }

            // Recovery writes Status 0 directly, which is neither the 3 of the deleted list nor
            // the 1 that GetFlowOptions offers.
            model.Status = 0;
            flowBll.Update(model);
            Log.Add("恢复了删除流程-" + model.Name, guid.ToString());
            return Tools.GetReturnJsonString(true, localizer["NotFoundrecoveryFlow"].Value);

        }

        /// <summary>
        /// 流程设计-删除流程
        /// </summary>
        /// <returns></returns>
        [ApiValidate(Url = "/flow/design/index")]
        [HttpPost("DeleteFlow")]
        public string DeleteFlow()
        {
            string ids = Request.Forms("ids");
            var flowBll = new Flow();
            foreach (var id in ids.Split(','))
            {
                if (id.IsGuid(out Guid guid))
                {
                    var model = flowBll.Get(guid);
                    if (model != null)
                    {
                        // This deletion only marks the flow: Status 3 keeps the row and its
                        // related data. ClearCache for the same id runs after the update.
                        model.Status = 3;
                        flowBll.Update(model);
                        flowBll.ClearCache(guid);
                        Log.Add("删除了流程(作删除标记)-" + model.Name, guid.ToString());
                    }
                }
            }

            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        /// <summary>
        /// 流程设计-彻底删除流程
        /// </summary>
        /// <returns></returns>
        [ApiValidate(Url = "/flow/design/index")]
        [HttpPost("ThoroughDeleteFlow")]
        public string ThoroughDeleteFlow()
        {
            string ids = Request.Forms("ids");
            var flowBll = new Flow();
            var appBll = new AppLibrary();
            var taskBll = new FlowTask();
            foreach (var id in ids.Split(','))
            {
                if (id.IsGuid(out Guid guid))
                {
                    var model = flowBll.Get(guid);
                    if (model != null)
                    {
                        // A permanent delete removes the flow row, then the app library entry
                        // whose code is the flow id as text, then the flow's tasks. A missing app
                        // entry is simply skipped.
                        flowBll.Delete(model);
                        //删除应用库
                        var appModel = appBll.GetByCode(model.Id.ToString());
                        if (appModel != null)
                        {
                            appBll.Delete(appModel.Id);
                        }

                        //删除流程任务关联
                        taskBll.DeleteByFlowId(model.Id);
                        Log.Add("彻底删除了流程-" + model.Name, model.ToString());
                    }
                }
            }

            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        /// <summary>
        /// 流程设计-导入时的验证
        /// </summary>
        /// <returns></returns>
        [ApiValidate(Url = "/flow/design/index")]
        [HttpPost("ImportFlow")]
        public string ImportFlow()
        {
            string files = Request.Forms("files");
            if (files.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["NoSelectImportFile"].Value);
            }
            Flow bll = new Flow();
            StringBuilder sb = new StringBuilder();
            foreach (string file in files.Split(','))
            {
                // Each comma-separated entry is DES-decrypted and appended to Config.FilePath to
                // form the path. Entries whose file does not exist are skipped without any
                // message.
                var path = Config.FilePath + file.DESDecrypt();
                if (System.IO.File.Exists(path))
                {
                    FileStream fs = System.IO.File.OpenRead(path);
                    // The whole file is read into one buffer sized to its length and decoded as
                    // UTF-8 before being passed to the import.
                    int length = (int)fs.Length;
                    byte[] data = new byte[length];
                    fs.Read(data, 0, length);
                    var flowJson = Encoding.UTF8.GetString(data);
                    // ImportFlow receives the JSON text with false as its second argument. A
                    // result other than "1" is treated below as an error text.
                    var result = bll.ImportFlow(flowJson, false);
                    // The stream is closed before the delete so the file is no longer held open.
                    // The file is then removed whether or not the import succeeded.
                    fs.Close();
                    fs.DisposeAsync();
                    try
                    {
                        System.IO.File.Delete(path);
                    }
                    catch (IOException ex)
                    {
                        // An IOException from the delete is only logged, so a file that cannot be
                        // removed does not turn a successful import into a failure.
                        Log.Add(ex, "");
                    }
                    if (!"1".Equals(result))
                    {
                        // Failure texts are appended with a full-width comma. Two failures give
                        // "errA，errB，", trailing comma included.
                        sb.Append(result + "，");
                    }

                }
            }
            var rtnstr = sb.ToString();
            // Success is reported when no failure text was collected. This is also the case when
            // none of the listed files existed.
            return Tools.GetReturnJsonString(rtnstr.IsNullOrWhiteSpace(), rtnstr.IsNullOrWhiteSpace() ? localizer["ImportSuccessfully"].Value : rtnstr);
        }

        /// <summary>
        /// 流程设计-工作角色选项
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetWorkRoleOptions")]
        public string GetWorkRoleOptions()
        {
            LorbeRia.Business.Dictionary dictBll = new Dictionary();
            // The work-role root is the dictionary entry fetched by Organize_Work_Role. If it is
            // absent, an empty array is returned with no error.
            var role = dictBll.Get("Organize_Work_Role");
            if (role == null)
            {
                return Tools.GetReturnJsonString(0, "", new JArray());
            }
            string language = Utility.Tools.GetCurrentLanguage();
            string rolename = dictBll.GetLanguageTitle(role, language);
            // The direct children of the root are the roles. Each role is offered twice below,
            // once per side of the flow.
            var list = dictBll.GetChilds(role.Id);
            var ja = new JArray();

            foreach (var r in list)
            {
                ja.Add(new JObject()
                {
                    {"value",r.Id.ToLowerString()+"|1"  },
                    {"title",localizer["Initiator"].Value+rolename+"-"+dictBll.GetLanguageTitle(r,language)  }
                });
            }

            foreach (var r in list)
            {
                ja.Add(new JObject()
                {
                    {"value",r.Id.ToLowerString()+"|2"  },
                    {"title",localizer["Sender"].Value+rolename+"-"+dictBll.GetLanguageTitle(r,language) }
                });
            }

            return Tools.GetReturnJsonString(0, "", ja, null);

        }


        #endregion
    }
}
