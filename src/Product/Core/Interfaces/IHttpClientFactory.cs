/*
 * Contract that supplies HttpClient instances, either plain or after a caller-supplied configure
 * callback.
 */
using System;
using System.Net.Http;

namespace Product.Core.Interfaces
{
    public interface IHttpClientFactory
    {
        HttpClient CreateClient();
        HttpClient CreateClient(Action<HttpClient> configure);

    }
}
