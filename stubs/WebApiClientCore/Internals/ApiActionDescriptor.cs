// Stand-in for WebApiClientCore (WebApiClientCore.Internals, the namespace the response converter imports): only the members this program calls.
namespace WebApiClientCore.Internals
{
    /// <summary>An interface method, as a response converter sees it.</summary>
    public class ApiActionDescriptor
    {
        public ApiReturnDescriptor Return { get; }
    }

    /// <summary>The return of an interface method: Task&lt;T&gt;, whose T is the data type.</summary>
    public class ApiReturnDescriptor
    {
        public ApiDataTypeDescriptor DataType { get; }
    }

    public class ApiDataTypeDescriptor
    {
        public Type Type { get; }
    }
}
