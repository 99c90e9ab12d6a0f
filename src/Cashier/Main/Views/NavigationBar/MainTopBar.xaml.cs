/*
 * Code-behind that only loads the view's XAML.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.NavigationBar;

/// <summary>
/// MainTopBar.xaml 的交互逻辑
/// </summary>
public partial class MainTopBar : UserControl
{
    public MainTopBar()
    {
        this.InitializeComponent();
    }
}
