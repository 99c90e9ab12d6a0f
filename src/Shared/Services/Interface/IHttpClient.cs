/*
 * Abstracts HTTP access: expose the HttpClient, send a built request, or send by method and URL
 * with optional body and headers, getting text back.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Shared.Services.Interface
{
    public interface IHttpClient
    {
        HttpClient GetHttpClient();

        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);
        Task<string> SendAsync(HttpMethod httpMethod, string url, object? content = null, Dictionary<string, string>? headers = null, string originReqbody = "");
    }
}
