/*
 * Serves HTTP endpoints under LorbeRiaApi/Dictionary that read and maintain a tree of dictionary
 * items. Each action creates a fresh Business.Dictionary, reads query or form values, calls that
 * object and wraps the result with Tools.GetReturnJsonString. The tree actions return one level at
 * a time. A node that has children gets open=false and an empty "childs" array, so a client can
 * fetch that level later through GetTreeChildsJson with the node's id. The injected localizer is
 * the only state kept between calls, and it supplies the message texts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers {

    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class DictionaryController : ControllerBase {

        /// <summary>
        /// Resolves message texts by key, such as "CodeEmpty", "IdError" and "SaveSuccess", and is
        /// also handed to Business.Dictionary.Import.
        /// </summary>
        private readonly IStringLocalizer<DictionaryController> localizer;

        public DictionaryController(IStringLocalizer<DictionaryController> _localizer) {
            this.localizer = _localizer;
        }

        /// <summary>
        /// 获取树形Json字符串
        /// </summary>
        /// <param name="rootId">根Id或Code</param>
        /// <param name="showRoot">是否显示根节点</param>
        /// <returns></returns>
        [HttpPost("GetTreeJson")]
        [ApiValidate]
        public string GetTreeJson() {

            var dretc = new Business.Dictionary();

            string rootId = Request.Querys("rootid");
            // showroot defaults to true when it is missing or blank; otherwise only the exact
            // value "1" counts as true, so "0" or "true" give false.
            bool showRoot = Request.Querys("showroot").IsNullOrWhiteSpace() || "1".Equals(Request.Querys("showroot"));

            // rootid may be a Guid or a code. A non-Guid value is trimmed and resolved through
            // GetIdByCode, and if that gives an empty Guid the next line falls back to the tree's
            // root.
            var rootGuid = rootId.IsGuid(out var rid) ? rid : dretc.GetIdByCode(rootId.Trim());
            var root = rootGuid.IsEmptyGuid() ? dretc.GetRoot() : dretc.Get(rootGuid);
            // When no root is found, the call still succeeds with code 0 and an empty array rather
            // than an error.
            if(root == null) {
                return Tools.GetReturnJsonString(0, "", new JArray(), null);
            }

            string currentLanguage = HttpContext.GetCurrentLanguage();

            // Only the root's direct children are loaded; deeper levels are fetched per node
            // through GetTreeChildsJson.
            var childs = dretc.GetChilds(root.Id);
            var returnArray = new JArray();

            // The root is sent already expanded ("open" true) with its own icon, while its
            // children get an empty icon.
            var rootJObject = new JObject() {
                { "id",root.Id},
                {"parentId",root.ParentId },
                {"title",dretc.GetLanguageTitle(root,currentLanguage) },
                { "open",true},
                { "current",false},
                {"ico","icon-wallet" },
                {"code",root.Code },
                 {"value",root.Value },
                  {"note",root.Note },
                   {"other",root.Other },
                {"status",root.Status }
            };
            var childsArray = new JArray();
            foreach(var c in childs) {
                var obj = new JObject() {
                { "id",c.Id},
                {"parentId",c.ParentId },
                {"title",dretc.GetLanguageTitle(c,currentLanguage) },
                { "current",false},
                {"ico",""},
                {"code",c.Code },
                 {"value",c.Value },
                  {"note",c.Note },
                   {"other",c.Other },
                {"status",c.Status },
            };
                // Only nodes with descendants get "open" and a placeholder empty "childs" array;
                // leaf nodes have neither key, which lets the client tell them apart.
                if(dretc.HasChilds(c.Id)) {
                    obj.Add("open", false);
                    obj.Add("childs", new JArray());
                }
                childsArray.Add(obj);
            }
            rootJObject.Add("childs", childsArray);
            returnArray.Add(rootJObject);
            // With showRoot, the result is a one-element array whose root holds the children under
            // "childs". Without it, the children array is returned directly and the root object is
            // discarded.
            return Tools.GetReturnJsonString(0, "", showRoot ? returnArray : childsArray, null);
        }

        /// <summary>
        /// 获取树形对象
        /// </summary>
        /// <param name="parentId">父级点Id</param>
        /// <returns></returns>
        [HttpGet("GetTreeChildsJson")]
        [ApiValidate]
        public string GetTreeChildsJson() {

            var dretc = new Business.Dictionary();

            string parentid = Request.Querys("parentid");

            // A missing or non-Guid parentid yields an empty array with code 0; codes are not
            // resolved here, unlike rootid in GetTreeJson.
            if(!parentid.IsGuid(out var parentId)) {
                return Tools.GetReturnJsonString(0, "", new JArray(), null);
            }

            string currenetLanguage = HttpContext.GetCurrentLanguage();
            var childs = dretc.GetChilds(parentId);
            var returnArray = new JArray();
            // Each child is shaped the same way as the children in GetTreeJson, including the
            // placeholder "childs" for nodes that have descendants.
            foreach (var c in childs) {
                var obj = new JObject() {
                { "id",c.Id},
                {"parentId",c.ParentId },
                {"title",dretc.GetLanguageTitle(c,currenetLanguage) },
                { "current",false},
                {"ico",""},
                {"code",c.Code },
                 {"value",c.Value },
                  {"note",c.Note },
                   {"other",c.Other },
                {"status",c.Status },
            };
                if(dretc.HasChilds(c.Id)) {
                    obj.Add("open", false);
                    obj.Add("childs", new JArray());
                }
                returnArray.Add(obj);
            }


            return Tools.GetReturnJsonString(0, "", returnArray);
        }

        /// <summary>
        /// 获取选择下拉选项
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetOptions")]
        [ApiValidate]
        public string GetOptions() {
            var dretc = new Business.Dictionary();

            string dictId = Request.Forms("dictid");//父级ID或Code
            string childs = Request.Forms("childs");//1-包括子项
            string valueField = Request.Forms("valuefield");//值字段
            string value = Request.Forms("value");//初始值
            string parentValue = Request.Forms("parentvalue");//联动
            string selectParent = Request.Forms("selectparent");

            var array = new JArray();
            // A non-blank parentvalue (cascading selection) replaces dictid entirely. The value is
            // split on commas, only Guid segments are used and others are skipped without error.
            // For example, "guidA,abc" loads options only for guidA, and items from several
            // parents are appended in input order.
            foreach(string i in (parentValue.IsNullOrWhiteSpace() ? dictId : parentValue).Split(',')) {
                if(i.IsGuid(out Guid id)) {
                    // The childs and selectparent flags are true only for the exact string "1";
                    // valuefield is mapped through GetValueField before the lookup.
                    var items = dretc.GetArrayOptionsByID(id, dretc.GetValueField(valueField), value, "1".Equals(childs), "1".Equals(selectParent));
                    foreach(var v in items) {
                        array.Add(v);
                    }
                }
            }
            return Tools.GetReturnJsonString(0, "", array);
        }

        /// <summary>
        /// 获取Combox选项
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetComboxOptions")]
        [ApiValidate]
        public string GetComboxOptions() {
            var dretc = new Business.Dictionary();

            string dictId = Request.Forms("dictid");//父级ID或Code
            string childs = Request.Forms("childs");//1-包括子项
            string valueField = Request.Forms("valuefield");//值字段
            string value = Request.Forms("value");//初始值
            string parentValue = Request.Forms("parentvalue");//联动
            string selectParent = Request.Forms("selectparent");

            var array = new JArray();
            foreach(string i in (parentValue.IsNullOrWhiteSpace() ? dictId : parentValue).Split(',')) {
                if(i.IsGuid(out Guid id)) {
                    // Same input handling as GetOptions; only the business call that builds the
                    // items differs.
                    var items = dretc.GetArrayComboxsByID(id, dretc.GetValueField(valueField), value, "1".Equals(childs), "1".Equals(selectParent));
                    foreach(var v in items) {
                        array.Add(v);
                    }
                }
            }
            return Tools.GetReturnJsonString(0, "", array);
        }

        /// <summary>
        /// 获取单选或复选框选项
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetRadioOrCheckboxItems")]
        [ApiValidate]
        public string GetRadioOrCheckboxItems() {
            var dretc = new Business.Dictionary();

            string dictId = Request.Forms("dictid");//父ID或Code
            string valueField = Request.Forms("valuefield");//值字段
            // Takes a single id converted with ToGuid without a validity check, so unlike the
            // option actions no comma list or code is handled here.
            var array = dretc.GetRadioOrCheckboxItems(dictId.ToGuid(), dretc.GetValueField(valueField));

            return Tools.GetReturnJsonString(0, "", array);
        }

        /// <summary>
        /// 获取根据Id将显示值显示出来，多个以,分割返回JsonArray [{value:xxx,title:xxx},{...}]
        /// </summary> 
        /// <returns></returns>
        [HttpPost("GetText")]
        [ApiValidate]
        public string GetText() {
            string value = Request.Forms("value");
            var array = new JArray();
            var dretc = new Business.Dictionary();
            string currenetLanguage = HttpContext.GetCurrentLanguage();
            // Each comma-separated Guid becomes a {value, title} pair with the localized title;
            // non-Guid segments are dropped, so the output can be shorter than the input.
            foreach(var v in value.Split(',')) {
                if(v.IsGuid(out Guid id)) {
                    array.Add(new JObject() { { "value", v }, { "title", dretc.GetTitle(id, currenetLanguage) } });
                }
            }
            return Tools.GetReturnJsonString(0, "", array);
        }

        /// <summary>
        /// 验证编码不重复
        /// </summary>
        /// <returns></returns>
        [HttpPost("ValidCode")]
        [ApiValidate]
        public string ValidCode() {
            string id = Request.Querys("id");//要编辑的项的ID
            // type defaults to 1 when absent; only type 0 allows a code to match the item being
            // edited.
            int type = Request.Querys("type").ToInt(1);//1-子项增加
            string value = Request.Forms("value");//要验证的值
            // A blank code is rejected with a false result and the CodeEmpty message, before any
            // lookup.
            if(value.IsNullOrWhiteSpace()) {
                return Tools.GetReturnJsonString(false, localizer["CodeEmpty"].Value);
            }
            // Looks up an existing item by its code string; no match means the code is free.
            var model = new Business.Dictionary().Get(value.Trim());

            if(model == null) {
                return Tools.GetReturnJsonString(0, "", null, new JObject() { { "success", true }, { "msg", string.Empty } });
            }
            // A match is still accepted when it is the item being edited and type is 0. For
            // example, saving item X with its own code passes, but adding a child (type 1) with
            // X's code is reported as a duplicate.
            if(model.Id == id.ToGuid() && type == 0) {
                return Tools.GetReturnJsonString(0, "", null, new JObject() { { "success", true }, { "msg", string.Empty } });
            }
            return Tools.GetReturnJsonString(0, "", null, new JObject() { { "success", false }, { "msg", localizer["CodeDuplicate"].Value } });

        }

        /// <summary>
        /// 获取数据项详细信息
        /// </summary>
        /// <returns></returns>
        [HttpGet("Get")]
        [ApiValidate]
        public string Get() {
            string id = Request.Querys("id");

            // An invalid id and an unknown item both return an empty object as data with code 0,
            // so the caller cannot tell the two apart.
            if(!id.IsGuid(out var Id)) {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var model = new Business.Dictionary().Get(Id);
            if(model == null) {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            return Tools.GetReturnJsonString(0, "", null, JObject.FromObject(model));
        }

        /// <summary>
        /// 获取同级数据项，用于数据排序
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetSortItems")]
        [ApiValidate]
        public string GetSortItems() {
            string id = Request.Querys("id");
            if(!id.IsGuid(out Guid Id)) {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            var dretc = new Business.Dictionary();

            // Lists the direct children of the given id as id/title pairs with localized titles,
            // in the order GetChilds returns them.
            var items = dretc.GetChilds(Id);
            string currenetLanguage = HttpContext.GetCurrentLanguage();
            var array = new JArray();
            foreach(var dict in items) {
                var obj = new JObject() { { "id", dict.Id }, { "title", dretc.GetLanguageTitle(dict, currenetLanguage) } };
                array.Add(obj);
            }
            return Tools.GetReturnJsonString(0, "", array);
        }

        /// <summary>
        /// 保存数据项
        /// </summary>
        /// <param name="dictModel"></param>
        /// <returns></returns>
        [HttpPost("Save")]
        [ApiValidate(Url = "/system/dictionary/index")]
        public string Save(LorbeRia.Model.Dictionary dictModel) {

            var dretc = new Business.Dictionary();

            // type defaults to int.MinValue, so a missing type matches neither the child branch
            // nor the update branch and the posted model is added as is, like type 2.
            int type = Request.Querys("type").ToInt(int.MinValue);//1-子项增加，2-同级增加，0-修改
            string id = Request.Querys("id");
            // For a child add, the posted Id is taken as the parent. The new item gets a fresh
            // Guid and its Sort from GetMaxSort of that parent.
            if(type == 1) {
                dictModel.ParentId = dictModel.Id;
                dictModel.Id = GuidExtensions.NewGuid();
                dictModel.Sort = dretc.GetMaxSort(dictModel.ParentId);
            }

            // An update needs both a Guid id in the query and type 0. The old record is read
            // before Update so the log can store the before and after text. Update is given the
            // posted model, not _id.
            if(id.IsGuid(out Guid _id) && type == 0) {
                var oldDict = dretc.Get(_id);
                dretc.Update(dictModel);
                Log.Add("修改了数据字典-" + dictModel.Title, "", Log.Type.数据字典, oldDict.ToString(), dictModel.ToString(), "", "", "", "", "", "");//写操作日志
            } else {
                dretc.Add(dictModel);
                Log.Add("添加了数据字典-" + dictModel.Title, dictModel.ToString(), Log.Type.数据字典, "", "", "", "", "", "", "", "");//写操作日志
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        /// <summary>
        /// 保存排序
        /// </summary>
        /// <returns></returns>
        [HttpPost("SaveSort")]
        [ApiValidate(Url = "/system/dictionary/index")]
        public string SaveSort() {
            var dretc = new Business.Dictionary();

            // The position of each id in this comma list becomes its sort order.
            string[] ids = Request.Forms("ids").Split(',');
            var l = new List<LorbeRia.Model.Dictionary>();
            for(int i = 0; i < ids.Length; i++) {
                if(ids[i].IsGuid(out var id)) {
                    var dict = dretc.Get(id);
                    if(dict != null) {
                        // Sort follows the index in the original list, including skipped entries.
                        // For "a,b,c" the values are 5, 10 and 15; if b is not a Guid or is not
                        // found, a gets 5 and c gets 15.
                        dict.Sort = (i + 1) * 5;
                        l.Add(dict);
                    }
                }
            }
            // All changed items are written in one Update call; if no id matched, an empty array
            // is passed.
            dretc.Update(l.ToArray());
            return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        /// <summary>
        /// 删除数据字典
        /// </summary>
        /// <returns></returns>
        [HttpPost("Delete")]
        [ApiValidate(Url = "/system/dictionary/index")]
        public string Delete() {
            string id = Request.Forms("id");
            if(!id.IsGuid(out Guid Id)) {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            var dretc = new Business.Dictionary();
            // The root item can never be deleted through this action.
            if(Id == dretc.GetRootId()) {
                return Tools.GetReturnJsonString(false, localizer["CannotDeleteRoot"].Value);
            }
            var dict = dretc.Get(Id);
            if(dict == null) {
                return Tools.GetReturnJsonString(false, localizer["NotFoundDict"].Value);
            }

            // Delete returns the collection of removed items; its Count is used in both the log
            // entry and the reply, and the serialized collection is stored as the log content.
            var deletedDict = dretc.Delete(Id);
            Log.Add("删除了数据字典-共" + deletedDict.Count.ToString() + "项", deletedDict.Serialize(), Log.Type.数据字典, "", "", "", "", "", "", "", "");//写操作日志

            // The reply text is built as DeleteSuccess + count + DeleteItems.
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccess"].Value + deletedDict.Count.ToString() + localizer["DeleteItems"].Value);

        }

        /// <summary>
        /// 导入数据字典
        /// </summary>
        /// <returns></returns>
        [HttpPost("Import")]
        [ApiValidate(Url = "/system/dictionary/index")]
        public string Import() {
            string files = Request.Forms("files");
            if(files.IsNullOrWhiteSpace()) {
                return Tools.GetReturnJsonString(false, localizer["NoSelectImportFile"].Value);
            }
            var dretc = new Business.Dictionary();
            var err = new System.Text.StringBuilder();
            foreach(string f in files.Split(',')) {
                // Each comma-separated entry is DES-decrypted into a path relative to
                // Config.FilePath; entries whose file does not exist are skipped and reported as
                // neither success nor error.
                string filePath = Config.FilePath + f.DESDecrypt();
                if(System.IO.File.Exists(filePath)) {
                    using var fs = System.IO.File.OpenRead(filePath);
                    // The whole file is read into memory in one buffer and decoded as UTF-8, so
                    // its size must fit in an int.
                    int length = (int)fs.Length;
                    byte[] buffur = new byte[length];
                    fs.Read(buffur, 0, length);
                    string str = System.Text.Encoding.UTF8.GetString(buffur);
                    // Import returns "1" on success and an error text otherwise; that text is
                    // collected below.
                    string result = dretc.Import(str,localizer);
                    fs.Close();
                    fs.DisposeAsync();
                    try {
                        // The uploaded file is deleted whether or not the import succeeded. A
                        // delete failure is only logged and does not affect the reply.
                        System.IO.File.Delete(filePath);
                    } catch(IOException ex) {
                        Log.Add(ex, "");
                    }
                    if(!"1".Equals(result)) {
                        // Errors are joined with a full-width comma, and the trailing one is
                        // trimmed before the reply.
                        err.Append(result + "，");
                    }
                }
            }
            string error = err.ToString().TrimEnd('，');
            // The reply is a success only when no file reported an error, so a request whose files
            // were all missing still reports ImportSuccess.
            return Tools.GetReturnJsonString(error.IsNullOrWhiteSpace(), error.IsNullOrWhiteSpace() ? localizer["ImportSuccess"].Value : error);
        }
    }
}
