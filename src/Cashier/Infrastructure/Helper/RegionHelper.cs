/*
 * Finds every element in a WPF visual tree that has a non-empty Prism region name. The depth-first
 * walk visits a parent before its children, so results come back in that order.
 */
using Prism.Regions;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Cashier.Infrastructure.Helper
{
    public static class RegionHelper
    {
        public static List<FrameworkElement> GetControlsWithRegionName(DependencyObject root)
        {
            List<FrameworkElement> controlsWithRegionName = new List<FrameworkElement>();
            TraverseVisualTree(root, controlsWithRegionName);
            return controlsWithRegionName;
        }
        private static void TraverseVisualTree(DependencyObject current, List<FrameworkElement> controlsWithRegionName)
        {
            if (current == null) return;

            FrameworkElement ?element = current as FrameworkElement;

            // 如果当前元素有依赖属性 RegionManager.RegionName，并且它的值不为空字符串，则添加到列表中
            if (element != null && !string.IsNullOrEmpty(RegionManager.GetRegionName(element)))
            {
                controlsWithRegionName.Add(element);
            }

            // 遍历当前元素的所有子元素
            int childCount = VisualTreeHelper.GetChildrenCount(current);
            // Only children reported by VisualTreeHelper are visited, so elements outside the
            // visual tree are not found.
            for (int i = 0; i < childCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(current, i);
                TraverseVisualTree(child, controlsWithRegionName);
            }
        }
    }
}
