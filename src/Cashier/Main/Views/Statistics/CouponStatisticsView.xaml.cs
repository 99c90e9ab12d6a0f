/*
 * Code-behind for the coupon statistics view; it only loads its XAML.
 */
using System.Windows.Controls;
using Cashier.UIPro.Controls;
using System.Windows;

namespace Cashier.Main.Views.Statistics;

/// <summary>
/// CouponStatisticsView.xaml 的交互逻辑
/// </summary>
public partial class CouponStatisticsView : UserControl
{
    public CouponStatisticsView()
    {
        InitializeComponent();
    }
}
