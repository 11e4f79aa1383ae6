using System;
using System.Collections.Generic;
using System.Linq;
using LorbeRia.Mapper;
using LorbeRia.Utility;
using Newtonsoft.Json.Linq;

namespace LorbeRia.Business
{
    /// <summary>
    /// 数据字典
    /// </summary>
    public class Dictionary
    {
        public Model.Dictionary Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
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
                return dataContext.Query<Model.Dictionary>("SELECT * FROM RF_Dictionary WHERE ParentId={0} ORDER BY Sort", parentId);
            }
        }

        /// <summary>
        /// 所有下级项ID
        /// </summary>
        public List<Guid> GetAllChildsId(Guid id, bool isSelf)
        {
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
            var title = language switch
            {
                "en-US" => model.Title_en,
                "zh" => model.Title_zh,
                _ => model.Title
            };
            return string.IsNullOrWhiteSpace(title) ? model.Title : title;
        }

        public string GetTitle(Guid id, string language)
        {
            var model = Get(id);
            return model == null ? string.Empty : GetLanguageTitle(model, language);
        }

        /// <summary>
        /// 下拉选项的值字段
        /// </summary>
        public enum ValueField
        {
            GUID,
            Title,
            Code,
            Value,
            Note,
            Other
        }

        /// <summary>
        /// 按代码查询
        /// </summary>
        public Model.Dictionary GetByCode(string code)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.Dictionary>("SELECT * FROM RF_Dictionary WHERE Code={0}", code.Trim()).FirstOrDefault();
            }
        }

        /// <summary>
        /// 所有下级项ID（含自己）
        /// </summary>
        public List<Guid> GetAllChildsId(Guid id)
        {
            return GetAllChildsId(id, true);
        }

        /// <summary>
        /// 当前语言的标题
        /// </summary>
        public string GetTitle(Guid id)
        {
            return GetTitle(id, Utility.Tools.GetCurrentLanguage());
        }

        /// <summary>
        /// 代码为code的项下，值为value的下级项的标题
        /// </summary>
        public string GetTitle(string code, string value)
        {
            var parent = GetByCode(code);
            var model = parent == null ? null : GetChilds(parent.Id).Find(p => p.Value == value);
            return model == null ? string.Empty : GetLanguageTitle(model, Utility.Tools.GetCurrentLanguage());
        }

        /// <summary>
        /// 多个ID（逗号分隔）的标题，以逗号连接
        /// </summary>
        public string GetTitles(string ids)
        {
            return string.Join(",", (ids ?? string.Empty).Split(',').Where(p => p.IsGuid()).Select(p => GetTitle(p.ToGuid())));
        }

        /// <summary>
        /// 代码为code的项的下级项作为下拉选项（value、title）
        /// </summary>
        public JArray GetComboxOptions(string code, ValueField valueField)
        {
            var parent = GetByCode(code);
            var language = Utility.Tools.GetCurrentLanguage();
            return new JArray((parent == null ? new List<Model.Dictionary>() : GetChilds(parent.Id))
                .Select(p => new JObject { { "value", GetOptionValue(p, valueField) }, { "title", GetLanguageTitle(p, language) } }));
        }

        private static string GetOptionValue(Model.Dictionary model, ValueField valueField)
        {
            return valueField switch
            {
                ValueField.Title => model.Title,
                ValueField.Code => model.Code,
                ValueField.Value => model.Value,
                ValueField.Note => model.Note,
                ValueField.Other => model.Other,
                _ => model.Id.ToString()
            };
        }

        /// <summary>
        /// 导出字典项及其全部下级项为JSON数组（按层次排列，上级在前）
        /// </summary>
        public string GetExportString(string id)
        {
            var list = id.IsGuid(out Guid dictId) ? GetAllChildsId(dictId).Select(Get).Where(p => p != null).ToList() : new List<Model.Dictionary>();
            return Newtonsoft.Json.JsonConvert.SerializeObject(list);
        }
    }
}
