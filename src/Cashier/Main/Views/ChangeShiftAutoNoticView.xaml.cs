/*
 * A dialog window that shows a shift's start time and a day count, filled in by the caller through
 * InitData; Escape, the cancel button and a click on the image each just close it, without setting
 * a dialog result.
 */
using Cashier.UI.Controls;
using Shared.Language.Strings;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views
{
    /// <summary>
    /// ChangeShiftAutoNoticView.xaml 的交互逻辑
    /// </summary>
    public partial class ChangeShiftAutoNoticView : XWindow
    {
        public ChangeShiftAutoNoticView()
        {
            InitializeComponent();
        }

        private void win_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// The day count is shown as the number followed by the localized Strings.日 suffix. The
        /// start time is shown exactly as passed.
        /// </summary>
        public void InitData(int days, string startTime)
        {
            txtSt.Text = startTime;
            txtDays.Text = days.ToString() + Strings.日;
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
