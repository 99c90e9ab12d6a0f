/*
 * Code-behind for the cashier data report view: it loads its XAML and keeps left clicks on the
 * grid from going further.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Cashier.UIPro.Controls;
using Newtonsoft.Json;

namespace Cashier.Main.Views.DataView;

/// <summary>
/// CashierDataReportView.xaml 的交互逻辑
/// </summary>
public partial class CashierDataReportView : UserControl
{
    public CashierDataReportView()
    {
        InitializeComponent();
    }

     
    private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Left clicks are bubbling routed events, so marking this one handled stops parent
        // elements from reacting to it.
        e.Handled = true;
    } 
}
