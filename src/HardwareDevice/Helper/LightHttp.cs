/*
 * Minimal HTTP helper that sends text bodies by POST or PUT and returns only the status code. All
 * calls share one static HttpClient with a 5-second timeout. The synchronous methods block on
 * their async versions. Any exception is turned into ServiceUnavailable, so a network failure
 * cannot be told apart from a real 503 response.
 */
using System.Net;
using System.Net.Http;
using System.Text;

namespace HardwareDevice.Helper;

public static class LightHttp
{
    static readonly HttpClient _client;

    static LightHttp()
    {
        // One client serves every request, and the 5-second timeout applies to each one.
        _client = new()
        {
            Timeout = TimeSpan.FromSeconds(5),
        };
    }

    /// <summary>
    /// POST
    /// </summary>
    /// <param name="url"></param>
    /// <param name="body"></param>
    /// <param name="contentType">content-type，默认为：text/plain</param>
    /// <returns>状态码</returns>
    public static HttpStatusCode Post(string url, string body, string contentType = "text/plain")
    {
        // Blocks the calling thread until the request finishes; PostAsync uses
        // ConfigureAwait(false) so its continuation does not need to return to the caller's
        // context.
        return PostAsync(url, body, contentType).Result;
    }

    /// <summary>
    /// POST
    /// </summary>
    /// <param name="url"></param>
    /// <param name="body"></param>
    /// <param name="contentType">content-type，默认为：text/plain</param>
    /// <returns>状态码</returns>
    public static async Task<HttpStatusCode> PostAsync(string url, string body, string contentType = "text/plain")
    {
        try
        {
            // A null body is sent as empty UTF-8 content with the given content type.
            StringContent content = new(body ?? string.Empty, Encoding.UTF8, contentType);
            HttpResponseMessage response = await _client.PostAsync(url, content).ConfigureAwait(false);
            return response.StatusCode;
        }
        catch (Exception)
        {
            // network error
            return HttpStatusCode.ServiceUnavailable;
        }
    }

    /// <summary>
    /// PUT
    /// </summary>
    /// <param name="url"></param>
    /// <param name="body"></param>
    /// <param name="contentType">content-type，默认为：text/plain</param>
    /// <returns>状态码</returns>
    public static HttpStatusCode Put(string url, string body, string contentType = "text/plain")
    {
        // Blocks on PutAsync in the same way Post blocks on PostAsync.
        return PutAsync(url, body, contentType).Result;
    }

    /// <summary>
    /// PUT
    /// </summary>
    /// <param name="url"></param>
    /// <param name="body"></param>
    /// <param name="contentType">content-type，默认为：text/plain</param>
    /// <returns>状态码</returns>
    public static async Task<HttpStatusCode> PutAsync(string url, string body, string contentType = "text/plain")
    {
        try
        {
            StringContent content = new(body ?? string.Empty, Encoding.UTF8, contentType);

            // PUT is built as an explicit request message and sent with SendAsync, which has the
            // same timeout and error mapping as POST.
            HttpRequestMessage message = new(HttpMethod.Put, url)
            {
                Content = content,
            };

            HttpResponseMessage response = await _client.SendAsync(message).ConfigureAwait(false);
            return response.StatusCode;
        }
        catch (Exception)
        {
            // network error
            return HttpStatusCode.ServiceUnavailable;
        }
    }
}
