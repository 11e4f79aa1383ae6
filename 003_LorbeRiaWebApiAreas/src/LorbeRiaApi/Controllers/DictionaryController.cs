/*
 * Serves HTTP endpoints over a tree-shaped data dictionary, and hands all storage and lookup to a
 * new Business.Dictionary created in each action. The read actions build trees in two JSON shapes,
 * option lists for select, cascader, combox, radio and checkbox controls, titles for ids, a
 * uniqueness check and single records. The write actions save, reorder, delete and import entries
 * and log each change. Trees load lazily: a root request returns the root plus one level, and each
 * child that has descendants is flagged so the client can fetch its level through the matching
 * child endpoint by parentid. Every response is built with Tools.GetReturnJsonString, and
 * user-facing messages come from the injected localizer.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Model;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;
using Log = LorbeRia.Business.Log;
using System;
using System.Collections.Generic;
using System.Text;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 数据字典接口
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class DictionaryController : ControllerBase
    {
        /// <summary>
        /// Resolves message keys such as CodeDuplicate and SaveSuccess into the request language.
        /// It is the only state the controller holds across its actions.
        /// </summary>
        private readonly IStringLocalizer<DictionaryController> localizer;

        public DictionaryController(IStringLocalizer<DictionaryController> _localizer)
        {
            localizer = _localizer;
        }

        /// <summary>
        /// 获取树json
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetTreeJson")]
        [ApiValidate]
        public string GetTreeJson()
        {
            var dict = new Business.Dictionary();
            var id = Request.Querys("rootid");
            // showroot is true when the parameter is absent or blank, or exactly "1". Any other
            // text, such as "0" or "true", makes it false.
            var showroot = (Request.Querys("showroot").IsNullOrWhiteSpace() || "1".Equals(Request.Querys("showroot")));
            // Only the exact value "1" sets isele. When it is set, the child level below is not
            // built at all.
            var isele = "1".Equals(Request.Querys("isele"));

            // rootid accepts either a GUID or a dictionary code. A code is resolved to an id
            // through the business layer.
            var rootid = (id.IsGuid(out Guid gettid) ? gettid : dict.GetIdByCode(id.Trim()));

            // An empty GUID falls back to the tree's actual root, so a request without a usable
            // rootid still returns the whole tree's top.
            var rootModel = rootid.IsEmptyGuid() ? dict.GetRoot() : dict.Get(rootid);

            if (rootModel == null)
            {
                // A missing root still answers with status 0 and an empty array, so the client
                // gets an empty tree rather than an error.
                return Tools.GetReturnJsonString(0, "", new JArray());
            }

            // The request's language code picks which localized title each node shows.
            var code = HttpContext.GetCurrentLanguage();

            var nodes = new JArray();
            // The root node is built open, with a fixed icon and a custom icon slot. The child
            // nodes below carry an empty ico and no open flag unless they have descendants.
            var node = new JObject {
                {"id", rootModel.Id},
                {"parentId", rootModel.ParentId},
                {"title", dict.GetLanguageTitle(rootModel,code)},
                {"open",true},
                {"current",false},
                {"ico", "icon-wallet" },
                 {"code", rootModel.Code },
                { "value", rootModel.Value },
                { "note", rootModel.Note },
                { "other", rootModel.Other },
                { "status", rootModel.Status },
                 { "slots", new JObject
                    {
                        {"icon", "custom" }
                    }
                }
            };
            var childs = new JArray();
            // The children are fetched even when isele skips the loop, because their count still
            // decides the root's isLeaf below.
            var nchild = dict.GetChilds(rootModel.Id);
            // With isele set and showroot false, the call returns an empty array, since childs
            // stays empty. For example, rootid=X&isele=1&showroot=0 yields [].
            if (!isele)
            {
                foreach (var child in nchild)
                {
                    //获取下级
                    var childnode = new JObject {
                        {"id", child.Id},
                        {"parentId", child.ParentId},
                        {"title", dict.GetLanguageTitle(child,code)},
                        {"current",false},
                        {"ico","" },
                        {"code",child.Code },
                        {"value", child.Value },
                        { "note", child.Note },
                        { "other", child.Other },
                        { "status", child.Status },
                        { "slots", new JObject
                            {
                                {"icon", "custom" }
                            }
                        }
                    };
                    // A child with descendants gets open false and an empty childs placeholder.
                    // This tells the tree to expand it lazily through GetTreeChildsJson. A leaf
                    // only gets isLeaf true. HasChilds runs once per child.
                    if (dict.HasChilds(child.Id))
                    {
                        childnode.Add("open", false);
                        childnode.Add("childs", new JArray());
                        childnode.Add("isLeaf", false);
                    }
                    else
                    {
                        childnode.Add("isLeaf", true);
                    }
                    childs.Add(childnode);
                }
            }
            node.Add("childs", childs);
            // isLeaf reflects the real child count even when isele left childs empty. So a root
            // with children reports false while showing none.
            node.Add("isLeaf", (nchild.Count == 0));
            nodes.Add(node);
            // With showroot, the result is a one-element array whose root node carries the child
            // level under childs. Without it, the result is the bare child array.
            return Tools.GetReturnJsonString(0, "", showroot ? nodes : childs);
        }


        /// <summary>
        /// 获取树子节点json
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetTreeChildsJson")]
        [ApiValidate]
        public string GetTreeChildsJson()
        {
            var dict = new Business.Dictionary();
            // Unlike rootid, parentid must be a GUID; codes are not resolved here. Anything else
            // returns an empty array.
            var id = Request.Querys("parentid");
            if (!id.IsGuid(out Guid pid))
            {
                return Tools.GetReturnJsonString(0, "", new JArray());
            }


            var code = HttpContext.GetCurrentLanguage();

            // The nodes built here match the child nodes of GetTreeJson field for field, so the
            // client can graft them under the expanded node.
            var getchilds = dict.GetChilds(pid);
            var childs = new JArray();
            foreach (var child in getchilds)
            {
                //获取下级
                var childnode = new JObject {
                        {"id", child.Id},
                        {"parentId", child.ParentId},
                        {"title", dict.GetLanguageTitle(child,code)},
                        { "current", false},
                        {"ico","" },
                       { "code", child.Code},
                        { "value", child.Value },
                        { "note", child.Note },
                        { "other", child.Other },
                        { "status", child.Status },
                        { "slots", new JObject
                            {
                                {"icon", "custom" }
                            }
                        }
                    };
                // The same lazy-expansion rule applies as in GetTreeJson: only children with
                // descendants get open and an empty childs placeholder.
                if (dict.HasChilds(child.Id))
                {
                    childnode.Add("open", false);
                    childnode.Add("childs", new JArray());
                    childnode.Add("isLeaf", false);
                }
                else
                {
                    childnode.Add("isLeaf", true);
                }
                childs.Add(childnode);
            }
            return Tools.GetReturnJsonString(0, "", childs);
        }

        /// <summary>
        /// 获取树json，使用element的树需要这个格式
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetTreeJsonEle")]
        [ApiValidate]
        public string GetTreeJsonEle()
        {
            var dict = new Business.Dictionary();
            var id = Request.Querys("rootid");
            // showroot follows the same rule as in GetTreeJson: blank, absent or "1" means true.
            var showroot = (Request.Querys("showroot").IsNullOrWhiteSpace() || "1".Equals(Request.Querys("showroot")));

            var rootid = (id.IsGuid(out Guid gettid) ? gettid : dict.GetIdByCode(id.Trim()));

            var rootModel = rootid.IsEmptyGuid() ? dict.GetRoot() : dict.Get(rootid);

            if (rootModel == null)
            {
                return Tools.GetReturnJsonString(0, "", new JArray());
            }

            var code = HttpContext.GetCurrentLanguage();

            var nodes = new JArray();
            // The element-style node drops the id display fields such as open, current, ico and
            // slots. It marks leaves with a leaf flag instead of isLeaf.
            var node = new JObject {
                {"id", rootModel.Id},
                {"parentId", rootModel.ParentId},
                {"title", dict.GetLanguageTitle(rootModel,code)},
                { "code", rootModel.Code },
                { "value", rootModel.Value },
                { "note", rootModel.Note },
                { "other", rootModel.Other },
                { "status", rootModel.Status } };
            var childs = new JArray();
            var nchild = dict.GetChilds(rootModel.Id);
            // Here the children loop is gated by showroot itself. With showroot, the root node is
            // returned with a leaf flag but no child list, and the client loads its level later.
            // Without it, only the child level is returned.
            if (!showroot)
            {
                foreach (var child in nchild)
                {
                    //获取下级
                    var childnode = new JObject {
                        {"id", child.Id},
                        {"parentId", child.ParentId},
                        {"title", dict.GetLanguageTitle(child,code)},
                        {"code",child.Code },
                        { "value", child.Value },
                        { "note", child.Note },
                        { "other", child.Other },
                        { "status", child.Status } };
                    // leaf is the inverse of HasChilds, so the tree knows which nodes it can still
                    // expand.
                    childnode.Add("leaf", !dict.HasChilds(child.Id));
                    childs.Add(childnode);
                }
            }
            // The root's leaf comes from the child count, whether or not the children were listed.
            node.Add("leaf", (nchild.Count == 0));
            nodes.Add(node);
            return Tools.GetReturnJsonString(0, "", showroot ? nodes : childs);
        }

        /// <summary>
        /// 获取树子节点json，使用element的树需要这个格式
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetTreeChildsJsonEle")]
        [ApiValidate]
        public string GetTreeChildsJsonEle()
        {
            var dict = new Business.Dictionary();
            // Only a GUID parentid is accepted; a code or a malformed value yields an empty array.
            var id = Request.Querys("parentid");
            if (!id.IsGuid(out Guid pid))
            {
                return Tools.GetReturnJsonString(0, "", new JArray());
            }

            var code = HttpContext.GetCurrentLanguage();

            var getchilds = dict.GetChilds(pid);
            var childs = new JArray();
            foreach (var child in getchilds)
            {
                //获取下级
                var childnode = new JObject {
                        {"id", child.Id},
                        {"parentId", child.ParentId},
                        {"title", dict.GetLanguageTitle(child,code)},
                        { "code", child.Code},
                        { "value", child.Value },
                        { "note", child.Note },
                        { "other", child.Other },
                        { "status", child.Status } };
                // No placeholder child list is added here. The leaf flag alone drives lazy loading
                // in this format.
                childnode.Add("leaf", !dict.HasChilds(child.Id));
                childs.Add(childnode);
            }
            return Tools.GetReturnJsonString(0, "", childs);
        }


        /// <summary>
        /// 获取下拉菜单选项
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetSelectOptions")]
        [ApiValidate]
        public string GetSelectOptions()
        {
            // params is a JSON array of request objects. Each object has id, key, type,
            // valuefield, childs and root. The answer is a single object keyed by each request's
            // key.
            var paramsstr = Request.Forms("params");
            if (paramsstr.IsNullOrWhiteSpace())
            {
                // A blank params value, like an empty array below, returns an empty object as data
                // instead of an error.
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var pparams = paramsstr.ToJArray();
            if (pparams.IsEmptyJArray())
            {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }

            var dict = new Business.Dictionary();

            var options = new JObject();

            var optionsindex = 0;

            // Every element must be a JSON object, because the loop casts each one to JObject.
            foreach (JObject o in pparams)
            {
                var did = o.Value<string>("id");
                var key = o.Value<string>("key");
                var type = o.Value<string>("type");
                var valuefield = o.Value<string>("valuefield");
                // childs and root count as set only when their value converts to 1.
                var childs = o.Value<string>("childs").ToInt() == 1;
                var root = o.Value<string>("root").ToInt() == 1;

                // A blank key gets a generated name, and the counter advances before the skip
                // check. For example, [{id:A},{id:B,key:"x"},{id:C}] produces options0, x and
                // options1. A skipped blank-key entry still consumes a number.
                key = key.IsNullOrWhiteSpace() ? "options" + (optionsindex++) : key;

                // If a key repeats, the first request wins and later ones are dropped. A request
                // without an id is dropped too.
                if (options.ContainsKey(key) || did.IsNullOrWhiteSpace())
                {//key存在或没有选项内容key就跳过
                    continue;
                }

                if (type.IsNullOrWhiteSpace())
                {
                    type = "select";
                }
                if (valuefield.IsNullOrWhiteSpace())
                {
                    valuefield = "id";
                }
                // The id may be a GUID or a dictionary code. A code is resolved to the parent id
                // whose children become the options.
                if (!did.IsGuid(out Guid parentId))
                {
                    parentId = dict.GetIdByCode(did);
                }

                // The language code is used only by the cascader branch. The select branch passes
                // no language.
                var code = HttpContext.GetCurrentLanguage();

                // A type other than select or cascader, compared without case, adds nothing under
                // its key.
                if (type.EqualsIgnoreCase("select"))
                {
                    var op = dict.GetArrayOptionsByID(parentId, dict.GetValueField(valuefield), "", childs, true);
                    options.Add(key, op);
                }
                else if (type.EqualsIgnoreCase("cascader"))
                {
                    // A cascader returns the nested children of the parent. The root flag decides
                    // whether the parent itself is included.
                    var op = dict.GetAllChildsArray(parentId, dict.GetValueField(valuefield), root, code);
                    options.Add(key, op);
                }

            }

            return Tools.GetReturnJsonString(0, "", null, options);
        }

        /// <summary>
        /// 获取下拉菜单选项
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetOptions")]
        [ApiValidate]
        public string GetOptions()
        {
            var dict = new Business.Dictionary();
            var dictid = Request.Forms("dictid");
            var childs = Request.Forms("childs");
            var valuefield = Request.Forms("valuefield");
            var value = Request.Forms("value");
            var parentvalue = Request.Forms("parentvalue");
            var selectparent = Request.Forms("selectparent");


            var options = new JArray();
            // A non-blank parentvalue replaces dictid as the source of ids. Either one may list
            // several ids separated by commas. Parts that are not GUIDs are skipped, and the
            // option lists are joined in the order given.
            foreach (var strid in (parentvalue.IsNullOrWhiteSpace() ? dictid : parentvalue).Split(','))
            {
                if (!strid.IsGuid(out Guid id))
                {
                    continue;
                }
                // value marks the current selection, and childs and selectparent count only when
                // exactly "1".
                var allChildren = dict.GetArrayOptionsByID(id, dict.GetValueField(valuefield), value, "1" == childs, "1" == selectparent);
                foreach (JObject o in allChildren)
                {
                    options.Add(o);
                }
            }

            return Tools.GetReturnJsonString(0, "", options);
        }

        /// <summary>
        /// 获取combox下拉菜单选项
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetComboxOptions")]
        [ApiValidate]
        public string GetComboxOptions()
        {
            var dict = new Business.Dictionary();
            var dictid = Request.Forms("dictid");
            var childs = Request.Forms("childs");
            var valuefield = Request.Forms("valuefield");
            var value = Request.Forms("value");
            var parentvalue = Request.Forms("parentvalue");
            var selectparent = Request.Forms("selectparent");


            var options = new JArray();
            // Ids are chosen and combined exactly as in GetOptions; only the business call that
            // shapes each item differs.
            foreach (var strid in (parentvalue.IsNullOrWhiteSpace() ? dictid : parentvalue).Split(','))
            {
                if (!strid.IsGuid(out Guid id))
                {
                    continue;
                }
                var allChildren = dict.GetArrayComboxsByID(id, dict.GetValueField(valuefield), value, "1" == childs, "1" == selectparent);
                foreach (JObject o in allChildren)
                {
                    options.Add(o);
                }
            }

            return Tools.GetReturnJsonString(0, "", options);
        }

        /// <summary>
        /// 获取单选框或复选框的选项
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetRadioOrCheckboxItems")]
        [ApiValidate]
        public string GetRadioOrCheckboxItems()
        {
            var dict = new Business.Dictionary();
            var dictid = Request.Forms("dictid");
            var valuefield = Request.Forms("valuefield");
            // Takes a single dictionary id, converted directly with ToGuid rather than checked
            // with IsGuid as the other actions do.
            var options = dict.GetRadioOrCheckboxItems(StringExtensions.ToGuid(dictid), dict.GetValueField(valuefield));
            return Tools.GetReturnJsonString(0, "", options);
        }


        /// <summary>
        /// 根据GUID获取标题
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetText")]
        [ApiValidate]
        public string GetText()
        {
            var value = Request.Forms("value");
            var options = new JArray();
            var dict = new Business.Dictionary();
            var code = HttpContext.GetCurrentLanguage();
            // Each GUID in the comma list yields a pair of its original string and its localized
            // title, in input order. Any part that is not a GUID is left out.
            foreach (var strid in value.Split(','))
            {
                if (!strid.IsGuid(out Guid id))
                {
                    continue;
                }
                options.Add(new JObject { { "value", strid }, { "title", dict.GetTitle(id, code) } });
            }
            return Tools.GetReturnJsonString(0, "", options);
        }

        /// <summary>
        /// 检查唯一性
        /// </summary>
        /// <returns></returns>
        [HttpPost("ValidCode")]
        [ApiValidate]
        public string ValidCode()
        {
            var id = Request.Querys("id");
            // type defaults to 1 through ToInt(1). Only type 0 means checking an existing entry
            // being edited.
            var type = Request.Querys("type").ToInt(1);
            var value = Request.Forms("value");
            // An empty value is answered with the boolean failure form. The other outcomes return
            // a data object holding success and msg.
            if (value.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["CodeEmpty"].Value);
            }
            // The string overload of Get looks up an entry by the trimmed value. Null means no
            // entry holds it, so the value is unique.
            var codel = new Business.Dictionary().Get(value.Trim());
            if (codel == null)
            {
                return Tools.GetReturnJsonString(0, "", null, new JObject { { "success", true }, { "msg", string.Empty } });
            }
            // A match on the entry's own id is accepted only when editing. For example, editing
            // entry X whose value is unchanged passes with type 0, but the same value reports a
            // duplicate with type 1.
            if (codel.Id == id.ToGuid() && type == 0)
            {
                return Tools.GetReturnJsonString(0, "", null, new JObject { { "success", true }, { "msg", string.Empty } });
            }
            return Tools.GetReturnJsonString(0, "", null, new JObject { { "success", false }, { "msg", localizer["CodeDuplicate"].Value } });
        }

        /// <summary>
        /// 获取指定数据
        /// </summary>
        /// <returns></returns>
        [HttpGet("Get")]
        [ApiValidate]
        public string Get()
        {
            string id = Request.Querys("id");
            if (!id.IsGuid(out Guid _id))
            {
                // A bad id and a missing record both return an empty object, so the client cannot
                // tell the two apart.
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            var model = new Business.Dictionary().Get(_id);
            if (model == null)
            {
                return Tools.GetReturnJsonString(0, "", null, new JObject());
            }
            // The whole model is serialized with its property names as the JSON fields.
            return Tools.GetReturnJsonString(0, "", null, JObject.FromObject(model));
        }

        /// <summary>
        /// 获取用于排序的表
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetSortItems")]
        [ApiValidate]
        public string GetSortItems()
        {
            var id = Request.Querys("id");
            if (!id.IsGuid(out Guid _id))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            var dict = new Business.Dictionary();
            // Lists the direct children in the order GetChilds returns them, as id and localized
            // title. The client reorders this list and posts the ids back to SaveSort.
            var dicts = dict.GetChilds(_id);
            var code = HttpContext.GetCurrentLanguage();
            var json = new JArray();
            foreach (var d in dicts)
            {
                var o = new JObject {
                    {"id",d.Id },
                    {"title",dict.GetLanguageTitle(d,code) }
                };
                json.Add(o);
            }
            return Tools.GetReturnJsonString(0, "", json);
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="dictModel"></param>
        /// <returns></returns>
        [HttpPost("Save")]
        [ApiValidate(Url = "/system/dictionary/index")]
        public string Save(Model.Dictionary dictModel)
        {
            var dict = new Business.Dictionary();
            // A missing type becomes int.MinValue, so it counts as neither "add child" (1) nor
            // "edit" (0).
            var type = Request.Querys("type").ToInt(int.MinValue);
            var id = Request.Querys("id");
            if (type == 1)//添加下级
            {
                // To add a child, the posted Id names the parent. The entry moves under it with a
                // fresh id and takes the parent's next sort value from GetMaxSort.
                dictModel.ParentId = dictModel.Id;
                dictModel.Id = GuidExtensions.NewGuid();
                dictModel.Sort = dict.GetMaxSort(dictModel.ParentId);
            }
            // The code check runs after the id is reassigned, so a new child is checked under its
            // own new id rather than the parent's.
            if (!dict.CheckCode(dictModel.Id, dictModel.Code))
            {
                return Tools.GetReturnJsonString(false, localizer["CodeDuplicate"].Value);
            }
            // An update happens only when the query id is a GUID and type is 0. Every other
            // combination, including a missing type, adds dictModel as a new entry.
            if (id.IsGuid(out Guid gid) && type == 0)
            {
                // The stored record is loaded before the update so the log can keep the old and
                // new values side by side.
                var oldDictModel = dict.Get(gid);
                dict.Update(dictModel);
                Log.Add("修改了数据字典-" + dictModel.Title, "", Log.Type.编辑, oldDictModel?.ToString() ?? string.Empty, dictModel.ToString());
            }
            else
            {
                dict.Add(dictModel);
                Log.Add("添加了数据字典-" + dictModel.Title, dictModel.ToString(), Log.Type.编辑);
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        /// <summary>
        /// 保存数据排序
        /// </summary>
        [HttpPost("SaveSort")]
        [ApiValidate(Url = "/system/dictionary/index")]
        public string SaveSort()
        {
            var dict = new Business.Dictionary();
            // Positions come from the order the ids were posted. A skipped or missing id still
            // uses up its slot. For example, "a,bad,c" gives a sort of 5 and c sort 15. The steps
            // of 5 leave gaps between neighbours.
            var strids = Request.Forms("ids").Split(',');
            var models = new List<Model.Dictionary>();
            for (int i = 0; i < strids.Length; i++)
            {
                if (strids[i].IsGuid(out Guid did))
                {
                    var m = dict.Get(did);
                    if (m != null)
                    {
                        m.Sort = ((i + 1) * 5);
                        models.Add(m);
                    }
                }
            }
            // All reordered entries are written in one Update call, and only after the whole list
            // has been read.
            dict.Update(models.ToArray());
            return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <returns></returns>
        [HttpPost("Delete")]
        [ApiValidate(Url = "/system/dictionary/index")]
        public string Delete()
        {
            var id = Request.Forms("id");
            if (!id.IsGuid(out Guid gid))
            {
                return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
            }
            var dict = new Business.Dictionary();
            // The tree's root can never be deleted, even when its id is well formed.
            if (gid == dict.GetRootId())
            {
                return Tools.GetReturnJsonString(false, localizer["CannotDeleteRoot"].Value);
            }

            var dictModel = dict.Get(gid);
            if (dictModel == null)
            {
                return Tools.GetReturnJsonString(false, localizer["NotFoundDict"].Value);
            }
            // Delete returns the removed entries. Their count and serialized form go into the log
            // and the success message.
            var dicts = dict.Delete(gid);

            Log.Add("删除了数据字典-共" + dicts.Count + "项", StringExtensions.Serialize(dicts), Log.Type.编辑);

            return Tools.GetReturnJsonString(true, localizer["DeleteSuccess"].Value + dicts.Count + localizer["DeleteItems"].Value);
        }

        /// <summary>
        /// 导入数据字典
        /// </summary>
        /// <returns></returns>
        [HttpPost("Import")]
        [ApiValidate(Url = "/system/dictionary/index")]
        public string Import()
        {
            // files is a comma list of encrypted names. Each one decrypts to a path relative to
            // Config.FilePath.
            var files = Request.Forms("files");
            if (files.IsNullOrWhiteSpace())
            {
                return Tools.GetReturnJsonString(false, localizer["NoSelectImportFile"].Value);
            }
            var dict = new Business.Dictionary();
            var msg = new StringBuilder();
            foreach (var file in files.Split(','))
            {
                string fileName = Config.FilePath + file.DESDecrypt();
                // A file whose resolved path falls outside Config.FilePath, or that does not
                // exist, is skipped without any message.
                if (IsInFolder(fileName, Config.FilePath) && System.IO.File.Exists(fileName))
                {
                    using System.IO.FileStream str = System.IO.File.OpenRead(fileName);
                    // The length is cast to int, so a file must fit in an int-sized buffer. The
                    // whole file is read and decoded as UTF-8 before import.
                    int intLength = (int)str.Length;
                    var byData = new byte[intLength];
                    str.Read(byData, 0, intLength);
                    string data = Encoding.UTF8.GetString(byData);
                    // Import returns "1" on success. Any other string is treated as an error
                    // message for this file.
                    var result = dict.Import(data, localizer);
                    str.Close();
                    str.DisposeAsync();
                    try
                    {
                        // The uploaded file is removed whatever the import result was. A failed
                        // delete is logged and does not stop the remaining files.
                        System.IO.File.Delete(fileName);
                    }
                    catch (System.IO.IOException ex)
                    {
                        Log.Add(ex);
                    }
                    if (result != "1")
                    {
                        msg.Append(result + "，");
                    }
                }
            }
            // The trailing full-width comma is trimmed. No collected message means success, even
            // if every file was skipped.
            var m = msg.ToString().TrimEnd('，');
            return Tools.GetReturnJsonString(m.IsNullOrWhiteSpace(), m.IsNullOrWhiteSpace() ? localizer["ImportSuccess"].Value : m);
        }

        /// <summary>
        /// Checks whether a path lies inside a folder by comparing full paths, with an empty folder
        /// meaning the current directory. A separator is appended to the folder first, so
        /// /data/files will not match /data/files2/a.json. The prefix is then compared without
        /// regard to case.
        /// </summary>
        private static bool IsInFolder(string filePath, string folder)
        {
            var root = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
            if (!root.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) && !root.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()))
            {
                root += System.IO.Path.DirectorySeparatorChar;
            }
            return System.IO.Path.GetFullPath(filePath).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
    }
}
