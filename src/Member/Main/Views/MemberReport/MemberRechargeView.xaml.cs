/*
 * Code-behind that moves keyboard focus to the numeric entry box whenever the control loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace Member.Main.Views.MemberReport
{
    public partial class MemberRechargeView : UserControl
    {
        public MemberRechargeView()
        {
            InitializeComponent();

            this.Loaded += UserControl_Loaded;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Queued through the dispatcher so focus is set after the load pass completes, and
            // skipped when the box already has focus; it repeats on every Loaded event.
            Application.Current.Dispatcher.BeginInvoke(new Action(() => 
            {
                if (!NumericTextBox.IsFocused)
                {
                    NumericTextBox.Focus();
                }
            }));
        }
    }
}
