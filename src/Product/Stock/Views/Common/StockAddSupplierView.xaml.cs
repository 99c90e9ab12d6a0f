/*
 * Hosts the add-supplier form and, through an Unloaded handler wired once in the constructor,
 * detaches the Prism region manager from KeyboardRegionHost when the control leaves the visual
 * tree.
 */
using Cashier.Common.Toast;
using Product.Controls.Controls;
using Product.Infrastructure;
using Product.Infrastructure.Utils;
using Product.Model;
using Product.Stock.ViewModels;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Prism.Regions;

namespace Product.Stock.Views.Common
{
    /// <summary>
    /// AddSupplierView.xaml 的交互逻辑
    /// </summary>
    public partial class AddSupplierView : UserControl
    {
        public AddSupplierView()
        {
            InitializeComponent();
            Unloaded += AddSupplierView_Unloaded;
        }
        /// <summary>
        /// Passing null clears the attached RegionManager property on KeyboardRegionHost, so that
        /// host is no longer linked to the manager once the view unloads.
        /// </summary>
        private void AddSupplierView_Unloaded(object sender, RoutedEventArgs e)
        {
            //输入框控件可能有绑定行为、且依附于弹窗、关闭时需手动解绑
            RegionManager.SetRegionManager(KeyboardRegionHost, null);
        }

        private void HcMiveDorTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
        }
    }
}
