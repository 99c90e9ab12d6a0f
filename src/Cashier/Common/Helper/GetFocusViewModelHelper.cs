/*
 * Finds the view model behind whatever has WPF keyboard focus. It walks up the logical tree from
 * the focused element to the first FrameworkElement with a DataContext. It can also return the
 * focused element itself when it is a Control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Common.Helper
{
    public class GetFocusViewModelHelper
    {
        /// <summary>
        /// 获取当前聚焦元素的DataContext，通常是当前聚焦的ViewModel。
        /// </summary>
        public static object? GetFocusedViewModel()
        {
            IInputElement? focusedElement = Keyboard.FocusedElement;

            if (focusedElement is null)
            {
                return null;
            }

            // A focused element that is not a DependencyObject never enters the loop and yields
            // null; the walk ends at the logical root.
            for (DependencyObject? element = focusedElement as DependencyObject;  element != null;  element = LogicalTreeHelper.GetParent(element))
            {
                // Only FrameworkElement instances are asked for a DataContext; other elements on
                // the path are passed over.
                if (element is FrameworkElement fe && fe.DataContext != null)
                {
                    return fe.DataContext;
                }
            }

            return null;
        }


        /// <summary>
        /// 获取当前聚焦的Control本身
        /// </summary>
        public static Control? GetFocusedControl()
        {
            // Null when nothing has focus or the focused element is not a Control.
            return Keyboard.FocusedElement as Control;
        }
    }
}
