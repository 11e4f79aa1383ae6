/*
 * Exercises the vote JSON API under /LorbeRiaApi/Vote/ and the vote pages under
 * /LorbeRiaCore/Vote/ with an admin and a user client from the shared AppFactory. Helpers create a
 * vote with one item via SaveVote and SaveItem, find it by a GUID-suffixed topic in a list, and
 * submit a one-answer form. Tests then check the message or count each rule gives: publish and
 * cancel refusals, edit locks, deadlines, who sees results and anonymous counting. Every call
 * waits on .Result, so the server sees posts in the order written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Votes: create with items and options, publish, submit, results, cancel, delete, and the rules behind them.
    /// </summary>
    [Collection("app")]
    public class VoteTests
    {
        /// <summary>
        /// Ends with a slash, so action names are appended directly.
        /// </summary>
        private const string Api = "/LorbeRiaApi/Vote/";

        private readonly AppFactory app;

        public VoteTests(AppFactory app)
        {
            this.app = app;
        }

        /// <summary>
        /// A new vote of admin for the root organisation with one single-choice item (好, 差, 其它 with input); returns its id.
        /// </summary>
        private static string NewVote(HttpClient admin, string topic, string anonymous = "0", string endTime = "")
        {
            // The SaveVote reply is not checked; the id is found through GetMyList by the topic,
            // which must be unique for Single to pass.
            AppFactory.Post(admin, Api + "SaveVote", new Dictionary<string, string> { { "Topic", topic }, { "PartakeUsers", "04F12BEB-D99D-43DF-AC9A-3042957D6BDA" }, { "Anonymous", anonymous }, { "EndTime", endTime } });
            var id = Rows(admin, "GetMyList", topic).Single().Value<string>("Id");
            // Options are posted as indexed keys Options[n][Field], with optionsLength giving
            // their number; IsInput on the third option lets an answer carry free text in
            // OptionOther.
            var item = new Dictionary<string, string> { { "ItemTitle", "口味" }, { "SelectModel", "1" }, { "optionsLength", "3" }, { "Options[0][OptionTitle]", "好" }, { "Options[1][OptionTitle]", "差" }, { "Options[2][OptionTitle]", "其它" }, { "Options[2][IsInput]", "1" } };
            Assert.Equal("保存成功！", AppFactory.Post(admin, Api + "SaveItem?voteid=" + id, item).Value<string>("msg"));
            return id;
        }

        private static JArray Rows(HttpClient client, string list, string topic, string query = "")
        {
            // The extra query goes on the URL, while Topic filters the list through the form.
            return (JArray)AppFactory.Post(client, Api + list + query, new Dictionary<string, string> { { "Topic", topic } })["rows"];
        }

        private static JToken Item(HttpClient client, string voteId, string query = "")
        {
            // Returns the vote's first item; query adds flags such as &isresult=1.
            return AppFactory.Get(client, Api + "GetItems?voteid=" + voteId + query)["Items"][0];
        }

        private static JObject Submit(HttpClient client, string voteId, JToken item, int option, string other = "")
        {
            // The form holds a single answer under index 0, matching length=1 in the URL; option
            // picks the option's Id by position, and other fills the free-text note.
            var form = new Dictionary<string, string> { { "0[Id]", item.Value<string>("Id") }, { "0[OptionId]", item["Options"][option].Value<string>("Id") }, { "0[OptionOther]", other } };
            return AppFactory.Post(client, Api + "Submit?length=1&voteid=" + voteId, form);
        }

        [Fact]
        public void CreatePublishSubmitAndSeeResults()
        {
            var admin = app.LoggedIn("admin");
            var user = app.LoggedIn("user");
            var topic = "午餐" + Guid.NewGuid().ToString("N");
            var id = NewVote(admin, topic);
            // A vote saved with an empty EndTime reads back an empty string.
            Assert.Equal("", AppFactory.Get(admin, Api + "GetVote?voteid=" + id).Value<string>("EndTime"));
            var item = Item(admin, id);
            // Option 0 keeps its Id and is renamed in place, option 1 is new, and the third option
            // is not posted, so two remain.
            var edit = new Dictionary<string, string> { { "ItemTitle", "口味如何" }, { "SelectModel", "2" }, { "optionsLength", "2" }, { "Options[0][Id]", item["Options"][0].Value<string>("Id") }, { "Options[0][OptionTitle]", "很好" }, { "Options[1][OptionTitle]", "一般" } };
            AppFactory.Post(admin, Api + "SaveItem?voteid=" + id + "&itemid=" + item.Value<string>("Id"), edit);
            var saved = AppFactory.Get(admin, Api + "GetItem?itemid=" + item.Value<string>("Id"));
            Assert.Equal(new[] { "很好", "一般" }, saved["Options"].Select(p => p.Value<string>("OptionTitle")));
            // The Id posted with the option survives the edit.
            Assert.Equal(item["Options"][0]["Id"], saved["Options"][0]["Id"]);
            // Before publishing, the user has nothing to submit.
            Assert.Empty(Rows(user, "GetSubmitList", topic));
            Assert.Equal("发布成功！", AppFactory.Get(admin, Api + "Publish?status=1&voteid=" + id).Value<string>("msg"));
            Assert.Single(Rows(user, "GetSubmitList", topic));
            item = Item(user, id);
            // The user answers twice, first option 1, then option 0 with a note. The later answer
            // replaces the earlier one. With the admin's option 1 answer added, the counts become
            // [1, 1], and the note on option 0 belongs to the user.
            Submit(user, id, item, 1);
            Assert.Equal("提交成功！", Submit(user, id, item, 0, "好吃").Value<string>("msg"));
            // One of two partakers has answered, so the creator's list shows the partial status;
            // after the admin answers, the result list shows that all have answered.
            Assert.Contains("已有提交", Rows(admin, "GetMyList", topic)[0].Value<string>("Status"));
            // Once submitted, the vote moves from the user's to-do list to the submitted list.
            Assert.Empty(Rows(user, "GetSubmitList", topic));
            Assert.Single(Rows(user, "GetSubmitedList", topic));
            Submit(admin, id, item, 1);
            Assert.Contains("全部提交", Rows(admin, "GetResultList", topic)[0].Value<string>("Status"));
            var result = Item(admin, id, "&isresult=1")["Options"];
            Assert.Equal(new[] { 1, 1 }, result.Select(p => p.Value<int>("Count")));
            Assert.Equal("普通用户", result[0]["Users"][0].Value<string>("User"));
            Assert.Equal("好吃", result[0]["Users"][0].Value<string>("Note"));
            // The AppFactory.UserId user answered option 0, so only that option carries IsSelect;
            // an unselected option has no such key, so its value is null, not false.
            var mine = Item(admin, id, "&isuserresult=1&partakeuserid=" + AppFactory.UserId)["Options"];
            Assert.True(mine[0].Value<bool>("IsSelect"));
            Assert.Null(mine[1]["IsSelect"]);
            // An empty topic leaves the list unfiltered by topic; the vote id in the URL selects
            // it. Both accounts count as partakers of the one organisation id saved as
            // PartakeUsers.
            var partakers = Rows(admin, "GetResultUserList", "", "?voteid=" + id);
            Assert.Equal(2, partakers.Count);
            Assert.Equal("LorbeRia / 综合部", partakers.Single(p => p.Value<string>("UserName") == "普通用户").Value<string>("UserOrganize"));
        }

        [Fact]
        public void ResultByUserPageListsThePartakersForResultViewersOnly()
        {
            var admin = app.LoggedIn("admin");
            var topic = "按人员" + Guid.NewGuid().ToString("N");
            var id = NewVote(admin, topic);
            var page = admin.GetStringAsync("/LorbeRiaCore/Vote/ResultViewUser?id=" + id + "&tabid=t1").Result;
            Assert.Contains(topic, page);
            Assert.Contains("/LorbeRiaApi/Vote/GetResultUserList?voteid=", page);
            Assert.Contains("ResultView?id=" + id + "\\u0026tabid=t1", page);
            // The user did not create this vote, so the page answers with the not-found text only.
            Assert.Equal("未找到问卷！", app.LoggedIn("user").GetStringAsync("/LorbeRiaCore/Vote/ResultViewUser?id=" + id).Result);
        }

        [Fact]
        public void PublishedVotesCannotBeChangedAndCancelNeedsNoAnswers()
        {
            var admin = app.LoggedIn("admin");
            var user = app.LoggedIn("user");
            var id = NewVote(admin, "发布" + Guid.NewGuid().ToString("N"));
            var itemId = Item(admin, id).Value<string>("Id");
            // Cancelling a vote that was never published is refused with the same message as
            // cancelling one that has answers.
            Assert.Equal("问卷未发布或已有提交，不能取消发布！", AppFactory.Get(admin, Api + "Publish?status=0&voteid=" + id).Value<string>("msg"));
            AppFactory.Get(admin, Api + "Publish?status=1&voteid=" + id);
            // While published, SaveVote, SaveItem and DeleteItem are all refused.
            Assert.Equal("问卷已发布，不能修改！", AppFactory.Post(admin, Api + "SaveVote?voteid=" + id, new Dictionary<string, string> { { "Topic", "x" } }).Value<string>("msg"));
            Assert.Equal("问卷已发布，不能修改！", AppFactory.Post(admin, Api + "SaveItem?voteid=" + id, new Dictionary<string, string> { { "ItemTitle", "x" } }).Value<string>("msg"));
            Assert.Equal("问卷已发布，不能删除！", AppFactory.Get(admin, Api + "DeleteItem?voteid=" + id + "&itemid=" + itemId).Value<string>("msg"));
            // Cancelling succeeds because nobody has answered yet; after it, the item can be
            // deleted.
            Assert.Equal("取消发布成功！", AppFactory.Get(admin, Api + "Publish?status=0&voteid=" + id).Value<string>("msg"));
            Assert.Equal("删除成功！", AppFactory.Get(admin, Api + "DeleteItem?voteid=" + id + "&itemid=" + itemId).Value<string>("msg"));
            // A vote saved without PartakeUsers cannot be published.
            Assert.Equal("没有参与人，不能发布！", AppFactory.Get(admin, Api + "Publish?status=1&voteid=" + NewVoteWithout(admin)).Value<string>("msg"));
            // An id that is not a GUID gets the ID error from both Publish and GetItems.
            Assert.Equal("ID错误！", AppFactory.Get(admin, Api + "Publish?status=1&voteid=x").Value<string>("msg"));
            Assert.Equal("ID错误！", AppFactory.Get(admin, Api + "GetItems?voteid=x").Value<string>("msg"));
        }

        private static string NewVoteWithout(HttpClient admin)
        {
            var topic = "无人" + Guid.NewGuid().ToString("N");
            // Only a topic is posted, so the vote has no partakers.
            AppFactory.Post(admin, Api + "SaveVote", new Dictionary<string, string> { { "Topic", topic } });
            return Rows(admin, "GetMyList", topic).Single().Value<string>("Id");
        }

        [Fact]
        public void AnonymousAnswersHideTheUserAndCountOnce()
        {
            var admin = app.LoggedIn("admin");
            var user = app.LoggedIn("user");
            var id = NewVote(admin, "匿名" + Guid.NewGuid().ToString("N"), "1");
            AppFactory.Get(admin, Api + "Publish?status=1&voteid=" + id);
            var item = Item(user, id);
            // On the anonymous vote, the first answer (option 2 with a note) stands; the second
            // submit leaves the counts at [0, 0, 1], and the answer is listed under the anonymous
            // name, not the user's.
            Submit(user, id, item, 2, "随便");
            Submit(user, id, item, 0);
            var options = Item(admin, id, "&isresult=1")["Options"];
            Assert.Equal(new[] { 0, 0, 1 }, options.Select(p => p.Value<int>("Count")));
            Assert.Equal("匿名", options[2]["Users"][0].Value<string>("User"));
        }

        [Fact]
        public void SubmitAfterTheEndAndForeignResultsAndDeletesAreRefused()
        {
            var admin = app.LoggedIn("admin");
            var user = app.LoggedIn("user");
            var topic = "过期" + Guid.NewGuid().ToString("N");
            // The end time is already past; publishing still works, but the submit below is
            // refused.
            var id = NewVote(admin, topic, "0", "2020-01-01 08:00");
            AppFactory.Get(admin, Api + "Publish?status=1&voteid=" + id);
            Assert.Equal("问卷已过截止时间，不能提交！", Submit(user, id, Item(user, id), 0).Value<string>("msg"));
            // An unknown vote id is reported as not found.
            Assert.Equal("未找到问卷！", AppFactory.Post(user, Api + "Submit?voteid=" + Guid.NewGuid()).Value<string>("msg"));
            // The user did not create the vote, so both result lists are empty for them.
            Assert.Empty(Rows(user, "GetResultList", topic));
            Assert.Empty(Rows(user, "GetResultUserList", "", "?voteid=" + id));
            // The user's delete leaves the vote, which is still in the admin's list.
            AppFactory.Post(user, Api + "DeleteVote", new Dictionary<string, string> { { "ids", id } });
            Assert.Single(Rows(admin, "GetMyList", topic));
            // The stray "x" in the id list does not stop the vote from being deleted.
            AppFactory.Post(admin, Api + "DeleteVote", new Dictionary<string, string> { { "ids", id + ",x" } });
            Assert.Empty(Rows(admin, "GetMyList", topic));
            Assert.Empty(Rows(admin, "GetResultList", topic));
        }

        /// <summary>
        /// Unlike the helper in ProgramDesignerTests, this one needs a form; callers with nothing
        /// to post pass an empty dictionary.
        /// </summary>
        private static string PostText(HttpClient client, string url, Dictionary<string, string> form)
        {
            return client.PostAsync(url, new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void PagesEditItemsOptionsPublishAndResults()
        {
            var admin = app.LoggedIn("admin");
            const string Page = "/LorbeRiaCore/Vote/";
            Assert.Contains("Query?appid=1", admin.GetStringAsync(Page + "Index?appid=1").Result);
            // A new vote's edit page starts with Status 0.
            Assert.Contains("name=\"Status\" value=\"0\"", admin.GetStringAsync(Page + "Edit?id=").Result);
            var topic = "页面" + Guid.NewGuid().ToString("N");
            // Guid.Empty as Id makes Save create a vote; PartakeUsers takes a user as "u_" plus
            // that user's id.
            var vote = new Dictionary<string, string> { { "Id", Guid.Empty.ToString() }, { "Topic", topic }, { "PartakeUsers", "u_" + AppFactory.UserId }, { "Anonymous", "0" } };
            Assert.Equal("保存成功！", PostText(admin, Page + "Save", vote));
            // The page Query names its key "id", unlike the API's "Id".
            var id = AppFactory.Post(admin, Page + "Query", new Dictionary<string, string> { { "Topic", topic } })["rows"].Single().Value<string>("id");
            Assert.Contains("name=\"VoteId\" value=\"" + id + "\"", admin.GetStringAsync(Page + "EditOption?itemid=&id=" + id).Result);
            // trindex lists the row keys, and title_<key> gives each row's title; new rows may use
            // any keys, here 1 and 2.
            var option = new Dictionary<string, string> { { "Id", Guid.Empty.ToString() }, { "VoteId", id }, { "ItemTitle", "季节" }, { "SelectModel", "1" }, { "trindex", "1,2" }, { "title_1", "春" }, { "title_2", "夏" } };
            Assert.Equal("保存成功！", PostText(admin, Page + "SaveOption", option));
            var itemPage = admin.GetStringAsync(Page + "EditItem?id=" + id).Result;
            Assert.Contains("1. 季节", itemPage);
            // The item id is taken from the delItem('…') call in the EditItem page.
            var itemId = System.Text.RegularExpressions.Regex.Match(itemPage, "delItem\\('([^']+)'").Groups[1].Value;
            Assert.Equal(new[] { "春", "夏" }, AppFactory.Get(admin, Api + "GetItem?itemid=" + itemId)["Options"].Select(p => p.Value<string>("OptionTitle")));
            // Existing options are keyed by their 36-character GUID in trindex.
            var optionId = System.Text.RegularExpressions.Regex.Match(admin.GetStringAsync(Page + "EditOption?itemid=" + itemId + "&id=" + id).Result, "name=\"trindex\" value=\"([0-9a-f-]{36})\"").Groups[1].Value;
            // Only the one option's key is posted, so the other option is dropped and the renamed
            // one is the only option left.
            var edit = new Dictionary<string, string> { { "Id", itemId }, { "VoteId", id }, { "ItemTitle", "季节" }, { "SelectModel", "1" }, { "trindex", optionId }, { "title_" + optionId, "春天" } };
            PostText(admin, Page + "SaveOption", edit);
            Assert.Equal("春天", AppFactory.Get(admin, Api + "GetItem?itemid=" + itemId)["Options"].Single().Value<string>("OptionTitle"));
            Assert.Equal("发布成功！", PostText(admin, Page + "Publish", new Dictionary<string, string> { { "id", id }, { "status", "1" } }));
            // The page's DeleteItem is refused while the vote is published, like the API's.
            Assert.Equal("问卷已发布，不能删除！", PostText(admin, Page + "DeleteItem?itemid=" + itemId + "&id=" + id, new Dictionary<string, string>()));
            Assert.Contains("QueryResultList?appid=1", admin.GetStringAsync(Page + "ResultList?appid=1").Result);
            Assert.Single(AppFactory.Post(admin, Page + "QueryResultList", new Dictionary<string, string> { { "Topic", topic } })["rows"]);
            Assert.Contains("春天", admin.GetStringAsync(Page + "ResultView?id=" + id).Result);
            // Cancel publish, delete the item, then delete the vote; afterwards EditItem answers
            // with the not-found text.
            Assert.Equal("取消发布成功！", PostText(admin, Page + "Publish", new Dictionary<string, string> { { "id", id }, { "status", "0" } }));
            Assert.Equal("删除成功！", PostText(admin, Page + "DeleteItem?itemid=" + itemId + "&id=" + id, new Dictionary<string, string>()));
            Assert.Equal("删除成功！", PostText(admin, Page + "Delete", new Dictionary<string, string> { { "ids", id } }));
            Assert.Equal("未找到问卷！", admin.GetStringAsync(Page + "EditItem?id=" + id).Result);
        }
    }
}
