/*
 * Code-behind for a WPF view whose logic only swallows input: it suppresses touch-scroll boundary
 * feedback, keeps mouse presses on a grid from bubbling outward, and lets the bound
 * BatchCancelStockViewModel stop a combo box from responding through OrtherViewCheck.
 */
using Product.Stock.ViewModels.Batch;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;

namespace Product.Stock.Views.Batch;

/// <summary>
/// 批量作废单据
/// </summary>
public partial class BatchCancelStockView : UserControl
{
    public BatchCancelStockView()
    {
        InitializeComponent();
    }


    private void ScrollViewer_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
    {
        e.Handled = true;
    }
    private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
    }

    /// <summary>
    /// 如果处于编辑状态那么无法切换门店
    /// </summary>
    private void ComboBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (this.DataContext is BatchCancelStockViewModel vm)
        {
            // Handling the preview event stops the press before the combo box can open; any other
            // DataContext lets the click through.
            if (vm.OrtherViewCheck())
            {
                e.Handled = true;
            }
        }
    }
}
