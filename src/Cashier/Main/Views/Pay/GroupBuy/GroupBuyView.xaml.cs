/*
 * Code-behind for the group buy view: it hands the end of its slide-in and slide-out storyboards
 * to the view model's commands, and it stops left mouse presses on the scan grid. Both storyboard
 * handlers read the view model from DataContext each time, so they act on whatever model is bound
 * when the animation finishes.
 */
using System.Windows;
using System.Windows.Controls;
using Cashier.Main.ViewModels;
using Cashier.UI.Controls;
using Prism.Events;
using Cashier.Infrastructure;
using Cashier.Common.Model;
using Cashier.Common.Enums;
using Cashier.Main.ViewModels.Pay.GroupBuy;
using System.Windows.Input;

namespace Cashier.Main.Views.Pay.GroupBuy
{
    /// <summary>
    /// GroupBuyView.xaml 的交互逻辑
    /// </summary>
    public partial class GroupBuyView : UserControl
    {
        public GroupBuyView()
        {
            InitializeComponent();
        }

        private void Storyboard_Completed(object sender, System.EventArgs e)
        {
            // The as-cast yields null when DataContext is unset or of another type, and the
            // handler then does nothing.
            var vm = this.DataContext as GroupBuyViewModel;
            // The command runs only if CanExecute allows it, and null is passed as the parameter
            // to both calls.
            if (vm is not null && vm.SlideInCompletedCommand.CanExecute(null))
            {
                vm.SlideInCompletedCommand.Execute(null);
            }
        }

        /// <summary>
        /// Mirrors the slide-in handler, but for the slide-out storyboard.
        /// </summary>
        private void Storyboard_Completed_1(object sender, System.EventArgs e)
        {
            var vm = this.DataContext as GroupBuyViewModel;
            if (vm is not null && vm.SlideOutCompletedCommand.CanExecute(null))
            {
                vm.SlideOutCompletedCommand.Execute(null);
            }
        }
        /// <summary>
        /// 屏蔽整染error效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void scanGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
