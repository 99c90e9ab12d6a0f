/*
 * Helpers that search the WPF visual tree: two depth-first downward searches for a
 * FrameworkElement of a given type, one of which also needs a matching Name, and one upward walk
 * through visual parents. The downward searches test each child before descending into it, so the
 * first match in child order wins. All three return null when nothing matches.
 */
using System.Windows;
using System.Windows.Media;

namespace Cashier.Common.Util;

public static class UiTreeUtil
{
    public static ChildItem FindVisualChildItem<ChildItem>(this DependencyObject obj, string name)
        where ChildItem : FrameworkElement
    {
        // The start object itself is never tested, only its descendants, and a null start returns
        // null.
        if (obj != null)
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is ChildItem && (child as ChildItem).Name.Equals(name)) return (ChildItem)child;

                var childOfChild = FindVisualChildItem<ChildItem>(child, name);

                if (childOfChild != null && childOfChild != null && childOfChild.Name.Equals(name)) return childOfChild;
            }

        return null;
    }

    public static ChildItem FindVisualFristChildItem<ChildItem>(this DependencyObject obj)
        where ChildItem : FrameworkElement
    {
        if (obj != null)
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is ChildItem) return (ChildItem)child;

                var childOfChild = FindVisualFristChildItem<ChildItem>(child);

                if (childOfChild != null && childOfChild != null) return childOfChild;
            }

        return null;
    }

    /// <summary>
    /// Unlike the downward searches, this tests the starting object first, so an element that is
    /// already a T returns itself.
    /// </summary>
    public static T FindAncestor<T>(DependencyObject current) where T : DependencyObject
    {
        do
        {
            if (current is T result) return result;

            current = VisualTreeHelper.GetParent(current);
        } while (current != null);

        return null;
    }
}
