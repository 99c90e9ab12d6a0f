/*
 * Code-behind for the discount report view; it only loads the XAML.
 */
using System.Windows.Controls;
using System.Windows;
using Cashier.UIPro.Controls;
using Newtonsoft.Json;

namespace Cashier.Main.Views.DataView;

/// <summary>
/// DiscountComReportView.xaml 的交互逻辑
/// </summary>
public partial class DiscountComReportView : UserControl
{
    public DiscountComReportView()
    {
        InitializeComponent();
    }
}
