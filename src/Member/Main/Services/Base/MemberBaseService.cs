/*
 * Base for member services that posts a JSON body with headers to a URL and turns the reply text
 * into the requested type. Any exception from sending or parsing is logged with the URL and
 * becomes default(T). Callers therefore get null for reference types instead of an exception.
 */
#pragma warning disable CS8603 // 可能返回 null 引用。
#pragma warning disable CS8604 // 引用类型参数可能为 null。
using System.Net.Http;
using Cashier.Common.Http;
using Infrastructure.Interfaces;

namespace Member.Main.Services.Base
{
    public class MemberBaseService
    {
        /// <summary>
        /// Public so that derived services can log directly, as MemberService does for failed
        /// payments.
        /// </summary>
        public readonly ILsLogger _logger;
        public MemberBaseService(ILsLogger logger)
        {
            _logger = logger;
        }


        /// <summary>
        /// 发送协程请求  使用新的http 支持http2协议，兼容网关调用
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="url"></param>
        /// <param name="requestJson"></param>
        /// <param name="headers"></param>
        /// <param name="isShowLoading"></param>
        /// <returns></returns>
        public async Task<T> SendPostRequestAsync<T>(string url, string requestJson, Dictionary<string, string> headers, bool isShowLoading = false) where T : new()
        {
            try
            {
                var strResult = await MiveDorHttpClient.SendInternalAsync(HttpMethod.Post, url, requestJson, headers);
                return strResult.GetObject<T>();
            }
            catch (Exception e)
            {
                _logger.Error(e, url + "调用错误");
                return default(T);
            }
        }
    }
}
