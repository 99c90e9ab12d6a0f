/*
 * Code-behind that closes the filter panel through the view model's close command when a click
 * lands on the control's own background. Clicks inside the content grid are marked handled, so
 * they stop bubbling before reaching that handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Order.Main.ViewModels;

namespace Order.Main.Views
{
    /// <summary>
    /// OrderFilteringView.xaml 的交互逻辑
    /// </summary>
    public partial class OrderFilteringView : UserControl
    {
        public OrderFilteringView()
        {
            InitializeComponent();
        }
        private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a click directly on the control itself counts, not one on a child element.
            if (e.OriginalSource == this)
            {
                if (DataContext is OrderFilteringViewModel vm)
                {
                    vm.CloseFilterCmd.Execute();
                }
            }
        }

        private void ContentGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
