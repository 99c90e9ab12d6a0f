/*
 * Code-behind for the price-edit view: when it loads and whenever its visibility changes, it
 * focuses and selects either the VIP price box or the regular price box, depending on the view
 * model's IsVipPrice. Each box also reselects its whole text on focus, so typing replaces the old
 * value. A button copies the code text to the clipboard.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Common.Util;
using Product.Main.ViewModel;

namespace Product.Main.Views
{
    /// <summary>
    /// UpdateProductPriceView.xaml 的交互逻辑
    /// </summary>
    public partial class UpdateProductPriceView
    {
        public UpdateProductPriceView()
        {
            InitializeComponent();
            IsVisibleChanged += UpdateProductPriceView_IsVisibleChanged;
            Loaded += UpdateProductPriceView_Loaded;

        }

        private void UpdateProductPriceView_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // IsVisibleChanged fires on both show and hide, so this also runs when the view is
            // being hidden. A DataContext that is not an UpdateProductPriceViewModel moves no
            // focus.
            if (DataContext is UpdateProductPriceViewModel vm)
            {
                if (vm.IsVipPrice)
                {
                    VipPricetxt.Focus();
                    VipPricetxt.SelectAll();
                }
                else
                {
                    Pricetxt.Focus();
                    Pricetxt.SelectAll();
                }

            }
        }

        private void UpdateProductPriceView_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded covers the first display, in case visibility did not change after the
            // DataContext was set.
            if (DataContext is UpdateProductPriceViewModel vm)
            {
                if (vm.IsVipPrice)
                {
                    VipPricetxt.Focus();
                    VipPricetxt.SelectAll();
                }
                else
                {
                    Pricetxt.Focus();
                    Pricetxt.SelectAll();
                }

            }
        }

        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void VipPricetxt_GotFocus(object sender, RoutedEventArgs e)
        {
            // SelectAll is queued on the dispatcher so it runs after the focus and mouse-click
            // handling finishes; otherwise a click placing the caret could clear the selection
            // straight away.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                VipPricetxt.SelectAll();
            }));
        }

        private void Pricetxt_GotFocus(object sender, RoutedEventArgs e)
        {
            // Queued for the same reason as the VIP box: the selection must outlast the click that
            // gave the box focus.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                Pricetxt.SelectAll();
            }));
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            ClipboardHelper.Copy(codetext.Text, false);
        }
    }
}
