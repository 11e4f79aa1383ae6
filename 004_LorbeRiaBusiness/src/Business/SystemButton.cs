/*
 * Manages the system button library stored in RF_SystemButton: listing it, adding, updating and
 * deleting buttons. GetOptionsJArray turns the list, in Sort order, into option objects whose
 * titles are localized through GetLanguageTitle using the current language. Every method opens its
 * own DataContext. Delete first resolves ids one at a time through Get and then removes the found
 * buttons in a separate context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 系统按钮库
    /// </summary>
    public class SystemButton
    {
        /// <summary>
        /// 全部按钮（按Sort排序）
        /// </summary>
        public List<Model.SystemButton> GetAll()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.SystemButton>("SELECT * FROM RF_SystemButton ORDER BY Sort");
            }
        }

        public Model.SystemButton Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.SystemButton>(id);
            }
        }

        /// <summary>
        /// 语言对应的名称，该语言无名称时为默认名称
        /// </summary>
        public string GetLanguageTitle(Model.SystemButton button, string language)
        {
            // Only "en-US" and "zh" have their own name fields; any other language uses Name
            // directly.
            var title = language switch
            {
                "en-US" => button.Name_en,
                "zh" => button.Name_zh,
                _ => button.Name
            };
            // For example, "en-US" with a blank Name_en falls back to Name, so a title is never
            // blank unless Name itself is.
            return title.IsNullOrWhiteSpace() ? button.Name : title;
        }

        /// <summary>
        /// 按钮选项[{value,title,ico,events}]
        /// </summary>
        public JArray GetOptionsJArray()
        {
            var language = Tools.GetCurrentLanguage();
            // The options keep GetAll's Sort order. Id, icon and events are copied as stored, and
            // only the title depends on the language.
            return new JArray(GetAll().Select(p => new JObject { { "value", p.Id }, { "title", GetLanguageTitle(p, language) }, { "ico", p.Ico }, { "events", p.Events } }));
        }

        public int Add(Model.SystemButton button)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(button);
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.SystemButton button)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(button);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 删除按钮
        /// </summary>
        /// <param name="ids">逗号分隔的ID</param>
        /// <returns>删除的按钮</returns>
        public List<Model.SystemButton> Delete(string ids)
        {
            // Parts that aren't GUIDs and ids with no stored button are dropped without error. For
            // example, "x,<guid>,," yields at most one button, and null ids yields none. Only the
            // buttons that were found are removed and returned.
            var buttons = (ids ?? string.Empty).Split(',').Where(p => p.IsGuid()).Select(p => Get(p.ToGuid())).Where(p => p != null).ToList();
            using (var dataContext = new DataContext())
            {
                buttons.ForEach(p => dataContext.Remove(p));
                dataContext.SaveChanges();
            }
            return buttons;
        }
    }
}
