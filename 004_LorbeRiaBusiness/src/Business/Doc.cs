using System;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 文档
    /// </summary>
    public class Doc
    {
        /// <summary>
        /// 人员发布的文档数
        /// </summary>
        public int GetDocCount(Guid userId)
        {
            using (var dataContext = new DataContext())
            {
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_Doc WHERE WriteUserID={0}", userId));
            }
        }
    }
}
