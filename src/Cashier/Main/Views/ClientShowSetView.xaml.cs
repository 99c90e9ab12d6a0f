/*
 * Settings view whose DataContext is a SettingViewModel resolved from the Prism container,
 * refreshed each time the view loads.
 */
using Cashier.Main.ViewModels;
using Prism.Ioc;
using System.Windows;
using Cashier.Device;

namespace Cashier.Main.Views
{
    /// <summary>
    /// ClientShowSetView.xaml 的交互逻辑
    /// </summary>
    public partial class ClientShowSetView : System.Windows.Controls.UserControl
    {
        public ClientShowSetView(IContainerExtension containerProvider)
        {
            InitializeComponent();
            this.DataContext = containerProvider.Resolve<SettingViewModel>();

            this.Loaded += ClientShowSetView_Loaded;
        }

        /// <summary>
        /// Runs on every Loaded, including re-entry into the visual tree, so SetCustomerShowInfo is
        /// called again each time the view is shown.
        /// </summary>
        private void ClientShowSetView_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as SettingViewModel).SetCustomerShowInfo();
        }
    }
}
