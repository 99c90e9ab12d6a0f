// Stand-in for WebApiClientCore: only the members this program calls.
using WebApiClientCore.Internals;

namespace WebApiClientCore
{
    /// <summary>What a filter sees before sending: the request and the logger.</summary>
    public class ApiRequestContext
    {
        public HttpRequestMessage RequestMessage { get; }
        /// <summary>The interface's logger; null when no ILoggerFactory is registered.</summary>
        public Microsoft.Extensions.Logging.ILogger Logger { get; }
        /// <summary>State a filter keeps from OnRequestAsync to OnResponseAsync of the same call.</summary>
        public IDictionary<object, object> Properties { get; } = new Dictionary<object, object>();
    }

    /// <summary>What a response converter or filter sees: the interface method and the HTTP exchange.</summary>
    public class ApiResponseContext
    {
        public ApiActionDescriptor ApiAction { get; }
        public HttpContext HttpContext { get; }
        public ApiRequestContext RequestContext { get; }
        /// <summary>Set when the send failed; HttpContext.ResponseMessage is then null.</summary>
        public Exception Exception { get; }
    }

    /// <summary>The HTTP exchange of one call.</summary>
    public class HttpContext
    {
        public HttpResponseMessage ResponseMessage { get; }
    }
}
