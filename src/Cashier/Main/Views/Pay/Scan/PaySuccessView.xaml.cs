using System.Windows.Controls;

namespace Cashier.Main.Views.Pay.Scan
{
    /// <summary>
    /// PaySuccessView.xaml 的交互逻辑
    /// </summary>
    public partial class PaySuccessView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; this view adds no event handling in code.
        /// </summary>
        public PaySuccessView()
        {
            InitializeComponent();
        }
    }
}
