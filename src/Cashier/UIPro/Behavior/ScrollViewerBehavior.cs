/*
 * Runs the bound LoadMoreCommand when the attached ScrollViewer reaches the exact bottom of its
 * content, and lets callers pause and resume that check through two public methods.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Cashier.UIPro.Behavior;
#pragma warning disable CS8601 // 引用类型赋值可能为 null。
public class ScrollViewerBehavior : Microsoft.Xaml.Behaviors.Behavior<ScrollViewer>
{
    public static readonly DependencyProperty LoadMoreCommandProperty = DependencyProperty.Register(nameof(LoadMoreCommand),
        typeof(ICommand),
        typeof(ScrollViewerBehavior), new(default(ICommand)));

    /// <summary>
    /// Starts as true, so scroll changes are handled as soon as the behavior is attached, until
    /// DisableScrollHandling is called.
    /// </summary>
    private bool isHandlingScrollChanged = true;

    public ICommand LoadMoreCommand
    {
        get => (ICommand)GetValue(LoadMoreCommandProperty);
        set => SetValue(LoadMoreCommandProperty, value);
    }

    protected override void OnAttached()
    {
        base.OnAttached();

        AssociatedObject.ScrollChanged += OnScrollChanged;
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();

        AssociatedObject.ScrollChanged -= OnScrollChanged;
    }
    private void OnScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        if (!isHandlingScrollChanged)
        {
            return;
        }

        // This needs an exact match, not a margin. When the content fits the viewport, both values
        // are 0, so every ScrollChanged, such as a resize, runs the command.
        if (AssociatedObject.VerticalOffset == AssociatedObject.ScrollableHeight
           && LoadMoreCommand != null && LoadMoreCommand.CanExecute(null))
        {
            LoadMoreCommand.Execute(null);
        }
    }
    /// <summary>
    /// Only sets a flag. Events that arrive while it is off are dropped, not queued.
    /// </summary>
    public void DisableScrollHandling()
    {
        isHandlingScrollChanged = false;
    }
    public void EnableScrollHandling()
    {
        isHandlingScrollChanged = true;
    }
}
#pragma warning restore CS8601 // 引用类型赋值可能为 null。
