/*
 * Code-behind that adds nothing beyond loading this control's XAML through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace Member.Main.Views.MemberReport;

/// <summary>
/// MemberBalanceTradeView.xaml 的交互逻辑
/// </summary>
public partial class MemberBalanceTradeView : UserControl
{
    public MemberBalanceTradeView()
    {
        InitializeComponent();
    }
}
