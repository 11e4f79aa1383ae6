using System.Collections.Generic;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 应用程序库按钮
    /// </summary>
    public class AppLibraryButton
    {
        /// <summary>
        /// 按按钮地址查询（不区分大小写）
        /// </summary>
        public IEnumerable<Model.AppLibraryButton> GetListByAddress(string address)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.AppLibraryButton>("SELECT * FROM RF_AppLibraryButton WHERE LOWER(Address)=LOWER({0}) ORDER BY Sort", address);
            }
        }
    }
}
