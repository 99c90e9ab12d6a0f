/*
 * A tip view that loads its XAML markup and marks left-button presses on its pay banner grid as
 * handled, so they stop bubbling to ancestors.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Offline.Message
{
    /// <summary>
    /// CannotOfflinePayTipView.xaml 的交互逻辑
    /// </summary>
    public partial class CannotOfflinePayTipView : UserControl
    {
        public CannotOfflinePayTipView()
        {
            InitializeComponent();
        }

        private void PayBannerGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
    
}
