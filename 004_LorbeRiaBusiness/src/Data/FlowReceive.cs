/*
 * Inserts a batch of flow receive records in one context and returns the SaveChanges result.
 */
using System.Collections.Generic;
using LorbeRia.Mapper;

namespace LorbeRia.Data
{
    /// <summary>
    /// 流程最后处理人记录
    /// </summary>
    public class FlowReceive
    {
        public int AddRange(List<Model.FlowReceive> flowReceives)
        {
            using (var dataContext = new DataContext())
            {
                flowReceives.ForEach(p => dataContext.Add(p));
                return dataContext.SaveChanges();
            }
        }
    }
}
