// Stand-in for WebApiClientCore (WebApiClientCore.Internals): only the members this program calls.
using System.Collections.Concurrent;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Net;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;
using WebApiClientCore.Attributes;

namespace WebApiClientCore.Internals
{
    /// <summary>
    /// Implements a declared HTTP interface: each call builds a request from the method's
    /// attributes and arguments, sends it with HttpClient and reads the JSON answer.
    /// A simple-typed argument (string, number, enum, date...) goes into the query string under
    /// its AliasAs name or its own name; a complex argument is sent as the JSON body.
    /// </summary>
    public class HttpApiProxy : DispatchProxy
    {
        private static readonly ConcurrentDictionary<MethodInfo, HttpApiAction> Actions = new();
        private static readonly ConcurrentDictionary<string, CachedResponse> Cache = new();
        private static readonly MethodInfo SendGeneric = typeof(HttpApiProxy).GetMethod(nameof(SendAsync), BindingFlags.NonPublic | BindingFlags.Instance);

        private HttpClient _httpClient;
        private HttpApiOptions _options;
        private ILogger _logger;

        /// <summary>Creates an implementation of THttpApi that sends its requests with httpClient.</summary>
        public static THttpApi Create<THttpApi>(HttpClient httpClient, HttpApiOptions options, ILogger logger = null)
        {
            var api = DispatchProxy.Create<THttpApi, HttpApiProxy>();
            var proxy = (HttpApiProxy)(object)api;
            proxy._httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
            proxy._options = options ?? new HttpApiOptions();
            proxy._logger = logger;
            return api;
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            var action = Actions.GetOrAdd(targetMethod, m => new HttpApiAction(m));
            return action.Send.Invoke(this, new object[] { action, args ?? Array.Empty<object>() });
        }

        private async Task<T> SendAsync<T>(HttpApiAction action, object[] args)
        {
            return (T)await SendCoreAsync(action, args).ConfigureAwait(false);
        }

        private async Task<object> SendCoreAsync(HttpApiAction action, object[] args)
        {
            Validate(action, args);
            using var request = BuildRequest(action, args);
            var body = request.Content == null ? null : await request.Content.ReadAsStringAsync().ConfigureAwait(false);
            var cacheKey = $"{request.Method} {request.RequestUri} {body}";

            var requestContext = new ApiRequestContext(action, request, _logger);
            foreach (var filter in action.Filters)
                await filter.OnRequestAsync(requestContext).ConfigureAwait(false);

            HttpResponseMessage response;
            try
            {
                if (action.CacheExpiration > TimeSpan.Zero && Cache.TryGetValue(cacheKey, out var cached) && cached.Expires > DateTime.UtcNow)
                {
                    response = cached.ToResponse();
                }
                else
                {
                    using var cts = action.Timeout > TimeSpan.Zero ? new CancellationTokenSource(action.Timeout) : new CancellationTokenSource();
                    response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseContentRead, cts.Token).ConfigureAwait(false);
                    if (action.CacheExpiration > TimeSpan.Zero && response.IsSuccessStatusCode)
                    {
                        Cache[cacheKey] = new CachedResponse(response, await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false), DateTime.UtcNow + action.CacheExpiration);
                        foreach (var old in Cache.Where(c => c.Value.Expires <= DateTime.UtcNow).ToList())
                            Cache.TryRemove(old.Key, out _);
                    }
                }
            }
            catch (Exception ex)
            {
                var failed = new ApiResponseContext(action, new HttpContext(null), requestContext, ex);
                foreach (var filter in action.Filters)
                    await filter.OnResponseAsync(failed).ConfigureAwait(false);
                throw;
            }

            using (response)
            {
                var context = new ApiResponseContext(action, new HttpContext(response), requestContext);
                foreach (var filter in action.Filters)
                    await filter.OnResponseAsync(context).ConfigureAwait(false);
                response.EnsureSuccessStatusCode();
                var dataType = action.Return.DataType.Type;
                foreach (var converter in _options.ResponseConverters)
                {
                    var converted = await converter.ConvertAsync(context).ConfigureAwait(false);
                    if (converted != null && dataType.IsInstanceOfType(converted)) return converted;
                }
                var json = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                return JsonConvert.DeserializeObject(json, dataType, _options.JsonSettings);
            }
        }

        private static void Validate(HttpApiAction action, object[] args)
        {
            for (var i = 0; i < action.Parameters.Length; i++)
            {
                var attributes = action.Parameters[i].Validations;
                if (attributes.Length == 0) continue;
                var context = new ValidationContext(args) { MemberName = action.Parameters[i].Name, DisplayName = action.Parameters[i].Name };
                Validator.ValidateValue(args[i], context, attributes);
            }
        }

        private HttpRequestMessage BuildRequest(HttpApiAction action, object[] args)
        {
            var query = new List<string>();
            HttpContent content = null;
            for (var i = 0; i < action.Parameters.Length; i++)
            {
                var parameter = action.Parameters[i];
                var value = args[i];
                if (parameter.IsSimple)
                {
                    if (value != null)
                        query.Add(Uri.EscapeDataString(parameter.Name) + "=" + Uri.EscapeDataString(FormatValue(value)));
                }
                else
                {
                    content = new StringContent(JsonConvert.SerializeObject(value, _options.JsonSettings), Encoding.UTF8);
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/json") { CharSet = "utf-8" };
                }
            }

            var path = action.Path;
            if (query.Count > 0)
                path += (path.Contains('?') ? "&" : "?") + string.Join("&", query);

            var host = _options.HttpHost ?? _httpClient.BaseAddress;
            var uri = host == null ? new Uri(path, UriKind.RelativeOrAbsolute) : new Uri(host, path);
            return new HttpRequestMessage(action.Method, uri) { Content = content };
        }

        private static string FormatValue(object value) => value switch
        {
            bool b => b ? "true" : "false",
            DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
            IFormattable f => f.ToString(null, CultureInfo.InvariantCulture),
            _ => value.ToString()
        };

        /// <summary>An interface method with its attributes read.</summary>
        private sealed class HttpApiAction : ApiActionDescriptor
        {
            public HttpApiAction(MethodInfo method) : base(method)
            {
                var http = method.GetCustomAttribute<HttpMethodAttribute>()
                    ?? throw new NotSupportedException($"{method.DeclaringType}.{method.Name} has no [HttpGet]/[HttpPost]");
                Method = http.Method;
                Path = http.Path ?? "";
                Timeout = (method.GetCustomAttribute<TimeoutAttribute>() ?? method.DeclaringType.GetCustomAttribute<TimeoutAttribute>())?.Timeout ?? TimeSpan.Zero;
                Filters = method.DeclaringType.GetCustomAttributes<ApiFilterAttribute>().Concat(method.GetCustomAttributes<ApiFilterAttribute>()).ToArray();
                CacheExpiration = method.GetCustomAttribute<ApiCacheAttribute>()?.GetExpiration() ?? TimeSpan.Zero;
                Parameters = method.GetParameters().Select(p => new Parameter(p)).ToArray();
                Send = SendGeneric.MakeGenericMethod(Return.DataType.Type);
            }

            public HttpMethod Method { get; }
            public string Path { get; }
            public TimeSpan Timeout { get; }
            public ApiFilterAttribute[] Filters { get; }
            public TimeSpan CacheExpiration { get; }
            public Parameter[] Parameters { get; }
            public MethodInfo Send { get; }
        }

        private sealed class Parameter
        {
            public Parameter(ParameterInfo parameter)
            {
                Name = parameter.GetCustomAttribute<AliasAsAttribute>()?.Name ?? parameter.Name;
                Validations = parameter.GetCustomAttributes<ValidationAttribute>().ToArray();
                var type = Nullable.GetUnderlyingType(parameter.ParameterType) ?? parameter.ParameterType;
                IsSimple = type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                    || type == typeof(DateTime) || type == typeof(DateTimeOffset) || type == typeof(Guid);
            }

            public string Name { get; }
            public ValidationAttribute[] Validations { get; }
            public bool IsSimple { get; }
        }

        private sealed class CachedResponse
        {
            private readonly HttpStatusCode _status;
            private readonly byte[] _body;
            private readonly MediaTypeHeaderValue _contentType;

            public CachedResponse(HttpResponseMessage response, byte[] body, DateTime expires)
            {
                _status = response.StatusCode;
                _body = body;
                _contentType = response.Content.Headers.ContentType;
                Expires = expires;
            }

            public DateTime Expires { get; }

            public HttpResponseMessage ToResponse()
            {
                var content = new ByteArrayContent(_body);
                content.Headers.ContentType = _contentType;
                return new HttpResponseMessage(_status) { Content = content };
            }
        }
    }
}
