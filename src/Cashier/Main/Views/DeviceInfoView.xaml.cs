/*
 * Device information view whose only logic stops left mouse clicks on a grid from bubbling
 * further.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views
{
    /// <summary>
    /// DeviceInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class DeviceInfoView : UserControl
    {
        public DeviceInfoView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Ancestors' ordinary MouseLeftButtonDown handlers then skip the event; only handlers
        /// registered with handledEventsToo still run.
        /// </summary>
        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //处理当前事件，防止影响其他事件
            e.Handled = true;
        }
    }
}
