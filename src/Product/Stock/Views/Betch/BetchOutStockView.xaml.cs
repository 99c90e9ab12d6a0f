/*
 * Code-behind for a WPF view that selects all text in a focused HcMiveDorTextBox, stops grid mouse
 * presses from reaching elements behind it, and blocks a combo box while the bound
 * BetchOutStockViewModel's OrtherViewCheck returns true.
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
/// 批量制单
/// </summary>
public partial class BetchOutStockView : UserControl
{
    public BetchOutStockView()
    {
        InitializeComponent();
    }
    /// <summary>
    /// 全选内容
    /// </summary>
    private void VipPricetxt_GotFocus(object sender, RoutedEventArgs e)
    {
        // Deferred with BeginInvoke so selection happens only after WPF finishes moving focus.
        Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
            (sender as HcMiveDorTextBox).SelectAll();
        }));
    }

    /// <summary>
    /// 防止穿透
    /// </summary>
    private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
    }


    /// <summary>
    /// 如果处于编辑状态那么无法切换门店
    /// </summary>
    private void ComboBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // When DataContext is not a BetchOutStockViewModel, nothing is checked and the combo box
        // behaves normally.
        if (this.DataContext is BetchOutStockViewModel vm)
        {
            if (vm.OrtherViewCheck())
            {
                e.Handled = true;
            }
        }
    }
}
