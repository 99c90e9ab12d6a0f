// Stand-in for WebApiClientCore: only the members this program calls.
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using WebApiClientCore;
using WebApiClientCore.Internals;

namespace Microsoft.Extensions.DependencyInjection
{
    public static class HttpApiExtensions
    {
        /// <summary>
        /// Registers THttpApi (an interface) as a transient service whose methods send HTTP
        /// requests through a named HttpClient from IHttpClientFactory.
        /// </summary>
        public static IHttpClientBuilder AddHttpApi<THttpApi>(this IServiceCollection services, Action<HttpApiOptions> configureOptions = null)
            where THttpApi : class
        {
            var name = typeof(THttpApi).FullName;
            services.AddTransient(provider =>
            {
                var options = new HttpApiOptions();
                configureOptions?.Invoke(options);
                var httpClient = provider.GetRequiredService<IHttpClientFactory>().CreateClient(name);
                var logger = provider.GetService<ILoggerFactory>()?.CreateLogger(name);
                return HttpApiProxy.Create<THttpApi>(httpClient, options, logger);
            });
            return services.AddHttpClient(name);
        }
    }
}
