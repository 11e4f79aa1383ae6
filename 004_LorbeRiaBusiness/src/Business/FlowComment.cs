/*
 * Manages common approval comments in RF_FlowComment: plain CRUD, a paged search, and the set a
 * given user may choose from. A comment whose UserId is the empty Guid is shared with everyone,
 * and GetListByUserId relies on that rule. That method filters the full Sort-ordered list in
 * memory instead of querying per user.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 流程常用意见
    /// </summary>
    public class FlowComment
    {
        public List<Model.FlowComment> GetAll()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.FlowComment>("SELECT * FROM RF_FlowComment ORDER BY Sort");
            }
        }

        public Model.FlowComment Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.FlowComment>(id);
            }
        }

        /// <summary>
        /// 用户可用的意见：自己的和给所有人员的
        /// </summary>
        public List<Model.FlowComment> GetListByUserId(Guid userId)
        {
            // Loads every comment and filters in memory. FindAll keeps the Sort order that GetAll
            // produced, so the user's own and the shared comments stay interleaved by Sort.
            return GetAll().FindAll(p => p.UserId == userId || p.UserId.IsEmptyGuid());
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="comment">意见包含的文字</param>
        /// <param name="userId">人员（可带前缀u_）</param>
        public List<Model.FlowComment> GetPagerList(out int count, int size, int number, string comment, string userId, string order)
        {
            var sql = new StringBuilder("SELECT * FROM RF_FlowComment WHERE 1=1");
            if (comment.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({0},Comments)>0");
            }
            // RemoveUserPrefix is applied both to this Guid test and to the value passed below. A
            // prefixed id and a bare Guid therefore filter the same way, and the placeholder
            // always gets the stripped text.
            if (userId.RemoveUserPrefix().IsGuid())
            {
                sql.Append(" AND UserId={1}");
            }
            using (var dataContext = new DataContext())
            {
                // The search text is trimmed before it is passed. The null-conditional stops a
                // null comment from throwing, and in that case {0} is not in the SQL anyway.
                var dataTable = dataContext.GetPagerTable(out count, sql.ToString(), size, number, order, comment?.Trim(), userId.RemoveUserPrefix());
                // Each row of the page is mapped to the model type, so callers get typed objects
                // instead of the DataTable that the other pager methods return.
                return dataTable.Rows.Cast<System.Data.DataRow>().Select(DataContext.ToModel<Model.FlowComment>).ToList();
            }
        }

        public int Add(Model.FlowComment flowComment)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(flowComment);
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.FlowComment flowComment)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(flowComment);
                return dataContext.SaveChanges();
            }
        }

        public int Delete(Model.FlowComment[] flowComments)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.RemoveRange(flowComments);
                return dataContext.SaveChanges();
            }
        }
    }
}
