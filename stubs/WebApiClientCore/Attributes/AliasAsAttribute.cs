// Stand-in for WebApiClientCore (WebApiClientCore.Attributes): only the members this program calls.
namespace WebApiClientCore.Attributes
{
    /// <summary>The name a parameter goes out under (its query key), instead of the parameter's own name.</summary>
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false)]
    public class AliasAsAttribute : Attribute
    {
        public AliasAsAttribute(string name)
        {
        }
    }
}
