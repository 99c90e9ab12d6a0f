using System.Windows.Controls;

namespace Cashier.UIPro.Controls.Advertisement;

/// <summary>
/// 广告承载控件，显示的内容由 AdvertisementHostViewModel 提供
/// </summary>
public class AdvertisementHost : ContentControl
{
}
