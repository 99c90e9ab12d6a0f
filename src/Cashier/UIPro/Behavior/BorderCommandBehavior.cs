using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Cashier.UIPro.Behavior;

/// <summary>
/// Behavior for handling <see cref="Border"/> commands.
/// </summary>
public class BorderCommandBehavior : Behavior<Border>
{
    #region size changed

    /// <summary>
    /// Using a DependencyProperty as the backing store for SizeChangedCommand.  This enables animation, styling, binding, etc...
    /// </summary>
    public static readonly DependencyProperty SizeChangedCommandProperty = DependencyProperty.Register(
        "SizeChangedCommand",
        typeof(ICommand),
        typeof(BorderCommandBehavior));

    /// <summary>
    /// Gets or sets the command to bind to.
    /// </summary>
    public ICommand SizeChangedCommand
    {
        get => (ICommand)GetValue(SizeChangedCommandProperty);
        set => SetValue(SizeChangedCommandProperty, value);
    }

    #endregion

    #region mouse left button down

    /// <summary>
    /// Using a DependencyProperty as the backing store for MouseLeftButtonDownCommand.  This enables animation, styling, binding, etc...
    /// </summary>
    public static readonly DependencyProperty MouseLeftButtonDownCommandProperty =
        DependencyProperty.Register("MouseLeftButtonDownCommand", typeof(ICommand), typeof(BorderCommandBehavior));

    /// <summary>
    /// Gets or sets the command to bind to.
    /// </summary>
    public ICommand MouseLeftButtonDownCommand
    {
        get => (ICommand)GetValue(MouseLeftButtonDownCommandProperty);
        set => SetValue(MouseLeftButtonDownCommandProperty, value);
    }

    #endregion

    #region mouse move

    /// <summary>
    /// Using a DependencyProperty as the backing store for MouseMoveCommand.  This enables animation, styling, binding, etc...
    /// </summary>
    public static readonly DependencyProperty MouseMoveCommandProperty =
        DependencyProperty.Register("MouseMoveCommand", typeof(ICommand), typeof(BorderCommandBehavior));

    /// <summary>
    /// Gets or sets the command to bind to.
    /// </summary>
    public ICommand MouseMoveCommand
    {
        get => (ICommand)GetValue(MouseMoveCommandProperty);
        set => SetValue(MouseMoveCommandProperty, value);
    }

    #endregion

    /// <summary>
    /// Subscribes to three Border events and forwards each one to its bound command. OnDetaching
    /// removes the same handlers so the Border stops calling the commands.
    /// </summary>
    protected override void OnAttached()
    {
        base.OnAttached();

        AssociatedObject.SizeChanged += OnSizeChanged;
        AssociatedObject.MouseLeftButtonDown += OnMouseLeftButtonDown;
        AssociatedObject.MouseMove += OnMouseMove;
    }

    /// <summary>
    /// Called just before the behavior is detached from an <see cref="T:Microsoft.Xaml.Behaviors.IAttachedObject"/>.
    /// </summary>
    protected override void OnDetaching()
    {
        base.OnDetaching();

        AssociatedObject.SizeChanged -= OnSizeChanged;
        AssociatedObject.MouseLeftButtonDown -= OnMouseLeftButtonDown;
        AssociatedObject.MouseMove -= OnMouseMove;
    }

    private void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        // The raw event args are passed to both CanExecute and Execute. An unbound command or
        // CanExecute returning false skips the event without error.
        if (SizeChangedCommand?.CanExecute(e) ?? false) SizeChangedCommand.Execute(e);
    }

    private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Same rule as size changes: the MouseButtonEventArgs is the command parameter and Handled
        // is left untouched.
        if (MouseLeftButtonDownCommand?.CanExecute(e) ?? false) MouseLeftButtonDownCommand.Execute(e);
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        // This fires on every mouse move over the Border, so the bound command runs at pointer
        // rate.
        if (MouseMoveCommand?.CanExecute(e) ?? false) MouseMoveCommand.Execute(e);
    }
}
