/*
 * Code-behind that only loads this control's XAML; it holds no state or event handlers.
 */
using System.Windows;
using System.Windows.Controls;

namespace Member.Main.Views.RegisterLogin
{
    /// <summary>
    /// ScanQrCodeGuideView.xaml 的交互逻辑
    /// </summary>
    public partial class ScanQrCodeGuideView : UserControl
    {
        public ScanQrCodeGuideView()
        {
            InitializeComponent();
        }
    }
}
