/*
 * School-pay trial view; its grid marks left-button presses handled so they stop bubbling to
 * ancestor elements.
 */
using Cashier.UI.Common;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views;

/// <summary>
/// SchoolPayTryView.xaml 的交互逻辑
/// </summary>
public partial class SchoolPayTryView : UserControl
{
    public SchoolPayTryView()
    {
        InitializeComponent();
    }

    private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
    }
}
