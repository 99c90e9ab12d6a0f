/*
 * Attached properties that move focus to an element once when FocusOnTrue turns true, optionally
 * after FocusDelay milliseconds. The change callback reads the delay, waits for it, queues the
 * focus call at Input priority, and then clears FocusOnTrue so that setting it true again raises
 * the callback again.
 */
using System.Windows;
using System.Windows.Threading;

namespace Product.Main.Behavior;

public static class FocusHelper
{
    public static readonly DependencyProperty FocusOnTrueProperty =
        DependencyProperty.RegisterAttached(
            "FocusOnTrue",
            typeof(bool),
            typeof(FocusHelper),
            new PropertyMetadata(false, OnFocusOnTrueChanged));

    /// <summary>
    /// Delay in milliseconds, read only when FocusOnTrue turns true; zero or a negative value means
    /// no wait.
    /// </summary>
    public static readonly DependencyProperty FocusDelayProperty =
        DependencyProperty.RegisterAttached(
            "FocusDelay",
            typeof(int),
            typeof(FocusHelper),
            new PropertyMetadata(0));


    [AttachedPropertyBrowsableForType(typeof(UIElement))]
    public static bool GetFocusOnTrue(DependencyObject obj)
    {
        return (bool)obj.GetValue(FocusOnTrueProperty);
    }
    public static void SetFocusOnTrue(DependencyObject obj, bool value)
    {
        obj.SetValue(FocusOnTrueProperty, value);
    }
    [AttachedPropertyBrowsableForType(typeof(UIElement))]
    public static int GetFocusDelay(DependencyObject obj)
    {
        return (int)obj.GetValue(FocusDelayProperty);
    }
    public static void SetFocusDelay(DependencyObject obj, int value)
    {
        obj.SetValue(FocusDelayProperty, value);
    }

    private static async void OnFocusOnTrueChanged(
    DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Only a change to true does any work; the resets to false below re-enter this callback
        // and fall through here.
        if ((bool)e.NewValue)
        {
            if (d is not FrameworkElement element)
            {
                // Elements that cannot be focused get the flag cleared at once, so the request is
                // dropped.
                SetFocusOnTrue(d, false);
                return;
            }

            int delay = FocusHelper.GetFocusDelay(d);
            if (delay > 0) await System.Threading.Tasks.Task.Delay(delay);
            element.Dispatcher.BeginInvoke(DispatcherPriority.Input, () =>
            {
                // Focus is attempted only on a loaded, enabled, visible element; otherwise the
                // request is dropped and not retried.
                if (element.IsLoaded && element.IsEnabled && element.Visibility == Visibility.Visible)
                {
                    element.Focus();
                    System.Windows.Input.Keyboard.Focus(element);
                }
                // Cleared whether or not focus was set, because setting a dependency property to
                // the value it already holds raises no change callback.
                FocusHelper.SetFocusOnTrue(d, false);
            });
        }
    }
}
