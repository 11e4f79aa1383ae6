/*
 * Reads and edits the menu tree in RF_Menu and builds JSON for it from the grant rows in
 * RF_MenuUser. Tree queries load the whole table sorted by Sort and walk it in memory by ParentId,
 * so siblings come out in Sort order. A user's grants are the MenuUser rows whose Users text
 * contains the user id. These grants decide which nodes GetUserMenuJson emits and, with
 * AppLibraryButton, which buttons GetUseApplibraryButtons returns for an application address.
 * GetTreeTableJson lists every menu for editing the grants of one member string.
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
    /// 菜单
    /// </summary>
    public class Menu
    {
        /// <summary>
        /// 打开该应用的菜单
        /// </summary>
        public IEnumerable<Model.Menu> GetByApplibraryId(Guid appLibraryId)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.Menu>("SELECT * FROM RF_Menu WHERE AppLibraryId={0}", appLibraryId);
            }
        }

        /// <summary>
        /// 人员在该地址的应用上被授权的按钮
        /// </summary>
        /// <param name="address">应用地址，?后的参数不参与比较</param>
        /// <returns>Item1按钮JSON数组字符串[{id,title,ico,events,showType}]，Item2按钮列表</returns>
        public Tuple<string, List<Model.AppLibraryButton>> GetUseApplibraryButtons(string address, Guid userId)
        {
            var buttons = new List<Model.AppLibraryButton>();
            // Only the part of the address before '?' is used to find the application, so query
            // parameters don't affect the match.
            var appLibrary = new AppLibrary().GetByAddress(address.Split('?')[0]);
            if (appLibrary != null)
            {
                var menuIds = GetByApplibraryId(appLibrary.Id).Select(p => p.Id).ToList();
                // A button is allowed when the Buttons text of any of the user's grants on a menu
                // opening this application contains the button id, ignoring case. An unknown
                // address leaves the list empty and the JSON an empty array.
                var allowed = new MenuUser().GetAll().Where(p => menuIds.Contains(p.MenuId) && p.Users.ContainsIgnoreCase(userId.ToString())).Select(p => p.Buttons ?? string.Empty).ToList();
                buttons = new AppLibraryButton().GetListByApplibraryId(appLibrary.Id)
                    .Where(button => allowed.Exists(p => p.ContainsIgnoreCase(button.Id.ToString()))).ToList();
            }
            var json = new JArray(buttons.Select(p => new JObject { { "id", p.Id }, { "title", p.Name }, { "ico", p.Ico }, { "events", p.Events }, { "showType", p.ShowType } }));
            return Tuple.Create(json.ToString(), buttons);
        }

        public Model.Menu Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.Menu>(id);
            }
        }

        /// <summary>
        /// 全部菜单（按Sort排序）
        /// </summary>
        public List<Model.Menu> GetAll()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.Menu>("SELECT * FROM RF_Menu ORDER BY Sort");
            }
        }

        /// <summary>
        /// 根菜单（上级为空）
        /// </summary>
        public Model.Menu GetRoot()
        {
            // The root is the first menu in Sort order with an empty ParentId. GetRootId gives
            // Guid.Empty when there is none.
            return GetAll().Find(p => p.ParentId.IsEmptyGuid());
        }

        public Guid GetRootId()
        {
            return GetRoot()?.Id ?? Guid.Empty;
        }

        public List<Model.Menu> GetChilds(Guid id)
        {
            return GetAll().FindAll(p => p.ParentId == id);
        }

        /// <summary>
        /// 所有下级菜单
        /// </summary>
        /// <param name="isSelf">是否包含自己</param>
        public List<Model.Menu> GetAllChilds(Guid id, bool isSelf)
        {
            return GetAllChilds(GetAll(), id, isSelf);
        }

        private static List<Model.Menu> GetAllChilds(List<Model.Menu> all, Guid id, bool isSelf)
        {
            // The walk is depth-first, with each parent before its descendants and siblings in
            // Sort order. For root R with children A and B and grandchild A1 under A, isSelf true
            // gives R, A, A1, B. Recursive calls pass true, so every descendant is included.
            var list = isSelf ? all.FindAll(p => p.Id == id) : new List<Model.Menu>();
            foreach (var child in all.FindAll(p => p.ParentId == id))
            {
                list.AddRange(GetAllChilds(all, child.Id, true));
            }
            return list;
        }

        /// <summary>
        /// 语言对应的标题，该语言无标题时为默认标题
        /// </summary>
        public string GetLanguageTitle(Model.Menu menu, string language)
        {
            var title = language switch
            {
                "en-US" => menu.Title_en,
                "zh" => menu.Title_zh,
                _ => menu.Title
            };
            // A blank localized title falls back to Title. Any language other than en-US or zh
            // also uses Title.
            return title.IsNullOrWhiteSpace() ? menu.Title : title;
        }

        /// <summary>
        /// 下级菜单的最大排序加5
        /// </summary>
        public int GetMaxSort(Guid parentId)
        {
            var childs = GetChilds(parentId);
            // No children gives 5, and children with sorts 5 and 10 give 15.
            return childs.Count == 0 ? 5 : childs.Max(p => p.Sort) + 5;
        }

        public int Add(Model.Menu menu)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(menu);
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.Menu menu)
        {
            return Update(new[] { menu });
        }

        public int Update(Model.Menu[] menus)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.UpdateRange(menus);
                dataContext.SaveChanges();
            }
            // Returns the number of menus passed, not the SaveChanges result.
            return menus.Length;
        }

        /// <summary>
        /// 删除菜单及其权限
        /// </summary>
        public int Delete(Model.Menu[] menus)
        {
            using (var dataContext = new DataContext())
            {
                foreach (var menu in menus)
                {
                    dataContext.Remove(menu);
                    // Only the menus passed are removed, each together with its MenuUser grant
                    // rows. Descendants are removed only if the caller includes them.
                    dataContext.Execute("DELETE FROM RF_MenuUser WHERE MenuId={0}", menu.Id);
                }
                dataContext.SaveChanges();
            }
            return menus.Length;
        }

        /// <summary>
        /// 人员被授权的菜单节点JSON
        /// </summary>
        private JObject GetUserMenuNode(Model.Menu menu, Model.MenuUser menuUser, string language)
        {
            var app = menu.AppLibraryId.HasValue ? new AppLibrary().Get(menu.AppLibraryId.Value) : null;
            var address = app?.Address ?? string.Empty;
            if (menuUser?.Params.IsNotNullOrWhiteSpace() == true)
            {
                // Leading '?' and '&' are trimmed from the grant parameters, which are then joined
                // with '&' if the address already has a query and with '?' otherwise. For example,
                // x?a=1 with Params '&b=2' becomes x?a=1&b=2.
                address += (address.Contains('?') ? "&" : "?") + menuUser.Params.TrimStart('?', '&');
            }
            return new JObject
            {
                { "id", menu.Id }, { "parentId", menu.ParentId }, { "title", GetLanguageTitle(menu, language) }, { "ico", menu.Ico ?? string.Empty },
                { "color", menu.IcoColor ?? string.Empty }, { "url", address }, { "openMode", app?.OpenMode ?? 0 }, { "width", app?.Width }, { "height", app?.Height }
            };
        }

        /// <summary>
        /// 人员被授权的下级菜单
        /// </summary>
        /// <param name="isAll">true包含所有层级（childs），false下级只给出占位的空childs以便再加载</param>
        public JArray GetUserMenuChildJson(Guid userId, Guid parentId, bool isAll = true)
        {
            return GetUserMenuChildJson(GetAll(), new MenuUser().GetAll().FindAll(p => p.Users.ContainsIgnoreCase(userId.ToString())), parentId, Tools.GetCurrentLanguage(), isAll);
        }

        private JArray GetUserMenuChildJson(List<Model.Menu> all, List<Model.MenuUser> grants, Guid parentId, string language, bool isAll)
        {
            var array = new JArray();
            foreach (var menu in all.FindAll(p => p.ParentId == parentId))
            {
                var grant = grants.Find(p => p.MenuId == menu.Id);
                // An ungranted menu is skipped along with its whole subtree, because recursion
                // only descends from granted menus.
                if (grant == null)
                {
                    continue;
                }
                var node = GetUserMenuNode(menu, grant, language);
                var childs = isAll ? GetUserMenuChildJson(all, grants, menu.Id, language, true) : new JArray();
                // With isAll, childs is attached only when at least one granted child node was
                // built. Without isAll, an empty childs array marks a node with at least one
                // granted direct child, so the client can load it later.
                if (isAll ? childs.Count > 0 : all.Exists(p => p.ParentId == menu.Id && grants.Exists(g => g.MenuId == p.Id)))
                {
                    node.Add("childs", childs);
                }
                array.Add(node);
            }
            return array;
        }

        /// <summary>
        /// 人员被授权的菜单（根菜单的下级）
        /// </summary>
        /// <param name="language">语言，为空时为当前语言</param>
        /// <param name="isManage">true管理员查看人员的菜单，给出所有层级；false当前人员自己的菜单，下级再加载</param>
        public JArray GetUserMenuJson(Guid userId, string language, bool isManage)
        {
            var grants = new MenuUser().GetAll().FindAll(p => p.Users.ContainsIgnoreCase(userId.ToString()));
            // Output starts from the root's children, so the root itself is never emitted.
            // isManage selects the full depth.
            return GetUserMenuChildJson(GetAll(), grants, GetRootId(), language.IsNullOrWhiteSpace() ? Tools.GetCurrentLanguage() : language, isManage);
        }

        /// <summary>
        /// 菜单权限设置表格：全部菜单（树形顺序）及其应用的按钮
        /// </summary>
        /// <param name="selects">该成员已授权的菜单[{id,buttons,params}]</param>
        /// <param name="organizes">成员字符串（组织ID、u_人员ID、w_工作组ID）</param>
        /// <param name="menuUsers">权限记录，为空时读取全部</param>
        public JArray GetTreeTableJson(out JArray selects, string organizes, List<Model.MenuUser> menuUsers = null, string language = "")
        {
            language = language.IsNullOrWhiteSpace() ? Tools.GetCurrentLanguage() : language;
            // Grants match on the whole Organizes text, ignoring case but not by containment, so
            // only records saved for exactly this member string count.
            var grants = (menuUsers ?? new MenuUser().GetAll()).FindAll(p => p.Organizes.EqualsIgnoreCase(organizes));
            selects = new JArray(grants.Select(p => new JObject { { "id", p.MenuId }, { "buttons", p.Buttons ?? string.Empty }, { "params", p.Params ?? string.Empty } }));
            var all = GetAll();
            var rows = new JArray();
            var buttonBll = new AppLibraryButton();
            // Rows include the root and follow GetAllChilds order, with parents before children.
            // hasChilds looks at all menus, not only at grants.
            foreach (var menu in GetAllChilds(all, GetRootId(), true))
            {
                var buttons = menu.AppLibraryId.HasValue ? buttonBll.GetListByApplibraryId(menu.AppLibraryId.Value) : new List<Model.AppLibraryButton>();
                rows.Add(new JObject
                {
                    { "id", menu.Id }, { "parentId", menu.ParentId }, { "title", GetLanguageTitle(menu, language) }, { "ico", menu.Ico ?? string.Empty },
                    { "hasChilds", all.Exists(p => p.ParentId == menu.Id) },
                    { "buttons", new JArray(buttons.Select(p => new JObject { { "id", p.Id }, { "title", p.Name }, { "ico", p.Ico ?? string.Empty } })) }
                });
            }
            return rows;
        }
    }
}
