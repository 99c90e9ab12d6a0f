// Stand-in for Prism (Prism.Core): only the members this program calls.
namespace Prism.Navigation
{
    /// <summary>A view or view model told when its view is removed from a region.</summary>
    public interface IDestructible
    {
        void Destroy();
    }
}
