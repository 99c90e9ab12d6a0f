/*
 * Forwards KeyDown, KeyUp, MouseLeftButtonUp and MouseMove on any UIElement to bound commands. The
 * event args are passed as the command parameter, so the command can read the key or position and
 * set Handled.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Cashier.UIPro.Behavior;
#pragma warning disable CS8601 // 引用类型赋值可能为 null。
#pragma warning disable CS8622 // 参数类型中引用类型的为Null性与目标委托不匹配(可能是由于为Null性特性)。
public class UIElementHandlerBehavior : Behavior<UIElement>
{
    /// <summary>
    /// Registered without metadata, so each command property defaults to null and its event is
    /// ignored until bound.
    /// </summary>
    public static readonly DependencyProperty KeyDownCommandProperty = DependencyProperty.Register(nameof(KeyDownCommand), typeof(ICommand), typeof(UIElementHandlerBehavior));

    public static readonly DependencyProperty KeyUpCommandProperty = DependencyProperty.Register(nameof(KeyUpCommand), typeof(ICommand), typeof(UIElementHandlerBehavior));

    public static readonly DependencyProperty MouseLeftButtonUpCommandProperty = DependencyProperty.Register(nameof(MouseLeftButtonUpCommand), typeof(ICommand), typeof(UIElementHandlerBehavior));


    public static readonly DependencyProperty MouseMoveCommandProperty = DependencyProperty.Register(nameof(MouseMoveCommand), typeof(ICommand), typeof(UIElementHandlerBehavior));
    public ICommand KeyDownCommand
    {
        get => (ICommand)GetValue(KeyDownCommandProperty);
        set => SetValue(KeyDownCommandProperty, value);
    }
    public ICommand KeyUpCommand
    {
        get => (ICommand)GetValue(KeyUpCommandProperty);
        set => SetValue(KeyUpCommandProperty, value);
    }
    public ICommand MouseLeftButtonUpCommand
    {
        get => (ICommand)GetValue(MouseLeftButtonUpCommandProperty);
        set => SetValue(MouseLeftButtonUpCommandProperty, value);
    }

    public ICommand MouseMoveCommand
    {
        get => (ICommand)GetValue(MouseMoveCommandProperty);
        set => SetValue(MouseMoveCommandProperty, value);
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        var target = AssociatedObject;
        if (target != null)
        {
            target.KeyDown += OnKeyDown;
            target.KeyUp += OnKeyUp;
            target.MouseLeftButtonUp += OnMouseLeftButtonUp;
            // MouseMove fires for every pointer move, so its command's CanExecute and Execute run
            // very often.
            target.MouseMove += OnMouseMove;
        }
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();
        var target = AssociatedObject;
        if (target != null)
        {
            target.KeyDown -= OnKeyDown;
            target.KeyUp -= OnKeyUp;
            target.MouseLeftButtonUp -= OnMouseLeftButtonUp;
            target.MouseMove -= OnMouseMove;
        }
    }

    private void OnKeyDown(object sender, KeyEventArgs e)
    {
        // A null command makes the expression false. Execute runs only when CanExecute returns
        // true for the same args.
        if (KeyDownCommand?.CanExecute(e) ?? false)
        {
            KeyDownCommand.Execute(e);
        }
    }

    private void OnKeyUp(object sender, KeyEventArgs e)
    {
        if (KeyUpCommand?.CanExecute(e) ?? false)
        {
            KeyUpCommand.Execute(e);
        }
    }

    private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
        if (MouseLeftButtonUpCommand?.CanExecute(e) ?? false)
        {
            MouseLeftButtonUpCommand.Execute(e);
        }
    }

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
        if (MouseMoveCommand?.CanExecute(e) ?? false)
        {
            MouseMoveCommand.Execute(e);
        }
    }
}
#pragma warning restore CS8601
#pragma warning restore CS8622
