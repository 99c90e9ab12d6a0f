using System.Windows.Media;

namespace Cashier.UIPro.Interface;

/// <summary>
/// 主题画刷提供者
/// </summary>
public interface IThemeBrushProvider
{
    /// <summary>
    /// 主色画刷；返回 null 时使用默认画刷
    /// </summary>
    SolidColorBrush GetMainBrush();
}
