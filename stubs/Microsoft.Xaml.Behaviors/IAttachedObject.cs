// Stand-in for Microsoft.Xaml.Behaviors.Wpf: only the members this program uses.
using System.Windows;

namespace Microsoft.Xaml.Behaviors
{
    /// <summary>An object that can be attached to one DependencyObject at a time.</summary>
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }
    }
}
