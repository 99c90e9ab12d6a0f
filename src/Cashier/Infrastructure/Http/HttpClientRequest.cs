using Cashier.Common.Http;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Cashier.Infrastructure.Http
{
    /// <summary>
    /// Sends a request through MiveDorHttpClient and reads the JSON reply as T. An empty reply
    /// (offline or failed) gives default(T).
    /// </summary>
    public static class HttpClientRequest
    {
        public static async Task<T> RequestAsync<T>(HttpMethod httpMethod, string url, string body, Dictionary<string, string> headers = null)
        {
            var response = await MiveDorHttpClient.SendAsync(httpMethod, url, string.IsNullOrEmpty(body) ? null : body, headers);
            return JsonConvert.DeserializeObject<T>(response);
        }
    }
}
