/*
 * Supplies OEM branding settings by combining a local cache, stored under the OemConfig key, with
 * a configuration file fetched from OSS. GetLocalOemInfo reads that cache and uses it only when it
 * was saved for the current merchant. GetOemInfo starts from that result and, for OEM channel
 * builds whose user has an oemCode, downloads the remote file. It refreshes the cache when the
 * ETag or the merchant number has changed. ParseOemInfo turns the downloaded text into an OemInfo
 * and tolerates JSON that was encoded as a string. Both public methods set OemParameters.AppName
 * whenever they adopt a configuration.
 */
using Cashier.Common;
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Http;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Model.OEM;
using Cashier.Service.Sys;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NLog;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace Cashier.Service.OEM
{
    public class OemService
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Acts as a key/value store; the OemConfig entry holds a serialized OemInfoLocalCache with
        /// an ETag, a merchant number and the last parsed info.
        /// </summary>
        private readonly DictionaryService _dictionaryService = new DictionaryService();

        /// <summary>
        /// 获取最新的OEM设置
        /// </summary>
        /// <returns></returns>
        public async Task<OemInfo> GetOemInfo()
        {
            var resOemInfo = GetLocalOemInfo();
            // Non-OEM channels and users without an oemCode never touch the network and get the
            // cached result, or an empty one.
            if (GlobalData.Instance.CurAppType != global::Infrastructure.Enums.AppChannelType.Oem || string.IsNullOrEmpty(Global.UserInfo?.oemCode))
            {
                //资源商不需要查询OEM服务端配置设置
                return resOemInfo;
            }
            try
            {
                // 拼接URL，基于OSS的 oem/{oemCode}/cashierConfig.json
                string urlPath = UrlHelper.CreateUrl(OemParameters.Instance.OSSPath, "oem");
                // Example: the three CreateUrl calls turn the OSS base path into
                // base/oem/{oemCode}/cashierConfig.json.
                urlPath = UrlHelper.CreateUrl(urlPath, Global.UserInfo?.oemCode);
                urlPath = UrlHelper.CreateUrl(urlPath, "cashierConfig.json");

                (string oemInfoStr, var header) = await MiveDorHttpClient.SendReturnHeadAsync(HttpMethod.Get, urlPath, null);

                //本地配置数据
                var oemSetting = _dictionaryService.GetConfigValue("OemConfig");
                var oemInfoLocalCache = new OemInfoLocalCache();
                if (!string.IsNullOrEmpty(oemSetting))
                {
                    // A stored cache replaces the new empty object; with nothing stored, the empty
                    // object supplies the ETag and merchant values compared below.
                    oemInfoLocalCache = oemSetting.ToObject<OemInfoLocalCache>();
                }

                //提取响应头的 ETag
                string eTag = "";
                if (header != null)
                {
                    // When no header matches, FirstOrDefault returns a default pair whose Key is
                    // null, and the next check filters that out. The name match ignores case, so
                    // etag and ETag both count.
                    var etagHeader = header.FirstOrDefault(x => string.Equals(x.Key, "ETag", StringComparison.OrdinalIgnoreCase));
                    if (!string.IsNullOrEmpty(etagHeader.Key))
                    {
                        eTag = etagHeader.Value?.FirstOrDefault() ?? "";
                    }
                }
                //如果ETag或商户号与本地不一致则重新请求配置
                if (oemInfoLocalCache.ETag != eTag || oemInfoLocalCache.MerchantNo != Global.UserInfo?.merchantNo)
                {
                    (oemInfoStr, header) = await MiveDorHttpClient.SendReturnHeadAsync(HttpMethod.Get, urlPath, null);

                    // 保存本地记录供下次启动对比ETag
                    oemInfoLocalCache.ETag = eTag;

                    //解析Json
                    if (!string.IsNullOrEmpty(oemInfoStr))
                    {
                        // The body parsed here comes from the second request, while the ETag saved
                        // just above was read from the first response.
                        var oemInfoRes = ParseOemInfo(oemInfoStr);
                        if (oemInfoRes?.data != null)
                        {
                            // Cache and result are replaced only when parsing yields data.
                            // Otherwise the old cached Info stays, but the new ETag and merchant
                            // number are still saved, so an unchanged ETag will not trigger
                            // another download.
                            oemInfoLocalCache.Info = oemInfoRes;
                            resOemInfo = oemInfoRes;
                            OemParameters.AppName = oemInfoRes.data?.name;
                        }
                    }
                    oemInfoLocalCache.MerchantNo = Global.UserInfo?.merchantNo;
                    // Once this is saved, a later call with the same ETag and merchant skips the
                    // refresh and relies on GetLocalOemInfo.
                    _dictionaryService.SaveConfig("OemConfig", oemInfoLocalCache.ToJson());
                }
            }
            catch (Exception ex)
            {
                // Network, cache and storage errors are logged and swallowed. The caller still
                // gets the local result, or the freshly parsed one if the error came after it was
                // assigned.
                _logger.Error(ex, "获取服务端OEM设置出错");
            }

            return resOemInfo;
        }

        /// <summary>
        /// 获取本地缓存的最新的OEM设置
        /// </summary>
        /// <returns></returns>
        public OemInfo GetLocalOemInfo()
        {
            // Non-OEM channels get a new, empty OemInfo rather than null.
            var resOemInfo = new OemInfo();
            if (GlobalData.Instance.CurAppType != global::Infrastructure.Enums.AppChannelType.Oem)
            {
                return resOemInfo;
            }
            var oemSetting = _dictionaryService.GetConfigValue("OemConfig");
            if (!string.IsNullOrEmpty(oemSetting))
            {
                var oemInfoLocalCache = oemSetting.ToObject<OemInfoLocalCache>();
                // A cache saved for another merchant is ignored, which leaves the empty OemInfo in
                // place and AppName unchanged.
                if (oemInfoLocalCache != null && oemInfoLocalCache.MerchantNo == Global.UserInfo?.merchantNo)
                {
                    // If the cache holds no Info, this returns null and sets AppName to null.
                    resOemInfo = oemInfoLocalCache?.Info;
                    OemParameters.AppName = resOemInfo?.data?.name;
                }
            }
            return resOemInfo;
        }

        /// <summary>
        /// 解析OEM配置JSON字符串
        /// 处理嵌套的JSON编码问题（data字段可能是一个JSON字符串）
        /// </summary>
        /// <param name="response">原始JSON字符串</param>
        /// <returns>解析后的OemInfo对象</returns>
        private OemInfo ParseOemInfo(string response)
        {
            try
            {
                if (string.IsNullOrWhiteSpace(response))
                {
                    return null;
                }

                JToken parsedToken = JToken.Parse(response);

                // Handles a response that is itself a JSON string literal: the string is unwrapped
                // once and its text is parsed again as JSON.
                if (parsedToken.Type == JTokenType.String)
                {
                    string innerJson = parsedToken.Value<string>();
                    if (string.IsNullOrWhiteSpace(innerJson))
                    {
                        return null;
                    }
                    parsedToken = JToken.Parse(innerJson);
                }

                // Arrays, numbers and other roots that are not objects cannot map to OemInfo, so
                // they give null.
                if (!(parsedToken is JObject rootObject))
                {
                    return null;
                }

                var dataToken = rootObject["data"];
                if (dataToken != null && dataToken.Type == JTokenType.String)
                {
                    string dataInnerJson = dataToken.Value<string>();
                    if (!string.IsNullOrWhiteSpace(dataInnerJson))
                    {
                        var trimmed = dataInnerJson.TrimStart();
                        // Only text that looks like an object or array is re-parsed. For example,
                        // {"data":"{\"name\":\"A\"}"} becomes {"data":{"name":"A"}}, while a plain
                        // string value such as "abc" is left as it is.
                        if (trimmed.StartsWith("{") || trimmed.StartsWith("["))
                        {
                            rootObject["data"] = JToken.Parse(dataInnerJson);
                        }
                    }
                }

                return rootObject.ToObject<OemInfo>();
            }
            catch (Exception ex)
            {
                // Malformed JSON at either level, or a failed mapping to OemInfo, ends here with
                // null, which GetOemInfo treats as no new data.
                _logger.Error(ex, "解析OEM配置JSON失败");
                return null;
            }
        }
    }
}
