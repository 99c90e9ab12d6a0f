/*
 * Declares a shared routed command named Clear, owned by ControlCommands.
 */
using System.Windows.Input;

namespace Cashier.UIPro;

public class ControlCommands
{
    public static RoutedCommand Clear { get; } = new(nameof(Clear), typeof(ControlCommands));

    public ControlCommands()
    {
    }
}
