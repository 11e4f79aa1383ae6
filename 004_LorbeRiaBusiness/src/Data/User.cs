/*
 * Cached person records; the empty order text adds no ORDER BY.
 */
namespace LorbeRia.Data
{
    /// <summary>
    /// 人员数据，全部记录缓存在系统缓存中
    /// </summary>
    public class User : CachedTable<Model.User>
    {
        public User() : base("")
        {
        }
    }
}
