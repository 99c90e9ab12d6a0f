using System.Windows.Media;

namespace Cashier.UIPro.Extensions;

/// <summary>
/// 常用颜色画刷，名称即颜色编码
/// </summary>
public static class CustomBrushes
{
    public static SolidColorBrush Color333 { get; } = CreateFrozen("#333333");

    public static SolidColorBrush Color666 { get; } = CreateFrozen("#666666");

    public static SolidColorBrush ColorF33B04 { get; } = CreateFrozen("#F33B04");

    public static SolidColorBrush Color157CF6 { get; } = CreateFrozen("#157CF6");

    public static SolidColorBrush ColorAEBDCD { get; } = CreateFrozen("#AEBDCD");

    public static SolidColorBrush Color00AD72 { get; } = CreateFrozen("#00AD72");

    public static SolidColorBrush ColorE0F5EE { get; } = CreateFrozen("#E0F5EE");

    public static SolidColorBrush ColorECF8FF { get; } = CreateFrozen("#ECF8FF");

    public static SolidColorBrush ColorF5F5F5 { get; } = CreateFrozen("#F5F5F5");

    private static SolidColorBrush CreateFrozen(string hex)
    {
        var brush = new SolidColorBrush((Color)ColorConverter.ConvertFromString(hex));
        // Frozen, so the shared brushes are read-only and usable from any thread.
        brush.Freeze();
        return brush;
    }
}
