/*
 * Writes rows to RF_Log and reads them back one at a time or as filtered pages. The main Add fills
 * any blank user, address, referer, URL and browser fields from the current HTTP request when one
 * exists. The exception overload routes through it, with the message as title and the full
 * exception text as contents.
 */
using System;
using System.Data;
using System.Text;
using LorbeRia.Mapper;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;

namespace LorbeRia.Business
{
    /// <summary>
    /// 系统日志
    /// </summary>
    public class Log
    {
        /// <summary>
        /// 日志类型
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Add stores type.ToString(), so the member name itself is the text saved in
            /// RF_Log.Type and the text GetPagerList's type filter compares against. Renaming a
            /// member separates new rows from old ones.
            /// </summary>
            系统日志,
            系统异常,
            工作流,
            Program,
            修改,
            系统管理,
            编辑,
            管理日志,
            设置,
            系统操作,
            数据操作,
            流程设计,
            执行流程,
            FlowRun,
            CenterOperate
        }

        /// <summary>
        /// 记录异常
        /// </summary>
        public static void Add(Exception ex, string others = "")
        {
            Add(ex.Message, ex.ToString(), Type.系统异常, others: others);
        }

        /// <summary>
        /// 记录日志，人员、IP、地址和浏览器为空时取自当前请求
        /// </summary>
        public static void Add(string title, string contents = "", Type type = Type.系统日志, string oldContents = "", string newContents = "", string others = "",
            string userId = "", string userName = "", string ipAddress = "", string url = "", string referer = "", string browseAgent = "")
        {
            var context = Utility.Tools.HttpContext;
            // The user id comes from the userId argument when it parses as a Guid, else from the
            // current request, else Guid.Empty. Guid.Empty is saved as a null UserId with an empty
            // UserName.
            var logUserId = userId.IsGuid(out Guid id) ? id : context == null ? Guid.Empty : Current.GetUserId(context.Request);
            var log = new Model.Log
            {
                Id = GuidExtensions.NewGuid(),
                Title = title,
                Type = type.ToString(),
                WriteTime = DateExtensions.Now,
                UserId = logUserId.IsEmptyGuid() ? null : logUserId,
                UserName = userName.IsNotNullOrWhiteSpace() ? userName : logUserId.IsEmptyGuid() ? string.Empty : new User().GetName(logUserId),
                IPAddress = ipAddress.IsNotNullOrWhiteSpace() ? ipAddress : context == null ? string.Empty : Utility.Tools.GetIP(context),
                Referer = referer.IsNotNullOrWhiteSpace() ? referer : context?.Request.Headers["Referer"].ToString(),
                URL = url.IsNotNullOrWhiteSpace() ? url : context == null ? string.Empty : context.Request.Path + context.Request.QueryString,
                BrowseAgent = browseAgent.IsNotNullOrWhiteSpace() ? browseAgent : Utility.Tools.GetBrowseAgent(),
                Contents = contents,
                Others = others,
                OldContents = oldContents,
                NewContents = newContents
            };
            using (var dataContext = new DataContext())
            {
                dataContext.Add(log);
                dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        public DataTable GetPagerList(out int count, int size, int number, string title, string type, string userId, string date1, string date2, string order)
        {
            // Only list columns are selected. The placeholders have fixed indices ({0} title, {1}
            // type, {2} userId, {3} start, {4} end), and all five values are always passed, so a
            // filter that is not applied leaves its argument unused.
            var sql = new StringBuilder("SELECT Id,Title,Type,WriteTime,UserName,IPAddress FROM RF_Log WHERE 1=1");
            if (title.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({0},Title)>0");
            }
            if (type.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND Type={1}");
            }
            if (userId.IsGuid())
            {
                sql.Append(" AND UserId={2}");
            }
            if (date1.IsDateTime(out DateTime d1))
            {
                sql.Append(" AND WriteTime>={3}");
            }
            if (date2.IsDateTime(out DateTime d2))
            {
                sql.Append(" AND WriteTime<{4}");
            }
            using (var dataContext = new DataContext())
            {
                // The end date is made inclusive by comparing against the start of the next day.
                // An end of day D gives WriteTime less than midnight after D, so entries at any
                // time on D are kept.
                return dataContext.GetPagerTable(out count, sql.ToString(), size, number, order, title?.Trim(), type, userId, d1, d2.Date.AddDays(1));
            }
        }

        public Model.Log Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.Log>(id);
            }
        }
    }
}
