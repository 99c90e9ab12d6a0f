/*
 * A confirmation dialog that shows a shift's start and end time, user name and position under a
 * title supplied by the caller. Only the confirm button sets a true result; Escape, Cancel and the
 * image close it without one.
 */
using Cashier.Model;
using Cashier.UI.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views
{
    /// <summary>
    /// ChangeShiftTipView.xaml 的交互逻辑
    /// </summary>
    public partial class ChangeShiftTipView : XWindow
    {
        public ChangeShiftTipView()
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
        /// shift must not be null. Its values are copied into the text blocks once rather than
        /// bound, so later changes to shift are not shown.
        /// </summary>
        public void InitData(ShiftModel shift, string title)
        {
            txtTitle.Text = title;
            txtSt.Text = shift.StartTime;
            txtEt.Text = shift.EndTime;
            txtName.Text = shift.UserName;
            txtPosion.Text = shift.Position;
        }

        /// <summary>
        /// In WPF, setting DialogResult on a window opened with ShowDialog closes it and makes
        /// ShowDialog return true.
        /// </summary>
        private void Confirm_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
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
