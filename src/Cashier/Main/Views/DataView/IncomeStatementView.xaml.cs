/*
 * Chart view whose Loaded handler gives the view's DataContext to the chart's CustomTooltip as its
 * data provider.
 */
using Cashier.Common.Interface;
using LiveCharts;
using LiveCharts.Wpf;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views.DataView
{
    /// <summary>
    /// IncomeStatementView.xaml 的交互逻辑
    /// </summary>
    public partial class IncomeStatementView : UserControl
    {
        public IncomeStatementView()
        {
            InitializeComponent();
            this.Loaded += (s, e) =>
            {
                if (SalesChart.DataTooltip is CustomTooltip tooltip)
                {
                    // The tooltip gets null if DataContext does not implement
                    // ITooltipDataProvider. DataContext changes are picked up only when Loaded
                    // fires again.
                    tooltip.DataProvider = DataContext as ITooltipDataProvider;
                }
            };

        }

    }
}
