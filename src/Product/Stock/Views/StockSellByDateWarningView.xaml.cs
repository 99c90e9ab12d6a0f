/*
 * Loads the sell-by-date warning view's XAML and stops left clicks on the bd element from bubbling
 * further.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Stock.Views
{
    /// <summary>
    /// StockSellByDateWarningView.xaml 的交互逻辑
    /// </summary>
    public partial class StockSellByDateWarningView : UserControl
    {
        public StockSellByDateWarningView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handling the event keeps ordinary handlers on ancestor elements from receiving this left
        /// click.
        /// </summary>
        private void bd_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
