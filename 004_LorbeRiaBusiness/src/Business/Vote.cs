/*
 * Manages votes with their items, item options, participants and results. Status is 0 while a vote
 * is edited and 1 after Publish expands the participant setting into one RF_VotePartakeUser row
 * per person. AddVoteResults then sets 2 while someone has not submitted and 3 once all have;
 * UnPublish only works at 1. Listing methods go through PagerList.Get, and every read or write
 * opens its own DataContext through the Find, Query and Save helpers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Microsoft.Extensions.Localization;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 投票（问卷）
    /// </summary>
    public class Vote
    {
        /// <summary>
        /// 我创建的投票
        /// </summary>
        public DataTable GetVotePagerList(out int count, int size, int number, Guid userId, string topic, string date1, string date2, string order)
        {
            // Only the creator filter applies, so drafts and every later status are listed.
            return GetPagerList(out count, "SELECT Id,Topic,CreateTime,PartakeUsers,EndTime,Status FROM RF_Vote WHERE CreateUserId={0}", size, number, userId, topic, date1, date2, order);
        }

        /// <summary>
        /// 等待我提交的投票（已发布）
        /// </summary>
        public DataTable GetWaitSubmitPagerList(out int count, int size, int number, Guid userId, string topic, string date1, string date2, string order)
        {
            // Rows come from the participant table, so only votes the person was given at publish
            // time appear; SubmitTime IS NULL keeps those not yet answered.
            return GetPagerList(out count, "SELECT V.Id,Topic,CreateUserId,CreateTime,EndTime FROM RF_Vote V JOIN RF_VotePartakeUser P ON P.VoteId=V.Id WHERE P.UserId={0} AND P.SubmitTime IS NULL AND V.Status>0",
                size, number, userId, topic, date1, date2, order);
        }

        /// <summary>
        /// 我已提交的投票
        /// </summary>
        public DataTable GetWaitSubmitedPagerList(out int count, int size, int number, Guid userId, string topic, string date1, string date2, string order)
        {
            // Unlike the waiting list there is no Status condition, so submitted votes stay listed
            // whatever the vote's status.
            return GetPagerList(out count, "SELECT V.Id,Topic,CreateUserId,CreateTime,SubmitTime FROM RF_Vote V JOIN RF_VotePartakeUser P ON P.VoteId=V.Id WHERE P.UserId={0} AND P.SubmitTime IS NOT NULL",
                size, number, userId, topic, date1, date2, order);
        }

        /// <summary>
        /// 我可以查看结果的投票（已发布）
        /// </summary>
        public DataTable GetResultPagerList(out int count, int size, int number, Guid userId, string topic, string date1, string date2, string order)
        {
            // Loads every published vote and checks each one in memory, because who may view is
            // decided by expanding ResultViewUsers through Organize. The permitted ids are joined
            // into a comma list for FIND_IN_SET, and if none are permitted the list is empty and
            // no vote matches.
            var ids = string.Join(",", GetPublishedVotes().Where(p => IsViewResult(userId, p)).Select(p => p.Id.ToString()));
            return GetPagerList(out count, "SELECT Id,Topic,CreateUserId,CreateTime,EndTime,Status FROM RF_Vote WHERE Status>0 AND FIND_IN_SET(Id,{0})>0",
                size, number, ids, topic, date1, date2, order);
        }

        /// <summary>
        /// Shared by the four lists: arg0 fills {0} in the given SQL, and the topic and the
        /// date1/date2 range are handed to PagerList.Get with the column names Topic and
        /// CreateTime.
        /// </summary>
        private static DataTable GetPagerList(out int count, string sql, int size, int number, object arg0, string topic, string date1, string date2, string order)
        {
            return PagerList.Get(out count, sql, size, number, order, arg0, "Topic", topic, "CreateTime", date1, date2);
        }

        private static List<Model.Vote> GetPublishedVotes()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.Vote>("SELECT * FROM RF_Vote WHERE Status>0");
            }
        }

        /// <summary>
        /// 人员是否可以查看投票结果（创建人或结果查看人）
        /// </summary>
        public bool IsViewResult(Guid userId, Guid voteId)
        {
            // Guid.Empty is answered with false without reading the database.
            var vote = voteId == Guid.Empty ? null : GetVote(voteId);
            return vote != null && IsViewResult(userId, vote);
        }

        private static bool IsViewResult(Guid userId, Model.Vote vote)
        {
            // The creator may always view; otherwise ResultViewUsers is expanded to people and
            // searched for the id.
            return vote.CreateUserId == userId || new Organize().GetAllUsers(vote.ResultViewUsers).Exists(p => p.Id == userId);
        }

        /// <summary>
        /// 投票的参与人及提交时间
        /// </summary>
        public DataTable GetPartakeUserPagerList(out int count, int size, int number, Guid voteId, string userName, string userOrganize, string order)
        {
            // {1} and {2} are appended only for non-blank filters, while all three arguments are
            // always passed so the numbers stay fixed.
            var sql = new StringBuilder("SELECT Id,UserId,UserName,UserOrganize,SubmitTime FROM RF_VotePartakeUser WHERE VoteId={0}");
            if (userName.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({1},UserName)>0");
            }
            if (userOrganize.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({2},UserOrganize)>0");
            }
            using (var dataContext = new DataContext())
            {
                return dataContext.GetPagerTable(out count, sql.ToString(), size, number, order, voteId, userName?.Trim(), userOrganize?.Trim());
            }
        }

        public Model.Vote GetVote(Guid id)
        {
            return Find<Model.Vote>(id);
        }

        public int AddVote(Model.Vote vote)
        {
            return Save(p => p.Add(vote));
        }

        public int UpdateVote(Model.Vote vote)
        {
            return Save(p => p.Update(vote));
        }

        /// <summary>
        /// 删除投票
        /// </summary>
        /// <param name="all">是否同时删除选题、选项、参与人和结果</param>
        public int DeleteVote(Guid id, bool all)
        {
            return Save(dataContext =>
            {
                var count = dataContext.Execute("DELETE FROM RF_Vote WHERE Id={0}", id);
                // With all set, rows in the item, option, participant and result tables are
                // deleted by VoteId as well; otherwise only the vote row goes. The returned count
                // comes from the vote deletion.
                foreach (var table in all ? new[] { "RF_VoteItem", "RF_VoteItemOption", "RF_VotePartakeUser", "RF_VoteResult" } : new string[0])
                {
                    dataContext.Execute("DELETE FROM " + table + " WHERE VoteId={0}", id);
                }
                return count;
            });
        }

        public Model.VoteItem GetVoteItem(Guid id)
        {
            return Find<Model.VoteItem>(id);
        }

        /// <summary>
        /// 投票的选题（按排序）
        /// </summary>
        public List<Model.VoteItem> GetVoteItems(Guid voteId)
        {
            return Query<Model.VoteItem>("SELECT * FROM RF_VoteItem WHERE VoteId={0} ORDER BY Sort", voteId);
        }

        public int AddVoteItem(Model.VoteItem item)
        {
            return Save(p => p.Add(item));
        }

        public int UpdateVoteItem(Model.VoteItem item)
        {
            return Save(p => p.Update(item));
        }

        /// <summary>
        /// 删除选题及其选项
        /// </summary>
        public int DeleteVoteItem(Guid id)
        {
            return Save(dataContext =>
            {
                // Options are removed before their item; the count returned comes from the item
                // deletion.
                dataContext.Execute("DELETE FROM RF_VoteItemOption WHERE ItemId={0}", id);
                return dataContext.Execute("DELETE FROM RF_VoteItem WHERE Id={0}", id);
            });
        }

        /// <summary>
        /// 选题的选项（按排序）
        /// </summary>
        public List<Model.VoteItemOption> GetItemOptions(Guid itemId)
        {
            return Query<Model.VoteItemOption>("SELECT * FROM RF_VoteItemOption WHERE ItemId={0} ORDER BY Sort", itemId);
        }

        /// <summary>
        /// 投票全部选题的选项（按排序）
        /// </summary>
        public List<Model.VoteItemOption> GetVoteItemOptions(Guid voteId)
        {
            // Selects by VoteId across all items and orders by Sort alone, not by item first.
            return Query<Model.VoteItemOption>("SELECT * FROM RF_VoteItemOption WHERE VoteId={0} ORDER BY Sort", voteId);
        }

        public int AddVoteItemOption(Model.VoteItemOption option)
        {
            return Save(p => p.Add(option));
        }

        public int UpdateVoteItemOption(Model.VoteItemOption option)
        {
            return Save(p => p.Update(option));
        }

        public int DeleteVoteItemOption(Guid id)
        {
            return Save(p => p.Execute("DELETE FROM RF_VoteItemOption WHERE Id={0}", id));
        }

        /// <summary>
        /// 发布：参与人成员展开为人员，状态改为已发布，返回"1"或错误信息
        /// </summary>
        public string Publish(Guid id, IStringLocalizer localizer)
        {
            var vote = GetVote(id);
            // Only a draft (Status 0) can be published; a missing vote gives the NotFound text and
            // any other status gives CannotEdit.
            if (vote == null || vote.Status != 0)
            {
                return vote == null ? localizer["NotFound"].Value : localizer["CannotEdit"].Value;
            }
            // PartakeUsers is expanded to individual people, and publishing stops with
            // NoPartakeUsers before anything is changed if the expansion is empty.
            var users = new Organize().GetAllUsers(vote.PartakeUsers);
            if (users.Count == 0)
            {
                return localizer["NoPartakeUsers"].Value;
            }
            var userBll = new User();
            // The vote is changed in memory here and written by the Update inside Save, in the
            // same context as the new participant rows.
            vote.Status = 1;
            vote.PublishTime = DateExtensions.Now;
            Save(dataContext =>
            {
                foreach (var user in users)
                {
                    // Each participant row captures the person's name and main organization
                    // display text at publish time.
                    dataContext.Add(new Model.VotePartakeUser { Id = GuidExtensions.NewGuid(), VoteId = id, UserId = user.Id, UserName = user.Name, UserOrganize = userBll.GetOrganizeMainShowHtml(user.Id, true) });
                }
                return dataContext.Update(vote);
            });
            // Success is reported as the string "1"; the count from Save is not used.
            return "1";
        }

        /// <summary>
        /// 取消发布（还没有人提交时），返回"1"或错误信息
        /// </summary>
        public string UnPublish(Guid id, IStringLocalizer localizer)
        {
            var vote = GetVote(id);
            // Only Status 1 can be withdrawn. A first submission moves the vote to 2 or 3, so a
            // vote anyone has answered is refused with CannotCancel.
            if (vote == null || vote.Status != 1)
            {
                return vote == null ? localizer["NotFound"].Value : localizer["CannotCancel"].Value;
            }
            vote.Status = 0;
            vote.PublishTime = null;
            Save(dataContext =>
            {
                // The participant rows created by Publish are deleted, so a later Publish can add
                // them again without duplicates.
                dataContext.Execute("DELETE FROM RF_VotePartakeUser WHERE VoteId={0}", id);
                return dataContext.Update(vote);
            });
            return "1";
        }

        /// <summary>
        /// 投票的全部结果
        /// </summary>
        public List<Model.VoteResult> GetVoteResults(Guid voteId)
        {
            return Query<Model.VoteResult>("SELECT * FROM RF_VoteResult WHERE VoteId={0}", voteId);
        }

        /// <summary>
        /// 保存人员提交的结果：替换其以前的结果（匿名投票已提交过的不再保存），记录提交时间并更新投票状态
        /// </summary>
        public int AddVoteResults(List<Model.VoteResult> results, Guid userId)
        {
            // The vote id is taken from the first result, so all results are expected to belong to
            // one vote; an empty list gives Guid.Empty.
            var voteId = results.Select(p => p.VoteId).FirstOrDefault();
            var vote = GetVote(voteId);
            // Returns 0 without saving when the vote is not found. It also returns 0 when the vote
            // is anonymous and this person already has a submit time, so anonymous answers cannot
            // be replaced.
            if (vote == null || (vote.Anonymous == 1 && Query<Model.VotePartakeUser>("SELECT * FROM RF_VotePartakeUser WHERE VoteId={0} AND UserId={1} AND SubmitTime IS NOT NULL", voteId, userId).Count > 0))
            {
                return 0;
            }
            return Save(dataContext =>
            {
                // The person's earlier results for this vote are deleted first, so a resubmission
                // replaces them instead of adding to them.
                dataContext.Execute("DELETE FROM RF_VoteResult WHERE VoteId={0} AND UserId={1}", voteId, userId);
                results.ForEach(p => dataContext.Add(p));
                dataContext.Execute("UPDATE RF_VotePartakeUser SET SubmitTime={0} WHERE VoteId={1} AND UserId={2}", DateExtensions.Now, voteId, userId);
                // Runs after SubmitTime is set, so the current person no longer counts as pending.
                // With three participants, after the second submits one row still has a null
                // SubmitTime and Status becomes 2; after the third submits none is left and it
                // becomes 3.
                dataContext.Execute("UPDATE RF_Vote SET Status=IF(EXISTS(SELECT 1 FROM RF_VotePartakeUser WHERE VoteId={0} AND SubmitTime IS NULL),2,3) WHERE Id={0}", voteId);
                // Returns the number of results passed in, not a count from the database.
                return results.Count;
            });
        }

        private static T Find<T>(Guid id) where T : new()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<T>(id);
            }
        }

        private static List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<T>(sql, args);
            }
        }

        /// <summary>
        /// Runs the action and one SaveChanges in a single context, and returns the action's own
        /// count instead of the SaveChanges result.
        /// </summary>
        private static int Save(Func<DataContext, int> action)
        {
            using (var dataContext = new DataContext())
            {
                var count = action(dataContext);
                dataContext.SaveChanges();
                return count;
            }
        }
    }
}
