using System.Windows.Controls;

namespace Cashier.UIPro.Controls
{
    /// <summary>
    /// 搜索输入框（扫码、会员号等），外观和行为同 TextBox
    /// </summary>
    public class SearchTextBox : TextBox
    {
    }
}
