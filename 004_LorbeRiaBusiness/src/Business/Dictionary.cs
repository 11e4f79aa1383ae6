using System;
using System.Collections.Generic;
using System.Linq;
using LorbeRia.Mapper;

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
            Combox_ValueTitle
        }

        /// <summary>
        /// 代码为code的项下，值为value的项的标题，没有时返回defaultTitle
        /// </summary>
        public string GetTitle(string code, string value, string defaultTitle)
        {
            var item = GetChildsByCode(code).FirstOrDefault(p => p.Value == value);
            return item == null ? defaultTitle : GetLanguageTitle(item, Utility.Tools.GetCurrentLanguage());
        }

        /// <summary>
        /// 代码为code的项的下级项作为下拉选项（值为Value，文本为标题）
        /// </summary>
        public string GetComboxOptions(string code, ValueField valueField)
        {
            var language = Utility.Tools.GetCurrentLanguage();
            return string.Concat(GetChildsByCode(code).Select(p => "<option value=\"" + System.Net.WebUtility.HtmlEncode(p.Value) + "\">" + System.Net.WebUtility.HtmlEncode(GetLanguageTitle(p, language)) + "</option>"));
        }

        private List<Model.Dictionary> GetChildsByCode(string code)
        {
            using (var dataContext = new DataContext())
            {
                var parent = dataContext.Query<Model.Dictionary>("SELECT * FROM RF_Dictionary WHERE Code={0}", code).FirstOrDefault();
                return parent == null ? new List<Model.Dictionary>() : GetChilds(parent.Id);
            }
        }
    }
}
