// Stand-in for WebApiClientCore (WebApiClientCore.Attributes): only the members this program calls.
namespace WebApiClientCore.Attributes
{
    /// <summary>Cancels the request when no answer came within the time, in milliseconds.</summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Interface, AllowMultiple = false)]
    public class TimeoutAttribute : Attribute
    {
        public TimeoutAttribute(double timeout)
        {
        }
    }
}
