/*
 * Lets input landing outside an element run Command: once the element loads, its window's preview
 * mouse-down, key-down and mouse-wheel events are watched. An event is dropped when it comes from
 * IgnoreControl, or when it is a key press while IgnoreControl holds keyboard focus. A click is
 * then hit-tested against the element, while key presses and wheel turns count as outside. A
 * TextBox used as IgnoreControl gets its caret moved to the end and its selection cleared just
 * before Command runs.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;

namespace TKeyboard.Main.Behavior;

public class AutoCloseNumKeyBoardBehavior : Behavior<FrameworkElement>
{
    /// <summary>
    /// Window found when the element loads; kept so OnDetaching removes the handlers from the same
    /// window.
    /// </summary>
    private Window? _window;

    public static readonly DependencyProperty CommandProperty =
        DependencyProperty.Register("Command", typeof(ICommand), typeof(AutoCloseNumKeyBoardBehavior));

    public ICommand Command
    {
        get => (ICommand)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }
    /// <summary>
    /// 可以忽略的控件
    /// </summary>
    public static readonly DependencyProperty IgnoreControlProperty =
        DependencyProperty.Register("IgnoreControl", typeof(System.Windows.Controls.Control), typeof(AutoCloseNumKeyBoardBehavior));

    public System.Windows.Controls.Control IgnoreControl
    {
        get => (System.Windows.Controls.Control)GetValue(IgnoreControlProperty);
        set => SetValue(IgnoreControlProperty, value);
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.Loaded += AssociatedObject_Loaded;
    }

    private void AssociatedObject_Loaded(object? sender, RoutedEventArgs e)
    {
        // Looked up at Loaded, when the element sits in its window's tree; a null result leaves
        // the behavior without any handlers.
        _window = Window.GetWindow(AssociatedObject);
        if (_window != null)
        {
            _window.PreviewMouseDown += Window_PreviewInputEvent;
            _window.PreviewKeyDown += Window_PreviewInputEvent;
            _window.PreviewMouseWheel += Window_PreviewInputEvent;
        }
    }

    protected override void OnDetaching()
    {
        if (_window != null)
        {
            _window.PreviewMouseDown -= Window_PreviewInputEvent;
            _window.PreviewKeyDown -= Window_PreviewInputEvent;
            _window.PreviewMouseWheel -= Window_PreviewInputEvent;
        }

        AssociatedObject.Loaded -= AssociatedObject_Loaded;
        base.OnDetaching();
    }

    private void Window_PreviewInputEvent(object? sender, EventArgs e)
    {
        DependencyObject? element = null;
        if (e is MouseButtonEventArgs mouseEvent)
        {
            element = mouseEvent.OriginalSource as DependencyObject;
        }
        else if (e is MouseWheelEventArgs mouseWheelEvent)
        {
            element = mouseWheelEvent.OriginalSource as DependencyObject;
        }
        else if (e is KeyEventArgs keyEvent)
        {
            element = keyEvent.OriginalSource as DependencyObject;
        }

        // Only an exact match of the original source counts; a click on a part inside
        // IgnoreControl is not caught by this check.
        if (IgnoreControl != null && element == IgnoreControl)
            return;
        //判断IgnoreControl是否在被按钮的子元素中且有键盘焦点，如果是则不触发事件
        if (e is KeyEventArgs && IgnoreControl != null && IgnoreControl.IsKeyboardFocusWithin)
            return;
        HitTestResult? result = null;
        if (e is MouseButtonEventArgs)
        {
            var buttonEvent = e as MouseButtonEventArgs;
            // The hit test uses the click position relative to the element; a null result means
            // the point misses the element, such as a click elsewhere in the window.
            result = VisualTreeHelper.HitTest(AssociatedObject, buttonEvent!.GetPosition(AssociatedObject));
        }

        // Key and wheel events reach here with result still null, so they run Command unless one
        // of the checks above returned.
        if (result == null && Command != null && Command.CanExecute(null))
        {
            if (IgnoreControl is TextBox tb)
            {
                tb.CaretIndex = tb.Text.Length;
                tb.SelectionLength = 0;
            }

            Command.Execute(null);
        }
    }
}
