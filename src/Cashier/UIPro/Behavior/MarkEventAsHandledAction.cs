using HandyControl.Interactivity;
using System.Windows;

namespace Cashier.UIPro.Behavior;

/// <summary>
/// Behavior defined by triggers and actions. <br />
/// Used for mark event as handled.
/// </summary>
public class MarkEventAsHandledAction : TriggerAction<DependencyObject>
{
    protected override void Invoke(object parameter)
    {
        // Only routed event args are marked. Any other parameter is ignored.
        if (parameter is RoutedEventArgs e)
        {
            e.Handled = true;
        }
    }
}
