// Stand-in for WebApiClientCore: only the members this program calls.
using System.Reflection;

namespace WebApiClientCore
{
    /// <summary>What a response converter sees: the interface method and the HTTP exchange.</summary>
    public class ApiResponseContext
    {
        public ApiResponseContext(ApiActionDescriptor apiAction, HttpContext httpContext)
        {
            ApiAction = apiAction;
            HttpContext = httpContext;
        }

        public ApiActionDescriptor ApiAction { get; }
        public HttpContext HttpContext { get; }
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
