/*
 * Category view whose constructor takes its SettingViewModel from the Prism container and, once
 * loaded, hands the XAML panel categoryPanel to LoadCategory to fill.
 */
using Cashier.Main.ViewModels;
using Prism.Ioc;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// ShowCategoryView.xaml 的交互逻辑
    /// </summary>
    public partial class ShowCategoryView : UserControl
    {
        public ShowCategoryView(IContainerExtension containerProvider)
        {
            InitializeComponent();
            // Set explicitly, so a parent's data context is not inherited here.
            DataContext = containerProvider.Resolve<SettingViewModel>();
            Loaded += ShowCategoryView_Loaded;
        }

        private void ShowCategoryView_Loaded(object sender, RoutedEventArgs e)
        {
            var viewModel = (DataContext as SettingViewModel);
            viewModel.LoadCategory(categoryPanel);
        }
    }
}
