/*
 * Cash box settings view whose DataContext is a SettingViewModel resolved from the Prism
 * container.
 */
using Cashier.Main.ViewModels;
using Prism.Ioc;
using Prism.Regions;
using System.Windows;

namespace Cashier.Main.Views
{
    /// <summary>
    /// CashBoxView.xaml 的交互逻辑
    /// </summary>
    public partial class CashBoxView : System.Windows.Controls.UserControl
    {
        public CashBoxView(IContainerExtension containerProvider)
        {
            InitializeComponent();
            this.DataContext = containerProvider.Resolve<SettingViewModel>();

            this.Loaded += CashBoxView_Loaded;
        }

        /// <summary>
        /// Loaded can fire again whenever the control re-enters the visual tree, so the cash box
        /// config is queried on every load, not just once.
        /// </summary>
        private void CashBoxView_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as SettingViewModel).QueryCashBoxConfig();
        }
    }
}
