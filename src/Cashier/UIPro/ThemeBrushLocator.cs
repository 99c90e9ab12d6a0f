/*
 * Resolves the theme's main brush from a replaceable static provider and falls back to a fixed
 * frozen brush.
 */
using System.Windows.Media;
using Cashier.UIPro.Interface;

namespace Cashier.UIPro;

/// <summary>
/// 主题画刷定位器（可测试 DI 版）
/// </summary>
public static class ThemeBrushLocator
{
    /// <summary>
    /// 主题画刷提供者
    /// </summary>
    public static IThemeBrushProvider? Provider
    {
        get;
        set;
    }

    /// <summary>
    /// The fallback is used when no provider is set and also when the provider returns null.
    /// </summary>
    public static SolidColorBrush GetMainBrush()
        => Provider?.GetMainBrush() ?? FallbackBrush;

    #region 工具

    private static readonly SolidColorBrush FallbackBrush = CreateFrozen("#1677FF");

    private static SolidColorBrush CreateFrozen(string hex)
    {
        var brush = new SolidColorBrush(
            (Color)ColorConverter.ConvertFromString(hex));
        // Freezing makes the shared brush immutable, so it can be reused everywhere and across
        // threads.
        brush.Freeze();
        return brush;
    }

    #endregion
}
