/*
 * Decides whether a directory lies inside a person's own file root. When no id is given, it falls
 * back to the person signed in on the current request.
 */
using System;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 人员的"我的文件"
    /// </summary>
    public static class UserFile
    {
        /// <summary>
        /// 人员是否可以访问目录（目录在其"我的文件"中）
        /// </summary>
        /// <param name="userId">人员，为空时取当前登录人员</param>
        public static bool HasAccess(string directory, Guid userId = default)
        {
            if (userId.IsEmptyGuid())
            {
                var context = Utility.Tools.HttpContext;
                // Outside a web request there is no context, so the id stays empty and the check
                // below returns false.
                userId = context == null ? Guid.Empty : WebApi.LorbeRiaCommon.Current.GetUserId(context.Request);
            }
            var fileManage = new FileManage();
            return userId.IsNotEmptyGuid() && fileManage.IsInUserRoot(directory, fileManage.GetUserRoot(userId));
        }
    }
}
