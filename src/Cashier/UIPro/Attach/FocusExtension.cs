/*
 * Moves keyboard focus to an element whenever its attached IsFocused value turns true, so a view
 * model can steer focus through a binding; turning it false does nothing.
 */
using System.Windows;

namespace Cashier.UIPro.Attach;

/// <summary>
/// 聚焦效果拓展
/// </summary>
public static class FocusExtension
{
    public static bool GetIsFocused(DependencyObject obj)
    {
        return (bool)obj.GetValue(IsFocusedProperty);
    }

    public static void SetIsFocused(DependencyObject obj, bool value)
    {
        obj.SetValue(IsFocusedProperty, value);
    }

    public static readonly DependencyProperty IsFocusedProperty =
   DependencyProperty.RegisterAttached("IsFocused", typeof(bool), typeof(FocusExtension), new UIPropertyMetadata(false, OnIsFocusedPropertyChanged));

    /// <summary>
    /// Runs only when the value changes, so focusing the same element again needs the bound value
    /// to go false and back to true.
    /// </summary>
    private static void OnIsFocusedPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        //当绑定属性发生改变时会移动焦点到指定元素上
        if ((bool)e.NewValue)
        {
            (d as UIElement)?.Focus();
        }
    }
}
