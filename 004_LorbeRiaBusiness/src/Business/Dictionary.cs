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
        /// 该项及所有下级项ID
        /// </summary>
        public List<Guid> GetAllChildsId(Guid id)
        {
            return GetAllChildsId(id, true);
        }

        /// <summary>
        /// 按唯一代码查询ID，没有时返回Guid.Empty
        /// </summary>
        public Guid GetIdByCode(string code)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.Dictionary>("SELECT * FROM RF_Dictionary WHERE Code={0}", code).FirstOrDefault()?.Id ?? Guid.Empty;
            }
        }
    }
}
