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
        /// 工作组成员包含的所有人员
        /// </summary>
        public List<Model.User> GetAllUsers(Guid id)
        {
            var model = Get(id);
            return model == null ? new List<Model.User>() : new Organize().GetAllUsers(model.Members);
        }
    }
}
