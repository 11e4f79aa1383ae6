/*
 * Data access for application library entries in RF_AppLibrary and their buttons in
 * RF_AppLibraryButton. It covers lookups by id, address, code and type, paged search, add and
 * update, cascading deletes, and a JSON export and import pair. Methods that touch the database
 * open a DataContext in a using block, so nothing is shared between calls. Deletes and imports
 * always remove an application's buttons along with it. Import reads the {AppLibrarys, Buttons}
 * shape that Export writes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 应用程序库
    /// </summary>
    public class AppLibrary
    {
        /// <summary>
        /// 按地址查询（不区分大小写）
        /// </summary>
        public Model.AppLibrary GetByAddress(string address)
        {
            using (var dataContext = new DataContext())
            {
                // The argument is trimmed and both sides are lower-cased, so " /App/List " matches
                // a stored "/app/list".
                return dataContext.Query<Model.AppLibrary>("SELECT * FROM RF_AppLibrary WHERE LOWER(Address)=LOWER({0})", address.Trim()).FirstOrDefault();
            }
        }

        /// <summary>
        /// 语言对应的标题字段
        /// </summary>
        public string GetLanguageTitleField(string language)
        {
            // Only en-US and zh have their own title columns; any other language, null included,
            // maps to Title.
            return language switch
            {
                "en-US" => "Title_en",
                "zh" => "Title_zh",
                _ => "Title"
            };
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="typeIn">类别ID列表（已连接为IN语句的值）</param>
        public DataTable GetPagerList(out int count, int size, int number, string title, string address, string typeIn, string order)
        {
            // WHERE 1=1 lets each optional filter simply append an AND clause.
            var sql = new StringBuilder("SELECT * FROM RF_AppLibrary WHERE 1=1");
            if (title.IsNotNullOrWhiteSpace())
            {
                // {0} is the trimmed title, searched as a substring of all three title columns;
                // {1} is the trimmed address. Both values are always passed, even when their
                // clause is absent.
                sql.Append(" AND (LOCATE({0},Title)>0 OR LOCATE({0},Title_en)>0 OR LOCATE({0},Title_zh)>0)");
            }
            if (address.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({1},Address)>0");
            }
            if (typeIn.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND Type IN(" + typeIn + ")");
            }
            using (var dataContext = new DataContext())
            {
                return dataContext.GetPagerTable(out count, sql.ToString(), size, number, order, title?.Trim(), address?.Trim());
            }
        }

        public Model.AppLibrary Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.AppLibrary>(id);
            }
        }

        /// <summary>
        /// 该分类的应用（按标题排序）
        /// </summary>
        public List<Model.AppLibrary> GetListByType(Guid type)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.AppLibrary>("SELECT * FROM RF_AppLibrary WHERE Type={0} ORDER BY Title", type);
            }
        }

        /// <summary>
        /// 语言对应的标题，该语言无标题时为默认标题
        /// </summary>
        public string GetLanguageTitle(Model.AppLibrary model, string language)
        {
            // Goes through GetLanguageTitleField so both methods share one language mapping. A
            // blank translated title falls back to Title, so zh with an empty Title_zh gives
            // Title.
            var title = GetLanguageTitleField(language) switch
            {
                "Title_en" => model.Title_en,
                "Title_zh" => model.Title_zh,
                _ => model.Title
            };
            return title.IsNullOrWhiteSpace() ? model.Title : title;
        }

        public int Add(Model.AppLibrary model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(model);
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.AppLibrary model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(model);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 删除应用及其按钮
        /// </summary>
        /// <param name="ids">逗号分隔的ID</param>
        /// <returns>删除的应用</returns>
        public List<Model.AppLibrary> Delete(string ids)
        {
            // Null ids give an empty list. Non-GUID entries and ids with no stored row are
            // skipped, and each remaining one is loaded by its own Get call before the delete
            // context opens.
            var models = (ids ?? string.Empty).Split(',').Where(p => p.IsGuid()).Select(p => Get(p.ToGuid())).Where(p => p != null).ToList();
            using (var dataContext = new DataContext())
            {
                foreach (var model in models)
                {
                    // The entity removal and the SQL delete of its buttons run on the same
                    // context, once for each application.
                    dataContext.Remove(model);
                    dataContext.Execute("DELETE FROM RF_AppLibraryButton WHERE AppLibraryId={0}", model.Id);
                }
                dataContext.SaveChanges();
            }
            // Returns the entities that were loaded and deleted.
            return models;
        }

        /// <summary>
        /// 导出为JSON：{AppLibrarys:[应用], Buttons:[按钮]}
        /// </summary>
        public string Export(string ids)
        {
            // Ids are filtered the same way as in Delete. Buttons are gathered per application, in
            // Sort order within each.
            var models = (ids ?? string.Empty).Split(',').Where(p => p.IsGuid()).Select(p => Get(p.ToGuid())).Where(p => p != null).ToList();
            var buttonBll = new AppLibraryButton();
            return JsonConvert.SerializeObject(new { AppLibrarys = models, Buttons = models.SelectMany(p => buttonBll.GetListByApplibraryId(p.Id)) });
        }

        /// <summary>
        /// 导入Export导出的JSON，ID相同的应用及其按钮被替换
        /// </summary>
        /// <returns>成功返回"1"，否则为错误信息</returns>
        public string Import(string json, IStringLocalizer localizer)
        {
            JObject jObject;
            try
            {
                // Malformed JSON throws a JsonException subtype, which is turned into the
                // ImportFileError text instead of propagating.
                jObject = JObject.Parse(json);
            }
            catch (JsonException)
            {
                return localizer["ImportFileError"].Value;
            }
            // Missing arrays become empty lists. A file with no applications is rejected, while a
            // file with no buttons just adds none.
            var models = jObject["AppLibrarys"]?.ToObject<List<Model.AppLibrary>>() ?? new List<Model.AppLibrary>();
            var buttons = jObject["Buttons"]?.ToObject<List<Model.AppLibraryButton>>() ?? new List<Model.AppLibraryButton>();
            if (models.Count == 0)
            {
                return localizer["ImportFileError"].Value;
            }
            using (var dataContext = new DataContext())
            {
                foreach (var model in models)
                {
                    // Each imported application first removes the stored row with the same id and
                    // its buttons and is then added again, so an import replaces by id.
                    dataContext.Remove(model);
                    dataContext.Execute("DELETE FROM RF_AppLibraryButton WHERE AppLibraryId={0}", model.Id);
                    dataContext.Add(model);
                }
                // Only buttons whose AppLibraryId belongs to one of the imported applications are
                // added; the rest are ignored.
                foreach (var button in buttons.Where(p => models.Exists(m => m.Id == p.AppLibraryId)))
                {
                    dataContext.Add(button);
                }
                dataContext.SaveChanges();
            }
            return "1";
        }

        /// <summary>
        /// 按代码查询（流程应用的代码为流程ID）
        /// </summary>
        public Model.AppLibrary GetByCode(string code)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.AppLibrary>("SELECT * FROM RF_AppLibrary WHERE Code={0}", code).FirstOrDefault();
            }
        }

        /// <summary>
        /// 删除应用及其按钮
        /// </summary>
        public int Delete(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                // Buttons are deleted before their application, both by direct SQL on the same
                // context.
                dataContext.Execute("DELETE FROM RF_AppLibraryButton WHERE AppLibraryId={0}", id);
                dataContext.Execute("DELETE FROM RF_AppLibrary WHERE Id={0}", id);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 应用的分类ID，应用不存在时为Guid.Empty
        /// </summary>
        public Guid GetTypeId(Guid id)
        {
            return Get(id)?.Type ?? Guid.Empty;
        }

        /// <summary>
        /// 导出的JSON（导入读取的格式）
        /// </summary>
        public string GetExportString(string ids)
        {
            return Export(ids);
        }

        /// <summary>
        /// 删除应用及其按钮
        /// </summary>
        public int Delete(Model.AppLibrary model)
        {
            // Delegates to Delete(Guid), so only model.Id is used.
            return Delete(model.Id);
        }
    }
}
