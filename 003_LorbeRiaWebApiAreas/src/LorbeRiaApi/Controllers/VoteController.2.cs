/*
 * Serves the voting (questionnaire) feature under LorbeRiaApi/Vote. Its actions cover paged lists
 * for different roles, saving and deleting votes, items and options, publishing, viewing results
 * and submitting answers. Each action reads its inputs from the request's form or query values and
 * resolves the caller with Current.GetUserId. It then hands storage to a new
 * LorbeRia.Business.Vote instance and builds its reply through Tools.GetReturnJsonString. The
 * injected localizer is the only shared state and supplies labels, button captions and messages. A
 * vote saved without an end time stores the DateExtensions.MaxValue date, which the lists, GetVote
 * and Submit all read as "no deadline".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Model;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class VoteController : ControllerBase
    {

        /// <summary>
        /// Label source for the actions. Status labels, button captions and every message returned
        /// here are looked up through it by key.
        /// </summary>
        private readonly IStringLocalizer<VoteController> localizer;

        public VoteController(IStringLocalizer<VoteController> _localizer)
        {
            localizer = _localizer;
        }

        [HttpPost("GetMyList")]
        [ApiValidate]
        public string GetMyList()
        {
            var topic = Request.Forms("Topic");
            var createtime1 = Request.Forms("CreateTime1");
            var createtime2 = Request.Forms("CreateTime2");

            // A page number or size that ToInt cannot read falls back to Int32.MinValue and is
            // passed unchanged to the pager call, which decides how to treat it.
            int number = Request.Forms("number").ToInt(Int32.MinValue);
            int size = Request.Forms("size").ToInt(Int32.MinValue);
            string order = Request.Forms("order");

            // When no order is posted, rows sort newest first. A posted order string is handed to
            // the business layer exactly as received.
            if (order.IsNullOrWhiteSpace())
            {
                order = "CreateTime DESC";
            }
            // Built once, outside the row loop, so that each row's PartakeUsers value can be
            // turned into display names joined with the given separator.
            var organizeBll = new LorbeRia.Business.Organize();
            // Passes the caller's id along with the topic and creation-time filters. The table
            // holds the requested page, and total receives the count that the reply reports for
            // the pager.
            var dataTable = new LorbeRia.Business.Vote().GetVotePagerList(out int total, size, number, Current.GetUserId(Request), topic, createtime1, createtime2, order);
            var jsonArray = new JArray();
            foreach (DataRow dr in dataTable.Rows)
            {
                // Status drives both the label and the buttons. A value that does not read as a
                // number counts as 0, and any value outside 0 to 3 leaves the label empty.
                var status = dr["Status"].ToString().ToInt(0);
                var statusDisplay = string.Empty;
                switch (status)
                {
                    case 0: statusDisplay = "<span class=\"roadui_liststatus roadui_liststatusdisabled\">" + localizer["Unpublished"].Value + "</span>"; break;
                    case 1: statusDisplay = "<span class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["Published"].Value + "</span>"; break;
                    case 2: statusDisplay = "<span class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["HasBeenSubmitted"].Value + "</span>"; break;
                    case 3: statusDisplay = "<span class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["AllSubmitted"].Value + "</span>"; break;
                }

                // Trace: status 0 gives Edit, Topic, Publish and Delete. Status 1 gives Edit,
                // Topic, Cancel and Delete. Status 2 or 3 gives only Edit and Topic, so Delete is
                // offered only for statuses 0 and 1.
                var buttonsArray = new JArray(localizer["Edit"].Value, localizer["Topic"].Value);
                if (status == 0)
                {
                    buttonsArray.Add(localizer["Publish"].Value);
                }

                if (status == 1)
                {
                    buttonsArray.Add(localizer["Cancel"].Value);
                }

                if (status <= 1)
                {
                    buttonsArray.Add(localizer["Delete"].Value);
                }

                // For EndTime, a parseable date in the same year as DateExtensions.MaxValue is the
                // no-deadline marker that SaveVote stores for a blank EndTime, and it shows the
                // NoEndTime label. Any other date is shortened, and an unparseable value becomes
                // an empty string.
                var jo = new JObject
                {
                    { "Id", dr["Id"].ToString() },
                    { "Topic", dr["Topic"].ToString() },
                    { "CreateTime", dr["CreateTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    { "PartakeUsers", organizeBll.GetNames(dr["PartakeUsers"].ToString(), "、") },
                    { "EndTime", dr["EndTime"].ToString().IsDateTime(out DateTime dt) ? (dt.Year == DateExtensions.MaxValue.Year ? "<span class=\"roadui_liststatus roadui_liststatusdisabled\">" + localizer["NoEndTime"].Value + "</span>" : dt.ToShortDateTimeString()) : "" },
                    { "Status", statusDisplay },
                    { "Opation", new JObject { { "buttons", buttonsArray } } }
                };
                jsonArray.Add(jo);
            }
            // Every list action replies with the same shape: an object holding total and rows,
            // wrapped with code 0.
            var json = new JObject { { "total", total } };
            json.Add("rows", jsonArray);
            return Tools.GetReturnJsonString(0, "", null, json);
        }


        /// <summary>
        ///  待我提交
        /// </summary>
        [HttpPost("GetSubmitList")]
        [ApiValidate]
        public string GetSubmitList()
        {
            var topic = Request.Forms("Topic");
            var createtime1 = Request.Forms("CreateTime1");
            var createtime2 = Request.Forms("CreateTime2");

            int number = Request.Forms("number").ToInt(Int32.MinValue);
            int size = Request.Forms("size").ToInt(Int32.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            {
                order = "CreateTime DESC";
            }
            // Turns the CreateUserId guid of each row into a display name, with one lookup per
            // row.
            var userBll = new LorbeRia.Business.User();
            // Uses the same filters, paging and default order as GetMyList. Rows carry the
            // creator's name instead of a status and buttons.
            var dataTable = new LorbeRia.Business.Vote().GetWaitSubmitPagerList(out int total, size, number, Current.GetUserId(Request), topic, createtime1, createtime2, order);
            var jsonArray = new JArray();
            foreach (DataRow dr in dataTable.Rows)
            {
                var jo = new JObject
                {
                    { "Id", dr["Id"].ToString() },
                    { "Topic", dr["Topic"].ToString() },
                    { "CreateUserId", userBll.GetName(dr["CreateUserId"].ToString().ToGuid()) },
                    { "CreateTime", dr["CreateTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    { "EndTime", dr["EndTime"].ToString().IsDateTime(out DateTime dt) ? (dt.Year == DateExtensions.MaxValue.Year ? "<span class=\"roadui_liststatus roadui_liststatusdisabled\">" + localizer["NoEndTime"].Value + "</span>" : dt.ToShortDateTimeString()) : "" }
                };
                jsonArray.Add(jo);
            }
            var json = new JObject { { "total", total } };
            json.Add("rows", jsonArray);
            return Tools.GetReturnJsonString(0, "", null, json);
        }


        /// <summary>
        /// 我已提交
        /// </summary>
        [HttpPost("GetSubmitedList")]
        [ApiValidate]
        public string GetSubmitedList()
        {

            var topic = Request.Forms("Topic");
            var createtime1 = Request.Forms("CreateTime1");
            var createtime2 = Request.Forms("CreateTime2");

            int number = Request.Forms("number").ToInt(Int32.MinValue);
            int size = Request.Forms("size").ToInt(Int32.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            {
                // Unlike the other lists, the default sort is by submission time, since each row
                // here carries a SubmitTime.
                order = "SubmitTime DESC";
            }
            // Read once because the same id filters the query and is echoed into every row's
            // UserId.
            var userId = Current.GetUserId(Request);
            var userBll = new LorbeRia.Business.User();
            var dataTable = new LorbeRia.Business.Vote().GetWaitSubmitedPagerList(out int total, size, number, userId, topic, createtime1, createtime2, order);
            var jsonArray = new JArray();
            foreach (DataRow dr in dataTable.Rows)
            {
                // SubmitTime becomes an empty string when the column does not parse as a date.
                var jo = new JObject
                {
                    { "Id", dr["Id"].ToString() },
                    { "UserId", userId.ToString() },
                    { "Topic", dr["Topic"].ToString() },
                    { "CreateUserId", userBll.GetName(dr["CreateUserId"].ToString().ToGuid()) },
                    { "CreateTime", dr["CreateTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    { "SubmitTime", dr["SubmitTime"].ToString().IsDateTime(out DateTime dt) ? dt.ToShortDateTimeString() : "" }
                };
                jsonArray.Add(jo);
            }
            var json = new JObject { { "total", total } };
            json.Add("rows", jsonArray);
            return Tools.GetReturnJsonString(0, "", null, json);

        }



        /// <summary>
        /// 查看投票结果
        /// </summary>
        [HttpPost("GetResultList")]
        [ApiValidate]
        public string GetResultList()
        {
            var topic = Request.Forms("Topic");
            var createtime1 = Request.Forms("CreateTime1");
            var createtime2 = Request.Forms("CreateTime2");

            int number = Request.Forms("number").ToInt(Int32.MinValue);
            int size = Request.Forms("size").ToInt(Int32.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            {
                order = "CreateTime DESC";
            }
            var user = new LorbeRia.Business.User();
            // Pages through GetResultPagerList for the caller with the same filter set as the
            // other lists.
            var dataTable = new LorbeRia.Business.Vote().GetResultPagerList(out int total, size, number, Current.GetUserId(Request), topic, createtime1, createtime2, order);
            var jsonArray = new JArray();
            foreach (DataRow dr in dataTable.Rows)
            {
                // These labels differ from GetMyList: status 1 shows WaitingSubmit, and status 0
                // or any unknown value leaves the label empty.
                var status = dr["Status"].ToString().ToInt(0);
                var statusDisplay = string.Empty;
                switch (status)
                {
                    case 1: statusDisplay = "<span class=\"roadui_liststatus roadui_liststatusdisabled\">" + localizer["WaitingSubmit"].Value + "</span>"; break;
                    case 2: statusDisplay = "<span class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["HasBeenSubmitted"].Value + "</span>"; break;
                    case 3: statusDisplay = "<span class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["AllSubmitted"] + "</span>"; break;
                }
                var jo = new JObject
                {
                    { "Id", dr["Id"].ToString() },
                    { "Topic", dr["Topic"].ToString() },
                    { "CreateUserId", user.GetName(dr["CreateUserId"].ToString().ToGuid()) },
                    { "CreateTime", dr["CreateTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    { "EndTime", dr["EndTime"].ToString().IsDateTime(out DateTime dt) ? (dt.Year == DateExtensions.MaxValue.Year ? "<span class=\"roadui_liststatus roadui_liststatusdisabled\">" + localizer["NoEndTime"].Value + "</span>" : dt.ToShortDateTimeString()) : "" },
                    { "Status", statusDisplay }
                };
                jsonArray.Add(jo);
            }
            var json = new JObject { { "total", total } };
            json.Add("rows", jsonArray);
            return Tools.GetReturnJsonString(0, "", null, json);
        }



        /// <summary>
        /// 获取投票结果的参与人列表
        /// </summary>
        [HttpPost("GetResultUserList")]
        [ApiValidate]
        public string GetResultUserList()
        {
            // The vote id comes from the query string, while the name and organize filters and the
            // paging come from the form.
            var voteid = Request.Querys("voteid");
            var userName = Request.Forms("UserName");
            var userOrganize = Request.Forms("UserOrganize");
            int number = Request.Forms("number").ToInt(Int32.MinValue);
            int size = Request.Forms("size").ToInt(Int32.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            {
                order = "SubmitTime DESC";
            }
            var bll = new LorbeRia.Business.Vote();
            // A caller without result rights gets an empty page with total 0 instead of an error
            // message.
            if (!bll.IsViewResult(Current.GetUserId(Request), voteid.ToGuid()))
            {
                return Tools.GetReturnJsonString(0, "", null, new JObject { { "total", 0 }, { "rows", new JArray() } });
            }
            // Lists the vote's participants, filtered by user name and organize text, in the
            // requested order.
            var dataTable = bll.GetPartakeUserPagerList(out int total, size, number, voteid.ToGuid(), userName, userOrganize, order);
            var jsonArray = new JArray();
            foreach (DataRow dr in dataTable.Rows)
            {
                var buttonArray = new JArray();
                // A SubmitTime that parses as a date marks a participant who has submitted. Only
                // then is the View button added and the date shown. Otherwise the NotSubmitted
                // label takes the time's place and the button list stays empty.
                var res = dr["SubmitTime"].ToString().IsDateTime(out DateTime dt);
                if (res)
                {
                    buttonArray.Add(localizer["View"].Value);
                }
                var jo = new JObject
                {
                    { "Id", dr["Id"].ToString() },
                    { "UserId", dr["UserId"].ToString() },
                    { "UserName", dr["UserName"].ToString() },
                    { "UserOrganize", dr["UserOrganize"].ToString() },
                    { "SubmitTime", res? dt.ToShortDateTimeString() : "<span class=\"roadui_liststatus roadui_liststatusdisabled\">" + localizer["NotSubmitted"].Value + "</span>"},
                    { "Opation", new JObject { { "buttons", buttonArray } } }

                };
                jsonArray.Add(jo);
            }

            var json = new JObject { { "total", total } };
            json.Add("rows", jsonArray);
            return Tools.GetReturnJsonString(0, "", null, json);
        }






        [HttpGet("GetVote")]
        [ApiValidate]
        public string GetVote()
        {
            var voteid = Request.Querys("voteid");
            // Returns a NotFound failure when no vote matches. Otherwise the whole model is
            // serialized into the reply.
            var vote = new LorbeRia.Business.Vote().GetVote(voteid.ToGuid());
            if (vote == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFound"].Value);
            }
            var jo = vote.ToJObject();
            // The MaxValue year is the stored no-deadline marker, so it is blanked in the reply.
            // SaveVote turns a blank EndTime back into that marker.
            if (vote.EndTime.Year == DateExtensions.MaxValue.Year)
            {
                jo["EndTime"] = "";
            }
            return Tools.GetReturnJsonString(0, "", null, jo);
        }



        [HttpPost("SaveVote")]
        [ApiValidate]
        public string SaveVote()
        {
            // The vote id comes from the query string. A non-guid id, or a guid with no stored
            // vote, leads to a new vote.
            var id = Request.Querys("voteid");
            var topic = Request.Forms("Topic");
            var partakeUsers = Request.Forms("PartakeUsers");
            var resultViewUsers = Request.Forms("ResultViewUsers");
            var endTime = Request.Forms("EndTime");
            var anonymous = Request.Forms("Anonymous");
            var note = Request.Forms("Note");
            var bll = new LorbeRia.Business.Vote();
            LorbeRia.Model.Vote model = null;
            var isNew = false;
            var oldJson = string.Empty;
            var userid = Current.GetUserId(Request);
            if (id.IsGuid(out Guid gid))
            {
                model = bll.GetVote(gid);
                // An existing vote can be changed only by the user who created it. Anyone else
                // gets CannotEdit before any field is touched.
                if (model != null && model.CreateUserId != userid)
                {
                    return Tools.GetReturnJsonString(false, localizer["CannotEdit"].Value);
                }
            }
            // A new vote gets a fresh guid, the current time, the caller as creator and Status 0.
            if (model == null)
            {
                isNew = true;
                model = new LorbeRia.Model.Vote
                {
                    Id = Guid.NewGuid(),
                    CreateTime = DateExtensions.Now,
                    CreateUserId = userid,
                    Status = 0
                };
            }
            else
            {
                // The snapshot is taken before any field is overwritten, so the edit log gets true
                // before and after values.
                oldJson = model.ToString();
            }
            model.Topic = topic.Trim1();
            model.PartakeUsers = partakeUsers;
            // With no result viewers chosen, the creator is stored as the viewer, written as "u_"
            // followed by the user id.
            model.ResultViewUsers = resultViewUsers.IsNullOrWhiteSpace() ? "u_" + userid.ToString() : resultViewUsers;
            // A blank or unparseable EndTime stores the MaxValue date. Submit's expiry check
            // compares against this value, so such a vote never expires.
            model.EndTime = endTime.IsDateTime(out DateTime dt) ? dt : DateExtensions.MaxValue.ToDateTimeString().ToDateTime();
            // Submit treats 1 as anonymous. A value that does not read as a number is stored as 0.
            model.Anonymous = anonymous.ToInt(0);
            model.Note = note;
            if (!isNew)
            {
                // Only a Status 0 vote may be saved. The loaded model has already been changed in
                // memory at this point, but nothing is written when the check fails.
                if (model.Status != 0)
                {
                    return Tools.GetReturnJsonString(false, localizer["CannotEdit"].Value);
                }
                // The update is logged with both the old and the new serialized model.
                bll.UpdateVote(model);
                LorbeRia.Business.Log.Add("修改了问卷-" + model.Topic, "", LorbeRia.Business.Log.Type.修改, oldJson, model.ToString(), "", "", "", "", "", "");
            }
            else
            {
                // An insert is logged with only the new serialized model.
                bll.AddVote(model);
                LorbeRia.Business.Log.Add("添加了问卷-" + model.Topic, model.ToString(), LorbeRia.Business.Log.Type.添加, "", "", "", "", "", "", "", "");
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value);
        }


        /// <summary>
        /// 删除
        /// </summary>
        [HttpPost("DeleteVote")]
        [ApiValidate]
        public string DeleteVote()
        {
            // Ids arrive comma-separated. Entries that are not guids, that match no vote, or that
            // belong to another creator are skipped without notice. The success message is
            // returned whatever was deleted.
            string[] ids = Request.Forms("ids").Split(',');
            var bll = new LorbeRia.Business.Vote();
            var userid = Current.GetUserId(Request);
            Guid gid;
            foreach (var id in ids)
            {
                if (id.IsGuid(out gid))
                {
                    var vote = bll.GetVote(gid);
                    if (vote != null && vote.CreateUserId == userid)
                    {
                        bll.DeleteVote(gid, true);
                    }
                }
            }
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }


        [HttpPost("SaveItem")]
        [ApiValidate]
        public string SaveItem()
        {
            // The vote and item ids come from the query string, and the item fields and option
            // count come from the form.
            var voteId = Request.Querys("voteid");
            var itemId = Request.Querys("itemid");
            var itemTitle = Request.Forms("ItemTitle");
            var selectModel = Request.Forms("SelectModel");
            var sort = Request.Forms("Sort");
            // Gives the number of indexed Options[i] groups to read. A value of 0, or one that
            // cannot be read, means no groups are read, so every stored option of an existing item
            // is deleted below.
            var optionsLength = Request.Forms("optionsLength").ToInt(0);
            var bll = new LorbeRia.Business.Vote();
            if (!voteId.IsGuid(out Guid voteid))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            var vote = bll.GetVote(voteid);
            if (vote == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFound"].Value);
            }
            // Items can be added or changed only while the vote is at Status 0.
            if (vote.Status != 0)
            {
                return Tools.GetReturnJsonString(false, localizer["CannotEdit"].Value);
            }

            VoteItem model = null;
            Boolean isNew = false;
            var oldJson = string.Empty;
            var itemOptions = new List<VoteItemOption>();
            // A non-guid or unknown itemid creates a new item under this vote.
            if (itemId.IsGuid(out Guid itid))
            {
                model = bll.GetVoteItem(itid);
            }
            if (model == null)
            {
                isNew = true;
                model = new VoteItem
                {
                    Id = Guid.NewGuid(),
                    VoteId = voteid
                };
            }
            else
            {
                oldJson = model.ToString();
                // Loads the stored options so posted options can be matched by Id, and so those
                // left unmatched can be removed afterwards.
                itemOptions = bll.GetItemOptions(model.Id);
            }
            model.ItemTitle = itemTitle.Trim1();
            model.SelectModel = selectModel.ToInt(0);
            // A SelectModel that cannot be read becomes 0, and a Sort that cannot be read becomes
            // 5.
            model.Sort = sort.ToInt(5);
            if (!isNew)
            {
                bll.UpdateVoteItem(model);
            }
            else
            {
                bll.AddVoteItem(model);
            }
            // Collects the Id of every option updated or added in this request. Any stored option
            // missing from this list is deleted after the loop.
            var ids = new List<Guid>();
            for (int i = 0; i < optionsLength; i++)
            {

                var optionId = Request.Forms($"Options[{i}][Id]");
                var optionTitle = Request.Forms($"Options[{i}][OptionTitle]");
                var optionIsInput = Request.Forms($"Options[{i}][IsInput]");
                var optionInputStyle = Request.Forms($"Options[{i}][InputStyle]");
                // A posted Id that matches none of the item's stored options produces a new option
                // with a fresh guid. Option ids are therefore never taken from the request.
                var itemOption = itemOptions.Find(p => p.Id == optionId.ToGuid());
                var isNewOption = false;
                if (itemOption == null)
                {
                    isNewOption = true;
                    itemOption = new VoteItemOption
                    {
                        Id = Guid.NewGuid(),
                        VoteId = vote.Id,
                        ItemId = model.Id

                    };
                }
                itemOption.InputStyle = optionInputStyle;
                itemOption.IsInput = optionIsInput.ToInt(0);
                itemOption.OptionTitle = optionTitle.Trim1();
                // Sort follows the posted order, so options are renumbered 0, 1, 2 and so on at
                // every save.
                itemOption.Sort = i;
                if (isNewOption)
                {
                    bll.AddVoteItemOption(itemOption);
                }
                else
                {
                    bll.UpdateVoteItemOption(itemOption);
                }
                ids.Add(itemOption.Id);
            }
            // Trace: with stored options A, B and C, posting [A, new] updates A to Sort 0, adds
            // the new option at Sort 1, and deletes B and C. For a new item itemOptions is empty,
            // so nothing is deleted.
            foreach (var opt in itemOptions)
            {
                if (!ids.Exists(p => p == opt.Id))
                {
                    bll.DeleteVoteItemOption(opt.Id);
                }
            }

            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value);
        }




        /// <summary>
        /// 获取题目
        /// </summary>
        [HttpGet("GetItems")]
        [ApiValidate]
        public string GetItems()
        {
            var voteid = Request.Querys("voteid");
            // A vote id that is not a guid returns IdError, and an unknown vote returns NotFound.
            if (!voteid.IsGuid(out Guid gVoteId))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            var userBll = new LorbeRia.Business.User();
            var bll = new LorbeRia.Business.Vote();
            var vote = bll.GetVote(gVoteId);
            if (vote == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFound"].Value);
            }

            // How PartakeUserId is chosen. With result rights and isuserresult=1, it is the
            // partakeuserid query value. With result rights and no isuserresult, it is Guid.Empty,
            // so no per-user answers are attached. Without result rights, it is the caller's own
            // id, so isuserresult=1 shows the caller's own answers. isResult needs both the rights
            // and isresult=1.
            var userid = Current.GetUserId(Request);
            
            //是否有查看结果的权限
            var isViewResult = bll.IsViewResult(userid, gVoteId);
            
            //是否查看结果
            var isResult = isViewResult && "1".Equals(Request.Querys("isresult"));
            
            //查看参与人的问卷情况
            var isuserResult = "1".Equals(Request.Querys("isuserresult"));
            //查看的参与者ID
            var PartakeUserId = isViewResult ? (isuserResult ? Request.Querys("partakeuserid").ToGuid() : Guid.Empty) : userid;

            var jo = vote.ToJObject();
            // The items and options of the whole vote are each fetched once, and the options are
            // grouped per item in memory.
            var items = bll.GetVoteItems(gVoteId);
            var options = bll.GetVoteItemOptions(gVoteId);
            //投票结果列表
            var results = isResult || isuserResult ? bll.GetVoteResults(gVoteId) : new List<VoteResult>();
            var jsonArray = new JArray();
            foreach (var item in items)
            {
                // OptionId and OptionOther start empty for every item in this reply.
                var jitem = new JObject
                {
                    { "Id", item.Id },
                    { "ItemTitle", item.ItemTitle },
                    { "SelectModel", item.SelectModel },
                    { "OptionId", "" },
                    { "OptionOther", "" }

                };
                var jsonOptionArray = new JArray();
                var itemOptions = options.Where(p => p.ItemId == item.Id);
                foreach (var itemOption in itemOptions)
                {
                    var optionJo = new JObject
                    {
                        { "Id", itemOption.Id },
                        { "OptionTitle", itemOption.OptionTitle },
                        { "IsInput", itemOption.IsInput },
                        { "InputStyle", itemOption.InputStyle }
                    };
                    //按选项显示所有人的结果
                    if (isResult)
                    {
                        // A result matches an option when it names that option, or when its
                        // OptionId is empty and it belongs to this item. A result with an empty
                        // OptionId is therefore counted under every option of its item.
                        var voteResults = results.Where(p => p.OptionId == itemOption.Id || (p.OptionId.IsEmptyGuid() && p.ItemId == item.Id));
                        optionJo.Add("Count", voteResults.Count());
                        var userArray = new JArray();
                        // A result stored with an empty UserId shows the localized Anonymous
                        // label. Submit stores results that way when vote.Anonymous is 1.
                        foreach (var voteResult in voteResults)
                        {
                            userArray.Add(new JObject
                            {
                                {"User", voteResult.UserId.IsEmptyGuid()? localizer["Anonymous"].Value: userBll.GetName(voteResult.UserId) },
                                {"Note",voteResult.OptionOther }
                            });
                        }
                        optionJo.Add("Users", userArray);
                        optionJo.Add("ShowUsers", false);
                    }
                    //选项显示参与者的结果
                    if (vote.Anonymous == 0 && isuserResult && PartakeUserId.IsNotEmptyGuid())
                    {
                        // Skipped for anonymous votes, whose results carry no user id, and when
                        // PartakeUserId is empty. This uses the same option match as above,
                        // narrowed to that one user.
                        var voteResults = results.Where(p => (p.OptionId == itemOption.Id || (p.OptionId.IsEmptyGuid() && p.ItemId == item.Id)) && p.UserId == PartakeUserId);
                        if (voteResults.Any())
                        {
                            optionJo.Add("IsSelect", true);
                            // IsSelect and InputNote are added only when the user has a matching
                            // result. The note comes from the first matching row.
                            optionJo.Add("InputNote", voteResults.FirstOrDefault().OptionOther);
                        }
                    }
                    jsonOptionArray.Add(optionJo);
                }


                jitem.Add("Options", jsonOptionArray);
                jsonArray.Add(jitem);
            }
            jo.Add("Items", jsonArray);
            return Tools.GetReturnJsonString(true, "", null, jo);
        }





        /// <summary>
        /// 获取一条题目
        /// </summary>
        [HttpGet("GetItem")]
        [ApiValidate]
        public string GetItem()
        {
            var itemid = Request.Querys("itemid");
            var json = new JObject();
            // A bad id or an unknown item returns an empty object with code 0 rather than an error
            // message.
            if (!itemid.IsGuid(out Guid gItemId))
            {
                return Tools.GetReturnJsonString(0, "", null, json);
            }
            var bll = new LorbeRia.Business.Vote();
            var item = bll.GetVoteItem(gItemId);
            if (item == null)
            {
                return Tools.GetReturnJsonString(0, "", null, json);
            }
            json = item.ToJObject();
            var optionsArray = new JArray();
            // Options are serialized whole, in the order GetItemOptions returns them.
            var options = bll.GetItemOptions(gItemId);
            foreach (var option in options)
            {
                optionsArray.Add(option.ToJObject());
            }
            json.Add("Options", optionsArray);
            return Tools.GetReturnJsonString(0, "", null, json);

        }






        [HttpGet("DeleteItem")]
        [ApiValidate]
        public string DeleteItem()
        {
            var itemid = Request.Querys("itemid");
            var voteid = Request.Querys("voteid");
            if (!itemid.IsGuid(out Guid gItemId) || !voteid.IsGuid(out Guid gVoteId))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            var bll = new LorbeRia.Business.Vote();
            var vote = bll.GetVote(gVoteId);
            var item = bll.GetVoteItem(gItemId);
            // Deletion needs the vote to exist, to be at Status 0 and to belong to the caller. An
            // item that exists must also belong to this vote. A missing item passes this check,
            // and the row count from the delete then decides the reply.
            if (vote == null || vote.Status != 0 || vote.CreateUserId != Current.GetUserId(Request) || (item != null && item.VoteId != gVoteId))
            {
                return Tools.GetReturnJsonString(false, localizer["CannotDelete"].Value);
            }
            // Any affected row counts as success.
            var b = bll.DeleteVoteItem(gItemId) > 0;
            return Tools.GetReturnJsonString(b, b? localizer["DeleteSuccessfully"].Value : localizer["DeleteFailed"].Value);
        }



        /// <summary>
        /// 发布/取消
        /// </summary>
        [HttpGet("Publish")]
        [ApiValidate]
        public string Publish()
        {
            var voteid = Request.Querys("voteid");
            var status = Request.Querys("status");

            if (!voteid.IsGuid(out Guid gVoteId))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            var vote = new LorbeRia.Business.Vote().GetVote(gVoteId);
            // Ownership is checked only when the vote exists. For an unknown id, the business call
            // runs and its message is returned.
            if (vote != null && vote.CreateUserId != Current.GetUserId(Request))
            {
                return Tools.GetReturnJsonString(false, localizer["CannotEdit"].Value);
            }
            // A status of "1" publishes, and any other value unpublishes. A returned "1" counts as
            // success, and any other string is sent back as the message. Trace: status 1 with a
            // "1" result replies Publish followed by Successfully, while status 0 replies Cancel
            // followed by Successfully.
            var msg = status.Equals("1") ? new LorbeRia.Business.Vote().Publish(gVoteId, localizer) : new LorbeRia.Business.Vote().UnPublish(gVoteId, localizer);
            return Tools.GetReturnJsonString("1".Equals(msg), "1".Equals(msg) ? (status.Equals("1") ? localizer["Publish"].Value : localizer["Cancel"].Value) + localizer["Successfully"].Value : msg);
        }


        /// <summary>
        /// 保存提交的问卷
        /// </summary>
        [HttpPost("Submit")]
        [ApiValidate]
        public string Submit()
        {
            var voteid = Request.Querys("voteid");
            // length is the number of answered items, each posted as an indexed group of {i}[Id],
            // {i}[OptionId] and {i}[OptionOther].
            var length = Request.Querys("length").ToInt(0);
            if (!voteid.IsGuid(out Guid gVoteId))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            var bll = new LorbeRia.Business.Vote();
            var vote = bll.GetVote(gVoteId);
            if (vote == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFound"].Value);
            }
            // A vote saved without a deadline carries the MaxValue date, so it is never rejected
            // as expired here.
            if (vote.EndTime < DateExtensions.Now)
            {
                return Tools.GetReturnJsonString(false, localizer["ExpireCannotSubmit"].Value);
            }
            var userid = Current.GetUserId(Request);
            var results = new List<LorbeRia.Model.VoteResult>();
            for (int i = 0; i < length; i++)
            {
                var id = Request.Forms($"{i}[Id]");
                // A group whose Id is not a guid is skipped.
                if (id.IsGuid(out Guid itemid))
                {
                    var option = Request.Forms($"{i}[OptionId]");
                    var optionOther = Request.Forms($"{i}[OptionOther]");
                    // OptionId may list several comma-separated options, and one result row is
                    // built for each entry, all carrying the same OptionOther. Trace: OptionId
                    // "a,b" with note "x" gives two rows, each with note "x".
                    var ids = option.Split(',');
                    foreach (var optid in ids)
                    {
                        // Anonymous votes store Guid.Empty as the user, which GetItems shows as
                        // Anonymous.
                        var result = new LorbeRia.Model.VoteResult
                        {
                            Id = Guid.NewGuid(),
                            ItemId = itemid,
                            VoteId = gVoteId,
                            OptionId = optid.ToGuid(),
                            UserId = vote.Anonymous == 1 ? Guid.Empty : userid
                        };
                        if (!optionOther.IsNullOrWhiteSpace())
                        {
                            result.OptionOther = optionOther;
                        }
                        results.Add(result);
                    }

                }
            }
            // The real user id is passed alongside the rows, even when the rows themselves carry
            // Guid.Empty.
            bll.AddVoteResults(results, userid);
            return Tools.GetReturnJsonString(true, localizer["SubmittedSuccessfully"].Value);
        }
    }
}
