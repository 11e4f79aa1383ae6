using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 人员
    /// </summary>
    public class User
    {
        public Model.User Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.User>(id);
            }
        }

        /// <summary>
        /// 按帐号查询
        /// </summary>
        public Model.User GetByAccount(string account)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.User>("SELECT * FROM RF_User WHERE Account={0}", account).FirstOrDefault();
            }
        }

        public string GetName(Guid id)
        {
            return Get(id)?.Name ?? string.Empty;
        }

        /// <summary>
        /// 人员主职所在组织
        /// </summary>
        /// <param name="showFullPath">true显示从根开始的全路径，false只显示所在组织</param>
        public string GetOrganizeMainShowHtml(Guid userId, bool showFullPath)
        {
            var main = new OrganizeUser().GetMainByUserId(userId);
            if (main == null)
            {
                return string.Empty;
            }
            var organize = new Organize();
            return showFullPath ? string.Join(" / ", organize.GetParents(main.OrganizeId).Select(p => p.Name)) : organize.Get(main.OrganizeId)?.Name ?? string.Empty;
        }

        /// <summary>
        /// 密码以人员ID加盐后MD5存储
        /// </summary>
        public string GetMD5Password(Guid userId, string password)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(userId.ToString().ToLower() + password)));
        }

        /// <summary>
        /// 初始密码（配置InitUserPassword）
        /// </summary>
        public string GetInitPassword(Guid userId)
        {
            return GetMD5Password(userId, Config.InitUserPassword);
        }

        /// <summary>
        /// 添加人员及其所在组织
        /// </summary>
        public int Add(Model.User user, Model.OrganizeUser organizeUser)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(user);
                dataContext.Add(organizeUser);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 登录令牌过期后延期：唯一标识仍在线时返回新令牌，否则返回空
        /// </summary>
        public static string DelayLoginToken(string uniqueId)
        {
            var onlineUser = uniqueId.IsNullOrWhiteSpace() ? null : OnlineUser.GetOnlineUsers().FirstOrDefault(p => p.UniqueId == uniqueId && p.IsLoginout != 1);
            return onlineUser == null ? string.Empty
                : WebApiToken.GetToken(onlineUser.UserId, uniqueId, DateExtensions.Now.AddMinutes(Config.TokenExpireMinutes), onlineUser.LoginType);
        }

        /// <summary>
        /// 多个人员ID（逗号分隔，可带前缀u_）的姓名，以逗号连接
        /// </summary>
        public string GetNames(string ids)
        {
            return string.Join(",", (ids ?? string.Empty).Split(',').Select(p => p.RemoveUserPrefix()).Where(p => p.IsGuid()).Select(p => GetName(p.ToGuid())));
        }
    }
}
