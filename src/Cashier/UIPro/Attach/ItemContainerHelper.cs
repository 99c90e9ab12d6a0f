/*
 * Marks an item container as the first or last in its ItemsControl. Setting CheckPosition to true
 * looks up the container's index and writes two read-only attached flags, IsFirstItem and
 * IsLastItem, that styles can trigger on. The flags are computed only when CheckPosition changes
 * to true, so later inserts or removals do not update them.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UIPro.Attach;

/// <summary>
/// 集合项目附加属性(可判断当前是第一项，还是最后一项最终对列表选中状态进行处理)
/// </summary>
public class ItemContainerHelper
{
    public static readonly DependencyProperty CheckPositionProperty =
            DependencyProperty.RegisterAttached(
                "CheckPosition", typeof(bool), typeof(ItemContainerHelper),
                new PropertyMetadata(false, OnCheckPositionChanged));

    /// <summary>
    /// Registered read-only so that only this class, which holds the key, can set the flag;
    /// everyone else reads it through IsFirstItemProperty.
    /// </summary>
    private static readonly DependencyPropertyKey IsFirstItemPropertyKey =
        DependencyProperty.RegisterAttachedReadOnly(
            "IsFirstItem", typeof(bool), typeof(ItemContainerHelper),
            new PropertyMetadata(false));

    public static readonly DependencyProperty IsFirstItemProperty =
        IsFirstItemPropertyKey.DependencyProperty;

    public static bool GetCheckPosition(DependencyObject obj)
    {
        return (bool)obj.GetValue(CheckPositionProperty);
    }

    public static void SetCheckPosition(DependencyObject obj, bool value)
    {
        obj.SetValue(CheckPositionProperty, value);
    }

    public static bool GetIsFirstItem(DependencyObject obj)
    {
        return (bool)obj.GetValue(IsFirstItemProperty);
    }

    private static readonly DependencyPropertyKey IsLastItemPropertyKey =
        DependencyProperty.RegisterAttachedReadOnly(
            "IsLastItem", typeof(bool), typeof(ItemContainerHelper),
            new PropertyMetadata(false));

    public static readonly DependencyProperty IsLastItemProperty =
        IsLastItemPropertyKey.DependencyProperty;

    public static bool GetIsLastItem(DependencyObject obj)
    {
        return (bool)obj.GetValue(IsLastItemProperty);
    }

    /// <summary>
    /// Setting CheckPosition back to false leaves both flags as they were.
    /// </summary>
    private static void OnCheckPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if ((bool)e.NewValue)
        {
            ItemsControl itemsControl = ItemsControl.ItemsControlFromItemContainer(d);
            if (itemsControl != null)
            {
                // With 5 items, index 0 gives IsFirstItem true and index 4 gives IsLastItem true;
                // a single item gets both. A container that is not found yields -1, so both flags
                // are false unless the item count is 0.
                int index = itemsControl.ItemContainerGenerator.IndexFromContainer(d);

                d.SetValue(IsFirstItemPropertyKey, index == 0);
                d.SetValue(IsLastItemPropertyKey, index == itemsControl.Items.Count - 1);
            }
        }
    }
}
