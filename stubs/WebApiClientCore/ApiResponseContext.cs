// Stand-in for WebApiClientCore: only the members this program calls.
using System.Reflection;

namespace WebApiClientCore
{
    /// <summary>What a filter sees before sending: the interface method, the request and the logger.</summary>
    public class ApiRequestContext
    {
        public ApiRequestContext(ApiActionDescriptor apiAction, HttpRequestMessage requestMessage, Microsoft.Extensions.Logging.ILogger logger)
        {
            ApiAction = apiAction;
            RequestMessage = requestMessage;
            Logger = logger;
        }

        public ApiActionDescriptor ApiAction { get; }
        public HttpRequestMessage RequestMessage { get; }
        /// <summary>The interface's logger; null when no ILoggerFactory is registered.</summary>
        public Microsoft.Extensions.Logging.ILogger Logger { get; }
        /// <summary>State a filter keeps from OnRequestAsync to OnResponseAsync of the same call.</summary>
        public IDictionary<object, object> Properties { get; } = new Dictionary<object, object>();
    }

    /// <summary>What a response converter or filter sees: the interface method and the HTTP exchange.</summary>
    public class ApiResponseContext
    {
        public ApiResponseContext(ApiActionDescriptor apiAction, HttpContext httpContext, ApiRequestContext requestContext = null, Exception exception = null)
        {
            ApiAction = apiAction;
            HttpContext = httpContext;
            RequestContext = requestContext;
            Exception = exception;
        }

        public ApiActionDescriptor ApiAction { get; }
        public HttpContext HttpContext { get; }
        public ApiRequestContext RequestContext { get; }
        /// <summary>Set when the send failed; HttpContext.ResponseMessage is then null.</summary>
        public Exception Exception { get; }
    }

    /// <summary>The HTTP exchange of one call.</summary>
    public class HttpContext
    {
        public HttpContext(HttpResponseMessage responseMessage)
        {
            ResponseMessage = responseMessage;
        }

        public HttpResponseMessage ResponseMessage { get; }
    }

    /// <summary>The return of an interface method: Task&lt;T&gt;, whose T is the data type.</summary>
    public class ApiReturnDescriptor
    {
        public ApiReturnDescriptor(Type returnType)
        {
            if (!returnType.IsGenericType || returnType.GetGenericTypeDefinition() != typeof(Task<>))
                throw new NotSupportedException($"Return type {returnType} is not Task<T>");
            ReturnType = returnType;
            DataType = new ApiDataTypeDescriptor(returnType.GetGenericArguments()[0]);
        }

        public Type ReturnType { get; }
        public ApiDataTypeDescriptor DataType { get; }
    }

    public class ApiDataTypeDescriptor
    {
        public ApiDataTypeDescriptor(Type type)
        {
            Type = type;
        }

        public Type Type { get; }
    }

    /// <summary>An interface method, read once from its attributes.</summary>
    public class ApiActionDescriptor
    {
        public ApiActionDescriptor(MethodInfo member)
        {
            Member = member;
            Return = new ApiReturnDescriptor(member.ReturnType);
        }

        public MethodInfo Member { get; }
        public ApiReturnDescriptor Return { get; }
    }
}
