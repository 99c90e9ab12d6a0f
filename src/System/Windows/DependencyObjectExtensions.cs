/*
 * Tree-walking extensions. FindParent climbs through GetParentObject, which prefers logical
 * parents. FindChild and GetVisualDescendants search the visual tree downward, depth-first. None
 * of them test the starting object itself, and FindParent and FindChild return null when nothing
 * matches.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace System.Windows;

public static class DependencyObjectExtensions
{
    public static T FindParent<T>(this DependencyObject reference) where T : DependencyObject
    {
        var parent = GetParentObject(reference);
        if (parent == null) return null;
        if (parent is T result)
            return result;
        return FindParent<T>(parent);
    }

    public static T FindChild<T>(this DependencyObject reference) where T : DependencyObject
    {
        var visualCount = VisualTreeHelper.GetChildrenCount(reference);
        for (var visualIndex = 0; visualIndex < visualCount; visualIndex++)
        {
            var visualChild = VisualTreeHelper.GetChild(reference, visualIndex);
            if (visualChild is T visualResult)
                return visualResult;
            // Searches each child's whole subtree before moving to the next sibling and returns
            // the first match found.
            var visualSubTreeResult = FindChild<T>(visualChild);
            if (visualSubTreeResult != null)
                return visualSubTreeResult;
        }

        return null;
    }

    /// <summary>
    /// A FrameworkElement with no logical parent falls back to its visual parent. Content elements
    /// never use the visual tree and yield null when they have neither a content parent nor a
    /// logical parent.
    /// </summary>
    public static DependencyObject GetParentObject(this DependencyObject reference)
    {
        if (reference is FrameworkElement)
        {
            var parent = (reference as FrameworkElement).Parent;
            if (parent != null)
                return parent;
        }
        else if (reference is ContentElement)
        {
            var parent = ContentOperations.GetParent(reference as ContentElement);
            if (parent != null)
                return parent;
            if (!(reference is FrameworkContentElement)) return null;
            return (reference as FrameworkContentElement).Parent;
        }

        return VisualTreeHelper.GetParent(reference);
    }

    /// <summary>
    /// Lazily yields every match in pre-order, including matches nested inside other matches; the
    /// tree is walked only as results are enumerated.
    /// </summary>
    public static IEnumerable<T> GetVisualDescendants<T>(this DependencyObject reference)
        where T : DependencyObject
    {
        var childrenCount = VisualTreeHelper.GetChildrenCount(reference);
        for (var childIndex = 0; childIndex < childrenCount; childIndex++)
        {
            var child = VisualTreeHelper.GetChild(reference, childIndex);
            if (child is T result)
                yield return result;
            foreach (var descendant in GetVisualDescendants<T>(child))
                yield return descendant;
        }
    }
}
