/*
 * Holds an Orientation value on any element, defaulting to Horizontal; with no change callback it
 * only matters where a style or template binds it to a panel's Orientation.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UIPro.Attach;

/// <summary>
/// 可用于设置控件的布局方向。例如，StackPanel 可以是水平方向或垂直方向的布局。这个附加属性可以让你在不直接访问控件的情况下改变其布局方向。
/// </summary>
public class OrientationElement
{
    public static readonly DependencyProperty OrientationProperty =
        DependencyProperty.RegisterAttached(
            "Orientation", typeof(Orientation), typeof(OrientationElement),
            new PropertyMetadata(Orientation.Horizontal)); // 默认值为水平方向




    // 设置属性的值
    public static void SetOrientation(DependencyObject obj, Orientation value)
    {
        obj.SetValue(OrientationProperty, value);
    }

    // 获取附加属性的值
    public static Orientation GetOrientation(DependencyObject obj)
    {
        return (Orientation)obj.GetValue(OrientationProperty);
    }
}
