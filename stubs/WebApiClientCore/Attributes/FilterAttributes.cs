// Stand-in for WebApiClientCore (WebApiClientCore.Attributes): only the members this program calls.
namespace WebApiClientCore.Attributes
{
    /// <summary>
    /// A filter run around each request of the method, or of every method of the interface, it
    /// marks: OnRequestAsync before sending, OnResponseAsync after the answer (or after the send
    /// failed, with Exception set).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Interface, AllowMultiple = true)]
    public abstract class ApiFilterAttribute : Attribute
    {
        public virtual Task OnRequestAsync(ApiRequestContext context) => Task.CompletedTask;

        public virtual Task OnResponseAsync(ApiResponseContext context) => Task.CompletedTask;
    }

    /// <summary>
    /// Answers a repeat of the same request (method, URL and body) from the last successful
    /// response until GetExpiration() has passed.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public abstract class ApiCacheAttribute : Attribute
    {
        public abstract TimeSpan GetExpiration();
    }
}
