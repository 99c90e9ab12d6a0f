/*
 * A promotion detail panel. One border closes it through the view model's CloseCommand, and a
 * press on the background border is marked handled so it goes no further.
 */
using Cashier.Main.ViewModels.Promotion;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Promotion
{
    /// <summary>
    /// PromotionDetailView.xaml 的交互逻辑
    /// </summary>
    public partial class PromotionDetailView : UserControl
    {
        public PromotionDetailView()
        {
            InitializeComponent();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The event is marked handled before the view model check, so the press stops here
            // even when there is no PromotionDetailViewModel or no CloseCommand.
            e.Handled = true;
            if (this.DataContext is PromotionDetailViewModel viewModel)
            {
                viewModel.CloseCommand?.Execute(null);
            }
        }

        private void Border_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
        }

        private void Border_BackgroundMouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
