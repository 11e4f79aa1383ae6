/*
 * Keeps the flow button list in RF_FlowButton, with per-call DataContext CRUD, and picks a
 * button's display title and note for a UI language. GetLanguageTitle resolves the title and the
 * note separately. Each falls back to the default column when its language-specific column is
 * blank, so one can be translated while the other is not.
 */
using System;
using System.Collections.Generic;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 流程按钮
    /// </summary>
    public class FlowButton
    {
        /// <summary>
        /// 所有按钮（按Sort排序）
        /// </summary>
        public List<Model.FlowButton> GetAll()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.FlowButton>("SELECT * FROM RF_FlowButton ORDER BY Sort");
            }
        }

        public Model.FlowButton Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.FlowButton>(id);
            }
        }

        public int Add(Model.FlowButton flowButton)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(flowButton);
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.FlowButton flowButton)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(flowButton);
                return dataContext.SaveChanges();
            }
        }

        public int Delete(Model.FlowButton[] flowButtons)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.RemoveRange(flowButtons);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 语言对应的标题和备注，该语言没有时为默认的
        /// </summary>
        public string GetLanguageTitle(Model.FlowButton flowButton, out string note, string language)
        {
            // Only "en-US" and "zh" match exactly. Any other code, including "en" or "zh-CN", goes
            // straight to the default Title and Note columns.
            var (title, languageNote) = language switch
            {
                "en-US" => (flowButton.Title_en, flowButton.Note_en),
                "zh" => (flowButton.Title_zh, flowButton.Note_zh),
                _ => (flowButton.Title, flowButton.Note)
            };
            // Example: for language "en-US" with Title_en "Send" and an empty Note_en, the title
            // is "Send" and the note is the default Note.
            note = string.IsNullOrWhiteSpace(languageNote) ? flowButton.Note : languageNote;
            return string.IsNullOrWhiteSpace(title) ? flowButton.Title : title;
        }
    }
}
