// Stand-in for WebApiClientCore (WebApiClientCore.Attributes): only the members this program calls.
// LogFilter, TraceFilter and Cached are the names the program's interfaces use; they do the work of
// the library's logging filter, a trace around the request, and its response cache.
using Microsoft.Extensions.Logging;

namespace WebApiClientCore.Attributes
{
    /// <summary>Logs each request and its response (status and body) at the given level.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Interface, AllowMultiple = false)]
    public class LogFilterAttribute : Attribute
    {
        public LogFilterAttribute(LogLevel logLevel)
        {
            LogLevel = logLevel;
        }

        public LogLevel LogLevel { get; }
    }

    /// <summary>Runs the request inside a System.Diagnostics Activity of this name and logs how long it took.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class TraceFilterAttribute : Attribute
    {
        public string Name { get; set; }
    }

    /// <summary>
    /// Answers a repeat of the same request (method, URL and body) from the last successful
    /// response for Expiration milliseconds.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
    public class CachedAttribute : Attribute
    {
        public double Expiration { get; set; }
    }
}
