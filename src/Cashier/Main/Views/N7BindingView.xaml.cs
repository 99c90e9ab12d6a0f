/*
 * Code-behind for the N7 binding view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views;

/// <summary>
/// N7BindingView.xaml 的交互逻辑
/// </summary>
public partial class N7BindingView : UserControl
{
    public N7BindingView()
    {
        InitializeComponent();
    }
}
