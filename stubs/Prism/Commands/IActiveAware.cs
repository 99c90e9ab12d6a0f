// Stand-in for Prism (Prism.Core): only the members this program calls.
namespace Prism
{
    /// <summary>An object that can be switched active or inactive (DelegateCommand.IsActive).</summary>
    public interface IActiveAware
    {
        bool IsActive { get; set; }

        event EventHandler IsActiveChanged;
    }
}
