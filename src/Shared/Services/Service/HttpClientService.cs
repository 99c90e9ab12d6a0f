/*
 * Sends HTTP requests through one static HttpClient shared by every instance, either passing a
 * prepared request through or building one from method, URL, optional body and headers.
 */
using Newtonsoft.Json;
using Shared.Services.Interface;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace Shared.Services.Service
{
    /// <summary>
    /// HTTP behind IHttpClient: one shared HttpClient. A string body is sent as it is, any other
    /// object as its JSON; the answer comes back as text.
    /// </summary>
    public class HttpClientService : IHttpClient
    {
        private static readonly HttpClient _client = new HttpClient();

        public HttpClient GetHttpClient() => _client;

        public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request) => _client.SendAsync(request);

        public async Task<string> SendAsync(HttpMethod httpMethod, string url, object content = null, Dictionary<string, string> headers = null, string originReqbody = "")
        {
            using var request = new HttpRequestMessage(httpMethod, url);
            if (content != null)
            {
                string body = content as string ?? JsonConvert.SerializeObject(content);
                // The content type is application/json even when a plain string body is sent.
                request.Content = new StringContent(body, Encoding.UTF8, "application/json");
            }
            if (headers != null)
            {
                foreach (var header in headers)
                {
                    // Because the return value is ignored, any header this collection refuses,
                    // such as a content header like Content-Type, is dropped without notice.
                    request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }
            using var response = await _client.SendAsync(request);
            // The status code is not checked, so error responses also return their body text.
            return await response.Content.ReadAsStringAsync();
        }
    }
}
