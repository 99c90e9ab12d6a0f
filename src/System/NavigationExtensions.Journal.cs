/*
 * Prism navigation helpers. One navigates a region and then empties its journal so Back cannot
 * return to earlier views. The other logs each region's back and forward journal depth for
 * diagnostics.
 */
using System.Collections;
using System.Reflection;

using NLog;

using Prism.Regions;

namespace System;

public static partial class NavigationExtensions
{
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public static void RequestNavigateNoHistory(this IRegionManager regionManager, string regionName,
        string source,
        NavigationParameters navigationParameters = null)
    {
        // The journal is cleared inside the navigation callback and only when Result is true, so a
        // failed or cancelled navigation keeps its existing history.
        regionManager.RequestNavigate(regionName, source, callback =>
        {
            if (callback.Result == true)
            {
                //移除掉上个界面的导航记录
                try
                {
                    if (regionManager.Regions.ContainsRegionWithName(regionName))
                    {
                        var region = regionManager.Regions[regionName];
                        // 使用 NavigationService.Journal 的 Clear() 方法清空历史记录
                        var navigationService = region.NavigationService;
                        navigationService?.Journal?.Clear();
                    }
                }
                catch (Exception ex)
                {
                    // Errors while clearing are logged and swallowed, so the completed navigation
                    // is left as it is.
                    _logger.Error(ex, $"清空导航历史失败: {ex.Message}");
                }
            }
        }, navigationParameters);
    }

    /// <summary>
    /// 打印所有Region的导航堆栈数量
    /// </summary>
    public static void PrintAllStackCount(IRegionManager regionManager)
    {
        try
        {
            if (regionManager?.Regions == null) return;

            foreach (var region in regionManager.Regions)
            {
                // 获取导航历史记录
                var navigationService = region.NavigationService;
                var journal = navigationService?.Journal;

                if (journal != null)
                {
                    // 使用反射获取访问私有字段
                    var journalType = journal.GetType();
                    // The stacks are read by reflection from non-public fields named backStack and
                    // forwardStack. If the journal type has no such fields, the lookups give null
                    // and the counts fall back to 0.
                    var backStackField = journalType.GetField("backStack",
                        BindingFlags.NonPublic | BindingFlags.Instance);
                    var forwardStackField = journalType.GetField("forwardStack",
                        BindingFlags.NonPublic | BindingFlags.Instance);

                    var backStack = backStackField?.GetValue(journal) as ICollection;
                    var forwardStack = forwardStackField?.GetValue(journal) as ICollection;

                    var backCount = backStack?.Count ?? 0;
                    var forwardCount = forwardStack?.Count ?? 0;

                    // Region names are left-aligned to 15 characters and counts right-aligned to
                    // 8, so successive log lines form columns.
                    _logger.Info($"[{DateTime.Now:HH:mm:ss}]  Region={region.Name,-15}  Back={backCount,8}  Forward={forwardCount,8}");
                }
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "打印导航堆栈异常");
        }
    }
}
