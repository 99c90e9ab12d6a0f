/*
 * Payment notice window that closes itself either on its button click or when
 * SubTitleBarCloseCommand executes; neither path reports a result.
 */
using Prism.Commands;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// PayTipsView.xaml 的交互逻辑
    /// </summary>
    public partial class PayTipsView : Window
    {
        public DelegateCommand SubTitleBarCloseCommand { get; set; }

        public PayTipsView()
        {
            InitializeComponent();
            SubTitleBarCloseCommand = new DelegateCommand(() =>
            {
                this.Close();
            });
        }

        private void CustomButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
