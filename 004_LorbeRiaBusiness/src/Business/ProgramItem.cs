/*
 * Gives the shared data access for a program's detail records. Each type is stored in the table
 * "RF_" plus the model type's name, and its rows are linked by ProgramId. Every method opens and
 * disposes its own DataContext, so nothing is shared between calls except the static table name.
 * Subclasses choose the model type and may override Order, which GetAll uses. DeleteAndAdd
 * replaces a program's whole detail set in a single SaveChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 应用程序设计的明细（列表字段、查询字段、按钮、导出字段）：表RF_+类名，以ProgramId关联，按Sort排序
    /// </summary>
    public abstract class ProgramItem<T> where T : new()
    {
        /// <summary>
        /// This is computed once for each closed generic type; for example, T of
        /// Model.ProgramButton gives RF_ProgramButton.
        /// </summary>
        private static readonly string tableName = "RF_" + typeof(T).Name;

        /// <summary>
        /// 明细的排序
        /// </summary>
        protected virtual string Order => "Sort";

        public T Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<T>(id);
            }
        }

        /// <summary>
        /// 一个应用程序的全部明细
        /// </summary>
        public List<T> GetAll(Guid programId)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<T>("SELECT * FROM " + tableName + " WHERE ProgramId={0} ORDER BY " + Order, programId);
            }
        }

        /// <summary>
        /// 新增明细的排序：最大排序+5
        /// </summary>
        public int GetMaxSort(Guid programId)
        {
            using (var dataContext = new DataContext())
            {
                // MAX over no rows yields NULL. So an empty program starts at 5, and a program
                // whose largest Sort is 20 gets 25.
                var max = dataContext.ExecuteScalar("SELECT MAX(Sort) FROM " + tableName + " WHERE ProgramId={0}", programId);
                return (max == null || max == DBNull.Value ? 0 : Convert.ToInt32(max)) + 5;
            }
        }

        public int Add(T model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(model);
                return dataContext.SaveChanges();
            }
        }

        public int Update(T model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(model);
                return dataContext.SaveChanges();
            }
        }

        public int Delete(T[] models)
        {
            using (var dataContext = new DataContext())
            {
                foreach (var model in models)
                {
                    dataContext.Remove(model);
                }
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 删除应用程序原有明细，再添加（明细为空时不处理）
        /// </summary>
        public int DeleteAndAdd(T[] models)
        {
            // An empty array returns 0 without deleting anything, because no ProgramId can be read
            // from it. So an empty array can't be used to clear a program's details.
            if (models.Length == 0)
            {
                return 0;
            }
            using (var dataContext = new DataContext())
            {
                // ProgramId is read by reflection, so T needs a public ProgramId property;
                // otherwise GetProperty returns null and this throws. Distinct means that models
                // for several programs clear each program once.
                var programIds = models.Select(p => typeof(T).GetProperty("ProgramId").GetValue(p)).Distinct();
                foreach (var programId in programIds)
                {
                    // The old rows of every affected program are removed before the new models are
                    // added. The delete and the adds are committed by the one SaveChanges below.
                    dataContext.Execute("DELETE FROM " + tableName + " WHERE ProgramId={0}", programId);
                }
                foreach (var model in models)
                {
                    dataContext.Add(model);
                }
                return dataContext.SaveChanges();
            }
        }
    }
}
