using System.Windows.Controls;

namespace Cashier.Main.Views.FreshWeight.Pay;

/// <summary>
/// FW_CashView.xaml 的交互逻辑
/// </summary>
public partial class FW_CashView : UserControl
{
    /// <summary>
    /// The amount text binds to AmountCollection.StringValue and updates the source on every
    /// keystroke.
    /// </summary>
    public FW_CashView()
    {
        InitializeComponent();
    }
}
