/*
 * Shows a tip popup that the tip button and the description text both toggle, and closes it on any
 * left press inside this control that lands outside the popup; presses on the grid are marked
 * handled so they stop bubbling.
 */
using Cashier.UI.Controls;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Pay.Wap
{
    /// <summary>
    /// WapPayMainView.xaml 的交互逻辑
    /// </summary>
    public partial class WapPayMainView : UserControl
    {
        public WapPayMainView()
        {
            InitializeComponent();
            tipButton.MouseLeftButtonDown += TipButton_MouseLeftButtonDown;
            txt_describe.MouseLeftButtonDown += TipButton_MouseLeftButtonDown;
            PreviewMouseLeftButtonDown += PayPendingView_PreviewMouseLeftButtonDown;

        }

        private void TipButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            tipPopup.IsOpen = !tipPopup.IsOpen;
        }

        /// <summary>
        /// Subscribed to the tunneling preview event, so it runs before the pressed child's own
        /// handlers and sees every left press made anywhere inside this control.
        /// </summary>
        private void PayPendingView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // 检测鼠标是否在Popup外部
            if (tipPopup.IsOpen && !tipPopup.IsMouseOver)
            {
                tipPopup.IsOpen = false;
            }
        }

        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
