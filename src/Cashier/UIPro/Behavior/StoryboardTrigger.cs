/*
 * An attached PlayKey property starts a Storyboard. When it is set to a non-empty key on a
 * FrameworkElement, the Storyboard is found by that resource key and begun on that element. A
 * second attached property, CompletedCommand, only stores an ICommand through its get and set
 * accessors.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Cashier.UIPro.Behavior;

public static class StoryboardTrigger
{
    // 定义 PlayKeyProperty 依赖属性
    public static readonly DependencyProperty PlayKeyProperty =
        DependencyProperty.RegisterAttached("PlayKey", typeof(string), typeof(StoryboardTrigger), new PropertyMetadata(null, OnPlayKeyChanged));

    // 获取 PlayKey 值的方法
    public static string GetPlayKey(DependencyObject obj)
    {
        return (string)obj.GetValue(PlayKeyProperty);
    }

    // 设置 PlayKey 值的方法
    public static void SetPlayKey(DependencyObject obj, string value)
    {
        obj.SetValue(PlayKeyProperty, value);
    }

    // 当 PlayKey 发生变化时处理逻辑的方法
    private static void OnPlayKeyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Elements that are not a FrameworkElement are ignored, because resource lookup needs one.
        if (d is FrameworkElement element)
        {
            var key = e.NewValue as string;
            if (key != null && !string.IsNullOrEmpty(key))
            {
                // FindResource throws if no resource has the key. The as cast yields null when the
                // resource is not a Storyboard, and then nothing plays.
                var storyboard = element.FindResource(key) as Storyboard;
                // The callback runs only when the value changes. Setting the same key again does
                // not replay the storyboard unless it is first set to something else.
                storyboard?.Begin(element);
            }
        }
    }
    // 定义 CompletedCommandProperty 依赖属性
    public static readonly DependencyProperty CompletedCommandProperty =
        DependencyProperty.RegisterAttached("CompletedCommand", typeof(ICommand), typeof(StoryboardTrigger), new PropertyMetadata(null));

    // 获取 CompletedCommand 值的方法
    public static ICommand GetCompletedCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(CompletedCommandProperty);
    }

    // 设置 CompletedCommand 值的方法
    public static void SetCompletedCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(CompletedCommandProperty, value);
    }
}
