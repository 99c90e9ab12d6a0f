/*
 * Window that sizes itself to the primary screen during construction and closes when its confirm
 * button is clicked.
 */
using System.Windows;
using System.Windows.Controls;

namespace Printer.Main.Views
{
    /// <summary>
    /// PrinterNetworkOkView.xaml 的交互逻辑
    /// </summary>
    public partial class PrinterNetworkOkView : Window
    {
        public PrinterNetworkOkView()
        {
            InitializeComponent();
            Init();
        }
        private void ConfirmButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// SystemParameters gives these sizes in device-independent units, so they match WPF's own
        /// units at any DPI scaling.
        /// </summary>
        private  void Init()
        {
            // 获取主屏幕尺寸
            this.Width = SystemParameters.PrimaryScreenWidth;
            this.Height = SystemParameters.PrimaryScreenHeight;
        }
    }
}
