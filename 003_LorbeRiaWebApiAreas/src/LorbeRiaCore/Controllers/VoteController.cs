/*
 * Serves the questionnaire pages and their AJAX endpoints. The current user can list, edit,
 * publish and delete the questionnaires they created, edit each questionnaire's questions (items)
 * and options, and list and open results they are allowed to see. Grid endpoints read paging from
 * posted jqGrid fields through GetPager and load a DataTable from Business.Vote. Each row becomes
 * a JObject whose status and action cells are HTML built by GetStatusHtml, GetEndTimeText and
 * Link. Editing endpoints load the questionnaire first and refuse changes once its Status is not
 * 0. Each request creates its own Business.Vote, and most user-facing text comes from the
 * localizer.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 问卷调查页面（文字取语言包的VoteController节）
    /// </summary>
    [Area("LorbeRiaCore")]
    public class VoteController : Controller
    {
        /// <summary>
        /// Localizer for this controller; each key looked up below (Edit, Publish, CannotEdit and
        /// so on) is turned into the text returned to the page.
        /// </summary>
        private readonly IStringLocalizer<VoteController> localizer;

        /// <summary>
        /// Receives the localizer through dependency injection, so it is produced by the
        /// IStringLocalizerFactory that Program registers.
        /// </summary>
        public VoteController(IStringLocalizer<VoteController> _localizer)
        {
            localizer = _localizer;
        }

        /// <summary>
        /// 地址栏参数（不含?）
        /// </summary>
        private string QueryText => Request.QueryString.HasValue ? Request.QueryString.Value.Substring(1) : string.Empty;

        /// <summary>
        /// jqGrid的每页条数、页码和排序
        /// </summary>
        private (int size, int number, string order) GetPager()
        {
            // Page size comes from pagesize, then from the jqGrid field rows, then 15. Page number
            // comes from pagenumber, then page, then 1. For example, a post with rows=20 and
            // page=3 but no pagesize or pagenumber gives (20, 3).
            var size = Request.Forms("pagesize").ToInt(Request.Forms("rows").ToInt(15));
            var number = Request.Forms("pagenumber").ToInt(Request.Forms("page").ToInt(1));
            // Without a sidx column the grid is ordered newest first. Otherwise sidx and sord are
            // joined with a space, so sidx=Topic and sord=asc give "Topic asc".
            return (size, number, Request.Forms("sidx").IsNullOrWhiteSpace() ? "CreateTime DESC" : Request.Forms("sidx") + " " + Request.Forms("sord"));
        }

        private string GetStatusHtml(int status)
        {
            // The status value indexes this array: 0 is unpublished, 1 is published, and 2 and 3
            // are the two submission states. The localized text of the key becomes the badge text.
            var keys = new[] { "Unpublished", "Published", "HasBeenSubmitted", "AllSubmitted" };
            // Statuses outside 0–3 render as an empty string. Status 0 gets the disabled style and
            // every other valid status the normal one, so 2 gives a normal badge with the
            // HasBeenSubmitted text.
            return status < 0 || status >= keys.Length ? string.Empty
                : "<span class=\"roadui_liststatus " + (status == 0 ? "roadui_liststatusdisabled" : "roadui_liststatus_normal") + "\">" + localizer[keys[status]].Value + "</span>";
        }

        private static string GetEndTimeText(object endTime)
        {
            // The end time is parsed from its text form. A year equal to that of
            // DateExtensions.MaxValue is the value Save stores when no end time is posted, so the
            // fixed placeholder text is shown instead of a date.
            var time = endTime.ToString().ToDateTime();
            return time.Year == DateExtensions.MaxValue.Year ? "无" : time.ToShortDateTimeString();
        }

        private static string Link(string text, string script)
        {
            // The onclick runs the given script followed by return false, so the click calls the
            // page function without following the href. Every caller passes a script ending in a
            // semicolon, which this concatenation relies on.
            return "<a class=\"list\" href=\"javascript:void(0);\" onclick=\"" + script + "return false;\">" + text + "</a>";
        }

        [ApiValidate]
        public IActionResult Index()
        {
            ViewData["query"] = QueryText;
            return View();
        }

        /// <summary>
        /// 我创建的问卷（jqGrid）
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string Query()
        {
            // The current user's id is passed with the posted Topic and Date1/Date2 filters; count
            // receives the total row count used by the grid's pager.
            var (size, number, order) = GetPager();
            var dt = new Business.Vote().GetVotePagerList(out int count, size, number, Current.GetUserId(Request), Request.Forms("Topic"), Request.Forms("Date1"), Request.Forms("Date2"), order);
            // One Organize instance is reused for every row to turn the PartakeUsers value into
            // names joined by 、.
            var organize = new Business.Organize();
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                var id = dr["Id"].ToString();
                var status = dr["Status"].ToString().ToInt(0);
                // Every row gets an Edit link and a Topic link; the Topic link calls editOption
                // with this questionnaire's id.
                var opation = Link(localizer["Edit"].Value, "edit('" + id + "');") + Link(localizer["Topic"].Value, "editOption('" + id + "');");
                // Only status 0 or 1 gets a toggle. Status 0 shows Publish, which posts status 1;
                // status 1 shows Cancel, which posts status 0. Statuses 2 and 3 get no toggle.
                if (status <= 1)
                {
                    opation += Link(localizer[status == 0 ? "Publish" : "Cancel"].Value, "publish('" + id + "'," + (status == 0 ? "1" : "0") + ",this);");
                }
                rows.Add(new JObject
                {
                    { "id", id },
                    { "Topic", dr["Topic"].ToString() },
                    { "CreateTime", dr["CreateTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    { "PartakeUsers", organize.GetNames(dr["PartakeUsers"].ToString(), "、") },
                    { "EndTime", GetEndTimeText(dr["EndTime"]) },
                    { "Status", GetStatusHtml(status) },
                    { "Opation", opation }
                });
            }
            // Wraps the rows together with count, size and number into the JSON shape the jqGrid
            // expects.
            return Tools.GetJqGridJsonString(count, size, number, rows);
        }

        [ApiValidate]
        public IActionResult Edit()
        {
            // An unknown or missing id yields a blank questionnaire owned by the current user with
            // DateTime.MaxValue as end time, so this one view serves both creating and editing.
            var vote = new Business.Vote().GetVote(Request.Querys("id").ToGuid()) ?? new Model.Vote
            {
                CreateTime = DateExtensions.Now,
                CreateUserId = Current.GetUserId(Request),
                EndTime = DateTime.MaxValue
            };
            // The query string and the list's page size and number are handed to the edit view
            // along with the model.
            ViewData["queryString"] = Request.QueryString.Value;
            ViewData["pageSize"] = Request.Querys("pagesize");
            ViewData["pageNumber"] = Request.Querys("pagenumber");
            return View(vote);
        }

        /// <summary>
        /// 保存问卷（已发布的不能修改）
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string Save()
        {
            var votes = new Business.Vote();
            var userId = Current.GetUserId(Request);
            var vote = votes.GetVote(Request.Forms("Id").ToGuid());
            // An existing questionnaire whose Status is not 0 is rejected before any posted field
            // is read, so it keeps its stored values.
            if (vote != null && vote.Status != 0)
            {
                return localizer["CannotEdit"].Value;
            }
            // isNew must be taken before the null-coalescing assignment below, because vote is
            // never null after it.
            var isNew = vote == null;
            vote ??= new Model.Vote { Id = GuidExtensions.NewGuid(), CreateTime = DateExtensions.Now, CreateUserId = userId };
            // The snapshot is taken before the fields are overwritten, so the log entry can hold
            // both the before and after text.
            var old = vote.ToString();
            vote.Topic = Request.Forms("Topic").Trim1();
            vote.PartakeUsers = Request.Forms("PartakeUsers");
            // When no result viewers are posted, only the current user is stored, as "u_" followed
            // by the user id.
            vote.ResultViewUsers = Request.Forms("ResultViewUsers").IsNullOrWhiteSpace() ? "u_" + userId.ToString() : Request.Forms("ResultViewUsers");
            // An empty or unparseable EndTime stores DateExtensions.MaxValue, which GetEndTimeText
            // later renders as the no-end-date placeholder.
            vote.EndTime = Request.Forms("EndTime").IsDateTime(out DateTime endTime) ? endTime : DateExtensions.MaxValue;
            vote.Anonymous = Request.Forms("Anonymous").ToInt();
            vote.Note = Request.Forms("Note");
            if (isNew)
            {
                votes.AddVote(vote);
            }
            else
            {
                votes.UpdateVote(vote);
            }
            // A new questionnaire logs an empty old value; an update logs the snapshot taken
            // before editing.
            Business.Log.Add((isNew ? "添加了问卷-" : "修改了问卷-") + vote.Topic, string.Empty, Business.Log.Type.修改, isNew ? string.Empty : old, vote.ToString());
            return localizer["SaveSuccessfully"].Value;
        }

        /// <summary>
        /// 发布（status为1）或取消发布
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string Publish()
        {
            // Only the exact string "1" means publish; any other posted status means unpublish.
            var publish = "1".Equals(Request.Forms("status"));
            var id = Request.Forms("id").ToGuid();
            var result = publish ? new Business.Vote().Publish(id, localizer) : new Business.Vote().UnPublish(id, localizer);
            // The business methods return "1" on success, which is replaced by the localized
            // action word plus Successfully. Any other result is error text and is returned
            // unchanged.
            return "1".Equals(result) ? localizer[publish ? "Publish" : "Cancel"].Value + localizer["Successfully"].Value : result;
        }

        /// <summary>
        /// 删除我创建的问卷及其选题、选项、参与人和结果
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string Delete()
        {
            var votes = new Business.Vote();
            var userId = Current.GetUserId(Request);
            // ids is comma-separated. Entries that are not GUIDs, or that belong to questionnaires
            // created by another user, are skipped, and the same success text is returned either
            // way.
            foreach (var id in Request.Forms("ids").Split(','))
            {
                if (id.IsGuid(out Guid voteId) && votes.GetVote(voteId)?.CreateUserId == userId)
                {
                    votes.DeleteVote(voteId, true);
                }
            }
            return localizer["DeleteSuccessfully"].Value;
        }

        [ApiValidate]
        public IActionResult EditItem()
        {
            var votes = new Business.Vote();
            var voteId = Request.Querys("id").ToGuid();
            var vote = votes.GetVote(voteId);
            // A missing questionnaire returns plain NotFound text instead of a view. Otherwise the
            // model is its items, with all of its options in ViewData.
            if (vote == null)
            {
                return Content(localizer["NotFound"].Value);
            }
            ViewData["vote"] = vote;
            ViewData["voteItemOptions"] = votes.GetVoteItemOptions(voteId);
            ViewData["query"] = QueryText;
            return View(votes.GetVoteItems(voteId));
        }

        [ApiValidate]
        public IActionResult EditOption()
        {
            var votes = new Business.Vote();
            var itemId = Request.Querys("itemid").ToGuid();
            // When no item matches itemid, a new one is prepared for the questionnaire id with
            // SelectModel 1 and Sort one past the current item count. For example, 3 existing
            // items give Sort 4.
            var item = votes.GetVoteItem(itemId) ?? new Model.VoteItem { VoteId = Request.Querys("id").ToGuid(), SelectModel = 1, Sort = votes.GetVoteItems(Request.Querys("id").ToGuid()).Count + 1 };
            ViewData["voteItemOptions"] = votes.GetItemOptions(itemId);
            ViewData["queryString"] = Request.QueryString.Value;
            return View(item);
        }

        /// <summary>
        /// 保存选题及其选项：trindex为已有选项ID或新行序号，对应title_、isinput_、style_字段；没有提交的已有选项删除
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string SaveOption()
        {
            var votes = new Business.Vote();
            var vote = votes.GetVote(Request.Forms("VoteId").ToGuid());
            // Items may change only while the questionnaire exists and has Status 0. A missing
            // questionnaire returns NotFound and any other status returns CannotEdit.
            if (vote == null || vote.Status != 0)
            {
                return localizer[vote == null ? "NotFound" : "CannotEdit"].Value;
            }
            var item = votes.GetVoteItem(Request.Forms("Id").ToGuid());
            var isNew = item == null;
            item ??= new Model.VoteItem { Id = GuidExtensions.NewGuid(), VoteId = vote.Id };
            item.ItemTitle = Request.Forms("ItemTitle").Trim1();
            item.SelectModel = Request.Forms("SelectModel").ToInt();
            // A missing or invalid Sort falls back to 5.
            item.Sort = Request.Forms("Sort").ToInt(5);
            // The item is stored first; SaveOptions then uses item.Id and item.VoteId for any new
            // options.
            if (isNew)
            {
                votes.AddVoteItem(item);
            }
            else
            {
                votes.UpdateVoteItem(item);
            }
            // Empty entries from doubled or trailing commas are dropped. An empty trindex gives an
            // empty array, which makes SaveOptions delete every existing option of the item.
            SaveOptions(votes, item, Request.Forms("trindex").Split(',', StringSplitOptions.RemoveEmptyEntries));
            return localizer["SaveSuccessfully"].Value;
        }

        private void SaveOptions(Business.Vote votes, Model.VoteItem item, string[] indexes)
        {
            // Existing options are loaded once. This list decides which indexes are updates and
            // which stored options are deleted afterwards.
            var options = votes.GetItemOptions(item.Id);
            for (var i = 0; i < indexes.Length; i++)
            {
                // An index equal to an existing option id (ignoring case) updates that option. Any
                // other index, such as a new row number 3, creates a new option read from title_3,
                // isinput_3 and style_3.
                var option = options.Find(p => p.Id.ToString().EqualsIgnoreCase(indexes[i]));
                var isNew = option == null;
                option ??= new Model.VoteItemOption { Id = GuidExtensions.NewGuid(), VoteId = item.VoteId, ItemId = item.Id };
                option.OptionTitle = Request.Forms("title_" + indexes[i]).Trim1();
                option.IsInput = Request.Forms("isinput_" + indexes[i]).ToInt();
                option.InputStyle = Request.Forms("style_" + indexes[i]);
                // Sort follows the posted order of trindex, starting at 0.
                option.Sort = i;
                if (isNew)
                {
                    votes.AddVoteItemOption(option);
                }
                else
                {
                    votes.UpdateVoteItemOption(option);
                }
            }
            // Only options loaded before the loop are checked. Those whose id appears in no posted
            // index were dropped from the page and are deleted.
            foreach (var option in options.Where(p => !indexes.Any(q => p.Id.ToString().EqualsIgnoreCase(q))))
            {
                votes.DeleteVoteItemOption(option.Id);
            }
        }

        /// <summary>
        /// 删除选题（问卷未发布时）
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string DeleteItem()
        {
            var votes = new Business.Vote();
            // Both ids are read from the query string. A missing questionnaire, or one whose
            // Status is not 0, returns CannotDelete.
            var vote = votes.GetVote(Request.Querys("id").ToGuid());
            if (vote == null || vote.Status != 0)
            {
                return localizer["CannotDelete"].Value;
            }
            // Success means DeleteVoteItem reported more than zero affected rows.
            return localizer[votes.DeleteVoteItem(Request.Querys("itemid").ToGuid()) > 0 ? "DeleteSuccessfully" : "DeleteFailed"].Value;
        }

        [ApiValidate]
        public IActionResult ResultList()
        {
            ViewData["query"] = QueryText;
            return View();
        }

        /// <summary>
        /// 我可以查看结果的问卷（jqGrid）
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string QueryResultList()
        {
            var (size, number, order) = GetPager();
            // The current user's id is passed together with the same filters and paging as Query,
            // to list the questionnaires whose results this user may view.
            var dt = new Business.Vote().GetResultPagerList(out int count, size, number, Current.GetUserId(Request), Request.Forms("Topic"), Request.Forms("Date1"), Request.Forms("Date2"), order);
            // The creator id column is replaced by the creator's name, looked up once per row.
            var userBll = new Business.User();
            var rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                rows.Add(new JObject
                {
                    { "id", dr["Id"].ToString() },
                    { "Topic", dr["Topic"].ToString() },
                    { "CreateUserId", userBll.GetName(dr["CreateUserId"].ToString().ToGuid()) },
                    { "CreateTime", dr["CreateTime"].ToString().ToDateTime().ToShortDateTimeString() },
                    { "EndTime", GetEndTimeText(dr["EndTime"]) },
                    { "Status", GetStatusHtml(dr["Status"].ToString().ToInt(0)) },
                    { "Opation", Link(localizer["View"].Value, "view('" + dr["Id"].ToString() + "');") }
                });
            }
            return Tools.GetJqGridJsonString(count, size, number, rows);
        }

        /// <summary>
        /// 地址栏id的问卷，当前人员不能查看其结果时为空
        /// </summary>
        private Model.Vote GetResultVote(Business.Vote votes)
        {
            var voteId = Request.Querys("id").ToGuid();
            // Returns the questionnaire only when IsViewResult allows the current user. A denied
            // user and a missing questionnaire both get null, so callers show the same NotFound
            // text in both cases.
            return votes.IsViewResult(Current.GetUserId(Request), voteId) ? votes.GetVote(voteId) : null;
        }

        [ApiValidate]
        public IActionResult ResultView()
        {
            var votes = new Business.Vote();
            var vote = GetResultVote(votes);
            if (vote == null)
            {
                return Content(localizer["NotFound"].Value);
            }
            ViewData["vote"] = vote;
            // The view gets the items as its model, plus all options and all submitted results of
            // the questionnaire.
            ViewData["voteItemOptions"] = votes.GetVoteItemOptions(vote.Id);
            ViewData["voteResults"] = votes.GetVoteResults(vote.Id);
            ViewData["query"] = QueryText;
            return View(votes.GetVoteItems(vote.Id));
        }

        /// <summary>
        /// 按人员查看结果：参与人列表（接口GetResultUserList）和所选人员的提交（接口GetItems?isuserresult=1）
        /// </summary>
        [ApiValidate]
        public IActionResult ResultViewUser()
        {
            // Uses the same permission check as ResultView, so a user without result rights sees
            // NotFound here too.
            var vote = GetResultVote(new Business.Vote());
            if (vote == null)
            {
                return Content(localizer["NotFound"].Value);
            }
            ViewData["query"] = QueryText;
            return View(vote);
        }
    }
}
