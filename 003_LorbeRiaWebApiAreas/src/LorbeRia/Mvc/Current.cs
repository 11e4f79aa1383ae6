using System;

namespace LorbeRia.Mvc
{
    /// <summary>
    /// 页面中取当前登录信息
    /// </summary>
    public static class Current
    {
        /// <summary>
        /// 当前请求的登录人员ID，未登录时为Guid.Empty
        /// </summary>
        public static Guid UserId => WebApi.LorbeRiaCommon.Current.GetUserId(Utility.Tools.HttpContext.Request);
    }
}
