/*
 * Attached properties that move keyboard focus to an element each time its FocusToken changes to a
 * new number, and can also select all text in a TextBox. TryFocus either focuses at once or waits
 * for the element through one-shot Loaded or IsVisibleChanged handlers that remove themselves, and
 * DoFocus queues the focus call on the dispatcher. To request focus again, a caller writes a
 * different token, for example by incrementing it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UIPro.Behavior;

/// <summary>
/// 为元素增加附加属性控制获焦，并支持重新打开窗口时的获焦请求
/// </summary>
public static class FocusBehavior
{
    public static readonly DependencyProperty FocusTokenProperty =
        DependencyProperty.RegisterAttached(
            "FocusToken",
            typeof(int),
            typeof(FocusBehavior),
            new PropertyMetadata(0, OnFocusTokenChanged));

    public static readonly DependencyProperty SelectAllOnFocusProperty =
        DependencyProperty.RegisterAttached(
            "SelectAllOnFocus",
            typeof(bool),
            typeof(FocusBehavior),
            new PropertyMetadata(false));

    public static int GetFocusToken(DependencyObject obj) => (int)obj.GetValue(FocusTokenProperty);
    public static void SetFocusToken(DependencyObject obj, int value) => obj.SetValue(FocusTokenProperty, value);

    public static bool GetSelectAllOnFocus(DependencyObject obj) => (bool)obj.GetValue(SelectAllOnFocusProperty);
    public static void SetSelectAllOnFocus(DependencyObject obj, bool value) => obj.SetValue(SelectAllOnFocusProperty, value);

    private static void OnFocusTokenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Writing the same number again, such as 3 over 3, does not request focus.
        if ((int)e.NewValue == (int)e.OldValue)
        {
            return;
        }

        if (d is FrameworkElement element)
            {
                TryFocus(element);
            }
    }

    /// <summary>
    /// 若元素已就绪且可见则立即获焦，否则等到加载与可见后再获焦
    /// </summary>
    private static void TryFocus(FrameworkElement element)
    {
        // Ready and visible focuses now. Not yet loaded waits for Loaded. Loaded but hidden waits
        // until the element becomes visible.
        if (element.IsLoaded && element.IsVisible)
        {
            DoFocus(element);
        }
        else if (!element.IsLoaded)
        {
            element.Loaded += OnLoaded;
        }
        else
        {
            element.IsVisibleChanged += OnVisibleChanged;
        }
    }

    private static void OnLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is FrameworkElement element)
        {
            // Unsubscribing first makes each Loaded subscription serve one request. An element
            // that is still hidden moves on to the visibility wait.
            element.Loaded -= OnLoaded;
            if (element.IsVisible)
            {
                DoFocus(element);
            }
            else
            {
                element.IsVisibleChanged += OnVisibleChanged;
            }
        }
    }

    private static void OnVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Changes where the element turns invisible are ignored, and the handler stays attached
        // until it turns visible.
        if (sender is FrameworkElement element && element.IsVisible)
        {
            element.IsVisibleChanged -= OnVisibleChanged;
            DoFocus(element);
        }
    }

    /// <summary>
    /// 使用 dispatcher 优先级 Input 执行 Focus，比 ApplicationIdle 更及时，同时保证 Binding 已更新。
    /// 若首次 Focus 未成功（返回 false），会重试一次以应对 Focus 尚未真正确立的情形。
    /// </summary>
    private static void DoFocus(FrameworkElement element)
    {
        element.Dispatcher.BeginInvoke(new Action(() =>
        {
            var focused = element.Focus();
            // On failure a second attempt is queued at the same Input priority. That attempt sets
            // keyboard focus and runs the selection without checking any result.
            if (!focused)
            {
                element.Dispatcher.BeginInvoke(new Action(() =>
                {
                    element.Focus();
                    Keyboard.Focus(element);
                    TrySelectAll(element);
                }), System.Windows.Threading.DispatcherPriority.Input);
                return;
            }

            Keyboard.Focus(element);
            TrySelectAll(element);
        }), System.Windows.Threading.DispatcherPriority.Input);
    }

    private static void TrySelectAll(FrameworkElement element)
    {
        // Selection applies only to a TextBox with SelectAllOnFocus set; other elements only get
        // focus.
        if (GetSelectAllOnFocus(element) && element is TextBox textBox)
        {
            textBox.SelectAll();
        }
    }
}
