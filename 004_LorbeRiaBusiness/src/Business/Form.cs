using System;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 表单
    /// </summary>
    public class Form
    {
        /// <summary>
        /// 人员管理的表单数（ManageUser含人员ID）
        /// </summary>
        public int GetManageCount(Guid userId)
        {
            using (var dataContext = new DataContext())
            {
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_Form WHERE LOCATE({0},LOWER(ManageUser))>0", userId.ToString().ToLower()));
            }
        }
    }
}
