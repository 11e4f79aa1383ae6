/*
 * Caches work-group rows through CachedTable, handing its base constructor an ORDER BY Sort
 * clause.
 */
namespace LorbeRia.Data
{
    /// <summary>
    /// 工作组数据，全部记录缓存在系统缓存中
    /// </summary>
    public class WorkGroup : CachedTable<Model.WorkGroup>
    {
        public WorkGroup() : base("ORDER BY Sort")
        {
        }
    }
}
