/*
 * Code-behind for a pre-order view: a close click runs the view model's CloseCommand, and left
 * presses on the grid are marked handled so they stop bubbling.
 */
using NLog;
using Prism.Ioc;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Interfaces;
using Cashier.Main.ViewModels.Goods;

namespace Cashier.Main.Views.Goods
{
    /// <summary>
    /// PreOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class PreOrderView : UserControl
    {
        public PreOrderView()
        {
            InitializeComponent();
        }
        private void Close_Click(object sender, MouseButtonEventArgs e)
        {
            // Does nothing when the DataContext is not a PreOrderViewModel.
            if (this.DataContext is PreOrderViewModel model)
            {
                model.CloseCommand.Execute();
            }
        }
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
