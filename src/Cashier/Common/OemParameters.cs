using Cashier.Common.Config;

namespace Cashier.Common
{
    /// <summary>
    /// Brand (OEM) parameters: server addresses, storage names, keys and tokens. None is built in:
    /// each is read from the "Oem" section of the app configuration (e.g. "Oem:SSO") and is null
    /// when absent.
    /// </summary>
    public class OemParameters
    {
        public static OemParameters Instance { get; } = new OemParameters();

        private static string Get(string name) => ConfigUtils.GetConfig($"Oem:{name}");

        #region 服务地址
        public string SSO => Get(nameof(SSO));
        public string Update => Get(nameof(Update));
        public string Core => Get(nameof(Core));
        public string Crm => Get(nameof(Crm));
        public string LsManage => Get(nameof(LsManage));
        public string LsGood => Get(nameof(LsGood));
        public string LsOrder => Get(nameof(LsOrder));
        public string API_ADV => Get(nameof(API_ADV));
        public string FcUrl => Get(nameof(FcUrl));
        public string GroupBuyingAddress => Get(nameof(GroupBuyingAddress));
        public string NfcDownloadUrl => Get(nameof(NfcDownloadUrl));
        public string CityAreaOssUrl => Get(nameof(CityAreaOssUrl));
        /// <summary>
        /// 64 位系统的 AI 组件下载地址
        /// </summary>
        public string x64 => Get(nameof(x64));
        /// <summary>
        /// 32 位系统的 AI 组件下载地址
        /// </summary>
        public string x86 => Get(nameof(x86));
        /// <summary>
        /// 把本机要用的 AI 组件下载地址写入日志，供诊断
        /// </summary>
        public void DiagnosticSFAIUrl() => NLog.LogManager.GetCurrentClassLogger().Info($"SFAI下载地址: {(Environment.Is64BitOperatingSystem ? x64 : x86)}");
        #endregion

        #region 对象存储
        public string OSSPath => Get(nameof(OSSPath));
        public string ImageOSSPath => Get(nameof(ImageOSSPath));
        public string ImageBucket => Get(nameof(ImageBucket));
        public string FileBucket => Get(nameof(FileBucket));
        public static string Endpoint => Get(nameof(Endpoint));
        #endregion

        /// <summary>
        /// 登录签名用的 RSA 公钥
        /// </summary>
        public string GetPublicKey() => Get("PublicKey");

        /// <summary>
        /// 登录密码加密用的 RSA 公钥
        /// </summary>
        public static string LOGIN_RSA_KEY => Get(nameof(LOGIN_RSA_KEY));

        /// <summary>
        /// 加密保存激活状态的密钥
        /// </summary>
        public static string ActiveToken => Get(nameof(ActiveToken));

        public static string DEV_TOKEN => Get(nameof(DEV_TOKEN));

        public static string BRANCH_NO => Get(nameof(BRANCH_NO));

        public static string ALIYUN_HTTPDNS_ACCOUNT_ID => Get(nameof(ALIYUN_HTTPDNS_ACCOUNT_ID));

        /// <summary>
        /// HTTPDNS 服务地址（逗号分隔）；配置时代替内置的服务 IP 与远程列表
        /// </summary>
        public static string HTTPDNS_SERVERS => Get(nameof(HTTPDNS_SERVERS));

        /// <summary>
        /// 品牌编码，登录时上送
        /// </summary>
        public static string OemCode => Get(nameof(OemCode));

        /// <summary>
        /// 静默登录凭据名称（也是凭据内容的后缀）
        /// </summary>
        public static string MiveDorLoginSilent => Get(nameof(MiveDorLoginSilent));

        /// <summary>
        /// 应用名称；品牌信息加载成功后更新
        /// </summary>
        public static string AppName { get; set; } = Get(nameof(AppName));
    }
}
