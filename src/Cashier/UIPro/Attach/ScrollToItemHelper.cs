/*
 * Registers an attached ScrollToItem property that can hold any object, null by default, with
 * accessors typed to accept only a ListBox.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UIPro.Attach;

public static class ScrollToItemHelper
{
    public static readonly DependencyProperty ScrollToItemProperty =
        DependencyProperty.RegisterAttached(
            "ScrollToItem",
            typeof(object),
            typeof(ScrollToItemHelper),
            new PropertyMetadata(null, OnScrollToItemChanged));

    /// <summary>
    /// The ListBox restriction lives only in these accessors; the registration itself lets any
    /// DependencyObject hold the value.
    /// </summary>
    public static object GetScrollToItem(ListBox listBox)
    {
        return listBox.GetValue(ScrollToItemProperty);
    }

    public static void SetScrollToItem(ListBox listBox, object value)
    {
        listBox.SetValue(ScrollToItemProperty, value);
    }

    private static void OnScrollToItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }
}
