/*
 * Drives the mail, document, file manager and upload endpoints end to end through HTTP clients
 * logged in as the admin and user accounts of the shared AppFactory, asserting on JSON fields,
 * page markup and the server's message strings. Where a test finds its rows by name or subject,
 * that name carries a fresh Guid, so rows left by other tests or earlier runs do not match. The
 * static helpers build form dictionaries, post or upload them and pick rows out of list responses.
 * The API tests read JSON through AppFactory.Post and Get, while the page tests post through Grid
 * and read raw strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using Xunit;

namespace LorbeRia.Tests
{
    /// <summary>
    /// Internal mail, documents, the file manager and uploads.
    /// </summary>
    [Collection("app")]
    public class MailDocFilesTests
    {
        /// <summary>
        /// Id of the root document directory: test directories and documents are created under it,
        /// listing it with a title filter also finds documents of its child directories, and
        /// DeleteDir refuses it.
        /// </summary>
        private const string Root = "D0C00000-0000-4000-8000-000000000001";
        /// <summary>
        /// Used as a receiver or reader id without the u_ prefix that user ids get; mail sent to it
        /// reaches the user account, and the out box lists it as 综合部.
        /// </summary>
        private const string Dept = "7AA58DA8-5883-4CB3-8BBF-F68BB3A62545";
        private readonly AppFactory app;

        /// <summary>
        /// xUnit passes in the AppFactory of the app collection, so every test in this class works
        /// against the same AppFactory instance and the data earlier tests left behind.
        /// </summary>
        public MailDocFilesTests(AppFactory app)
        {
            this.app = app;
        }

        /// <summary>
        /// Turns alternating key and value arguments into a dictionary: Form("ids", "a", "status",
        /// "1") gives ids=a and status=1, and Form() gives an empty form. An odd count throws
        /// IndexOutOfRangeException on the last key, and a repeated key throws ArgumentException
        /// from Dictionary.Add.
        /// </summary>
        private static Dictionary<string, string> Form(params string[] pairs)
        {
            var form = new Dictionary<string, string>();
            for (var i = 0; i < pairs.Length; i += 2)
            {
                form.Add(pairs[i], pairs[i + 1]);
            }
            return form;
        }

        /// <summary>
        /// Posts a mail whose contents are always &lt;p&gt;c&lt;/p&gt; and returns the JSON reply.
        /// Status 1 sends it; status 0 keeps it as a draft, which the out box lists only when
        /// queried with status 0, and the reply's id field is then the draft id. Receivers take a
        /// u_-prefixed user id or Dept.
        /// </summary>
        private static JObject Send(HttpClient client, string subject, string to, string cc = "", int status = 1)
        {
            return AppFactory.Post(client, "/LorbeRiaApi/Mail/Send", Form("Subject", subject, "ReceiveUsers", to, "CarbonCopy", cc, "Contents", "<p>c</p>", "Status", status.ToString()));
        }

        private static JObject Row(HttpClient client, string url, string field, string text, Dictionary<string, string> form = null)
        {
            // Posts the list query, by default size=100, and returns the first row whose field
            // contains the text, or null when none does. Contains rather than equality lets a
            // subject match after the server adds markers such as 未读, but it also means a bare
            // subject matches subject + "a" and subject + "b" alike.
            return AppFactory.Post(client, url, form ?? Form("size", "100"))["rows"].Cast<JObject>().FirstOrDefault(p => p.Value<string>(field).Contains(text));
        }

        // ---- mail ----

        [Fact]
        public void MailSendReadReplyAndDraft()
        {
            var admin = app.LoggedIn("admin");
            var subject = "m" + Guid.NewGuid().ToString("N");
            // The mail goes to Dept with the admin as carbon copy, so both accounts find it in
            // their in boxes.
            Assert.Equal("发送成功！", Send(admin, subject, Dept, "u_" + AppFactory.AdminId).Value<string>("msg"));
            var user = app.LoggedIn("user");
            var inRow = Row(user, "/LorbeRiaApi/Mail/GetInBox", "Subject", subject);
            // Before the user opens it, the in-box subject carries the 未读 marker; the admin's copy
            // is marked 抄送 because it came by carbon copy.
            Assert.Contains("未读", inRow.Value<string>("Subject"));
            Assert.Contains("抄送", Row(admin, "/LorbeRiaApi/Mail/GetInBox", "Subject", subject).Value<string>("Subject"));
            // GetInMail takes the in-box row id; opening it is what clears the unread marker
            // checked afterwards.
            var mail = AppFactory.Get(user, "/LorbeRiaApi/Mail/GetInMail?mailid=" + inRow.Value<string>("Id"));
            Assert.Equal("<p>c</p>", mail.Value<string>("Contents"));
            Assert.Contains("管理员", mail.Value<string>("CarbonCopyName"));
            Assert.DoesNotContain("未读", Row(user, "/LorbeRiaApi/Mail/GetInBox", "Subject", subject).Value<string>("Subject"));
            // type=1 builds a reply to the in-box mail: the receiver becomes the original sender,
            // the admin as u_ id, and the subject gets the 回复： prefix.
            var reply = AppFactory.Get(user, "/LorbeRiaApi/Mail/GetSendMail?type=1&mailid=" + inRow.Value<string>("Id"));
            Assert.Equal("u_" + AppFactory.AdminId, reply.Value<string>("ReceiveUsers"));
            Assert.StartsWith("回复：", reply.Value<string>("Subject"));
            var outRow = Row(admin, "/LorbeRiaApi/Mail/GetOutBox", "Subject", subject);
            // The out box shows receivers by display name, so the Dept receiver reads 综合部; the out
            // mail reports Withdraw as 0 at this point.
            Assert.Equal("综合部", outRow.Value<string>("ReceiveUsers"));
            Assert.Equal(0, AppFactory.Get(admin, "/LorbeRiaApi/Mail/GetOutMail?mailid=" + outRow.Value<string>("Id")).Value<int>("Withdraw"));
            // Status 0 saves a draft with no receivers; it appears only in the out-box query with
            // status 0, and GetSendMail with type=0 reopens it by the returned id.
            var draft = Send(admin, subject + "d", "", "", 0).Value<string>("id");
            Assert.NotNull(Row(admin, "/LorbeRiaApi/Mail/GetOutBox", "Subject", subject + "d", Form("status", "0")));
            Assert.Equal(subject + "d", AppFactory.Get(admin, "/LorbeRiaApi/Mail/GetSendMail?type=0&mailid=" + draft).Value<string>("Subject"));
            // An empty subject and a sent mail with no receivers both fail validation with the
            // same message.
            Assert.Equal("数据验证错误！", Send(admin, "", "u_" + AppFactory.UserId).Value<string>("msg"));
            Assert.Equal("数据验证错误！", Send(admin, "x", "").Value<string>("msg"));
        }

        [Fact]
        public void MailWithdrawOnlyWhileUnread()
        {
            var admin = app.LoggedIn("admin");
            var subject = "w" + Guid.NewGuid().ToString("N");
            // Two mails to the user: a stays unread, while b is marked read before the withdraw
            // attempts.
            Send(admin, subject + "a", "u_" + AppFactory.UserId);
            Send(admin, subject + "b", "u_" + AppFactory.UserId);
            var unread = Row(admin, "/LorbeRiaApi/Mail/GetOutBox", "Subject", subject + "a").Value<string>("Id");
            var read = Row(admin, "/LorbeRiaApi/Mail/GetOutBox", "Subject", subject + "b").Value<string>("Id");
            var user = app.LoggedIn("user");
            // MarkAsRead takes in-box ids, so the id comes from the user's in box and not from the
            // admin's out-box rows.
            AppFactory.Post(user, "/LorbeRiaApi/Mail/MarkAsRead", Form("ids", Row(user, "/LorbeRiaApi/Mail/GetInBox", "Subject", subject + "b").Value<string>("Id")));
            // A fresh admin client is taken before acting as admin again, as the tests here do
            // after each switch of account.
            admin = app.LoggedIn("admin");
            // Withdraw succeeds only for the unread mail, and a mailid that is not an id gets
            // 邮件ID错误！.
            Assert.True(AppFactory.Get(admin, "/LorbeRiaApi/Mail/Withdraw?mailid=" + unread).Value<bool>("success"));
            Assert.False(AppFactory.Get(admin, "/LorbeRiaApi/Mail/Withdraw?mailid=" + read).Value<bool>("success"));
            Assert.Equal("邮件ID错误！", AppFactory.Get(admin, "/LorbeRiaApi/Mail/Withdraw?mailid=x").Value<string>("msg"));
            // A withdrawn mail comes back to the admin's out box under status 0 and is gone from
            // the user's in box.
            Assert.NotNull(Row(admin, "/LorbeRiaApi/Mail/GetOutBox", "Subject", subject + "a", Form("status", "0", "size", "100")));
            user = app.LoggedIn("user");
            Assert.Null(Row(user, "/LorbeRiaApi/Mail/GetInBox", "Subject", subject + "a"));
        }

        [Fact]
        public void MailDeleteRestoreAndRemove()
        {
            var admin = app.LoggedIn("admin");
            var subject = "d" + Guid.NewGuid().ToString("N");
            Send(admin, subject + "a", "u_" + AppFactory.UserId);
            Send(admin, subject + "b", "u_" + AppFactory.UserId);
            var outId = Row(admin, "/LorbeRiaApi/Mail/GetOutBox", "Subject", subject + "a").Value<string>("Id");
            // RemoveOut hides the mail from the sender's out box only; the user still finds it in
            // the in box afterwards.
            Assert.True(AppFactory.Post(admin, "/LorbeRiaApi/Mail/RemoveOut", Form("ids", outId)).Value<bool>("success"));
            Assert.Null(Row(admin, "/LorbeRiaApi/Mail/GetOutBox", "Subject", subject + "a"));
            var user = app.LoggedIn("user");
            var a = Row(user, "/LorbeRiaApi/Mail/GetInBox", "Subject", subject + "a").Value<string>("Id");
            var b = Row(user, "/LorbeRiaApi/Mail/GetInBox", "Subject", subject + "b").Value<string>("Id");
            // ids takes a comma-separated list, here both in-box ids in one call.
            AppFactory.Post(user, "/LorbeRiaApi/Mail/RemoveIn", Form("ids", a + "," + b));
            // Row matches by Contains, so looking up the bare subject checks that neither a nor b
            // is left.
            Assert.Null(Row(user, "/LorbeRiaApi/Mail/GetInBox", "Subject", subject));
            // A deleted mail stays readable through GetDeleteMail by its in-box id.
            Assert.Equal("<p>c</p>", AppFactory.Get(user, "/LorbeRiaApi/Mail/GetDeleteMail?mailid=" + a).Value<string>("Contents"));
            // Recovery moves a back to the in box, while RemoveDelete drops b from the deleted
            // list; afterwards the deleted list holds neither.
            Assert.Equal("恢复成功！", AppFactory.Post(user, "/LorbeRiaApi/Mail/Recovery", Form("ids", a)).Value<string>("msg"));
            AppFactory.Post(user, "/LorbeRiaApi/Mail/RemoveDelete", Form("ids", b));
            Assert.NotNull(Row(user, "/LorbeRiaApi/Mail/GetInBox", "Subject", subject + "a"));
            Assert.Null(Row(user, "/LorbeRiaApi/Mail/GetDelete", "Subject", subject));
            // RemoveIn with status 1 removes a without passing it through the deleted list: it is
            // absent from both lists afterwards.
            AppFactory.Post(user, "/LorbeRiaApi/Mail/RemoveIn", Form("ids", a, "status", "1"));
            Assert.Null(Row(user, "/LorbeRiaApi/Mail/GetDelete", "Subject", subject));
            Assert.Null(Row(user, "/LorbeRiaApi/Mail/GetInBox", "Subject", subject));
        }

        // ---- documents ----

        [Fact]
        public void DocumentDirsPublishReadAndDelete()
        {
            var admin = app.LoggedIn("admin");
            var name = "dir" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // GetDir with isadd=1 answers for a new child of Root with a Sort of at least 5.
            Assert.True(AppFactory.Get(admin, "/LorbeRiaApi/Document/GetDir?isadd=1&dirid=" + Root).Value<int>("Sort") >= 5);
            // ReadUsers gets Dept, so the user account can see and read in the new directory but,
            // as checked later, not publish there.
            Assert.True(AppFactory.Post(admin, "/LorbeRiaApi/Document/SaveDir?isadd=1&dirid=" + Root, Form("Name", name, "ParentId", Root, "ReadUsers", Dept)).Value<bool>("success"));
            // The tree's first node holds Root's children under childs; the new directory is found
            // by its unique title.
            var dir = AppFactory.Get(admin, "/LorbeRiaApi/Document/GetDirTree")["data"][0]["childs"].First(p => p.Value<string>("title") == name).Value<string>("id");
            Assert.Equal(name, AppFactory.Get(admin, "/LorbeRiaApi/Document/GetDir?dirid=" + dir).Value<string>("Name"));
            // GetWriteDoc lists document ranks as value and title options, value 1 being 重要; a
            // document saved with DocRank 1 later lists its rank as 重要.
            Assert.Contains(AppFactory.Get(admin, "/LorbeRiaApi/Document/GetWriteDoc?dirid=" + dir)["DocRankOptions"], p => p.Value<string>("value") == "1" && p.Value<string>("title") == "重要");
            Assert.Equal("发布成功！", AppFactory.Post(admin, "/LorbeRiaApi/Document/Save", Form("DirId", dir, "Title", name + "a", "DocRank", "1")).Value<string>("msg"));
            AppFactory.Post(admin, "/LorbeRiaApi/Document/Save", Form("DirId", dir, "Title", name + "b"));
            // A title of only whitespace is rejected as empty.
            Assert.Equal("标题不能为空！", AppFactory.Post(admin, "/LorbeRiaApi/Document/Save", Form("DirId", dir, "Title", " ")).Value<string>("msg"));
            // A directory that still holds documents cannot be deleted, so the cleanup deletes
            // each document before the directory.
            Assert.Equal("栏目下有文档，不能删除！", AppFactory.Get(admin, "/LorbeRiaApi/Document/DeleteDir?dirid=" + dir).Value<string>("msg"));

            var user = app.LoggedIn("user");
            Assert.Contains(AppFactory.Get(user, "/LorbeRiaApi/Document/GetDirRefreshTree?parentid=" + Root)["data"], p => p.Value<string>("id") == dir);
            // Both documents of the child directory match the title filter when listing Root,
            // giving total 2; publish is 0 for a reader without publish rights.
            var list = AppFactory.Post(user, "/LorbeRiaApi/Document/GetList", Form("dirid", Root, "title", name));
            Assert.Equal(2, list.Value<int>("total"));
            Assert.Equal(0, list.Value<int>("publish"));
            // Titles in the list may carry markers before the text, so the row is matched with
            // EndsWith.
            var doc = list["rows"].First(p => p.Value<string>("Title").EndsWith(name + "a"));
            Assert.Equal("重要", doc.Value<string>("DocRank"));
            Assert.Equal("您没有在该栏目发布文档的权限！", AppFactory.Post(user, "/LorbeRiaApi/Document/Save", Form("DirId", dir, "Title", "x")).Value<string>("msg"));
            Assert.Equal(name + "a", AppFactory.Get(user, "/LorbeRiaApi/Document/GetDoc?docid=" + doc.Value<string>("Id")).Value<string>("Title"));
            // Having opened the document through GetDoc, the user no longer sees 未读 on it in
            // GetDirDocs.
            Assert.DoesNotContain("未读", AppFactory.Post(user, "/LorbeRiaApi/Document/GetDirDocs", Form("dirId", dir, "keyWord", name + "a"))["rows"][0].Value<string>("title"));
            Assert.Contains(AppFactory.Get(user, "/LorbeRiaApi/Document/GetDirAndDocs?keyword=" + name)["data"], p => p.Value<string>("name") == name);

            admin = app.LoggedIn("admin");
            // GetDocReadInfo gives display names in UserId and 未读 in ReadTime for readers who have
            // not opened the document: the user has read it, the admin has not.
            var readers = AppFactory.Post(admin, "/LorbeRiaApi/Document/GetDocReadInfo", Form("docid", doc.Value<string>("Id")))["rows"];
            Assert.Contains(readers, p => p.Value<string>("UserId").StartsWith("普通用户") && !p.Value<string>("ReadTime").Contains("未读"));
            Assert.Contains(readers, p => p.Value<string>("UserId").StartsWith("管理员") && p.Value<string>("ReadTime").Contains("未读"));
            foreach (var row in AppFactory.Post(admin, "/LorbeRiaApi/Document/GetList", Form("dirid", dir))["rows"])
            {
                Assert.True(AppFactory.Get(admin, "/LorbeRiaApi/Document/DeleteDoc?docid=" + row.Value<string>("Id")).Value<bool>("success"));
            }
            Assert.Equal("删除成功！", AppFactory.Get(admin, "/LorbeRiaApi/Document/DeleteDir?dirid=" + dir).Value<string>("msg"));
            // Root itself is never deletable, and a malformed document id gets ID错误！.
            Assert.Equal("不能删除根栏目！", AppFactory.Get(admin, "/LorbeRiaApi/Document/DeleteDir?dirid=" + Root).Value<string>("msg"));
            Assert.Equal("ID错误！", AppFactory.Get(admin, "/LorbeRiaApi/Document/DeleteDoc?docid=x").Value<string>("msg"));
        }

        [Fact]
        public void DocumentDirManagersInheritAndOthersMayNotManage()
        {
            var admin = app.LoggedIn("admin");
            var name = "sub" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // The user becomes a manager of the new directory through ManageUsers with a u_ id.
            AppFactory.Post(admin, "/LorbeRiaApi/Document/SaveDir?isadd=1&dirid=" + Root, Form("Name", name, "ParentId", Root, "ManageUsers", "u_" + AppFactory.UserId));
            var dir = AppFactory.Get(admin, "/LorbeRiaApi/Document/GetDirTree")["data"][0]["childs"].First(p => p.Value<string>("title") == name).Value<string>("id");
            // The manage flag is 1 for the admin, and the publish flag is 1 for the managing user.
            Assert.Equal(1, AppFactory.Post(admin, "/LorbeRiaApi/Document/GetList", Form("dirid", dir)).Value<int>("manage"));
            var user = app.LoggedIn("user");
            Assert.Equal(1, AppFactory.Post(user, "/LorbeRiaApi/Document/GetList", Form("dirid", dir)).Value<int>("publish"));
            // The user may manage only the new directory: adding under Root is refused, while
            // adding under the managed directory gets past the permission check and fails on the
            // empty name.
            Assert.Equal("您没有管理该栏目的权限！", AppFactory.Post(user, "/LorbeRiaApi/Document/SaveDir?isadd=1&dirid=" + Root, Form("Name", "x")).Value<string>("msg"));
            Assert.Equal("栏目名称不能为空！", AppFactory.Post(user, "/LorbeRiaApi/Document/SaveDir?isadd=1&dirid=" + dir, Form("Name", "")).Value<string>("msg"));
            // Cleanup runs through a new admin client.
            AppFactory.Get(app.LoggedIn("admin"), "/LorbeRiaApi/Document/DeleteDir?dirid=" + dir);
        }

        // ---- file manager and uploads ----

        private static JArray List(HttpClient client, string dir)
        {
            // Returns the rows of a file-manager folder given its id; the Name field of each row
            // carries icon markup ending in </i> before the file name.
            return (JArray)AppFactory.Get(client, "/LorbeRiaApi/FileManage/GetList?id=" + dir)["rows"];
        }

        private static string Upload(HttpClient client, string url, string fileName, string text, params string[] fields)
        {
            // The text becomes a UTF-8 file part named file with the given file name; further
            // fields are alternating name and value pairs, so "dir", id adds a dir field. The raw
            // body is returned because some upload endpoints answer with JSON and others with a
            // plain string.
            var content = new MultipartFormDataContent { { new ByteArrayContent(System.Text.Encoding.UTF8.GetBytes(text)), "file", fileName } };
            for (var i = 0; i < fields.Length; i += 2)
            {
                content.Add(new StringContent(fields[i + 1]), fields[i]);
            }
            return client.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result;
        }

        /// <summary>
        /// Text files are sent as gb2312, which HttpClient does not decode.
        /// </summary>
        private static string Text(HttpClient client, string url)
        {
            // The bytes are fetched and decoded as UTF-8 directly, so HttpClient's charset
            // handling is not used.
            return System.Text.Encoding.UTF8.GetString(client.GetByteArrayAsync(url).Result);
        }

        [Fact]
        public void FileManagerFoldersFilesAndShares()
        {
            var admin = app.LoggedIn("admin");
            var tree = AppFactory.Get(admin, "/LorbeRiaApi/FileManage/GetDirTreeJson")["data"];
            // The file tree has three top nodes, and the test works inside the last one.
            Assert.Equal(3, tree.Count());
            var root = tree.Last().Value<string>("id");
            var folder = "f" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Assert.Equal("添加成功！", AppFactory.Post(admin, "/LorbeRiaApi/FileManage/AddDir", Form("id", root, "dirName", folder)).Value<string>("msg"));
            // AddDir answers 添加成功！ on success, and a name containing | is refused with a message
            // starting 名称不能包含字符.
            Assert.StartsWith("名称不能包含字符", AppFactory.Post(admin, "/LorbeRiaApi/FileManage/AddDir", Form("id", root, "dirName", "a|b")).Value<string>("msg"));
            // Names start with icon markup, so the lookup matches the end of the name.
            var dir = List(admin, root).First(p => p.Value<string>("Name").EndsWith(folder)).Value<string>("Id");
            Assert.Contains(AppFactory.Get(admin, "/LorbeRiaApi/FileManage/GetDirTreeChildsJson?parentid=" + root)["data"], p => p.Value<string>("id") == dir);
            // SaveFileManaeFiles stores each upload in the folder given by the dir field.
            Upload(admin, "/LorbeRiaWeb/Files/SaveFileManaeFiles", "one.txt", "1", "dir", dir);
            Upload(admin, "/LorbeRiaWeb/Files/SaveFileManaeFiles", "two.txt", "22", "dir", dir);
            var files = List(admin, dir);
            Assert.Equal(2, AppFactory.Get(admin, "/LorbeRiaApi/FileManage/GetList?id=" + dir).Value<int>("total"));
            // Splitting on </i> strips the icon markup and leaves the bare names, sorted so the
            // comparison does not depend on list order.
            Assert.Equal(new[] { "one.txt", "two.txt" }, files.Select(p => p.Value<string>("Name").Split("</i>")[1]).OrderBy(p => p));
            var one = files.First(p => p.Value<string>("Name").EndsWith("one.txt"));
            // ReName keeps the extension: renaming one.txt to folder + "x" yields folder +
            // "x.txt", which is looked up afterwards; a new name ending in .exe is refused.
            Assert.True(AppFactory.Post(admin, "/LorbeRiaApi/FileManage/ReName", Form("id", one.Value<string>("Id"), "newName", folder + "x")).Value<bool>("success"));
            Assert.Equal("不能重命名为exe类型的文件！", AppFactory.Post(admin, "/LorbeRiaApi/FileManage/ReName", Form("id", one.Value<string>("Id"), "newName", "x.exe")).Value<string>("msg"));
            var first = List(admin, dir).First(p => p.Value<string>("Name").EndsWith(folder + "x.txt"));
            // fullpath=1 with the row's Id opens the file by its file-manager id, and the body is
            // the uploaded 1.
            Assert.Equal("1", Text(admin, "/LorbeRiaWeb/Files/Show?fullpath=1&id=" + first.Value<string>("Id")));

            // Sharing with Dept reports one shared file; the share lists identify the file by the
            // row's Id1 field, not by Id.
            Assert.Equal("共分享了1个文件。", AppFactory.Post(admin, "/LorbeRiaApi/FileManage/Share", Form("ids", first.Value<string>("Id"), "userId", Dept)).Value<string>("msg"));
            var fileId = first.Value<string>("Id1");
            Assert.Contains(AppFactory.Post(admin, "/LorbeRiaApi/FileManage/GetMyShare", Form("name", folder))["rows"], p => p.Value<string>("Id") == fileId);
            // GetShareUsers for this sharer and file returns a single entry, the Dept receiver.
            Assert.Single(AppFactory.Get(admin, "/LorbeRiaApi/FileManage/GetShareUsers?shareuserid=" + AppFactory.AdminId + "&fileid=" + fileId)["data"]);
            var user = app.LoggedIn("user");
            // The user sees the share with the sharer's display name and can open it through file=
            // with Id1, but cannot list the admin's folder or open the file through fullpath=1.
            Assert.Contains(AppFactory.Post(user, "/LorbeRiaApi/FileManage/GetShareMy", Form("name", folder))["rows"], p => p.Value<string>("Id") == fileId && p.Value<string>("ShareUserId") == "管理员");
            Assert.Equal("1", Text(user, "/LorbeRiaWeb/Files/Show?file=" + fileId));
            Assert.Equal("文件夹不存在！", AppFactory.Get(user, "/LorbeRiaApi/FileManage/GetList?id=" + dir).Value<string>("msg"));
            Assert.Equal("不能访问！", Text(user, "/LorbeRiaWeb/Files/Show?fullpath=1&id=" + first.Value<string>("Id")));

            admin = app.LoggedIn("admin");
            // CancelShare takes the Id1 value and empties the admin's share list for this name.
            AppFactory.Post(admin, "/LorbeRiaApi/FileManage/CancelShare", Form("ids", fileId));
            Assert.Empty(AppFactory.Post(admin, "/LorbeRiaApi/FileManage/GetMyShare", Form("name", folder))["rows"]);
            var sub = "s" + folder;
            AppFactory.Post(admin, "/LorbeRiaApi/FileManage/AddDir", Form("id", root, "dirName", sub));
            var subId = List(admin, root).First(p => p.Value<string>("Name").EndsWith(sub)).Value<string>("Id");
            // MoveTo puts the renamed file into a second folder, which then holds exactly that
            // file.
            Assert.True(AppFactory.Post(admin, "/LorbeRiaApi/FileManage/MoveTo", Form("dir", subId, "ids", first.Value<string>("Id"))).Value<bool>("success"));
            Assert.Single(List(admin, subId));
            // Delete takes |-separated ids, here both folders at once, and answers refresh.
            Assert.Equal("refresh", AppFactory.Post(admin, "/LorbeRiaApi/FileManage/Delete", Form("ids", dir + "|" + subId)).Value<string>("msg"));
            Assert.DoesNotContain(List(admin, root), p => p.Value<string>("Name").EndsWith(folder));
        }

        [Fact]
        public void UploadsShowAndDeleteAttachments()
        {
            var admin = app.LoggedIn("admin");
            // SaveFiles returns an id that Files/Show takes as file= and Files/Delete takes as
            // file.
            var id = JObject.Parse(Upload(admin, "/LorbeRiaWeb/Files/SaveFiles", "att.txt", "attached")).Value<string>("id");
            // filetype=jpg narrows the allowed types, so a .txt is refused; an .exe is refused
            // with no filetype given.
            Assert.Equal("不能上传该类型的文件！", JObject.Parse(Upload(admin, "/LorbeRiaWeb/Files/SaveFiles", "att.txt", "x", "filetype", "jpg")).Value<string>("error"));
            Assert.Equal("不能上传该类型的文件！", JObject.Parse(Upload(admin, "/LorbeRiaWeb/Files/SaveFiles", "run.exe", "x")).Value<string>("error"));
            // download=1 returns the stored bytes with a Content-Disposition starting with
            // attachment.
            var response = admin.GetAsync("/LorbeRiaWeb/Files/Show?download=1&file=" + id).Result;
            Assert.Equal("attached", System.Text.Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().Result));
            Assert.StartsWith("attachment", response.Content.Headers.ContentDisposition.ToString());
            // An encrypted id whose path leaves the file store is answered with the missing-file
            // message.
            Assert.Equal("文件不存在！", Text(admin, "/LorbeRiaWeb/Files/Show?file=" + "/../../appsettings.json".DESEncrypt()));
            var office = JObject.Parse(Upload(admin, "/LorbeRiaWeb/Files/SaveFiles", "plain.docx", "not really word")).Value<string>("id");
            var shown = admin.GetAsync("/LorbeRiaWeb/Files/Show?file=" + office).Result;
            // The body is compared with the raw upload only when /usr/bin/soffice does not exist;
            // with it present, the response for a .docx is not checked.
            if (!System.IO.File.Exists("/usr/bin/soffice"))
            {
                Assert.Equal("not really word", shown.Content.ReadAsStringAsync().Result);
            }
            // GetShowFiels maps the files ids to entries whose name is the original file name,
            // att.txt here.
            Assert.Equal("att.txt", AppFactory.Post(admin, "/LorbeRiaApi/Files/GetShowFiels", Form("files", id, "host", "http://h"))["data"][0].Value<string>("name"));
            // The CKEditor upload answers with an absolute url; PathAndQuery lets the test client
            // fetch it relative to its own base address.
            var url = JObject.Parse(Upload(admin, "/LorbeRiaWeb/Files/SaveCKEditorFiles", "pic.png", "png")).Value<string>("url");
            Assert.Equal("png", Text(admin, new Uri(url).PathAndQuery));
            // Signature and header uploads answer with a path under their own folders.
            Assert.Contains("/lorberia-files/user-signs/", Upload(admin, "/LorbeRiaWeb/Files/SaveUserSign", "s.png", "s"));
            Assert.Contains("/lorberia-files/user-headers/", Upload(admin, "/LorbeRiaWeb/Files/SaveUserHeader", "h.png", "h"));
            // After a successful delete, a second delete names the file as missing, and an empty
            // file value is refused with 文件为空！.
            Assert.True(AppFactory.Post(admin, "/LorbeRiaApi/Files/Delete", Form("file", id)).Value<bool>("success"));
            Assert.Equal("文件“att.txt”不存在！", AppFactory.Post(admin, "/LorbeRiaApi/Files/Delete", Form("file", id)).Value<string>("msg"));
            Assert.Equal("文件为空！", AppFactory.Post(admin, "/LorbeRiaApi/Files/Delete", Form("file", "")).Value<string>("msg"));
            // A client that never logged in gets a page asking to log in again (重新登录) instead of
            // the file.
            Assert.Contains("重新登录", app.NewClient().GetStringAsync("/LorbeRiaWeb/Files/Show?file=" + id).Result);
            // ValidCode returns a PNG image, whose first byte is 0x89 by the PNG signature, and
            // stores a four-character code in the cache under rf_vue_validcode_ plus the guid.
            var captcha = app.NewClient().GetAsync("/LorbeRiaWeb/Files/ValidCode?guid=g1").Result;
            Assert.Equal(0x89, captcha.Content.ReadAsByteArrayAsync().Result[0]);
            Assert.Equal(4, (LorbeRia.Cache.IO.Get("rf_vue_validcode_g1") as string).Length);
        }

        [Fact]
        public void AttachmentsPickedFromMyFilesAreNotDeleted()
        {
            var admin = app.LoggedIn("admin");
            // With share=0 the file tree has exactly one node, which Single enforces.
            var root = AppFactory.Get(admin, "/LorbeRiaApi/FileManage/GetDirTreeJson?share=0")["data"].Single().Value<string>("id");
            var name = "keep" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".txt";
            Upload(admin, "/LorbeRiaWeb/Files/SaveFileManaeFiles", name, "k", "dir", root);
            var file = List(admin, root).First(p => p.Value<string>("Name").EndsWith(name));
            // Files/Delete on a file-manager file's Id1 reports success, yet the file stays in its
            // folder; the FileManage Delete after it removes the file.
            Assert.True(AppFactory.Post(admin, "/LorbeRiaApi/Files/Delete", Form("file", file.Value<string>("Id1"))).Value<bool>("success"));
            Assert.Contains(List(admin, root), p => p.Value<string>("Name").EndsWith(name));
            AppFactory.Post(admin, "/LorbeRiaApi/FileManage/Delete", Form("ids", file.Value<string>("Id")));
        }

        [Fact]
        public void FileIdsAreStableAndSafeInUrlsAndLists()
        {
            // The path mixes a space, a comma and a |, the characters used as separators in id
            // lists elsewhere in these tests.
            var path = "/files/" + AppFactory.AdminId + "/uploads/2026/01/02/a b,c|d.txt";
            // DESEncrypt gives the same output for the same input, uses only letters, digits, _
            // and -, so the id goes into a query string unescaped, and DESDecrypt returns the
            // original path.
            Assert.Equal(path.DESEncrypt(), path.DESEncrypt());
            Assert.Matches("^[A-Za-z0-9_-]+$", path.DESEncrypt());
            Assert.Equal(path, path.DESEncrypt().DESDecrypt());
        }

        // ---- pages ----

        private static string Grid(HttpClient client, string url, Dictionary<string, string> form = null)
        {
            // Posts url-encoded form fields, none when form is null, and returns the raw body,
            // since page actions answer with JSON grid data or plain message strings.
            return client.PostAsync(url, new FormUrlEncodedContent(form ?? Form())).Result.Content.ReadAsStringAsync().Result;
        }

        [Fact]
        public void MailPagesListShowAndChange()
        {
            var admin = app.LoggedIn("admin");
            var subject = "p" + Guid.NewGuid().ToString("N");
            Send(admin, subject, "u_" + AppFactory.UserId);
            Send(admin, subject + "d", "", "", 0);
            foreach (var page in new[] { "InBox", "OutBox", "DraftBox", "DeletedBox" })
            {
                // Each mail page embeds its grid URL with the incoming appid, Query plus the page
                // name, e.g. QueryInBox?appid=a1.
                Assert.Contains("Query" + page + "?appid=a1", admin.GetStringAsync("/LorbeRiaCore/Mail/" + page + "?appid=a1&tabid=t1").Result);
            }
            // QueryOutBox filtered by Subject holds only the sent mail; the draft with suffix d is
            // found through QueryDraftBox instead.
            var outId = JObject.Parse(Grid(admin, "/LorbeRiaCore/Mail/QueryOutBox", Form("Subject", subject)))["rows"].Single().Value<string>("id");
            Assert.Contains(subject, admin.GetStringAsync("/LorbeRiaCore/Mail/ShowOutMail?mailid=" + outId).Result);
            Assert.Single(JObject.Parse(Grid(admin, "/LorbeRiaCore/Mail/QueryDraftBox", Form("Subject", subject + "d")))["rows"]);
            var user = app.LoggedIn("user");
            // Filtered by subject and sender, the user's in box shows the mail as 未读 until
            // ShowMail opens it; afterwards IsRead is 已读 and the admin can no longer withdraw it.
            var row = (JObject)JObject.Parse(Grid(user, "/LorbeRiaCore/Mail/QueryInBox", Form("Subject", subject, "SendUser", "u_" + AppFactory.AdminId)))["rows"].Single();
            Assert.Contains("未读", row.Value<string>("IsRead"));
            var id = row.Value<string>("id");
            Assert.Contains(subject, user.GetStringAsync("/LorbeRiaCore/Mail/ShowMail?mailid=" + id).Result);
            Assert.Equal("已读", JObject.Parse(Grid(user, "/LorbeRiaCore/Mail/QueryInBox", Form("Subject", subject)))["rows"][0].Value<string>("IsRead"));
            Assert.Equal("撤回失败，邮件已被阅读!", Grid(admin, "/LorbeRiaCore/Mail/WithdrawOutMail", Form("id", outId)));
            // DeleteMail1 moves the mail to the deleted box, Recovery brings it back, and
            // DeleteMail with status 1 then removes it from the in box.
            Assert.Equal("删除成功!", Grid(user, "/LorbeRiaCore/Mail/DeleteMail1", Form("ids", id)));
            Assert.Single(JObject.Parse(Grid(user, "/LorbeRiaCore/Mail/QueryDeletedBox", Form("Subject", subject)))["rows"]);
            Assert.Equal("恢复成功!", Grid(user, "/LorbeRiaCore/Mail/Recovery", Form("ids", id)));
            Grid(user, "/LorbeRiaCore/Mail/DeleteMail", Form("mailid", id, "status", "1"));
            Assert.Empty(JObject.Parse(Grid(user, "/LorbeRiaCore/Mail/QueryInBox", Form("Subject", subject)))["rows"]);
            // An unknown mailid gets the plain message 未找到该邮件! instead of a page.
            Assert.Equal("未找到该邮件!", user.GetStringAsync("/LorbeRiaCore/Mail/ShowMail?mailid=x").Result);
            // DeleteOutMail clears the sent mail from the admin's out box.
            Grid(admin, "/LorbeRiaCore/Mail/DeleteOutMail", Form("ids", outId));
            Assert.Empty(JObject.Parse(Grid(admin, "/LorbeRiaCore/Mail/QueryOutBox", Form("Subject", subject)))["rows"]);
        }

        [Fact]
        public void MailSendMailPageLoadsWhatTheLinkingPageOpens()
        {
            var admin = app.LoggedIn("admin");
            var id = Guid.NewGuid().ToString();
            // The opation value sets the script's type: return gives 1, redirect 2, againedit 0
            // with an empty draftId, and a bare request an empty type.
            Assert.Contains("var type = \"1\";", admin.GetStringAsync("/LorbeRiaCore/Mail/SendMail?appid=a&opation=return&mailid=" + id).Result);
            Assert.Contains("var type = \"2\";", admin.GetStringAsync("/LorbeRiaCore/Mail/SendMail?opation=redirect&mailid=" + id).Result);
            var againEdit = admin.GetStringAsync("/LorbeRiaCore/Mail/SendMail?mailid=" + id + "&opation=againedit").Result;
            Assert.Contains("var type = \"0\";", againEdit);
            Assert.Contains("var draftId = \"\";", againEdit);
            // With id instead of mailid the page treats the mail as a draft: mailId and draftId
            // both take the id, and the script's query keeps only appid=a.
            var draft = admin.GetStringAsync("/LorbeRiaCore/Mail/SendMail?appid=a&id=" + id + "&refreshtabid=t").Result;
            Assert.Contains("var mailId = \"" + id + "\";", draft);
            Assert.Contains("var draftId = \"" + id + "\";", draft);
            Assert.Contains("var query = \"appid=a\";", draft);
            Assert.Contains("var type = \"\";", admin.GetStringAsync("/LorbeRiaCore/Mail/SendMail").Result);
        }

        [Fact]
        public void AttachmentLinksOfMailAndDocumentsGoToFilesShow()
        {
            var admin = app.LoggedIn("admin");
            var file = JObject.Parse(Upload(admin, "/LorbeRiaWeb/Files/SaveFiles", "link.txt", "linked")).Value<string>("id");
            var subject = "l" + Guid.NewGuid().ToString("N");
            // The uploaded file travels with the mail through Files, and the admin is its own
            // receiver so one client reads it.
            AppFactory.Post(admin, "/LorbeRiaApi/Mail/Send", Form("Subject", subject, "ReceiveUsers", "u_" + AppFactory.AdminId, "Files", file, "Status", "1"));
            var mailId = Row(admin, "/LorbeRiaApi/Mail/GetInBox", "Subject", subject).Value<string>("Id");
            const string serverUrl = "http://h/LorbeRiaWeb";
            // With serverurl the attachment url is serverurl + /Files/Show?file= + id; without it
            // the url is the site-relative /LorbeRiaWeb path.
            var url = AppFactory.Get(admin, "/LorbeRiaApi/Mail/GetInMail?serverurl=" + serverUrl + "&mailid=" + mailId)["Files"][0].Value<string>("url");
            Assert.Equal(serverUrl + "/Files/Show?file=" + file, url);
            // A forward (type=2) puts the attachment link into the contents and leaves
            // ReceiveUsers empty.
            var forward = AppFactory.Get(admin, "/LorbeRiaApi/Mail/GetSendMail?type=2&serverurl=" + serverUrl + "&mailid=" + mailId);
            Assert.Contains("href=\"" + url + "\"", forward.Value<string>("Contents"));
            Assert.Equal("", forward.Value<string>("ReceiveUsers"));
            Assert.Equal("/LorbeRiaWeb/Files/Show?file=" + file, AppFactory.Get(admin, "/LorbeRiaApi/Mail/GetInMail?mailid=" + mailId)["Files"][0].Value<string>("url"));
            AppFactory.Post(admin, "/LorbeRiaApi/Document/Save", Form("DirId", Root, "Title", subject, "Files", file));
            var docId = AppFactory.Post(admin, "/LorbeRiaApi/Document/GetList", Form("dirid", Root, "title", subject))["rows"][0].Value<string>("Id");
            // Doc/Show renders an absolute attachment link; group 2 is its path, fetched through
            // the test client to check it serves the uploaded text.
            var shown = System.Text.RegularExpressions.Regex.Match(admin.GetStringAsync("/LorbeRiaCore/Doc/Show?docid=" + docId).Result, "href=\"(http://[^/]+)(/LorbeRiaWeb/Files/Show\\?file=[^\"]+)\"").Groups;
            Assert.Equal("linked", Text(admin, shown[2].Value));
            AppFactory.Get(admin, "/LorbeRiaApi/Document/DeleteDoc?docid=" + docId);
        }

        [Fact]
        public void DocFramesetEditPagesAndTreeChildren()
        {
            var admin = app.LoggedIn("admin");
            var index = admin.GetStringAsync("/LorbeRiaCore/Doc/Index?appid=a&tabid=t").Result;
            // The frameset lists the Tree frame before the List frame, both with the query
            // HTML-encoded as &amp;.
            Assert.True(index.IndexOf("src=\"Tree?appid=a&amp;tabid=t\"") < index.IndexOf("src=\"List?appid=a&amp;tabid=t\""));
            Assert.Contains("GetWriteDoc", admin.GetStringAsync("/LorbeRiaCore/Doc/DocEdit?dirid=" + Root).Result);
            // DirEdit with only dirid opens an add form (isAdd 1) without the 删除栏目 button; with
            // currentdirid it edits that directory and offers 删除栏目.
            var add = admin.GetStringAsync("/LorbeRiaCore/Doc/DirEdit?dirid=" + Root + "&appid=a").Result;
            Assert.Contains("var isAdd = \"1\";", add);
            Assert.DoesNotContain("删除栏目", add);
            var name = "c" + Guid.NewGuid().ToString("N").Substring(0, 8);
            AppFactory.Post(admin, "/LorbeRiaApi/Document/SaveDir?isadd=1&dirid=" + Root, Form("Name", name, "ParentId", Root));
            // TreeRefresh returns the children of parentid as a bare JSON array.
            var dir = JArray.Parse(admin.GetStringAsync("/LorbeRiaCore/Doc/TreeRefresh?parentid=" + Root).Result).First(p => p.Value<string>("title") == name).Value<string>("id");
            var edit = admin.GetStringAsync("/LorbeRiaCore/Doc/DirEdit?dirid=" + Root + "&currentdirid=" + dir).Result;
            Assert.Contains("var dirId = \"" + dir + "\";", edit);
            Assert.Contains("删除栏目", edit);
            AppFactory.Get(admin, "/LorbeRiaApi/Document/DeleteDir?dirid=" + dir);
        }

        [Fact]
        public void DocPagesTreeListShowAndReaders()
        {
            var admin = app.LoggedIn("admin");
            var title = "t" + Guid.NewGuid().ToString("N");
            // The user is a reader through ReadUsers, so the document enters the user's unread
            // list.
            AppFactory.Post(admin, "/LorbeRiaApi/Document/Save", Form("DirId", Root, "Title", title, "ReadUsers", "u_" + AppFactory.UserId));
            Assert.Contains("Tree1", admin.GetStringAsync("/LorbeRiaCore/Doc/Tree?appid=a&tabid=t").Result);
            // Tree1 returns the tree as JSON; for the admin its second entry is 文档中心, while for
            // the user with an unread document the first entry is 未读文档.
            Assert.Equal("文档中心", JArray.Parse(admin.GetStringAsync("/LorbeRiaCore/Doc/Tree1").Result)[1].Value<string>("title"));
            Assert.Contains("DirEdit?", admin.GetStringAsync("/LorbeRiaCore/Doc/List?dirid=" + Root).Result);
            var user = app.LoggedIn("user");
            // sidx and sord carry a multi-column sort into Query, and Title1 filters by title.
            var row = JObject.Parse(Grid(user, "/LorbeRiaCore/Doc/Query?dirid=" + Root, Form("Title1", title, "sidx", "IsRead ASC,DocRank DESC,WriteTime", "sord", "DESC")))["rows"].Single();
            Assert.Contains("未读", row.Value<string>("Title"));
            var docId = row.Value<string>("id");
            Assert.Equal("未读文档", JArray.Parse(user.GetStringAsync("/LorbeRiaCore/Doc/Tree1").Result)[0].Value<string>("title"));
            // The isnoread=1 query lists the document while the user has not opened it, and is
            // empty after Show.
            var noRead = "/LorbeRiaCore/Doc/Query?isnoread=1&dirid=00000000000000000000000000000000";
            Assert.Single(JObject.Parse(Grid(user, noRead, Form("Title1", title)))["rows"]);
            Assert.Contains(title, user.GetStringAsync("/LorbeRiaCore/Doc/Show?docid=" + docId).Result);
            // The reader cannot delete the document; the admin can, after QueryRead reports the
            // user as 已读.
            Assert.Equal("不能删除该文档!", Grid(user, "/LorbeRiaCore/Doc/DocDelete?docid=" + docId));
            Assert.Empty(JObject.Parse(Grid(user, noRead, Form("Title1", title)))["rows"]);
            admin = app.LoggedIn("admin");
            Assert.Contains("QueryRead?docid=", admin.GetStringAsync("/LorbeRiaCore/Doc/ShowRead?docid=" + docId).Result);
            var readers = JObject.Parse(Grid(admin, "/LorbeRiaCore/Doc/QueryRead?docid=" + docId))["rows"];
            Assert.Equal("已读", readers.Single(p => p.Value<string>("UserId") == "普通用户").Value<string>("IsRead"));
            Assert.Equal("删除成功!", Grid(admin, "/LorbeRiaCore/Doc/DocDelete?docid=" + docId));
        }

        [Fact]
        public void UserFilePagesFoldersRenameMoveAndDelete()
        {
            var user = app.LoggedIn("user");
            var page = user.GetStringAsync("/LorbeRiaCore/UserFile/List").Result;
            Assert.Contains("我的文件", page);
            // The antiforgery token is read from the hidden input of the List page; without it
            // AddDir answers 400 Bad Request.
            var token = System.Text.RegularExpressions.Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            // post joins action and query string and appends the token to the form pairs.
            Func<string, string, string[], string> post = (url, query, pairs) => Grid(user, "/LorbeRiaCore/UserFile/" + url + query, Form(pairs.Concat(new[] { "__RequestVerificationToken", token }).ToArray()));
            var name = "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // AddDir answers 1 on success, and a name with ? is refused.
            Assert.Equal("1", post("AddDir", "", new[] { "DirName", name }));
            Assert.StartsWith("文件夹名称不能为空", post("AddDir", "", new[] { "DirName", "a?b" }));
            Assert.Equal(System.Net.HttpStatusCode.BadRequest, user.PostAsync("/LorbeRiaCore/UserFile/AddDir", new FormUrlEncodedContent(Form("DirName", "x"))).Result.StatusCode);
            // Without a dir field the upload lands at the top of the user's files, where QueryList
            // without id finds it.
            Upload(user, "/LorbeRiaWeb/Files/SaveFileManaeFiles", name + ".txt", "u");
            var rows = JObject.Parse(post("QueryList", "", new string[0]))["rows"];
            // Name1 holds the bare name, and Type 文件夹 picks the folder row.
            var dir = rows.Single(p => p.Value<string>("Name1") == name && p.Value<string>("Type") == "文件夹").Value<string>("id");
            var file = rows.Single(p => p.Value<string>("Name1") == name + ".txt").Value<string>("id");
            Assert.Contains(JArray.Parse(user.GetStringAsync("/LorbeRiaCore/UserFile/Tree1").Result)[0]["childs"], p => p.Value<string>("id") == dir);
            // ReName keeps the extension, so the file is looked up again as name + r.txt and its
            // id is read afresh.
            Assert.Equal("1", post("ReName", "", new[] { "file", file, "newname", name + "r" }));
            file = JObject.Parse(post("QueryList", "", new string[0]))["rows"].Single(p => p.Value<string>("Name1") == name + "r.txt").Value<string>("id");
            Assert.Contains("MoveToSave", user.GetStringAsync("/LorbeRiaCore/UserFile/MoveTo?movedir=" + file).Result);
            // movedir in the query names the file, movetodir in the form the target folder.
            Assert.Equal("1", post("MoveToSave", "?movedir=" + file, new[] { "movetodir", dir }));
            Assert.Equal(name + "r.txt", JObject.Parse(post("QueryList", "?id=" + dir, new string[0]))["rows"].Single().Value<string>("Name1"));
            // ShowFile1 passes its file parameter on to ShowFile.
            Assert.Contains("ShowFile?file=x", user.GetStringAsync("/LorbeRiaCore/Controls/ShowFile1?file=x").Result);
            // Delete by folder id removes the folder from the top-level list.
            Assert.Equal("删除成功!", post("Delete", "", new[] { "files", dir }));
            Assert.DoesNotContain(JObject.Parse(post("QueryList", "", new string[0]))["rows"], p => p.Value<string>("Name1") == name);
        }

        [Fact]
        public void UserFileFramesetShareAndUploadIntoFolder()
        {
            var user = app.LoggedIn("user");
            var page = user.GetStringAsync("/LorbeRiaCore/UserFile/List").Result;
            var token = System.Text.RegularExpressions.Regex.Match(page, "name=\"__RequestVerificationToken\" type=\"hidden\" value=\"([^\"]+)\"").Groups[1].Value;
            Func<string, string[], string> post = (url, pairs) => Grid(user, "/LorbeRiaCore/UserFile/" + url, Form(pairs.Concat(new[] { "__RequestVerificationToken", token }).ToArray()));
            var index = user.GetStringAsync("/LorbeRiaCore/UserFile/Index?appid=a").Result;
            // The Tree frame comes before the List frame, and the Tree page defines reLoad(id).
            Assert.True(index.IndexOf("src=\"Tree?appid=a") < index.IndexOf("src=\"List?appid=a"));
            Assert.Contains("function reLoad(id)", user.GetStringAsync("/LorbeRiaCore/UserFile/Tree").Result);
            var name = "s" + Guid.NewGuid().ToString("N").Substring(0, 8);
            post("AddDir", new[] { "DirName", name });
            var root = JArray.Parse(user.GetStringAsync("/LorbeRiaCore/UserFile/Tree1").Result)[0].Value<string>("id");
            var dir = JArray.Parse(user.GetStringAsync("/LorbeRiaCore/UserFile/TreeRefresh?parentid=" + root).Result).Single(p => p.Value<string>("title") == name).Value<string>("id");
            // The upload control page for a folder embeds the dir value its uploader posts, which
            // the test posts itself.
            var upload = user.GetStringAsync("/LorbeRiaCore/Controls/UploadFiles_Index?id=" + root + "&filepath=" + dir).Result;
            Upload(user, "/LorbeRiaWeb/Files/SaveFileManaeFiles", "in.txt", "i", "dir", System.Text.RegularExpressions.Regex.Match(upload, "dir: \"([^\"]+)\"").Groups[1].Value);
            var file = JObject.Parse(post("QueryList?id=" + dir, new string[0]))["rows"].Single().Value<string>("id");
            // The share page names the file and carries the ids hidden field that the Share API
            // takes.
            var share = user.GetStringAsync("/LorbeRiaCore/UserFile/Share?sharedir=" + file).Result;
            Assert.Contains("in.txt", share);
            var ids = System.Text.RegularExpressions.Regex.Match(share, "name=\"ids\" value=\"([^\"]+)\"").Groups[1].Value;
            Assert.Equal("共分享了1个文件。", AppFactory.Post(user, "/LorbeRiaApi/FileManage/Share", Form("ids", ids, "userId", "u_" + AppFactory.AdminId)).Value<string>("msg"));
            // An empty userId is refused with 参数错误！.
            Assert.Equal("参数错误！", AppFactory.Post(user, "/LorbeRiaApi/FileManage/Share", Form("ids", ids, "userId", "")).Value<string>("msg"));
            // Cleanup cancels the share by file id and deletes the folder.
            AppFactory.Post(user, "/LorbeRiaApi/FileManage/CancelShare", Form("ids", file));
            post("Delete", new[] { "files", dir });
        }
    }
}
