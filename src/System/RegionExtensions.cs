/*
 * Prism region helpers. They call OnNavigatedTo or OnNavigatedFrom directly on the view model of a
 * region's first active view, look up a region without throwing, and check whether a region's
 * active view is loaded and visible.
 */
using System.Windows;

using Prism.Regions;

namespace System;

public static class RegionExtensions
{
    public static void OnChildNavigatedTo(this IRegion region, string regionName, NavigationParameters parameters = null)
    {
        if (region == null)
            return;

        // Only the first active view is handled, and only when it is a FrameworkElement whose
        // DataContext implements INavigationAware. Otherwise the method returns without doing
        // anything.
        var firstView = region.ActiveViews.FirstOrDefault();
        if (firstView == null) return;

        // 检查Region是否有活动视图
        if (!region.ActiveViews.Any())
        {
            return;
        }

        if (!(firstView is FrameworkElement view))
        {
            return;
        }

        // 创建导航上下文，包含目标Region的导航服务
        var navigationContext = new NavigationContext(region.NavigationService, new Uri(firstView.GetType().Name, UriKind.RelativeOrAbsolute), parameters);

        // 尝试从视图的DataContext获取ViewModel并调用其OnNavigatedTo方法
        var navigationAware = view.DataContext as INavigationAware;
        // The context is built from the region's navigation service, a relative URI made from the
        // view's class name, and the given parameters.
        navigationAware?.OnNavigatedTo(navigationContext);
    }


    public static void OnChildNavigatedFrom(this IRegion region)
    {
        // Unlike OnChildNavigatedTo, a null region throws here. The context passed to
        // OnNavigatedFrom has no URI.
        if (region == null)
            throw new ArgumentNullException(nameof(region));

        // 获取当前活动视图
        var activeView = region.ActiveViews.FirstOrDefault();
        if (activeView == null)
            return;

        // 尝试从视图的DataContext获取ViewModel并调用其OnNavigatedFrom方法
        if (activeView is FrameworkElement view)
        {
            if (view.DataContext is INavigationAware navigationAware)
            {
                // 创建导航上下文
                var navigationContext = new NavigationContext(region.NavigationService, null);
                navigationAware.OnNavigatedFrom(navigationContext);
            }
        }
    }

    /// <summary>
    /// 安全获取指定Region（如果存在）
    /// </summary>
    /// <param name="regionManager">Region管理器</param>
    /// <param name="regionName">Region名称</param>
    /// <param name="region">获取到的Region实例（或null）</param>
    /// <returns>是否成功获取Region</returns>
    public static bool TryGetRegion(this IRegionManager regionManager, string regionName, out IRegion region)
    {
        // region is set to null first so it has a value on every path. A null regionManager throws
        // when Regions is read.
        region = null;

        if (!regionManager.Regions.ContainsRegionWithName(regionName))
            return false;

        region = regionManager.Regions[regionName];
        return true;
    }

    /// <summary>
    /// 判断指定Region内是否存在活动视图且该视图已加载（可见）
    /// </summary>
    /// <param name="regionManager">Region管理器</param>
    /// <param name="regionName">Region名称</param>
    /// <returns>true表示有活动且已加载的视图，false表示无或未加载</returns>
    public static bool HasActiveVisibleView(this IRegionManager regionManager, string regionName)
    {
        // 1. 获取Region（使用扩展方法确保Region存在）
        if (!regionManager.TryGetRegion(regionName, out var region))
            return false;

        // 2. 获取Region中的活动视图（过滤空值，确保是FrameworkElement）
        var activeView = region.ActiveViews.FirstOrDefault() as FrameworkElement;
        // Only the first active view is checked, and a view that is not a FrameworkElement counts
        // as not visible. IsLoaded and Visibility are then read on the view's own thread through
        // Dispatcher.Invoke, which blocks the caller until that thread answers.
        if (activeView == null)
            return false;

        // 3. 判断视图是否已加载（跨线程安全访问）
        return activeView.Dispatcher.Invoke(() => activeView.IsLoaded && activeView.Visibility == Visibility.Visible);
    }
}
