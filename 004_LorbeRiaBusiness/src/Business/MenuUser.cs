using System.Collections.Generic;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 菜单权限
    /// </summary>
    public class MenuUser
    {
        public List<Model.MenuUser> GetAll()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.MenuUser>("SELECT * FROM RF_MenuUser");
            }
        }
    }
}
