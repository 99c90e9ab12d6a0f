/*
 * Ticket type view that hides five controls on each load and, while chkPayTicket is ticked,
 * forwards the first print-ticket config to the view model on selection changes.
 */
using Cashier.Main.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// TicketTypeView.xaml 的交互逻辑
    /// </summary>
    public partial class TicketTypeView : UserControl
    {
        public TicketTypeView()
        {
            InitializeComponent();
            Loaded += TicketTypeView_Loaded;
        }

        private void TicketTypeView_Loaded(object sender, RoutedEventArgs e)
        {
            // Hidden keeps their layout space, unlike Collapsed.
            buycika.Visibility = Visibility.Hidden;
            buylipinka.Visibility = Visibility.Hidden;
            cikaFree.Visibility = Visibility.Hidden;
            buyPachage.Visibility = Visibility.Hidden;
            buyPlusMember.Visibility = Visibility.Hidden;
        }
        private void payTicket_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (chkPayTicket.IsChecked == true)
            {
                var viewModel = this.DataContext as TicketTypeViewModel;
                // Passes entry 0 whatever was selected, so PrintTicketConfigs needs at least one
                // entry.
                viewModel.PrintTicketChecked(viewModel.PrintTicketConfigs[0]);
            }
        }
    }
}
