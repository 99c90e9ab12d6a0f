// Stand-in for WebApiClientCore (WebApiClientCore.Attributes): only the members this program calls.
namespace WebApiClientCore.Attributes
{
    /// <summary>The HTTP method and the path (relative to the host) of an interface method.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public abstract class HttpMethodAttribute : Attribute
    {
        protected HttpMethodAttribute(HttpMethod method, string path)
        {
            Method = method;
            Path = path;
        }

        public HttpMethod Method { get; }
        public string Path { get; }
    }

    /// <summary>Sends a GET request to the path.</summary>
    public class HttpGetAttribute : HttpMethodAttribute
    {
        public HttpGetAttribute(string path) : base(HttpMethod.Get, path)
        {
        }
    }

    /// <summary>Sends a POST request to the path.</summary>
    public class HttpPostAttribute : HttpMethodAttribute
    {
        public HttpPostAttribute(string path) : base(HttpMethod.Post, path)
        {
        }
    }
}
