using System;
using System.Collections.Generic;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 工作组
    /// </summary>
    public class WorkGroup
    {
        public Model.WorkGroup Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.WorkGroup>(id);
            }
        }

        /// <summary>
        /// 工作组成员包含的全部人员
        /// </summary>
        public List<Model.User> GetAllUsers(Guid id)
        {
            var workGroup = Get(id);
            return workGroup == null ? new List<Model.User>() : new Organize().GetAllUsers(workGroup.Members);
        }
    }
}
