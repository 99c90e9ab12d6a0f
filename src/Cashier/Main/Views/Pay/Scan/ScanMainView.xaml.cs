/*
 * Code-behind that passes the end of the slide-in and slide-out storyboards to the view model's
 * commands, and stops left presses on the scan grid from bubbling.
 */
using Cashier.Main.ViewModels.Pay.Scan;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Pay.Scan
{
    /// <summary>
    /// ScanMainView.xaml 的交互逻辑
    /// </summary>
    public partial class ScanMainView : UserControl
    {
        public ScanMainView()
        {
            InitializeComponent();
        }

        private void Storyboard_Completed(object sender, EventArgs e)
        {
            // The command runs only when the data context is a ScanMainViewModel and CanExecute
            // allows it. Otherwise, the finished animation is ignored.
            if (DataContext is ScanMainViewModel staff)
            {
                if (staff.SlideInCompletedCommand.CanExecute(null))
                {
                    staff.SlideInCompletedCommand.Execute(null);
                }
            }
        }

        private void Storyboard_Completed_1(object sender, EventArgs e)
        {
            // This is the same guard as the slide-in handler, applied to the slide-out command.
            if (DataContext is ScanMainViewModel staff)
            {
                if (staff.SlideOutCompletedCommand.CanExecute(null))
                {
                    staff.SlideOutCompletedCommand.Execute(null);
                }
            }

        }

        private void scanGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
