/*
 * Sends order requests through MiveDorHttpClient.SendAsync and either returns the raw reply text
 * or deserializes it with Newtonsoft.Json into a response type. On the typed path, a reply that
 * fails to parse is logged, and a failure response is returned instead of an exception.
 */
using Cashier.Common.Http;
using Infrastructure.Interfaces;
using NLog.Fluent;
using Order.Core.Response;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Order.Service.Http
{
    public class HttpRequest
    {
        private readonly ILsLogger _logger;

        public HttpRequest(
            ILsLogger logger
            )
        {
            _logger = logger;
        }

        public async Task<T> RequestAsync<T>(HttpMethod httpMethod, string url, string strJson, Dictionary<string, string> headers = null) where T : OrderResBase, new()
        {
            // The result starts as a failure with a preset message and is kept unless the reply
            // deserializes to a non-null object.
            var res = new T();
            res.Success = false;
            res.Message = "网络异常";
            var replyJson = await MiveDorHttpClient.SendAsync(httpMethod, url, strJson, headers, "");
            try
            {
                var result = Newtonsoft.Json.JsonConvert.DeserializeObject<T>(replyJson);
                if (result != null)
                {
                    res = result;
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error($"商品返回数据解析异常，str={replyJson}", ex);
            }
            return res;
        }

        /// <summary>
        /// Skips parsing and logging, so callers handle the raw reply themselves.
        /// </summary>
        public async Task<string> CustomRequestAsync(HttpMethod httpMethod, string url, string strJson, Dictionary<string, string> headers = null)
        {
            return await MiveDorHttpClient.SendAsync(httpMethod, url, strJson, headers, "");
        }
    }
}
