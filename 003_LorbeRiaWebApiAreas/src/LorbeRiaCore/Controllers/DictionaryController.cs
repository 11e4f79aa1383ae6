/*
 * Runs the data dictionary admin pages: an item tree, an edit form, sorting, delete, export and
 * import. Tree1 builds the first tree JSON from a root given as an ID or a code, and TreeRefresh
 * returns one level when a node opens. Both build nodes through GetChildNodes and GetNode, so
 * every node has the same shape. Body prepares the form for an existing item or a new child.
 * SaveBody, CheckCode, DeleteBody, SaveSort and ImportSave write through a Business.Dictionary
 * that each action creates for itself. Query strings carry over between pages, and GetQuery drops
 * id and parentid so each page can set its own.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 数据字典页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class DictionaryController : Controller
    {
        /// <summary>
        /// Gives the messages that the JSON and string actions return: duplicate code, save,
        /// delete, not found, and missing import file.
        /// </summary>
        private readonly IStringLocalizer<DictionaryController> localizer;

        public DictionaryController(IStringLocalizer<DictionaryController> _localizer)
        {
            localizer = _localizer;
        }

        /// <summary>
        /// 地址栏参数去掉id、parentid后的部分（不带?）
        /// </summary>
        private string GetQuery()
        {
            // Keys are matched case-insensitively, so "ID" and "ParentId" are also dropped. Only
            // values are escaped. For example "?id=X&appid=a b&tabid=t" gives
            // "appid=a%20b&tabid=t". When nothing is left the result is empty, and callers that
            // append "&" + result then end with a bare "&".
            return string.Join("&", Request.Query.Where(p => !p.Key.EqualsIgnoreCase("id") && !p.Key.EqualsIgnoreCase("parentid"))
                .Select(p => p.Key + "=" + Uri.EscapeDataString(p.Value.ToString())));
        }

        [ApiValidate(Url = "/system/dictionary/index")]
        public IActionResult Index()
        {
            var dict = new Business.Dictionary();
            var root = Request.Querys("rootid");
            // rootid may be a Guid or a dictionary code; anything that does not parse as a Guid is
            // looked up as a code.
            var rootId = root.IsGuid(out Guid id) ? id : dict.GetIdByCode(root);
            ViewData["query"] = Request.QueryString.Value.TrimStart('?');
            // An unresolved root (empty Guid) falls back to the dictionary's own root.
            ViewData["rootId"] = rootId.IsEmptyGuid() ? dict.GetRootId() : rootId;
            return View();
        }

        [ApiValidate(Url = "/system/dictionary/index")]
        public IActionResult Tree()
        {
            ViewData["query"] = Request.QueryString.Value.TrimStart('?');
            return View();
        }

        /// <summary>
        /// 树节点JSON：root为ID或代码（空为根），ischild=1时只返回下级，tempitemid、tempitem另加一个节点
        /// </summary>
        [ApiValidate]
        public string Tree1()
        {
            var dict = new Business.Dictionary();
            var root = Request.Querys("root");
            // The root is resolved the same way as in Index. If Get finds no item, rootModel stays
            // null and no tree nodes are produced.
            var rootId = root.IsGuid(out Guid id) ? id : dict.GetIdByCode(root);
            var rootModel = rootId.IsEmptyGuid() ? dict.GetRoot() : dict.Get(rootId);
            var nodes = new JArray();
            if (rootModel != null)
            {
                var childs = GetChildNodes(dict, rootModel.Id);
                // With ischild=1 the children come back flat, without a wrapping root node.
                if ("1".Equals(Request.Querys("ischild")))
                {
                    nodes = childs;
                }
                else
                {
                    // The root gets type "0" and is returned open, with its children already
                    // filled in, so the first level shows without a second request.
                    var node = GetNode(dict, rootModel, "0", childs.Count > 0);
                    node["open"] = true;
                    node["childs"] = childs;
                    nodes.Add(node);
                }
            }
            // The temporary node is added even when no root was found. Its parentId then falls
            // back to Guid.Empty, and it is always a leaf (type "2").
            if (Request.Querys("tempitemid").IsGuid(out Guid tempId))
            {
                nodes.Add(new JObject { { "id", tempId }, { "parentId", rootModel?.Id ?? Guid.Empty }, { "title", Request.Querys("tempitem") }, { "ico", "" }, { "type", "2" }, { "hasChilds", 0 }, { "open", false } });
            }
            return nodes.ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// 刷新节点：parentid（树展开或刷新节点时传的节点id）的下级
        /// </summary>
        [ApiValidate]
        public string TreeRefresh()
        {
            return GetChildNodes(new Business.Dictionary(), Request.Querys("parentid").ToGuid()).ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// HasChilds is called once per child. A child with descendants gets type "1" and an empty
        /// childs array; a child without gets type "2".
        /// </summary>
        private JArray GetChildNodes(Business.Dictionary dict, Guid parentId)
        {
            var nodes = new JArray();
            foreach (var child in dict.GetChilds(parentId))
            {
                var hasChilds = dict.HasChilds(child.Id);
                nodes.Add(GetNode(dict, child, hasChilds ? "1" : "2", hasChilds));
            }
            return nodes;
        }

        /// <summary>
        /// 节点：type 0根 1有下级 2无下级；有下级的节点带空的childs，展开时加载
        /// </summary>
        private JObject GetNode(Business.Dictionary dict, Model.Dictionary model, string type, bool hasChilds)
        {
            // The title follows the request's current language through GetLanguageTitle. hasChilds
            // is sent as the number 1 or 0, not as a bool.
            var node = new JObject
            {
                { "id", model.Id }, { "parentId", model.ParentId }, { "title", dict.GetLanguageTitle(model, HttpContext.GetCurrentLanguage()) },
                { "ico", "" }, { "type", type }, { "hasChilds", hasChilds ? 1 : 0 }, { "open", false }
            };
            if (hasChilds)
            {
                node["childs"] = new JArray();
            }
            return node;
        }

        /// <summary>
        /// 编辑：id为要编辑的项，parentid为要添加下级的项
        /// </summary>
        [ApiValidate(Url = "/system/dictionary/index")]
        public IActionResult Body()
        {
            var dict = new Business.Dictionary();
            var query1 = GetQuery();
            // A missing, non-Guid or unknown id falls through to the new-item branch.
            var model = Request.Querys("id").IsGuid(out Guid id) ? dict.Get(id) : null;
            if (model == null)
            {
                var parentId = Request.Querys("parentid").ToGuid();
                // The new item sits under parentid, and its Sort starts from GetMaxSort for that
                // parent.
                model = new Model.Dictionary { ParentId = parentId, Sort = dict.GetMaxSort(parentId) };
                ViewData["id"] = "";
                ViewData["query"] = "?parentid=" + parentId + "&" + query1;
                // After adding, the tree refreshes the parent so the new child appears.
                ViewData["refreshId"] = parentId.ToString();
            }
            else
            {
                ViewData["id"] = model.Id.ToString();
                ViewData["query"] = "?id=" + model.Id + "&" + query1;
                // An item with no parent refreshes itself; any other item refreshes its parent.
                ViewData["refreshId"] = model.ParentId.IsEmptyGuid() ? model.Id.ToString() : model.ParentId.ToString();
            }
            // isRoot is "1" only for a stored item whose ParentId is empty.
            ViewData["isRoot"] = model.Id.IsNotEmptyGuid() && model.ParentId.IsEmptyGuid() ? "1" : "0";
            ViewData["query1"] = query1;
            return View(model);
        }

        /// <summary>
        /// 检查唯一代码：可用时返回1，否则返回提示
        /// </summary>
        [ApiValidate]
        public string CheckCode()
        {
            // The form value is used first. The query-string value is used only when the form
            // value is blank.
            var value = Request.Forms("value").IsNullOrWhiteSpace() ? Request.Querys("value") : Request.Forms("value");
            // The edited item's id goes along with the code. The result is "1" when the code can
            // be used; otherwise it is the localized duplicate message.
            return new Business.Dictionary().CheckCode(Request.Querys("id").ToGuid(), value) ? "1" : localizer["CodeDuplicate"].Value;
        }

        /// <summary>
        /// 保存编辑：Id为空时添加，其它语言的标题不在表单中时保留原值
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ApiValidate(Url = "/system/dictionary/index")]
        public string SaveBody(Model.Dictionary model)
        {
            var dict = new Business.Dictionary();
            // A whitespace-only code becomes null. Any other code is trimmed before the uniqueness
            // check.
            model.Code = model.Code.IsNullOrWhiteSpace() ? null : model.Code.Trim();
            if (model.Title.IsNullOrWhiteSpace())
            {
                return "标题不能为空!";
            }
            // Adds and updates are both checked before anything is written.
            if (!dict.CheckCode(model.Id, model.Code))
            {
                return localizer["CodeDuplicate"].Value;
            }
            // An empty Id, or an Id with no stored item, takes the add path and gets a new Guid.
            var old = model.Id.IsEmptyGuid() ? null : dict.Get(model.Id);
            if (old == null)
            {
                model.Id = GuidExtensions.NewGuid();
                dict.Add(model);
                Business.Log.Add("添加了数据字典-" + model.Title, model.ToString(), Business.Log.Type.编辑);
            }
            else
            {
                // Model binding leaves a field that is missing from the form at its default. These
                // two lines copy the stored titles back so Update is not handed nulls.
                model.Title_en = Request.Form.ContainsKey("Title_en") ? model.Title_en : old.Title_en;
                model.Title_zh = Request.Form.ContainsKey("Title_zh") ? model.Title_zh : old.Title_zh;
                dict.Update(model);
                // The log keeps both the old and the new ToString() forms.
                Business.Log.Add("修改了数据字典-" + model.Title, "", Business.Log.Type.编辑, old.ToString(), model.ToString());
            }
            return localizer["SaveSuccess"].Value;
        }

        /// <summary>
        /// 删除地址栏id的项及其所有下级
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ApiValidate(Url = "/system/dictionary/index")]
        public string DeleteBody()
        {
            var dict = new Business.Dictionary();
            var id = Request.Querys("id").ToGuid();
            // The root check comes before the existence check, so deleting the root always gives
            // CannotDeleteRoot.
            if (id == dict.GetRootId())
            {
                return localizer["CannotDeleteRoot"].Value;
            }
            if (dict.Get(id) == null)
            {
                return localizer["NotFoundDict"].Value;
            }
            // Delete returns every removed item. For 3 items the reply is DeleteSuccess + "3" +
            // DeleteItems, and the list is serialized into the log.
            var list = dict.Delete(id);
            Business.Log.Add("删除了数据字典-共" + list.Count + "项", list.Serialize(), Business.Log.Type.编辑);
            return localizer["DeleteSuccess"].Value + list.Count + localizer["DeleteItems"].Value;
        }

        [ApiValidate(Url = "/system/dictionary/index")]
        public IActionResult Sort()
        {
            var id = Request.Querys("id").ToGuid();
            ViewData["queryString"] = "?id=" + id + "&" + GetQuery();
            ViewData["refreshId"] = id.ToString();
            // The sort view lists only the direct children of id.
            return View(new Business.Dictionary().GetChilds(id));
        }

        /// <summary>
        /// 保存排序：表单sort为排好序的ID
        /// </summary>
        [HttpPost]
        [ApiValidate(Url = "/system/dictionary/index")]
        public string SaveSort()
        {
            var dict = new Business.Dictionary();
            var ids = Request.Forms("sort").Split(',');
            // Each item gets Sort = (position + 1) * 5, so "a,b,c" gives 5, 10, 15. Non-Guid or
            // unknown ids are skipped but still use up a position: with "a,x,c" and x unknown, a
            // gets 5 and c gets 15.
            var models = ids.Select((p, i) => (model: p.IsGuid(out Guid id) ? dict.Get(id) : null, sort: (i + 1) * 5)).Where(p => p.model != null).ToList();
            models.ForEach(p => p.model.Sort = p.sort);
            // All changed items go to Update in one call.
            dict.Update(models.Select(p => p.model).ToArray());
            return localizer["SaveSuccess"].Value;
        }

        /// <summary>
        /// 导出地址栏id的项及其所有下级（导入读取的JSON）
        /// </summary>
        [ApiValidate(Url = "/system/dictionary/index")]
        public IActionResult Export()
        {
            var dict = new Business.Dictionary();
            var model = dict.Get(Request.Querys("id").ToGuid());
            if (model == null)
            {
                return Content(localizer["NotFoundDict"].Value);
            }
            // GetExportString takes the id as a string. The JSON is sent as UTF-8 bytes, and the
            // item's title becomes the file name.
            return File(Encoding.UTF8.GetBytes(dict.GetExportString(model.Id.ToString())), "application/json", model.Title + ".json");
        }

        [ApiValidate(Url = "/system/dictionary/index")]
        public IActionResult Import()
        {
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 导入上传的文件FileUpload1
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        [ApiValidate(Url = "/system/dictionary/index")]
        public IActionResult ImportSave()
        {
            var file = Request.Form.Files["FileUpload1"];
            // This message stays as the result when no FileUpload1 file was posted.
            var result = localizer["NoSelectImportFile"].Value;
            if (file != null)
            {
                using (var reader = new StreamReader(file.OpenReadStream(), Encoding.UTF8))
                {
                    // The whole upload is read as UTF-8 text, and the localizer is passed so
                    // Import can return localized messages.
                    result = new Business.Dictionary().Import(reader.ReadToEnd(), localizer);
                }
            }
            // Import returns "1" on success. Any other return value is shown as the error message.
            ViewData["errmsg"] = "1".Equals(result) ? "" : result;
            ViewData["queryString"] = Request.QueryString.Value;
            return View();
        }
    }
}
