/*
 * Wraps MiveDorHttpClient.SendAsync, returning either the raw response text or that text
 * deserialized into a ProductResBase-derived type.
 */
using Cashier.Common.Http;
using Infrastructure.Interfaces;
using Newtonsoft.Json;
using Product.Model.Response;
using System.Net.Http;

namespace Product.Service.Http;

public class HttpRequest
{
    private readonly ILsLogger _logger;

    public HttpRequest(ILsLogger logger)
    {
        _logger = logger;
    }

    public async Task<T> RequestAsync<T>(HttpMethod httpMethod, string url, string strJson,
        Dictionary<string, string> headers = null) where T : ProductResBase, new()
    {
        // The preset failure response is returned when the body parses to null or fails to parse;
        // invalid JSON, for example, logs the raw text and yields Success false with the
        // network-error message.
        var response = new T();
        response.Success = false;
        response.Message = "网络异常";

        // Exceptions from the send itself are outside the try below and reach the caller.
        var result = await MiveDorHttpClient.SendAsync(httpMethod, url, strJson, headers, "");
        try
        {
            var parsed = JsonConvert.DeserializeObject<T>(result);
            if (parsed != null)
            {
                response = parsed;
            }
        }
        catch (Exception e)
        {
            _logger.Error("商品返回数据解析异常，str=" + result, e);
        }

        return response;
    }

    public async Task<string> CustomRequestAsync(HttpMethod httpMethod, string url, string strJson,
        Dictionary<string, string> headers = null)
    {
        return await MiveDorHttpClient.SendAsync(httpMethod, url, strJson, headers, "");
    }
}
