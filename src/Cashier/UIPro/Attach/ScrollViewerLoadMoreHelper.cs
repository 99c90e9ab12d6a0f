/*
 * Runs a load-more command when the user scrolls near the bottom of the ScrollViewer that contains
 * an ItemsControl. Setting LoadMoreCommand hooks the control's Loaded and Unloaded events. On
 * load, the nearest ancestor ScrollViewer is found, remembered in a private attached property and
 * subscribed to ScrollChanged, and the ItemsControl is stored in its Tag so the scroll handler can
 * get back to the command. Unloading or clearing the command removes the subscription and both
 * links.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cashier.UIPro.Attach;

public static class ScrollViewerLoadMoreHelper
{
    // 定义一个名为LoadMoreCommand的附加属性
    public static readonly DependencyProperty LoadMoreCommandProperty =
        DependencyProperty.RegisterAttached("LoadMoreCommand", typeof(System.Windows.Input.ICommand),
            typeof(ScrollViewerLoadMoreHelper), new PropertyMetadata(null, OnLoadMoreCommandChanged));

    // 私有属性，用于存储关联的ScrollViewer
    private static readonly DependencyProperty AssociatedScrollViewerProperty =
        DependencyProperty.RegisterAttached("AssociatedScrollViewer", typeof(ScrollViewer),
            typeof(ScrollViewerLoadMoreHelper), new PropertyMetadata(null));

    // 设置附加属性LoadMoreCommand的值
    public static void SetLoadMoreCommand(DependencyObject element, System.Windows.Input.ICommand value)
    {
        element.SetValue(LoadMoreCommandProperty, value);
    }

    // 获取附加属性LoadMoreCommand的值
    public static System.Windows.Input.ICommand GetLoadMoreCommand(DependencyObject element)
    {
        return (System.Windows.Input.ICommand)element.GetValue(LoadMoreCommandProperty);
    }

    // 当附加属性LoadMoreCommand改变时，会触发此方法
    private static void OnLoadMoreCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is ItemsControl itemsControl)
        {
            // Removing both handlers first keeps repeated command changes from subscribing twice;
            // removing a handler that was never added has no effect.
            itemsControl.Loaded -= OnItemsControlLoaded;
            itemsControl.Unloaded -= OnItemsControlUnloaded;

            if (e.NewValue != null)
            {
                // 如果有命令，设置事件处理程序
                itemsControl.Loaded += OnItemsControlLoaded;
                itemsControl.Unloaded += OnItemsControlUnloaded;

                // 如果依赖项已添加到已加载的元素中，则手动触发滚动检测
                if (itemsControl.IsLoaded)
                {
                    // Loaded has already fired for a control that is on screen, so the hookup is
                    // run by hand; a null event argument is fine because the handler never reads
                    // it.
                    OnItemsControlLoaded(itemsControl, null);
                }
            }
            else
            {
                // 如果没有命令，取消对ScrollViewer的订阅
                UnhookScrollViewer(itemsControl);
            }
        }
    }

    // 当ItemsControl加载时，会触发此方法
    private static void OnItemsControlLoaded(object sender, RoutedEventArgs e)
    {
        if (sender is not ItemsControl itemsControl)
        {
            return;
        }

        // 使用帮助方法查找父ScrollViewer
        ScrollViewer scrollViewer = FindVisualParent<ScrollViewer>(itemsControl);
        // The search starts at the visual parent, so a ScrollViewer inside the ItemsControl's own
        // template is not found; only an ancestor counts, and without one the command never runs.
        if (scrollViewer != null)
        {
            // 将可视树中发现的ScrollViewer保存在私有属性上并订阅ScrollChanged事件
            itemsControl.SetValue(AssociatedScrollViewerProperty, scrollViewer);
            // Unsubscribing before subscribing keeps a second Loaded, for example after the
            // control is loaded again, from adding the handler twice.
            scrollViewer.ScrollChanged -= OnScrollViewerScrollChanged;
            scrollViewer.ScrollChanged += OnScrollViewerScrollChanged;
            // 将ItemsControl保存在ScrollViewer的Tag中，以便在OnScrollViewerScrollChanged中检索
            scrollViewer.Tag = itemsControl;
        }
    }

    // 当ItemsControl卸载时，会触发此方法
    private static void OnItemsControlUnloaded(object sender, RoutedEventArgs e)
    {
        if (sender is not ItemsControl itemsControl)
        {
            return;
        }

        // 取消对ScrollViewer的订阅
        UnhookScrollViewer(itemsControl);
    }

    // 取消对ScrollViewer的订阅，并清除相关属性
    private static void UnhookScrollViewer(ItemsControl itemsControl)
    {
        // Does nothing when no ScrollViewer was stored, for example when none was found at load.
        if (itemsControl.GetValue(AssociatedScrollViewerProperty) is ScrollViewer scrollViewer)
        {
            scrollViewer.ScrollChanged -= OnScrollViewerScrollChanged;
            scrollViewer.Tag = null;
            itemsControl.SetValue(AssociatedScrollViewerProperty, null);
        }
    }

    // 当ScrollViewer滚动时，会触发此方法
    private static void OnScrollViewerScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        if (sender is not ScrollViewer scrollViewer)
        {
            return;
        }

        // 我们可以检查sender来获得保存命令的ItemsControl，但是LoadMoreCommandProperty必须是PropertyChanged回调中的附加依赖属性才能更快地获取命令
        if (scrollViewer.Tag is not ItemsControl itemsControl)
        {
            return;
        }

        // The check fires within 100 units of the end: with extent 1000 and viewport 400 it fires
        // from offset 500, since 500 + 400 >= 900. Content shorter than the viewport, such as
        // extent 300, always meets the check. It fires on every ScrollChanged that passes, so the
        // command's CanExecute has to turn false to stop a load from repeating.
        System.Windows.Input.ICommand command = GetLoadMoreCommand(itemsControl);

        // 简单地检测垂直位置接近页面底部
        if (scrollViewer.VerticalOffset + scrollViewer.ViewportHeight >= scrollViewer.ExtentHeight - 100
            && command != null
            && command.CanExecute(null))
        {
            command.Execute(null);
        }
    }

    // 帮助方法：查找父级的ScrollViewer
    private static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
    {
        // Climbs one visual parent per call until it meets a T or reaches the top of the tree,
        // where it returns null.
        DependencyObject parent = VisualTreeHelper.GetParent(child);
        if (parent == null)
        {
            return default;
        }

        if (parent is T typedParent)
        {
            return typedParent;
        }

        return FindVisualParent<T>(parent);
    }
}
