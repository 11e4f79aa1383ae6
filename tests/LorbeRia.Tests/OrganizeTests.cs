/*
 * Drives the organisation, user, work group, menu, app library, user setting and open-API
 * features, both through the JSON API under Api and through the server-rendered LorbeRiaCore
 * pages. Page replies are checked as plain text or HTML with substring asserts. Form builds form
 * posts from alternating key and value strings, PostJson sends JSON bodies, Ok asserts success
 * with the reply as the failure message, and Text fetches a page and asserts a 2xx status. Most
 * tests create their own records under random name suffixes, find them again through list
 * endpoints or Business classes, and delete them. Static Config flags changed by a test are
 * restored in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Organisation, users, work groups, menus and grants, app library and buttons, user settings, open-API cache clearing.
    /// </summary>
    [Collection("app")]
    public class OrganizeTests
    {
        private const string Root = "04f12beb-d99d-43df-ac9a-3042957d6bda";
        private const string Dept = "7aa58da8-5883-4cb3-8bbf-f68bb3a62545";
        private const string RootMenu = "c1d2e3f4-0000-4000-8000-000000000001";
        private const string SystemType = "b2ec6e1a-4a3b-4c2a-9d0a-1f0c2c3b2a03";
        private const string Api = "/LorbeRiaApi/";
        private readonly AppFactory app;

        public OrganizeTests(AppFactory app)
        {
            this.app = app;
        }

        private static Dictionary<string, string> Form(params string[] pairs)
        {
            var form = new Dictionary<string, string>();
            for (var i = 0; i < pairs.Length; i += 2)
            {
                form[pairs[i]] = pairs[i + 1];
            }
            return form;
        }

        private static JObject PostJson(HttpClient client, string url, object body)
        {
            var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            // Blocks on .Result and parses the body as a JSON object. A non-JSON reply throws here
            // instead of failing an assert.
            return JObject.Parse(client.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result);
        }

        private static void Ok(JObject json)
        {
            // Passing the whole reply as the message shows the server's msg when the assert fails.
            Assert.True(json.Value<bool>("success"), json.ToString());
        }

        /// <summary>
        /// Adds an organisation under a parent through the API and returns its id.
        /// </summary>
        private static string AddOrganize(HttpClient admin, string parent, string name)
        {
            // With type=1, the Id field is taken as the parent and a child is added under it. The
            // reply does not return the new id.
            Ok(AppFactory.Post(admin, Api + "Organize/Save?type=1", Form("Id", parent, "Name", name, "Type", "2", "Status", "0")));
            // The new id is found among the parent's sort items by title. Last picks the newest
            // entry when an earlier run left a node with the same name, such as the fixed "测试科室".
            return AppFactory.Get(admin, Api + "Organize/GetSortItems?id=" + parent)["data"].Last(p => p.Value<string>("title") == name).Value<string>("id");
        }

        private static string AddUser(HttpClient admin, string parent, string name)
        {
            var account = AppFactory.Post(admin, Api + "Organize/GetInitAccount", Form("name", name)).Value<string>("msg");
            Ok(AppFactory.Post(admin, Api + "Organize/SaveUser?isadd=1&parentid=" + parent, Form("Name", name, "Account", account)));
            // SaveUser does not return the id, so it is looked up by the unique account.
            return new Business.User().GetAll().First(p => p.Account == account).Id.ToString();
        }

        [Fact]
        public void OrganizeTreeSaveMoveSortAndDelete()
        {
            var admin = app.LoggedIn("admin");
            var tree = AppFactory.Post(admin, Api + "Organize/GetTreeJson")["data"][0];
            Assert.Equal(Root, tree.Value<string>("id"));
            Assert.Contains(tree["childs"], p => p.Value<string>("id") == Dept);
            // A six-character GUID suffix keeps the unit name distinct across runs.
            var unit = AddOrganize(admin, Dept, "测试单位" + Guid.NewGuid().ToString("N").Substring(0, 6));
            var child = AddOrganize(admin, unit, "测试科室");
            Assert.Single(AppFactory.Get(admin, Api + "Organize/GetTreeChildsJson?parentid=" + unit)["data"]);
            Assert.Equal("不能移动根组织", AppFactory.Post(admin, Api + "Organize/SaveMove", Form("id", Root, "toid", unit)).Value<string>("msg"));
            Ok(AppFactory.Post(admin, Api + "Organize/SaveMove", Form("id", child, "toid", Dept)));
            // SaveSort takes the ids in their new order, so child becomes the first sibling under
            // Dept.
            Ok(AppFactory.Post(admin, Api + "Organize/SaveSort", Form("ids", child + "," + unit)));
            Assert.Equal(child, AppFactory.Get(admin, Api + "Organize/GetSortItems?id=" + Dept)["data"][0].Value<string>("id"));
            // showfullname=1 gives the path from the root, joined with " / ".
            Assert.Equal("LorbeRia / 综合部", AppFactory.Post(admin, Api + "Organize/GetText?showfullname=1", Form("value", Dept))["data"][0].Value<string>("title"));
            // The search result is a tree under root, with the matches in its childs.
            var found = AppFactory.Post(admin, Api + "Organize/SearchOrganize", Form("key", "测试科室", "root", Root))["data"][0]["childs"];
            Assert.Contains(found, p => p.Value<string>("id") == child);
            Assert.Equal(Dept, AppFactory.Get(admin, Api + "Organize/Get?id=" + child).Value<string>("ParentId"));
            var user = AddUser(admin, unit, "删除测试");
            Ok(AppFactory.Post(admin, Api + "Organize/Delete", Form("id", unit)));
            // Deleting an organisation also deletes the users inside it.
            Assert.Null(new Business.User().Get(Guid.Parse(user)));
            Ok(AppFactory.Post(admin, Api + "Organize/Delete", Form("id", child)));
            Assert.False(AppFactory.Post(admin, Api + "Organize/Delete", Form("id", "x")).Value<bool>("success"));
        }

        [Fact]
        public void UserSaveAccountPasswordMoveAndSort()
        {
            var admin = app.LoggedIn("admin");
            Assert.Equal("zhangsan", AppFactory.Post(admin, Api + "Organize/GetInitAccount", Form("name", "张三")).Value<string>("msg"));
            var user = AddUser(admin, Dept, "李四");
            var account = new Business.User().Get(Guid.Parse(user)).Account;
            // StartsWith, because a suffix is added when the plain account is already taken.
            Assert.StartsWith("lisi", account);
            Assert.Equal("帐号已被使用", AppFactory.Post(admin, Api + "Organize/SaveUser?isadd=1&parentid=" + Dept, Form("Name", "x", "Account", "admin")).Value<string>("msg"));
            // ValidAccount checks the value against accounts held by users other than id.
            Assert.False(AppFactory.Post(admin, Api + "Organize/ValidAccount?id=" + user, Form("value", "admin")).Value<bool>("success"));
            var model = AppFactory.Get(admin, Api + "Organize/GetUser?id=" + user);
            // Sending back the Password value from GetUser keeps the existing password while
            // renaming.
            Ok(AppFactory.Post(admin, Api + "Organize/SaveUser?id=" + user, Form("Id", user, "Name", "李四二", "Account", account, "Password", model.Value<string>("Password"))));
            Assert.Equal("李四二", new Business.User().GetName(Guid.Parse(user)));
            // parttiem=1, spelled as the endpoint reads it, adds a part-time relation under Root
            // instead of moving the user.
            Ok(AppFactory.Post(admin, Api + "Organize/SaveMoveUser", Form("id", user, "toid", Root, "parttiem", "1")));
            var relation = AppFactory.Get(admin, Api + "Organize/GetTreeChildsJson?parentid=" + Root)["data"].First(p => p.Value<string>("title").StartsWith("李四二"));
            Assert.Equal(6, relation.Value<int>("type"));
            // The tree node id of the part-time relation differs from the user id, but GetUser
            // maps it back to the user.
            Assert.Equal(user, AppFactory.Get(admin, Api + "Organize/GetUser?id=" + relation.Value<string>("id")).Value<string>("Id"));
            Ok(AppFactory.Post(admin, Api + "Organize/SaveMoveUser", Form("id", user, "toid", Root)));
            // Without parttiem the move changes the main organisation, so exactly one main
            // relation to Root remains.
            Assert.Single(new Business.OrganizeUser().GetListByUserId(Guid.Parse(user)), p => p.OrganizeId == Guid.Parse(Root) && p.IsMain == 1);
            var sorted = AppFactory.Get(admin, Api + "Organize/GetUserSortItems?id=" + Root)["data"].Select(p => p.Value<string>("id")).Reverse().ToList();
            Ok(AppFactory.Post(admin, Api + "Organize/SaveUserSort", Form("ids", string.Join(",", sorted))));
            Assert.Equal(sorted[0], AppFactory.Get(admin, Api + "Organize/GetUserSortItems?id=" + Root)["data"][0].Value<string>("id"));
            Ok(AppFactory.Post(admin, Api + "Organize/SaveUserSortEle?organizeid=" + Root, Form("ids", user)));
            Assert.Contains("111", AppFactory.Post(admin, Api + "Organize/InitPassword", Form("id", user)).Value<string>("msg"));
            Ok(AppFactory.Post(admin, Api + "Organize/DeleteUser", Form("id", user)));
            Assert.Equal("人员ID错误", AppFactory.Post(admin, Api + "Organize/DeleteUser", Form("id", "")).Value<string>("msg"));
        }

        [Fact]
        public void CurrentUserInfoPasswordImagesAndShortcuts()
        {
            var admin = app.LoggedIn("admin");
            Assert.Equal(AppFactory.AdminId, AppFactory.Get(admin, Api + "Organize/GetCurrentUser").Value<string>("Id"));
            Ok(AppFactory.Post(admin, Api + "Organize/SaveUserInfo", Form("Tel", "0101", "Mobile", "13800000000")));
            Assert.Equal("0101", new Business.User().Get(Guid.Parse(AppFactory.AdminId)).Tel);
            Assert.Equal("旧密码错误", AppFactory.Post(admin, Api + "Organize/SaveEditPass", Form("OldPass", "bad", "NewPass", "1")).Value<string>("msg"));
            // Saving the same password keeps admin's login valid for the other tests.
            Ok(AppFactory.Post(admin, Api + "Organize/SaveEditPass", Form("OldPass", "111", "NewPass", "111")));
            var sign = AppFactory.Get(admin, Api + "Organize/GetUserSignImgSrc").Value<string>("msg");
            Assert.Equal("image/png", admin.GetAsync(sign).Result.Content.Headers.ContentType.MediaType);
            Ok(AppFactory.Get(admin, Api + "Organize/ResetUserSignImg"));
            var png = Convert.ToBase64String(admin.GetByteArrayAsync(sign).Result);
            // The header image is posted as a base64 data URL.
            Ok(AppFactory.Post(admin, Api + "Organize/SaveUserHeaderImg", Form("img", "data:image/png;base64," + png)));
            Assert.Contains("/user-headers/", AppFactory.Get(admin, Api + "Organize/GetUserHeaderImgSrc").Value<string>("msg"));
            Ok(AppFactory.Get(admin, Api + "Organize/ResetUserHeaderImg"));
            // After a reset there is no header image, so the src lookup reports failure.
            Assert.False(AppFactory.Get(admin, Api + "Organize/GetUserHeaderImgSrc").Value<bool>("success"));
            Ok(AppFactory.Post(admin, Api + "Organize/SaveUserShortuct", Form("menus", "[{\"id\":\"c0000000-0000-4000-8000-000000000002\"},{\"id\":\"c0000000-0000-4000-8000-000000000001\"}]")));
            // Shortcuts keep the order of the posted array, so the first title comes from the
            // first id.
            Assert.Equal("在线用户", AppFactory.Get(admin, Api + "Organize/GetUserShortuct")["data"][0].Value<string>("title"));
            Assert.Contains(AppFactory.Get(admin, Api + "Organize/GetUserMenu")["data"], p => p.Value<string>("url") == "/system/organize/index");
            Assert.NotEmpty(AppFactory.Get(admin, Api + "Organize/GetChildsUserMenu?id=" + AppFactory.AdminId + "&parentid=" + RootMenu)["data"]);
        }

        [Fact]
        public void WorkGroupsExpandMembersAndGrantMenus()
        {
            var admin = app.LoggedIn("admin");
            var plain = app.LoggedIn("user");
            // Before any grant, the plain user gets code 403 on the online user list.
            Assert.Equal(403, AppFactory.Post(plain, Api + "Organize/GetOnlineUserList").Value<int>("code"));
            var name = "测试组" + Guid.NewGuid().ToString("N").Substring(0, 6);
            Ok(AppFactory.Post(admin, Api + "Organize/SaveWorkGroup?isadd=1", Form("Name", name, "Members", Dept)));
            var group = new Business.WorkGroup().GetAll().First(p => p.Name == name).Id.ToString();
            Assert.Contains(AppFactory.Get(admin, Api + "Organize/GetWorkGroupTreeChildsJson?parentid=" + group)["data"], p => p.Value<string>("id") == AppFactory.UserId);
            Assert.Contains(AppFactory.Post(admin, Api + "Organize/GetWorkGroupTreeJson?loadusers=1")["data"][0]["childs"], p => p.Value<string>("id") == group);
            Assert.Contains(AppFactory.Post(admin, Api + "Organize/GetWorkGroupTreeJson?showroot=0&rootid=" + group)["data"], p => p.Value<string>("id") == group);
            Assert.Equal("综合部", AppFactory.Get(admin, Api + "Organize/GetWorkGroup?id=" + group)["OrgTitle"][0].Value<string>("title"));
            Assert.Equal(5, AppFactory.Post(admin, Api + "Organize/GetSelectedDatas", Form("value", "w_" + group))["data"][0].Value<int>("type"));
            var grant = "[{\"id\":\"c0000000-0000-4000-8000-000000000002\",\"params\":\"\"}]";
            Ok(AppFactory.Post(admin, Api + "Menu/SaveSet?type=workgroup&id=" + group, Form("data", grant)));
            Assert.Single(AppFactory.Get(admin, Api + "Menu/GetTreeTable?type=workgroup&id=" + group)["selects"]);
            Assert.Equal(0, AppFactory.Post(plain, Api + "Organize/GetOnlineUserList").Value<int>("code"));
            // Replacing the members with admin alone removes user's access again, so grants follow
            // the current membership.
            Ok(AppFactory.Post(admin, Api + "Organize/SaveWorkGroup?id=" + group, Form("Id", group, "Name", name, "Members", "u_" + AppFactory.AdminId)));
            Assert.Equal(403, AppFactory.Post(plain, Api + "Organize/GetOnlineUserList").Value<int>("code"));
            Ok(AppFactory.Post(admin, Api + "Organize/SaveWorkGroupSort", Form("ids", group)));
            // Grants are cleared before the group is deleted.
            Ok(AppFactory.Post(admin, Api + "Menu/SaveSet?type=workgroup&id=" + group, Form("data", "[]")));
            Ok(AppFactory.Post(admin, Api + "Organize/DeleteWorkGroup", Form("id", group)));
            Assert.Equal("未找到要删除的工作组", AppFactory.Post(admin, Api + "Organize/DeleteWorkGroup", Form("id", group)).Value<string>("msg"));
        }

        [Fact]
        public void MenuTreeSaveSortAndDelete()
        {
            var admin = app.LoggedIn("admin");
            Assert.Single(AppFactory.Get(admin, Api + "Menu/GetTreeJson?isele=1")["data"]);
            Ok(PostJson(admin, Api + "Menu/Save?type=1", new { Id = RootMenu, Title = "测试菜单", AppLibraryId = "a0000000-0000-4000-8000-000000000005" }));
            var menu = AppFactory.Get(admin, Api + "Menu/GetSortItems?id=" + RootMenu)["data"].Last(p => p.Value<string>("title") == "测试菜单").Value<string>("id");
            // Get resolves the AppLibraryId to its library type's title.
            Assert.Equal("系统管理", AppFactory.Get(admin, Api + "Menu/Get?id=" + menu)["AppLibraryTypeName"][0].Value<string>("title"));
            Ok(PostJson(admin, Api + "Menu/Save?type=1", new { Id = menu, Title = "子菜单" }));
            var child = AppFactory.Get(admin, Api + "Menu/GetTreeChildsJson?parentid=" + menu)["data"][0];
            Ok(PostJson(admin, Api + "Menu/Save?type=0&id=" + child.Value<string>("id"), new { Id = child.Value<string>("id"), ParentId = menu, Title = "子菜单二" }));
            Assert.Equal("子菜单二", AppFactory.Get(admin, Api + "Menu/GetTreeChildsJson?parentid=" + menu)["data"][0].Value<string>("title"));
            Ok(AppFactory.Post(admin, Api + "Menu/SaveSort", Form("ids", child.Value<string>("id"))));
            Assert.Contains(AppFactory.Get(admin, Api + "Menu/GetTreeJson")["data"][0]["childs"], p => p.Value<string>("id") == menu);
            Assert.Equal("不能删除根菜单", AppFactory.Post(admin, Api + "Menu/Delete", Form("id", RootMenu)).Value<string>("msg"));
            // Deleting a menu also deletes its child, so the count is 2.
            Assert.Equal("共删除了2个菜单", AppFactory.Post(admin, Api + "Menu/Delete", Form("id", menu)).Value<string>("msg"));
        }

        [Fact]
        public void AppLibraryListSaveButtonsImportAndSystemButtons()
        {
            var admin = app.LoggedIn("admin");
            // size is the page size. total counts every match, so it can exceed the page.
            Assert.True(AppFactory.Post(admin, Api + "Applibrary/GetList", Form("type", SystemType, "size", "2")).Value<int>("total") > 2);
            // Get with only typeid returns a blank model with its option lists filled in.
            Assert.Equal("默认", AppFactory.Get(admin, Api + "Applibrary/Get?typeid=" + SystemType)["OpenModeTitle"][0].Value<string>("title"));
            Ok(PostJson(admin, Api + "Applibrary/Save", new { Title = "测试应用", Address = "/test/app", Type = SystemType, OpenMode = 1 }));
            // The tree child exposes the app id as "value", not "id".
            var appId = AppFactory.Get(admin, "/LorbeRiaApi/Applibrary/GetTreeChildsJson?parentid=" + SystemType)["data"].First(p => p.Value<string>("title") == "测试应用").Value<string>("value");
            Assert.Equal("/test/app", AppFactory.Get(admin, Api + "Applibrary/GetUrl?appid=" + appId)["url"].ToString());
            // rowslength says how many indexed rows, 0[...] to n-1[...], the endpoint reads from
            // the form.
            Ok(AppFactory.Post(admin, Api + "Applibrary/SaveButtons?rowslength=2&id=" + appId, Form("0[Name]", "新增", "0[Sort]", "5", "1[Name]", "删除", "1[Sort]", "10")));
            var rows = AppFactory.Get(admin, Api + "Applibrary/GetButtons?appid=" + appId)["rows"];
            Assert.Equal(2, rows.Count());
            Ok(AppFactory.Post(admin, Api + "Applibrary/SaveButtons?rowslength=1&id=" + appId, Form("0[Id]", rows[1].Value<string>("Id"), "0[Name]", "移除", "0[Sort]", "10")));
            Assert.Equal("移除", AppFactory.Get(admin, Api + "Applibrary/GetButtons?appid=" + appId)["rows"].Single().Value<string>("Name"));
            var export = new Business.AppLibrary().Export(appId);
            Assert.Equal("共删除了1项", AppFactory.Post(admin, Api + "Applibrary/Delete", Form("ids", appId)).Value<string>("msg"));
            Directory.CreateDirectory(Config.FilePath);
            File.WriteAllText(Config.FilePath + "import-test.json", export);
            // Import takes file names relative to Config.FilePath, each encrypted with DESEncrypt.
            Assert.Equal("导入成功", AppFactory.Post(admin, Api + "Applibrary/Import", Form("files", "import-test.json".DESEncrypt())).Value<string>("msg"));
            Assert.Single(AppFactory.Get(admin, Api + "Applibrary/GetButtons?appid=" + appId)["rows"]);
            Assert.Equal("没有选择要导入的文件", AppFactory.Post(admin, Api + "Applibrary/Import", Form("files", "")).Value<string>("msg"));
            Ok(AppFactory.Post(admin, Api + "Applibrary/Delete", Form("ids", appId)));
            // A system button needs both a name and Events.
            Assert.Equal("名称和脚本不能为空", AppFactory.Post(admin, Api + "Applibrary/SaveSystemButton", Form("Name", "打印")).Value<string>("msg"));
            Ok(AppFactory.Post(admin, Api + "Applibrary/SaveSystemButton", Form("Name", "打印测试", "Events", "print()")));
            var button = AppFactory.Post(admin, Api + "Applibrary/GetSystemButtonList", Form("name", "打印测试"))["data"].Single().Value<string>("Id");
            Assert.Equal("print()", AppFactory.Get(admin, Api + "Applibrary/GetSystemButton?id=" + button).Value<string>("Events"));
            Ok(AppFactory.Post(admin, Api + "Applibrary/DeleteSystemButton", Form("ids", button)));
        }

        [Fact]
        public void WorkDatesOnlineUsersAndOpenApiCacheClearing()
        {
            var admin = app.LoggedIn("admin");
            Assert.NotEmpty(AppFactory.Get(admin, Api + "Organize/GetWorkDateYearOptions")["data"]);
            Ok(AppFactory.Post(admin, Api + "Organize/SaveWorkDate", Form("year", "2030", "days", "[{\"day\":\"2030-01-05\",\"iswork\":1}]")));
            var days = AppFactory.Get(admin, Api + "Organize/GetWorkDateDays?year=2030");
            Assert.Equal(1, days.Value<int>("workdaycount"));
            Assert.Equal(1, days["days"][0]["days"][0]["days"][5].Value<int>("iswork"));
            Assert.Equal(0, AppFactory.Get(admin, Api + "Organize/GetWorkDateDays?year=2033")["days"][0]["days"][0]["days"][5].Value<int>("iswork"));
            Assert.Equal("年份错误", AppFactory.Post(admin, Api + "Organize/SaveWorkDate", Form("year", "")).Value<string>("msg"));
            // Logging in the plain user gives it an online entry to find and clear.
            var plain = app.LoggedIn("user");
            var online = AppFactory.Post(admin, Api + "Organize/GetOnlineUserList", Form("name", "普通用户"))["rows"].Single();
            Ok(AppFactory.Post(admin, Api + "Organize/ClearOnlineUser", Form("ids", online.Value<string>("Id"))));
            // Clearing the online entry ends that session, so the next API call returns code 401.
            Assert.Equal(401, AppFactory.Get(plain, Api + "Organize/GetCurrentUser").Value<int>("code"));
            // Enterprise WeChat is off in the default Config, so the sync is refused.
            Assert.Equal("未启用企业微信", AppFactory.Get(admin, Api + "Organize/SyncToEnterpriseWeChat").Value<string>("msg"));
            Assert.Equal("未找到人员", AppFactory.Get(admin, Api + "Organize/GetWorkGivetoInfo?userid=x").Value<string>("msg"));
            Assert.Equal("没有选择要移交的工作", AppFactory.Post(admin, Api + "Organize/SaveUserWorkGiveto", Form("UserId", AppFactory.UserId, "Receiver", "u_" + AppFactory.AdminId)).Value<string>("msg"));
            var client = app.NewClient();
            // The open API hands out a token for a code and key pair posted as JSON.
            var token = JObject.Parse(client.PostAsync("/LorbeRiaOpenApi/Token/Get", new StringContent("{\"code\":\"demo\",\"key\":\"demo-key\"}")).Result.Content.ReadAsStringAsync().Result).Value<string>("token");
            var cached = new Business.Organize().GetAll();
            foreach (var action in new[] { "ClearAllOrganize", "ClearOrganize", "ClearUser", "ClearWorkgroup" })
            {
                // code must be "code|key", with the pipe URL-encoded. The code alone is refused
                // for each action.
                Assert.True(AppFactory.Get(client, "/LorbeRiaOpenApi/Organize/" + action + "?token=" + token + "&code=demo%7Cdemo-key").Value<bool>("success"));
                Assert.False(AppFactory.Get(client, "/LorbeRiaOpenApi/Organize/" + action + "?token=" + token + "&code=demo").Value<bool>("success"));
            }
            // GetAll returns a different instance after the caches are cleared.
            Assert.NotSame(cached, new Business.Organize().GetAll());
        }

        private static string Text(HttpClient client, string url, Dictionary<string, string> form = null)
        {
            // Posts form data when form is given, otherwise sends a GET. The URL is the assert
            // message, so a failing page is named.
            var response = form == null ? client.GetAsync(url).Result : client.PostAsync(url, new FormUrlEncodedContent(form)).Result;
            Assert.True(response.IsSuccessStatusCode, url);
            return response.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void OrganizePagesSaveMoveAndDelete()
        {
            var admin = app.LoggedIn("admin");
            Assert.Contains("mymember", Text(admin, "/LorbeRiaCore/Organize/Body?id=" + Dept));
            // isadddept=1 adds a department under id. The page replies in plain text.
            Assert.Equal("保存成功!", Text(admin, "/LorbeRiaCore/Organize/Save?isadddept=1&id=" + Dept, Form("name", "页面部门", "Type", "2")));
            var dept = new Business.Organize().GetChilds(Guid.Parse(Dept)).Last(p => p.Name == "页面部门").Id.ToString();
            Assert.Contains("页面部门", Text(admin, "/LorbeRiaCore/Organize/Body?id=" + dept));
            Assert.Equal("名称不能为空或组织不存在!", Text(admin, "/LorbeRiaCore/Organize/Save?id=" + dept, Form("name", "")));
            Assert.Equal("移动成功!", Text(admin, "/LorbeRiaCore/Organize/DeptMove?id=" + dept, Form("toOrgId", Root)));
            var account = Text(admin, "/LorbeRiaCore/Organize/GetAccountByName", Form("name", "页面人员"));
            Assert.StartsWith("yemianrenyuan", account);
            Assert.Contains("Account", Text(admin, "/LorbeRiaCore/Organize/Users?isadduser=1&id=" + dept));
            Assert.Equal("保存成功!", Text(admin, "/LorbeRiaCore/Organize/SaveUser?isadduser=1&id=" + dept, Form("Name", "页面人员", "Account", account)));
            // Guid.Empty as id checks the account as if for a new user.
            Assert.Equal("帐号已被使用!", Text(admin, "/LorbeRiaCore/Organize/CheckAccount?id=" + Guid.Empty + "&value=" + account));
            var user = new Business.User().GetAll().First(p => p.Account == account).Id.ToString();
            var edit = Text(admin, "/LorbeRiaCore/Organize/Users?id=" + user);
            Assert.Contains("页面部门", edit);
            // The edit page never renders the stored password.
            Assert.Contains("name=\"password\" value=\"\"", edit);
            // isjz=1 adds a part-time relation to Dept.
            Assert.Equal("调动成功!", Text(admin, "/LorbeRiaCore/Organize/MoveUser?id=" + user, Form("toOrgId", Dept, "isjz", "1")));
            Assert.Contains("111", Text(admin, "/LorbeRiaCore/Organize/InitUserPassword?id=" + user, Form()));
            Assert.Contains(user, Text(admin, "/LorbeRiaCore/Organize/TreeRefresh?parentid=" + dept));
            Assert.Contains(Dept, Text(admin, "/LorbeRiaCore/Organize/Tree1?showtype=0"));
            var found = Text(admin, "/LorbeRiaCore/Organize/Tree1?showtype=0&searchword=" + Uri.EscapeDataString("页面人员"));
            Assert.Contains(user, found);
            Assert.DoesNotContain(Dept, found);
            Assert.Equal("删除成功!", Text(admin, "/LorbeRiaCore/Organize/DeleteUser?id=" + user, Form()));
            // Contains, because this reply carries more than the bare message.
            Assert.Contains("删除成功", Text(admin, "/LorbeRiaCore/Organize/Delete?id=" + dept, Form()));
            Assert.DoesNotContain("<form", Text(admin, "/LorbeRiaCore/Organize/Empty"));
        }

        [Fact]
        public void OrganizeFramesetTreeRefreshesTheEditedNodesParent()
        {
            var admin = app.LoggedIn("admin");
            // The frameset passes tabid to both frames and opens Body on Root.
            var index = Text(admin, "/LorbeRiaCore/Organize/Index?tabid=t1");
            Assert.Contains("src=\"Tree?tabid=t1\"", index);
            Assert.Contains("src=\"Body?id=" + Root + "&tabid=t1\"", index);
            Assert.Contains("function reLoad(id)", Text(admin, "/LorbeRiaCore/Organize/Tree?tabid=t1"));
            // Body renders a call to the tree frame's reLoad with the node's parent, here Root for
            // Dept.
            Assert.Contains("parent.frames[0].reLoad('" + Root + "')", Text(admin, "/LorbeRiaCore/Organize/Body?id=" + Dept));
        }

        [Fact]
        public void OrganizeSortAndMenuPagesReadTheirOrganizeOrUser()
        {
            var admin = app.LoggedIn("admin");
            var sort = Text(admin, "/LorbeRiaCore/Organize/Sort?id=" + Dept);
            // The Sort page lists the siblings of the organisation, so it loads the sort items of
            // its parent.
            Assert.Contains("/LorbeRiaApi/Organize/GetSortItems?id=" + Root, sort);
            Assert.Contains("parent.frames[0].reLoad('" + Root + "')", sort);
            Assert.Equal("未找到该组织!", Text(admin, "/LorbeRiaCore/Organize/Sort?id=" + Guid.NewGuid()));
            // UserSort for a user id points at that user's organisation.
            Assert.Contains("/LorbeRiaApi/Organize/GetUserSortItems?id=" + Dept, Text(admin, "/LorbeRiaCore/Organize/UserSort?id=" + AppFactory.UserId));
            Assert.Contains("var query = \"id=" + Dept + "\"", Text(admin, "/LorbeRiaCore/Organize/SetMenu?id=" + Dept));
            // This id resolves to a user, so the menu query switches to type=user with the user's
            // id and the back link returns to Users with the id as passed.
            var userMenu = Text(admin, "/LorbeRiaCore/Organize/SetMenu?id=D0000000-0000-4000-8000-000000000002");
            Assert.Contains("var query = \"type=user&id=" + AppFactory.UserId + "\"", userMenu);
            Assert.Contains("window.location='Users?id=D0000000-0000-4000-8000-000000000002'", userMenu);
            Assert.Contains("GetUserMenu?id=" + AppFactory.UserId, Text(admin, "/LorbeRiaCore/Organize/ShowUserMenu?id=" + AppFactory.UserId + "&prevurl=%2Fback"));
        }

        [Fact]
        public void SyncToEnterpriseWeChatSendsDepartmentsAndMembersToTheStandIn()
        {
            var admin = app.LoggedIn("admin");
            // Both flags are saved so the finally block can restore them for the other tests.
            var (isUse, isSync) = (Config.EnterpriseWeChatIsUse, Config.EnterpriseWeChatIsSyncOrganize);
            try
            {
                Config.EnterpriseWeChatIsUse = Config.EnterpriseWeChatIsSyncOrganize = true;
                Ok(AppFactory.Get(admin, Api + "Organize/SyncToEnterpriseWeChat"));
            }
            finally
            {
                (Config.EnterpriseWeChatIsUse, Config.EnterpriseWeChatIsSyncOrganize) = (isUse, isSync);
            }
            // The WeChat API server at Config.EnterpriseWeChatApiUrl is queried directly, to see
            // what the sync sent.
            using (var client = new HttpClient { BaseAddress = new Uri(Config.EnterpriseWeChatApiUrl + "/") })
            {
                var token = AppFactory.Get(client, "gettoken?corpid=&corpsecret=x").Value<string>("access_token");
                // The synced department keeps its name and is placed under parent 1.
                Assert.Contains(AppFactory.Get(client, "department/list?access_token=" + token)["department"], p => p.Value<string>("name") == "综合部" && p.Value<int>("parentid") == 1);
                Assert.Equal(2, AppFactory.Get(client, "user/get?userid=user&access_token=" + token)["department"][0].Value<int>());
            }
        }

        [Fact]
        public void MemberPickerPage()
        {
            var admin = app.LoggedIn("admin");
            // The picker renders each preselected value as an entry carrying its member string.
            Assert.Contains("currentDel=this;showinfo('u_" + AppFactory.UserId, Text(admin, "/LorbeRiaCore/Controls/Member_Index?eid=Leader&user=1&values=u_" + AppFactory.UserId));
            Assert.Equal("LorbeRia / 综合部", Text(admin, "/LorbeRiaCore/Controls/Member_GetNote?id=" + Dept));
            // For a u_ value, the note gives the path of the user's organisation.
            Assert.Equal("LorbeRia / 综合部", Text(admin, "/LorbeRiaCore/Controls/Member_GetNote?id=u_" + AppFactory.UserId));
        }

        [Fact]
        public void AppLibraryPagesListEditButtonsExportImport()
        {
            var admin = app.LoggedIn("admin");
            Assert.Contains("<iframe id=\"tab1\"", Text(admin, "/LorbeRiaCore/Applibrary/Index?appid=a&tabid=tab1"));
            Assert.Contains("b2ec6e1a-4a3b-4c2a-9d0a-1f0c2c3b2a02", Text(admin, "/LorbeRiaCore/Applibrary/Tree"));
            Assert.Contains("exportApplibrary", Text(admin, "/LorbeRiaCore/Applibrary/List?typeid=" + SystemType));
            Assert.Contains("selected=\"selected\"", Text(admin, "/LorbeRiaCore/Applibrary/Edit?typeid=" + SystemType));
            Assert.Equal("保存成功!", Text(admin, "/LorbeRiaCore/Applibrary/Save", Form("Title", "页面应用", "Address", "/page/app", "Type", SystemType)));
            Assert.Equal("标题、地址和分类不能为空!", Text(admin, "/LorbeRiaCore/Applibrary/Save", Form("Title", "x")));
            // Query returns grid JSON, and the single row carries the new app id.
            var grid = JObject.Parse(Text(admin, "/LorbeRiaCore/Applibrary/Query", Form("Title", "页面应用", "typeid", SystemType)));
            var appId = grid["rows"].Single().Value<string>("id");
            // buttonindex names the row suffix, so the fields end in _1.
            Assert.Equal("保存成功!", Text(admin, "/LorbeRiaCore/Applibrary/SaveButton?id=" + appId, Form("buttonindex", "1", "buttonname_1", "添加", "buttonsort_1", "5")));
            Assert.Contains("buttonname_", Text(admin, "/LorbeRiaCore/Applibrary/Button?id=" + appId));
            var export = Text(admin, "/LorbeRiaCore/Applibrary/Export?ids=" + appId);
            Assert.Equal("共删除了1项!", Text(admin, "/LorbeRiaCore/Applibrary/Delete", Form("ids", appId)));
            Assert.Contains("FileUpload1", Text(admin, "/LorbeRiaCore/Applibrary/Import"));
            // The upload field must be named FileUpload1 for ImportSave to read it.
            var upload = new MultipartFormDataContent { { new StringContent(export), "FileUpload1", "applibrary.json" } };
            // An empty errmsg in the reply script means that the import succeeded.
            Assert.Contains("errmsg = \"\"", admin.PostAsync("/LorbeRiaCore/Applibrary/ImportSave", upload).Result.Content.ReadAsStringAsync().Result);
            Assert.Single(new Business.AppLibraryButton().GetListByApplibraryId(Guid.Parse(appId)));
            Text(admin, "/LorbeRiaCore/Applibrary/Delete", Form("ids", appId));
        }

        [Fact]
        public void UserSetShortcutAndSignPages()
        {
            var admin = app.LoggedIn("admin");
            Assert.Contains("C0000000-0000-4000-8000-000000000001", Text(admin, "/LorbeRiaCore/UserSet/Shortcut"));
            Assert.Equal("保存成功!", Text(admin, "/LorbeRiaCore/UserSet/SaveShortcut", Form("menuid", "C0000000-0000-4000-8000-000000000001,C0000000-0000-4000-8000-000000000002")));
            var shortcuts = new Business.UserShortcut().GetListByUserId(Guid.Parse(AppFactory.AdminId));
            Assert.Equal("保存成功!", Text(admin, "/LorbeRiaCore/UserSet/SaveShortcutSort", Form("sort", shortcuts[1].Id + "," + shortcuts[0].Id)));
            Assert.Equal(shortcuts[1].Id, new Business.UserShortcut().GetListByUserId(Guid.Parse(AppFactory.AdminId))[0].Id);
            Assert.Contains("/lorberia-files/user-signs/", Text(admin, "/LorbeRiaCore/UserSet/Sign"));
            // The default signature PNG is reused as the file to upload.
            var png = admin.GetByteArrayAsync("/lorberia-files/user-signs/" + AppFactory.AdminId + ".png").Result;
            var upload = new MultipartFormDataContent { { new ByteArrayContent(png), "file1", "sign.png" } };
            Assert.Contains("上传成功", admin.PostAsync("/LorbeRiaCore/UserSet/Sign", upload).Result.Content.ReadAsStringAsync().Result);
            // A reset field in the form restores the default signature instead of uploading.
            Assert.Contains("已恢复默认签章", admin.PostAsync("/LorbeRiaCore/UserSet/Sign", new MultipartFormDataContent { { new StringContent("1"), "reset" } }).Result.Content.ReadAsStringAsync().Result);
        }
    }
}
