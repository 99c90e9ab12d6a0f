/*
 * Code-behind for the merged payment view: it loads its XAML, resets the button wrap panel's width
 * to automatic, and keeps left mouse presses on its grid from bubbling upward.
 */
using Cashier.Common.Enums;
using Cashier.Core.Model;
using Cashier.Main.ViewModels.Pay.Home;
using Cashier.Service;
using Cashier.UI.Controls;
using Prism.Events;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Pay.Merge
{
    /// <summary>
    /// MergePayView.xaml 的交互逻辑
    /// </summary>
    public partial class MergePayView : UserControl
    {
        public MergePayView()
        {
            InitializeComponent();
            // In WPF a NaN width means Auto, so the panel takes its width from layout rather than
            // from a fixed value.
            ButtonWrapPanel.Width = double.NaN; // 初始时设置为Double的NaN值
        }

        /// <summary>
        /// 屏蔽整染error效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
