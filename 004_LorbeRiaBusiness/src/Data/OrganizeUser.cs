/*
 * Cached person-to-organization links, read in Sort order through CachedTable.
 */
namespace LorbeRia.Data
{
    /// <summary>
    /// 人员所在组织数据，全部记录缓存在系统缓存中
    /// </summary>
    public class OrganizeUser : CachedTable<Model.OrganizeUser>
    {
        public OrganizeUser() : base("ORDER BY Sort")
        {
        }
    }
}
