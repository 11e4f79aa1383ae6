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
            var appLibrary = new AppLibrary().GetByAddress(address.Split('?')[0]);
            if (appLibrary != null)
            {
                var menuIds = GetByApplibraryId(appLibrary.Id).Select(p => p.Id).ToList();
                var allowed = new MenuUser().GetAll().Where(p => menuIds.Contains(p.MenuId) && p.Users.ContainsIgnoreCase(userId.ToString())).Select(p => p.Buttons ?? string.Empty).ToList();
                using (var dataContext = new DataContext())
                {
                    buttons = dataContext.Query<Model.AppLibraryButton>("SELECT * FROM RF_AppLibraryButton WHERE AppLibraryId={0} ORDER BY Sort", appLibrary.Id)
                        .Where(button => allowed.Exists(p => p.ContainsIgnoreCase(button.Id.ToString()))).ToList();
                }
            }
            var json = new JArray(buttons.Select(p => new JObject { { "id", p.Id }, { "title", p.Name }, { "ico", p.Ico }, { "events", p.Events }, { "showType", p.ShowType } }));
            return Tuple.Create(json.ToString(), buttons);
        }
    }
}
