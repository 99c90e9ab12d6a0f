using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// 窗体扩展：置顶模式对话框、遮罩层，以及按名称追加在窗体内容之上的控件
    /// </summary>
    public static class WindowExtension
    {
        private const string MaskName = "__mask__";

        /// <summary>
        /// 没有活动窗体时使用的父窗体
        /// </summary>
        public static Window MainWindow { get; set; }

        /// <summary>
        /// 以模式对话框显示，父窗体为当前活动窗体，否则为MainWindow
        /// </summary>
        public static bool? ShowDialogTopmost(this Window window)
        {
            var parent = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive && w != window) ?? MainWindow;
            return ShowDialog(window, parent);
        }

        /// <summary>
        /// 以模式对话框显示；父窗体须已显示，否则对话框居于屏幕中央
        /// </summary>
        public static bool? ShowDialog(Window window, Window parent)
        {
            if (parent != null && parent != window && parent.IsLoaded && parent.IsVisible)
            {
                window.Owner = parent;
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            return window.ShowDialog();
        }

        /// <summary>
        /// 在窗体内容之上追加控件，同名控件已存在时先移除再添加
        /// </summary>
        public static FrameworkElement AppendContentWithName(this Window window, FrameworkElement element, string name)
        {
            var host = GetHost(window);
            if (FindAppendedElement(window, name) is FrameworkElement old)
            {
                host.Children.Remove(old);
            }
            element.Name = name;
            if (host is Grid grid)
            {
                // Spans every row and column, so the element covers the whole content.
                Grid.SetRowSpan(element, System.Math.Max(1, grid.RowDefinitions.Count));
                Grid.SetColumnSpan(element, System.Math.Max(1, grid.ColumnDefinitions.Count));
            }
            host.Children.Add(element);
            return element;
        }

        /// <summary>
        /// 查找按名称追加的控件，没有则返回null
        /// </summary>
        public static FrameworkElement FindAppendedElement(this Window window, string name)
        {
            return (window.Content as Panel)?.Children.OfType<FrameworkElement>().FirstOrDefault(e => e.Name == name);
        }

        /// <summary>
        /// 显示遮罩层
        /// </summary>
        public static void ShowMask(this Window window)
        {
            var mask = FindAppendedElement(window, MaskName)
                ?? AppendContentWithName(window, new Border { Background = new SolidColorBrush(Color.FromArgb(0x66, 0, 0, 0)) }, MaskName);
            mask.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// 隐藏遮罩层
        /// </summary>
        public static void HideMask(this Window window)
        {
            if (FindAppendedElement(window, MaskName) is FrameworkElement mask)
            {
                mask.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// A window whose content is not a panel gets its content wrapped in a Grid first.
        /// </summary>
        private static Panel GetHost(Window window)
        {
            if (window.Content is Panel panel) return panel;
            var old = window.Content;
            window.Content = null;
            var grid = new Grid();
            if (old != null)
            {
                grid.Children.Add(old as UIElement ?? new ContentPresenter { Content = old });
            }
            window.Content = grid;
            return grid;
        }
    }
}
