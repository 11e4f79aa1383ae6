/*
 * Cached organization records, read in Sort order through CachedTable.
 */
namespace LorbeRia.Data
{
    /// <summary>
    /// 组织机构数据，全部记录缓存在系统缓存中
    /// </summary>
    public class Organize : CachedTable<Model.Organize>
    {
        public Organize() : base("ORDER BY Sort")
        {
        }
    }
}
