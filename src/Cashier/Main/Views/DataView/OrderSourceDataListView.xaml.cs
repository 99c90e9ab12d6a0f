/*
 * Code-behind loads the XAML layout and marks left-button presses on the wired Grid as handled.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.DataView
{
    /// <summary>
    /// OrderSourceDataListView.xaml 的交互逻辑
    /// </summary>
    public partial class OrderSourceDataListView : UserControl
    {
        public OrderSourceDataListView()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the event handled stops ordinary MouseLeftButtonDown handlers on ancestor
            // elements from running for this press.
            e.Handled = true;
        }
    }
}
