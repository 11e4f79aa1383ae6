/*
 * Serves the document-management HTTP API: a tree of directories, the documents filed in them, and
 * each user's read state per document. Each action reads its own query or form values, calls the
 * business classes (DocDir for directories, Doc and DocUser for documents and read records,
 * Organize and User for people), and returns a JSON string built by Tools.GetReturnJsonString.
 * Write actions check permissions through DocDir.IsPublish or DocDir.IsManage before changing
 * anything, and they record a Log entry after the change. List actions turn DataTable rows into
 * JArray rows, adding HTML fragments for unread markers and status labels. The only state kept
 * between calls is the injected localizer, so the actions need no fixed call order.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 公文管理控制器
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class DocumentController : ControllerBase
    {
        /// <summary>
        /// Supplies the localized user-facing messages, such as "NoRead", "DirError" and
        /// "DeleteSuccessfully", looked up by key in every action.
        /// </summary>
        private readonly IStringLocalizer<DocumentController> localizer;

        public DocumentController(IStringLocalizer<DocumentController> _localizer)
        {
            localizer = _localizer;
        }

        #region 文档

        /// <summary>
        /// 获取文档栏目树
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetDirTree")]
        [ApiValidate]
        public string GetDirTree()
        {
            // Builds the directory tree for the current user, so the user id from the request
            // decides which nodes come back.
            var jarr = new DocDir().GetTreeJArray(Current.GetUserId(Request));
            return Tools.GetReturnJsonString(0, "", jarr); ;
        }


        /// <summary>
        /// 获取文档栏目刷新 树
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetDirRefreshTree")]
        [ApiValidate]
        public string GetDirRefreshTree()
        {
            // A parentid that does not parse is passed on through ToGuid, and DocDir decides what
            // a non-Guid parent means.
            string parentid = Request.Querys("parentid");
            var jarr = new DocDir().GetRefreshJArray(parentid.ToGuid(), Current.GetUserId(Request));
            return Tools.GetReturnJsonString(0, "", jarr);
        }


        /// <summary>
        /// 获取文档列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetList")]
        [ApiValidate]
        public string GetList()
        {
            string title = Request.Forms("title");
            string date1 = Request.Forms("date1");
            string date2 = Request.Forms("date2");
            string dirid = Request.Forms("dirid");
            // A missing or non-numeric page number or size becomes int.MinValue, and that value is
            // passed unchanged to GetPagerList.
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");

            // Only a list of "field [asc|desc]" items passes IsOrderByList. Anything else, or an
            // empty value, falls back to unread first, then newest, then by rank.
            if (order.IsNullOrWhiteSpace() || !IsOrderByList(order)) { order = "IsRead asc,WriteTime desc,DocRank desc"; }

            Guid guid;
            var ddBll = new DocDir();
            Model.DocDir dirModel = null;
            // With a valid directory id, the filter is widened to that directory plus all its
            // descendants, joined by JoinSqlIn. Otherwise no directory filter is passed and
            // dirModel stays null.
            if (dirid.IsGuid(out guid))
            {
                dirModel = ddBll.Get(guid);
                var alldirids = ddBll.GetAllChildsId(guid);
                dirid = alldirids.JoinSqlIn();
            }
            else
            {
                dirid = string.Empty;
            }
            var userid = Current.GetUserId(Request);
            Doc bll = new Doc();
            DocUser docUserBll = new DocUser();
            // totalCount is the full match count before paging, while dt holds only the requested
            // page.
            var dt = bll.GetPagerList(out int totalCount, size, number, userid, title, dirid, date1, date2, order);
            Dictionary dd = new Dictionary();
            JArray rows = new JArray();
            foreach (DataRow dr in dt.Rows)
            {
                // IsRead is 1 for documents the current user has opened. GetDoc sets it through
                // UpdateIsRead.
                var isRead = dr["IsRead"].ToString().ToInt() == 1;
                // The title is HTML-encoded, but the unread span is prepended after encoding so
                // that the marker stays as markup.
                JObject row = new JObject
                {
                    { "Id",dr["Id"].ToString() },
                    { "Title", (isRead?"":"<span class=\"roadui_new\">"+ localizer["NoRead"].Value + "</span>")+System.Net.WebUtility.HtmlEncode(dr["Title"].ToString())},
                    { "DirName", dr["DirName"].ToString() } ,
                    { "WriteUserName", dr["WriteUserName"].ToString()} ,
                    { "WriteTime",dr["WriteTime"].ToString().ToDateTime().ToShortDateTimeString() } ,
                    { "DocRank", dd.GetTitle("system_documentrank",dr["DocRank"].ToString(),"") } ,
                    { "ReadCount", dr["ReadCount"].ToString() }
                };
                rows.Add(row);
            }
            // publish and manage tell the client which buttons to show for the selected directory.
            // When no valid dirid was given, dirModel is null here.
            JObject resultData = new JObject
            {
                { "total",totalCount},
                { "publish",ddBll.IsPublish(dirModel,userid)?1:0 },
                { "manage",ddBll.IsManage(dirModel,userid)?1:0 }
            };

            resultData.Add("rows", rows);
            return Tools.GetReturnJsonString(0, "", null, resultData);
        }

        /// <summary> 
        /// /获取文档
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetDoc")]
        [ApiValidate]
        public string GetDoc()
        {
            // Opening a document counts as reading it, so fetching it increases its read count and
            // marks it read for the caller.
            string docid = Request.Querys("docid");
            var bll = new Doc();
            var model = bll.Get(docid.ToGuid());
            JObject result = new JObject();
            // An unknown or malformed docid still returns code 0, with an empty object.
            if (model != null)
            {
                var userModel = Current.GetUserId(Request);
                bll.UpdateReadCount(model);
                new DocUser().UpdateIsRead(model.Id, userModel, 1);
                result = model.ToJObject();
                // The shown publish time is the last edit time when there is one, otherwise the
                // creation time.
                result.Add("PublishTime", (model.EditTime.HasValue ? model.EditTime.Value : model.WriteTime).ToShortDateTimeString());
                result.Add("RankTitle", new Dictionary().GetTitle("system_documentrank", model.DocRank.ToString(), ""));
                // Attachments are turned into display entries against the file root, using the
                // serverurl the client passes in the query.
                result.Add("FilesShow", new FileManage().GetFileShowArray(model.Files, FileManage.RootPath, Request.Querys("serverurl")));
            }
            return Tools.GetReturnJsonString(0, "", null, result);
        }

        /// <summary>
        /// Supplies the edit form. For an existing document it returns its fields. Otherwise it
        /// returns a blank form preset to the given directory. In both cases it adds the rank
        /// dropdown options.
        /// </summary>
        [HttpGet("GetWriteDoc")]
        [ApiValidate]
        public string GetWriteDoc()
        {
            string docid = Request.Querys("docid");
            string dirid = Request.Querys("dirid");
            var bll = new Doc();
            var model = bll.Get(docid.ToGuid());
            JObject result = new JObject();
            if (model != null) { result = model.ToJObject(); }
            else
            {
                result.Add("DirId", dirid);
                result.Add("DirName", new DocDir().GetName(dirid.ToGuid()));
            }
            result.Add("DocRankOptions", new Dictionary().GetComboxOptions("system_documentrank", Dictionary.ValueField.Combox_ValueTitle));

            return Tools.GetReturnJsonString(0, "", null, result);
        }

        /// <summary>
        /// 保存文档
        /// </summary>
        /// <returns></returns>
        [HttpPost("Save")]
        [ApiValidate]
        public string Save()
        {
            // The document id comes from the query string, while all field values come from the
            // posted form.
            string docid = Request.Querys("docid");
            string dirId = Request.Forms("DirId");
            string title = Request.Forms("Title");
            string source = Request.Forms("Source");
            string contents = Request.Forms("Contents");
            string files = Request.Forms("Files");
            string readUsers = Request.Forms("ReadUsers");
            string docRank = Request.Forms("DocRank");
            Doc bll = new Doc();
            DocDir dirbll = new DocDir();
            // Checks run in order: valid directory id, then publish permission on that directory,
            // then a non-blank title. The first one that fails returns its message.
            if (!dirId.IsGuid(out Guid ddirId))
            {
                return Tools.GetReturnJsonString(false, localizer["DirError"].Value);
            }
            var userModel = Current.GetUser(Request);
            var dirModel = dirbll.Get(ddirId);
            if (!dirbll.IsPublish(dirModel, userModel.Id))
            {
                return Tools.GetReturnJsonString(false, localizer["NoPublishAuth"].Value);
            }
            if (title.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["TitleEmpty"].Value);
            }
            // Recipients are the users resolved from the posted ReadUsers, or, when that is blank,
            // from the directory's ReadUsers. For example, a blank field in a directory readable
            // by a department sends to that whole department.
            var sendUsers = readUsers.IsNullOrWhiteSpace() && dirbll != null ? new Organize().GetAllUsers(dirModel.ReadUsers) : new Organize().GetAllUsers(readUsers);
            // The author is always added to the recipients, so the author's own read record exists
            // too.
            if (!sendUsers.Exists(p => p.Id == userModel.Id))
            {
                sendUsers.Add(userModel);
            }
            Model.Doc model = null;
            bool isAdd = false;
            string oldvalus = string.Empty;
            // If docid is a Guid but no document has it, model stays null and a new document with
            // a fresh Id is created, not one with the posted id.
            if (docid.IsGuid(out Guid gDocid))
            {
                model = bll.Get(gDocid);
            }
            if (model == null)
            {
                isAdd = true;
                model = new Model.Doc
                {
                    Id = Guid.NewGuid(),
                    WriteTime = DateTime.Now,
                    WriteUserID = userModel.Id,
                    WriteUserName = userModel.Name,
                    ReadCount = 0
                };
            }
            else
            {
                // The previous state is captured before any field changes, so the log can hold the
                // before and after values.
                oldvalus = model.ToString();
                model.EditTime = DateTime.Now;
                model.EditUserID = userModel.Id;
                model.EditUserName = userModel.Name;
            }
            model.DirId = ddirId;
            model.DirName = dirModel.Name;
            model.Title = title.Trim1();
            model.Source = source;
            model.Contents = contents;
            model.Files = files;
            // The raw ReadUsers text is stored as posted, even when blank. The resolved sendUsers
            // list is passed separately to Add or Update.
            model.ReadUsers = readUsers;
            // A missing or non-numeric rank is stored as 0.
            model.DocRank = docRank.ToInt(0);

            if (!isAdd)
            {
                bll.Update(model, sendUsers);
                Log.Add(string.Concat("修改了文档-", model.Title), "", Log.Type.流程设计, oldvalus, model.ToString());
            }
            else
            {
                bll.Add(model, sendUsers);
                Log.Add(string.Concat("添加了文档-", model.Title), model.ToString(), Log.Type.流程设计);
            }
            return Tools.GetReturnJsonString(true, localizer["PublishSuccessfully"].Value);
        }

        /// <summary>
        /// 删除文档
        /// </summary>
        /// <returns></returns>
        [HttpGet("DeleteDoc")]
        [ApiValidate]
        public string DeleteDoc()
        {
            // Checks run in order: the id is a Guid, the document exists, and the caller may
            // publish in the document's directory.
            string docid = Request.Querys("docid");
            if (!docid.IsGuid(out Guid gdocid))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            Doc bll = new Doc();
            var model = bll.Get(gdocid);
            if (model == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundDoc"].Value);
            }
            var docDirBll = new DocDir();
            var docDirModel = docDirBll.Get(model.DirId);
            var currentUserId = Current.GetUserId(Request);
            if (!docDirBll.IsPublish(docDirModel, currentUserId))
            {
                return Tools.GetReturnJsonString(false, localizer["NoPublishAuth"].Value);
            }
            bll.Delete(gdocid);
            // The log entry keeps the deleted document's full text from model.ToString(), because
            // the row itself is gone after Delete.
            Log.Add(string.Concat("删除了文档-", model.Title, "-", docid), model.ToString(), Log.Type.流程设计);
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        /// <summary>
        /// Lists, one page at a time, who has and who has not read one document. A non-Guid docid
        /// returns an empty row array instead of an error.
        /// </summary>
        [HttpPost("GetDocReadInfo")]
        [ApiValidate]
        public string GetDocReadInfo()
        {
            string docid = Request.Forms("docid");
            var rows = new JArray();
            if (!docid.IsGuid())
            {
                return Tools.GetReturnJsonString(0, "", rows);
            }
            // csize is the page number and rsize the page size. They are passed as size and then
            // number, matching the order GetList uses.
            int csize = Request.Forms("number").ToInt(int.MinValue);
            int rsize = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            // The default order puts read records first, using the same IsOrderByList fallback
            // rule as GetList.
            if (order.IsNullOrWhiteSpace() || !IsOrderByList(order)) { order = "IsRead DESC"; }
            var userBll = new User();
            var dt = new DocUser().GetDocReadPagerList(out int totalCount, rsize, csize, docid, order);
            foreach (DataRow dr in dt.Rows)
            {
                var userid = dr["UserId"].ToString().ToGuid();
                var row = new JObject
                {
                    { "Id", Guid.NewGuid().ToString() },
                    { "UserId", userBll.GetName(userid)+ "<span style=\"color:#999;margin-left:5px;\">(" + userBll.GetOrganizeMainShowHtml(userid, false) + ")</span>" } ,
                    { "ReadTime", (dr["ReadTime"].ToString().IsDateTime(out DateTime readTime)?readTime.ToShortDateTimeString():"<span class=\"roadui_liststatus roadui_liststatusdisabled\">未读</span>") }
                };
                rows.Add(row);
            }
            var jresult = new JObject
            {
                { "total", totalCount }
            };
            jresult.Add("rows", rows);
            return Tools.GetReturnJsonString(0, "", null, jresult);
        }

        /// <summary>
        /// 获取栏目
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetDir")]
        [ApiValidate]
        public string GetDir()
        {
            string dirid = Request.Querys("dirid");
            // With isadd=1, dirid is the parent of a new directory. Otherwise dirid is the
            // directory to edit.
            var isAdd = "1".Equals(Request.Querys("isadd"));
            JObject result;
            var dirBll = new DocDir();
            if (isAdd)//新增
            {
                // Sort is prefilled from GetMaxSort under the parent. It falls back to 5 when the
                // parsed parent id is empty.
                result = new JObject
                {
                    { "ParentId",  dirid},
                    { "ParentName",dirid.IsGuid(out Guid gdirid)?dirBll.GetName(gdirid):string.Empty  },
                    { "Sort", gdirid.IsNotEmptyGuid()?dirBll.GetMaxSort(gdirid):5  }
                };
            }
            else
            {
                var model = new DocDir().Get(dirid.ToGuid());
                if (model != null)
                {
                    result = model.ToJObject();
                    result.Add("ParentName", dirBll.GetName(model.ParentId));
                }
                else
                {
                    result = new JObject();
                }

            }
            return Tools.GetReturnJsonString(0, "", null, result);
        }
        /// <summary>
        /// 保存栏目
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveDir")]
        [ApiValidate]
        public string SaveDir()
        {
            // As in GetDir, isadd=1 means dirid is the intended parent. When editing, the
            // directory is loaded by the posted Id, not by dirid.
            bool isAdd = "1".Equals(Request.Querys("isadd"));
            string dirid = Request.Querys("dirid");
            string id = Request.Forms("Id");
            string name = Request.Forms("Name");
            string readUsers = Request.Forms("ReadUsers");
            string publishUsers = Request.Forms("PublishUsers");
            string manageUsers = Request.Forms("ManageUsers");
            string sort = Request.Forms("Sort");
            string parentId = Request.Forms("ParentId");
            if (name.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["DirEmpty"].Value);
            }
            if (!dirid.IsGuid(out Guid gdirid))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            var bll = new DocDir();
            Model.DocDir model;
            string oldValues = string.Empty;
            if (isAdd)
            {
                // Adding needs manage permission on both the directory named in the query and the
                // parent id posted in the form.
                if (!bll.IsManage(bll.Get(gdirid), Current.GetUserId(Request)) || !bll.IsManage(bll.Get(parentId.ToGuid()), Current.GetUserId(Request)))
                {
                    return Tools.GetReturnJsonString(false, localizer["NoDirManage"].Value);
                }
                model = new Model.DocDir
                {
                    Id = Guid.NewGuid(),
                };
            }
            else
            {
                model = bll.Get(id.ToGuid());
                if (model == null)
                {
                    return Tools.GetReturnJsonString(false, localizer["NotFoundDir"].Value);
                }
                else
                {
                    // Editing needs manage permission on the directory as it was stored before the
                    // change.
                    if (!bll.IsManage(model,Current.GetUserId(Request)))
                    {
                        return Tools.GetReturnJsonString(false, localizer["NoDirManage"].Value);
                    }
                }
                oldValues = model.ToString();
            }
            // ParentId always takes the posted value, so an edit can move a directory to another
            // parent.
            model.ParentId = parentId.ToGuid();
            model.Name = name.Trim1();
            model.ReadUsers = readUsers;
            model.PublishUsers = publishUsers;
            model.ManageUsers = manageUsers;
            // A missing or non-numeric sort value becomes 5, the same default GetDir offers.
            model.Sort = sort.ToInt(5);
            if (!isAdd)
            {
                bll.Update(model);
                Log.Add(string.Concat("修改了文档栏目-", model.Name), "", Log.Type.流程设计, oldValues, model.ToString());
            }
            else
            {
                bll.Add(model);
                Log.Add(string.Concat("添加了文档栏目-", model.Name), model.ToString(), Log.Type.流程设计);
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value);
        }

        /// <summary>
        /// 删除一个文档栏目
        /// </summary>
        /// <returns></returns>
        [HttpGet("DeleteDir")]
        [ApiValidate]
        public string DeleteDir()
        {
            // Checks run in order: a valid id, not the root, manage permission, and no documents
            // inside. Each failure has its own message.
            string dirid = Request.Querys("dirid");
            if (!dirid.IsGuid(out Guid gdirid))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            DocDir bll = new DocDir();
            if (gdirid == bll.GetRoot().Id)
            {
                return Tools.GetReturnJsonString(false, localizer["CannotDeleteRootDir"].Value);
            }
            if (!bll.IsManage(bll.Get(gdirid), Current.GetUserId(Request)))
            {
                return Tools.GetReturnJsonString(false, localizer["NoDirManage"].Value);
            }
            if (bll.HasDoc(gdirid))
            {
                return Tools.GetReturnJsonString(false, localizer["HasDocCannotDeleteDir"].Value);
            }
            // Only the Id is needed for deletion, so a bare model carrying just that id is passed.
            bll.Delete(new Model.DocDir() { Id = gdirid });
            Log.Add(string.Concat("删除了文档栏目-", dirid), "", Log.Type.流程设计);
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }


        /// <summary>
        /// 获取全部的文档栏目和文档
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetDirAndDocs")]
        [ApiValidate]
        public string GetDirAndDocs()
        {
            // Builds a dashboard: for each directory the user may read, the three newest documents
            // and the total count, with directories that have no match left out.
            string keyword = Request.Querys("keyword");
            var docBll = new Doc();
            var dirBll = new DocDir();
            var userid = Current.GetUserId(Request);
            var dirs = dirBll.GetReadDirs(userid);
            JArray jresult = new JArray();
            foreach (var item in dirs)
            {
                // Asks for page 1 with size 3, filtered by keyword. The directory filter is the
                // single id wrapped in quotes, the same form GetList passes after JoinSqlIn, but
                // without descendants.
                var result = docBll.GetPagerList(out int total, 3, 1, userid, keyword, $"'{item.Id.ToString()}'", string.Empty, string.Empty, "IsRead,DocRank DESC,WriteTime DESC");
                if (total == 0) { continue; }
                var jitem = new JObject
                {
                    { "id", item.Id.ToString() } ,
                    { "name",dirBll.GetAllParentNames(item.Id, true, false, "\\") },
                    { "total", total }
                };
                JArray jr = new JArray();
                foreach (DataRow dr in result.Rows)
                {
                    var isRead = string.Empty;
                    // Only an IsRead of exactly 0 gets the unread marker. A missing or non-numeric
                    // value becomes int.MinValue and is left unmarked.
                    if (dr["IsRead"].ToString().ToInt(int.MinValue) == 0)
                    {
                        isRead = "<span class=\"roadui_new\">" + localizer["NoRead"].Value + "</span>";
                    }
                    jr.Add(new JObject
                    {
                        { "id",dr["Id"].ToString() } ,
                        { "title", isRead+ dr["Title"].ToString() } ,
                        { "user", dr["EditUserName"].ToString().IsNullOrWhiteSpace()?dr["WriteUserName"].ToString():dr["EditUserName"].ToString()  } ,
                        { "time", (dr["EditTime"].ToString().IsDateTime(out DateTime editTime)?editTime.ToShortDateTimeString():dr["WriteTime"].ToString().ToDateTime().ToShortDateTimeString())   }
                    });
                }
                jitem.Add("docs", jr);
                jresult.Add(jitem);
            }
            return Tools.GetReturnJsonString(0, "", jresult); ;
        }


        /// <summary>
        /// 获取文档
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetDirDocs")]
        [ApiValidate]
        public string GetDirDocs()
        {
            // Pages through one directory's documents, without descendants, in a fixed order. Page
            // number and size are read as in GetList.
            string keyWord = Request.Forms("keyWord");
            string dirId = Request.Forms("dirId");
            int number = Request.Forms("number").ToInt(int.MinValue);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string orderBy = "IsRead,DocRank DESC,WriteTime DESC";

            DocDir dirBll = new DocDir();
            // dirId must be a Guid before it is quoted into the directory filter, otherwise the
            // call ends with "NotFoundDir".
            if (!dirId.IsGuid(out Guid guid))
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundDir"].Value);
            }
            var userid = Current.GetUserId(Request);
            Doc bll = new Doc();
            var result = bll.GetPagerList(out int totalCount, size, number, userid, keyWord, $"'{dirId}'", string.Empty, string.Empty, orderBy);
            JObject resultData = new JObject
            {
                    { "dirName",dirBll. GetAllParentNames(guid)},
                    { "total", totalCount }
            };
            JArray rows = new JArray();
            foreach (DataRow dr in result.Rows)
            {
                var isRead = string.Empty;
                if (dr["IsRead"].ToString().ToInt(int.MinValue) == 0)
                {
                    isRead = "<span class=\"roadui_new\">" + localizer["NoRead"].Value + "</span>";
                }
                rows.Add(new JObject
                {
                    { "id",dr["Id"].ToString() } ,
                    { "title", isRead+ dr["Title"].ToString()} ,
                    { "user",dr["EditUserName"].ToString().IsNullOrWhiteSpace()?dr["WriteUserName"].ToString():dr["EditUserName"].ToString()  } ,
                    { "time", (dr["EditTime"].ToString().IsDateTime(out DateTime editTime)?editTime.ToShortDateTimeString():dr["WriteTime"].ToString().ToDateTime().ToShortDateTimeString())   }
                });
            }
            resultData.Add("rows", rows);
            // Unlike the list actions that return code 0, this one returns a boolean success flag
            // with the data.
            return Tools.GetReturnJsonString(true, "", null, resultData);
        }


        #endregion

        /// <summary>
        /// 排序字段须为 "字段 [asc|desc]" 的逗号分隔列表
        /// </summary>
        private static bool IsOrderByList(string order)
        {
            // Accepts one or more comma-separated identifiers, each starting with a letter or
            // underscore and allowing dots, and each optionally followed by asc or desc in any
            // case. For example, "IsRead asc, t.WriteTime DESC" matches, while "Title desc;x" or
            // "1Id" do not, and the caller then uses its default order.
            return Regex.IsMatch(order, @"^\s*[A-Za-z_][\w\.]*(\s+(?i:asc|desc))?(\s*,\s*[A-Za-z_][\w\.]*(\s+(?i:asc|desc))?)*\s*$");
        }
    }

}
