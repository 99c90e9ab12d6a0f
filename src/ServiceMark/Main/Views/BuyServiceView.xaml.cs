/*
 * Code-behind for a WPF user control that keeps left clicks on a grid from bubbling up and limits
 * a text box to digit and a few control keystrokes.
 */
using HandyControl.Controls;
using System.Windows.Input;

namespace ServiceMark.Main.Views
{
    public partial class BuyServiceView : System.Windows.Controls.UserControl
    {
        public BuyServiceView()
        {
            InitializeComponent();
        }

        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }

        private void txt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Handled is true for any key outside the list, which drops it; for example A is
            // dropped, while D5 or NumPad5 passes.
            e.Handled = !(e.Key is Key.Back or Key.NumLock or Key.Enter or Key.Escape
                or (>= Key.D0 and <= Key.D9) or (>= Key.NumPad0 and <= Key.NumPad9));
        }
    }
}
