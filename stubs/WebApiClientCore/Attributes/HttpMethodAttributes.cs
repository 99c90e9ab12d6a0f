// Stand-in for WebApiClientCore (WebApiClientCore.Attributes): only the members this program calls.
namespace WebApiClientCore.Attributes
{
    /// <summary>Sends a GET request to the path (relative to the host).</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class HttpGetAttribute : Attribute
    {
        public HttpGetAttribute(string path)
        {
        }
    }

    /// <summary>Sends a POST request to the path (relative to the host).</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public class HttpPostAttribute : Attribute
    {
        public HttpPostAttribute(string path)
        {
        }
    }
}
