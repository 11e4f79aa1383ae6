/*
 * Serves the poll ("vote") screens of an ASP.NET Core API: paged lists of the caller's own,
 * pending, submitted and result polls, and editing of a poll with its items and options. Every
 * action reads form or query fields, passes them to the business-layer Vote class, shapes the rows
 * into Newtonsoft JSON objects and returns the string built by Tools.GetReturnJsonString. The
 * injected localizer supplies every label, and the static order pattern screens every list's sort
 * text. The code expects a fixed order of use: a poll is saved at status 0, its items and options
 * are edited while it stays at 0, it is published, and users then submit answers before its end
 * time. Results can be read only by users for whom Vote.IsViewResult returns true.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using static LorbeRia.Utility.StringExtensions;
using Log = LorbeRia.Business.Log;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 投票接口
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class VoteController : ControllerBase
    {
        /// <summary>
        /// 多语言接口
        /// </summary>
        private readonly IStringLocalizer<VoteController> localizer;

        /// <summary>
        /// 排序字段格式
        /// </summary>
        private static readonly Regex orderRegex = new Regex(@"^\s*[\w\.]+(\s+(asc|desc))?(\s*,\s*[\w\.]+(\s+(asc|desc))?)*\s*$", RegexOptions.IgnoreCase);

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_localizer"></param>
        public VoteController(IStringLocalizer<VoteController> _localizer)
        {
            // Kept for the controller's lifetime and used by every action for labels, status
            // badges, button captions and result messages.
            localizer = _localizer;
        }

        /// <summary>
        /// 检查排序字段是否合法
        /// </summary>
        /// <param name="order"></param>
        /// <returns></returns>
        private static bool IsSafeOrder(string order)
        {
            // The pattern accepts only one or more comma-separated names made of word characters
            // or dots, each optionally followed by asc or desc in any case. "Topic asc, CreateTime
            // DESC" matches; "Topic;drop" or "Topic(1)" does not.
            return orderRegex.IsMatch(order);
        }

        /// <summary>
        /// 获取我的投票列表
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("GetMyList")]
        public string GetMyList()
        {
            // The filter values pass to the business layer unparsed; empty or missing fields are
            // not checked here.
            string topic = Request.Forms("Topic");
            string createtime1 = Request.Forms("CreateTime1");
            string createtime2 = Request.Forms("CreateTime2");
            // int.MinValue is the value given to ToInt for the page number and size, so a missing
            // or non-numeric field reaches GetVotePagerList as that value rather than as a default
            // page.
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            // Sort text that is blank or fails the pattern is replaced by the default instead of
            // being rejected, so a bad order never fails the request.
            if (order.IsNullOrWhiteSpace() || !IsSafeOrder(order))
            {
                order = "CreateTime DESC";
            }
            // Organize is used only to turn each row's PartakeUsers value into display names
            // joined with "、".
            var o = new Organize();
            var votes = new Vote();
            // count comes back through the out parameter as the full match count, while data holds
            // only the requested page.
            var data = votes.GetVotePagerList(out int count, size, number, Current.GetUserId(Request),
                topic, createtime1, createtime2, order);
            var array = new JArray();
            foreach (System.Data.DataRow item in data.Rows)
            {
                // The Status column is read as text and converted with ToInt, passing 0 as its
                // fallback value.
                var status = item["Status"].ToString().ToInt(0);
                string status1 = string.Empty;
                // Statuses 0 to 3 each get a localized badge in HTML; any other value leaves the
                // Status cell an empty string.
                switch (status)
                {
                    case 0:
                        status1 = "<span class=\"roadui_liststatus roadui_liststatusdisabled\">" + localizer["Unpublished"].Value + "</span>";
                        break;
                    case 1:
                        status1 = "<span class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["Published"].Value + "</span>";
                        break;
                    case 2:
                        status1 = "<span class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["HasBeenSubmitted"].Value + "</span>";
                        break;
                    case 3:
                        status1 = "<span class=\"roadui_liststatus roadui_liststatus_normal\">" + localizer["AllSubmitted"].Value + "</span>";
                        break;

                }
                // Every row offers Edit and Topic. Status 0 adds Publish and Delete, status 1 adds
                // Cancel and Delete, and statuses 2 and 3 keep only the two base buttons.
                var buttons = new JArray
                {
                    localizer["Edit"].Value,
                    localizer["Topic"].Value
                };
                if (status == 0)
                {
                    buttons.Add(localizer["Publish"].Value);
                }
                if (status == 1)
                {
                    buttons.Add(localizer["Cancel"].Value);
                }
                // Delete is offered only for statuses 0 and 1, i.e. polls that have not reached
                // the submitted states.
                if (status <= 1)
                {
                    buttons.Add(localizer["Delete"].Value);
                }
                // For EndTime, a value whose year equals DateExtensions.MaxValue's year marks "no
                // end time" and shows the NoEndTime badge. A parsable date is shown short, and an
                // unparsable one gives "". SaveVote stores that max date when no end time is
                // entered.
                var row = new JObject
                {
                    { "Id",item["Id"].ToString()},
                    { "Topic",item["Topic"].ToString()},
                    { "CreateTime",item["CreateTime"].ToString().ToDateTime().ToShortDateTimeString()},
                    { "PartakeUsers",o.GetNames(item["PartakeUsers"].ToString(),"、")},
                    { "EndTime",item["EndTime"].ToString().IsDateTime(out DateTime endTime)?
                       endTime.Year == DateExtensions.MaxValue.Year? "<span class=\"roadui_liststatus roadui_liststatusdisabled\">"+ localizer["NoEndTime"].Value + "</span>"
                                                                   :endTime.ToShortDateTimeString():""},
                    { "Status",status1},
                    { "Opation",new JObject
                    {
                        {"buttons",buttons }
                    }}
                };
                array.Add(row);
            }
            // The client gets the overall total alongside only the current page's rows, the shape
            // a paged grid expects.
            var obj = new JObject
            {
                { "total", count}
            };
            obj.Add("rows", array);
            // Each list action ends with the same call, passing 0 as the first argument with an
            // empty message and the data object last.
            return Tools.GetReturnJsonString(0, "", null, obj);
        }

        /// <summary>
        /// 获取提交了的投票列表
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("GetSubmitList")]
        public string GetSubmitList()
        {
            string topic = Request.Forms("Topic");
            string createtime1 = Request.Forms("CreateTime1");
            string createtime2 = Request.Forms("CreateTime2");
            // Paging values get the same int.MinValue fallback as in GetMyList.
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace() || !IsSafeOrder(order))
            {
                order = "CreateTime DESC";
            }
            var votes = new Vote();
            // Lists polls waiting for the current user's submission, filtered by topic and a
            // creation-time range.
            var data = votes.GetWaitSubmitPagerList(out int count, size, number, Current.GetUserId(Request),
                topic, createtime1, createtime2, order);
            var users = new User();
            var array = new JArray();
            foreach (System.Data.DataRow item in data.Rows)
            {
                // CreateUserId is filled with the creator's display name from User.GetName, not
                // the raw id, though the key keeps the id name.
                var row = new JObject
                {
                    { "Id",item["Id"].ToString()},
                    { "Topic",item["Topic"].ToString()},
                    { "CreateUserId",users.GetName(item["CreateUserId"].ToString().ToGuid())},
                    { "CreateTime",item["CreateTime"].ToString().ToDateTime().ToShortDateTimeString()},
                    { "EndTime",item["EndTime"].ToString().IsDateTime(out DateTime endTime)?
                        endTime.Year == DateExtensions.MaxValue.Year?
                        "<span class=\"roadui_liststatus roadui_liststatusdisabled\">" +localizer["NoEndTime"].Value + "</span>"
                        :endTime.ToShortDateTimeString():""},
                };
                array.Add(row);
            }
            var obj = new JObject
            {
                { "total", count}
            };
            obj.Add("rows", array);
            return Tools.GetReturnJsonString(0, "", null, obj);
        }

        /// <summary>
        /// 获取已提交投票列表
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("GetSubmitedList")]
        public string GetSubmitedList()
        {
            string topic = Request.Forms("Topic");
            string createtime1 = Request.Forms("CreateTime1");
            string createtime2 = Request.Forms("CreateTime2");
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            // This list defaults to sorting by SubmitTime rather than CreateTime.
            if (order.IsNullOrWhiteSpace() || !IsSafeOrder(order))
            {
                order = "SubmitTime DESC";
            }
            // The caller's id is read once because it is used both for the query and for each
            // row's UserId value.
            Guid user_id = Current.GetUserId(Request);
            var votes = new Vote();
            var data = votes.GetWaitSubmitedPagerList(out int count, size, number, user_id,
                topic, createtime1, createtime2, order);
            var users = new User();
            var array = new JArray();
            foreach (System.Data.DataRow item in data.Rows)
            {
                // UserId repeats the caller's own id on every row.
                var row = new JObject
                {
                    { "Id",item["Id"].ToString()},
                    { "UserId",user_id.ToString()},
                    { "Topic",item["Topic"].ToString()},
                    { "CreateUserId",users.GetName(item["CreateUserId"].ToString().ToGuid())},
                    { "CreateTime",item["CreateTime"].ToString().ToDateTime().ToShortDateTimeString()},
                    { "SubmitTime",item["SubmitTime"].ToString().IsDateTime(out DateTime submitTime)?
                        submitTime.ToShortDateTimeString():""},
                };
                array.Add(row);
            }
            var obj = new JObject
            {
                { "total", count}
            };
            obj.Add("rows", array);
            return Tools.GetReturnJsonString(0, "", null, obj);
        }

        /// <summary>
        /// 获取投票结果列表
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("GetResultList")]
        public string GetResultList()
        {
            string topic = Request.Forms("Topic");
            string createtime1 = Request.Forms("CreateTime1");
            string createtime2 = Request.Forms("CreateTime2");
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace() || !IsSafeOrder(order))
            {
                order = "CreateTime DESC";
            }
            var users = new User();
            var votes = new Vote();
            // Lists polls whose results the current user may see; the filtering is done inside
            // GetResultPagerList.
            var data = votes.GetResultPagerList(out int count, size, number, Current.GetUserId(Request),
                topic, createtime1, createtime2, order);
            var array = new JArray();
            foreach (System.Data.DataRow item in data.Rows)
            {
                var status = item["Status"].ToString().ToInt(0);
                string status1 = string.Empty;
                // Unlike GetMyList, status 0 has no case here and is shown with an empty badge; 1
                // shows WaitingSubmit.
                switch (status)
                {
                    case 1:
                        status1 = "<span class=\"roadui_liststatus roadui_liststatusdisabled\">" +
                              localizer["WaitingSubmit"].Value + "</span>";
                        break;
                    case 2:
                        status1 = "<span class=\"roadui_liststatus roadui_liststatus_normal\">" +
                             localizer["HasBeenSubmitted"].Value + "</span>";
                        break;
                    case 3:
                        status1 = "<span class=\"roadui_liststatus roadui_liststatus_normal\">" +
                              (string)localizer["AllSubmitted"] + "</span>";
                        break;

                }
                var row = new JObject
                {
                    { "Id",item["Id"].ToString()},
                    { "Topic",item["Topic"].ToString()},
                    { "CreateUserId",users.GetName(item["CreateUserId"].ToString().ToGuid())},
                    { "CreateTime",item["CreateTime"].ToString().ToDateTime().ToShortDateTimeString()},
                    { "EndTime",item["EndTime"].ToString().IsDateTime(out DateTime endTime)?
                        endTime.Year == DateExtensions.MaxValue.Year?
                        "<span class=\"roadui_liststatus roadui_liststatusdisabled\">" + localizer["NoEndTime"].Value + "</span>"
                        :endTime.ToShortDateTimeString():""},
                    { "Status",status1},
                };
                array.Add(row);
            }
            var obj = new JObject
            {
                { "total", count}
            };
            obj.Add("rows", array);
            return Tools.GetReturnJsonString(0, "", null, obj);
        }

        /// <summary>
        /// 获取结果用户列表
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("GetResultUserList")]
        public string GetResultUserList()
        {
            // The poll id comes from the query string, while the name and organization filters and
            // the paging come from the form body.
            string id = Request.Querys("voteid");
            string username = Request.Forms("UserName");
            string userorganize = Request.Forms("UserOrganize");
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace() || !IsSafeOrder(order))
            {
                order = "SubmitTime DESC";
            }
            var votes = new Vote();
            // A caller without result rights gets a successful but empty page (total 0, no rows)
            // instead of an error, so the grid just renders empty.
            if (!votes.IsViewResult(Current.GetUserId(Request), id.ToGuid()))
            {
                return Tools.GetReturnJsonString(0, "", null, new JObject
                {
                    { "total",0 },
                    { "rows",new JArray()}
                });
            }
            // count is the number of participants matching the filters across all pages.
            var data = votes.GetPartakeUserPagerList(out int count, size, number, id.ToGuid(),
                 username, userorganize, order);
            var array = new JArray();
            foreach (System.Data.DataRow item in data.Rows)
            {
                var buttons = new JArray();
                // A participant counts as submitted only when SubmitTime parses as a date, and the
                // parsed value is reused below for display.
                var isSubmit = item["SubmitTime"].ToString().IsDateTime(out DateTime submitTime);
                if (isSubmit)
                {
                    // The View button is added only for submitted participants, so unsubmitted
                    // rows get an empty button array.
                    buttons.Add(localizer["View"].Value);
                }
                var row = new JObject
                {
                    { "Id",item["Id"].ToString()},
                    { "UserId",item["UserId"].ToString()},
                    { "UserName",item["UserName"].ToString()},
                    { "UserOrganize",item["UserOrganize"].ToString()},
                    { "SubmitTime",isSubmit?submitTime.ToShortDateTimeString():"<span class=\"roadui_liststatus roadui_liststatusdisabled\">"+ localizer["NotSubmitted"].Value + "</span>"},
                    { "Opation",new JObject
                    {
                        { "buttons",buttons}
                    }},
                };
                array.Add(row);
            }
            var obj = new JObject
            {
                { "total", count}
            };
            obj.Add("rows", array);
            return Tools.GetReturnJsonString(0, "", null, obj);
        }

        /// <summary>
        /// 获取投票
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetVote")]
        public string GetVote()
        {
            string id = Request.Querys("voteid");
            // An id that is not a Guid still goes through ToGuid and GetVote; only a null result
            // is handled here.
            var data = new Vote().GetVote(id.ToGuid());
            if (data == null)
            {
                // A missing poll yields an empty object with the same success shape, not an error
                // message.
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var obj = data.ToJObject();
            // The stored max-date marker for "no end time" is blanked so the edit form shows an
            // empty end date.
            if (data.EndTime.Year == DateExtensions.MaxValue.Year)
            {
                obj["EndTime"] = "";
            }
            return Tools.GetReturnJsonString(0, "", null, obj);
        }

        /// <summary>
        /// 保存投票
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("SaveVote")]
        public string SaveVote()
        {
            string id = Request.Querys("voteid");
            string topic = Request.Forms("Topic");
            string person = Request.Forms("PartakeUsers");
            string viewPerson = Request.Forms("ResultViewUsers");
            string endTime = Request.Forms("EndTime");
            string anonymous = Request.Forms("Anonymous");
            string note = Request.Forms("Note");
            var votes = new Vote();
            Model.Vote vote = null;
            bool isNew = false;
            string oldJson = string.Empty;
            Guid userid = Current.GetUserId(Request);
            // Only a well-formed Guid triggers a lookup; a missing id, a bad id or an unknown id
            // all fall through to creating a new poll.
            if (id.IsGuid(out Guid voteId))
            {
                vote = votes.GetVote(voteId);
            }
            if (vote == null)
            {
                isNew = true;
                // A new poll starts at status 0 with the caller as creator, a new Guid and the
                // current time.
                vote = new Model.Vote
                {
                    Id = GuidExtensions.NewGuid(),
                    CreateTime = DateExtensions.Now,
                    CreateUserId = userid,
                    Status = 0
                };
            }
            else
            {
                // The serialized state before editing is kept so the log entry can record the old
                // and new values.
                oldJson = vote.ToString();
            }
            vote.Topic = topic.Trim1();
            vote.PartakeUsers = person;
            // When no result viewers are given, the creator alone can view results, stored as "u_"
            // followed by the user id.
            vote.ResultViewUsers = viewPerson.IsNullOrWhiteSpace() ? ("u_" + userid.ToString()) : viewPerson;
            // An empty or unparsable end time stores DateExtensions.MaxValue, passed through
            // ToDateTimeString and back. This gives the year value the list and detail actions
            // treat as "no end time".
            vote.EndTime = endTime.IsDateTime(out DateTime end_date) ? end_date : DateExtensions.MaxValue.ToDateTimeString().ToDateTime();
            // Anonymous is stored as an integer; Submit treats 1 as anonymous and GetItems shows
            // per-user choices only when it is 0.
            vote.Anonymous = anonymous.ToInt();
            vote.Note = note;
            if (!isNew)
            {
                // Edits are allowed only while the poll is at status 0 and only by its creator.
                // The fields set above exist only on this in-memory copy, so returning here leaves
                // the stored poll unchanged.
                if (vote.Status != 0 || vote.CreateUserId != userid)
                {
                    return Tools.GetReturnJsonString(false, localizer["CannotEdit"].Value, null, null);
                }
                votes.UpdateVote(vote);
                // Updates log the old and new JSON; additions log only the new JSON, under the
                // same log type.
                Log.Add("修改了问卷-" + vote.Topic, string.Empty, Log.Type.修改, oldJson, vote.ToString());
            }
            else
            {
                votes.AddVote(vote);
                Log.Add("添加了问卷-" + vote.Topic, vote.ToString(), Log.Type.修改);
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value, null, null);
        }

        /// <summary>
        /// 删除投票
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("DeleteVote")]
        public string DeleteVote()
        {
            // ids is a comma-separated list, and each entry is handled on its own, so one bad id
            // does not stop the others.
            string[] ids = Request.Forms("ids").Split(',');
            var votes = new Vote();
            Guid userid = Current.GetUserId(Request);
            int OK = 0;
            foreach (string id in ids)
            {
                if (id.IsGuid(out Guid voteId))
                {
                    var m = votes.GetVote(voteId);
                    // Ids that are not Guids, unknown polls and polls owned by someone else are
                    // skipped quietly and not counted.
                    if (m == null || m.CreateUserId != userid)
                    {
                        continue;
                    }
                    // The second argument passed to DeleteVote is true.
                    votes.DeleteVote(voteId, true);
                    OK++;
                }
            }
            // The request reports success if at least one poll was deleted. For example, sending
            // three ids of which one is owned gives OK = 1 and DeleteSuccessfully.
            return Tools.GetReturnJsonString(OK > 0, OK > 0 ? localizer["DeleteSuccessfully"].Value : localizer["DeleteFailed"].Value, null, null);
        }

        /// <summary>
        /// 保存项目
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("SaveItem")]
        public string SaveItem()
        {
            // The poll and item ids come from the query string; the item fields and the option
            // list come from the form.
            string voteid = Request.Querys("voteid");
            string itemid = Request.Querys("itemid");
            string itemtitle = Request.Forms("ItemTitle");
            string selectmodel = Request.Forms("SelectModel");
            string sort = Request.Forms("Sort");
            // optionsLength tells how many indexed Options[i][...] form entries to read; when it
            // is missing it becomes 0 and no options are read.
            int optionslengh = Request.Forms("optionsLength").ToInt(0);
            var votes = new Vote();
            if (!voteid.IsGuid(out Guid voteId))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value, null, null);
            }
            var vote = votes.GetVote(voteId);
            if (vote == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFound"].Value, null, null);
            }
            // Items can only be changed while the poll is still at status 0; once it is published
            // its structure is fixed.
            if (vote.Status != 0)
            {
                return Tools.GetReturnJsonString(false, localizer["CannotEdit"].Value, null, null);
            }
            Model.VoteItem voteItem = null;
            bool isNew = false;
            string old = string.Empty;
            List<Model.VoteItemOption> options = new List<Model.VoteItemOption>();
            if (itemid.IsGuid(out Guid itemId))
            {
                voteItem = votes.GetVoteItem(itemId);
            }
            // An item id that exists but belongs to another poll is refused, so a request cannot
            // edit items through a poll it names.
            if (voteItem != null && voteItem.VoteId != voteId)
            {
                return Tools.GetReturnJsonString(false, localizer["CannotEdit"].Value, null, null);
            }
            if (voteItem == null)
            {
                isNew = true;
                voteItem = new Model.VoteItem
                {
                    Id = GuidExtensions.NewGuid(),
                    VoteId = voteId
                };
            }
            else
            {
                old = voteItem.ToString();
                // For an existing item its current options are loaded, to be matched against the
                // submitted ones and pruned afterward.
                options = votes.GetItemOptions(voteItem.Id);
            }
            voteItem.ItemTitle = itemtitle.Trim1();
            voteItem.SelectModel = selectmodel.ToInt();
            // Sort falls back to 5 when missing or not numeric, and SelectModel is parsed the same
            // way without an explicit fallback.
            voteItem.Sort = sort.ToInt(5);
            if (!isNew)
            {
                votes.UpdateVoteItem(voteItem);
            }
            else
            {
                // The item row is written before its options, and new options below reference this
                // item's Id.
                votes.AddVoteItem(voteItem);
            }
            var ids = new List<Guid>();
            for (int i = 0; i < optionslengh; i++)
            {
                string id = Request.Forms("Options[" + i.ToString() + "][Id]");
                string option = Request.Forms("Options[" + i.ToString() + "][OptionTitle]");
                string input = Request.Forms("Options[" + i.ToString() + "][IsInput]");
                string style = Request.Forms("Options[" + i.ToString() + "][InputStyle]");
                // Each submitted option is matched to a stored one by Id; no match, including a
                // blank id, creates a new option.
                var o = options.Find(p => p.Id == id.ToGuid());
                bool o_new = false;
                if (o == null)
                {
                    o_new = true;
                    o = new Model.VoteItemOption
                    {
                        Id = GuidExtensions.NewGuid(),
                        VoteId = vote.Id,
                        ItemId = voteItem.Id
                    };
                }
                o.InputStyle = style;
                o.IsInput = input.ToInt();
                o.OptionTitle = option.Trim1();
                // Option order follows the submitted index, so options are renumbered 0, 1, 2 in
                // form order on every save.
                o.Sort = i;
                if (o_new)
                {
                    votes.AddVoteItemOption(o);
                }
                else
                {
                    votes.UpdateVoteItemOption(o);
                }
                // ids collects every option kept or created in this save, for the prune step
                // below.
                ids.Add(o.Id);
            }
            // Stored options not in the submitted set are deleted. Example: stored A and B,
            // submitted A plus a new one, gives A updated at sort 0, the new one added at sort 1,
            // and B deleted.
            foreach (var voteItemOption in options)
            {
                if (!ids.Exists(p => p == voteItemOption.Id))
                {
                    votes.DeleteVoteItemOption(voteItemOption.Id);
                }
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value, null, null);
        }

        /// <summary>
        /// 获取项目列表
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetItems")]
        public string GetItems()
        {
            string voteId = Request.Querys("voteid");
            if (!voteId.IsGuid(out Guid id))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value, null, null);
            }
            var users = new User();
            var votes = new Vote();
            var vote = votes.GetVote(id);
            if (vote == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFound"].Value, null, null);
            }
            var userid = Current.GetUserId(Request);
            // isResult says whether the caller may view this poll's results; it decides whether
            // aggregate counts can be shown.
            var isResult = votes.IsViewResult(userid, id);
            // Aggregate counts are shown only when the caller has result rights and also asks for
            // them with isresult=1.
            var isResult2 = isResult && ("1".Equals(Request.Querys("isresult")));
            var isUserResult = "1".Equals(Request.Querys("isuserresult"));
            // With result rights, partakeuserid is used only in single-user mode, otherwise
            // Guid.Empty. Without rights the caller's own id is used, so a caller can only see
            // their own answers.
            var PartakeUserId = isResult ? (isUserResult ? Request.Querys("partakeuserid").ToGuid() : Guid.Empty) : userid;
            var obj = vote.ToJObject();

            var items = votes.GetVoteItems(id);

            var itemOptions = votes.GetVoteItemOptions(id);
            // Results are loaded only when some result view is asked for; otherwise an empty list
            // keeps the per-option queries below empty.
            var results = isResult2 || isUserResult ? votes.GetVoteResults(id) : new List<Model.VoteResult>();
            var array = new JArray();
            foreach (var item in items)
            {
                // OptionId and OptionOther start blank; the client fills them when an answer is
                // entered.
                var jitem = new JObject
                {
                    {"Id",item.Id },
                    {"ItemTitle",item.ItemTitle },
                    {"SelectModel",item.SelectModel},
                    {"OptionId","" },
                    { "OptionOther",""}
                };
                var jitemoptions = new JArray();
                var options = itemOptions.Where(p => p.ItemId == item.Id);
                foreach (var itemOption in options)
                {
                    var jitemoption = new JObject
                    {
                        { "Id",itemOption.Id },
                        { "OptionTitle",itemOption.OptionTitle },
                        { "IsInput",itemOption.IsInput },
                        { "InputStyle",itemOption.InputStyle }
                    };
                    // An answer matches an option when it points at that option or has an empty
                    // option id for the same item. So answers with no option id are counted under
                    // every option of their item.
                    var optionResults = results.Where(p =>
                                                        p.OptionId == itemOption.Id ||
                                                        ((p.OptionId.IsEmptyGuid()) && (p.ItemId == item.Id)));
                    if (isResult2)
                    {
                        // Count includes the empty-option answers described above.
                        jitemoption.Add("Count", optionResults.Count());
                        var users2 = new JArray();
                        foreach (var result in optionResults)
                        {
                            users2.Add(new JObject
                            {
                                {"User",result.UserId.IsEmptyGuid()?localizer["Anonymous"].Value:users.GetName(result.UserId) },
                                {"Note",result.OptionOther }
                            });
                        }
                        jitemoption.Add("Users", users2);
                        // ShowUsers starts false for every option.
                        jitemoption.Add("ShowUsers", false);
                    }
                    // One user's choices are marked only on non-anonymous polls, in single-user
                    // mode, and with a non-empty user id. Anonymous polls store Guid.Empty, so no
                    // user could be matched there.
                    if (vote.Anonymous == 0 && isUserResult && PartakeUserId.IsNotEmptyGuid())
                    {
                        var userResult = optionResults.Where(p => p.UserId == PartakeUserId);
                        if (userResult.Any())
                        {
                            jitemoption.Add("IsSelect", true);
                            // The free-text note is taken from the first matching answer only.
                            jitemoption.Add("InputNote", userResult.FirstOrDefault().OptionOther);
                        }
                    }
                    jitemoptions.Add(jitemoption);
                }
                jitem.Add("Options", jitemoptions);
                array.Add(jitem);
            }
            obj.Add("Items", array);
            // Unlike the list actions, this action returns success as true.
            return Tools.GetReturnJsonString(true, "", null, obj);
        }

        /// <summary>
        /// 获取项目
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("GetItem")]
        public string GetItem()
        {
            string itemid = Request.Querys("itemid");
            var obj = new JObject();
            if (!itemid.IsGuid(out Guid id))
            {
                // A bad or unknown item id gives an empty object instead of an error, the same way
                // as GetVote.
                return Tools.GetReturnJsonString(0, "", null, obj);
            }
            var votes = new Vote();
            var item = votes.GetVoteItem(id);
            if (item == null)
            {
                return Tools.GetReturnJsonString(0, "", null, obj);
            }
            obj = item.ToJObject();
            var options = new JArray();
            // Options are returned in the order GetItemOptions gives them.
            var ops = votes.GetItemOptions(id);
            foreach (var itemOption in ops)
            {
                options.Add(itemOption.ToJObject());
            }
            obj.Add("Options", options);
            return Tools.GetReturnJsonString(0, "", null, obj);
        }

        /// <summary>
        /// 删除选项
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("DeleteItem")]
        public string DeleteItem()
        {
            string itemid = Request.Querys("itemid");
            string voteid = Request.Querys("voteid");
            if (!itemid.IsGuid(out Guid id) || !voteid.IsGuid(out Guid voteId))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value, null, null);
            }
            var votes = new Vote();
            var vote = votes.GetVote(voteId);
            var voteItem = votes.GetVoteItem(id);
            // Deletion needs an existing poll at status 0 owned by the caller. An item found under
            // another poll is refused, while an item id that is not found still goes on to
            // DeleteVoteItem.
            if (vote == null || vote.Status != 0 || vote.CreateUserId != Current.GetUserId(Request)
                || (voteItem != null && voteItem.VoteId != voteId))
            {
                return Tools.GetReturnJsonString(false, localizer["CannotDelete"].Value, null, null);
            }
            // Success depends only on the count returned by DeleteVoteItem being above 0.
            bool ok = votes.DeleteVoteItem(id) > 0;
            return Tools.GetReturnJsonString(ok, ok ? localizer["DeleteSuccessfully"].Value : localizer["DeleteFailed"].Value, null, null);
        }

        /// <summary>
        /// 发布
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpGet("Publish")]
        public string Publish()
        {
            string voteid = Request.Querys("voteid");
            // status "1" means publish; any other value means cancel (unpublish).
            string status = Request.Querys("status");
            if (!voteid.IsGuid(out Guid id))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value, null, null);
            }
            var vote = new Vote().GetVote(id);
            // Only an existing poll owned by someone else is refused here. Status rules are left
            // to Vote.Publish and Vote.UnPublish, which also receive the localizer.
            if (vote != null && vote.CreateUserId != Current.GetUserId(Request))
            {
                return Tools.GetReturnJsonString(false, localizer["NotFound"].Value, null, null);
            }
            // The business call returns "1" on success, or else a message string.
            var success = status.Equals("1") ?
                new Vote().Publish(id, localizer) : new Vote().UnPublish(id, localizer);

            // On success the message joins the action label (Publish or Cancel) with Successfully;
            // on failure the returned text is shown as is.
            return Tools.GetReturnJsonString(success == "1", success == "1" ? (status.Equals("1") ? localizer["Publish"].Value : localizer["Cancel"].Value) + localizer["Successfully"].Value : success, null, null);
        }

        /// <summary>
        /// 提交投票结果
        /// </summary>
        /// <returns></returns>
        [ApiValidate]
        [HttpPost("Submit")]
        public string Submit()
        {
            string voteid = Request.Querys("voteid");
            // length is the number of indexed item answers in the form, read from the query
            // string; when missing it becomes 0 and an empty result list is saved.
            int length = Request.Querys("length").ToInt(0);
            if (!voteid.IsGuid(out Guid id))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value, null, null);
            }
            var votes = new Vote();
            var vote = votes.GetVote(id);
            if (vote == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFound"].Value, null, null);
            }
            // Answers are refused for unpublished polls and for polls whose end time has passed.
            // The max-date marker never passes, so open-ended polls stay open.
            if (vote.Status == 0)
            {
                return Tools.GetReturnJsonString(false, localizer["Unpublished"].Value, null, null);
            }
            if (vote.EndTime < DateExtensions.Now)
            {
                return Tools.GetReturnJsonString(false, localizer["ExpireCannotSubmit"].Value, null, null);
            }
            Guid userid = Current.GetUserId(Request);
            List<Model.VoteResult> result = new List<Model.VoteResult>();
            for (int i = 0; i < length; i++)
            {
                // Entries whose item id is not a Guid are skipped without an error.
                string itemid = Request.Forms(i.ToString() + "[Id]");
                if (itemid.IsGuid(out Guid itemId))
                {
                    string optionid = Request.Forms(i.ToString() + "[OptionId]");
                    string optionother = Request.Forms(i.ToString() + "[OptionOther]");
                    // A multiple-choice answer sends comma-separated option ids, and each becomes
                    // its own result row sharing the item's free-text note. Example: "a,b" gives
                    // two rows.
                    var ops = optionid.Split(',');
                    foreach (var op in ops)
                    {
                        // On anonymous polls (Anonymous == 1) the stored user is Guid.Empty, which
                        // GetItems then shows as Anonymous.
                        var v = new Model.VoteResult
                        {
                            Id = GuidExtensions.NewGuid(),
                            ItemId = itemId,
                            VoteId = id,
                            OptionId = op.ToGuid(),
                            UserId = vote.Anonymous == 1 ? Guid.Empty : userid
                        };
                        // The free-text note is set only when not blank, so empty input leaves
                        // OptionOther at its default.
                        if (!optionother.IsNullOrWhiteSpace())
                        {
                            v.OptionOther = optionother;
                        }
                        result.Add(v);
                    }
                }
            }
            // The caller's real id is passed to AddVoteResults separately from the rows, so it is
            // still available when the rows carry Guid.Empty.
            votes.AddVoteResults(result, userid);
            return Tools.GetReturnJsonString(true, localizer["SubmittedSuccessfully"].Value, null, null);
        }

    }
}
