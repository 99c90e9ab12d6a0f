/*
 * Static helpers that search the WPF visual tree. Two search downward, for a named element or the
 * first element of a given type, and one searches upward for an ancestor of a type. The class is
 * marked Obsolete in favour of UiTreeUtil.
 */
using System;
using System.Windows;
using System.Windows.Media;

namespace Cashier.UI
{
    [Obsolete("已弃用，更换公共库中的UiTreeUtil")]
    public class UiComponentHelper
    {
        /// <summary>
        /// Depth-first, pre-order search. Each child is tested for type and exact, case-sensitive
        /// Name before its own children are searched, so the first match in that order wins.
        /// Returns null for a null obj or when nothing matches.
        /// </summary>
        public static ChildItem FindVisualChildItem<ChildItem>(DependencyObject obj, String name)
            where ChildItem : FrameworkElement
        {
            if (null != obj)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                    if ((null != child) && (child is ChildItem) &&
                       (((child as ChildItem) as FrameworkElement).Name.Equals(name)))
                    {
                        return (ChildItem)child;
                    }
                    else
                    {
                        ChildItem childOfChild = FindVisualChildItem<ChildItem>(child, name);
                        if ((null != childOfChild)
                           && (null != childOfChild)
                           && (childOfChild as FrameworkElement).Name.Equals(name))
                            return childOfChild;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the first descendant of type ChildItem in the same depth-first order, with no
        /// name test. obj itself is never returned.
        /// </summary>
        public static ChildItem FindVisualFristChildItem<ChildItem>(DependencyObject obj)
          where ChildItem : FrameworkElement
        {

            if (null != obj)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                    if ((null != child) && (child is ChildItem))
                    {
                        return (ChildItem)child;
                    }
                    else
                    {
                        ChildItem childOfChild = FindVisualFristChildItem<ChildItem>(child);
                        if ((null != childOfChild)
                           && (null != childOfChild))
                            return childOfChild;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Starts at current itself, so an element that already is a T is returned unchanged.
        /// Otherwise it climbs visual parents until one is a T, or until the root's null parent
        /// ends the walk with null.
        /// </summary>
        public static T? FindAncestor<T>(DependencyObject current)
        where T : DependencyObject
        {
            do
            {
                if (current is T)
                {
                    return (T)current;
                }

                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null);
            return null;
        }



    }
}
