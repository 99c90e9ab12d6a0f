/*
 * Supplies clients: the parameterless overload returns MiveDorHttpClient.HttpClient, while the
 * configuring overload builds a new client on each call.
 */
using Cashier.Common.Http;
using System.Net.Http;
using IHttpClientFactory = Product.Core.Interfaces.IHttpClientFactory;
using Product.Core.Interfaces;

namespace Product.Service.Http;

public class HttpClientFactory : IHttpClientFactory
{
    public HttpClient CreateClient()
    {
        return MiveDorHttpClient.HttpClient;
    }

    public HttpClient CreateClient(Action<HttpClient> configure)
    {
        HttpClient httpClient = new HttpClient();
        configure.Invoke(httpClient);
        return httpClient;
    }
}
