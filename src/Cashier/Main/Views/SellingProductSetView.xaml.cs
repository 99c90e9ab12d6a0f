/*
 * Code-behind for the selling-product settings view; it only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views;

/// <summary>
/// SellingProductSetView.xaml 的交互逻辑
/// </summary>
public partial class SellingProductSetView : UserControl
{
    public SellingProductSetView()
    {
        InitializeComponent();
    }
}
