/*
 * Code-behind for a view whose grid marks left mouse clicks as handled, so they stop bubbling to
 * parent elements.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views;
/// <summary>
/// DownDataView.xaml 的交互逻辑
/// </summary>
public partial class DownDataView
{
    public DownDataView()
    {
        InitializeComponent();
    }

    private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
    }
}
