/*
 * Keeps system settings in static properties that Load fills from the LorbeRia section of the
 * configuration and the host's root paths, so the rest of the code reads them without carrying
 * configuration around. Every property has a public setter, so a value can still change after
 * Load, and IsIntegrateIframe is not set by Load at all. Until Load runs, properties keep their
 * defaults: null strings, false flags and zero, except DESKey (empty string) and
 * TokenExpireMinutes (120).
 */
using Microsoft.Extensions.Configuration;

namespace LorbeRia.Utility
{
    /// <summary>
    /// 系统配置，启动时从appsettings.json的LorbeRia节读取
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// 系统数据库连接字符串
        /// </summary>
        public static string ConnectionString { get; set; }

        /// <summary>
        /// 加密ID和登录令牌的密钥
        /// </summary>
        public static string DESKey { get; set; } = string.Empty;

        /// <summary>
        /// 登录令牌有效分钟数
        /// </summary>
        public static int TokenExpireMinutes { get; set; } = 120;

        /// <summary>
        /// 新用户和重置后的初始密码
        /// </summary>
        public static string InitUserPassword { get; set; }

        /// <summary>
        /// 是否只允许一处登录
        /// </summary>
        public static bool SingleLogin { get; set; }

        /// <summary>
        /// 是否启用企业微信
        /// </summary>
        public static bool EnterpriseWeChatIsUse { get; set; }

        /// <summary>
        /// 企业微信网页授权地址
        /// </summary>
        public static string EnterpriseWeChatAuthorizeUrl { get; set; }

        /// <summary>
        /// 企业微信企业ID
        /// </summary>
        public static string EnterpriseWeChatCorpId { get; set; }

        /// <summary>
        /// 是否启用流程引擎中心(开放接口)
        /// </summary>
        public static bool EngineCenter_IsUse { get; set; }

        /// <summary>
        /// 当前请求是否为第三方系统嵌入iframe
        /// </summary>
        public static bool IsIntegrateIframe { get; set; }

        /// <summary>
        /// Set from Load's argument, not from configuration.
        /// </summary>
        public static string ContentRootPath { get; set; }

        public static string WebRootPath { get; set; }

        /// <summary>
        /// 是否同步组织机构到企业微信
        /// </summary>
        public static bool EnterpriseWeChatIsSyncOrganize { get; set; }

        /// <summary>
        /// 企业微信接口地址
        /// </summary>
        public static string EnterpriseWeChatApiUrl { get; set; }

        /// <summary>
        /// 企业微信通讯录同步的Secret
        /// </summary>
        public static string EnterpriseWeChatSecret { get; set; }

        /// <summary>
        /// 上传文件的保存目录
        /// </summary>
        public static string FilePath { get; set; }

        /// <summary>
        /// 语言包
        /// </summary>
        public static IConfiguration LangConf { get; set; }

        /// <summary>
        /// 是否启用动态步骤
        /// </summary>
        public static bool EnableDynamicStep { get; set; }

        /// <summary>
        /// 允许上传的文件扩展名（逗号分隔，为空时不限）
        /// </summary>
        public static string UploadFileExtNames { get; set; }

        /// <summary>
        /// 从配置加载
        /// </summary>
        public static void Load(IConfiguration configuration, string contentRootPath, string webRootPath)
        {
            // Most values come from this section; the connection string alone is read from the
            // ConnectionStrings section under the same name.
            var section = configuration.GetSection("LorbeRia");
            ConnectionString = configuration.GetConnectionString("LorbeRia");
            // Indexer reads give null for a missing key, so DESKey drops from its empty-string
            // default to null when the key is absent.
            DESKey = section["DESKey"];
            // A missing key yields 120, matching the property default; a value that cannot convert
            // to int throws.
            TokenExpireMinutes = section.GetValue("TokenExpireMinutes", 120);
            InitUserPassword = section["InitUserPassword"];
            // GetValue<bool> returns false for a missing key, as do the other flags below.
            SingleLogin = section.GetValue<bool>("SingleLogin");
            EnterpriseWeChatIsUse = section.GetValue<bool>("EnterpriseWeChatIsUse");
            EnterpriseWeChatAuthorizeUrl = section["EnterpriseWeChatAuthorizeUrl"];
            EnterpriseWeChatCorpId = section["EnterpriseWeChatCorpId"];
            EngineCenter_IsUse = section.GetValue<bool>("EngineCenter_IsUse");
            ContentRootPath = contentRootPath;
            WebRootPath = webRootPath;
            EnableDynamicStep = section.GetValue<bool>("EnableDynamicStep");
            UploadFileExtNames = section["UploadFileExtNames"];
            // Falls back to a folder named files under the content root, and Load always appends
            // the directory separator so callers can add a file name directly; a content root of
            // /app and no setting give /app/files/. An absolute FilePath is returned unchanged by
            // Path.Combine.
            FilePath = System.IO.Path.Combine(contentRootPath, section["FilePath"] ?? "files") + System.IO.Path.DirectorySeparatorChar;
            EnterpriseWeChatIsSyncOrganize = section.GetValue<bool>("EnterpriseWeChatIsSyncOrganize");
            EnterpriseWeChatApiUrl = section["EnterpriseWeChatApiUrl"];
            EnterpriseWeChatSecret = section["EnterpriseWeChatSecret"];
            // LangFile has no fallback: a missing key passes null to Path.Combine, which throws,
            // and the JSON file is not optional, so a missing file makes Build throw;
            // reloadOnChange is on, so edits to the file are picked up without a restart.
            LangConf = new ConfigurationBuilder().AddJsonFile(System.IO.Path.Combine(contentRootPath, section["LangFile"]), false, true).Build();
            ShortMessageUrl = section["ShortMessageUrl"];
            // A missing key gives 0.
            EnterpriseWeChatAgentId = section.GetValue<int>("EnterpriseWeChatAgentId");
        }

        /// <summary>
        /// 短信发送接口地址
        /// </summary>
        public static string ShortMessageUrl { get; set; }

        /// <summary>
        /// 企业微信应用ID
        /// </summary>
        public static int EnterpriseWeChatAgentId { get; set; }

        /// <summary>
        /// 系统版本（程序集版本，用于静态文件地址）
        /// </summary>
        public static string SystemVersion => typeof(Config).Assembly.GetName().Version?.ToString() ?? string.Empty;
    }
}
