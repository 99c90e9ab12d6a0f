/*
 * Code-behind for a WPF view that suppresses touch-scroll boundary feedback, selects all text when
 * an HcMiveDorTextBox gains focus, and asks the bound BetchInStockViewModel, through
 * OrtherViewCheck, whether a combo box may open.
 */
using Product.Controls.Controls;
using Product.Stock.ViewModels.Betch;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using UserControl = System.Windows.Controls.UserControl;
using HcMiveDorTextBox = Cashier.UI.Controls.HcMiveDorTextBox;

namespace Product.Stock.Views.Betch;

/// <summary>
/// 商品调拨
/// </summary>
public partial class BetchInStockView : UserControl
{
    public BetchInStockView()
    {
        InitializeComponent();
    }


    /// <summary>
    /// Marking this handled stops WPF from shifting the window when a touch pan reaches the end of
    /// the scroll range.
    /// </summary>
    private void ScrollViewer_ManipulationBoundaryFeedback(object sender, ManipulationBoundaryFeedbackEventArgs e)
    {
        e.Handled = true;
    }


    /// <summary>
    /// 全选内容
    /// </summary>
    private void VipPricetxt_GotFocus(object sender, RoutedEventArgs e)
    {
        // Selection is posted to the dispatcher so it runs after focus handling completes, rather
        // than being undone by the click that placed the caret.
        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
            (sender as HcMiveDorTextBox).SelectAll();
        }));
    }

    /// <summary>
    /// 如果处于编辑状态那么无法切换门店
    /// </summary>
    private void ComboBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (this.DataContext is BetchInStockViewModel vm)
        {
            if (vm.OrtherViewCheck())
            {
                e.Handled = true;
            }
        }
    }
}
