/*
 * Reads and maintains a tree of dictionary items stored in RF_Dictionary, where each item points
 * to its parent through ParentId and the root has an empty ParentId. Tree walks are built
 * recursively on GetChilds, so each visited node costs one query, and results come back in
 * pre-order with siblings ordered by Sort. Lookups by code go through Get(string) and feed the
 * code-based overloads. GetOptionValue and GetLanguageTitle turn an item into the value and label
 * used by the JSON option builders. Import gathers all its adds and updates in one DataContext and
 * saves them with a single SaveChanges call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 数据字典
    /// </summary>
    public class Dictionary
    {
        /// <summary>
        /// 选项值字段
        /// </summary>
        public enum ValueField
        {
            GUID,
            Title,
            Code,
            Value,
            Note,
            Other,
            /// <summary>
            /// No name in GetValueField maps to this member, so it can't be chosen from a string;
            /// GetOptionValue treats it the same as Value.
            /// </summary>
            Combox_ValueTitle
        }

        public Model.Dictionary Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                // Looks up by primary key; callers in this class test the result against null to
                // detect a missing id.
                return dataContext.Find<Model.Dictionary>(id);
            }
        }

        /// <summary>
        /// 下级项（按Sort排序）
        /// </summary>
        public List<Model.Dictionary> GetChilds(Guid parentId)
        {
            using (var dataContext = new DataContext())
            {
                // Passing Guid.Empty returns the top-level items, which is how GetRoot finds the
                // root.
                return dataContext.Query<Model.Dictionary>("SELECT * FROM RF_Dictionary WHERE ParentId={0} ORDER BY Sort", parentId);
            }
        }

        /// <summary>
        /// 所有下级项ID
        /// </summary>
        public List<Guid> GetAllChildsId(Guid id, bool isSelf = true)
        {
            // Pre-order: the node's own id goes first, then each child's whole subtree is added
            // before the next sibling. For example, A with children B (which has child C) and D
            // gives A, B, C, D. The recursion always passes true so descendants include
            // themselves; isSelf only drops the starting id.
            var ids = isSelf ? new List<Guid> { id } : new List<Guid>();
            foreach (var child in GetChilds(id))
            {
                ids.AddRange(GetAllChildsId(child.Id, true));
            }
            return ids;
        }

        /// <summary>
        /// 语言对应的标题，该语言无标题时为默认标题
        /// </summary>
        public string GetLanguageTitle(Model.Dictionary model, string language)
        {
            // Only en-US and zh have their own title columns; any other language, including an
            // empty string, uses Title.
            var title = language switch
            {
                "en-US" => model.Title_en,
                "zh" => model.Title_zh,
                _ => model.Title
            };
            // A blank localized title falls back to the default Title, so untranslated items still
            // show text.
            return string.IsNullOrWhiteSpace(title) ? model.Title : title;
        }

        public string GetTitle(Guid id, string language)
        {
            var model = Get(id);
            // An unknown id yields an empty string rather than null.
            return model == null ? string.Empty : GetLanguageTitle(model, language);
        }

        /// <summary>
        /// 按唯一代码取字典项，没有时为null
        /// </summary>
        public Model.Dictionary Get(string code)
        {
            // Blank codes return null without a query, so items with no code can never be matched
            // by code.
            if (code.IsNullOrWhiteSpace())
            {
                return null;
            }
            using (var dataContext = new DataContext())
            {
                // If several rows share a code, the first one returned is used; CheckCode is the
                // check for such clashes.
                return dataContext.Query<Model.Dictionary>("SELECT * FROM RF_Dictionary WHERE Code={0}", code).FirstOrDefault();
            }
        }

        /// <summary>
        /// 代码对应的ID，没有时为Guid.Empty
        /// </summary>
        public Guid GetIdByCode(string code)
        {
            // Guid.Empty means not found; the code-based overloads test for it with IsEmptyGuid.
            return Get(code)?.Id ?? Guid.Empty;
        }

        /// <summary>
        /// 根项（上级为空的项）
        /// </summary>
        public Model.Dictionary GetRoot()
        {
            // The first top-level item in Sort order is taken as the root.
            return GetChilds(Guid.Empty).FirstOrDefault();
        }

        public Guid GetRootId()
        {
            return GetRoot()?.Id ?? Guid.Empty;
        }

        /// <summary>
        /// 代码对应项的下级，代码不存在时为空列表
        /// </summary>
        public List<Model.Dictionary> GetChilds(string code)
        {
            var id = GetIdByCode(code);
            // An unknown code returns an empty list instead of querying ParentId=Guid.Empty, which
            // would return the top-level items.
            return id.IsEmptyGuid() ? new List<Model.Dictionary>() : GetChilds(id);
        }

        public bool HasChilds(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                // Counts rows instead of loading them; AddOptions calls this once per option when
                // nesting is requested.
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_Dictionary WHERE ParentId={0}", id)) > 0;
            }
        }

        /// <summary>
        /// 所有下级项（先序），isSelf包含本项
        /// </summary>
        public List<Model.Dictionary> GetAllChilds(Guid id, bool isSelf)
        {
            var list = new List<Model.Dictionary>();
            // With isSelf true but a missing id, nothing is added for the id itself, yet rows
            // whose ParentId equals it are still collected.
            var self = isSelf ? Get(id) : null;
            if (self != null)
            {
                list.Add(self);
            }
            foreach (var child in GetChilds(id))
            {
                list.AddRange(GetAllChilds(child.Id, true));
            }
            return list;
        }

        /// <summary>
        /// 代码（或ID）对应项的所有下级项
        /// </summary>
        public List<Model.Dictionary> GetAllChilds(string code, bool isSelf)
        {
            // A string that parses as a Guid is used as the id directly and is never looked up as
            // a code, so an item's Id string works like its Code.
            var id = code.IsGuid(out Guid gid) ? gid : GetIdByCode(code);
            return id.IsEmptyGuid() ? new List<Model.Dictionary>() : GetAllChilds(id, isSelf);
        }

        /// <summary>
        /// 代码对应项下值为value的项的标题
        /// </summary>
        public string GetTitle(string code, string value, string language = "")
        {
            // Only direct children of the coded item are searched, and the match is exact and
            // case-sensitive. value must not be null, since Equals is called on it.
            var item = GetChilds(code).Find(p => value.Equals(p.Value));
            return item == null ? string.Empty : GetLanguageTitle(item, language);
        }

        /// <summary>
        /// 逗号分隔的ID对应的标题，用、连接
        /// </summary>
        public string GetTitles(string ids)
        {
            var titles = new List<string>();
            // Null becomes an empty string, and entries that are not Guids, such as the blank in
            // "a,,b", are skipped. An unknown Guid still adds an empty title, so two ids with the
            // second unknown give "X、".
            foreach (var id in (ids ?? string.Empty).Split(','))
            {
                if (id.IsGuid(out Guid gid))
                {
                    titles.Add(GetTitle(gid, Utility.Tools.GetCurrentLanguage()));
                }
            }
            return string.Join("、", titles);
        }

        /// <summary>
        /// 从上级到本项的标题，用/连接：isSelf包含本项，isRoot包含字典根，到stopId项为止（isStop包含该项）
        /// </summary>
        public string GetAllParentTitle(Guid id, bool isSelf, bool isRoot, string stopId, bool isStop)
        {
            var titles = new List<string>();
            var model = Get(id);
            // With isSelf false the walk starts at the parent, so the item's own title never
            // appears.
            if (model != null && !isSelf)
            {
                model = Get(model.ParentId);
            }
            while (model != null)
            {
                // stopId is compared as text ignoring case. Once it matches, the walk ends, and
                // isStop only decides whether that item's title is added.
                if (model.Id.ToString().EqualsIgnoreCase(stopId))
                {
                    if (isStop)
                    {
                        titles.Insert(0, model.Title);
                    }
                    break;
                }
                // The item with an empty ParentId is the root; it is added only when isRoot is
                // true. Titles here are the default Title, not localized.
                if (model.ParentId.IsNotEmptyGuid() || isRoot)
                {
                    titles.Insert(0, model.Title);
                }
                // The walk stops after the root instead of querying Guid.Empty. For example, for B
                // in Root > A > B with isSelf true and isRoot false, the result is "A / B".
                model = model.ParentId.IsEmptyGuid() ? null : Get(model.ParentId);
            }
            return string.Join(" / ", titles);
        }

        /// <summary>
        /// 选项值字段名转换为枚举，未知时为GUID
        /// </summary>
        public ValueField GetValueField(string valueField)
        {
            // Matching is case-insensitive. Null, unknown names and "guid" all give GUID, and
            // Combox_ValueTitle is never returned.
            return (valueField ?? string.Empty).ToLower() switch
            {
                "title" => ValueField.Title,
                "code" => ValueField.Code,
                "value" => ValueField.Value,
                "note" => ValueField.Note,
                "other" => ValueField.Other,
                _ => ValueField.GUID
            };
        }

        /// <summary>
        /// 字典项按值字段取选项值
        /// </summary>
        public string GetOptionValue(Model.Dictionary model, ValueField valueField)
        {
            // The default arm returns the Id as text, which is the GUID case.
            return valueField switch
            {
                ValueField.Title => model.Title,
                ValueField.Code => model.Code,
                ValueField.Value or ValueField.Combox_ValueTitle => model.Value,
                ValueField.Note => model.Note,
                ValueField.Other => model.Other,
                _ => model.Id.ToString()
            };
        }

        /// <summary>
        /// 下拉选项：{value,title,selected,disabled}；childs包含所有下级（标题按层级缩进），selectParent为false时有下级的项不能选
        /// </summary>
        public JArray GetArrayOptionsByID(Guid id, ValueField valueField, string value, bool childs, bool selectParent)
        {
            var array = new JArray();
            // Starts at depth 0 with the item's direct children; the item itself is not an option.
            AddOptions(array, id, valueField, value, childs, selectParent, 0);
            return array;
        }

        private void AddOptions(JArray array, Guid parentId, ValueField valueField, string value, bool childs, bool selectParent, int depth)
        {
            var language = Utility.Tools.GetCurrentLanguage();
            // value may list several selected values separated by commas. Each entry is compared
            // exactly, so in "1, 2" the entry " 2" does not select "2".
            var values = (value ?? string.Empty).Split(',');
            // Only Status 0 items become options. A skipped item's children are skipped too,
            // because recursion happens inside this loop.
            foreach (var child in GetChilds(parentId).Where(p => p.Status == 0))
            {
                var optionValue = GetOptionValue(child, valueField);
                // HasChilds is only queried when childs is true, so a flat list issues no per-item
                // count queries.
                var hasChilds = childs && HasChilds(child.Id);
                // The title is indented with one full-width space per depth, so depth 2 gives two.
                // An item is disabled only when it has children, children are listed, and
                // selectParent is false.
                array.Add(new JObject
                {
                    { "value", optionValue },
                    { "title", new string('　', depth) + GetLanguageTitle(child, language) },
                    { "selected", values.Contains(optionValue) },
                    { "disabled", hasChilds && !selectParent }
                });
                // Children are added right after their parent, giving a flattened pre-order list.
                if (hasChilds)
                {
                    AddOptions(array, child.Id, valueField, value, childs, selectParent, depth + 1);
                }
            }
        }

        /// <summary>
        /// 组合框选项：{value,title,selected,disabled}，同下拉选项
        /// </summary>
        public JArray GetArrayComboxsByID(Guid id, ValueField valueField, string value, bool childs, bool selectParent)
        {
            return GetArrayOptionsByID(id, valueField, value, childs, selectParent);
        }

        /// <summary>
        /// 代码对应项的下级选项（组合框）
        /// </summary>
        public JArray GetComboxOptions(string code, ValueField valueField = ValueField.GUID)
        {
            var id = GetIdByCode(code);
            // An unknown code gives an empty array. Otherwise the result holds only direct
            // children, with nothing preselected and nothing disabled.
            return id.IsEmptyGuid() ? new JArray() : GetArrayComboxsByID(id, valueField, string.Empty, false, true);
        }

        /// <summary>
        /// 级联选项：[{value,label,children}]，isRoot包含本项
        /// </summary>
        public JArray GetAllChildsArray(Guid id, ValueField valueField, bool isRoot, string language)
        {
            var array = new JArray();
            // With isRoot the array holds just the one item, with its subtree nested under
            // children, and its Status is not checked. A missing item gives an empty array.
            if (isRoot)
            {
                var root = Get(id);
                if (root != null)
                {
                    array.Add(GetCascaderNode(root, valueField, language));
                }
                return array;
            }
            foreach (var child in GetChilds(id).Where(p => p.Status == 0))
            {
                array.Add(GetCascaderNode(child, valueField, language));
            }
            return array;
        }

        private JObject GetCascaderNode(Model.Dictionary model, ValueField valueField, string language)
        {
            var node = new JObject
            {
                { "value", GetOptionValue(model, valueField) },
                { "label", GetLanguageTitle(model, language) }
            };
            // Mutual recursion with GetAllChildsArray (isRoot false) builds the nested levels.
            // Leaves get no children key rather than an empty array.
            var childs = GetAllChildsArray(model.Id, valueField, false, language);
            if (childs.Count > 0)
            {
                node.Add("children", childs);
            }
            return node;
        }

        /// <summary>
        /// 单选、复选项：[{value,title}]
        /// </summary>
        public JArray GetRadioOrCheckboxItems(Guid id, ValueField valueField)
        {
            var language = Utility.Tools.GetCurrentLanguage();
            var array = new JArray();
            // Flat list: only direct Status 0 children, with no nesting or selection flags.
            foreach (var child in GetChilds(id).Where(p => p.Status == 0))
            {
                array.Add(new JObject { { "value", GetOptionValue(child, valueField) }, { "title", GetLanguageTitle(child, language) } });
            }
            return array;
        }

        /// <summary>
        /// 代码是否可用：空代码或没有别的项使用该代码
        /// </summary>
        public bool CheckCode(Guid id, string code)
        {
            if (code.IsNullOrWhiteSpace())
            {
                // A blank code is always allowed, since Get(string) never matches blank codes.
                return true;
            }
            var model = Get(code.Trim());
            // The code is free when no item has it or the item that has it is the one being saved.
            // For example, editing an item without changing its code passes.
            return model == null || model.Id == id;
        }

        /// <summary>
        /// 下级的最大排序号加5
        /// </summary>
        public int GetMaxSort(Guid parentId)
        {
            using (var dataContext = new DataContext())
            {
                var max = dataContext.ExecuteScalar("SELECT MAX(Sort) FROM RF_Dictionary WHERE ParentId={0}", parentId);
                // With no children, MAX gives null or DBNull, which counts as 0, so the first
                // child gets 5. Children at 5 and 10 give 15.
                return (max == null || max == DBNull.Value ? 0 : Convert.ToInt32(max)) + 5;
            }
        }

        public int Add(Model.Dictionary model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(model);
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.Dictionary model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(model);
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.Dictionary[] models)
        {
            using (var dataContext = new DataContext())
            {
                // All updates share one context and are saved by a single SaveChanges.
                foreach (var model in models)
                {
                    dataContext.Update(model);
                }
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 删除本项及所有下级，返回删除的项
        /// </summary>
        public List<Model.Dictionary> Delete(Guid id)
        {
            // The whole subtree, including the item, is loaded first in pre-order, then all of it
            // is removed in one SaveChanges. The loaded list is what is returned.
            var list = GetAllChilds(id, true);
            using (var dataContext = new DataContext())
            {
                foreach (var model in list)
                {
                    dataContext.Remove(model);
                }
                dataContext.SaveChanges();
            }
            return list;
        }

        /// <summary>
        /// 导出本项及所有下级为JSON（导入读取的格式）
        /// </summary>
        public string GetExportString(string id)
        {
            // An id that is not a Guid yields "[]". Otherwise the output is the pre-order subtree
            // list that Import reads back.
            return id.IsGuid(out Guid gid) ? JsonConvert.SerializeObject(GetAllChilds(gid, true)) : "[]";
        }

        /// <summary>
        /// 导入导出的JSON：已有的项更新，没有的添加，上级不存在的项放到根下。成功返回1
        /// </summary>
        public string Import(string json, IStringLocalizer localizer)
        {
            List<Model.Dictionary> list;
            try
            {
                list = JsonConvert.DeserializeObject<List<Model.Dictionary>>(json);
            }
            catch (JsonException)
            {
                // Malformed JSON is handled like an empty list and reported as a localized format
                // error.
                list = null;
            }
            if (list == null || list.Count == 0)
            {
                return localizer["ImportFormatError"].Value;
            }
            // Ids in the batch count as existing parents, so a subtree imported together keeps its
            // structure even when its parents are not yet stored.
            var ids = list.Select(p => p.Id).ToList();
            var rootId = GetRootId();
            using (var dataContext = new DataContext())
            {
                foreach (var model in list)
                {
                    // Codes are checked against the stored table. The first clash returns before
                    // SaveChanges is reached.
                    if (!CheckCode(model.Id, model.Code))
                    {
                        return localizer["CodeDuplicate"].Value + "(" + model.Code + ")";
                    }
                    // An item whose parent is neither in the batch nor in the table is moved under
                    // the current root; the root item itself is left as is.
                    if (model.Id != rootId && !ids.Contains(model.ParentId) && Get(model.ParentId) == null)
                    {
                        model.ParentId = rootId;
                    }
                    // Each item's existence is checked in the stored table to choose between
                    // insert and update.
                    if (Get(model.Id) == null)
                    {
                        dataContext.Add(model);
                    }
                    else
                    {
                        dataContext.Update(model);
                    }
                }
                dataContext.SaveChanges();
            }
            // "1" signals success; every other return value is a localized message.
            return "1";
        }


        /// <summary>
        /// 当前语言的标题
        /// </summary>
        public string GetTitle(Guid id)
        {
            // Uses the current language from Tools.
            return GetTitle(id, Utility.Tools.GetCurrentLanguage());
        }
    }
}
