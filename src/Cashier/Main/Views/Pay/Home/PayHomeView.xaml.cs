/*
 * Code-behind for the pay home view, whose constructor only loads the XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
namespace Cashier.Main.Views.Pay.Home
{
    /// <summary>
    /// PayHomeView.xaml 的交互逻辑
    /// </summary>
    public partial class PayHomeView : UserControl
    {
        public PayHomeView()
        {
            InitializeComponent();
        }
    }
}
