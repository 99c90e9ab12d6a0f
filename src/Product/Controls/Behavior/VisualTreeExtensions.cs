using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Product.Controls.Behavior
{
    /// <summary>
    /// 可视树查找
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// Every descendant of type T in the visual tree below the element, depth first; the
        /// element itself is not included.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject element) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(element, i);
                if (child is T found)
                {
                    yield return found;
                }
                foreach (T descendant in child.FindVisualChildren<T>())
                {
                    yield return descendant;
                }
            }
        }
    }
}
