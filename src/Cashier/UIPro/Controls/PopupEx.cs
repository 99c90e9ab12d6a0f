using System.Windows.Controls.Primitives;

namespace Cashier.UIPro.Controls
{
    /// <summary>
    /// 引导弹出层
    /// </summary>
    public class PopupEx : Popup
    {
    }
}
