using System.Windows;
using System.Windows.Controls;
using Prism.Regions;

namespace Product.Stock.Views
{
    /// <summary>
    /// 选择商品弹窗：左侧为分类，右侧为所选分类的商品
    /// </summary>
    public partial class SelectProductView : UserControl
    {
        public SelectProductView()
        {
            InitializeComponent();
            Unloaded += SelectProductView_Unloaded;
        }

        private void SelectProductView_Unloaded(object sender, RoutedEventArgs e)
        {
            // The keyboard host takes the application's region manager from the view model; the
            // dialog's region is unregistered when it closes, so the next dialog can register it.
            RegionManager.SetRegionManager(KeyboardRegionHost, null);
        }
    }
}
