/*
 * A vice-screen settings page. It resolves a SettingViewModel from the Prism container as its
 * DataContext and calls LoadViceScreenSettingInfo each time the control loads.
 */
using Cashier.Main.ViewModels;
using Prism.Ioc;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// ViceScreenSetView.xaml 的交互逻辑
    /// </summary>
    public partial class ViceScreenSetView : UserControl
    {
        public ViceScreenSetView(IContainerExtension containerProvider)
        {
            InitializeComponent();
            // Whether this is a new or a shared SettingViewModel depends on how it is registered
            // in the container. That decides whether this page shares state with other views that
            // resolve it.
            this.DataContext = containerProvider.Resolve<SettingViewModel>();
            this.Loaded += SecondScreenSetView_Loaded;
        }

        private void SecondScreenSetView_Loaded(object sender, RoutedEventArgs e)
        {
            (this.DataContext as SettingViewModel).LoadViceScreenSettingInfo();
        }
    }
}
