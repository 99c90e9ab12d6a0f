/*
 * Code-behind that only loads this user control's XAML-defined content on construction.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.Pay
{
    public partial class PaymentQRMessageView : UserControl
    {
        public PaymentQRMessageView()
        {
            InitializeComponent();
        }
    }
}
