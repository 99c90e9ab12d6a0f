/*
 * Tag page view; its grid marks left-button presses handled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views
{
    /// <summary>
    /// TagPageView.xaml 的交互逻辑
    /// </summary>
    public partial class TagPageView : UserControl
    {
        public TagPageView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stops the press bubbling, so ordinary handlers on ancestor elements never see it.
        /// </summary>
        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled=true;
        }
    }
}
