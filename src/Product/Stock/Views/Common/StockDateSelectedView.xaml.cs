/*
 * Loads the date picker view's XAML and keeps left clicks on the bd element from bubbling past it.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Stock.Views.Common
{
    /// <summary>
    /// DateSelectedView.xaml 的交互逻辑
    /// </summary>
    public partial class DateSelectedView : UserControl
    {
        public DateSelectedView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Setting Handled stops ordinary ancestor handlers from receiving this left click.
        /// </summary>
        private void bd_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
