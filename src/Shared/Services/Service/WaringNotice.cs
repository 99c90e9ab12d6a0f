/*
 * Sends alert text to a chat webhook by posting a JSON text message. Values from the two Injection
 * methods are stored in a shared SystemDiagnosticsInfo. BaseInfo puts them, together with host and
 * process details, at the head of every message NoticeMSgAsync sends. The test flag set in
 * InjectionSystemParameters chooses the endpoint and turns off the mention of everyone. Send
 * failures are logged and not rethrown.
 */
using Infrastructure.Interfaces;
using Shared.Services.Interface;
using Shared.Services.Model.Diagnosis;
using Shared.Util.Helper;
using System.Diagnostics;
using System.Net.Http;
using System.Text;

namespace Shared.Services.Service
{
    /// <summary>
    /// 微信通知
    /// </summary>
    public class WaringNotice : IWaringNotice
    {
        private readonly ILsLogger _logger;
        private readonly IHttpClient _httpClient;
        private readonly IJsonConvert JsonConvert;

        private const string url = "https://qyapi.weixin.qq.com/cgi-bin/webhook/send?key=YOUR_WEBHOOK_KEY";

        private const string url_test = "https://qyapi.weixin.qq.com/cgi-bin/webhook/send?key=YOUR_TEST_WEBHOOK_KEY";

        /// <summary>
        /// Prefix to which a configured UrlKey is appended to form a non-test endpoint.
        /// </summary>
        public const string sendUrlStr = "https://qyapi.weixin.qq.com/cgi-bin/webhook/send?key=";

        private SystemDiagnosticsInfo _baseInfo = new SystemDiagnosticsInfo();
        /// <summary>
        /// Defaults to false, so before InjectionSystemParameters runs, messages go to the default
        /// endpoint and mention everyone when isAll is true.
        /// </summary>
        private bool _isTest = false;
        public WaringNotice(ILsLogger lsLogger, IJsonConvert jsonConvert, IHttpClient httpClient)
        {
            this._logger = lsLogger;
            this.JsonConvert = jsonConvert;
            this._httpClient = httpClient;
        }
        /// <summary>
        /// 参数注入
        /// </summary>
        /// <param name="MerchantNo"></param>
        /// <param name="TerminalNo"></param>
        /// <param name="StoreName"></param>
        /// <param name="StoreCode"></param>
        /// <param name="PosNo"></param>
        public void InjectionParameters(string MerchantNo, string TerminalNo, string StoreName, string StoreCode, string PosNo)
        {
            // These values may be null or blank; BaseInfo leaves out any such field.
            _baseInfo.MerchantNo = MerchantNo;
            _baseInfo.TerminalNo = TerminalNo;
            _baseInfo.StoreName = StoreName;
            _baseInfo.StoreCode = StoreCode;
            _baseInfo.PosNo = PosNo;
        }


        public void InjectionSystemParameters(string appName, string AppVersion, bool isTestenvironment, string urlKey)
        {
            _baseInfo.AppName = appName;
            _baseInfo.AppVersion = AppVersion;
            // Test mode takes precedence over urlKey when NoticeMSgAsync picks where to send.
            _isTest = isTestenvironment;
            _baseInfo.UrlKey = urlKey;
        }
        private StringBuilder BaseInfo()
        {
            StringBuilder sb = new StringBuilder();
            // The name, version, OS, bitness and MAC lines always appear; the store lines appear
            // only when set.
            sb.AppendLine($"【程序名称】【{_baseInfo.AppName}】");
            sb.AppendLine($"【程序版本】{_baseInfo.AppVersion}");
            sb.AppendLine($"【操作系统】{SysInfoHelper.GetVersionOS()}");
            sb.AppendLine($"【系统位数】{(Environment.Is64BitOperatingSystem ? "64" : "32")}");
            sb.AppendLine($"【Mac地址】{MacAddressHelper.GetMacAddress()}");

            if (!string.IsNullOrWhiteSpace(_baseInfo.MerchantNo)) sb.AppendLine($"【商户号】{_baseInfo.MerchantNo}");
            if (!string.IsNullOrWhiteSpace(_baseInfo.TerminalNo)) sb.AppendLine($"【终端号】{_baseInfo.TerminalNo}");
            if (!string.IsNullOrWhiteSpace(_baseInfo.StoreName)) sb.AppendLine($"【门店名称】{_baseInfo.StoreName}");
            if (!string.IsNullOrWhiteSpace(_baseInfo.StoreCode)) sb.AppendLine($"【门店编码】{_baseInfo.StoreCode}");
            if (!string.IsNullOrWhiteSpace(_baseInfo.PosNo)) sb.AppendLine($"【posNo】{_baseInfo.PosNo}");

            // The TimeSpan format hh shows only the hours within a day, so 1 day 2 h 3 min 4 s
            // since process start prints as 02:03:04.
            sb.AppendLine($"【运行时间】{DateTime.Now - Process.GetCurrentProcess().StartTime:hh\\:mm\\:ss}");
            sb.AppendLine($"【线程数】{Process.GetCurrentProcess().Threads.Count}");

            return sb;
        }

        public async Task NoticeMSgAsync(string msg, bool isAll = true)
        {
            StringBuilder sb = BaseInfo();
            sb.AppendLine(msg);
            // @all is added only outside test mode and when isAll is true. AudioPlay passes false,
            // so its notices mention nobody.
            List<string> mentioned_list = !_isTest && isAll ? new List<string> { "@all" } : new List<string>();
            try
            {
                string jsonData = JsonConvert.SerializeObject(new Model.Diagnosis.Message
                {
                    msgtype = "text",
                    text = new Text
                    {
                        content = sb.ToString(),
                        mentioned_list = mentioned_list

                    }
                });

                // Endpoint choice: test mode uses the test webhook; otherwise a non-empty UrlKey
                // builds one from sendUrlStr; otherwise the default webhook is used.
                string sendUrl = url;
                if (_isTest)
                {
                    sendUrl = url_test;
                }
                else if (!string.IsNullOrEmpty(_baseInfo.UrlKey)) {
                    sendUrl = $"{sendUrlStr}{_baseInfo.UrlKey}";
                }

                // Whatever SendAsync returns is ignored. Only an exception counts as failure, and
                // it is logged under a fixed message.
                await _httpClient.SendAsync(HttpMethod.Post, sendUrl, jsonData, null);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "企业微信通知消息");
            }
        }
    }
}
