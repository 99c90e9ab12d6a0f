// Stand-in for HandyControl.Interactivity.TriggerAction<T>: base of actions a trigger runs with the event's argument.
using System.Windows;

namespace HandyControl.Interactivity;

public abstract class TriggerAction<T> : DependencyObject where T : DependencyObject
{
    /// <summary>Runs the action; <paramref name="parameter"/> is the triggering event's argument.</summary>
    protected abstract void Invoke(object parameter);
}
