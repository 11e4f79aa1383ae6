namespace LorbeRia.WebApi.LorbeRiaCommon
{
    /// <summary>
    /// 接口返回的状态码（0为成功）
    /// </summary>
    public static class LorbeRiaWebApiCode
    {
        /// <summary>
        /// 需要跳转到msg中的地址
        /// </summary>
        public const int RedirectUrl = 302;

        /// <summary>
        /// 未登录或登录已失效
        /// </summary>
        public const int RequireLogin = 401;

        /// <summary>
        /// 无权限
        /// </summary>
        public const int NoPermission = 403;

        /// <summary>
        /// 登录已过期，msg中为延期后的新令牌，客户端换用后重新请求
        /// </summary>
        public const int NoPlugInFormat = 1001;

        /// <summary>
        /// 已在其它设备登录，msg中为其IP
        /// </summary>
        public const int MultiDeviceLogin = 1002;
    }
}
