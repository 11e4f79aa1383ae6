/*
 * Reads and writes RF_FlowApiSystem rows: lookup by system code or Guid, the whole list ordered by
 * Sort, and add, update and bulk delete. Each method opens its own DataContext in a using block,
 * so calls share no connection or state, and each write ends with its own SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 流程接口系统
    /// </summary>
    public class FlowApiSystem
    {
        /// <summary>
        /// 按系统标识查询
        /// </summary>
        public Model.FlowApiSystem Get(string systemCode)
        {
            using (var dataContext = new DataContext())
            {
                // FirstOrDefault gives null when no row has this code. When several rows share the
                // code, the first row the query returns is used.
                return dataContext.Query<Model.FlowApiSystem>("SELECT * FROM RF_FlowApiSystem WHERE SystemCode={0}", systemCode).FirstOrDefault();
            }
        }

        public List<Model.FlowApiSystem> GetAll()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.FlowApiSystem>("SELECT * FROM RF_FlowApiSystem ORDER BY Sort");
            }
        }

        public Model.FlowApiSystem Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.FlowApiSystem>(id);
            }
        }

        public int Add(Model.FlowApiSystem flowApiSystem)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(flowApiSystem);
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.FlowApiSystem flowApiSystem)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(flowApiSystem);
                return dataContext.SaveChanges();
            }
        }

        public int Delete(Model.FlowApiSystem[] flowApiSystems)
        {
            using (var dataContext = new DataContext())
            {
                // Every entity in the array is queued, and one SaveChanges call then writes them
                // all.
                dataContext.RemoveRange(flowApiSystems);
                return dataContext.SaveChanges();
            }
        }
    }
}
