using System.Windows.Controls;

namespace Cashier.Main.Views.FreshWeight.Pay;

/// <summary>
/// FW_CashView.xaml 的交互逻辑
/// </summary>
public partial class FW_CashView : UserControl
{
    /// <summary>
    /// The amount text binds to the cash page's InputCashMoney and updates the source on every
    /// keystroke.
    /// </summary>
    public FW_CashView()
    {
        InitializeComponent();
    }
}
