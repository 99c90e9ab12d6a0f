/*
 * Code-behind for the ticket print settings view; the constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// TicketPrintSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class TicketPrintSettingView : UserControl
    {
        public TicketPrintSettingView()
        {
            InitializeComponent();
        }
    }
}
