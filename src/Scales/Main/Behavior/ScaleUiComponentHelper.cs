/*
 * Static searches over the WPF visual tree using VisualTreeHelper. The first finds a descendant by
 * type and Name. The second walks up from an element to the nearest ancestor of a given type. The
 * third lazily lists every descendant of a given type. Each starts from the given element, and
 * none of them caches anything.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Scales.Main.Behavior;

internal class ScaleUiComponentHelper
{
    /// <summary>
    /// Depth-first and pre-order: each child is tested before its subtree, and the first element
    /// whose type matches and whose Name equals name exactly is returned. Returns null if obj is
    /// null or nothing matches, and a null name never matches.
    /// </summary>
    public static ChildItem FindVisualChildItem<ChildItem>(DependencyObject obj, string name)
        where ChildItem : FrameworkElement
    {
        if (obj != null)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is ChildItem && ((ChildItem)child).Name.Equals(name))
                {
                    return (ChildItem)child;
                }
                else
                {
                    // A child of the wrong type or name is still searched, so matches nested under
                    // non-matching elements are found.
                    ChildItem childOfChild = FindVisualChildItem<ChildItem>(child, name);
                    if (childOfChild != null && childOfChild != null && childOfChild.Name.Equals(name))
                        return childOfChild;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// 从当前元素向上回溯查找某个元素
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="current"></param>
    /// <returns></returns>
    public static T FindAncestor<T>(DependencyObject current) where T : DependencyObject
    {
        // The starting element is tested first and may itself be returned. It must not be null,
        // because the do-while reaches GetParent before checking for null.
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

    /// <summary>
    /// Pre-order and lazy, with each child yielded before its descendants. The starting element
    /// itself is never yielded, and matches nested inside other matches are also returned. A null
    /// start yields nothing.
    /// </summary>
    public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj)
        where T : DependencyObject
    {
        if (depObj != null)
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(depObj, i);
                if (child != null && child is T)
                {
                    yield return (T)child;
                }

                foreach (T childOfChild in FindVisualChildren<T>(child))
                {
                    yield return childOfChild;
                }
            }
        }
    }
}
