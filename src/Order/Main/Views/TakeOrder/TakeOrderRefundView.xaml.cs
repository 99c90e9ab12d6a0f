/*
 * Code-behind for the refund view of take orders; the constructor only loads the XAML layout, with
 * no further logic here.
 */
using Microsoft.Data.Sqlite;
using System.Windows;
using System.Windows.Controls;

namespace Order.Main.Views.TakeOrder
{
    /// <summary>
    /// Interaction logic for TakeOrderRefundView.xaml
    /// </summary>
    public partial class TakeOrderRefundView : UserControl
    {
        public TakeOrderRefundView()
        {
            InitializeComponent();
        }
    }
}
