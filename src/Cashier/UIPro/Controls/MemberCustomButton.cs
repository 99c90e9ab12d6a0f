using System.Windows.Controls;

namespace Cashier.UIPro.Controls
{
    /// <summary>
    /// 会员页按钮，外观由样式决定
    /// </summary>
    public class MemberCustomButton : Button
    {
    }
}
