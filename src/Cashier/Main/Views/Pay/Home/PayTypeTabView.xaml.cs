/*
 * Code-behind for the payment type tab view, which only loads its XAML content.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.Pay.Home
{
    /// <summary>
    /// PayTypeTabView.xaml 的交互逻辑
    /// </summary>
    public partial class PayTypeTabView : UserControl
    {
        public PayTypeTabView()
        {
            InitializeComponent();
        }
    }
}
