/*
 * Code-behind for the product-editing form, which passes UI events on to its AddProductViewModel
 * data context. Clicks on the unit combo box are intercepted when there are more than six units.
 * Focus changes on the purchase price box switch the view model's price display between its
 * editing and display forms.
 */
using Product.Main.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ViewProductUnitModel = Product.Model.ProductUnitModel;
using Product.Controls.Controls;
using Product.Model;
using Product.Core.Interfaces;

namespace Product.Main.Views
{
    /// <summary>
    ///     AddProductView.xaml 的交互逻辑
    /// </summary>
    public partial class AddProductView : UserControl
    {
        private readonly INavRegionManager _navRegionManager;
        public AddProductView(INavRegionManager navRegionManager)
        {
            InitializeComponent();
            _navRegionManager = navRegionManager;
        }

        /// <summary>
        /// 复制商品带来的设计需求：单位下拉框中默认展示6条数据（正好是一页）；
        /// 如果是旧商品，数量将大于6条，则隐藏下拉按钮，只可以通过点击TextBox以及CommboBox收起按钮进行下拉展开框操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ComboBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var vm = this.DataContext as AddProductViewModel;
            // With six or fewer units the click reaches the combo box as usual; above six the
            // default toggle is suppressed and UnitComboxClick runs instead.
            if (vm!=null&& vm.Units.Count() > 6)
            {
                e.Handled = true;
                vm.UnitComboxClick();
            }
        }

        private void PurchasePriceTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as HandyControl.Controls.TextBox;
            var vm = this.DataContext as AddProductViewModel;
            
            // Leaves the display unchanged if the sender is not a HandyControl TextBox or no view
            // model is bound.
            if (textBox == null || vm == null) return;

            vm.UpdatePurchasePriceDisplay(true);
            
            // 自动全选
            textBox.SelectAll();
        }
        private void PurchasePriceTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var vm = this.DataContext as AddProductViewModel;
            if (vm != null)
            {
                vm.UpdatePurchasePriceDisplay(false);
            }
        }

    }

}
